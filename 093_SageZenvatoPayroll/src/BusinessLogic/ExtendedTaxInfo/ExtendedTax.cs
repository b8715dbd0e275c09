/*
 * Loads extended payroll tax definitions grouped by tax authority and turns them into generic tax
 * field records tied to eight W-2 generic boxes. ExtendedTaxInfoData keeps a data file path,
 * either given or built from the default data folder, and caches the field and authority lists on
 * first read. ExtendedTaxInfoController passes every call through to one such instance. A lookup
 * finds the authority by exact ID, then runs each ExtendedTax through ToGenericTaxFieldInfo, which
 * checks it with IsValid before copying. GetGenericTaxesForTaxAuthority places the results in a
 * fixed array by GenericIndex minus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using System.Security.AccessControl;
using System.IO.Compression;

using static Sage.Zenvato.DataTypes.W2BoxIndex;

namespace Sage.Zenvato.Payroll.BusinessLogic.ExtendedTaxInfo
{
	public class ExtendedTaxField
	{
		/// <summary>
		/// Order matters: generic index n uses element n-1. So 1 is W2_GenericField1 (box 14, other 1), 5 is W2_GenericField5 (box 14, other 5)
		/// and 8 is W2_GenericField8 (local tax 7). Its length is the valid range checked in IsValid.
		/// </summary>
		public static W2BoxIndex[] GenericFieldW2Indexes { get; } = new W2BoxIndex[]
		{
			W2_GenericField1,
			W2_GenericField2,
			W2_GenericField3,
			W2_GenericField4,
			W2_GenericField5,
			W2_GenericField6,
			W2_GenericField7,
			W2_GenericField8
		};

		public int GenericIndex { get; set; }
		public string DisplayName { get; set; }
		public PayrollFieldMappingScreenType UIMappingScreen { get; set; }

		/// <summary>
		/// Worked out from GenericIndex on each read, so it follows later changes to GenericIndex
		/// and throws for the same out-of-range values as GetW2Index.
		/// </summary>
		public W2BoxIndex W2Index
		{ 
			get
			{
				return GetW2Index(GenericIndex);
			}
		}

		/// <summary>
		/// Expects a 1-based index from 1 to the table length; 0 or 9 reaches the array with -1 or
		/// 8 and throws IndexOutOfRangeException.
		/// </summary>
		public static W2BoxIndex GetW2Index(int genericIndex)
		{
			return GenericFieldW2Indexes[genericIndex - 1];
		}
	}

	public class TaxAuthority
	{
		public string ID { get; set; }
		public ExtendedTax[] Taxes { get; set; }
	}

	public class TaxAuthorities
	{
		public TaxAuthority[] taxAuthorities;
	}

	public partial class ExtendedTaxInfoData : IExtendedTaxInfoData
	{
		#region Constants
		private const string TAX_INFO_EXTENDED_FILE_NAME = "TaxInfoExt.dat";
		#endregion

		#region private members
		private string TaxInfoExtendedFilePath { get; set; }
		/// <summary>
		/// Both lists stay null until their property is first read, then hold the loaded result for
		/// the life of the instance.
		/// </summary>
		private List<ExtendedTaxField> m_taxFields;
		private List<TaxAuthority> m_taxAuthorities;
		#endregion

		#region Constructor
		public ExtendedTaxInfoData(string taxInfoExtendedFilePath)
		{
			TaxInfoExtendedFilePath = taxInfoExtendedFilePath;
		}

		public ExtendedTaxInfoData()
		{
			UseDefaultFileLocation();
		}
		#endregion

		#region public methods
		/// <summary>
		/// Loads the fields through GetAllTaxFields on the first read only; later reads return the
		/// same cached list object.
		/// </summary>
		public List<ExtendedTaxField> TaxFields
		{
			get
			{
				if (m_taxFields == null)
				{
					m_taxFields = GetAllTaxFields();
				}
				return m_taxFields;
			}
		}

		public List<TaxAuthority> TaxAuthorities
		{
			get
			{
				if (m_taxAuthorities == null)
				{
					m_taxAuthorities = GetAllTaxAuthorities();
				}
				return m_taxAuthorities;
			}
		}

		/// <summary>
		/// Gets a fresh list from GetAllTaxFields rather than the cached TaxFields, then keeps only
		/// entries whose UIMappingScreen equals the requested screen.
		/// </summary>
		public List<ExtendedTaxField> GetAllTaxFieldsByScreen(PayrollFieldMappingScreenType screen)
		{
			List<ExtendedTaxField> taxFields = GetAllTaxFields();
			return taxFields.FindAll(delegate (ExtendedTaxField taxField)
			{
				return (taxField.UIMappingScreen == screen);
			});
		}

		/// <summary>
		/// Returns a new list holding the Taxes of the first authority whose ID matches exactly, or
		/// an empty list when none matches.
		/// </summary>
		private List<ExtendedTax> GetExtendedTaxesForTaxAuthority(string taxAuthorityID)
		{
			List<ExtendedTax> filteredTaxes = new List<ExtendedTax>();

			// string.Compare with no options is case-sensitive, so "ca" does not match an
			// authority with ID "CA".
			var matchingTaxes = TaxAuthorities.Where(authority => string.Compare(authority.ID, taxAuthorityID) == 0);
			if (matchingTaxes.Count() > 0)
			{
				// Copies the array into a new list, so callers can change the result without
				// changing the cached authority.
				filteredTaxes = new List<ExtendedTax>(matchingTaxes.First().Taxes);
			}

			return filteredTaxes;
		}

		/// <summary>
		/// Each tax becomes one entry, valid or not: a tax that fails IsValid still adds a newly
		/// constructed GenericTaxFieldInfo whose FieldUsed is never set to true.
		/// </summary>
		public List<GenericTaxFieldInfo> GetTaxesForTaxAuthority(string taxAuthorityID)
		{
			List<ExtendedTax> taxes = GetExtendedTaxesForTaxAuthority(taxAuthorityID);
			return taxes.ConvertAll(ExtendedTax.ToGenericTaxFieldInfo);
		}

		/// <summary>
		/// Counts converted entries, so an authority whose only taxes fail validation still returns
		/// true.
		/// </summary>
		public bool TaxAuthortyHasTaxes(string taxAuthorityID)
		{
			return GetTaxesForTaxAuthority(taxAuthorityID).Count > 0;
		}

		public GenericTaxFieldInfo[] GetGenericTaxesForTaxAuthority(string taxAuthortyID)
		{
			// One slot per generic field; each slot gets an empty info first, so callers never see
			// a null slot.
			GenericTaxFieldInfo[] genericPayrollFields = new GenericTaxFieldInfo[ExtendedTaxField.GenericFieldW2Indexes.Length];
			for (int i=0; i<ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
			{
				genericPayrollFields[i] = new GenericTaxFieldInfo();
			}

			var taxes = GetExtendedTaxesForTaxAuthority(taxAuthortyID);
			foreach (var tax in taxes)
			{
				// A tax with GenericIndex 3 lands in slot 2. If two taxes share an index, the
				// later one replaces the earlier. The index is used before any validation, so a
				// value outside 1 to 8 throws here.
				genericPayrollFields[tax.GenericIndex - 1] = ExtendedTax.ToGenericTaxFieldInfo(tax);
			}

			return genericPayrollFields;
		}
		#endregion

		/// <summary>
		/// With DataPath "X:\Data" the result is "X:\Data\TaxInfoExt.dat". A null or empty DataPath
		/// skips the separator, and the path becomes just the file name.
		/// </summary>
		private void UseDefaultFileLocation()
		{
			string path = ZenvatoPaths.DataPath;
			if (path != null && path.Length != 0 && path[path.Length - 1] != '\\')
			{
				path += "\\";
			}
			path += TAX_INFO_EXTENDED_FILE_NAME;

			TaxInfoExtendedFilePath = path;
		}
	}

	/// <summary>
	/// Each constructor makes its own ExtendedTaxInfoData, so the cached lists belong to one
	/// controller.
	/// </summary>
	public class ExtendedTaxInfoController
	{
		private IExtendedTaxInfoData TaxInfoData { get; set; }

		public ExtendedTaxInfoController(string taxInfoExtendedData)
		{
			TaxInfoData = new ExtendedTaxInfoData(taxInfoExtendedData);
		}

		public ExtendedTaxInfoController()
		{
            TaxInfoData = new ExtendedTaxInfoData();
		}

		public List<ExtendedTaxField> GetTaxFields()
		{
			return TaxInfoData.TaxFields;
		}

		public List<ExtendedTaxField> GetTaxFieldsByScreen(PayrollFieldMappingScreenType screen)
		{
			return TaxInfoData.GetAllTaxFieldsByScreen(screen);
		}

		public List<TaxAuthority> GetTaxAuthorites()
		{
			return TaxInfoData.TaxAuthorities;
		}

		public List<GenericTaxFieldInfo> GetTaxesForTaxAuthority(string taxAuthority)
		{
			return TaxInfoData.GetTaxesForTaxAuthority(taxAuthority);
		}

		public bool TaxAuthortyHasTaxes(string taxAuthority)
		{
			return TaxInfoData.TaxAuthortyHasTaxes(taxAuthority);
		}

		public GenericTaxFieldInfo[] GetGenericTaxesForTaxAuthority(string taxAuthority)
		{
			return TaxInfoData.GetGenericTaxesForTaxAuthority(taxAuthority);
		}
	}

	public class ExtendedTax
	{
		public int GenericIndex { get; set; }

		public string FieldName { get; set; }

		public string Formula { get; set; }

		public bool CompanyTax { get; set; }

		public int RelatedFieldIndex { get; set; }

		// Currently Bratalin specific.
		public string BratalinPassthrough { get; set; }
		public string BratalinCategory { get; set;  }
		public string BratalinTTNumber { get; set; }
		public string BratalinAUFType { get; set; }
		public bool BratalinRecalculateAmount { get; set; }
		public bool BratalinReverseSign { get; set; }

		public TaxLiabilityReportSection ReportCategory { get; set; }
		public string ReportDescription { get; set; }
		public string ReportCombinedDescription { get; set; }
		public bool ReportRecalculateTotal { get; set; }

		public GovernmentType Government { get; set; }
		public string AdjustedGrossComponents { get; set; }

		public bool AutoCreate { get; set; }

		// Stuff from the UserTax table that the Extended info replaces
		public bool CalculateableCheckBox { get; set; }
		public decimal DefaultAmount { get; set; }
		public bool Memo { get; set; }
		public bool RunningBalance { get; set; }
		public PRStatusTracking TrackingStatus { get; set; }

		/// <summary>
		/// Throws InvalidPayrollTaxException for the first broken rule, checked in this order, and
		/// returns normally when all pass. A null Formula, AdjustedGrossComponents or
		/// ReportDescription that gets read throws NullReferenceException instead.
		/// </summary>
		public static void IsValid(ExtendedTax extendedTax)
		{
			if (extendedTax.GenericIndex < 1 || extendedTax.GenericIndex > ExtendedTaxField.GenericFieldW2Indexes.Length)
			{
				throw new InvalidPayrollTaxException(extendedTax.FieldName + " - GenericIndex must be from 1 to " + ExtendedTaxField.GenericFieldW2Indexes.Length + "...");
			}
			// Unlike GenericIndex, 0 is allowed here, so the range is 0 to the table length.
			if (extendedTax.RelatedFieldIndex < 0 || extendedTax.RelatedFieldIndex > ExtendedTaxField.GenericFieldW2Indexes.Length)
			{
				throw new InvalidPayrollTaxException(extendedTax.FieldName + " - RelatedFieldIndex must be from 0 to " + ExtendedTaxField.GenericFieldW2Indexes.Length + "...");
			}
			// An empty formula is accepted when CalculateableCheckBox is false.
			if (extendedTax.Formula.Length == 0 && extendedTax.CalculateableCheckBox)
			{
				throw new InvalidPayrollTaxException("Payroll tax - " + extendedTax.FieldName + " has an invalid or empty formula with Calculate enabled...");
			}
			if (extendedTax.AdjustedGrossComponents.Length == 0)
			{
				throw new InvalidPayrollTaxException("AdjustedGrossComponents - " + extendedTax.FieldName + " has to have at least None entered...");
			}
			if (extendedTax.AdjustedGrossComponents.Length > 0)
			{
				// Components are separated by '+'. With FieldName "SDI" and components
				// "Gross+sdi", the second part matches without regard to case and is rejected.
				var components = extendedTax.AdjustedGrossComponents.Split('+');
				foreach (var component in components)
				{
					if (string.Equals(extendedTax.FieldName, component, StringComparison.InvariantCultureIgnoreCase))
					{
						throw new InvalidPayrollTaxException("AdjustedGrossComponents - " + extendedTax.FieldName + " has the same field being applied to it's own self for adjusted gross...");
					}
				}
			}
			// The four liability sections need a ReportDescription. NoTaxLiabilityReport needs
			// none, and any other value, such as a number cast to the enum, is rejected.
			switch (extendedTax.ReportCategory)
			{
				case TaxLiabilityReportSection.TaxesPaidByEmployee:
				case TaxLiabilityReportSection.TaxesPaidOnBehalfOfEmployee:
				case TaxLiabilityReportSection.TaxesExcusedOrForgiven:
				case TaxLiabilityReportSection.EmployersTaxContribution:
					if (extendedTax.ReportDescription.Length == 0)
					{
						throw new InvalidPayrollTaxException("ReportCategory for " + extendedTax.FieldName + " has no section description in ReportDescription...");
					}
					break;
				case TaxLiabilityReportSection.NoTaxLiabilityReport:
					break;
				default:
					throw new InvalidPayrollTaxException("ReportCategory for " + extendedTax.FieldName + " is not a valid ReportCategory...");
			}
			// Only the three listed governments pass; any other enum value throws.
			switch (extendedTax.Government)
			{
				case GovernmentType.Federal:
				case GovernmentType.State:
				case GovernmentType.Other:
					break;
				default:
					throw new InvalidPayrollTaxException("Government for " + extendedTax.FieldName + " is not a valid GovernmentType...");
			}
			switch (extendedTax.TrackingStatus)
			{
				case PRStatusTracking.Employer:
				case PRStatusTracking.Employee:
				case PRStatusTracking.Both:
					break;
				default:
					throw new InvalidPayrollTaxException("TrackingStatus for " + extendedTax.FieldName + " is not a valid PRStatusTracking...");
			}

		}

		/// <summary>
		/// IsValid runs before any assignment and ensures GenericIndex is in range for GetW2Index.
		/// The result is either fully copied with FieldUsed true, or left exactly as constructed
		/// when validation or any other step throws.
		/// </summary>
		public static GenericTaxFieldInfo ToGenericTaxFieldInfo(ExtendedTax extendedTax)
		{
			GenericTaxFieldInfo genericTax = new GenericTaxFieldInfo();
			try
			{
				ExtendedTax.IsValid(extendedTax);
				genericTax.FieldUsed = true;
				genericTax.GenericIndex = extendedTax.GenericIndex;
				genericTax.W2Index = ExtendedTaxField.GetW2Index(extendedTax.GenericIndex);
				genericTax.FieldName = extendedTax.FieldName;
				genericTax.Formula = extendedTax.Formula;
				genericTax.CompanyTax = extendedTax.CompanyTax;
				genericTax.RelatedFieldIndex = extendedTax.RelatedFieldIndex;
				genericTax.BratalinPassthrough = extendedTax.BratalinPassthrough;
				genericTax.BratalinCategory = extendedTax.BratalinCategory;
				genericTax.BratalinTTNumber = extendedTax.BratalinTTNumber;
				genericTax.BratalinAUFType = extendedTax.BratalinAUFType;
				genericTax.BratalinRecalculateAmount = extendedTax.BratalinRecalculateAmount;
				genericTax.BratalinReverseSign = extendedTax.BratalinReverseSign;
				genericTax.ReportCategory = extendedTax.ReportCategory;
				genericTax.ReportRecalculateTotal = extendedTax.ReportRecalculateTotal;
				genericTax.ReportDescription = extendedTax.ReportDescription;
				genericTax.ReportCombinedDescription = extendedTax.ReportCombinedDescription;
				genericTax.Government = extendedTax.Government;
				genericTax.AdjustedGrossComponents = extendedTax.AdjustedGrossComponents;
				genericTax.AutoCreate = extendedTax.AutoCreate;
				genericTax.CalculateableCheckBox = extendedTax.CalculateableCheckBox;
				genericTax.DefaultAmount = extendedTax.DefaultAmount;
				genericTax.Memo = extendedTax.Memo;
				genericTax.RunningBalance = extendedTax.RunningBalance;
				genericTax.TrackingStatus = extendedTax.TrackingStatus;
			}
			catch (InvalidPayrollTaxException)
			{
				
			}
			catch (Exception)
			{
				
			}
			// Both catch blocks fall through to here, so the caller always gets an object back and
			// never sees the exception.
			return genericTax;
		}
	}
}
