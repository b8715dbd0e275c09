// Stands in for Sage.BankingCloud.Client.Interfaces.IKeyStorage of the banking cloud client library: where
// the client keeps the company's access signing key (the business layer's cloud system preferences).
namespace Sage.BankingCloud.Client.Interfaces
{
    public interface IKeyStorage
    {
        string ReadKey();

        void WriteKey(string key);
    }
}
