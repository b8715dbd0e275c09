/*
 * Builds a create, update or delete request for a vault record and reads the reply through
 * TORDALORVaultResponseDocument. BuildDocument starts a fresh Request_v1 document, adds the
 * comment and application block, then calls AddVaultOperation. AddVaultOperation creates the
 * VaultOperation element that AddMerchant and AddVaultStorage both use as parent, so it must be
 * set before they run. The service sent depends on the transaction code and on whether a prior
 * account data reference is present.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using clSedApi;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    internal class TORDALORVaultRequestDocument : TORDALORRequestDocument
    {
        public TORDALORVaultRequestDocument(Dictionary<String, Object> acquirerValues, Dictionary<String, Object> systemValues, Dictionary<String, Object> appDataValues)
            : base(acquirerValues, systemValues, appDataValues)
        {
        }

        protected override void AddComment()
        {
            AppendNewComment(RootElement, "Create/update vault record");
        }

        /// <summary>
        /// Builds from scratch rather than calling base.BuildDocument, so no payment or customer
        /// parts are added. Each call replaces Document.
        /// </summary>
        protected override XmlDocument BuildDocument()
        {
            Document = new XmlDocument();
            Document.LoadXml("<?xml version=\"1.0\" encoding=\"utf-16\"?>" +
                             "<Request_v1 xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"/>");
            AddComment();

            AddApplication();
            AddVaultOperation();
            return Document;
        }

        protected virtual void AddVaultOperation()
        {
            OperationElement = AppendNewElement(RootElement, "VaultOperation", null);
            AddMerchant();
            AddVaultStorage();
        }


        /// <summary>
        /// Overrides the base merchant block to place it under VaultOperation. When SafeXmlContent
        /// is set, the key is passed through MaskRight with 4 instead of being written as it
        /// stands.
        /// </summary>
        protected override void AddMerchant()
        {
            MerchantElement = AppendNewElement(OperationElement, "Merchant", null);
            AppendNewElement(MerchantElement, "MerchantID", SafeGetValue(AcquirerValues, "MerchantId"));
            if (SafeXmlContent)
            {
                AppendNewElement(MerchantElement, "MerchantKey", MaskRight(SafeGetValue(AcquirerValues, "MerchantKey"), 4));
            }
            else
            {
                AppendNewElement(MerchantElement, "MerchantKey", SafeGetValue(AcquirerValues, "MerchantKey"));
            }
        }

        /// <summary>
        /// SystemValues["TransactionCode"] must be present and unbox to TransactionCodes, or the
        /// indexer or cast throws. VaultDelete always writes GUID and DELETE, even if the reference
        /// is empty. Any other code with reference "abc" writes GUID "abc" and UPDATE. A null or
        /// empty reference writes CREATE with no GUID.
        /// </summary>
        protected override void AddVaultStorage()
        {
            XmlElement vaultStorageElement = null;
            vaultStorageElement = AppendNewElement(OperationElement, "VaultStorage", null);
            
            if ((TransactionCodes) SystemValues["TransactionCode"] == TransactionCodes.VaultDelete)
            {
                var accountDataReference = SafeGetValue(SystemValues, "PriorTransactionAccountDataReference");
                AppendNewElement(vaultStorageElement, "GUID", accountDataReference);
                AppendNewElement(vaultStorageElement, "Service", "DELETE");
            }
            else
            {
                var accountDataReference = SafeGetValue(SystemValues, "PriorTransactionAccountDataReference");
                if (!string.IsNullOrEmpty(accountDataReference))
                {
                    AppendNewElement(vaultStorageElement, "GUID", accountDataReference);
                    AppendNewElement(vaultStorageElement, "Service", "UPDATE");
                }
                else
                {
                    AppendNewElement(vaultStorageElement, "Service", "CREATE");
                }
            }

        }
        /// <summary>
        /// Chooses the reply class, so the vault reply is mapped by TORDALORVaultResponseDocument.
        /// </summary>
        protected override TORDALORResponseDocument CreateResponse(IModuleResponse mr)
        {
            return new TORDALORVaultResponseDocument(mr);
        }
    }
}
