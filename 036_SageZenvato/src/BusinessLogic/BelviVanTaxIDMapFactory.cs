using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;



namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// This class is for BelviVanTaxIDMap. It extends FactoryBase as well as implements the
    /// IInitializingFactory interface as a way of specifying how BelviVanTaxIDMaps are to
    /// be created. 
    /// </summary>
    public class BelviVanTaxIDMapFactory : FactoryBase, IInitializingFactory<BelviVanTaxIDMap>
    {
        /// <summary>
        /// The constructor is not public -- the Factory is defined as <c>internal</c> so that
        /// BelviVanTaxIDMapFactory may only be instantiated through PBUSBusinessDHO.SharedFactory.
        /// </summary>
        internal BelviVanTaxIDMapFactory(CompanyContext owningContext)
            :
            base(owningContext)
        {
        }

        /// <summary>
        /// This overload of <see cref="IFactory{T}.Create"/> creates a BelviVanTaxIDMap.  
        /// </summary>
        public BelviVanTaxIDMap Create()
        {
            // Fails if the company context is not open, before any object is built.
            AssertOpenContext();
            BelviVanTaxIDMap retVal = new BelviVanTaxIDMap();
            // A new map starts with its default values, not as a blank object.
            retVal.LoadDefaults();
            return retVal;
        }
        /// <summary>
        /// This overload of <see cref="IInitializingFactory{T}.Create"/> creates a BelviVanTaxIDMap,
        /// fully initializing it according to the contents of <paramref name="initializingData"/>.
        /// </summary>
        public BelviVanTaxIDMap Create(object initializingData)
        {
            // Checked before the data type, so a closed context fails even with valid data.
            AssertOpenContext();
            BelviVanTaxIDMap retVal = null;

            // A data-access record is tested first; anything that is neither that nor a
            // KeyInfoBase, null included, throws ArgumentException.
            if (initializingData is Zenvato.DataAccess.BelviVanTaxIDMapDHO)
            {
                retVal = new BelviVanTaxIDMap((Zenvato.DataAccess.BelviVanTaxIDMapDHO)initializingData);
            }
            else if (initializingData is KeyInfoBase)
            {
                retVal = new BelviVanTaxIDMap((KeyInfoBase)initializingData);
            }
            else
            {
                throw new System.ArgumentException("Invalid value supplied for argument", "initializingData");
            }

            return retVal;
        }
    }
}
