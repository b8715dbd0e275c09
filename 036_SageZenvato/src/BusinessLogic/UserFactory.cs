using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>Creates users for an open company context.</summary>
    public class UserFactory : FactoryBase, IInitializingFactory<User>
    {
        internal UserFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        public User Create()
        {
            AssertOpenContext();
            User user = new User();
            user.LoadDefaults();
            return user;
        }

        public User Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is UserDHO)
            {
                return new User((UserDHO)initializingData);
            }
            if (initializingData is KeyInfoBase)
            {
                return new User((KeyInfoBase)initializingData);
            }
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }
}
