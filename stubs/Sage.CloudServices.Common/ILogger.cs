// Stands in for Sage.CloudServices.Common.ILogger of the cloud services library: the log sink that the
// cloud clients write to (the program hands in its own logger).
namespace Sage.CloudServices.Common
{
    public interface ILogger
    {
        void Debug(string msg);

        void Error(string msg);

        void Info(string msg);

        void Warning(string msg);
    }
}
