/*
 * Abstract company entity that owns its ALE members, employees and state member infos, and offers
 * counts and cross-checks over them. The constructor creates those three collections, while
 * EmployeeRegistry starts null and is created on demand by EmployeeRegistry's static methods.
 * LockOriginalValuez calls LockOriginalValues with the company on the company, each member and
 * each state info. It records the original state codes and then clears DoStateReportingCombo
 * through ResetNonCorrectionsValues.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

namespace VelriNix.Prototypes
{
    public abstract class Company : Entity
    {
        public EmployeeRegistry EmployeeRegistry { get; set; }
        public ObservableCollection<AleMember> AleMembers { get; set; }
        public ObservableCollection<Employee> Employees { get; set; }
        public ObservableCollection<StateAleMemberInfo> StateAleMemberInfos { get; set; }

        public override string EntityName
        {
            get
            {
                return "Company";
            }
        }

        /// <summary>
        /// For use in checking whether changes were made to the selection of state destinations
        /// and whether or not a "1094 Change" should be allowed or blocked
        /// </summary>
        internal List<string> OriginalStateAleMemberInfoStateCodes = new List<string>();

        public abstract bool Is1094ChangePossible { get; }

        public Company()
        {
            AleMembers = new ObservableCollection<AleMember>();
            Employees = new ObservableCollection<Employee>();
            StateAleMemberInfos = new ObservableCollection<StateAleMemberInfo>();
        }

        public int GetAleMemberCount()
        {
            return AleMembers.Count;
        }

        public ObservableCollection<AleMember> GetAleMembers()
        {
            return AleMembers;
        }

        public int GetEmployeeCount()
        {
            return Employees.Count;
        }

        public int GetStateAleMemberInfoCount()
        {
            return StateAleMemberInfos.Count;
        }

        /// <summary>
        /// SSNs are compared with dashes removed, so "12-3" matches "123". The employee whose
        /// EntityId equals entityId is skipped so that it never matches itself, and employees with
        /// no Ssn value never match.
        /// </summary>
        public bool DoOtherEmployeesHaveSsn(string ssn, string entityId)
        {
            return Employees.Any(e => e.EntityId != entityId && e.Get<string>("Ssn")?.Replace("-", "") == ssn.Replace("-", ""));
        }

        /// <summary>
        /// Returns true only when state infos exist, DoStateReporting is present and true, and some
        /// selected StateCode appears in no employee's DestinationState. The test is a substring
        /// Contains, so one DestinationState holding several codes satisfies each of them.
        /// </summary>
        public bool AreEmpsMissingSelectedDestinationStates()
        {
            if (StateAleMemberInfos != null && StateAleMemberInfos.Count > 0 && Has("DoStateReporting") && (bool?)Get("DoStateReporting") == true)
            {
                return StateAleMemberInfos.Any(s =>
                    !Employees.Any(e =>
                        ((string)e.Get("DestinationState"))?.Contains((string)s.Get("StateCode")) == true)
                );
            }

            return false;
        }

        /// <summary>
        /// Each StateAleMemberInfo that has a StateCode appends it to
        /// OriginalStateAleMemberInfoStateCodes. The list is never cleared here, so a second call
        /// records every code twice.
        /// </summary>
        public static void LockOriginalValuez(Company company)
        {
            company.LockOriginalValues(company);

            foreach (AleMember member in company.AleMembers)
            {
                member.LockOriginalValues(company);
            }

            foreach (StateAleMemberInfo content in company.StateAleMemberInfos)
            {
                content.LockOriginalValues(company);

                if (content.Has("StateCode"))
                {
                    company.OriginalStateAleMemberInfoStateCodes.Add(content.Get<String>("StateCode"));
                }
            }

            ResetNonCorrectionsValues(company);
        }

        /// <summary>
        /// DoStateReportingCombo is set to null only when the company has that property, so
        /// companies without it are left unchanged.
        /// </summary>
        public static void ResetNonCorrectionsValues(Company company)
        {
            if (company.Has("DoStateReportingCombo"))
            {
                company.Set("DoStateReportingCombo", null);
            }
        }
    }
}
