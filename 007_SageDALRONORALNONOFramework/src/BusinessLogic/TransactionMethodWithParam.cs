/*
 * Delegate type for a method taking one object argument and returning nothing.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public delegate void    TransactionMethodWithParam(object param);
}
