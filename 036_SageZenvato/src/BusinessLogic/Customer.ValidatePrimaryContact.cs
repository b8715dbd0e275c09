// Customer.ValidatePrimaryContact: 077's pay-now request needs the customer's primary contact (name and e-mail
// of the payer); a customer without one is refused with this problem.
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class Customer
    {
        /// <summary>Adds an error to problemList when the customer has no primary contact.</summary>
        public void ValidatePrimaryContact(ValidationProblemList problemList)
        {
            if (Contacts.GetPrimaryContact() == null)
            {
                problemList.Add(new ValidationProblem(ValidationResult.Error, this, "PrimaryContactName",
                    string.Format("Customer {0} has no primary contact.", ID)));
            }
        }
    }
}
