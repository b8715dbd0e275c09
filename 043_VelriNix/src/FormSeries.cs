/*
 * Groups the logical forms into the B and C series. Each series has a display name, a signal page
 * name, a short moniker and a Letter. Letter "B" is the value DataValidation.FormSeriesLetter
 * compares against for B step numbers.
 */
using System.Collections.Generic;

namespace VelriNix {
  public class FormSeries {
    public string DisplayFormSetName { get; set; }
    public string SignalFormName { get; set; }
    public string MonikerFormName { get; set; }
    public string ProperShortFormName { get; set; }
    public string Letter { get; set; }
    public List<LogicalForm> Forms { get; set; }
    public override string ToString() {
      return DisplayFormSetName;
    }

    /// <summary>
    /// SignalFormName is the first page of the series' Federal 1095 form, and MonikerFormName
    /// equals that form's ShortFormName.
    /// </summary>
    public static readonly FormSeries BSeries = new FormSeries {
      DisplayFormSetName = "1095/1094-B",
      SignalFormName = "1095-B_FORM",
      MonikerFormName = "1095B",
      ProperShortFormName = "1095-B",
      Letter = "B",
      Forms = new List<LogicalForm> {
        LogicalForm.F1094B, LogicalForm.F1095B, LogicalForm.NoticeB
      }
    };

    public static readonly FormSeries CSeries = new FormSeries {
      DisplayFormSetName = "1095/1094-C",
      SignalFormName = "1095-C_FORM",
      MonikerFormName = "1095C",
      ProperShortFormName = "1095-C",
      Letter = "C",
      Forms = new List<LogicalForm> {
        LogicalForm.F1094C, LogicalForm.F1095C, LogicalForm.NoticeC
      }
    };

    /// <summary>
    /// Must follow BSeries and CSeries, since static initializers run in order and earlier
    /// placement would store nulls.
    /// </summary>
    public static readonly List<FormSeries> All = new List<FormSeries> { BSeries, CSeries };
  }
}
