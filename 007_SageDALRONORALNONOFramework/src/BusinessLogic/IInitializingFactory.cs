/*
 * Factory contract that builds an entity from initializing data supplied by the caller.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  interface  IInitializingFactory<ENTITY_TYPE>
    {
        ENTITY_TYPE Create(object initializingData);

    }
}
