/*
 * Event handler delegate that receives the sender and LoadedEventArgs.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  delegate    void    LoadedEventHandler(object sender, LoadedEventArgs e);
}
