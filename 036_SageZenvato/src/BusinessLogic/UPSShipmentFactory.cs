/*
 * Creates UPSShipment entities for an open company context, either filled with defaults or built
 * from a data holder or a key.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public class UPSShipmentFactory: FactoryBase, IInitializingFactory<UPSShipment>
    {
        internal UPSShipmentFactory(CompanyContext owningContext): base(owningContext) {}

        public UPSShipment Create()
        {
            // The owning context must be open before any entity is built.
            AssertOpenContext();
            UPSShipment returnValue = new UPSShipment();
            returnValue.LoadDefaults();
            return returnValue;
        }

        public UPSShipment Create(object initializingData)
        {
            AssertOpenContext();

            UPSShipment returnValue = null;

            // Only a UPSShipmentDHO or a KeyInfoBase is accepted, and any other type throws
            // ArgumentException, as does null because both type checks fail for it.
            if(initializingData is UPSShipmentDHO)
            {
                returnValue = new UPSShipment((UPSShipmentDHO)initializingData);
            }
            else if(initializingData is KeyInfoBase)
            {
                returnValue = new UPSShipment((KeyInfoBase)initializingData);
            }
            else
            {
                throw new System.ArgumentException("Invalid value supplied for argument", "initializingData");
            }

            return returnValue;
        }
    }
}
