namespace Sage.Zenvato.BelviVan.DataMapping
{
    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;

    /// <summary>Mapping of a contact's address (the domain Address / CustomerAddress).</summary>
    public class AddressContractResolver : BelviVanContractResolver
    {
        private static AddressContractResolver s_instance;
        private Dictionary<string, JsonField> m_contractMapping;

        public static AddressContractResolver Instance
        {
            get { return s_instance ?? (s_instance = new AddressContractResolver()); }
        }

        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                return m_contractMapping ?? (m_contractMapping = new Dictionary<string, JsonField>
                {
                    { "Address1", "address_line_1" },
                    { "Address2", "address_line_2" },
                    { "City", "city" },
                    { "State", "region" },
                    { "Zip", "postal_code" }
                });
            }
        }

        protected AddressContractResolver()
        {
        }
    }
}
