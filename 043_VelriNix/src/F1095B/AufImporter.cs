using System.Collections.Generic;
using System.Linq;
using VelriNix.F1095B;
using VelriNix.Prototypes;

namespace VelriNix.F1095B
{
    public class AufImporter : AufImporterBase
    {
		public override void FinalizeImport(Company company)
		{
			//setups here run after validation / list creation

			//set up OCPs
			ListManager.Instance.CalculateLists(company, true);

			// Must run after CalculateLists and before the employee loop, since SetupEmployee
			// looks up each employee's provider in this list.
			var providers = CoverageProvider.GetUniqueCoverageProviders(company);

			foreach (var employee in company.Employees)
			{
				// set OCP ID and fix up some boolean fields
				SetupEmployee(employee, providers);
			}
		}

		public static void SetupEmployee(Employee employee, List<CoverageProvider> coverageProviders)
		{
			// called each time we import data; don't override user data

			SetupEmployee(employee);
			// set OCP_ID field for use in overriding stuff from the config file
			var provider = CoverageProvider.GetCoverageProvider(coverageProviders, employee);
			// An employee whose ID matches no collected provider gets an empty OcpId rather than
			// keeping a previous value.
			if (provider != null)
			{
				employee.Set("OcpId", provider.GetOcpId());
			}
			else
			{
				employee.Set("OcpId", ""); // DEFAULT
			}

		}

		public static void SetupEmployee(Employee employee)
		{
			// called each time we import data; don't override user data

			SetupEmployeeSelfCoveredIndividual(employee);
			NormalizeEmployeeSsnDobFields(employee);
		}

		/// <summary>
		/// Runs on raw imported lines before employees are built; only vendor code "MAS026" has a
		/// clean-up, all others leave the lines untouched.
		/// </summary>
		public override void PreprocessAufLines(List<List<string>> lineFields, string vendorCode)
		{
			switch (vendorCode)
			{
				case "MAS026":
					VelriNix.VendorOverrides.Mas026.RemoveEMPsWithNoECVsOrECIs.Run(lineFields);
					break;
				default:
					break;
            }
		}
		public override void PostProcessEmployees(string vendorCode, Company company)
		{
            switch (vendorCode)
            {
                default:
                    break;
            }
        }
    }
}
