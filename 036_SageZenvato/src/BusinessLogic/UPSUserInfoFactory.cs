/*
 * Creates UPSUserInfo entities for an open company context, either filled with defaults or built
 * from a key.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public class UPSUserInfoFactory: FactoryBase, IInitializingFactory<UPSUserInfo>
    {
        internal UPSUserInfoFactory(CompanyContext owningContext): base(owningContext) {}

        public UPSUserInfo Create()
        {
            AssertOpenContext();
            UPSUserInfo returnValue = new UPSUserInfo();
            returnValue.LoadDefaults();
            return returnValue;
        }

        public UPSUserInfo Create(object initializingData)
        {
            AssertOpenContext();

            UPSUserInfo returnValue = null;

            // Unlike the shipment factory, this accepts no data-holder form: only a KeyInfoBase
            // works, and null or any other type throws ArgumentException.
            if(initializingData is KeyInfoBase)
            {
                returnValue = new UPSUserInfo((KeyInfoBase)initializingData);
            }
            else
            {
                throw new System.ArgumentException("Invalid value supplied for argument", "initializingData");
            }

            return returnValue;
        }
    }
}
