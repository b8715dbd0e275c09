/*
 * Turns a service resource path read from JSON into the matching local key: a product or service
 * record number, a synced customer's ID, a sales tax code ID or a GL account number. ReadJson
 * splits the incoming value on '/' and switches on the resource type. It then calls the sync
 * lookups or the tax and account helpers, all of which use the static OAuthForMapping credentials.
 * A bank account is resolved by downloading it, taking its ledger account GUID and passing that to
 * HandleAccount, with an optional static cache from bank GUID to account number. The converter
 * only reads; WriteJson throws.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.BelviVan.BusinessLogic;
    using Sage.Zenvato.BelviVan.DataTypes;
    using Sage.Zenvato.BelviVan.Sync;

    #endregion

    public class IDConverter : JsonConverter
    {
        #region Attributes
        /// <summary>
        /// Shared instance. Every field and property the converter uses is static, so all instances
        /// see the same credentials and cache.
        /// </summary>
        public static readonly IDConverter Instance = new IDConverter();

        /// <summary>
        /// For a value "a/tax_rates/G", Split gives ["a", "tax_rates", "G"]. Index 1 selects the
        /// case and index 2 is parsed as the GUID; a leading '/' makes index 0 empty.
        /// </summary>
        const int TYPE_INDEX = 1;
        const int GUID_INDEX = 2;

        /// <summary>
        /// Backs EnableCaching. It starts false, so BankToGLCache stays null until caching is
        /// switched on.
        /// </summary>
        protected static bool s_cacheEnabled = false;
        #endregion

        #region Methods

        /// <summary>
        /// Accepts any target type; the object returned depends on the matched case, or is null.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
        /// <summary>
        /// False tells Json.NET not to use this converter when serializing, so the serializer never
        /// routes writes to WriteJson.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object value, JsonSerializer serializer)
        {
            object key = null;
            // Works on the existing value passed in, not on reader.Value. With no OAuthForMapping,
            // or a null or empty value, nothing is looked up and null is returned.
            if (OAuthForMapping != null && value != null && !String.IsNullOrEmpty(value.ToString()))
            {
                // A value without any '/' throws IndexOutOfRangeException at the switch. A known
                // type with no third part throws it at the parse, and a third part that isn't a
                // GUID makes Guid.Parse throw FormatException.
                string[] tokens = value.ToString().Split(new char[] { '/' });
                object id = null;
                // Type names not listed match no case and leave key null.
                switch (tokens[TYPE_INDEX])
                {
                    case "products":
                        id = Guid.Parse(tokens[GUID_INDEX]);
                        key = SyncProduct.Find(OAuthForMapping, (Guid)id).RecordNumber;
                        break;
                    case "services":
                        id = Guid.Parse(tokens[GUID_INDEX]);
                        key = SyncService.Find(OAuthForMapping, (Guid)id).RecordNumber;
                        break;
                    case "contacts":
                        id = Guid.Parse(tokens[GUID_INDEX]);
                        // Contacts resolve to the local customer's ID rather than a record number.
                        key = SyncCustomer.Find(OAuthForMapping, (Guid)id).ID;
                        break;
                    case "tax_rates":
                        id = Guid.Parse(tokens[GUID_INDEX]);
                        key = GetTaxCodeIdFromTaxRateId((Guid)id);
                        break;
                    case "ledger_accounts":
                        id = Guid.Parse(tokens[GUID_INDEX]);
                        key = HandleAccount((Guid)id);
                        break;
                    case "bank_accounts":
                        id = Guid.Parse(tokens[GUID_INDEX]);
                        key = HandleBankAccount((Guid)id);
                        break;
                }
            }
            return key;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps a service tax rate GUID to a local sales tax code ID. An unmapped but exempt rate
        /// yields an empty string; any other unmapped rate throws BelviVanSalesTaxException.
        /// </summary>
        public static string GetTaxCodeIdFromTaxRateId(Guid belviVanTaxRateId)
        {
            string taxId = string.Empty;

            try
            {
                // Looks up the local sales tax GUID mapped to the service rate and loads the local
                // tax code by it. Any failure on that path, including a missing map row, falls
                // into the catch below.
                taxId = new MiniSalesTaxCode(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(BelviVanTaxIDMap.GetSalesTaxId(belviVanTaxRateId))).ID;
            }
            catch (Exception e)
            {
                BelviVanTaxRate taxRate = null;
                try
                {
                    SyncSalesTax ss = new SyncSalesTax(OAuthForMapping);
                    // The raw rate is downloaded only to learn whether it is exempt and, if not,
                    // its name for the exception.
                    taxRate = JsonConvert.DeserializeObject<BelviVanTaxRate>(ss.DownloadRawByKey(belviVanTaxRateId));
                }
                catch (Exception)
                {
                    // The original mapping exception e is kept as the inner exception, not the
                    // download failure.
                    throw new BelviVanSalesTaxException(Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.UnexpectedError"), false, e);
                }

                // If it's an exempt tax, no need for any mapping
                if (taxRate.IsExempt)
                {
                    taxId = string.Empty;
                }
                else
                {
                    throw new BelviVanSalesTaxException(taxRate.Name, false, taxRate, e);
                }
            }

            return taxId;
        }

        /// <summary>
        /// Resolves a ledger account GUID to its local record number. Any failure in the map or the
        /// account load throws BelviVanAccountException, which carries the service's account
        /// details when they can be fetched.
        /// </summary>
        private object HandleAccount(Guid s1AcctGuid)
        {
            object accountId = null;

            BelviVanAcntIDMap acctIdMap = new BelviVanAcntIDMap();

            try
            {
                // Two hops: the service GUID loads the map row, whose AccountID is the local
                // account's GUID, and that account supplies GLAccountNumber.
                acctIdMap.Load(s1AcctGuid);
                Account acct = new Account();
                acct.Load(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(acctIdMap.AccountID));
                accountId = acct.GLAccountNumber;
            }
            catch (Exception)
            {
                BelviVanAccount s1Acct = null;
                try
                {
                    SyncAccount sa = new SyncAccount(OAuthForMapping);
                    s1Acct = JsonConvert.DeserializeObject<BelviVanAccount>(sa.DownloadRawByKey(s1AcctGuid));
                }
                catch (Exception)
                {
                    // A placeholder with AccountNumber -1 and the generic error text lets the
                    // exception below be built even when the service can't be reached.
                    s1Acct = new BelviVanAccount { AccountDescription = Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.UnexpectedError"), AccountNumber = -1 };
                }

                // Every failure ends here, so the method either returns the account number or
                // throws.
                throw new BelviVanAccountException(s1Acct);
            }

            return accountId;
        }

        private object HandleBankAccount(Guid s1BankAcct)
        {
            object accountId = null;

            int recNum;
            // With caching on, a bank account that has already been resolved skips both the
            // download and the account lookup.
            if (EnableCaching && BankToGLCache.TryGetValue(s1BankAcct, out recNum))
            {
                accountId = recNum;
            }
            else
            {
                Guid acctGuid = Guid.Empty;

                BelviVanAcntIDMap acctIdMap = new BelviVanAcntIDMap();

                try
                {
                    // Get the ledger account out from the bank account
                    string bankAcctJson = SyncBase.QuickDownloadRawByKey(OAuthForMapping, "bank_accounts", s1BankAcct, false);
                    // Reads ledger_account.id from the bank account JSON. If the download, the
                    // parse or the token fails, acctGuid stays Guid.Empty.
                    acctGuid = Guid.Parse(JObject.Parse(bankAcctJson).SelectToken(string.Format("{0}.{1}", "ledger_account", "id")).ToString());
                }
                catch
                { }
                finally
                {
                    // This step runs even when the lookup failed, so a failed lookup surfaces as a
                    // BelviVanAccountException from HandleAccount instead of being swallowed.
                    accountId = HandleAccount(acctGuid);
                    // The entry is added only after HandleAccount returns, so a failed lookup is
                    // never cached and is tried again on the next read.
                    if (EnableCaching)
                    {
                        BankToGLCache.Add(s1BankAcct, (int)accountId);
                    }
                }
            }

            return accountId;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Static credentials used by every lookup. ReadJson returns null for all values until this
        /// is set.
        /// </summary>
        public static BelviVanOAuth OAuthForMapping { get; set; }

        /// <summary>
        /// Turning caching on creates an empty cache and turning it off drops it. Setting the
        /// current value again changes nothing, so existing entries survive, while switching off
        /// and then on clears them.
        /// </summary>
        public static bool EnableCaching
        {
            get
            {
                return s_cacheEnabled;
            }
            set
            {
                if (value != s_cacheEnabled)
                {
                    s_cacheEnabled = value;
                    if (s_cacheEnabled)
                    {
                        BankToGLCache = new Dictionary<Guid, int>();
                    }
                    else
                    {
                        BankToGLCache = null;
                    }
                }
            }
        }

        /// <summary>
        /// Keyed by the service bank account GUID and holding the resolved account number. It is
        /// shared by all callers because it is static.
        /// </summary>
        protected static Dictionary<Guid, int> BankToGLCache { get; set; }
        #endregion
    }

}
