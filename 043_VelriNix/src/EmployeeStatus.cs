using System;

namespace VelriNix {

    /// <summary> Details an ACA status for employees and enterprise entities, which is used by the employee register.  When a value is unknown or unavailable, the .NET default value for the type will be given.  For example, in the cases of dates, the empty value will be 0001-01-01. </summary>
    public class EmployeeStatus {

        /// <summary>
        /// Holds DateTime.MinValue (0001-01-01) when the date is unknown, per the class rule.
        /// </summary>
        public DateTime StatusDate { get; set; } ///< ACA status date
        /// <summary>
        /// Holds the enum's default value when the code is unknown.
        /// </summary>
        public AcdStatus StatusCode { get; set; } ///< ACA status code

    }

}
