using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;



namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// This class is for BelviVanAcntIDMap. It extends FactoryBase as well as implements the
    /// IInitializingFactory interface as a way of specifying how BelviVanAcntIDMaps are to
    /// be created. 
    /// </summary>
    public class BelviVanAcntIDMapFactory : FactoryBase, IInitializingFactory<BelviVanAcntIDMap>
    {
        /// <summary>
        /// The constructor is not public -- the Factory is defined as <c>internal</c> so that
        /// BelviVanAcntIDMapFactory may only be instantiated through PBUSBusinessDHO.SharedFactory.
        /// </summary>
        internal BelviVanAcntIDMapFactory(CompanyContext owningContext)
            :
            base(owningContext)
        {
        }

        /// <summary>
        /// This overload of <see cref="IFactory{T}.Create"/> creates a BelviVanAcntIDMap.  
        /// </summary>
        public BelviVanAcntIDMap Create()
        {
            // Fails if the company context is not open, before any object is built.
            AssertOpenContext();
            BelviVanAcntIDMap retVal = new BelviVanAcntIDMap();
            // A new map starts with its default values, not as a blank object.
            retVal.LoadDefaults();
            return retVal;
        }
        /// <summary>
        /// This overload of <see cref="IInitializingFactory{T}.Create"/> creates a BelviVanAcntIDMap,
        /// fully initializing it according to the contents of <paramref name="initializingData"/>.
        /// </summary>
        public BelviVanAcntIDMap Create(object initializingData)
        {
            // Checked before the data type, so a closed context fails even with valid data.
            AssertOpenContext();
            BelviVanAcntIDMap retVal = null;

            // A data-access record is tested first; anything that is neither that nor a
            // KeyInfoBase, null included, throws ArgumentException.
            if (initializingData is Zenvato.DataAccess.BelviVanAcntIDMapDHO)
            {
                retVal = new BelviVanAcntIDMap((Zenvato.DataAccess.BelviVanAcntIDMapDHO)initializingData);
            }
            else if (initializingData is KeyInfoBase)
            {
                retVal = new BelviVanAcntIDMap((KeyInfoBase)initializingData);
            }
            else
            {
                throw new System.ArgumentException("Invalid value supplied for argument", "initializingData");
            }

            return retVal;
        }
    }
}
