/*
 * Holds one covered person's record: identity strings, an employee flag, an all-year coverage flag
 * and twelve monthly coverage flags, each stored as a dependency property registered through
 * Entity.RegisterProperty. The constructor resets every value through ClearData, and Clone copies
 * the values from another instance. GetIsDisabledField marks only the six identity properties as
 * disabled while IsEmployee is set. ParseLine builds a new instance from one tab-separated text
 * line and returns the line's key and self flag to the caller through out parameters instead of
 * storing them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VelriNix.Prototypes;

namespace VelriNix.F1095C.Y2019 {
	public class CoveredIndividual : VelriNix.Prototypes.CoveredIndividual {
		/// <summary>
		/// Each property below is registered under the nameof its wrapper, and
		/// GetIsDisabledField(string) compares a caller's string against the Name of six of these
		/// fields.
		/// </summary>
		public static readonly DependencyProperty SsnProperty =
			Entity.RegisterProperty(nameof(Ssn), typeof(string), typeof(CoveredIndividual));

		public static readonly DependencyProperty DobProperty =
			Entity.RegisterProperty(nameof(Dob), typeof(string), typeof(CoveredIndividual));

		public static readonly DependencyProperty FirstNameProperty =
			Entity.RegisterProperty(nameof(FirstName), typeof(string), typeof(CoveredIndividual));

		public static readonly DependencyProperty MiddleNameProperty =
			Entity.RegisterProperty(nameof(MiddleName), typeof(string), typeof(CoveredIndividual));

		public static readonly DependencyProperty LastNameProperty =
			Entity.RegisterProperty(nameof(LastName), typeof(string), typeof(CoveredIndividual));

		public static readonly DependencyProperty SuffixProperty =
			Entity.RegisterProperty(nameof(Suffix), typeof(string), typeof(CoveredIndividual));

		public static readonly DependencyProperty IsEmployeeProperty =
			Entity.RegisterProperty(nameof(IsEmployee), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty AllYearCoverageProperty =
			Entity.RegisterProperty(nameof(AllYearCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty JanCoverageProperty =
			Entity.RegisterProperty(nameof(JanCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty FebCoverageProperty =
			Entity.RegisterProperty(nameof(FebCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty MarCoverageProperty =
			Entity.RegisterProperty(nameof(MarCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty AprCoverageProperty =
			Entity.RegisterProperty(nameof(AprCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty MayCoverageProperty =
			Entity.RegisterProperty(nameof(MayCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty JunCoverageProperty =
			Entity.RegisterProperty(nameof(JunCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty JulCoverageProperty =
			Entity.RegisterProperty(nameof(JulCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty AugCoverageProperty =
			Entity.RegisterProperty(nameof(AugCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty SepCoverageProperty =
			Entity.RegisterProperty(nameof(SepCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty OctCoverageProperty =
			Entity.RegisterProperty(nameof(OctCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty NovCoverageProperty =
			Entity.RegisterProperty(nameof(NovCoverage), typeof(bool), typeof(CoveredIndividual));

		public static readonly DependencyProperty DecCoverageProperty =
			Entity.RegisterProperty(nameof(DecCoverage), typeof(bool), typeof(CoveredIndividual));

		/// <summary>
		/// Calling ClearData here means the string properties start as "" and the flags as false
		/// before any parsing or cloning writes to them.
		/// </summary>
		public CoveredIndividual() {
			ClearData();
		}

		public string Ssn {
			get { return (string)GetValue(SsnProperty); }
			set { SetValue(SsnProperty, value); }
		}

		public string Dob {
			get { return (string)GetValue(DobProperty); }
			set { SetValue(DobProperty, value); }
		}

		public string FirstName {
			get { return (string)GetValue(FirstNameProperty); }
			set { SetValue(FirstNameProperty, value); }
		}

		public string MiddleName {
			get { return (string)GetValue(MiddleNameProperty); }
			set { SetValue(MiddleNameProperty, value); }
		}

		public string LastName {
			get { return (string)GetValue(LastNameProperty); }
			set { SetValue(LastNameProperty, value); }
		}

		public string Suffix {
			get { return (string)GetValue(SuffixProperty); }
			set { SetValue(SuffixProperty, value); }
		}

		public bool IsEmployee {
			get { return (bool)GetValue(IsEmployeeProperty); }
			set { SetValue(IsEmployeeProperty, value); }
		}

		public bool AllYearCoverage {
			get { return (bool)GetValue(AllYearCoverageProperty); }
			set { SetValue(AllYearCoverageProperty, value); }
		}

		public bool JanCoverage {
			get { return (bool)GetValue(JanCoverageProperty); }
			set { SetValue(JanCoverageProperty, value); }
		}

		public bool FebCoverage {
			get { return (bool)GetValue(FebCoverageProperty); }
			set { SetValue(FebCoverageProperty, value); }
		}

		public bool MarCoverage {
			get { return (bool)GetValue(MarCoverageProperty); }
			set { SetValue(MarCoverageProperty, value); }
		}

		public bool AprCoverage {
			get { return (bool)GetValue(AprCoverageProperty); }
			set { SetValue(AprCoverageProperty, value); }
		}

		public bool MayCoverage {
			get { return (bool)GetValue(MayCoverageProperty); }
			set { SetValue(MayCoverageProperty, value); }
		}

		public bool JunCoverage {
			get { return (bool)GetValue(JunCoverageProperty); }
			set { SetValue(JunCoverageProperty, value); }
		}

		public bool JulCoverage {
			get { return (bool)GetValue(JulCoverageProperty); }
			set { SetValue(JulCoverageProperty, value); }
		}

		public bool AugCoverage {
			get { return (bool)GetValue(AugCoverageProperty); }
			set { SetValue(AugCoverageProperty, value); }
		}

		public bool SepCoverage {
			get { return (bool)GetValue(SepCoverageProperty); }
			set { SetValue(SepCoverageProperty, value); }
		}

		public bool OctCoverage {
			get { return (bool)GetValue(OctCoverageProperty); }
			set { SetValue(OctCoverageProperty, value); }
		}

		public bool NovCoverage {
			get { return (bool)GetValue(NovCoverageProperty); }
			set { SetValue(NovCoverageProperty, value); }
		}

		public bool DecCoverage {
			get { return (bool)GetValue(DecCoverageProperty); }
			set { SetValue(DecCoverageProperty, value); }
		}

		public override string VisualId => "";

		/// <summary>
		/// Resets all twenty properties declared in this class; EntityId is not touched, so a
		/// cleared record keeps its identity.
		/// </summary>
		public override void ClearData() {
			Ssn = "";
			Dob = "";
			FirstName = "";
			MiddleName = "";
			LastName = "";
			Suffix = "";
			IsEmployee = false;
			AllYearCoverage = false;
			JanCoverage = false;
			FebCoverage = false;
			MarCoverage = false;
			AprCoverage = false;
			MayCoverage = false;
			JunCoverage = false;
			JulCoverage = false;
			AugCoverage = false;
			SepCoverage = false;
			OctCoverage = false;
			NovCoverage = false;
			DecCoverage = false;
		}

		/// <summary>
		/// Copies EntityId plus all twenty values. The cast throws InvalidCastException when the
		/// argument is another Entity type, and a null argument fails on the first property read.
		/// </summary>
		public override void Clone(Entity original) {
			var original2 = (CoveredIndividual)original;

			EntityId = original2.EntityId;
			Ssn = original2.Ssn;
			Dob = original2.Dob;
			FirstName = original2.FirstName;
			MiddleName = original2.MiddleName;
			LastName = original2.LastName;
			Suffix = original2.Suffix;
			IsEmployee = original2.IsEmployee;
			AllYearCoverage = original2.AllYearCoverage;
			JanCoverage = original2.JanCoverage;
			FebCoverage = original2.FebCoverage;
			MarCoverage = original2.MarCoverage;
			AprCoverage = original2.AprCoverage;
			MayCoverage = original2.MayCoverage;
			JunCoverage = original2.JunCoverage;
			JulCoverage = original2.JulCoverage;
			AugCoverage = original2.AugCoverage;
			SepCoverage = original2.SepCoverage;
			OctCoverage = original2.OctCoverage;
			NovCoverage = original2.NovCoverage;
			DecCoverage = original2.DecCoverage;
		}

		/// <summary>
		/// Disabling depends on IsEmployee alone.
		/// </summary>
		public override bool GetIsDisabledField() {
			return IsEmployee;
		}

		/// <summary>
		/// With IsEmployee true, "LastName" returns true and "JanCoverage" returns false, so only
		/// identity fields lock and coverage months stay editable; with IsEmployee false every name
		/// returns false.
		/// </summary>
		public override bool GetIsDisabledField(string property) {
			if (GetIsDisabledField()) {
				var list = new List<string> {
					SsnProperty.Name, DobProperty.Name, FirstNameProperty.Name, MiddleNameProperty.Name,
					LastNameProperty.Name, SuffixProperty.Name
				};

				return list.Contains(property);
			}

			return false;
		}

		/// <summary>
		/// Expected columns: 0 is the literal "C", 1 the key, 2 the self marker, 3 to 8 Ssn, Dob,
		/// first, middle and last name and suffix, 9 all-year coverage, and 10 to 21 January
		/// through December. Columns past 21 are ignored, and a short line leaves the remaining
		/// properties at their cleared values. IsEmployee is never read from the line.
		/// </summary>
		public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf) {
			// The out values are assigned first so they are defined even if an exception is thrown
			// during the loop.
			key = "";
			isSelf = false;

			// StringSplitOptions.None keeps empty fields, so a blank column still takes its slot
			// and later columns keep their index. Every field is trimmed here, and the outer query
			// passes them through unchanged. A null line throws on Split.
			var units = from s in (from s in line.Split(new[] { "\t" }, System.StringSplitOptions.None) select s.Trim())
				select s;

			// position tracks the one-based character offset where the current field starts,
			// counting each tab as one character and using trimmed field lengths; ctr is the
			// zero-based column index.
			var position = 0;
			var c = new CoveredIndividual();
			var ctr = -1;
			foreach (var unit in units) {
				// unit is already trimmed, so i always equals unit.
				var i = unit.Trim();
				ctr++;
				position++;

				switch (ctr) {
					case 0:
						// The comparison is exact and case-sensitive, so "c" or " C" before
						// trimming is handled as follows: trimming removes spaces, but "c" raises
						// the exception.
						if (i != "C")
							throw new AcaParserUnknownLineTypeException(lineNumber);

						break;
					case 1:
						// An empty key column raises an exception that reports the key's position;
						// for "C\tK1" that position is 3.
						key = unit;
						if (string.IsNullOrEmpty(key))
							throw new AcaParserEmptyKeyException(lineNumber, position);

						break;
					case 2:
						// Only the exact uppercase text "SELF" sets the flag; any other value,
						// including an empty one, leaves it false.
						isSelf = i == "SELF";
						break;
					case 3:
						// Identity columns are stored as trimmed text with no format checks, so an
						// empty column yields "".
						c.Ssn = i;
						break;
					case 4:
						c.Dob = i;
						break;
					case 5:
						c.FirstName = i;
						break;
					case 6:
						c.MiddleName = i;
						break;
					case 7:
						c.LastName = i;
						break;
					case 8:
						c.Suffix = i;
						break;
					case 9:
						// The unboxing cast requires Coerce to return a boxed bool; any other
						// result type raises InvalidCastException for this line.
						c.AllYearCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 10:
						// The monthly columns repeat the same conversion in calendar order, so
						// column 10 is January and column 21 is December.
						c.JanCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 11:
						c.FebCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 12:
						c.MarCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 13:
						c.AprCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 14:
						c.MayCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 15:
						c.JunCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 16:
						c.JulCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 17:
						c.AugCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 18:
						c.SepCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 19:
						c.OctCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 20:
						c.NovCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
					case 21:
						c.DecCoverage = (bool)ValueCoercion.Coerce(i, typeof(bool));
						break;
				}

				// The offset advances past the field text; the next loop pass adds one for the
				// separating tab. For "C\tK1\tSELF", the fields start at 1, 3 and 6.
				position += unit.Length;
			}

			// The record is returned whether or not all columns were present; the caller receives
			// the key and self flag separately through the out parameters.
			return c;
		}
	}
}
