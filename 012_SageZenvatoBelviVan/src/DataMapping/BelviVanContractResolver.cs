/*
 * Supplies the field mappings and converters shared by the BelviVan JSON contract resolvers.
 * LookupContractMapping picks a mapping by comparing the type's full name with fixed strings. It
 * hands address, contact, price level, invoice detail, tax breakdown and receipt detail types to
 * their own resolvers' mappings and leaves every other type to the base class. LookupConverter
 * does the same for converter types, returning a shared instance for each known converter.
 * ForDownload, fixed through the constructor, picks the download or upload variant of the contact
 * mapping.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sage.Zenvato.Common.JsonSerialization;


namespace Sage.Zenvato.BelviVan.DataMapping
{
    public abstract class BelviVanContractResolver : BaseContractResolver
    {


        #region Public Properties

        /// <summary>
        /// The private setter fixes the direction at construction; ServiceContractResolver builds
        /// different mappings from it.
        /// </summary>
        public bool ForDownload
        {
            get;
            private set;
        }

        #endregion Public Properties

        protected BelviVanContractResolver(bool forDownload = true)
        {
            ForDownload = forDownload;
        }

        /// <summary>
        /// Types are matched by their full name as a string, so a type renamed or moved to another
        /// namespace no longer matches and falls through to the base lookup.
        /// </summary>
        protected override Dictionary<String, JsonField> LookupContractMapping(Type objectType)
        {
            Dictionary<String, JsonField> mapping = null;

            if (objectType.FullName == "Sage.Zenvato.Domain.Entities.Address" || objectType.FullName == "Sage.Zenvato.Domain.Entities.CustomerAddress")
            {
                mapping = AddressContractResolver.Instance.ContractMapping;
            }
            else if (objectType.FullName == "Sage.Zenvato.Domain.Entities.Contact" || objectType.FullName == "Sage.Zenvato.Domain.Entities.CustomerContact")
            {
                // Contacts are the only case here that depends on ForDownload; each of the other
                // resolvers exposes a single Instance.
                mapping = ContactContractResolver.GetInstance(ForDownload).ContractMapping;
            }
            else if (objectType.FullName == "Sage.Zenvato.DataAccess.InventoryPriceLevelData")
            {
                mapping = PriceLevelsContractResolver.Instance.ContractMapping;
            }
            else if (objectType.FullName == "Sage.Zenvato.BelviVan.BusinessLogic.BelviVanSalesInvoiceDetail" || 
                     objectType.FullName == "Sage.Zenvato.BusinessLogic.SalesInvoiceDetail" ||
                     objectType.FullName == "Sage.Zenvato.BusinessLogic.InvoiceDetail" ||
                     objectType.FullName == "Sage.Zenvato.BusinessLogic.AccountingInvoiceDetail" ||
                     objectType.FullName == "Sage.Zenvato.BusinessLogic.TransactionDetail")
            {
                // Five invoice and transaction detail types share one mapping, so a change to it
                // affects all five.
                mapping = InvoiceDetailContractResolver.Instance.ContractMapping;
            }
            else if (objectType.FullName == "Sage.Zenvato.BelviVan.DataTypes.BelviVanTaxRateBreakdownItem")
            {
                mapping = TaxBreakdownContractResolver.Instance.ContractMapping;
            }
            else if (objectType.FullName == "Sage.Zenvato.BelviVan.DataTypes.BelviVanReceiptDetail")
            {
                mapping = ReceiptDetailContractResolver.Instance.ContractMapping;
            }
            else
            {
                mapping = base.LookupContractMapping(objectType);
            }

            return mapping;
        }

        /// <summary>
        /// Compares Type objects rather than name strings. Each known converter type gets its
        /// shared Instance, and any other type goes to the base.
        /// </summary>
        protected override JsonConverter LookupConverter(Type converterType)
        {
            JsonConverter converter = null;

            if (converterType == typeof(TrxReferenceNumConverter))
            {
                converter = TrxReferenceNumConverter.Instance;
            }
            else if (converterType == typeof(IDConverter))
            {
                converter = IDConverter.Instance;
            }
            else if (converterType == typeof(GuidConverter))
            {
                converter = GuidConverter.Instance;
            }
            else if (converterType == typeof(AccountRecordNumberConverter))
            {
                converter = AccountRecordNumberConverter.Instance;
            }
            else if (converterType == typeof(TaxCodeIDConverter))
            {
                converter = TaxCodeIDConverter.Instance;
            }
            else
            {
                converter = base.LookupConverter(converterType);
            }

            return converter;
        }

    }

}
