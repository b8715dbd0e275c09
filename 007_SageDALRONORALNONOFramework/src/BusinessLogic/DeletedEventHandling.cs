/*
 * Event handler delegate that receives the sender and DeletedEventArgs.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  delegate    void    DeletedEventHandler(object sender, DeletedEventArgs e);
}
