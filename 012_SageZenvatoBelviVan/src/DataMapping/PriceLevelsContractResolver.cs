/*
 * Maps a price JSON object onto the local UnitPrice member through a single lazily created
 * resolver built for download.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;

    #endregion

    public class PriceLevelsContractResolver : BelviVanContractResolver
    {
        #region Attributes

        private static PriceLevelsContractResolver s_instance;

        private Dictionary<string, JsonField> m_contractMapping;

        #endregion

        #region Public Properties
        /// <summary>
        /// Created on first access and reused along with its dictionary.
        /// </summary>
        public static PriceLevelsContractResolver Instance {
            get 
            {
                if (s_instance == null)
                {
                    s_instance = new PriceLevelsContractResolver();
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
                    // This is the only entry. UnitPrice uses the two-name JsonField form, pairing
                    // "price" with "rate", unlike the single-name entries in the other resolvers.
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local fields over JSON values
                                                { "UnitPrice", new JsonField("price", "rate")},
                                            };
                }

                return m_contractMapping;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Protected; the direction is fixed to download by passing true.
        /// </summary>
        protected PriceLevelsContractResolver()
            : base(true)
        {
            // Empty
        }
        #endregion

    }
}
