/*
 * Holds account details as string entries keyed with an "account_" prefix, and OPEvent.CreateUrl
 * appends the query-string form of those entries to page URLs after the user's. The API key is
 * kept in a property outside the dictionary, so it never appears in that string.
 */
using System.Runtime.InteropServices;

namespace Sage.Core.Pendo
{

    [Guid("62BADD5A-25FB-4EFB-88BE-B30A0AFBEC49")]
    [ComDefaultInterface(typeof(IOPAccount))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OPAccount : OPDictionary<string, string>, IOPAccount
    {
        public OPAccount(string apiKey, string accountId, string product, string app, int version, string country, string plan, int expires)
        {
            ApiKey = apiKey;
            Add("Id", accountId);
            Add("Product", product);
            Add("App", app);
            // Numbers are stored as text and parsed back by the Version and Expires getters. For
            // version 7 the entry "account_version" holds "7", and a value that fails to parse
            // reads back as 0.
            Add("Version", version + "");
            Add("Country", country);
            Add("Plan", plan);
            Add("Expires", expires + "");
        }

        public string ApiKey { get; private set; }

        public string Id { get { return TryGetValue("Id"); } }

        public string Product { get { return TryGetValue("Product"); } }

        public string App { get { return TryGetValue("App"); } }

        public int Version { get { return TryParseInt("Version"); } }

        public string Country { get { return TryGetValue("Country"); } }

        public string Plan { get { return TryGetValue("Plan"); } }

        public int Expires { get { return TryParseInt("Expires"); } }

        internal static OPAccount Create(string apiKey, string accountId, string product, string app, int version, string country, string plan, int expires)
        {
            return new OPAccount(apiKey, accountId, product, app, version, country, plan, expires);
        }

        internal override string CreateKey(string name) { return "account_" + base.CreateKey(name); }
    }
}
