using System.Collections.Generic;

namespace VelriNix {
    //! \details A register item holds an Employee's (or EnterpriseEntity's) SSN together with its ACA statuses.
    public class EmployeeRegisterItem {

        public string Ssn { get; set; }
        public List<EmployeeStatus> Statuses { get; set; }

        public EmployeeRegisterItem() {
            // Starts empty rather than null, so callers can add statuses without a null check.
            Statuses = new List<EmployeeStatus>();
        }

    }

}
