/*
 * Keeps a per-company history of employee statuses keyed by SSN, with each item holding a list of
 * dated statuses. Update appends a status for every employee whose status is not None, or marks
 * every employee Added when change tracking is off. EnsureEmployeeExists seeds one Added entry,
 * but only for an SSN that has no item yet. Both methods create the company's registry when it is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.Prototypes
{
    public class EmployeeRegistry
    {
        public List<EmployeeRegisterItem> EmployeeRegisterItems { get; set; }

        public EmployeeRegistry()
        {
            EmployeeRegisterItems = new List<EmployeeRegisterItem>();
        }

        /// <summary>
        /// Updates the company's employee registry, based on our entity check-in
        /// </summary>
        public static void Update(Company company)
        {
            foreach (var e in company.Employees)
            {
                // The key has its dashes and surrounding spaces removed, so " 12-3 " and "123"
                // share one item; each employee's Ssn value must be non-null.
                var ssn = e.Get<string>("Ssn").Replace("-", "").Trim();
                var acdStatus = AcdStatus.None;

                // With tracking off, every employee is recorded as Added regardless of its own
                // status.
                if (Entity.IsChangeTrackingEnabled)
                {
                    acdStatus = e.AcdStatus;
                }
                else
                {
                    acdStatus = AcdStatus.Added;
                }

                if (acdStatus != AcdStatus.None)
                {
                    if (company.EmployeeRegistry == null)
                    {
                        company.EmployeeRegistry = new EmployeeRegistry();
                    }

                    // At most one item may exist per SSN, because a second one would make
                    // SingleOrDefault throw.
                    var ri = company.EmployeeRegistry.EmployeeRegisterItems.Where(r => r.Ssn == ssn).SingleOrDefault();

                    if (ri == null)
                    {
                        ri = new EmployeeRegisterItem
                        {
                            Ssn = ssn,
                            Statuses = new List<EmployeeStatus>()
                        };

                        company.EmployeeRegistry.EmployeeRegisterItems.Add(ri);
                    }

                    // Statuses are appended, so every Update call adds another dated entry for
                    // each employee it records.
                    ri.Statuses.Add(new EmployeeStatus
                    {
                        StatusCode = acdStatus,
                        StatusDate = DateTime.Now
                    });
                }
            }
        }

        /// <summary>
        /// Ensures that an employee exists in the employee registry. If the employee does not exist, adds the empoyee
        /// to the employee registry as 'Added'
        /// </summary>
        public static void EnsureEmployeeExists(Company company, string ssn)
        {
            if (company.EmployeeRegistry == null)
            {
                company.EmployeeRegistry = new EmployeeRegistry();
            }

            // Unlike Update, the ssn is compared as given, without removing dashes or trimming.
            var employee = company.EmployeeRegistry.EmployeeRegisterItems.Where(ri => ri.Ssn == ssn)
                .SingleOrDefault();

            if (employee == null)
            {
                // With tracking on, the seeded Added status gets a fixed constant date instead of
                // the current time.
                var statusDate = Entity.IsChangeTrackingEnabled ? new DateTime(1968, 6, 9) : DateTime.Now;

                employee = new EmployeeRegisterItem
                {
                    Ssn = ssn,
                    Statuses = new List<EmployeeStatus>
                    {
                        new EmployeeStatus
                        {
                            StatusCode = AcdStatus.Added,
                            StatusDate = statusDate
                        }
                    }
                };

                company.EmployeeRegistry.EmployeeRegisterItems.Add(employee);
            }
        }
    }
}
