/*
 * Delegate type for a handler that takes one object parameter and returns nothing.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  delegate    void    BusinessCommandEventHandler(object param);
}
