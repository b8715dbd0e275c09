/*
 * Delegate type for a method that takes one object argument and returns a bool.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  delegate    bool    BoolTransactionMethodWithParam(object param);
}
