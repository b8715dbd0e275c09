/*
 * Contract for an object that reports whether it is modified and can save itself.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public interface    IPostProcessorCommitable
    {
        bool    IsModified  { get; }

        void    Save();
    }
}
