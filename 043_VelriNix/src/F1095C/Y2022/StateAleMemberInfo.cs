/*
 * Holds one state's employee-count entries for the 2022 form year as text dependency properties
 * and turns them into parsed per-month figures. Every field is a string: StateCode, an all-year
 * full-time count and total count, and a full-time count and total count for each of the twelve
 * months. ClearData resets all of them to empty and runs from the constructor, while Clone copies
 * them from another instance of this same type. GetAllMonthValues parses the all-year pair first,
 * then each month, finding fields by composed names, and a value set for the whole year takes the
 * place of the matching monthly value.
 */
#region

using System.Collections.Generic;
using System.Windows;
using VelriNix.Prototypes;

#endregion

namespace VelriNix.F1095C.Y2022 {
  /// <summary>
  /// Year-specific subclass of the prototype entity; the base type supplies RegisterProperty, Get,
  /// EntityId and the virtual ClearData, Clone and VisualId members overridden here.
  /// </summary>
  public class StateAleMemberInfo : Prototypes.StateAleMemberInfo {
    /// <summary>
    /// Builds a fresh empty dictionary on each read, so this year adds no overrides and changes
    /// made to the returned dictionary are not kept.
    /// </summary>
    public static Dictionary<string, object> VersionOverrideProperties => new Dictionary<string, object>();

    /// <summary>
    /// Each field follows the same pattern: a static DependencyProperty registered under a name
    /// equal to the CLR property name, plus a wrapper that reads and writes it through GetValue and
    /// SetValue. The names matter because getMonthValues looks fields up by concatenated strings.
    /// </summary>
    public static readonly DependencyProperty StateCodeProperty =
        RegisterProperty("StateCode", typeof(string), typeof(StateAleMemberInfo));
    public string StateCode {
      get => (string)GetValue(StateCodeProperty);
      set => SetValue(StateCodeProperty, value);
    }

