/*
 * Event handler delegate that receives the sender and SavedEventArgs.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  delegate    void    SavedEventHandler(object sender, SavedEventArgs e);
}
