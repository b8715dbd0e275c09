using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A validation problem of the business layer about a ChangeOrder; the domain layer (Sage.Zenvato.Domain
    /// ValidationConversion) sorts it into a domain problem by its type and reason.
    /// </summary>
    public class ValidationProblemChangeOrder : ValidationProblem
    {
        public enum ChangeOrderValidationType
        {
            MissingDateRequested_DateRequested,
            RejectDateBeforeReqDate_DateRequested,
            AcceptDateBeforeReqDate_DateRequested,
            InvalidIdOnLineGrid_SelectedId,
            DuplicateItem_ItemId,
            DuplicateChangeOrderDetailEntry_ItemID,
            InvalidJob,
            InvalidItemType_ItemId,
            DuplicateRow_ItemId,
            MissingJob,
            InvalidCustomerOnJob_Customer,
            InvalidProspectOnJob_Prospect,
            InvalidCustomerOnJob_Customer1,
            InvalidStatusCode,
            InvalidSalesRep,
            InvalidId_Account,
            InvalidContract,
            InvalidEstimator,
            InvalidWorkDate,
            InvalidWorkDate_StartDate,
            InvalidId_Project,
            InvalidWorkDate_DueDate,
            InvalidWorkDate_EstimatedDate,
            ChangeOrderMustHaveEffectiveDate,
            ProspectHasNoAddress,
            InvalidWorkDate_DecisionDate,
            InvalidId_BillToContact,
            InvalidId_ShipToAddress,
            InvalidIdOnGrid_Id,
            InvalidContact,
        }

        public ValidationProblemChangeOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
            : base(result, target, propertyName, msg)
        {
        }

        public ValidationProblemChangeOrder(ValidationResult result, ValidatingComponent target, string propertyName, string msg, ChangeOrderValidationType type)
            : base(result, target, propertyName, msg)
        {
            ProblemType = type;
        }

        /// <summary>The reason of the problem.</summary>
        public ChangeOrderValidationType ProblemType { get; private set; }
    }
}
