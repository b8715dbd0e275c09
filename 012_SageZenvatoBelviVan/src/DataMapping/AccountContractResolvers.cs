using System.Collections.Generic;
using Sage.Zenvato.Common.JsonSerialization;

namespace Sage.Zenvato.BelviVan.DataMapping
{
    /// <summary>Upload mapping of a ledger account of type BANK.</summary>
    public class BankAccountContractResolver : BelviVanContractResolver
    {
        private static BankAccountContractResolver s_instance;
        private Dictionary<string, JsonField> m_contractMapping;

        public static BankAccountContractResolver Instance
        {
            get { return s_instance ?? (s_instance = new BankAccountContractResolver()); }
        }

        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                return m_contractMapping ?? (m_contractMapping = new Dictionary<string, JsonField>
                {
                    { "LedgerAccountTypeId", "ledger_account_type_id" },
                    { "AccountNumber", "nominal_code" },
                    { "AccountDescription", "name" },
                    { "DisplayName", "display_name" },
                    { "IncludedInChart", "included_in_chart" }
                });
            }
        }

        protected BankAccountContractResolver() : base(false)
        {
        }
    }

    /// <summary>Upload mapping of a ledger account of type DIRECT_EXPENSES: the bank account's fields.</summary>
    public class DirectExpensesAccountContractResolver : BankAccountContractResolver
    {
        private static DirectExpensesAccountContractResolver s_instance;

        public static new DirectExpensesAccountContractResolver Instance
        {
            get { return s_instance ?? (s_instance = new DirectExpensesAccountContractResolver()); }
        }
    }

    /// <summary>Upload mapping of a ledger account of type SALES or OTHER_INCOME: the bank account's fields.</summary>
    public class SalesAccountContractResolver : BankAccountContractResolver
    {
        private static SalesAccountContractResolver s_instance;

        public static new SalesAccountContractResolver Instance
        {
            get { return s_instance ?? (s_instance = new SalesAccountContractResolver()); }
        }
    }
}
