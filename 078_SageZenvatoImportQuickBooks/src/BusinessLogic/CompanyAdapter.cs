using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	/// <summary>
	/// Maps the single company record onto the Company settings. The save is deferred until the
	/// other entities have been imported.
	/// </summary>
	public class CompanyAdapter : ZenvatoEntityAdapter
	{
		private enum QBCompanyLocatedInCountry { US, Other, Canada };
		/// <summary>
		/// Static, so the state chosen here stays available after this adapter has finished.
		/// </summary>
		private static string s_State;

		public static string State
		{
			get { return s_State; }
			set { s_State = value; }
		}

		public override string ProgressName
		{
			get
			{
				return "Company";
			}
		}

		public override List<QuickBooksEntities> Dependencies
		{
			get
			{
				if (m_dependencies == null)
				{
					m_dependencies = new List<QuickBooksEntities>();
					m_dependencies.Add(QuickBooksEntities.Company);
				}
				return m_dependencies;
			}

		}

		public override void ImportRecords(DataSet companyDataset, params DataTable[] associatedData)
		{
			// Validation stays off while properties are set, and is switched back on after
			// truncation.
			Company.Instance.SkipPropertyLevelValidation = true;
			DataTable companyTable = ((CompanyDataSet)companyDataset).Company;
			// With no rows, the method returns before validation is switched back on.
			if (companyTable.Rows.Count <= 0)
				return;

			//Spec says there can only be one record in this XML file
			CompanyDataSet.CompanyRow companyRow = (CompanyDataSet.CompanyRow)companyTable.Rows[0];


			StartProgress(companyTable.Rows.Count);
			// PAW object has to exist, so just get the read only instance and start setting its properties...
			string legalName;
			string companyName = companyRow.CompanyName;

			// Pick legalName over companyName as PAW Company name
			if (!string.IsNullOrEmpty((legalName = companyRow.LegalName)))
			{
				legalName = GetValidCompanyName(legalName);
				Company.Instance.CompanyName = legalName;
				Company.Instance.Name.Name = legalName;
			}
			else
			{
				companyName = GetValidCompanyName(companyName);
				Company.Instance.CompanyName = companyName;
				Company.Instance.Name.Name = companyName;
			}

			// Cleared so the imported company starts with no archive date.
			Company.Instance.ArchiveDate = null;

			SetAddresses(Company.Instance.Name, companyRow.Address1, companyRow.Address2, companyRow.Address3, companyRow.Address4, string.Empty, companyRow.City, companyRow.State, companyRow.PostalCode);
			Company.Instance.Name.Country = StringUtilities.Head(companyRow.Country.Trim(), 15).Trim();

			// The country is compared by its enum text. If it is "Other", a warning is logged and
			// the import continues.
			if (Company.Instance.Name.Country == QBCompanyLocatedInCountry.Other.ToString())
			{
				QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.QuickBooksImport, ResourceManager.Instance.GetString("Conversion.QuickBooks.Company.OtherCountry.LogInfoText"));
			}
            //EIN (Federal Tax Id)
			Company.Instance.FederalEIN = StringUtilities.Head(companyRow.FederalNumber.Trim(), 11).Trim();

			//Tax ID and "state" are related!
			Company.Instance.IsCashBasis = QuickBooksConversionParameters.Instance.IsCashBasis;
           
            //State ID
			if (companyRow.State1TaxNumber.Length == 0)
			{
                if (associatedData != null)
                    ProcessForEmploymentIDs(companyRow, associatedData);
			}
			else
			{
				// Employer ID
				Company.Instance.StateEmployerID = StringUtilities.Head(companyRow.State1TaxNumber.Trim(), 20).Trim();					
			
			   //         Checking for qb company state equal and state number equal     
				for (int i = companyRow.StateCount, j = 1 ; j < i; j++)
				{
					string stateColumnName = string.Format("State{0}", j);
					
					if ((string)companyRow[stateColumnName] == Company.Instance.Name.State)
					{
						Company.Instance.StateEmployerID = StringUtilities.Head(((string)companyRow[string.Format("{0}TaxNumber", stateColumnName)]).Trim(), 20).Trim();
					}
				}
				// The primary state is always State1, even when the employer ID came from another
				// state that matched.
				State = companyRow.State1;
			}

			Company.Instance.CompanyType = (uint)GetCompanyTypeForTaxForm(companyRow.TaxForm);

			Company.Instance.UseAuditTrail = false;
			Company.Instance.PostingType = 0;
			Company.Instance.UseETime = false;

			ZenvatoEntityAdapter.TruncateStringProperties(Company.Instance);
			Company.Instance.SkipPropertyLevelValidation = false;
			//Company is a special case. Once all other entities are imported, etc. we need to save 
			//the settings that we have just verified for QB to PAW. So, it has to be timed correctly
			// especially related to *all* other entities.
			//The Company entity will be saved in a specific way later (using Instance not New Instance)
			ZenvatoEntityAdapter.EntityListHash.Add("Company", Company.Instance);
			CompleteProgress();
		}

		/// <summary>
		/// Converts a given QB company name to a valid PAW company name. [Invalid characters are replaced by '_']
		/// <paramref name="companyName"/>QB company name
		/// <returns>PAW company name</returns>
		/// </summary>
		public string GetValidCompanyName(string companyName)
		{
			if (string.IsNullOrEmpty(companyName))
				companyName = "No Name";
			else
			{
				//Replace leading spaces in the QB company name with underscore
				Regex rgx = new Regex(@"^\s+");
				Match match = rgx.Match(companyName);
				if (match.Success)
				{
					// "$'" is the text after the match. For example, "  Acme" becomes "__Acme",
					// which keeps the length and position.
					companyName = string.Format("{0}{1}", new string('_', match.Length), match.Result("$'"));
				}

				//Company name can't start with a number
				//case where the QB Company name starts with a number and has whitespace next to it
				rgx = new Regex(@"(?<numbers>^\d+)(?<spaceafternumbers>\s*)");
				match = rgx.Match(companyName);
				if (match.Success)
				{
					// The leading digits stay and the spaces after them become underscores. For
					// example, "123 Main" becomes "123_Main".
					companyName = string.Format("{0}{1}{2}", match.Groups["numbers"].Value, new string('_', match.Groups["spaceafternumbers"].Length), match.Result("$'"));
				}

                // Only trailing spaces are removed, because leading ones were already replaced
                // with underscores.
                companyName = StringUtilities.Head(companyName.Trim(), 39).Trim();
			}

			return companyName;
		}

        void ProcessForEmploymentIDs(CompanyDataSet.CompanyRow companyRow, DataTable[] associatedData)
        {
            // Single quotes are doubled so the state can go inside the quoted DataTable.Select
            // filter.
            string companyState = (Company.Instance.Name.State ?? string.Empty).Replace("'", "''");
            PayrollItemDataSet.PayrollItemRow[] payItems = (PayrollItemDataSet.PayrollItemRow[])((PayrollItemDataSet.PayrollItemDataTable)associatedData[0]).Select(string.Format("State = '{0}'", companyState));
            bool retrieveStateWH = false;
            bool retrieveStateUnemp = false;
            foreach (PayrollItemDataSet.PayrollItemRow payItem in payItems)
            {
                string payType = payItem.PaymentItemType;
                if (payType == "StateWH" && !retrieveStateWH)
                {
                    // The first StateWH item sets the employer ID and state, and is also written
                    // back to the row's State1 columns.
                    Company.Instance.StateEmployerID = StringUtilities.Head(payItem.TaxNumber.Trim(), 20).Trim();
                    State = payItem.State;
                    //Company State and State Tax ID appear correctly in the UI when the columns are accounted for.
                    companyRow.State1 = payItem.State;
                    companyRow.State1TaxNumber = payItem.TaxNumber;
                    retrieveStateWH = true;
                }
                else
                    if (payType == "StateUnemp" && !retrieveStateUnemp)
                    {
                        Company.Instance.StateUnemployementID = StringUtilities.Head(payItem.TaxNumber.Trim(), 20).Trim();
                        retrieveStateUnemp = true; 
                    }
                // Stops once both IDs are found. Later items of the same type are ignored.
                if (retrieveStateWH & retrieveStateUnemp)
                    break;
            }

        }

		CompanyType GetCompanyTypeForTaxForm(string taxForm)
		{
			// Unlisted tax forms also map to C corporation.
			CompanyType companyType = CompanyType.CCorporation;
			switch (taxForm)
			{
				case "0":
				case "990":
				case "990-PF":
				case "990-T":
				case "1120":
					companyType = CompanyType.CCorporation;
					break;
				case "1120S":
					companyType = CompanyType.SCorporation;
					break;
				case "1065":
					companyType = CompanyType.Partnership;
					break;
				case "1040":
					companyType = CompanyType.SoleProprietor;
					break;
			}

			return companyType;
		}
	}
}
