using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Tests;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.Tests
{
    /// <summary>A business entity over the Customer table, written as the framework's entities are.</summary>
    public sealed class Customer : Entity
    {
        static readonly CustomerDLO s_dlo = new CustomerDLO();

        protected override EntityDLO DLO { get { return s_dlo; } }
        protected override EntityDHO CreateDHO() { return new CustomerDHO(); }
        CustomerDHO Row { get { return (CustomerDHO)DHO; } }
        bool m_requiresATransaction = true;

        /// <summary>The framework's default (true) unless a caller turns it off for this entity.</summary>
        public override bool RequiresATransaction
        {
            get { return m_requiresATransaction; }
            set { m_requiresATransaction = value; }
        }

        public int Id
        {
            get { return Row.Id; }
            set { Row.Id = value; }
        }

        [ValidateStringLength(MinLength = 1, MaxLength = 20)]
        public string Name
        {
            get { return Row.Name; }
            set
            {
                if (Name != value)
                {
                    PrePropertySet("Name", Name, value);
                    try { Row.Name = value; }
                    finally { PostPropertySet("Name", value); }
                }
            }
        }

        [ValidateDecimalRange(0, 10000)]
        public decimal Balance
        {
            get { return Row.Balance; }
            set
            {
                if (Balance != value)
                {
                    PrePropertySet("Balance", Balance, value);
                    try { Row.Balance = value; }
                    finally { PostPropertySet("Balance", value); }
                }
            }
        }
    }
}
