/*
 * Lists the fixed filing forms. Each one pairs a LogicalForm with an audience and the ordered page
 * names that make it up. The B and C series each get a Federal summary, Federal, Employee and
 * Employer recipient forms and an Employee notice. Each Federal form's first page equals its
 * LogicalForm's ResourceFormName, for example "1095-B_FORM".
 */
using System.Collections.Generic;

namespace VelriNix {
  public class FilingForm {
    public LogicalForm LogicalForm { get; set; }
    public FilingFormType FilingFormType { get; set; }
    public string Description { get; set; }
    public List<string> FormPageNames { get; set; }
    /// <summary>
    /// Returns the first page name, so a null or empty FormPageNames throws here.
    /// </summary>
    public override string ToString() { return FormPageNames[0]; }

    // Form instances
    public static readonly FilingForm Federal1094B = new FilingForm { LogicalForm = LogicalForm.F1094B, FilingFormType = FilingFormType.Federal, Description = "Federal 1094-B", FormPageNames = new List<string> { "1094-B_FORM" } };
    /// <summary>
    /// Employee and Employer variants share the Federal logical form and differ only by a suffix on
    /// each page name. Recipient forms have two pages, notices one. 1094-B has one page and 1094-C
    /// three.
    /// </summary>
    public static readonly FilingForm Employee1095B = new FilingForm { LogicalForm = LogicalForm.F1095B, FilingFormType = FilingFormType.Employee, Description = "Employee 1095-B", FormPageNames = new List<string> { "1095-B_EMPLOYEE", "1095-B_PAGE_2_EMPLOYEE" } };
    public static readonly FilingForm EmployeeNoticeB = new FilingForm { LogicalForm = LogicalForm.NoticeB, FilingFormType = FilingFormType.Employee, Description = "Employee 1095-B Notice", FormPageNames = new List<string> { "1095-B_NOTICE" } };
    public static readonly FilingForm Employer1095B = new FilingForm { LogicalForm = LogicalForm.F1095B, FilingFormType = FilingFormType.Employer, Description = "Employer 1095-B", FormPageNames = new List<string> { "1095-B_EMPLOYER", "1095-B_PAGE_2_EMPLOYER" } };
    public static readonly FilingForm Federal1095B = new FilingForm { LogicalForm = LogicalForm.F1095B, FilingFormType = FilingFormType.Federal, Description = "Federal 1095-B", FormPageNames = new List<string> { "1095-B_FORM", "1095-B_PAGE_2" } };
    public static readonly FilingForm Federal1094C = new FilingForm { LogicalForm = LogicalForm.F1094C, FilingFormType = FilingFormType.Federal, Description = "Federal 1094-C", FormPageNames = new List<string> { "1094-C_FORM", "1094-C_PAGE_2", "1094-C_PAGE_3" } };
    public static readonly FilingForm Employee1095C = new FilingForm { LogicalForm = LogicalForm.F1095C, FilingFormType = FilingFormType.Employee, Description = "Employee 1095-C", FormPageNames = new List<string> { "1095-C_EMPLOYEE", "1095-C_PAGE_2_EMPLOYEE" } };
    public static readonly FilingForm EmployeeNoticeC = new FilingForm { LogicalForm = LogicalForm.NoticeC, FilingFormType = FilingFormType.Employee, Description = "Employee 1095-C Notice", FormPageNames = new List<string> { "1095-C_NOTICE" } };
    public static readonly FilingForm Employer1095C = new FilingForm { LogicalForm = LogicalForm.F1095C, FilingFormType = FilingFormType.Employer, Description = "Employer 1095-C", FormPageNames = new List<string> { "1095-C_EMPLOYER", "1095-C_PAGE_2_EMPLOYER" } };
    public static readonly FilingForm Federal1095C = new FilingForm { LogicalForm = LogicalForm.F1095C, FilingFormType = FilingFormType.Federal, Description = "Federal 1095-C", FormPageNames = new List<string> { "1095-C_FORM", "1095-C_PAGE_2" } };

    /// <summary>
    /// Static initializers run in textual order, so All must stay below the ten instances. Placed
    /// above them, it would hold nulls. Order is B series then C series.
    /// </summary>
    public static readonly List<FilingForm> All = new List<FilingForm> { Federal1094B, Employee1095B, EmployeeNoticeB, Employer1095B, Federal1095B,
      Federal1094C, Employee1095C, EmployeeNoticeC, Employer1095C, Federal1095C }; 
  }
}
