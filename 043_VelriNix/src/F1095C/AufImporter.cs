/*
 * Adjusts imported company data: FinalizeImport derives company flags from employee fields and
 * sets up each employee, while the other two overrides add steps only when the vendor code is
 * MAS026.
 */
using VelriNix.Prototypes;
using VelriNix.VendorOverrides.Mas026;
using System.Collections.Generic;
using System.Linq;


namespace VelriNix.F1095C
{
    public class AufImporter : AufImporterBase
    {
        public override void FinalizeImport(Company company)
        {
            // This only turns false into true: a stored true is kept, and any employee whose
            // CountryCode is set and is not "USA" sets it.
            company.Set("HasForeignAddresses", company.Get<bool>("HasForeignAddresses") || company.Employees.Any(e => e.Get<string>("CountryCode", true) != null && e.Get<string>("CountryCode", true) != "USA"));

            foreach (var em in company.Employees)
            { SetupEmployee(em); }

            // An unset value is filled only with true, when some employee is self-insured; an
            // explicit false is left alone.
            if (company.Get<bool?>("IsSelfInsuredEmployer", true) is null)
            {
                if (company.Employees.Any(e => e.Get<bool>("IsEmployerSponsoredSelfInsured", true)))
                { company.Set("IsSelfInsuredEmployer", true); }
            }
        }


        public static void SetupEmployee(Employee employee)
        {
            if (employee.Get<bool>("IsEmployerSponsoredSelfInsured", true)) { SetupEmployeeSelfCoveredIndividual(employee); }

            NormalizeEmployeeSsnDobFields(employee);
        }


        public override void PreprocessAufLines(List<List<string>> lineFields, string vendorCode)
        {
            if (vendorCode == "MAS026") { RemoveEMPsWithNoECVsOrECIs.Run(lineFields); }
        }


        public override void PostProcessEmployees(string vendorCode, Company company)
        {
            if (vendorCode == "MAS026")
            {
                // These months are removed only when the run year is 2015 or 2016.
                if (EntityDefManager.RunAsYear == 2015 || EntityDefManager.RunAsYear == 2016) { RemovePlanStartMonths.Run(company.Employees); }
            }
        }
    }
}
