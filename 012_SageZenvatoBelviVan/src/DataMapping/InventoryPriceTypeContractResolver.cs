/*
 * Maps the local inventory price type's name and active flag to the service's name and active JSON
 * fields. It uses a single lazily created resolver whose constructor always passes true for
 * download.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives
    using Sage.Zenvato.Common.JsonSerialization;
    using System.Collections.Generic;
    #endregion

    public class InventoryPriceTypeContractResolver : BelviVanContractResolver
    {
        #region Attributes
        private Dictionary<string, JsonField> m_contractMapping;
        private static InventoryPriceTypeContractResolver s_instance;

        #endregion

        #region Public Properties

        /// <summary>
        /// Created on first access and reused. There is no upload counterpart, since the
        /// constructor hard-codes true.
        /// </summary>
        public static InventoryPriceTypeContractResolver Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new InventoryPriceTypeContractResolver();
                }

                return s_instance;
            }
        }

        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                // The dictionary is built on first read. Later reads return the same object, so
                // any entry a caller adds to it stays for the rest of the process.
                if (m_contractMapping == null)
                {
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local Fields over JSON values
                                                { "PriceTypeName", "name" },
                                                { "IsActive", "active" }
                                            };
                }

                return m_contractMapping;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Protected, so outside the class hierarchy the static Instance is the only way to get a
        /// resolver.
        /// </summary>
        protected InventoryPriceTypeContractResolver()
            : base(true)
        {
            // Empty
        }
        #endregion

    }
}
