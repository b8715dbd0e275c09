/*
 * Abstract employee entity holding its covered individuals, with logic to find the one that
 * represents the employee and to derive the employee's correction status. A covered individual
 * counts as "self" when both SSNs are non-empty and not all zeros and match after dash removal, or
 * when its EntityId equals SelfCiEntityId. RecalcAcdStatus reads the HaveCoveredIndividualsChanged
 * flag that UpdateHaveCoveredIndividualsChanged sets, so that flag must be current before
 * recalculating.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace VelriNix.Prototypes
{
    public abstract class Employee : Entity
    {
        public ObservableCollection<CoveredIndividual> CoveredIndividuals { get; set; }

        public Employee()
        {
            CoveredIndividuals = new ObservableCollection<CoveredIndividual>();
        }

        public override string EntityName
        {
            get
            {
                return "Employee";
            }
        }

        public string GroupID { get; set; }

        /// <summary>
        /// Useful for knowing the "Self CI" and not other CIs
        /// </summary>
        public string SelfCiEntityId { get; set; }

        /// <summary>
        /// runtime value
        /// </summary>
        public static readonly DependencyProperty HaveCoveredIndividualsChangedProperty = RegisterProperty("HaveCoveredIndividualsChanged", typeof(Boolean), typeof(Employee));
        public bool HaveCoveredIndividualsChanged
        {
            get
            {
                return (bool) GetValue(HaveCoveredIndividualsChangedProperty);
            }
            set
            {
                SetValue(HaveCoveredIndividualsChangedProperty, value);
            }
        }

        public int GetCoveredIndividualCount()
        {
            return CoveredIndividuals.Count;
        }

        /// <summary>
        /// Convenience method to know whether or not the CI passed in is the "self"
        /// CI for the employee
        /// </summary>
        public bool GetIsSelfCoveredIndividual(CoveredIndividual ci)
        {
            var employee = this;

            string empSsn = employee.Get<string>("Ssn")?.Replace("-", "");
            string ciSsn = ci.Get<String>("Ssn")?.Replace("-", "");

            // && binds tighter than ||, so the SSN match and the SelfCiEntityId match are
            // independent routes. For example, an employee SSN of 000-00-0000 fails the SSN route
            // but still matches when SelfCiEntityId equals ci.EntityId.
            return
                (!String.IsNullOrEmpty(empSsn) && !_getIsAllZeros(empSsn))
                && (!String.IsNullOrEmpty(ciSsn) && !_getIsAllZeros(ciSsn))
                && (empSsn == ciSsn)
                || (!String.IsNullOrEmpty(SelfCiEntityId) && SelfCiEntityId == ci.EntityId);
        }

        /// <summary>
        /// Only exactly nine zeros count, so "0000" is not all zeros. The Replace keeps the check
        /// correct for dashed input too.
        /// </summary>
        private static bool _getIsAllZeros(string ssn)
        {
            return ssn.Replace("-", "") == new string('0', 9);
        }

        /// <summary>
        /// Returns the first match in collection order, or null when the collection is null, empty
        /// or has no match.
        /// </summary>
        public CoveredIndividual GetSelfCoveredIndividual()
        {
            if (CoveredIndividuals == null || CoveredIndividuals.Count == 0)
            {
                return null;
            }

            foreach (CoveredIndividual ci in CoveredIndividuals)
            {
                if (GetIsSelfCoveredIndividual(ci))
                {
                    return ci;
                }
            }

            return null;
        }

        /// <summary>
        /// Lazily yields every covered individual that passes the self test, for the case where
        /// more than one does; a null collection yields nothing.
        /// </summary>
        public IEnumerable<CoveredIndividual> GetSelfCoveredIndividuals()
        {
            if (CoveredIndividuals != null)
            {
                if (CoveredIndividuals.Count == 0)
                {
                    yield break;
                }

                foreach (CoveredIndividual ci in CoveredIndividuals)
                {
                    if (GetIsSelfCoveredIndividual(ci))
                    {
                        yield return ci;
                    }
                }
            }
        }

        public bool GetHasSelfCoveredIndividual()
        {
            return GetSelfCoveredIndividual() != null;
        }

        /// <summary>
        /// Unlike the self test, this ignores covered individuals marked Deleted or Removed, so a
        /// removed duplicate SSN is not a clash.
        /// </summary>
        public bool DoOtherCoveredIndividualsHaveSsn(string ssn, string entityId)
        {
            return CoveredIndividuals.Where(ci =>
                ci.EntityId != entityId &&
                ci.Get<string>("Ssn")?.Replace("-", "") == ssn.Replace("-", "") &&
                ci.AcdStatus != AcdStatus.Deleted &&
                ci.AcdStatus != AcdStatus.Removed).Any();
        }

        public static void LockOriginalValues(Employee employee, Company company)
        {
            employee.LockOriginalValues(company);

            foreach (VelriNix.Prototypes.CoveredIndividual ci in employee.CoveredIndividuals)
            {
                ci.LockOriginalValues(company);
            }
        }

        /// <summary>
        /// Recalculates the employee's AcdStatus. Should be called at save time
        /// </summary>
        public static void RecalcAcdStatus(VelriNix.Prototypes.Employee employee, Company company, bool checkCompanyHasAllEmployeeCorrections = true)
        {
            // Added and Deleted statuses are kept as they are and never turned into Corrected or
            // None.
            if (employee.AcdStatus == AcdStatus.Added || employee.AcdStatus == AcdStatus.Deleted)
            {
                return;
            }

            // A changed property, a company setup change, a changed set of covered individuals or
            // a changed company flow-down field marks the employee Corrected. The flow-down check
            // is skipped when checkCompanyHasAllEmployeeCorrections is false.
            if (employee.Properties.Any(p => p.IsChanged) ||
                    Entity.IsCompanySetupChanged ||
                    employee.HaveCoveredIndividualsChanged ||
                    (checkCompanyHasAllEmployeeCorrections &&
                    employee.GetCompanyHasAllEmployeeCorrections(company)))
            {
                employee.AcdStatus = AcdStatus.Corrected;
                return;
            }

            // The first covered individual that is Added or Deleted ends the scan and leaves the
            // employee's status untouched, even if a later one has changed properties.
            foreach (CoveredIndividual ci in employee.CoveredIndividuals)
            {
                if (ci.AcdStatus == AcdStatus.Added || ci.AcdStatus == AcdStatus.Deleted)
                {
                    return;
                }

                if (ci.Properties.Any(p => p.IsChanged))
                {
                    employee.AcdStatus = AcdStatus.Corrected;
                    return;
                }
            }

            // Reached only when no change was found above, so any earlier Corrected status is
            // cleared.
            employee.AcdStatus = AcdStatus.None;
        }

        /// <summary>
        /// Gets whether there are changes in any of the employee's "flow down" fields at
        /// the company level, thus requiring an employee correction
        /// </summary>
        public bool GetCompanyHasAllEmployeeCorrections(VelriNix.Prototypes.Company company)
        {
            // Looks up a public static CompanyToEmployeeCorrectedProperties property on the
            // runtime subtype. A subtype without one never triggers flow-down corrections.
            var propInfo = GetType().GetProperty("CompanyToEmployeeCorrectedProperties", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);

            if (propInfo == null)
            {
                return false;
            }

            // Each listed name is matched case-insensitively against the company's property names;
            // a name with no matching property counts as unchanged.
            return ((List<string>) propInfo.GetValue(null)).Any(p =>
                company.Properties.FirstOrDefault(pr => pr.PropertyName.Equals(p, StringComparison.InvariantCultureIgnoreCase))?.IsChanged ?? false);
        }

        public void UpdateHaveCoveredIndividualsChanged(int? coveredIndividualCount = null, int? originalCoveredIndividualCount = null)
        {
            int currentCoveredIndividualCount = coveredIndividualCount ?? GetCoveredIndividualCount();

            // The flag is always false while change tracking is off. Otherwise a count difference
            // counts only when an original count is given: original 2 and current 3 sets the flag,
            // and with no original count only a covered individual marked Corrected, Added or
            // Deleted sets it.
            HaveCoveredIndividualsChanged = IsChangeTrackingEnabled &&
                (
                    (originalCoveredIndividualCount != null && currentCoveredIndividualCount != originalCoveredIndividualCount.Value)
                ||
                    // Project code indicates having CIs of A/C/D as changes
                    (CoveredIndividuals != null && CoveredIndividuals.Any(ci =>
                        ci.AcdStatus == AcdStatus.Corrected ||
                        ci.AcdStatus == AcdStatus.Added ||
                        ci.AcdStatus == AcdStatus.Deleted))
                );
        }
    }
}
