/*
 * Declares the handler delegate for batch property changes and the four positions a change can
 * take within a batch.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  delegate    void    BatchPropertyChangeEventHandler(object sender, BatchPropertyChangeEventArgs args);
    public  enum    BatchSequence   { None, First, Middle, Last }
}
