/*
 * Reads payroll tax defaults from the INI-style TAXINFO.DAT file in the application's data folder,
 * through ReadString and ReadInt, which wrap the Windows private-profile calls. Static members
 * read federal limits, global lists and 1099 labels from fixed sections. Instance members use the
 * chosen state abbreviation as the section name, and the nested Employee and Employer objects read
 * the employee-side and employer-side keys of that same section. Nearly every property goes back
 * to the file on each access; only the PriteBex tip and meal lists and the special-field range
 * limit are kept in static fields after their first read. Yes/no keys count as true when the
 * value's first character is Y in either case.
 */
using System;
using System.IO;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.BusinessLogic
{
	public class TaxInfoDefaults
	{
		/// <summary>
		/// Section name the constructor uses when it is given a state missing from StateList.
		/// </summary>
		private static readonly string m_defaultState = "XX";
		/// <summary>
		/// Exposed through DefaultValueNotFound; it is the same text as the "None" fallback that
		/// many of the state reads below use.
		/// </summary>
		private static readonly string m_defaultValueNotFouund = "None";
		/// <summary>
		/// Caches for the PriteBex lists: null means not yet read, and once set they are kept for
		/// the life of the process.
		/// </summary>
		private static string[] PriteBexMealsDefaults = null;
		private static string[] PriteBexTipsDefaults = null;
		/// <summary>
		/// -1 marks the range limit as not yet read; see SpecialFieldsMaxRangeLimit.
		/// </summary>
		private static int specialFieldsMaxLimit = -1;

		//
		// Sections used in accessing the TAXINFO.DAT file
		//
		public const string Federal = "Federal";

		private const string CovidQuarters = "CovidQuarters";
		private const string General = "General";
		private const string Ten99 = "1099";
		private const string PRFormsStateList = "PRFormsStateList";
		/// <summary>
		/// Comma-separated fallback of 17 filing status names, used by FilingStatusArray and by the
		/// state and local status lists when their key is absent.
		/// </summary>
		private const string DefaultFilingStatuses = "Single,Married,Head/Household,Not Required,Married/Jointly,Married/Separately,Qualifying Widow(er),Married/2 Incomes,Special A,Special B,Special C,Special D,Special E,Special F,Special G,Special H,Single/Married filing separately";
		private const string PriteBex = "PriteBex";
		private const string SPECFLD_MAX_RANGE_LIMIT = "MAX_RANGE_LIMIT";
		private const string SPECFLD_SECTION = "SpecialFields";

		//
		// Value used when a state filing status is not required,
		// but the status is valid
		//
		public const uint INVALID_FILING_STATUS = 9999;

		/// <summary>
		/// Rebuilt on every call from ZenvatoPaths.DataPath, so a changed data path takes effect on
		/// the next read; e.g. C:\Data becomes C:\Data\TAXINFO.DAT, while a null or empty path
		/// leaves the bare file name.
		/// </summary>
		private static string TaxInfoFile
		{
			get
			{
				string dataPath = ZenvatoPaths.DataPath;
				if (dataPath != null && dataPath.Length > 0 && dataPath[dataPath.Length - 1] != '\\')
				{
					dataPath = dataPath + "\\";
				}
				dataPath = dataPath + "TAXINFO.DAT";
				return dataPath;
			}
		}

		public static string DefaultState
		{
			get
			{
				return m_defaultState;
			}
		}

		public static string DefaultValueNotFound
		{
			get
			{
				return m_defaultValueNotFouund;
			}
		}

		/// <summary>
		/// Every federal limit below follows this pattern: the file value, or the built-in fallback
		/// when the key is missing, is parsed with the current culture's number format, and text
		/// that doesn't parse, including a key present with an empty value, yields 0 rather than
		/// the fallback.
		/// </summary>
		public static decimal LimitFor401K
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "401kLimit", "15500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForSIMPLE
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "SIMPLELimit", "10500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForR401k
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "R401kLimit", "15500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForIRA
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "IRALimit", "4000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForRIRA
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "RIRALimit", "4000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor403b
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "403bLimit", "15500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForR403b
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "R403bLimit", "15500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor457b
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "457bLimit", "15500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor408k
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "408kLimit", "15500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForSIMPLEC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "SIMPLECLimit", "13000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForSIMPLESC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "SIMPLESCLimit", "15000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor401KC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "401kCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor401KSC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "401kSCLimit", "21000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForR401KC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "R401kCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForR401KSC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "R401kSCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForIRAC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "IRACLimit", "5000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForIRASC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "IRASCLimit", "5000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForRIRAC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "RIRACLimit", "5000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForRIRASC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "RIRASCLimit", "5000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor403BC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "403bCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor403BSC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "403bSCLimit", "21000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForR403BC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "R403bCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForR403BSC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "R403bSCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor457BC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "457bCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor457BSC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "457bSCLimit", "21000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor408KC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "408kCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitFor408KSC
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "408kSCLimit", "20500.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForMedFSA
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "MedFSALimit", "3000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForDepJointFSA
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "DepJointFSALimit", "5000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForDepSepFSA
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "DepSepFSALimit", "5000.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public static decimal LimitForAdoptFSA
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(Federal, "AdoptFSALimit", "11390.00"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		/// <summary>
		/// Because of Split, a missing key yields a one-element array holding an empty string, not
		/// an empty array; entries are not trimmed.
		/// </summary>
		public static string[] StateList
		{
			get
			{
				return ReadString("General", "StateList", string.Empty).Split('+');
			}
		}

		/// <summary>
		/// The argument is trimmed and upper-cased before an exact, case-sensitive match against
		/// each list entry, so " ca " matches an entry CA; a null argument throws at Trim.
		/// </summary>
		public static bool IsStateSupported(string stateAbbreviation)
		{
			bool isSupported = false;
			string[] list = StateList;

			if (list.GetLength(0) == 0)
			{
				return isSupported;
			}

			string state = stateAbbreviation.Trim().ToUpper();

			for (int x = 0; x < list.GetLength(0); x++)
			{
				if (list[x] == state)
				{
					isSupported = true;
					break;
				}
			}
			return isSupported;
		}

		/// <summary>
		/// Indicates if a specific tax quarter form is listed as a COVID quarter.
		/// </summary>
		/// <param name="formName">Tax quarter form name</param>
		/// <param name="formYear">Tax quarter form year</param>
		/// <param name="formQuarter">Tax quarter form quarter</param>
		/// <returns>True if the form's year and quarter are listed, otherwise false</returns>
		public static bool IsCovidQuarter(string formName, uint formYear, uint formQuarter)
		{
			// The key is the form name and its value is a comma list of year.quarter tokens; e.g.
			// "2020.2,2020.3" with formYear 2020 and formQuarter 3 matches the second token.
			// Tokens without exactly one dot or with non-numeric parts are skipped, and
			// uint.TryParse's default style tolerates spaces around each number.
			foreach (string quarter in ReadString(CovidQuarters, formName, string.Empty).Split(','))
			{
				string[] p = quarter.Split('.');

				uint year;
				uint qtr;
				if (p.Length == 2 && uint.TryParse(p[0], out year) && (year == formYear)
					&& uint.TryParse(p[1], out qtr) && (qtr == formQuarter))
				{
					return true;
				}
			}

			// Not found
			return false;
		}

		/// <summary>
		/// The 1099 labels come from the 1099 section and are empty when absent.
		/// </summary>
		public static string Label1
		{
			get
			{
				return ReadString(Ten99, "Label1", string.Empty);
			}
		}

		public static string Label2
		{
			get
			{
				return ReadString(Ten99, "Label2", string.Empty);
			}
		}

		public static string Label3
		{
			get
			{
				return ReadString(Ten99, "Label3", string.Empty);
			}
		}

		public static string Label4
		{
			get
			{
				return ReadString(Ten99, "Label4", string.Empty);
			}
		}

		/// <summary>
		/// Yes/no flag from the state's section: it is true when the first character is Y or y, so
		/// Yes and yes both count. A key present with an empty value makes Substring throw
		/// ArgumentOutOfRangeException. The other Has properties and the Employee and Employer
		/// flags read the same way.
		/// </summary>
		public bool HasSIT
		{
			get
			{
				return (string.Compare(ReadString(State, "SIT", "No").Substring(0, 1), "y", true) == 0);
			}
		}

		public bool HasLITPercent
		{
			get
			{
				return (string.Compare(ReadString(State, "LITPercent", "No").Substring(0, 1), "y", true) == 0);
			}
		}

		public bool HasLITAmount
		{
			get
			{
				return (string.Compare(ReadString(State, "LITAmount", "No").Substring(0, 1), "y", true) == 0);
			}
		}

		public bool HasSpecialTax
		{
			get
			{
				return (string.Compare(ReadString(State, "Special", "No").Substring(0, 1), "y", true) == 0);
			}
		}

		/// <summary>
		/// Comma list from the state's SpecialFields key; a missing key gives the single entry
		/// None.
		/// </summary>
		public string[] SpecialFields
		{
			get
			{
				return ReadString(State, SPECFLD_SECTION, "None").Split(',');
			}
		}

		/// <summary>
		/// Only the first entry is tested, with a case-sensitive compare, so an entry written as
		/// none in lower case still counts as having fields.
		/// </summary>
		public bool HasSpecialFields
		{
			get
			{
				bool hasSpecialFields = false;
				string[] specFields = SpecialFields;

				if (specFields != null && (string.Compare(specFields[0], "None") != 0))
				{
					hasSpecialFields = true;
				}

				return hasSpecialFields;
			}
		}

		/// <summary>
		/// Falls back to the 17 default names when the state section has no such key; entries are
		/// not trimmed.
		/// </summary>
		public string[] Statefilingstatus
		{
			get
			{
				return ReadString(State, "Statefilingstatus", DefaultFilingStatuses).Split(',');
			}
		}

		public string[] Localfilingstatus
		{
			get
			{
				return ReadString(State, "Localfilingstatus", DefaultFilingStatuses).Split(',');
			}
		}

		/// <summary>
		/// Split on '+'; a missing key yields one empty entry.
		/// </summary>
		public string[] SIT_CAG
		{
			get
			{
				return ReadString(State, "SIT_CAG", "").Split('+');
			}
		}

		public string[] SUI_CAG
		{
			get
			{
				return ReadString(State, "SUI_CAG", "").Split('+');
			}
		}

		public string SDI_CAG
		{
			get
			{
				return ReadString(State, "SDI_CAG", "None");
			}
		}

		public string HC_CAG
		{
			get
			{
				return ReadString(State, "HC_CAG", "None");
			}
		}

		public string WF_CAG
		{
			get
			{
				return ReadString(State, "WF_CAG", "None");
			}
		}

		public string SETT_CAG
		{
			get
			{
				return ReadString(State, "SETT_CAG", "None");
			}
		}

		public string SecondarySUIName
		{
			get
			{
				return ReadString(State, "SecondarySUIName", "None");
			}
		}

		/// <summary>
		/// Same parse rule as the federal limits, but a missing key gives 0.0 and unparsable text
		/// gives 0.
		/// </summary>
		public decimal SUILimit
		{
			get
			{
				decimal limit = 0;
				try
				{
					limit = decimal.Parse(ReadString(State, "SUILimit", "0.0"));
				}
				catch (FormatException)
				{
					limit = 0;
				}
				return limit;
			}
		}

		public bool HasLocalities
		{
			get
			{
				return (string.Compare(ReadString(State, "HasLocalities", "No").Substring(0, 1), "y", true) == 0);
			}
		}

		/// <summary>
		/// Comma list; a missing key yields one empty entry.
		/// </summary>
		public string[] Localities
		{
			get
			{
				return ReadString(State, "Localities", "").Split(',');
			}
		}

		/// <summary>
		/// Unlike StateList, an absent or empty value returns a zero-length array.
		/// </summary>
		public static string[] FormStateList
		{
			get
			{
				string list = ReadString(PRFormsStateList, "FormStateList", string.Empty);
				if (string.IsNullOrEmpty(list))
				{
					return new string[0];
				}
				return list.Split('+');
			}
		}

		/// <summary>
		/// The first access reads PriteBex/Tips and keeps the array in a static field. An empty
		/// result is cached as a zero-length array, so it is not reread either, and edits made to
		/// the file after that point are not seen.
		/// </summary>
		public static string[] PriteBexTips
		{
			get
			{
				if (PriteBexTipsDefaults == null)
				{
					PriteBexTipsDefaults = GetItemList(TaxInfoDefaults.PriteBex, "Tips");
				}
				return PriteBexTipsDefaults;
			}
		}

		public static string[] PriteBexMeals
		{
			get
			{
				if (PriteBexMealsDefaults == null)
				{
					PriteBexMealsDefaults = GetItemList(TaxInfoDefaults.PriteBex, "Meals");
				}
				return PriteBexMealsDefaults;
			}
		}

		/// <summary>
		/// Returns a zero-length array for a missing or empty value; otherwise it returns the
		/// comma-split entries, untrimmed.
		/// </summary>
		private static string[] GetItemList(string section, string key)
		{
			string[] itemlist;

			string items = ReadString(section, key, string.Empty);
			if (string.IsNullOrEmpty(items))
			{
				itemlist = new string[0];
			}
			else
			{
				itemlist = items.Split(',');
			}

			return itemlist;
		}

		#region instance methods and variables

		/// <summary>
		/// Created on first access and then kept, so the State setter has to push new values into
		/// them.
		/// </summary>
		private Employee m_employeeTaxInfo;
		private Employer m_companyTaxInfo;
		private string m_state = string.Empty;

		/// <summary>
		/// Normalizes the abbreviation and falls back to DefaultState (XX) when StateList doesn't
		/// contain it, so instance reads then come from the XX section. Both file paths are
		/// captured here, so File and JSONFile keep the paths from construction time even if the
		/// data path later changes, while every read recomputes its path. A null state throws at
		/// Trim.
		/// </summary>
		public TaxInfoDefaults(string state)
		{
			string stateAbbr = state.Trim().ToUpper();
			if (IsStateSupported(stateAbbr))
			{
				State = stateAbbr;
			}
			else
			{
				State = DefaultState;
			}
			m_filepath = TaxInfoFile;
			m_json_filepath = JSONTaxInfoFile;
		}

		/// <summary>
		/// Employee tax information for the specified state.
		/// </summary>
		public Employee EmployeeTaxInfo
		{
			get
			{
				if (m_employeeTaxInfo == null)
				{
					// Starts with the current State; later State changes reach it through the
					// setter.
					m_employeeTaxInfo = new Employee(State);
				}
				return m_employeeTaxInfo;
			}
		}
		
		/// <summary>
		/// Company tax information for the specified state.
		/// </summary>
		public Employer CompanyTaxInfo
		{
			get
			{
				if (m_companyTaxInfo == null)
				{
					m_companyTaxInfo = new Employer(State);
				}
				return m_companyTaxInfo;
			}
		}

		/// <summary>
		/// The state abbreviation for which this information applies.
		/// </summary>
		/// <remarks>
		/// This value may be reset.
		/// </remarks>
		public string State
		{
			get
			{
				return m_state;
			}
			// This setter skips the StateList check the constructor makes. It updates any Employee
			// or Employer already created, so every later read uses the same section.
			set
			{
				m_state = value;
				if (m_employeeTaxInfo != null)
				{
					m_employeeTaxInfo.State = value;
				}
				if (m_companyTaxInfo != null)
				{
					m_companyTaxInfo.State = value;
				}
			}
		}

		private string m_filepath = string.Empty;

		/// <summary>
		/// The TAXINFO.DAT filename.
		/// </summary>
		public string File
		{
			get
			{
				return m_filepath;
			}
		}

		private string m_json_filepath = string.Empty;

		/// <summary>
		/// The JSON_TAXINFO.DAT filename.
		/// </summary>
		public string JSONFile
		{
			get
			{
				return m_json_filepath;
			}
		}

		/// <summary>
		/// Built the same way as TaxInfoFile, with JSON_TAXINFO.DAT as the file name.
		/// </summary>
		private static string JSONTaxInfoFile
		{
			get
			{
				string dataPath = ZenvatoPaths.DataPath;
				if (dataPath != null && dataPath.Length > 0 && dataPath[dataPath.Length - 1] != '\\')
				{
					dataPath = dataPath + "\\";
				}
				dataPath = dataPath + "JSON_TAXINFO.DAT";

				return dataPath;
			}
		}

		/// <summary>
		/// An individual employee's tax defaults.
		/// </summary>
		public class Employee
		{
			private string m_state = string.Empty;

			public Employee(string state)
			{
				State = state;
			}

			/// <summary>
			/// Employee keys end in Ee and are read from the section named by State; Employer reads
			/// the matching Er keys.
			/// </summary>
			public bool HasSUI
			{
				get
				{
					return (string.Compare(TaxInfoDefaults.ReadString(State, "SUIEe", "No").Substring(0, 1), "y", true) == 0);
				}
			}

			public bool HasSecondarySUI
			{
				get
				{
					return (string.Compare(TaxInfoDefaults.ReadString(State, "SecondarySUIEe", "No").Substring(0, 1), "y", true) == 0);
				}
			}

			public bool HasSDI
			{
				get
				{
					return (string.Compare(TaxInfoDefaults.ReadString(State, "SDIEe", "No").Substring(0, 1), "y", true) == 0);
				}
			}

			public string State
			{
				get
				{
					return m_state;
				}
				set
				{
					m_state = value;
				}
			}
		}

		/// <summary>
		/// Reads employer-side keys, ending in Er or ER_CAG, from the section named by State;
		/// TaxInfoDefaults keeps its State in step through its own State setter.
		/// </summary>
		public class Employer
		{
			private string m_state = string.Empty;

			public Employer(string state)
			{
				State = state;
			}

			public bool HasLIT
			{
				get
				{
					return (string.Compare(TaxInfoDefaults.ReadString(State, "LITEr", "No").Substring(0, 1), "y", true) == 0);
				}
			}

			public bool HasSecondarySUI
			{
				get
				{
					return (string.Compare(TaxInfoDefaults.ReadString(State, "SecondarySUIEr", "No").Substring(0, 1), "y", true) == 0);
				}
			}

			public bool HasSDI
			{
				get
				{
					return (string.Compare(TaxInfoDefaults.ReadString(State, "SDIEr", "No").Substring(0, 1), "y", true) == 0);
				}
			}

			public string State
			{
				get
				{
					return m_state;
				}
				set
				{
					m_state = value;
				}
			}

			/// <summary>
			/// Split on '+'; a missing key yields the single entry None.
			/// </summary>
			public string[] SUICompanyCAG
			{
				get
				{
					return TaxInfoDefaults.ReadString(State, "SUI_ER_CAG", "None").Split('+');
				}
			}

			public string SDI_ER_CAG
			{
				get
				{
					return TaxInfoDefaults.ReadString(State, "SDI_ER_CAG", "None");
				}
			}

			public string HC_ER_CAG
			{
				get
				{
					return TaxInfoDefaults.ReadString(State, "HC_ER_CAG", "None");
				}
			}

			public string WF_ER_CAG
			{
				get
				{
					return TaxInfoDefaults.ReadString(State, "WF_ER_CAG", "None");
				}
			}

			public string SETT_ER_CAG
			{
				get
				{
					return TaxInfoDefaults.ReadString(State, "SETT_ER_CAG", "None");
				}
			}
		}
	
		#endregion instance methods and variables

		/// <summary>
		/// Reads the General section's FilingStatuses list, falling back to the 17 default names.
		/// </summary>
		public static string[] FilingStatusArray
		{
			get
			{
				return ReadString(General, "FilingStatuses", DefaultFilingStatuses).Split(',');
			}
		}

		/// <summary>
		/// Read once from SpecialFields/MAX_RANGE_LIMIT with a fallback of 15, then cached; if the
		/// file itself holds -1, the sentinel stays in place and every access rereads the file.
		/// </summary>
		public static int SpecialFieldsMaxRangeLimit
		{
			get
			{
				if (specialFieldsMaxLimit == -1)
				{
					specialFieldsMaxLimit = ReadInt(SPECFLD_SECTION, SPECFLD_MAX_RANGE_LIMIT, 15);
				}

				return specialFieldsMaxLimit;
			}
		}
		
		#region static utility functions

		/// <summary>
		/// Static form of SecondarySUIName for any state section, without building an instance or
		/// checking StateList.
		/// </summary>
		public static string SecondarySUINameForState(string state)
		{
			return ReadString(state, "SecondarySUIName", "None");
		}

		/// <summary>
		/// True when either the employee or the employer SecondarySUI flag starts with Y; the
		/// employer key is read only when the employee flag is false.
		/// </summary>
		public static bool StateHasSecondarySUI(string state)
		{
			return (string.Compare(ReadString(state, "SecondarySUIEe", "No").Substring(0, 1), "y", true) == 0
				|| string.Compare(ReadString(state, "SecondarySUIEr", "No").Substring(0, 1), "y", true) == 0);
		}

		#endregion static utility functions

		/// <summary>
		/// Passes the W2Box12IRSCodes section name and the current TAXINFO.DAT path to the list's
		/// constructor.
		/// </summary>
		public static W2Box12IRSCodeList CreateW2Box12IRSCodeList()
		{
			return new W2Box12IRSCodeList("W2Box12IRSCodes", TaxInfoFile);
		}

		#region Helper methods

		/// <summary>
		/// Every string read goes through here. The profile API fills a 255-character buffer from
		/// the given section and key of TAXINFO.DAT, returns retDefault when the key is missing,
		/// and cuts longer values short.
		/// </summary>
		public static string ReadString(string section, string key, string retDefault)
		{
			System.Text.StringBuilder retVal = new System.Text.StringBuilder(255);
			if (section == null)
			{
				section = "";    // for global section
			}

			Win32.GetPrivateProfileString(section, key, retDefault, retVal, 255, TaxInfoFile);

			return retVal.ToString();
		}

		/// <summary>
		/// Same section handling as ReadString; the profile API returns retDefault when the key is
		/// missing.
		/// </summary>
		public static int ReadInt(string section, string key, int retDefault)
		{
			if (section == null)
			{
				section = "";    // for global section
			}

			return Win32.GetPrivateProfileInt(section, key, retDefault, TaxInfoFile);
		}

		#endregion Helper methods
	}
}
