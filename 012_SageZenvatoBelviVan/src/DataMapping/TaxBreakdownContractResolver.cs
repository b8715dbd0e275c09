/*
 * Maps one entry of a service tax breakdown to a local object holding a percentage and a name,
 * through a single lazily created download resolver.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;

    #endregion

    public class TaxBreakdownContractResolver : BelviVanContractResolver
    {
        #region Attributes

        private static TaxBreakdownContractResolver s_instance;

        private Dictionary<string, JsonField> m_contractMapping;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and reused for every breakdown entry.
        /// </summary>
        public static TaxBreakdownContractResolver Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new TaxBreakdownContractResolver();
                }

                return s_instance;
            }
        }

        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                if (m_contractMapping == null)
                {
                    // Name is read from the nested tax_rate.displayed_as text with no converter,
                    // so it holds the service's display text, not a local tax code.
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local fields over JSON values
                                                { "Percentage", "percentage" },
                                                { "Name", new NestedJsonField("tax_rate.displayed_as") }
                                            };
                }

                return m_contractMapping;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Protected; the direction is fixed to download.
        /// </summary>
        protected TaxBreakdownContractResolver()
            : base(true)
        {
            // Empty
        }

        #endregion
    }

}
