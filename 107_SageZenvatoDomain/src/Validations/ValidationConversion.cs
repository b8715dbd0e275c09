/*
 * Converts validation problems from the business-logic layer into domain problem objects with
 * categories such as missing value, duplicate value, invalid or inactive reference, format,
 * constraint or out-of-range. ConvertWrappedProblem is the only public entry point. It takes the
 * exact runtime type of the incoming problem, looks it up in s_validationTypeList to get the name
 * of a private static converter, and calls that converter through reflection. Each converter
 * switches on an enum, a tag, a property name or a message prefix, and returns null when it has no
 * mapping. A null result, a type missing from the table or an exception inside the reflective call
 * is replaced by an UnspecifiedValidationProblem. The converters share no state except that lookup
 * table, which the shown code only reads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using ValidatingComponent = Sage.Zenvato.Domain.Entities.ValidatingComponent;

namespace Sage.Zenvato.Domain.Validations
{
	/// <summary>
	/// The class has no access modifier, so it is internal by default, and being static it holds
	/// only the dispatch table and the converters; nothing here keeps per-call state, so calls do
	/// not depend on each other or on call order.
	/// </summary>
	static class ValidationConversion
	{
        /// <summary>
        /// Every invoice problem becomes an EntityReferenceInUseProblem, whatever its contents.
        /// Being private, it is reached only by ConvertWrappedProblem through the
        /// "ConvertValidationProblemInvoice" string in s_validationTypeList, so renaming the method
        /// without editing that string silently sends invoice problems to the Unspecified fallback.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemInvoice(ValidatingComponent component, ValidationProblemInvoice bllProblem)
        {
            // No field of the invoice problem is read; the whole problem object is handed on, so
            // the new problem keeps access to whatever message and data it carries.
            return new EntityReferenceInUseProblem(component, bllProblem);
        }

        /// <summary>
        /// Dispatches on the runtime type of bllProblem. Example: a ValidationProblemAccount whose
        /// ProblemType is DuplicateAccount yields the name "ConvertValidationProblemAccount";
        /// reflection finds that private static method, and it returns a DuplicateValueProblem
        /// built from the same component and problem. The return type is the unqualified
        /// ValidationProblem, while the parameter is spelled with the full framework namespace; the
        /// method converts from the latter to the former.
        /// </summary>
        public static ValidationProblem ConvertWrappedProblem(ValidatingComponent component, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem bllProblem)
        {
            // Starts as null so that every path without a usable converter result ends at the
            // fallback below: type not in the table, empty name, missing method, exception, or a
            // converter that returned null.
            ValidationProblem problem = null;
            // GetType gives the exact runtime class, and the dictionary compares Type keys by
            // identity, so a subclass of a listed type does not match its parent's row. For
            // example, a class derived from ValidationProblemJob but not listed itself goes
            // straight to UnspecifiedValidationProblem rather than to ConvertValidationProblemJob.
            // A null bllProblem throws NullReferenceException here, outside the try block, so it
            // reaches the caller instead of the fallback.
            Type bllProblemType = bllProblem.GetType();

            // The empty-string start value has no effect on the result: TryGetValue always
            // overwrites it, with null when the key is absent.
            string mappingFieldString = string.Empty;
            // Types without a row skip the reflection path entirely and go directly to the
            // fallback.
            if (s_validationTypeList.TryGetValue(bllProblemType, out mappingFieldString))
            {
                // Covers both the null left by a failed lookup and a row whose value is empty.
                if (!string.IsNullOrEmpty(mappingFieldString))
                {
                    // GetMethod looks only among static non-public methods of this class and
                    // matches by name alone, so each converter name must be unique and must not be
                    // overloaded. A second method with the same name would make GetMethod throw
                    // AmbiguousMatchException here, outside the try, and that exception would
                    // reach the caller. A table name with no matching method gives a null mi; the
                    // call below then throws inside the try and ends in the fallback.
                    MethodInfo mi = typeof(ValidationConversion).GetMethod(mappingFieldString, BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.NonPublic);

                    // The empty catch below discards everything thrown by the call or the cast.
                    // That includes a NullReferenceException from a null mi, a
                    // TargetInvocationException wrapping an exception thrown inside a converter,
                    // and an InvalidCastException if a converter returned another type. Each of
                    // these shows up only as an UnspecifiedValidationProblem result.
                    try
                    {
                        // The target is null because every converter is static. The argument array
                        // must match the converter's two parameters in order. Because the table is
                        // keyed on the exact runtime type, bllProblem already has the type of the
                        // second parameter whenever the row names the right method.
                        problem = (ValidationProblem)mi.Invoke(null, new object[] { component, bllProblem });
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The Proposal and Quote converters return null for every input, and most other
            // converters return null for enum values they do not list; all of these end here.
            // Example: a ValidationProblemSalesOrder whose ProblemType is anything other than
            // ClosedFiscalPeriod comes back null and is replaced.
            if (problem == null)
            {
                // The fallback takes the same component and original problem as the specific
                // classes, so the framework problem still travels with it.
                problem = new UnspecifiedValidationProblem(component, bllProblem);
            }

            // Non-null on every path that reaches this line, unless the fallback constructor
            // itself throws.
            return problem;
        }

        /// <summary>
        /// Switches on ProblemType. Format and duplicate-account problems get their own classes,
        /// value-constraint violations become ValueConstraintProblem, and nine stacked labels about
        /// changes blocked by existing usage, invalid parents or invalid duplicates share
        /// EntityReferenceInUseProblem. An enum value not listed leaves null, and the caller
        /// substitutes the fallback.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemAccount(ValidatingComponent component, ValidationProblemAccount bllProblem)
        {
            ValidationProblem problem = null;
            // Trace: ProblemType ChangeIsUsedByPayroll matches one of the stacked labels below and
            // runs the single EntityReferenceInUseProblem assignment shared by all nine labels.
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemAccount.AccountValidationType.InvalidFormat:
                    problem = new InvalidFormatProblem(component, bllProblem);
                    break;
                case ValidationProblemAccount.AccountValidationType.DuplicateAccount:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
                // Stacked case labels share one body, so a new account problem type belonging to
                // this group only needs another label here.
                case ValidationProblemAccount.AccountValidationType.ChangeHasOpenTransactions:
                case ValidationProblemAccount.AccountValidationType.ChangeHasPostedTransactions:
                case ValidationProblemAccount.AccountValidationType.ChangeIsInJobCategory:
                case ValidationProblemAccount.AccountValidationType.InvalidParentAccount:
                case ValidationProblemAccount.AccountValidationType.ChangeIsUsedInAdvancedPricing:
                case ValidationProblemAccount.AccountValidationType.ChangeIsUsedByPayroll:
                case ValidationProblemAccount.AccountValidationType.ChangeIsUsedByInventory:
                case ValidationProblemAccount.AccountValidationType.InvalidDuplicateAccount:
                case ValidationProblemAccount.AccountValidationType.ReferenceInUse:
                    problem = new EntityReferenceInUseProblem(component, bllProblem);
                    break;
                // The last mapped account case; the switch has no default branch, so any enum
                // member added later returns null until a case is added for it.
                case ValidationProblemAccount.AccountValidationType.ValueConstraintViolated:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;

            }

            return problem;
        }

        /// <summary>
        /// Only two vendor problem types are mapped, missing value and invalid identifier; every
        /// other vendor ProblemType returns null and becomes UnspecifiedValidationProblem in
        /// ConvertWrappedProblem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemVendor(ValidatingComponent component, ValidationProblemVendor bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemVendor.VendorValidationType.MissingValue:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemVendor.VendorValidationType.InvalidId:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

            }

            return problem;
        }

        /// <summary>
        /// Switches on the change-order ProblemType and picks one of five classes: missing value,
        /// duplicate value, invalid reference, inactive reference, or out of range. Every
        /// out-of-range case in this method uses DateTime as the type argument. Unlike the account
        /// converter, each case has its own assignment instead of stacked labels, so several cases
        /// repeat the same constructor. Unlisted values return null and get the fallback.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemChangeOrder(ValidatingComponent component, ValidationProblemChangeOrder bllProblem)
        {
            ValidationProblem problem = null;
            // No default branch: an enum member added later maps to null, and so to the fallback,
            // until it is given a case.
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemChangeOrder.ChangeOrderValidationType.MissingDateRequested_DateRequested:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                // Both the rejection-date and acceptance-date checks against the requested date
                // build ValueOutOfRangeProblem<DateTime>; the type argument is part of the
                // constructed type, so changing it changes which class callers receive.
                case ValidationProblemChangeOrder.ChangeOrderValidationType.RejectDateBeforeReqDate_DateRequested:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.AcceptDateBeforeReqDate_DateRequested:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidIdOnLineGrid_SelectedId:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                // Three separate duplicate checks (item, detail entry and row) all produce
                // DuplicateValueProblem; callers cannot tell them apart by class, only through the
                // wrapped original problem.
                case ValidationProblemChangeOrder.ChangeOrderValidationType.DuplicateItem_ItemId:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.DuplicateChangeOrderDetailEntry_ItemID:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidJob:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidItemType_ItemId:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.DuplicateRow_ItemId:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.MissingJob:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                // The customer and prospect checks on a job, including the second customer member,
                // build InactiveEntityReferenceProblem rather than InvalidEntityReferenceProblem.
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidCustomerOnJob_Customer:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidProspectOnJob_Prospect:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidCustomerOnJob_Customer1:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidStatusCode:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidSalesRep:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidId_Account:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidContract:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidEstimator:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                // The work-date cases for general, start, due and estimated dates all map to
                // InvalidEntityReferenceProblem, while the decision-date member further down maps
                // to ValueOutOfRangeProblem<DateTime>.
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidWorkDate:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidWorkDate_StartDate:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidId_Project:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidWorkDate_DueDate:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidWorkDate_EstimatedDate:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                // Missing effective dates and prospects without addresses both map to
                // MissingValueProblem, the same class used for the missing-job and
                // missing-request-date cases above.
                case ValidationProblemChangeOrder.ChangeOrderValidationType.ChangeOrderMustHaveEffectiveDate:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.ProspectHasNoAddress:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidWorkDate_DecisionDate:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidId_BillToContact:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidId_ShipToAddress:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidIdOnGrid_Id:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemChangeOrder.ChangeOrderValidationType.InvalidContact:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        private static ValidationProblem ConvertValidationProblemCustomerInactive(ValidatingComponent component, ValidationProblemCustomerInactive bllProblem)
        {
            return new InactiveEntityReferenceProblem(component, bllProblem);
        }

        private static ValidationProblem ConvertValidationProblemCustomerNotFound(ValidatingComponent component, ValidationProblemCustomerNotFound bllProblem)
        {
            return new InvalidEntityReferenceProblem(component, bllProblem);
        }

        private static ValidationProblem ConvertValidationProblemCustomField(ValidatingComponent component, ValidationProblemCustomField bllProblem)
        {
            return new MissingValueProblem(component, bllProblem);
        }

        private static ValidationProblem ConvertValidationProblemDuplicateEstimate(ValidatingComponent component, ValidationProblemDuplicateEstimate bllProblem)
        {
            return new DuplicateValueProblem(component, bllProblem);
        }

        /// <summary>
        /// Switches on the employee ProblemType and uses the widest set of classes in the file. It
        /// includes DirectDepositProblem, which appears only here, and ValueOutOfRangeProblem with
        /// three different type arguments (DateTime, int and decimal) depending on the case. Values
        /// not listed fall into the explicit default and return null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemEmployee(ValidatingComponent component, ValidationProblemEmployee bllProblem)
        {
            ValidationProblem problem = null;

            switch (bllProblem.ProblemType)
            {
                // An invalid ABA-number length gives DirectDepositProblem, but invalid ABA
                // characters give InvalidFormatProblem, so the two ABA checks reach callers as
                // different classes.
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeAbaNumberInvalidLength:
                    problem = new DirectDepositProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeAbaNumberInvalidChars:
                    problem = new InvalidFormatProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeAbaNumberAndAcountNumber_MissingValue:
                    problem = new InvalidFormatProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingAbaNumber:                  
                    problem = new MissingValueProblem(component, bllProblem);
                    break; 
                // A missing account number also produces DirectDepositProblem, while a missing ABA
                // number above produces MissingValueProblem.
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingAccountNumber:
                    problem = new DirectDepositProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeDuplicateAccountNumber:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingAuthorizationDate:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeUnknownGLAccount:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingLastCheckDate:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeInvalidDepartment:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingDepartment:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingLabor:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeUnknownLaborGLAccount:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeInvalidRateSet:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeInvalidLaborBurdenRateId:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingTitle:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeStaffLevelNotFound:
                    problem = new ValueOutOfRangeProblem<int>(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingEac:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeInvalidEac:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeInvalidHomeJob:
                    problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeMissingSex:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                // The three constraint cases (department, union and labor-burden rate set) all map
                // to ValueConstraintProblem.
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeDepartmentConstraint:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeUnionConstraint:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemEmployee.EmployeeValidationType.EmployeeLaborBurdenRateSetConstraint:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                // The explicit default leaves problem null, the same result as omitting it; the
                // caller then substitutes UnspecifiedValidationProblem.
                default:
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Every expired-card problem becomes ValueOutOfRangeProblem&lt;DateTime&gt;; nothing on
        /// the incoming problem is inspected.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemExpiredCreditCard(ValidatingComponent component, ValidationProblemExpiredCreditCard bllProblem)
        {
            return new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
        }

        /// <summary>
        /// Field problems are classified by FieldValidationFailure instead of a ProblemType
        /// property. Only three failure kinds are mapped, and the rest return null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemField(ValidatingComponent component, ValidationProblemField bllProblem)
        {
            ValidationProblem problem = null;
            // No default branch: a failure kind other than the three below leaves problem null.
            switch (bllProblem.FieldValidationFailure)
            {
                case ValidationProblemField.FieldValidationFailureType.NegativeValueNotAllowed:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemField.FieldValidationFailureType.TaskIdCannotBeEmpty:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                // An invalid task identifier is a format problem, while an empty one above is a
                // missing value.
                case ValidationProblemField.FieldValidationFailureType.TaskIdInvalid:
                    problem = new InvalidFormatProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Every inactive-ID problem maps straight to InactiveEntityReferenceProblem with no
        /// inspection.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemInactiveID(ValidatingComponent component, ValidationProblemInactiveID bllProblem)
        {
            return new InactiveEntityReferenceProblem(component, bllProblem);
        }

        /// <summary>
        /// Every invalid e-mail problem becomes InvalidFormatProblem. The framework converter
        /// further down produces the same class for e-mail messages that arrive as plain framework
        /// problems.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemInvalidEmailAddress(ValidatingComponent component, ValidationProblemInvalidEmailAddress bllProblem)
        {
            return new InvalidFormatProblem(component, bllProblem);
        }

        /// <summary>
        /// InvalidFormulaProblem is built only here, for every formula problem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemInvalidFormula(ValidatingComponent component, ValidationProblemInvalidFormula bllProblem)
        {
            return new InvalidFormulaProblem(component, bllProblem);
        }

        /// <summary>
        /// Invalid-ID, invalid-ID-on-grid and invalid-prospect problems all convert unconditionally
        /// to InvalidEntityReferenceProblem, each through its own table row and method.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemInvalidID(ValidatingComponent component, ValidationProblemInvalidID bllProblem)
        {
            return new InvalidEntityReferenceProblem(component, bllProblem);
        }

        /// <summary>
        /// Kept as a separate method because dispatch is by exact type name; it cannot share the
        /// previous converter, whose second parameter has a different type.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemInvalidIdOnGrid(ValidatingComponent component, ValidationProblemInvalidIdOnGrid bllProblem)
        {
            return new InvalidEntityReferenceProblem(component, bllProblem);
        }

        /// <summary>
        /// Same target class as the two converters above.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemInvalidProspect(ValidatingComponent component, ValidationProblemInvalidProspect bllProblem)
        {
            return new InvalidEntityReferenceProblem(component, bllProblem);
        }

        /// <summary>
        /// Switches on the job ProblemType. The two billing-method change refusals (open invoices,
        /// prepay invoices already billed) become ChangeBillingMethodProblem, and numeric range and
        /// positivity checks become ValueOutOfRangeProblem&lt;decimal&gt;. Missing data, duplicate
        /// job IDs and bad references map to the matching general classes; values not listed return
        /// null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemJob(ValidatingComponent component, ValidationProblemJob bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                // Both the low/high range check and the must-be-positive check below use decimal
                // as the type argument.
                case ValidationProblemJob.JobValidationType.ValuesBetweenLowAndHighRange:
                    problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
                    break;
                // The two billing-method refusals are separate cases with identical bodies, so
                // callers see one class for both.
                case ValidationProblemJob.JobValidationType.CannotChangeBillingMethodBecauseClientHasOpenInvoices:
                    problem = new ChangeBillingMethodProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.CannotChangeBillingMethodBecausePrepayInvoicesHaveBeenBilled:
                    problem = new ChangeBillingMethodProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.ValueMustBePositive:
                    problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.MissingStartDate:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.MissingIdOrName:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                // A job ID that already exists is reported as DuplicateValueProblem.
                case ValidationProblemJob.JobValidationType.JobIdAlreadyExists:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.InvalidChartOfAccountsCategory:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.InvalidBillingMethod:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.InvalidEstimateId:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.InvalidSubJobId:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemJob.JobValidationType.MissingJob:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// The labor-burden, percent-complete and retainage percent problems each convert
        /// unconditionally to ValueOutOfRangeProblem&lt;decimal&gt;.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemJobLaborBurdenPercent(ValidatingComponent component, ValidationProblemJobLaborBurdenPercent bllProblem)
        {
            return new ValueOutOfRangeProblem<decimal>(component, bllProblem);
        }

        /// <summary>
        /// Same conversion as the labor-burden case, through its own table row.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemJobPercentComplete(ValidatingComponent component, ValidationProblemJobPercentComplete bllProblem)
        {
            return new ValueOutOfRangeProblem<decimal>(component, bllProblem);
        }

        /// <summary>
        /// Same conversion again; each percent type needs its own method because reflection passes
        /// the exact runtime type as the second argument.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemJobRetainagePercent(ValidatingComponent component, ValidationProblemJobRetainagePercent bllProblem)
        {
            return new ValueOutOfRangeProblem<decimal>(component, bllProblem);
        }

        /// <summary>
        /// Unlike the other converters, this one classifies the problem by its Tag object instead
        /// of a typed enum property. If Tag is null or is not a MaintenanceValidationProblemTag,
        /// the as-cast gives null, the switch is skipped and the caller falls back. Example: a tag
        /// whose ProblemType is CannotTurnOnPhaseUsageForCostPlus yields ChangePhaseUseProblem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemJobUsePhases(ValidatingComponent component, ValidationProblemJobUsePhases bllProblem)
        {
            ValidationProblem problem = null;
            // The as-cast never throws on a wrong type; it yields null, which the next line
            // checks.
            MaintenanceValidationProblemTag tag = bllProblem.Tag as MaintenanceValidationProblemTag;
            if (tag != null)
            {
                MaintenanceValidationProblemTag.ProblemTypes problemType = tag.ProblemType;
                switch (problemType)
                {
                    // Both phase-usage refusals, cost-plus and time-and-materials-or-fixed-price,
                    // share ChangePhaseUseProblem through stacked labels; other tag values leave
                    // null.
                    case MaintenanceValidationProblemTag.ProblemTypes.CannotTurnOnPhaseUsageForCostPlus:
                    case MaintenanceValidationProblemTag.ProblemTypes.CannotTurnOnPhaseUsageForTime_MaterialsOrFixedPrice:
                        problem = new ChangePhaseUseProblem(component, bllProblem);
                        break;

                }
            }

            return problem;
        }

        /// <summary>
        /// Returns null for every input, so proposal problems always end as
        /// UnspecifiedValidationProblem in ConvertWrappedProblem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemProposal(ValidatingComponent component, ValidationProblemProposal bllProblem)
        {
            return null;
        }

        /// <summary>
        /// Only two purchase-order problem types are mapped: existing transactions become
        /// ValueConstraintProblem and a missing item becomes MissingValueProblem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemPurchaseOrder(ValidatingComponent component, ValidationProblemPurchaseOrder bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemPurchaseOrder.PurchaseOrderValidationType.TransactionsExist:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemPurchaseOrder.PurchaseOrderValidationType.MissingItem:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Like the proposal converter, returns null for every input, so quote problems end in the
        /// fallback.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemQuote(ValidatingComponent component, ValidationProblemQuote bllProblem)
        {
            return null;
        }

        /// <summary>
        /// Every related-record-exists problem becomes EntityReferenceInUseProblem, the same class
        /// used for invoice problems and for the account usage group.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemRelatedRecordExists(ValidatingComponent component, ValidationProblemRelatedRecordExists bllProblem)
        {
            return new EntityReferenceInUseProblem(component, bllProblem);
        }

        /// <summary>
        /// Only ClosedFiscalPeriod is mapped, to ValueOutOfRangeProblem&lt;DateTime&gt;; every
        /// other sales-order problem type returns null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemSalesOrder(ValidatingComponent component, ValidationProblemSalesOrder bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemSalesOrder.SalesOrderValidationType.ClosedFiscalPeriod:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Classifies by the ValidationFalureType property, whose value is of the nested
        /// ValidationFailureType enum; the two names differ in spelling, and both must be used as
        /// they stand. Only missing and duplicate values are mapped.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemStatusCode(ValidatingComponent component, ValidationProblemStatusCode bllProblem)
        {
            ValidationProblem problem = null;
            // No default branch: any other failure type returns null and goes to the fallback.
            switch (bllProblem.ValidationFalureType)
            {
                case ValidationProblemStatusCode.ValidationFailureType.MissingValue:
                    problem = new MissingValueProblem(component, bllProblem);

                    break;
                case ValidationProblemStatusCode.ValidationFailureType.DuplicateValue:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Switches on the transaction ProblemType, the largest switch in the file. Line-count and
        /// balance rules map to three transaction-specific classes, reference and date problems map
        /// to the general classes, and one case also lowers Severity to Warning.
        /// InvalidTransactionType is listed explicitly but, like unlisted values and the default,
        /// leaves null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemTransaction(ValidatingComponent component, ValidationProblemTransaction bllProblem)
        {
            ValidationProblem problem = null;
            // Each case ends in break, so the cases never fall through into each other even though
            // they are separated by blank lines.
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemTransaction.TransactionValidationType.AccountIsInactive:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.AccountNotCashased:
                    problem = new EntityReferenceInUseProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.CannotEditVoidedTransaction_ID:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.DupLineNumberSequenceNumber:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.DuplicateLineNumber:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidBillToContact:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidBillToId:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidPeriodId:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidDateEntered:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidID:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidIdOnGrid_Id:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidInvoiceDate:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidInvoiceId:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidPostingDate:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.InvalidTransactionDate:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.MissingID:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.MissingLineNumberSequenceNumber:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.MissingTransactionDate:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.MissingBillDueDate:
                    problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.MissingDate:
                    problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
                    break;

                // A transaction with no lines gives NotEnoughTransactionLinesProblem.
                case ValidationProblemTransaction.TransactionValidationType.NoTransactionLinesNotAllowed:
                    problem = new NotEnoughTransactionLinesProblem(component, bllProblem);
                    break;

                // The debit/credit balance rule has its own class,
                // TransactionLinesSumNotZeroProblem, distinct from the out-of-range classes.
                case ValidationProblemTransaction.TransactionValidationType.SumOfDebitsAndCreditsMustBeZero:
                    problem = new TransactionLinesSumNotZeroProblem(component, bllProblem);
                    break;

                // Too many lines overall and too many lines for a detail both map to
                // TooManyTransactionLinesProblem.
                case ValidationProblemTransaction.TransactionValidationType.TooManyTransactionLines:
                    problem = new TooManyTransactionLinesProblem(component, bllProblem);
                    break;

                case ValidationProblemTransaction.TransactionValidationType.TooManyTransactionLinesForDetail:
                    problem = new TooManyTransactionLinesProblem(component, bllProblem);
                    break;

                // The only transaction case whose severity is changed after construction.
                case ValidationProblemTransaction.TransactionValidationType.InvalidAccountReferenceForJob:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    // This assignment must come after the constructor, because problem is null
                    // until then. The result is a Warning, whereas the three stacked cases below
                    // build the same class and keep whatever severity the constructor sets.
                    problem.Severity = ProblemSeverity.Warning;
                    break;

                // Three reference failures share one InvalidEntityReferenceProblem body through
                // stacked labels, without the severity change made for the case above.
                case ValidationProblemTransaction.TransactionValidationType.InvalidAccountReferenceForJobDetail:
                case ValidationProblemTransaction.TransactionValidationType.InvalidJobReference:
                case ValidationProblemTransaction.TransactionValidationType.InvalidJobDetailReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                // Listed explicitly but assigns nothing, so it returns null and ends as
                // UnspecifiedValidationProblem, exactly like an unlisted value.
                case ValidationProblemTransaction.TransactionValidationType.InvalidTransactionType:
                    break;

                // Values not matched above leave problem null.
                default:
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Switches on the transaction-detail ProblemType. Inactive detail lines and accounts
        /// become InactiveEntityReferenceProblem; invalid references on detail lines become
        /// InvalidEntityReferenceProblem; unset detail properties and invalid taxable amounts share
        /// TransactionDetailPropertiesNotSetProblem. Range checks use decimal or int depending on
        /// the member. Unlisted values return null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemTransactionDetail(ValidatingComponent component, ValidationProblemTransactionDetail bllProblem)
        {
            ValidationProblem problem = null;

            // No default branch: a new detail problem type returns null until it is given a case.
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.AccountIsInactive:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.AccountNotCashased:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.AddressIsRequired:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.InvalidAccount:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.InvalidId:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.MissingId:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLineIsInactiveOnJob:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesIsInactiveOnPM:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesIsInactiveOnPayroll:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesInvalidJobReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesInvalidExpenseCategory:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesInvalidPhaseCode:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesInvalidAccountReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesInvalidAccountReferenceOnPayroll:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesInvalidItemReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                // TransactionDetailPropertiesNotSetProblem is used here and again for the invalid
                // taxable-amount case below.
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailPropertiesAreNotSet:
                    problem = new TransactionDetailPropertiesNotSetProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.InvalidTax_TaxCode:
                    problem = new ValueOutOfRangeProblem<int>(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.InvalidTax_TaxableAmount:
                    problem = new TransactionDetailPropertiesNotSetProblem(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.MissingDate:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;

                // The first five low/high range members share ValueOutOfRangeProblem<decimal>
                // through stacked labels. The sixth member, DetailValuesBetweenLowAndHighRange5,
                // is kept separate below because it uses int.
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailValuesBetweenLowAndHighRange:
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailValuesBetweenLowAndHighRange1:
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailValuesBetweenLowAndHighRange2:
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailValuesBetweenLowAndHighRange3:
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailValuesBetweenLowAndHighRange4:
                    problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
                    break;

                // The int type argument here matches the tax-code case above, which also builds
                // ValueOutOfRangeProblem<int>.
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailValuesBetweenLowAndHighRange5:
                    problem = new ValueOutOfRangeProblem<int>(component, bllProblem);
                    break;

                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesInvalidPOTransactionReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

                // The taxable-amount constraint is a ValueConstraintProblem, separate from the
                // taxable-amount properties case, which uses a different class.
                case ValidationProblemTransactionDetail.TransactionDetailValidationType.DetailLinesTaxableAmountConstraint:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Switches on the accounting-invoice ProblemType. Invalid terms and voided invoices become
        /// ValueConstraintProblem, missing number or date becomes MissingValueProblem, an unknown
        /// vendor becomes InvalidEntityReferenceProblem, and unposted invoices become
        /// EntityReferenceInUseProblem. A duplicate invoice number is reported at Warning severity.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemAccountingInvoice(ValidatingComponent component, ValidationProblemAccountingInvoice bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemAccountingInvoice.AccountingInvoiceValidationType.InvalidTermsId:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemAccountingInvoice.AccountingInvoiceValidationType.InvoiceIsVoided:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemAccountingInvoice.AccountingInvoiceValidationType.InvoiceNumberRequired:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemAccountingInvoice.AccountingInvoiceValidationType.InvoiceVendorNotFound:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemAccountingInvoice.AccountingInvoiceValidationType.InvoiceNumberAlreadyExists:
                    // The object initializer sets Severity after the constructor returns and
                    // before the assignment, so Warning overrides whatever the constructor chose.
                    problem = new DuplicateValueProblem(component, bllProblem){ Severity = ProblemSeverity.Warning };
                    break;
                case ValidationProblemAccountingInvoice.AccountingInvoiceValidationType.InvoiceNotPosted:
                    problem = new EntityReferenceInUseProblem(component, bllProblem);
                    break;
                case ValidationProblemAccountingInvoice.AccountingInvoiceValidationType.InvoiceDateRequired:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Only two detail problem types are mapped: a line missing a value becomes
        /// ValueConstraintProblem, not MissingValueProblem, and an unposted line becomes
        /// EntityReferenceInUseProblem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemAccountingInvoiceDetail(ValidatingComponent component, ValidationProblemAccountingInvoiceDetail bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemAccountingInvoiceDetail.AccountingInvoiceDetailValidationType.LineMissingValue:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemAccountingInvoiceDetail.AccountingInvoiceDetailValidationType.LineNotPosted:
                    problem = new EntityReferenceInUseProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Switches on the sales-invoice ProblemType. Invalid terms become a Warning-level
        /// InvalidEntityReferenceProblem, range checks become
        /// ValueOutOfRangeProblem&lt;decimal&gt;, and eight void-related refusals share
        /// VoidTransactionProblem with Severity set to Error explicitly.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemSalesInvoice(ValidatingComponent component, ValidationProblemSalesInvoice bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.InvalidTermsId:
                    // Same Warning override as for the purchase-invoice terms case, applied
                    // through the object initializer.
                    problem = new InvalidEntityReferenceProblem(component, bllProblem){ Severity = ProblemSeverity.Warning};
                    break;
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.ValuesBetweenLowAndHighRange:
                    problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
                    break;
                // The eight stacked labels cover voided, forward-voided and already-voided debit
                // memos, existing payments or deposits, a closed fiscal period, and voids with
                // open or closed purchase orders.
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoiceVoided:
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoiceForwardVoided:
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoiceDebitMemoAlreadyVoided:
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoicePaymentExists:
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoiceDepositExists:
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoiceFiscalPeriodClosed:
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoiceVoidedWithOpenPO:
                case ValidationProblemSalesInvoice.SalesInvoiceValidationType.SalesInvoiceVoidedWithClosedPO:
                    // Severity is set to Error explicitly, so the result does not depend on the
                    // constructor's default.
                    problem = new VoidTransactionProblem(component, bllProblem){ Severity = ProblemSeverity.Error };
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Uses a single if instead of a switch because only one purchase-invoice problem type,
        /// InvalidTermsId, is mapped; every other type returns null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemPurchaseInvoice(ValidatingComponent component, ValidationProblemPurchaseInvoice bllProblem)
        {
            ValidationProblem problem = null;
            // The mapping matches the sales-invoice terms case: an InvalidEntityReferenceProblem
            // at Warning severity.
            if (bllProblem.ProblemType == ValidationProblemPurchaseInvoice.PurchaseInvoiceValidationType.InvalidTermsId)
            {
                problem = new InvalidEntityReferenceProblem(component, bllProblem) { Severity = ProblemSeverity.Warning };
            }

            return problem;
        }

        /// <summary>
        /// Three credit-memo cases are mapped: an invalid ID on the grid becomes
        /// InvalidEntityReferenceProblem, and the range and forward-voided cases both become
        /// ValueConstraintProblem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemCustomerCreditMemo(ValidatingComponent component, ValidationProblemCustomerCreditMemo bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemCustomerCreditMemo.CustomerCreditMemoValidationType.HasInvalidIdOnGrid:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemCustomerCreditMemo.CustomerCreditMemoValidationType.ValuesBetweenLowAndHighRange:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemCustomerCreditMemo.CustomerCreditMemoValidationType.SalesInvoiceForwardVoided:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Reached only when the runtime type is exactly the framework ValidationProblem class,
        /// because the table lookup uses exact types. With no enum to switch on, it classifies by
        /// the leading text of Message. The checks run in order and the first matching prefix wins;
        /// a message matching none returns null. Any change in wording or case where the message is
        /// produced moves that problem to the fallback. A null Message throws here, and the
        /// exception ends in the fallback through the catch in ConvertWrappedProblem.
        /// </summary>
        private static ValidationProblem ConvertFrameworkValidationProblem(ValidatingComponent component, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem bllProblem)
        {
            ValidationProblem problem = null;
            // StartsWith(string) compares using the current culture. Example: a message beginning
            // "The string entered is too long" matches this branch and becomes
            // StringLengthProblem.
            if (bllProblem.Message.StartsWith("The string entered is too"))
            {
                problem = new StringLengthProblem(component, bllProblem);
            }
            else if (bllProblem.Message.StartsWith("EMail must be valid e-mail address format.\nFor example 'someone@example.com'") ||
                bllProblem.Message.StartsWith("Wrong type given for Email Address"))
            {
                // Either of the two e-mail prefixes gives InvalidFormatProblem. The first prefix
                // includes an embedded newline and a second line, so the message must match across
                // both lines.
                problem = new InvalidFormatProblem(component, bllProblem);
            }
            else if (bllProblem.Message.StartsWith("The customer MUST have a primary contact"))
            {
                // A customer without a primary contact gets its own class,
                // NoPrimaryContactValidationProblem.
                problem = new NoPrimaryContactValidationProblem(component, bllProblem);
            }
            else if (bllProblem.Message.StartsWith("All customer address slots are full"))
            {
                // Full customer address slots are reported as an out-of-range count, using int as
                // the type argument.
                problem = new ValueOutOfRangeProblem<int>(component, bllProblem);
            }
            else if (bllProblem.Message.StartsWith("The value entered is too"))
            {
                MinMaxValueProblemData<decimal> minMaxValue = bllProblem.MinMaxValue as MinMaxValueProblemData<decimal>;
                if (minMaxValue != null)
                {
                    decimal min = minMaxValue.MinValue;
                    decimal max = minMaxValue.MaxValue;
                }
                // The result is ValueOutOfRangeProblem<decimal> whether or not MinMaxValue held
                // decimal min/max data. Example: "The value entered is too large" reaches this
                // line even when the cast above gave null.
                problem = new ValueOutOfRangeProblem<decimal>(component, bllProblem);
            }

            return problem;
        }

        /// <summary>
        /// Classifies by PropertyName instead of an enum. A switch on a string whose value is null
        /// matches no case and does not throw, so a null PropertyName returns null and ends in the
        /// fallback.
        /// </summary>
        private static ValidationProblem ConvertZenvatoValidationProblem(ValidatingComponent component, ZenvatoValidationProblem zenvatoValidationProblem)
        {
            ValidationProblem problem = null;
            // Case labels compare the exact, case-sensitive property-name strings.
            switch (zenvatoValidationProblem.PropertyName)
            {
                // This combined property name becomes MissingValueProblem.
                case "LastNameOrCompanyOrAddress1":
                    problem = new MissingValueProblem(component, zenvatoValidationProblem);
                    break;
                // No problem is assigned in this case, so it returns null and the caller
                // substitutes UnspecifiedValidationProblem.
                case "ValidationCheck":
                    Sage.Zenvato.BusinessLogic.APIApplicationAccess aaa = zenvatoValidationProblem.Object as Sage.Zenvato.BusinessLogic.APIApplicationAccess;
                    break;
            }
            return problem;
        }


        /// <summary>
        /// Both mapped order problem types, the skid-listing check and the bill-to/customer check,
        /// become ValueConstraintProblem; others return null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemOrder(ValidatingComponent component, ValidationProblemOrder bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemOrder.OrderValidationType.InvalidSkidListing:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemOrder.OrderValidationType.InvalidBilltoId_CustomerId:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Both mapped order-detail problem types become ValueConstraintProblem, including the
        /// member named as a missing-value problem.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemOrderDetail(ValidatingComponent component, ValidationProblemOrderDetail bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemOrderDetail.OrderDetailValidationType.MissingValueConstraintProblem_ItemId:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemOrderDetail.OrderDetailValidationType.InvalidUnitCost_ServicePercent:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Three stacked cash-receipt types (bank transfer exists, invalid line reference and
        /// duplicate receipt detail) share DuplicateValueProblem; others return null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemCashReceipt(ValidatingComponent component, ValidationProblemCashReceipt bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                // Because these labels are stacked, adding a receipt type here gives it the same
                // class with no new body.
                case ValidationProblemCashReceipt.CashReceiptValidationType.BankTransferExists:
                case ValidationProblemCashReceipt.CashReceiptValidationType.InvalidLineReference:
                case ValidationProblemCashReceipt.CashReceiptValidationType.DuplicateReceiptDetail:
                    problem = new DuplicateValueProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// GL and job reference failures share InvalidEntityReferenceProblem, an invalid check
        /// number is a constraint problem, and a missing vendor invoice to apply to is a missing
        /// value.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemCashDisbursement(ValidatingComponent component, ValidationProblemCashDisbursement bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemCashDisbursement.CashDisbursementValidationType.InvalidGLReference:
                case ValidationProblemCashDisbursement.CashDisbursementValidationType.InvalidJobReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemCashDisbursement.CashDisbursementValidationType.InvalidCheckNumber:
                    problem = new ValueConstraintProblem(component, bllProblem);
                    break;
                case ValidationProblemCashDisbursement.CashDisbursementValidationType.MissingApplyToVendorInvoice:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Groups check problems by stacked labels: bank, vendor and tax-schedule references are
        /// invalid references; payee, transaction date and check to apply are missing values; the
        /// post date is a DateTime range; closed fiscal bank and vendor references are inactive
        /// references.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemCheck(ValidatingComponent component, ValidationProblemCheck bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                // InvalidBankReference is mapped separately further down, also to
                // InvalidEntityReferenceProblem.
                case ValidationProblemCheck.CheckValidationType.InvalidBankAccountReference:
                case ValidationProblemCheck.CheckValidationType.InvalidVendorReference:
                case ValidationProblemCheck.CheckValidationType.InvalidTaxScheduleReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemCheck.CheckValidationType.MissingPayee:
                case ValidationProblemCheck.CheckValidationType.MissingTransDate:
                case ValidationProblemCheck.CheckValidationType.MissingCheckToApply:
                    problem = new MissingValueProblem(component, bllProblem);
                    break;
                case ValidationProblemCheck.CheckValidationType.PostDateOutOfRange:
                    problem = new ValueOutOfRangeProblem<DateTime>(component, bllProblem);
                    break;
                case ValidationProblemCheck.CheckValidationType.ClosedFiscalBankReference:
                case ValidationProblemCheck.CheckValidationType.ClosedFiscalVendorReference:
                    problem = new InactiveEntityReferenceProblem(component, bllProblem);
                    break;
                case ValidationProblemCheck.CheckValidationType.InvalidBankReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;

            }

            return problem;
        }

        /// <summary>
        /// Two check-detail types, invalid cost code and invalid account reference, share
        /// InvalidEntityReferenceProblem; all others return null.
        /// </summary>
        private static ValidationProblem ConvertValidationProblemCheckDetail(ValidatingComponent component, ValidationProblemCheckDetail bllProblem)
        {
            ValidationProblem problem = null;
            switch (bllProblem.ProblemType)
            {
                case ValidationProblemCheckDetail.CheckDetailValidationType.InvalidCheckDetailCostCode:
                case ValidationProblemCheckDetail.CheckDetailValidationType.InvalidCheckDetailAcctReference:
                    problem = new InvalidEntityReferenceProblem(component, bllProblem);
                    break;
            }

            return problem;
        }

        /// <summary>
        /// Dispatch table for ConvertWrappedProblem. Each key is an exact runtime type, and each
        /// value is the name of a private static method in this class whose second parameter
        /// accepts that type. The collection initializer calls Add, so a duplicated key would throw
        /// while the static field is initialized, and any later use of the class would then fail
        /// with a TypeInitializationException. The order of the rows does not matter. Being the
        /// class's only static field, it is initialized before any converter runs, even though it
        /// is declared last. Adding a problem type needs both a converter and a row here.
        /// </summary>
        private static Dictionary<Type, string> s_validationTypeList = new Dictionary<Type, string>
        {
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemVendor),  "ConvertValidationProblemVendor"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemAccount), "ConvertValidationProblemAccount"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemAccountingInvoice),"ConvertValidationProblemAccountingInvoice"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemAccountingInvoiceDetail),"ConvertValidationProblemAccountingInvoiceDetail"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemChangeOrder),  "ConvertValidationProblemChangeOrder"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCustomerInactive),  "ConvertValidationProblemCustomerInactive"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCustomerNotFound),  "ConvertValidationProblemCustomerNotFound"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCustomField),  "ConvertValidationProblemCustomField"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemDuplicateEstimate),  "ConvertValidationProblemDuplicateEstimate"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemEmployee),  "ConvertValidationProblemEmployee"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemExpiredCreditCard),  "ConvertValidationProblemExpiredCreditCard"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemField),  "ConvertValidationProblemField"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemInactiveID),  "ConvertValidationProblemInactiveID"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemInvalidEmailAddress),  "ConvertValidationProblemInvalidEmailAddress"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemInvalidFormula),  "ConvertValidationProblemInvalidFormula"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemInvalidID),  "ConvertValidationProblemInvalidID"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemInvalidIdOnGrid),  "ConvertValidationProblemInvalidIdOnGrid"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemInvalidProspect),  "ConvertValidationProblemInvalidProspect"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemInvoice),  "ConvertValidationProblemInvoice"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemJob),  "ConvertValidationProblemJob"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemJobLaborBurdenPercent),  "ConvertValidationProblemJobLaborBurdenPercent"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemJobPercentComplete),  "ConvertValidationProblemJobPercentComplete"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemJobRetainagePercent),  "ConvertValidationProblemJobRetainagePercent"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemJobUsePhases),  "ConvertValidationProblemJobUsePhases"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemOrder),  "ConvertValidationProblemOrder"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemOrderDetail),  "ConvertValidationProblemOrderDetail"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemProposal),  "ConvertValidationProblemProposal"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemPurchaseOrder),  "ConvertValidationProblemPurchaseOrder"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemQuote),  "ConvertValidationProblemQuote"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemRelatedRecordExists),  "ConvertValidationProblemRelatedRecordExists"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemSalesInvoice),  "ConvertValidationProblemSalesInvoice"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemPurchaseInvoice),  "ConvertValidationProblemPurchaseInvoice"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCustomerCreditMemo),  "ConvertValidationProblemCustomerCreditMemo"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemSalesOrder),  "ConvertValidationProblemSalesOrder"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemStatusCode),  "ConvertValidationProblemStatusCode"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemTransaction),  "ConvertValidationProblemTransaction"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemTransactionDetail),  "ConvertValidationProblemTransactionDetail"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCashReceipt),  "ConvertValidationProblemCashReceipt"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCashDisbursement),  "ConvertValidationProblemCashDisbursement"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCheck),  "ConvertValidationProblemCheck"},
            {typeof(Sage.Zenvato.BusinessLogic.ValidationProblemCheckDetail),  "ConvertValidationProblemCheckDetail"},
            {typeof(Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem), "ConvertFrameworkValidationProblem"},
            {typeof(ZenvatoValidationProblem), "ConvertZenvatoValidationProblem"},
        };
	}
}
