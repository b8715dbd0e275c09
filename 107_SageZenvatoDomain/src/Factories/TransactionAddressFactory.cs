using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for creating entity objects for TransactionAddress
    /// </summary>
    public class TransactionAddressFactory : DomainFactoryBase
    {
        #region Constructors and Initialization

        /// <summary>
        /// Built only inside the assembly, by the owning company context.
        /// </summary>
        internal TransactionAddressFactory(CompanyContext owningContext) : base(owningContext)
        {
        }
        #endregion

        #region Create

        /// <summary>
        /// Creates a new Address object based on the specified object.
        /// </summary>
        public virtual TransactionAddress Create(object initializingData)
        {
            AssertOpenCompany();
            // Input that is not a NameAndAddress, null included, reaches the constructor as null
            // rather than raising a cast error here.
            return new TransactionAddress(this.MyCompany, initializingData as Sage.Zenvato.BusinessLogic.NameAndAddress);
        }
        #endregion
    }
}
