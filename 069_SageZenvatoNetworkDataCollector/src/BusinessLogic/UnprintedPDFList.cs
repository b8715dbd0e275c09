/*
 * Finds the entity keys whose PDF attachment is missing, across a set of attachment definitions,
 * and counts them. Keys runs one missing-attachment query per definition on first access and
 * caches the combined result for the life of the instance. The static Count runs separate count
 * queries with the same per-type filter, so the two can disagree if the data changes between
 * calls. Invoices and credit memos are limited to rows whose HistoryDocumentID is not empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    public class UnprintedPDFList
    {
        /// <summary>
        /// Not checked for null; a null array throws when Keys is first read.
        /// </summary>
        private AttachmentDefinition[] m_definitions = null;

        /// <summary>
        /// Null means not yet loaded. An empty array is cached as well, and the cache is never
        /// refreshed, so later data changes are invisible to this instance.
        /// </summary>
        private PDFKey[] m_Guid_Revision_List = null;

        public UnprintedPDFList(AttachmentDefinition[] definitions)
        {
            m_definitions = definitions;
        }

        public PDFKey[] Keys
        {
            get
            {
                if (m_Guid_Revision_List == null)
                {
                    PDFKeyList keyList = new PDFKeyList();

                    foreach (AttachmentDefinition definition in m_definitions)
                    {
                        // One query per definition, using that definition's entity and PDF data
                        // types.
                        List<KeyInfo<Guid, uint>> kiList = KeyLoader.LoadMissingAttachmentKeys(definition.EntityDataType, definition.PDFDataType, CreateFilter(definition.EntityDataType));

                        // Each key is paired with the definition it came from, along with its Key
                        // and Key2 values.
                        keyList.AddRange(kiList.Select(
                            (Func<KeyInfo<Guid, uint>, int, PDFKey>)((s, i) => new PDFKey(definition, s.Key, s.Key2))));
                    }

                    m_Guid_Revision_List = keyList.ToArray();
                }

                return m_Guid_Revision_List;
            }
        }

        /// <summary>
        /// Returns null for any data type other than AR_Invoice and AR_Credit_Memo, which leaves
        /// those queries unfiltered.
        /// </summary>
        private static PropertyFilterGroup CreateFilter(NetworkDataTypes entityDataType)
        {
            PropertyFilterGroup filter = null;

            // Don't resend newly created attachments because it was not printed out with the document.
            switch (entityDataType)
            {
                case NetworkDataTypes.AR_Invoice:
                    filter = new PropertyFilterGroup();
                    // EqualTo combined with Not = true means HistoryDocumentID is not equal to
                    // String.Empty.
                    filter.Operands.Add(new PropertyFilter(PropertyEnums.SalesInvoiceProperty.HistoryDocumentID,
                                                           PropertyFilter.ComparisonOperator.EqualTo,
                                                           String.Empty) { Not = true });
                    break;
                case NetworkDataTypes.AR_Credit_Memo:
                    filter = new PropertyFilterGroup();
                    filter.Operands.Add(new PropertyFilter(PropertyEnums.CustomerCreditMemoProperty.HistoryDocumentID,
                                                           PropertyFilter.ComparisonOperator.EqualTo,
                                                           String.Empty) { Not = true });
                    break;
            }

            return filter;
        }

        /// <summary>
        /// Sums the per-definition counts; a definition whose count query returns no single value
        /// adds 0. A null array throws.
        /// </summary>
        public static int Count(AttachmentDefinition[] definitions)
        {
            int count = 0;

            foreach (AttachmentDefinition definition in definitions)
            {
                // Uses the same filter as Keys, so both select the same rows at the moment of the
                // query.
                count += KeyLoader.GetMissingAttachmentsCount(definition.EntityDataType, definition.PDFDataType, CreateFilter(definition.EntityDataType));
            }

            return count;
        }
    }
}
