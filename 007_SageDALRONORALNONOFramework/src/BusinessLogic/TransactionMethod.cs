/*
 * Delegate type for a parameterless method that returns nothing.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public delegate void    TransactionMethod();
}
