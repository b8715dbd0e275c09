using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A problem of an employee record, in one of its parts (pay rates, withholding, payroll
    /// fields); Index tells which row of that part.
    /// </summary>
    public class ValidationProblemEmployee : ValidationProblem
    {
        public enum EmployeeValidationType
        {
            PayInfo_InvalidDefaultHour,
            PayInfo_NoAccount,
            PayInfo_OverLimit,
            PayInfo_NonexistantAccount,
            WithholdingInfoInvalidStatus,
            WithholdingInfoInvalidPercentage,
            EmployeeInfo_NoAccount,
            EmployeeInfo_NoTaxName,
            EmployeeInfo_NonexistantAccount,
            // Direct deposit and job-costing checks of the employee (read by the domain layer).
            EmployeeAbaNumberInvalidLength,
            EmployeeAbaNumberInvalidChars,
            EmployeeAbaNumberAndAcountNumber_MissingValue,
            EmployeeMissingAbaNumber,
            EmployeeMissingAccountNumber,
            EmployeeDuplicateAccountNumber,
            EmployeeMissingAuthorizationDate,
            EmployeeUnknownGLAccount,
            EmployeeMissingLastCheckDate,
            EmployeeInvalidDepartment,
            EmployeeMissingDepartment,
            EmployeeMissingLabor,
            EmployeeUnknownLaborGLAccount,
            EmployeeInvalidRateSet,
            EmployeeInvalidLaborBurdenRateId,
            EmployeeMissingTitle,
            EmployeeStaffLevelNotFound,
            EmployeeMissingEac,
            EmployeeInvalidEac,
            EmployeeInvalidHomeJob,
            EmployeeMissingSex,
            EmployeeDepartmentConstraint,
            EmployeeUnionConstraint,
            EmployeeLaborBurdenRateSetConstraint,
            // The refusals of 093's employee window when it deletes an employee linked to the HR service.
            OfflineDeleteEmployeeRecord,
            EmployeeHRLink,
            EmployeeLinkDependent,
        }

        public ValidationProblemEmployee(int index, Employee employee, EmployeeValidationType type)
        {
            Helpers.CheckForNullReference(employee, "employee");
            Index = index;
            ProblemType = type;
            Result = ValidationResult.Error;
            Object = employee;
            Message = GenerateMessage(type, index);
        }

        /// <summary>The row of the employee's part the problem is in (-1: the part as a whole).</summary>
        public int Index { get; private set; }

        public EmployeeValidationType ProblemType { get; private set; }

        private static string GenerateMessage(EmployeeValidationType type, int index)
        {
            switch (type)
            {
                case EmployeeValidationType.PayInfo_InvalidDefaultHour:
                    return "The default hours must be between 0 and 9999.99.";
                case EmployeeValidationType.PayInfo_NoAccount:
                    return string.Format("Pay rate {0} needs a G/L account.", index + 1);
                case EmployeeValidationType.PayInfo_OverLimit:
                    return "A pay rate is over the limit.";
                case EmployeeValidationType.PayInfo_NonexistantAccount:
                    return string.Format("The G/L account of pay rate {0} does not exist.", index + 1);
                case EmployeeValidationType.WithholdingInfoInvalidStatus:
                    return "The filing status is not valid.";
                case EmployeeValidationType.WithholdingInfoInvalidPercentage:
                    return "A contribution percentage must be between 0 and 100.";
                case EmployeeValidationType.EmployeeInfo_NoAccount:
                    return string.Format("Payroll field {0} needs a G/L account.", index + 1);
                case EmployeeValidationType.EmployeeInfo_NoTaxName:
                    return string.Format("Payroll field {0} needs a tax name.", index + 1);
                case EmployeeValidationType.EmployeeInfo_NonexistantAccount:
                    return string.Format("The G/L account of payroll field {0} does not exist.", index + 1);
                default:
                    return string.Empty;
            }
        }
    }
}
