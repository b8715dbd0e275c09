/*
 * Defines the six fixed logical forms: a summary, recipient and notice form for each of the B and
 * C series. Each form has a type, short and proper short names, a display name and a resource page
 * name. ToString gives the display name.
 */
using System.Collections.Generic;

namespace VelriNix {
  public class LogicalForm {
    public FormType FormType { get; set; }
    public string ShortFormName { get; set; }
    public string ProperShortFormName { get; set; }
    public string DisplayFormName { get; set; }
    public string ResourceFormName { get; set; }
    public bool IsPrimary { get; set; }
    public override string ToString() { return DisplayFormName; }

    public static readonly LogicalForm F1094B = new LogicalForm { FormType = FormType.Summary, ShortFormName = "1094B", ProperShortFormName = "1094-B", DisplayFormName = "1094-B Form", ResourceFormName = "1094-B_FORM", IsPrimary = true };
    public static readonly LogicalForm F1095B = new LogicalForm { FormType = FormType.Recipient, ShortFormName = "1095B", ProperShortFormName = "1095-B", DisplayFormName = "1095-B Form", ResourceFormName = "1095-B_FORM", IsPrimary = true };
    /// <summary>
    /// Notices are not primary, have an empty ProperShortFormName and a space in ShortFormName, so
    /// the short name cannot be built by joining parts.
    /// </summary>
    public static readonly LogicalForm NoticeB = new LogicalForm { FormType = FormType.Notice, ShortFormName = "1095B Notice", ProperShortFormName = "", DisplayFormName = "1095-B Notice", ResourceFormName = "1095-B_NOTICE", IsPrimary = false };
    public static readonly LogicalForm F1094C = new LogicalForm { FormType = FormType.Summary, ShortFormName = "1094C", ProperShortFormName = "1094-C", DisplayFormName = "1094-C Form", ResourceFormName = "1094-C_FORM", IsPrimary = true };
    public static readonly LogicalForm F1095C = new LogicalForm { FormType = FormType.Recipient, ShortFormName = "1095C", ProperShortFormName = "1095-C", DisplayFormName = "1095-C Form", ResourceFormName = "1095-C_FORM", IsPrimary = true };
    public static readonly LogicalForm NoticeC = new LogicalForm { FormType = FormType.Notice, ShortFormName = "1095C Notice", ProperShortFormName = "", DisplayFormName = "1095-C Notice", ResourceFormName = "1095-C_NOTICE", IsPrimary = false };
    /// <summary>
    /// All must stay below the six instances, because static initializers run in textual order and
    /// an earlier All would hold nulls.
    /// </summary>
    public static readonly List<LogicalForm> All = new List<LogicalForm> { F1094B, F1095B, NoticeB, F1094C, F1095C, NoticeC };
  }
}
