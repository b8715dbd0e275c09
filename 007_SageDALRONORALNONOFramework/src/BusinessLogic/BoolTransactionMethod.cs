/*
 * Delegate type for a parameterless method that returns a bool.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  delegate    bool    BoolTransactionMethod();
}