    /// <summary>
    /// The two all-year fields use the prefix "AllYear", which GetAllMonthValues passes to
    /// getMonthValues just like a month abbreviation.
    /// </summary>
    public static readonly DependencyProperty AllYearFullTimeEmpCountProperty =
        RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string AllYearFullTimeEmpCount {
      get => (string)GetValue(AllYearFullTimeEmpCountProperty);
      set => SetValue(AllYearFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty AllYearTotalEmpCountProperty =
        RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string AllYearTotalEmpCount {
      get => (string)GetValue(AllYearTotalEmpCountProperty);
      set => SetValue(AllYearTotalEmpCountProperty, value);
    }

    /// <summary>
    /// The monthly pairs use three-letter prefixes Jan through Dec; renaming one breaks the string
    /// lookup in getMonthValues for that month.
    /// </summary>
    public static readonly DependencyProperty JanFullTimeEmpCountProperty =
        RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string JanFullTimeEmpCount {
      get => (string)GetValue(JanFullTimeEmpCountProperty);
      set => SetValue(JanFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty JanTotalEmpCountProperty =
        RegisterProperty("JanTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string JanTotalEmpCount {
      get => (string)GetValue(JanTotalEmpCountProperty);
      set => SetValue(JanTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty FebFullTimeEmpCountProperty =
        RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string FebFullTimeEmpCount {
      get => (string)GetValue(FebFullTimeEmpCountProperty);
      set => SetValue(FebFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty FebTotalEmpCountProperty =
        RegisterProperty("FebTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string FebTotalEmpCount {
      get => (string)GetValue(FebTotalEmpCountProperty);
      set => SetValue(FebTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty MarFullTimeEmpCountProperty =
        RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string MarFullTimeEmpCount {
      get => (string)GetValue(MarFullTimeEmpCountProperty);
      set => SetValue(MarFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty MarTotalEmpCountProperty =
        RegisterProperty("MarTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string MarTotalEmpCount {
      get => (string)GetValue(MarTotalEmpCountProperty);
      set => SetValue(MarTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty AprFullTimeEmpCountProperty =
        RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string AprFullTimeEmpCount {
      get => (string)GetValue(AprFullTimeEmpCountProperty);
      set => SetValue(AprFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty AprTotalEmpCountProperty =
        RegisterProperty("AprTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string AprTotalEmpCount {
      get => (string)GetValue(AprTotalEmpCountProperty);
      set => SetValue(AprTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty MayFullTimeEmpCountProperty =
        RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string MayFullTimeEmpCount {
      get => (string)GetValue(MayFullTimeEmpCountProperty);
      set => SetValue(MayFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty MayTotalEmpCountProperty =
        RegisterProperty("MayTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string MayTotalEmpCount {
      get => (string)GetValue(MayTotalEmpCountProperty);
      set => SetValue(MayTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty JunFullTimeEmpCountProperty =
        RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string JunFullTimeEmpCount {
      get => (string)GetValue(JunFullTimeEmpCountProperty);
      set => SetValue(JunFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty JunTotalEmpCountProperty =
        RegisterProperty("JunTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string JunTotalEmpCount {
      get => (string)GetValue(JunTotalEmpCountProperty);
      set => SetValue(JunTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty JulFullTimeEmpCountProperty =
        RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string JulFullTimeEmpCount {
      get => (string)GetValue(JulFullTimeEmpCountProperty);
      set => SetValue(JulFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty JulTotalEmpCountProperty =
        RegisterProperty("JulTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string JulTotalEmpCount {
      get => (string)GetValue(JulTotalEmpCountProperty);
      set => SetValue(JulTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty AugFullTimeEmpCountProperty =
        RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string AugFullTimeEmpCount {
      get => (string)GetValue(AugFullTimeEmpCountProperty);
      set => SetValue(AugFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty AugTotalEmpCountProperty =
        RegisterProperty("AugTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string AugTotalEmpCount {
      get => (string)GetValue(AugTotalEmpCountProperty);
      set => SetValue(AugTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty SepFullTimeEmpCountProperty =
        RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string SepFullTimeEmpCount {
      get => (string)GetValue(SepFullTimeEmpCountProperty);
      set => SetValue(SepFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty SepTotalEmpCountProperty =
        RegisterProperty("SepTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string SepTotalEmpCount {
      get => (string)GetValue(SepTotalEmpCountProperty);
      set => SetValue(SepTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty OctFullTimeEmpCountProperty =
        RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string OctFullTimeEmpCount {
      get => (string)GetValue(OctFullTimeEmpCountProperty);
      set => SetValue(OctFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty OctTotalEmpCountProperty =
        RegisterProperty("OctTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string OctTotalEmpCount {
      get => (string)GetValue(OctTotalEmpCountProperty);
      set => SetValue(OctTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty NovFullTimeEmpCountProperty =
        RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string NovFullTimeEmpCount {
      get => (string)GetValue(NovFullTimeEmpCountProperty);
      set => SetValue(NovFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty NovTotalEmpCountProperty =
        RegisterProperty("NovTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string NovTotalEmpCount {
      get => (string)GetValue(NovTotalEmpCountProperty);
      set => SetValue(NovTotalEmpCountProperty, value);
    }

    public static readonly DependencyProperty DecFullTimeEmpCountProperty =
        RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string DecFullTimeEmpCount {
      get => (string)GetValue(DecFullTimeEmpCountProperty);
      set => SetValue(DecFullTimeEmpCountProperty, value);
    }

    public static readonly DependencyProperty DecTotalEmpCountProperty =
        RegisterProperty("DecTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
    public string DecTotalEmpCount {
      get => (string)GetValue(DecTotalEmpCountProperty);
      set => SetValue(DecTotalEmpCountProperty, value);
    }

    /// <summary>
    /// Starts every field as an empty string rather than null, so the emptiness checks and parsing
    /// see "not set" from the outset.
    /// </summary>
    public StateAleMemberInfo() {
      ClearData();
    }

    /// <summary>
    /// The state code serves as the display identifier, so it is empty until StateCode is assigned.
    /// </summary>
    public override string VisualId => StateCode;

    /// <summary>
    /// Sets all 27 fields to empty and leaves EntityId untouched. A new field has to be added here,
    /// in Clone and to the registrations, or it is missed by the reset and the copy.
    /// </summary>
    public override void ClearData() {
      StateCode = "";
      AllYearFullTimeEmpCount = "";
      AllYearTotalEmpCount = "";
      JanFullTimeEmpCount = "";
      JanTotalEmpCount = "";
      FebFullTimeEmpCount = "";
      FebTotalEmpCount = "";
      MarFullTimeEmpCount = "";
      MarTotalEmpCount = "";
      AprFullTimeEmpCount = "";
      AprTotalEmpCount = "";
      MayFullTimeEmpCount = "";
      MayTotalEmpCount = "";
      JunFullTimeEmpCount = "";
      JunTotalEmpCount = "";
      JulFullTimeEmpCount = "";
      JulTotalEmpCount = "";
      AugFullTimeEmpCount = "";
      AugTotalEmpCount = "";
      SepFullTimeEmpCount = "";
      SepTotalEmpCount = "";
      OctFullTimeEmpCount = "";
      OctTotalEmpCount = "";
      NovFullTimeEmpCount = "";
      NovTotalEmpCount = "";
      DecFullTimeEmpCount = "";
      DecTotalEmpCount = "";
    }

    /// <summary>
    /// Copies EntityId and all 27 fields from the source so the copy matches it field for field;
    /// the strings are immutable, so a later assignment on either object does not change the other.
    /// </summary>
    public override void Clone(Entity original) {
      // The direct cast throws InvalidCastException if original is not this 2022 type or a
      // subclass of it, and a null original fails with NullReferenceException on the next line.
      var o = (StateAleMemberInfo)original;
      EntityId = o.EntityId;
      StateCode = o.StateCode;
      AllYearFullTimeEmpCount = o.AllYearFullTimeEmpCount;
      AllYearTotalEmpCount = o.AllYearTotalEmpCount;
      JanFullTimeEmpCount = o.JanFullTimeEmpCount;
      JanTotalEmpCount = o.JanTotalEmpCount;
      FebFullTimeEmpCount = o.FebFullTimeEmpCount;
      FebTotalEmpCount = o.FebTotalEmpCount;
      MarFullTimeEmpCount = o.MarFullTimeEmpCount;
      MarTotalEmpCount = o.MarTotalEmpCount;
      AprFullTimeEmpCount = o.AprFullTimeEmpCount;
      AprTotalEmpCount = o.AprTotalEmpCount;
      MayFullTimeEmpCount = o.MayFullTimeEmpCount;
      MayTotalEmpCount = o.MayTotalEmpCount;
      JunFullTimeEmpCount = o.JunFullTimeEmpCount;
      JunTotalEmpCount = o.JunTotalEmpCount;
      JulFullTimeEmpCount = o.JulFullTimeEmpCount;
      JulTotalEmpCount = o.JulTotalEmpCount;
      AugFullTimeEmpCount = o.AugFullTimeEmpCount;
      AugTotalEmpCount = o.AugTotalEmpCount;
      SepFullTimeEmpCount = o.SepFullTimeEmpCount;
      SepTotalEmpCount = o.SepTotalEmpCount;
      OctFullTimeEmpCount = o.OctFullTimeEmpCount;
      OctTotalEmpCount = o.OctTotalEmpCount;
      NovFullTimeEmpCount = o.NovFullTimeEmpCount;
      NovTotalEmpCount = o.NovTotalEmpCount;
      DecFullTimeEmpCount = o.DecFullTimeEmpCount;
      DecTotalEmpCount = o.DecTotalEmpCount;
    }

    /// <summary>
    /// Builds the parsed view: the all-year pair is parsed once, stored as AllYear and handed to
    /// every month for reconciliation. For example, with AllYearTotalEmpCount "40" and
    /// JanTotalEmpCount "35", Jan's total comes out as 40, the same as AllYear.
    /// </summary>
    public CompanyAllMonthValues GetAllMonthValues() {
      var values = new CompanyAllMonthValues();

      var all = getMonthValues("AllYear");

      values.AllYear = all;
      values.Jan = getReconciledMonthValues(all, "Jan");
      values.Feb = getReconciledMonthValues(all, "Feb");
      values.Mar = getReconciledMonthValues(all, "Mar");
      values.Apr = getReconciledMonthValues(all, "Apr");
      values.May = getReconciledMonthValues(all, "May");
      values.Jun = getReconciledMonthValues(all, "Jun");
      values.Jul = getReconciledMonthValues(all, "Jul");
      values.Aug = getReconciledMonthValues(all, "Aug");
      values.Sep = getReconciledMonthValues(all, "Sep");
      values.Oct = getReconciledMonthValues(all, "Oct");
      values.Nov = getReconciledMonthValues(all, "Nov");
      values.Dec = getReconciledMonthValues(all, "Dec");

      return values;
    }

    /// <summary>
    /// Parses one month, then replaces each of its two counts with the all-year one whenever the
    /// all-year text was non-empty; a month keeps its own count only where the all-year field is
    /// empty.
    /// </summary>
    private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues,
                                                                       string monthAbbr) {
      var mv = getMonthValues(monthAbbr);

      // The test is IsSet, not IsValid, so an all-year entry such as "abc" (set, invalid, value 0)
      // still replaces a valid monthly count; the full-time and total counts are decided
      // separately.
      if (allYearValues.FullTimeEmpCount.IsSet) {
        mv.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
      }
      if (allYearValues.TotalEmpCount.IsSet) {
        mv.TotalEmpCount = allYearValues.TotalEmpCount;
      }
      return mv;
    }


    /// <summary>
    /// Reads the two string fields named by the prefix plus "FullTimeEmpCount" or "TotalEmpCount"
    /// and returns them as count records whose Month is the prefix itself.
    /// </summary>
    private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr) {
      // The prefix is glued directly to the suffix, so "AllYear" yields "AllYearFullTimeEmpCount"
      // and "Mar" yields "MarTotalEmpCount"; a prefix with no matching registered field gives no
      // monthly data.
      var noOfFullTimeEmpStr = Get<string>(monthAbbr + "FullTimeEmpCount", true);
      var noOfTotalEmpStr = Get<string>(monthAbbr + "TotalEmpCount", true);

      var mv = new CompanyAllMonthValues.MonthValues { Month = monthAbbr };

      // Each count ends in one of three states: empty text gives IsSet false, IsValid false, Value
      // 0; text that int.TryParse accepts gives IsSet and IsValid true with the parsed value; any
      // other text gives IsSet true, IsValid false, Value 0.
      var noOfFullTimeEmp = 0;
      var hasNoOfFullTimeEmp = !string.IsNullOrEmpty(noOfFullTimeEmpStr);
      var isValidNoOfFullTimeEmp = false;
      if (hasNoOfFullTimeEmp) {
        try {
          // TryParse accepts an optional sign and surrounding white space, so " 7" gives 7 and
          // "-3" gives -3, while "7.5", "1,000" or a number beyond the Int32 range fails and
          // leaves the value at 0.
          if (int.TryParse(noOfFullTimeEmpStr, out noOfFullTimeEmp)) {
            hasNoOfFullTimeEmp = true;
            isValidNoOfFullTimeEmp = true;
          }
        } catch {
        }
      }
      // Value holds 0 both for an entered "0" and for empty or unparsable text, so IsSet and
      // IsValid are what tell these cases apart.
      mv.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount {
          Value = noOfFullTimeEmp, IsSet = hasNoOfFullTimeEmp, IsValid = isValidNoOfFullTimeEmp
      };

      // The total count runs through the same three-state parsing on its own; it is not compared
      // with the full-time count.
      var noOfTotalEmp = 0;
      var hasNoOfTotalEmp = !string.IsNullOrEmpty(noOfTotalEmpStr);
      var isValidTotalEmp = false;
      if (hasNoOfTotalEmp) {
        try {
          if (int.TryParse(noOfTotalEmpStr, out noOfTotalEmp)) {
            hasNoOfTotalEmp = true;
            isValidTotalEmp = true;
          }
        } catch {
        }
      }
      mv.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount {
          Value = noOfTotalEmp, IsSet = hasNoOfTotalEmp, IsValid = isValidTotalEmp
      };
      return mv;
    }
  }
}
