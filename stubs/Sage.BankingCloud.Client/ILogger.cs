// Stands in for Sage.BankingCloud.Client.Interfaces.ILogger of the banking cloud client library: the log
// sink that the client writes to (the program hands in its own logger).
namespace Sage.BankingCloud.Client.Interfaces
{
    public interface ILogger
    {
        void Debug(string msg);

        void Error(string msg);

        void Info(string msg);

        void Warning(string msg);
    }
}
