/*
 * Contract for a sync driver. It holds endpoint, timeout, proxy and payload encoding settings, and
 * offers credential and company checks. A Sync call takes account, company and product IDs.
 * Results come back through ResultInfo, a severity value and XML. The status and step events come
 * from _ISyncDriverEvents.
 */
using System.Text;
using Sage.Sync.Meldevik.Configuration;
using Sage.Sync.Meldevik.DataTypes;
using Sage.Sync.Meldevik.Xml;


namespace Sage.Sync.Meldevik.Interfaces
{
    public interface ISyncDriver : _ISyncDriverEvents
    {
        string URL { get; set; }
        int TimeOut { get; set; }
        bool UseProxy { get; set; }
        ResultSeverity Severity { get; }
        ResultInfo ResultInfo { get; }
        MeldevikSyncConfiguration Configuration { get; set; }
        Encoding PayloadEncoding { get; set; }
        void SetProxy(string strProxy, short Port, string strUser, string strPassword);
        bool AuthenticatePassport(string strEmail, string strPassword);
        bool GetCompanyInfo(string strEmail, string strPassword, string strExternalCoId, string strDesktopProductId);
        string GetXML();
        bool Sync(string strEmail, string strPassword, string strCoId, string strDesktopProductId, string strExternalCoId, string strUserDefined);
        string GetResultInfoXML();
        bool GetResult();
        void Cancel();
        int GetSeverity();
    }
}
