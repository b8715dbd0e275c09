using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The custom fields of the employee records as the employee settings screen edits them
    /// (label and whether in use), with the check of their labels.
    /// </summary>
    public class CustomFieldArray : PrimitiveOwnedArray<CustomFieldData>
    {
        public enum ValidationError
        {
            None,
            LabelEmpty,
            DuplicateCustomLabels
        }

        public CustomFieldArray(ITracksChanges parent, string propertyName, CustomFieldData[] data)
            : base(parent, propertyName, data)
        {
        }

        /// <summary>
        /// Checks the fields in use: each needs a label, and no two may have the same label (in any
        /// letter case). The last fault found and the index of its field are handed back.
        /// </summary>
        public bool IsValid(ref ValidationError error, ref int fieldIndex)
        {
            bool valid = true;
            Dictionary<string, int> labels = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < Length; i++)
            {
                CustomFieldData field = this[i];
                if (field == null || !field.Enabled)
                {
                    continue;
                }
                string label = (field.Label ?? string.Empty).Trim();
                if (label.Length == 0)
                {
                    error = ValidationError.LabelEmpty;
                    fieldIndex = i;
                    valid = false;
                }
                else if (labels.ContainsKey(label))
                {
                    error = ValidationError.DuplicateCustomLabels;
                    fieldIndex = i;
                    valid = false;
                }
                else
                {
                    labels.Add(label, i);
                }
            }
            return valid;
        }
    }

    public partial class EmployeeList
    {
        /// <summary>
        /// Writes every employee's name again in the company's name order ("First Last" or
        /// "Last, First").
        /// </summary>
        public static void UpdateEmployeeOrderName()
        {
            EmployeeNameOrder order = PRDefaults.Instance.EmployeeNameOrder;
            EmployeeList employees = new EmployeeList();
            employees.LoadAll();
            foreach (Employee employee in employees)
            {
                string name = Employee.ComposeName(employee.FirstName, employee.LastName, order);
                if (name.Length != 0 && name != employee.EmployeeName)
                {
                    employee.EmployeeName = name;
                    employee.Save();
                }
            }
        }
    }
}

namespace Sage.Zenvato.BusinessLogic
{
    public partial class PRDefaults
    {
        /// <summary>The order the employees' names are written in.</summary>
        public EmployeeNameOrder EmployeeNameOrder
        {
            get { return (EmployeeNameOrder)MyDHO.NameOrder; }
            set
            {
                if (EmployeeNameOrder != value)
                {
                    PrePropertySet("NameOrder", MyDHO.NameOrder, (int)value);
                    try { MyDHO.NameOrder = (int)value; }
                    finally { PostPropertySet("NameOrder", (int)value); }
                }
            }
        }
    }

    public partial class Employee
    {
        /// <summary>The name of an employee in the name order.</summary>
        internal static string ComposeName(string firstName, string lastName, EmployeeNameOrder order)
        {
            string first = (firstName ?? string.Empty).Trim(), last = (lastName ?? string.Empty).Trim();
            if (first.Length == 0 || last.Length == 0)
            {
                return first.Length != 0 ? first : last;
            }
            return order == EmployeeNameOrder.LastNameFirst ? last + ", " + first : first + " " + last;
        }
    }
}
