/*
 * Holds one covered person's identity fields and per-month coverage flags, and builds such records
 * from tab-separated text lines. Every value lives in a property registered through
 * Entity.RegisterProperty and is read and written through GetValue and SetValue, so ClearData,
 * Clone and ParseLine all work on the same store. The constructor calls ClearData, so strings
 * start empty and flags false before any copy or parse. ParseLine checks the line type and key,
 * assigns the remaining cells by position, and hands the key and self marker back through out
 * parameters. GetIsDisabledField locks the six identity fields whenever IsEmployee is true.
 */
using VelriNix.Prototypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2020
{
  public class CoveredIndividual : VelriNix.Prototypes.CoveredIndividual
  {
    /// <summary>
    /// The owner type here is this class, and GetIsDisabledField(string) compares incoming property
    /// names against the Name of the first six of these fields.
    /// </summary>
    public static readonly DependencyProperty SsnProperty = Entity.RegisterProperty("Ssn", typeof (string), typeof (CoveredIndividual));
    public static readonly DependencyProperty DobProperty = Entity.RegisterProperty("Dob", typeof (string), typeof (CoveredIndividual));
    public static readonly DependencyProperty FirstNameProperty = Entity.RegisterProperty("FirstName", typeof (string), typeof (CoveredIndividual));
    public static readonly DependencyProperty MiddleNameProperty = Entity.RegisterProperty("MiddleName", typeof (string), typeof (CoveredIndividual));
    public static readonly DependencyProperty LastNameProperty = Entity.RegisterProperty("LastName", typeof (string), typeof (CoveredIndividual));
    public static readonly DependencyProperty SuffixProperty = Entity.RegisterProperty("Suffix", typeof (string), typeof (CoveredIndividual));
    public static readonly DependencyProperty IsEmployeeProperty = Entity.RegisterProperty("IsEmployee", typeof (bool), typeof (CoveredIndividual));
    /// <summary>
    /// AllYearCoverage is its own flag: nothing in this class sets it from the twelve monthly flags
    /// or sets them from it, so the two can disagree.
    /// </summary>
    public static readonly DependencyProperty AllYearCoverageProperty = Entity.RegisterProperty("AllYearCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty JanCoverageProperty = Entity.RegisterProperty("JanCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty FebCoverageProperty = Entity.RegisterProperty("FebCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty MarCoverageProperty = Entity.RegisterProperty("MarCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty AprCoverageProperty = Entity.RegisterProperty("AprCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty MayCoverageProperty = Entity.RegisterProperty("MayCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty JunCoverageProperty = Entity.RegisterProperty("JunCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty JulCoverageProperty = Entity.RegisterProperty("JulCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty AugCoverageProperty = Entity.RegisterProperty("AugCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty SepCoverageProperty = Entity.RegisterProperty("SepCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty OctCoverageProperty = Entity.RegisterProperty("OctCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty NovCoverageProperty = Entity.RegisterProperty("NovCoverage", typeof (bool), typeof (CoveredIndividual));
    public static readonly DependencyProperty DecCoverageProperty = Entity.RegisterProperty("DecCoverage", typeof (bool), typeof (CoveredIndividual));

    /// <summary>
    /// Each wrapper only forwards to GetValue or SetValue, so a value set through the registered
    /// property and one set through this accessor are the same value.
    /// </summary>
    public string Ssn
    {
      get => (string) this.GetValue(CoveredIndividual.SsnProperty);
      set => this.SetValue(CoveredIndividual.SsnProperty, value);
    }

    public string Dob
    {
      get => (string) this.GetValue(CoveredIndividual.DobProperty);
      set => this.SetValue(CoveredIndividual.DobProperty, value);
    }

    public string FirstName
    {
      get => (string) this.GetValue(CoveredIndividual.FirstNameProperty);
      set => this.SetValue(CoveredIndividual.FirstNameProperty, value);
    }

    public string MiddleName
    {
      get => (string) this.GetValue(CoveredIndividual.MiddleNameProperty);
      set => this.SetValue(CoveredIndividual.MiddleNameProperty, value);
    }

    public string LastName
    {
      get => (string) this.GetValue(CoveredIndividual.LastNameProperty);
      set => this.SetValue(CoveredIndividual.LastNameProperty, value);
    }

    public string Suffix
    {
      get => (string) this.GetValue(CoveredIndividual.SuffixProperty);
      set => this.SetValue(CoveredIndividual.SuffixProperty, value);
    }

    public bool IsEmployee
    {
      get => (bool) this.GetValue(CoveredIndividual.IsEmployeeProperty);
      set => this.SetValue(CoveredIndividual.IsEmployeeProperty, value);
    }

    public bool AllYearCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.AllYearCoverageProperty);
      set => this.SetValue(CoveredIndividual.AllYearCoverageProperty, value);
    }

    public bool JanCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.JanCoverageProperty);
      set => this.SetValue(CoveredIndividual.JanCoverageProperty, value);
    }

    public bool FebCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.FebCoverageProperty);
      set => this.SetValue(CoveredIndividual.FebCoverageProperty, value);
    }

    public bool MarCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.MarCoverageProperty);
      set => this.SetValue(CoveredIndividual.MarCoverageProperty, value);
    }

    public bool AprCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.AprCoverageProperty);
      set => this.SetValue(CoveredIndividual.AprCoverageProperty, value);
    }

    public bool MayCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.MayCoverageProperty);
      set => this.SetValue(CoveredIndividual.MayCoverageProperty, value);
    }

    public bool JunCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.JunCoverageProperty);
      set => this.SetValue(CoveredIndividual.JunCoverageProperty, value);
    }

    public bool JulCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.JulCoverageProperty);
      set => this.SetValue(CoveredIndividual.JulCoverageProperty, value);
    }

    public bool AugCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.AugCoverageProperty);
      set => this.SetValue(CoveredIndividual.AugCoverageProperty, value);
    }

    public bool SepCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.SepCoverageProperty);
      set => this.SetValue(CoveredIndividual.SepCoverageProperty, value);
    }

    public bool OctCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.OctCoverageProperty);
      set => this.SetValue(CoveredIndividual.OctCoverageProperty, value);
    }

    public bool NovCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.NovCoverageProperty);
      set => this.SetValue(CoveredIndividual.NovCoverageProperty, value);
    }

    public bool DecCoverage
    {
      get => (bool) this.GetValue(CoveredIndividual.DecCoverageProperty);
      set => this.SetValue(CoveredIndividual.DecCoverageProperty, value);
    }

    /// <summary>
    /// Clearing in the constructor means a parsed line with fewer than 22 cells leaves the missing
    /// fields at these defaults; for example, a line with 9 cells yields all coverage flags false.
    /// </summary>
    public CoveredIndividual() => this.ClearData();

    /// <summary>
    /// Returns an empty string for every instance.
    /// </summary>
    public override string VisualId => "";

    /// <summary>
    /// True exactly when IsEmployee is true; the name-specific overload below builds on this
    /// result.
    /// </summary>
    public override bool GetIsDisabledField() => this.IsEmployee;

    /// <summary>
    /// Returns true only when IsEmployee is true and the name is one of the six identity fields.
    /// For example, with IsEmployee true, "LastName" gives true, but "JanCoverage" and "IsEmployee"
    /// give false, so coverage flags stay editable. The match is exact and case-sensitive.
    /// </summary>
    public override bool GetIsDisabledField(string property)
    {
      return this.GetIsDisabledField() && new string[6]
      {
        CoveredIndividual.SsnProperty.Name,
        CoveredIndividual.DobProperty.Name,
        CoveredIndividual.FirstNameProperty.Name,
        CoveredIndividual.MiddleNameProperty.Name,
        CoveredIndividual.LastNameProperty.Name,
        CoveredIndividual.SuffixProperty.Name
      }.Contains<string>(property);
    }

    /// <summary>
    /// Resets all twenty values (six strings, IsEmployee, AllYearCoverage and twelve months) but
    /// leaves EntityId as it is.
    /// </summary>
    public override void ClearData()
    {
      this.Ssn = "";
      this.Dob = "";
      this.FirstName = "";
      this.MiddleName = "";
      this.LastName = "";
      this.Suffix = "";
      this.IsEmployee = false;
      this.AllYearCoverage = false;
      this.JanCoverage = false;
      this.FebCoverage = false;
      this.MarCoverage = false;
      this.AprCoverage = false;
      this.MayCoverage = false;
      this.JunCoverage = false;
      this.JulCoverage = false;
      this.AugCoverage = false;
      this.SepCoverage = false;
      this.OctCoverage = false;
      this.NovCoverage = false;
      this.DecCoverage = false;
    }

    /// <summary>
    /// Copies EntityId and all twenty values from the original. The cast throws
    /// InvalidCastException when original is a different Entity type, and a null original passes
    /// the cast but fails with NullReferenceException on the first member read.
    /// </summary>
    public override void Clone(Entity original)
    {
      CoveredIndividual coveredIndividual = (CoveredIndividual) original;
      this.EntityId = coveredIndividual.EntityId;
      this.Ssn = coveredIndividual.Ssn;
      this.Dob = coveredIndividual.Dob;
      this.FirstName = coveredIndividual.FirstName;
      this.MiddleName = coveredIndividual.MiddleName;
      this.LastName = coveredIndividual.LastName;
      this.Suffix = coveredIndividual.Suffix;
      this.IsEmployee = coveredIndividual.IsEmployee;
      this.AllYearCoverage = coveredIndividual.AllYearCoverage;
      this.JanCoverage = coveredIndividual.JanCoverage;
      this.FebCoverage = coveredIndividual.FebCoverage;
      this.MarCoverage = coveredIndividual.MarCoverage;
      this.AprCoverage = coveredIndividual.AprCoverage;
      this.MayCoverage = coveredIndividual.MayCoverage;
      this.JunCoverage = coveredIndividual.JunCoverage;
      this.JulCoverage = coveredIndividual.JulCoverage;
      this.AugCoverage = coveredIndividual.AugCoverage;
      this.SepCoverage = coveredIndividual.SepCoverage;
      this.OctCoverage = coveredIndividual.OctCoverage;
      this.NovCoverage = coveredIndividual.NovCoverage;
      this.DecCoverage = coveredIndividual.DecCoverage;
    }

    /// <summary>
    /// Expected cell layout: 0 is the line type "C", 1 the key, 2 the self marker, 3 to 8 Ssn, Dob,
    /// first, middle and last name and suffix, 9 the all-year flag, and 10 to 21 January to
    /// December. Cells past index 21 are ignored, and IsEmployee is never read from the line.
    /// </summary>
    public static CoveredIndividual ParseLine(
      string line,
      int lineNumber,
      out string key,
      out bool isSelf)
    {
      // Setting the out values first means a line holding only "C" returns with key "" and isSelf
      // false without throwing, because the key check at cell 1 never runs.
      key = "";
      isSelf = false;
      // StringSplitOptions.None keeps empty cells, so positions stay aligned. For example,
      // "C\tk\t\t123" gives an empty cell 2 and puts "123" in cell 3 as the Ssn.
      IEnumerable<string> segments = line.Split(new string[1]
      {
        "\t"
      }, StringSplitOptions.None).Select<string, string>(s => s.Trim());
      // charCounter tracks the 1-based character position where the current cell starts, for error
      // reporting. It counts one per tab plus the trimmed length of each earlier cell. For
      // "C\t\tSELF", cell 0 starts at 1, and the empty key cell starts at 1 + 1 + 1 = 3.
      int charCounter = 0;
      CoveredIndividual coveredIndividual = new CoveredIndividual();
      // Starting at -1 lets the increment at the top of the loop give the first cell index 0.
      int segmentCounter = -1;
      foreach (string segment in segments)
      {
        string cellValue = segment.Trim();
        ++segmentCounter;
        ++charCounter;
        switch (segmentCounter)
        {
          case 0:
            // The line type must be exactly "C", case-sensitive; any other first cell aborts the
            // whole line with the line number.
            if (cellValue != "C")
              throw new AcaParserUnknownLineTypeException(lineNumber);
            break;
          case 1:
            // The segment was trimmed at the split, so a key made only of spaces becomes "" and
            // raises the empty-key exception with the position computed above.
            key = segment;
            if (string.IsNullOrEmpty(key))
              throw new AcaParserEmptyKeyException(lineNumber, charCounter);
            break;
          case 2:
            // Only the exact text "SELF" sets isSelf, so "self" or an empty cell gives false. The
            // result goes only to the caller and is not stored on the record.
            isSelf = cellValue == "SELF";
            break;
          case 3:
            coveredIndividual.Ssn = cellValue;
            break;
          case 4:
            coveredIndividual.Dob = cellValue;
            break;
          case 5:
            coveredIndividual.FirstName = cellValue;
            break;
          case 6:
            coveredIndividual.MiddleName = cellValue;
            break;
          case 7:
            coveredIndividual.LastName = cellValue;
            break;
          case 8:
            coveredIndividual.Suffix = cellValue;
            break;
          case 9:
            // Coerce's result is unboxed straight to bool, so a return value other than a boxed
            // bool throws here and ends the parse of this line.
            coveredIndividual.AllYearCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 10:
            // Cells 10 to 21 map to the months in calendar order, one flag per cell, each coerced
            // the same way as the all-year flag.
            coveredIndividual.JanCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 11:
            coveredIndividual.FebCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 12:
            coveredIndividual.MarCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 13:
            coveredIndividual.AprCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 14:
            coveredIndividual.MayCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 15:
            coveredIndividual.JunCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 16:
            coveredIndividual.JulCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 17:
            coveredIndividual.AugCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 18:
            coveredIndividual.SepCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 19:
            coveredIndividual.OctCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 20:
            coveredIndividual.NovCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
          case 21:
            coveredIndividual.DecCoverage = (bool) ValueCoercion.Coerce(cellValue, typeof (bool));
            break;
        }
        // The length is added after the switch, so while a cell is handled, charCounter still
        // points at that cell's first character rather than its end.
        charCounter += segment.Length;
      }
      // The returned record always has IsEmployee false and no EntityId set here, so
      // GetIsDisabledField reports nothing locked until the caller changes IsEmployee.
      return coveredIndividual;
    }
  }
}
