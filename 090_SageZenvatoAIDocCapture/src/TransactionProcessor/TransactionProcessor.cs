using Newtonsoft.Json;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Model;
using Sage.Collaboration;
using Sage.Extraction;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Sage.Zenvato.AIDocCapture;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;

namespace Sage.Zenvato.AIDocCapture.TransactionProcessor
{
    public abstract class TransactionProcessor<TTransaction, TDetail> : ITransactionProcessor where TTransaction : Sage.Zenvato.BusinessLogic.Invoice, new() where TDetail : Sage.Zenvato.BusinessLogic.InvoiceDetail, new()
    {
        private static readonly Regex TERMS_REGEX = new Regex(@"^(?:C\.O\.D\.|Prepaid|(?:\d+(?:\.\d+)?% \d+(?: Days?)?, )?(?:Due at end of Month|Net (?:\d+(?:st|nd|rd|th)(?: of)? Next Month|\d+ Days?|Due)))$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex STATE_ZIP_REGEX = new Regex(@"(?<state>[A-Za-z]{2})\s+(?<zip>\d{5}(?:-\d{4})?)$", RegexOptions.Compiled);
        private static readonly Regex ADDRESS2_TAIL_REGEX = new Regex(@"\b(?:(?:Apt|Apartment|Ste|Suite|Unit|Fl|Floor|Bldg|Building|Rm|Room|Dept|#)\b\.?\s*[\w-]*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        protected string[] DrillDownKeys;

        // Constants
        private const string DATE_FORMAT = "MMMM d, yyyy";
        private const int HEADER_ROW_INDEX = 0;
        private const int LINE_ITEM_ROW_INDEX = 1;
        private const int NO_RECORD_NUMBER = 0;
        private const decimal TOLERANCE = 0.01m;
        private const double VENDOR_MATCH_CONFIDENCE_THRESHOLD = 0.9;

        // Abstract methods for child classes to implement
        protected abstract void AddTransactionDetail(TTransaction transaction, TDetail transactionDetail);
        protected abstract void MapAdditionalTransactionProperties(TTransaction transaction, AIDoc_Result aiDocResult);

        // Virtual method for customization points
        protected virtual void SwitchAccountingSigns(TTransaction transaction)
        {
        }



        #region Find Item
        private InventoryItem FindInventoryItem(string description)
        {
            var foundItems = FindInventoryItems(description);
            // Zero or several matches both give null, so an ambiguous description posts to the
            // default GL account with no item.
            if (foundItems.Count != 1)
            {
                return null;
            }

            return foundItems.First();
        }

        private List<InventoryItem> FindInventoryItems(string description)
        {
            List<InventoryItem> foundItems = new List<InventoryItem>();
            // Empty or whitespace descriptions never search and yield an empty list.
            if (!string.IsNullOrWhiteSpace(description))
            {
                // Define a list of search functions in order of preference.
                List<Func<string, List<InventoryItem>>> searchFunctions = new List<Func<string, List<InventoryItem>>>
                {
                    (d) => FindItemsByInventoryProperty(InventoryItemProperty.PurchaseDescription, d),
                    (d) => FindItemsByQueryProperty(ItemQueryProperty.SPurchaseDesc, d),
                    (d) => FindItemsByInventoryProperty(InventoryItemProperty.SalesDescription, d),
                    (d) => FindItemsByQueryProperty(ItemQueryProperty.SDescription, d),
                    (d) => FindItemsByQueryProperty(ItemQueryProperty.SID, d),
                };

                // Stops at the first search that finds anything; later, broader searches are tried
                // only when earlier ones find nothing, so a purchase-description hit hides any
                // sales-description or ID hits.
                foreach (var searchFunc in searchFunctions)
                {
                    foundItems = searchFunc(description);
                    if (foundItems.Count > 0)
                        break;
                }
            }

            return foundItems;
        }

        /// <summary>
        /// Find Item By Query.
        /// </summary>
        /// <param name="property">The inventory item property to use for the search.</param>
        /// <param name="description">The description to search for.</param>
        /// <returns>A list of matching inventory items.</returns>
        private List<InventoryItem> FindItemsByQueryProperty(Sage.Zenvato.DataTypes.QueryEnums.ItemQueryProperty property, string description)
        {
            List<InventoryItem> foundItems = new List<InventoryItem>();

            var querySpecification = new Sage.Zenvato.Common.Query.QuerySpecification(new List<Enum>
            {
                Sage.Zenvato.DataTypes.QueryEnums.ItemQueryProperty.StkItemType,
                Sage.Zenvato.DataTypes.QueryEnums.ItemQueryProperty.InvAcctRecordNumber
            });

            var filter = new StringPropertyFilter()
            {
                Comparison = PropertyFilter.ComparisonOperator.EqualTo,
                CaseSensitive = false,
                ComparisonData = new KeyValuePair<Enum, object>(property, description.ToUpper()),
            };

            var propertyFilterGroup = new Sage.Zenvato.Common.Filter.PropertyFilterGroup();
            propertyFilterGroup.Operands.Add(filter);
            querySpecification.Filters = propertyFilterGroup;

            DataSet queryDataSet = Sage.Zenvato.DataAccess.Query.ItemQLO.Instance.Execute(querySpecification);
            if (queryDataSet?.Tables?.Count > 0)
            {
                if (queryDataSet.Tables[0]?.Rows.Count > 0)
                {
                    foreach (var r in queryDataSet.Tables[0].Rows)
                    {
                        var rowObj = r as DataRow;
                        string recordNumberField = Sage.Zenvato.DataAccess.InventoryItemDLO.Instance.ColumnNameFromEnum(InventoryItemProperty.RecordNumber);
                        string invAccountField = Sage.Zenvato.DataAccess.InventoryItemDLO.Instance.ColumnNameFromEnum(InventoryItemProperty.InvAcctRecordNumber);
                        // Rows whose record number or inventory account cannot be parsed as
                        // integers are dropped silently.
                        if (int.TryParse(rowObj[recordNumberField]?.ToString(), out int recordNumber))
                        {
                            if (int.TryParse(rowObj[invAccountField]?.ToString(), out int invAcctRecordNumber))
                            {
                                // Loads the full item so its type and inactive flags are known.
                                InventoryItemList itemList = new InventoryItemList();
                                itemList.Load(new PropertyFilter(InventoryItemProperty.RecordNumber, PropertyFilter.ComparisonOperator.EqualTo, recordNumber));
                                foreach (InventoryItem entity in itemList)
                                {
                                    foundItems.Add(entity);
                                }

                                if (itemList.Count == 0)
                                {
                                    foundItems.Add(new InventoryItem() { RecordNumber = recordNumber, InvAcctRecordNumber = invAcctRecordNumber });
                                }
                            }
                        }
                    }
                }
            }

            return foundItems;
        }

        /// <summary>
        /// Find Inventory items by property string
        /// </summary>
        /// <param name="property">The inventory item property to use for the search.</param>
        /// <param name="description">The description to search for.</param>
        /// <returns>A list of matching inventory items.</returns>
        private List<InventoryItem> FindItemsByInventoryProperty(InventoryItemProperty property, string description)
        {
            List<InventoryItem> foundItems = new List<InventoryItem>();

            InventoryItemList list = new InventoryItemList();
            list.Load(new PropertyFilter(property, PropertyFilter.ComparisonOperator.EqualTo, description));

            // Convert from dynamic entities to a strongly typed object, so I can return those items out of scope
            foreach (InventoryItem entity in list)
            {
                foundItems.Add(entity);
            }

            return foundItems;
        }

        /// <summary>
        /// Retrieves the default GL (General Ledger) account number for a given vendor.
        /// </summary>
        /// <param name="vendor">The vendor for which to retrieve the default GL account number.</param>
        /// <returns>The GL account number for the vendor.</returns>
        private int GetDefaultGLAcntNumber(Vendor vendor)
        {
            return vendor?.GLAccountNumber ?? NO_RECORD_NUMBER;
        }

        /// <summary>
        /// Checks if a transaction exists for the specified vendor and reference number.
        /// </summary>
        /// <param name="list">The ZenvatoEntityList to query.</param>
        /// <param name="vendorRecordNumberProperty">The Enum property for vendor record number.</param>
        /// <param name="referenceNumberProperty">The Enum property for reference number.</param>
        /// <param name="vendor">The vendor object.</param>
        /// <param name="invoiceNo">The reference number to check.</param>
        /// <returns>True if a transaction exists, false otherwise.</returns>
        private bool TransactionExistsForVendor(ZenvatoEntityList list, Enum vendorRecordNumberProperty, Enum referenceNumberProperty, Vendor vendor, string invoiceNo)
        {
            var filterGroup = new PropertyFilterGroup();
            filterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;

            var vendorFilter = new PropertyFilter(vendorRecordNumberProperty, PropertyFilter.ComparisonOperator.EqualTo, vendor.RecordNumber);
            var referenceFilter = new PropertyFilter(referenceNumberProperty, PropertyFilter.ComparisonOperator.EqualTo, invoiceNo);
            filterGroup.Operands.Add(vendorFilter);
            filterGroup.Operands.Add(referenceFilter);

            list.Load(filterGroup);

            return list.Count > 0;
        }

        /// <summary>
        /// Checks if a purchase invoice exists for the specified vendor and invoice number.
        /// </summary>
        /// <param name="vendor">The vendor object.</param>
        /// <param name="invoiceNo">The invoice number to check.</param>
        /// <returns>True if a purchase invoice exists, false otherwise.</returns>
        private bool HasVendorPurchaseInvoice(Vendor vendor, string invoiceNo)
        {
            var purchaseInvoiceList = new PurchaseInvoiceList();
            return TransactionExistsForVendor(purchaseInvoiceList, PurchaseInvoiceProperty.LegacyVendorID, PurchaseInvoiceProperty.Reference, vendor, invoiceNo);
        }

        /// <summary>
        /// Checks if a vendor credit memo exists for the specified vendor and credit memo number.
        /// </summary>
        /// <param name="vendor">The vendor object.</param>
        /// <param name="invoiceNo">The invoice number to check.</param>
        /// <returns>True if a vendor credit memo exists, false otherwise.</returns>
        private bool HasVendorCreditMemo(Vendor vendor, string invoiceNo)
        {
            var creditMemoList = new VendorCreditMemoList();
            return TransactionExistsForVendor(creditMemoList, VendorCreditMemoProperty.JrnlKey_RecordNumber, VendorCreditMemoProperty.Reference, vendor, invoiceNo);
        }
        #endregion

        #region Validation
        /// <summary>
        /// Calculates the due date based on the vendor's payment terms and the issue date.
        /// </summary>
        private DateTime CalculateDueDateFromPaymentTerms(PaymentTermsData terms, DateTime issueDate)
        {
            DateTime dueDate;
            // COD and prepaid terms take priority over every other terms setting.
            if (terms.IsCOD || terms.IsPrepay)
            {
                dueDate = issueDate; // Due immediately
            }
            else if (terms.DayIsActual)
            {
                // Example: "Net Next Month 15th" → 15th of next month
                var startOfNextMonth = issueDate.AddMonths(1);
                int daysInMonth = DateTime.DaysInMonth(startOfNextMonth.Year, startOfNextMonth.Month);
                // Clamps the due day to the month's length. Example: DueDays 31 with a February
                // next month gives the 28th or 29th.
                int day = Math.Min(terms.DueDays, daysInMonth);
                dueDate = new DateTime(startOfNextMonth.Year, startOfNextMonth.Month, day);
            }
            else
            {
                int daysToAdd = terms.DueDays;
                if (terms.IsDueMonthEnd)
                {
                    var today = new DateTime(issueDate.Year, issueDate.Month, 1);
                    today = today.AddMonths(1);
                    // Days from the issue date to the last day of its month. Example: issued Feb
                    // 10, 2024 → next month start Mar 1, minus one day is Feb 29, so 19 days and
                    // due Feb 29.
                    daysToAdd = (today.AddDays(-1) - issueDate).Days;
                }

                dueDate = issueDate.AddDays(daysToAdd);
            }

            return dueDate;
        }

        /// <summary>
        /// Rounds the given amount to the currency precision defined in the Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.Currency.CurrencyPrecision
        /// </summary>
        private decimal RoundCurrency(decimal amount)
        {
            return Math.Round(amount, Sage.DALRONO.RALNONO.Framework.DataTypes.Currency.CurrencyPrecision);
        }

        /// <summary>
        /// Validates that the invoice number is not a duplicate of an existing purchase invoice or credit memo for the same vendor.
        /// </summary>
        private void ValidateInvoiceNumber(AIDoc_Result aiDocResult, string docTypeName, DocumentType docType, List<string> errors)
        {
            string invoiceNo = GetInvoiceNo(aiDocResult);
            var vendor = GetVendor(aiDocResult);

            if (!string.IsNullOrWhiteSpace(invoiceNo) && vendor != null && docType != DocumentType.Unknown)
            {
                if (HasVendorPurchaseInvoice(vendor, invoiceNo) || HasVendorCreditMemo(vendor, invoiceNo))
                {
                    errors.Add(string.Format(ResourceManager.Instance.GetString("AIDocCapture.Error.DuplicateInvoiceNumber"), docTypeName, invoiceNo));
                }
            }
        }

        private void ValidateVendor(AIDoc_Result aiDocResult, List<string> errors)
        {
            if (!string.IsNullOrWhiteSpace(GetVendorName(aiDocResult)))
            {
                var vendor = GetVendor(aiDocResult);

                if (vendor == null)
                {
                    errors.Add(ResourceManager.Instance.GetString("AIDocCapture.Error.VendorNotFound"));
                }
                else if (vendor.IsInactive)
                {
                    errors.Add(ResourceManager.Instance.GetString("AIDocCapture.Error.VendorInactive"));
                }
            }
        }

        /// <summary>
        /// Validates that the subtotal without tax, total amount and line item total amounts reconcile between the line item totals and header totals.
        /// </summary>
        private void ValidateTotalAmounts(AIDoc_Result aiDocResult, string docTypeName, DocumentType documentType, List<string> errors)
        {
            decimal lineItemTotalAmountSum = 0;

            foreach (AIDoc_LineItem lineItem in aiDocResult?.Extraction?.LineItems ?? new List<AIDoc_LineItem>())
            {
                decimal totalAmount = GetTotalAmountForLineItem(lineItem);
                lineItemTotalAmountSum = lineItemTotalAmountSum + totalAmount;
            }

            decimal totalWithoutTax = GetTotalWithoutTax(aiDocResult);
            
            //Validate the header Total without tax == line item total amount sum
            if (totalWithoutTax != decimal.Zero)
            {
                if (Math.Abs(totalWithoutTax - lineItemTotalAmountSum) > TOLERANCE)
                {
                    errors.Add(string.Format(ResourceManager.Instance.GetString("AIDocCapture.Error.TotalWithoutTaxMismatch"), docTypeName, docTypeName));
                }
            }

            //Calculate the header total amount = subtotal amount + tax amount + shipping amount
            var taxAmount = GetTaxAmount(aiDocResult);
            var shippingAmount = GetShippingAmount(aiDocResult);
            // The reconstructed total uses the line sum, not the extracted subtotal, so line
            // totals are checked against the header total even when no subtotal was read.
            decimal calculatedTotalAmount = lineItemTotalAmountSum + taxAmount + shippingAmount;

            //Validate calculated total amount == header total amount
            decimal extractedTotalAmount = GetTotalAmount(aiDocResult);
            // Differences up to one cent are accepted to absorb rounding on the document.
            if (Math.Abs(calculatedTotalAmount - extractedTotalAmount) > TOLERANCE)
            {
                errors.Add(string.Format(ResourceManager.Instance.GetString("AIDocCapture.Error.TotalAmountMismatch"), docTypeName));
            }
            else
            {
                //Validate total amount
                if (documentType == DocumentType.CreditMemo && lineItemTotalAmountSum < 0)
                {
                    errors.Add(ResourceManager.Instance.GetString("AIDocCapture.Error.CreditMemoNegativeTotal"));
                }
            }
        }

        /// <summary>
        /// Validates that the line items don't have multiple Items with the same description
        /// </summary>
        private void ValidateLineItems(AIDoc_Result aiDocResult, List<string> errors)
        {
            var lineItems = aiDocResult?.Extraction?.LineItems;
            if (lineItems == null)
                lineItems = new List<AIDoc_LineItem>();

            var items = new List<InventoryItem>();
            foreach (AIDoc_LineItem lineItem in lineItems)
            {
                string description = lineItem?.Description?.Value;
                var foundItems = FindInventoryItems(description);
                // The same search FindInventoryItem uses, so a description flagged here is exactly
                // one that would map to no item.
                if (foundItems.Count > 1)
                {
                    errors.Add(string.Format(ResourceManager.Instance.GetString("AIDocCapture.Error.MultipleInventoryItemsSameDescription"), description));
                }
                else if (foundItems.Count == 1)
                {
                    // Only uniquely matched items feed the serialized and inactive checks below.
                    items.Add(foundItems[0]);
                }
            }

            bool containsSerializedItems = items.Any(item => item.IsSerializedType);
            bool containsInactiveItems = items.Any(item => item.IsInactive);
            if (containsSerializedItems)
            {
                errors.Add(ResourceManager.Instance.GetString("AIDocCapture.Error.SerialNumberRequired"));
            }

            if (containsInactiveItems)
            {
                errors.Add(ResourceManager.Instance.GetString("AIDocCapture.Error.InactiveLineItem"));
            }
        }

        /// <summary>
        /// Validates the issue date
        /// • If the IssueDate is not period compliant an error will be generated
        /// </summary>
        private bool ValidateIssueDateCompliance(AIDoc_Result aiDocResult, string docTypeName, List<string> errors)
        {
            // Short-circuits: when the date is outside the open years, the current-period check is
            // skipped so only one date error is reported.
            return ValidateIssueDateInOpenYears(aiDocResult, docTypeName, errors) && ValidateIssueDateInCurrentPeriod(aiDocResult, docTypeName, errors);
        }

        /// <summary>
        /// Validates the issue date
        /// • If the IssueDate is after the last day of the Next Open Year an error will be generated
        /// • If the IssueDate is before the first day of the current year an error will be generated
        /// </summary>
        private bool ValidateIssueDateInOpenYears(AIDoc_Result aiDocResult, string docTypeName, List<string> errors)
        {
            var isValid = true;
            var issueDate = GetIssueDate(aiDocResult);

            // Period 15 is used as the first period of the current open year in the open-years
            // range check.
            var currentOpenYearStartDate = GLPeriods.Instance.GetFromDateForPeriod(15u);
            var nextOpenYearEndDate = GLPeriods.Instance.EndDateNextOpenYear;

            // A null issue date compares false both ways, so a missing or unparsable date passes
            // this check and the current-period check.
            if (issueDate < currentOpenYearStartDate || issueDate > nextOpenYearEndDate)
            {
                isValid = false;
                errors.Add(string.Format(ResourceManager.Instance.GetString("AIDocCapture.Error.IssueDateOutsideOpenYears"), docTypeName, currentOpenYearStartDate.ToString(DATE_FORMAT), nextOpenYearEndDate.ToString(DATE_FORMAT)));
            }

            return isValid;
        }

        /// <summary>
        /// Validates the issue date
        /// • If the IssueDate is after the last day of the current open period an error will be generated
        /// • If the IssueDate is before the first day of the current open period an error will be generated
        /// </summary>
        private bool ValidateIssueDateInCurrentPeriod(AIDoc_Result aiDocResult, string docTypeName, List<string> errors)
        {
            var isValid = true;
            var issueDate = GetIssueDate(aiDocResult);

            var currentPeriodStartDate = GLPeriods.Instance.GetFromDateForPeriod(GLPeriods.Instance.CurrentPeriod);
            var currentPeriodEndDate = GLPeriods.Instance.GetToDateForPeriod(GLPeriods.Instance.CurrentPeriod);

            if (issueDate < currentPeriodStartDate || issueDate > currentPeriodEndDate)
            {
                isValid = false;
                errors.Add(string.Format(ResourceManager.Instance.GetString("AIDocCapture.Error.IssueDateOutsideCurrentPeriod"), docTypeName, currentPeriodStartDate.ToString(DATE_FORMAT), currentPeriodEndDate.ToString(DATE_FORMAT)));
            }

            return isValid;
        }

        /// <summary>
        /// Validates document terms.
        /// Accepts terms that match the expected string format.
        /// </summary>
        private void ValidateTerms(AIDoc_Result aIDocResult, List<string> errors)
        {
            string PaymentTermStr = aIDocResult.Extraction?.Payment?.PaymentTermString?.Value;

            // Empty terms are allowed; only text that is present and fails the pattern is
            // reported.
            if (!string.IsNullOrWhiteSpace(PaymentTermStr) && !TERMS_REGEX.IsMatch(PaymentTermStr))
            {
                errors.Add(string.Format(ResourceManager.Instance.GetString("AIDocCapture.Error.InvalidPaymentTerms"), PaymentTermStr));
            }
        }
        #endregion

        #region Get
        protected DateTime? GetDueDate(AIDoc_Result aiDocResult)
        {
            DateTime? date = null;
            if (DateTime.TryParse(aiDocResult.Extraction.Header?.DueDate?.Value, out var parsed)) { date = parsed; }
            return date;
        }

        private string GetVendorName(AIDoc_Result aiDocResult)
        {
            return aiDocResult.Extraction.Vendor?.Name?.Value?.Trim();
        }

        private List<AIDoc_LineItem> GetLineItems(AIDoc_Result aiDocResult)
        {
            return aiDocResult.Extraction.LineItems ?? new List<AIDoc_LineItem>();
        }

        private DateTime? GetIssueDate(AIDoc_Result aiDocResult)
        {
            DateTime? date = null;
            if (DateTime.TryParse(aiDocResult.Extraction.Header?.IssueDate?.Value, out var parsed)) { date = parsed; }
            return date;
        }

        private decimal GetTotalAmount(AIDoc_Result aiDocResult)
        {
            return AIDocCaptureUtils.ParseStrToDecimal(aiDocResult.Extraction.Header?.TotalAmount?.Value);
        }

        private decimal GetTotalAmountForLineItem(AIDoc_LineItem lineItem)
        {
            // Prefers the pre-tax line total and falls back to the line total only when the
            // pre-tax value is missing (null), not when it is empty text.
            return AIDocCaptureUtils.ParseStrToDecimal(lineItem.TotalWithoutTax?.Value ?? lineItem.TotalAmount?.Value);
        }

        private decimal GetTotalPaidAmount(AIDoc_Result aiDocResult)
        {
            return AIDocCaptureUtils.ParseStrToDecimal(aiDocResult.Extraction.Payment?.PaidAmount?.Value);
        }

        private decimal GetTotalWithoutTax(AIDoc_Result aiDocResult)
        {
            return AIDocCaptureUtils.ParseStrToDecimal(aiDocResult.Extraction.Header?.TotalWithoutTax?.Value);
        }

        private decimal GetTaxAmount(AIDoc_Result aiDocResult)
        {
            return AIDocCaptureUtils.ParseStrToDecimal(aiDocResult.Extraction.Header?.TaxAmount?.Value);
        }

        private decimal GetShippingAmount(AIDoc_Result aiDocResult)
        {
            return AIDocCaptureUtils.ParseStrToDecimal(aiDocResult.Extraction.Header?.ShippingAmount?.Value);
        }

        private string GetInvoiceNo(AIDoc_Result aiDocResult)
        {
            return aiDocResult.Extraction.Header?.DocumentId?.Value;
        }

        private Vendor GetVendor(AIDoc_Result aiDocResult)
        {
            Vendor vendor = null;

            // First, try to find vendor by ExternalId
            var vendorFromDirExternalId = aiDocResult.Extraction?.VendorFromDir?.ExternalId;
            string externalId = vendorFromDirExternalId?.Value;
            double externalIdConfidence = vendorFromDirExternalId?.Confidence ?? 0;
            // Lookup order is ExternalId, then directory name, then the printed vendor name; each
            // step runs only when the earlier one found nothing.
            if (!string.IsNullOrWhiteSpace(externalId))
            {
                // Only trust ExternalId matches when OCR has decent confidence
                if (externalIdConfidence >= VENDOR_MATCH_CONFIDENCE_THRESHOLD)
                {
                    vendor = FindVendorByExternalId(externalId);
                }
                else
                {
                    ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Info, "Skipping ExternalId match: confidence {0:F2} below threshold {1:F2}", externalIdConfidence, VENDOR_MATCH_CONFIDENCE_THRESHOLD);
                }
            }

            // If not found by ExternalId, try to find by VendorFromDir.Name
            if (vendor == null)
            {
                var vendorFromDirName = aiDocResult.Extraction?.VendorFromDir?.Name;
                string vendorNameField = vendorFromDirName?.Value?.Trim();
                double vendorNameConfidence = vendorFromDirName?.Confidence ?? 0;
                if (!string.IsNullOrWhiteSpace(vendorNameField))
                {
                    // Only trust name matches when OCR has decent confidence
                    if (vendorNameConfidence >= VENDOR_MATCH_CONFIDENCE_THRESHOLD)
                    {
                        vendor = FindVendorByProperty(VendorProperty.Description, vendorNameField);
                    }
                    else
                    {
                        ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Info, "Skipping VendorFromDir.Name match: confidence {0:F2} below threshold {1:F2}", vendorNameConfidence, VENDOR_MATCH_CONFIDENCE_THRESHOLD);
                    }
                }
            }

            // If still not found, try to find by vendor name from Vendor
            if (vendor == null)
            {
                string vendorName = GetVendorName(aiDocResult);
                if (!string.IsNullOrWhiteSpace(vendorName))
                {
                    vendor = FindVendorByProperty(VendorProperty.Description, vendorName);
                }
            }

            return vendor;
        }

        /// <summary>
        /// Finds a vendor by the GUID that follows "_supplier_" in the ExternalId
        /// </summary>
        /// <param name="externalId">The external ID to search for</param>
        /// <returns>The found vendor or null if not found</returns>
        protected virtual Vendor FindVendorByExternalId(string externalId)
        {
            Vendor vendor = null;

            // Try to extract GUID after "_supplier_"
            int supplierIndex = externalId.LastIndexOf("_supplier_", StringComparison.OrdinalIgnoreCase);
            // Takes the text after the last "_supplier_" marker, matched case-insensitively; an
            // empty GUID or a vendor not in the file is rejected before loading.
            if (supplierIndex >= 0 && 
                Guid.TryParse(externalId.Substring(supplierIndex + "_supplier_".Length), out var extractedGuidValue) && 
                extractedGuidValue != Guid.Empty && 
                Vendor.DoesVendorExist(extractedGuidValue))
            {
                try
                {
                    var v = new Vendor();
                    v.Load(extractedGuidValue);
                    vendor = v;
                }
                catch (RecordNotFoundException)
                {
                    // Vendor could not be loaded; no vendor is returned
                }
            }

            return vendor;
        }

        /// <summary>
        /// Finds a vendor by a specific property value
        /// </summary>
        /// <param name="property">The property to search by</param>
        /// <param name="value">The value to search for</param>
        /// <returns>The found vendor or null if not found</returns>
        protected virtual Vendor FindVendorByProperty(VendorProperty property, string value)
        {
            var foundVendors = new VendorList();
            if (!string.IsNullOrWhiteSpace(value))
            {
                foundVendors.Load(new PropertyFilter(property, PropertyFilter.ComparisonOperator.EqualTo, value));
            }
            // Zero or several vendors with the same value give null, so duplicate names are never
            // guessed between.
            return foundVendors.Count == 1 ? foundVendors[0] : null;
        }

        private string GetTermsDescription(AIDoc_Result aiDocResult, Vendor vendor)
        {
            string docPaymentTerm = aiDocResult.Extraction?.Payment?.PaymentTerm?.Value;
            string docPaymentTermString = aiDocResult.Extraction?.Payment?.PaymentTermString?.Value;

            // Order: parsed term if it matches the terms pattern, then the raw term text if it
            // matches, then the vendor's own terms, else empty.
            return !string.IsNullOrEmpty(docPaymentTerm) && TERMS_REGEX.IsMatch(docPaymentTerm)
                ? docPaymentTerm
                : !string.IsNullOrEmpty(docPaymentTermString) && TERMS_REGEX.IsMatch(docPaymentTermString)
                    ? docPaymentTermString
                    : vendor?.Terms?.ToZenvatoString() ?? string.Empty;
        }

        /// <summary>
        /// Gets ShipTo address from Recipient.Name and Recipient.Address with format validation
        /// </summary>
        /// <param name="aiDocResult">The AI document result containing invoice data</param>
        /// <returns>NameAndAddressData object with the ship-to address, defaulting to the company address</returns>
        private NameAndAddressData GetShipToAddress(AIDoc_Result aiDocResult)
        {
            NameAndAddressData defaultShipTo = new NameAndAddressData
            {
                Name = BusinessLogic.Company.Instance.CompanyName,
                Address1 = BusinessLogic.Company.Instance.Name.Address1,
                Address2 = BusinessLogic.Company.Instance.Name.Address2,
                City = BusinessLogic.Company.Instance.Name.City,
                State = BusinessLogic.Company.Instance.Name.State,
                Zip = BusinessLogic.Company.Instance.Name.Zip,
                Country = BusinessLogic.Company.Instance.Name.Country
            };

            // Get Recipient fields
            string recipientName = aiDocResult.Extraction?.Recipient?.Name?.Value;
            string recipientAddress = aiDocResult.Extraction?.Recipient?.Address?.Value;
            string recipientCountry = aiDocResult.Extraction?.Recipient?.Country?.Value;

            // The company address is kept unless the recipient has an address, a country, a name
            // and a parsed line 1, city, state and zip; a partial parse never mixes recipient and
            // company fields.
            if (!string.IsNullOrWhiteSpace(recipientAddress) && !string.IsNullOrWhiteSpace(recipientCountry))
            {
                ParseRecipientAddress(recipientAddress, out string line1, out string line2, out string city, out string state, out string zip);

                if (!string.IsNullOrWhiteSpace(recipientName) && !string.IsNullOrWhiteSpace(line1) && !string.IsNullOrWhiteSpace(city) && !string.IsNullOrWhiteSpace(state) && !string.IsNullOrWhiteSpace(zip))
                {
                    // Lengths here match the truncation applied again in Map.
                    defaultShipTo.Name = StringUtilities.Head(recipientName, 39);
                    defaultShipTo.Address1 = StringUtilities.Head(line1, 50);
                    defaultShipTo.Address2 = StringUtilities.Head(line2, 50);
                    defaultShipTo.City = StringUtilities.Head(city, 20);
                    defaultShipTo.State = StringUtilities.Head(state, 2);
                    defaultShipTo.Zip = StringUtilities.Head(zip, 12);
                    defaultShipTo.Country = StringUtilities.Head(recipientCountry, 15);
                }
            }

            return defaultShipTo;
        }

        /// <summary>
        /// Creates a transaction detail object with the provided account mapping information.
        /// </summary>
        /// <param name="rowIndex">Row index for the transaction detail.</param>
        /// <param name="description">Description for the line item.</param>
        /// <param name="glAccountNumber">GL account number for the detail.</param>
        /// <param name="amount">Amount for the detail.</param>
        /// <param name="aiDocResult">The AI document result containing header information.</param>
        /// <returns>Configured transaction detail object.</returns>
        private TDetail CreateTransactionDetail(uint rowIndex, string description, int glAccountNumber, decimal amount, AIDoc_Result aiDocResult)
        {
            DateTime? issueDate = GetIssueDate(aiDocResult);
            string invoiceNo = GetInvoiceNo(aiDocResult);

            TDetail transactionDetail = new TDetail();
            transactionDetail.LoadDefaults();

            transactionDetail.RowNumber = rowIndex;
            transactionDetail.RowDescription = StringUtilities.NullableHead(description, 160);
            transactionDetail.GLAcntNumber = glAccountNumber;
            transactionDetail.Amount = amount;
            // The distribution number follows the row number.
            transactionDetail.DistNumber = rowIndex;

            if (issueDate.HasValue)
            {
                transactionDetail.RowDate = (DateTime)issueDate;
            }

            transactionDetail.InvNumForThisTrx = StringUtilities.NullableHead(invoiceNo, 20);
            return transactionDetail;
        }

        /// <summary>
        /// Adds line items to the transaction, including both inventory and general line items.
        /// </summary>
        /// <param name="transaction">The transaction to add line items to.</param>
        /// <param name="aiDocResult">The AI document result containing line item data.</param>
        private void AddLineItems(TTransaction transaction, AIDoc_Result aiDocResult, int gLAcntNumber)
        {
            // Row numbers continue across products, tax and freight through the shared ref
            // counter, so the rows stay consecutive.
            uint rowIndex = 1; // starting from 1, 0 is the header row
            AddProductLineItems(transaction, aiDocResult, gLAcntNumber, ref rowIndex);
            AddSpecialLineItem(transaction, aiDocResult, gLAcntNumber, RoundCurrency(GetTaxAmount(aiDocResult)), AIDocCaptureUtils.TAX_LINE_ITEM_DESC, ref rowIndex);
            AddSpecialLineItem(transaction, aiDocResult, gLAcntNumber, RoundCurrency(GetShippingAmount(aiDocResult)), AIDocCaptureUtils.SHIPPING_LINE_ITEM_DESC, ref rowIndex);
        }

        /// <summary>
        /// Adds product line items from inventory search results.
        /// </summary>
        private void AddProductLineItems(TTransaction transaction, AIDoc_Result aiDocResult, int defaultGLAcntNumber, ref uint rowIndex)
        {
            foreach (AIDoc_LineItem foundLineItem in GetLineItems(aiDocResult))
            {
                string description = foundLineItem.Description?.Value;
                var res = FindInventoryItem(description);
                int lineItemGLAcntNumber = defaultGLAcntNumber;
                // An item found with no inventory account keeps the vendor's default GL account.
                if (res != null && res.InvAcctRecordNumber > 0)
                {
                    lineItemGLAcntNumber = res.InvAcctRecordNumber;
                }

                decimal quantity = AIDocCaptureUtils.ParseStrToDecimal(foundLineItem.Quantity?.Value);
                decimal unitPrice = AIDocCaptureUtils.ParseStrToDecimal(foundLineItem.UnitPrice?.Value);
                decimal totalAmount = GetTotalAmountForLineItem(foundLineItem);
                var rtn = RoundCurrency(totalAmount);
                var transactionDetail = CreateTransactionDetail(rowIndex, description, lineItemGLAcntNumber, rtn, aiDocResult);

                transactionDetail.UnitPrice = unitPrice;
                transactionDetail.StockingUnitPrice = unitPrice;
                transactionDetail.Quantity = quantity;
                transactionDetail.StockingQuantity = quantity;
                // No unique item match gives item record 0, a plain GL line.
                transactionDetail.ItemRecordNumber = res?.RecordNumber ?? 0;

                AddTransactionDetail(transaction, transactionDetail);

                rowIndex++;
            }
        }

        /// <summary>
        /// Adds special line items (Tax, Shipping) if they have non-zero amounts.
        /// </summary>
        private void AddSpecialLineItem(TTransaction transaction, AIDoc_Result aiDocResult, int defaultGLAcntNumber, decimal amount, string description, ref uint rowIndex)
        {
            // Zero tax or freight adds no row and does not advance the row number.
            if (Math.Abs(amount) > 0m)
            {
                var transactionDetail = CreateTransactionDetail(rowIndex, description, defaultGLAcntNumber, amount, aiDocResult);
                AddTransactionDetail(transaction, transactionDetail);
                rowIndex++;
            }
        }

        /// <summary>
        /// Calculates the total amount from transaction details, excluding header row (RowNumber = 0).
        /// </summary>
        /// <param name="transaction">The transaction to calculate amount for.</param>
        /// <returns>The calculated total amount.</returns>
        private decimal CalculateTransMainAmount(TTransaction transaction)
        {
            // Row 0 is the accounts-payable row added by Map; including it would add the total
            // into itself. Null TransactionDetails yields zero.
            decimal rtn = transaction.TransactionDetails?
                .OfType<TDetail>()
                .Where(detail => detail.RowNumber != 0)
                .Sum(detail => detail.Amount) ?? 0m;
            return RoundCurrency(rtn);
        }

        private void ParseRecipientAddress(string rawAddress, out string address1, out string address2, out string city, out string state, out string zip)
        {
            address1 = string.Empty;
            address2 = string.Empty;
            city = string.Empty;
            state = string.Empty;
            zip = string.Empty;

            if (!string.IsNullOrWhiteSpace(rawAddress))
            {
                // Collapses all whitespace, including line breaks, to single spaces so the
                // end-anchored state/zip pattern can match.
                string workingAddress = Regex.Replace(rawAddress.Trim(), @"\s+", " ");

                Match stateZipMatch = STATE_ZIP_REGEX.Match(workingAddress);
                if (stateZipMatch.Success)
                {
                    state = stateZipMatch.Groups["state"].Value;
                    zip = stateZipMatch.Groups["zip"].Value;
                    // The text before the state/zip is split on its last comma: the part after is
                    // the city. Example: "12 Oak St Suite 4, Springfield, IL 62704" gives city
                    // Springfield and street "12 Oak St Suite 4".
                    workingAddress = workingAddress.Substring(0, stateZipMatch.Index).Trim().TrimEnd(',');

                    string firstSegment = string.Empty;
                    int lastComma = workingAddress.LastIndexOf(',');
                    if (lastComma >= 0)
                    {
                        firstSegment = workingAddress.Substring(0, lastComma).Trim();
                        city = workingAddress.Substring(lastComma + 1).Trim();
                    }
                    else
                    {
                        // With no comma the city stays empty, which makes GetShipToAddress fall
                        // back to the company address.
                        firstSegment = workingAddress;
                    }

                    workingAddress = firstSegment;
                }

                address1 = workingAddress;
                // A trailing unit marker becomes line 2. Example: "12 Oak St Suite 4" gives line 1
                // "12 Oak St" and line 2 "Suite 4".
                Match address2Match = ADDRESS2_TAIL_REGEX.Match(address1);
                if (address2Match.Success)
                {
                    address2 = address2Match.Value.Trim();
                    address1 = address1.Substring(0, address2Match.Index).Trim().TrimEnd(',', ' ');
                }
            }
        }

        #endregion

        #region Public
        public DateTime? GetDefaultDueDate(AIDoc_Result aiDocResult)
        {
            DateTime? date = null;

            Vendor vendor = GetVendor(aiDocResult);
            var issueDate = GetIssueDate(aiDocResult);

            // Needs both a found vendor and a parsable issue date; otherwise no default due date
            // is returned.
            if (vendor != null && issueDate != null)
            {
                date = CalculateDueDateFromPaymentTerms(vendor.Terms, (DateTime)issueDate);
            }

            return date;
        }

        public virtual List<string> Validate(AIDocReviewLine transaction)
        {
            AIDoc_Result aiDocResult = transaction.AIDocTransaction;
            DocumentType docType = AIDocCaptureUtils.GetDocumentType(transaction.Type);
            string docTypeName = AIDocCaptureUtils.GetDocumentTypeName(docType).ToLower();

            List<string> errorList = new List<string>();
            // Every check runs and appends; errors are collected, not stopped on the first one.
            ValidateVendor(aiDocResult, errorList);
            ValidateInvoiceNumber(aiDocResult, docTypeName, docType, errorList);
            ValidateLineItems(aiDocResult, errorList);
            ValidateTotalAmounts(aiDocResult, docTypeName, docType, errorList);
            ValidateIssueDateCompliance(aiDocResult, docTypeName, errorList);
            ValidateTerms(aiDocResult, errorList);

            return errorList;
        }

        public virtual Sage.Zenvato.BusinessLogic.Invoice Map(AIDocReviewLine transaction, bool switchAccountingSigns = true)
        {
            AIDoc_Result aiDocResult = transaction.AIDocTransaction;
            TTransaction jeTransaction = new TTransaction();
            jeTransaction.LoadDefaults();

            // Set vendor information
            Vendor vendor = GetVendor(aiDocResult);
            if (vendor != null)
            {
                jeTransaction.LedgerKey.RecordNumber = vendor.RecordNumber;
                jeTransaction.ShipVia = StringUtilities.NullableHead(vendor.ShipVia, 20);
            }

            // Set shipping address
            NameAndAddressData shipToAddress = GetShipToAddress(aiDocResult);
            if (shipToAddress != null)
            {
                jeTransaction.ShipTo.Name = StringUtilities.NullableHead(shipToAddress.Name, 39);
                jeTransaction.ShipTo.Address1 = StringUtilities.NullableHead(shipToAddress.Address1, 50);
                jeTransaction.ShipTo.Address2 = StringUtilities.NullableHead(shipToAddress.Address2, 50);
                jeTransaction.ShipTo.City = StringUtilities.NullableHead(shipToAddress.City, 20);
                jeTransaction.ShipTo.State = StringUtilities.NullableHead(shipToAddress.State, 2);
                jeTransaction.ShipTo.Zip = StringUtilities.NullableHead(shipToAddress.Zip, 12);
                jeTransaction.ShipTo.Country = StringUtilities.NullableHead(shipToAddress.Country, 15);
            }

            // Set transaction date and period
            var issueDate = GetIssueDate(aiDocResult);
            if (issueDate != null)
            {
                jeTransaction.LedgerKey.Date = (DateTime)issueDate;
                jeTransaction.JournalKey.Period = BusinessLogic.GLPeriods.Instance.GetPeriodForDate((DateTime)issueDate);
            }

            // Set terms description
            jeTransaction.TermsDescription = StringUtilities.NullableHead(GetTermsDescription(aiDocResult, vendor), 39);

            // Set amount paid (if any), default is zero
            var totalPaidAmount = GetTotalPaidAmount(aiDocResult);
            jeTransaction.AmountPaid = RoundCurrency(totalPaidAmount);

            // Set invoice no
            string invoiceNo = GetInvoiceNo(aiDocResult);
            if (!string.IsNullOrWhiteSpace(invoiceNo))
            {
                jeTransaction.Reference = StringUtilities.NullableHead(invoiceNo, 20);
            }

            // Resolve main account (accounts payable)
            var account = new Account();
            account.Load(APDefaults.Instance.APAcctRecordNumber);

            // Create main transaction detail
            string mainLineDesc = vendor?.Description;
            // The main amount is not known yet, so this row starts with whatever MainAmount
            // LoadDefaults left and is overwritten once all line rows exist; it must be added
            // first so it takes row 0, which CalculateTransMainAmount skips.
            var mainAccountDetail = CreateTransactionDetail(0, mainLineDesc, account.GLAccountNumber, jeTransaction.MainAmount, aiDocResult);

            AddTransactionDetail(jeTransaction, mainAccountDetail);

            // Add line items
            AddLineItems(jeTransaction, aiDocResult, GetDefaultGLAcntNumber(vendor));

            // Calculate main amount
            jeTransaction.MainAmount = CalculateTransMainAmount(jeTransaction) * account.NaturalSign;
            jeTransaction.GLAcntNumber = account.GLAccountNumber;

            // Ensure main account detail amount matches transaction main amount
            mainAccountDetail.Amount = jeTransaction.MainAmount;

            // Set description
            jeTransaction.Description = StringUtilities.NullableHead(vendor?.Description, 30);
            // Subclass mapping and the sign switch run last so they see the fully built bill,
            // including the final MainAmount.
            MapAdditionalTransactionProperties(jeTransaction, aiDocResult);
            if (switchAccountingSigns)
                SwitchAccountingSigns(jeTransaction);
            return jeTransaction;
        }

        public virtual void LaunchTransactionWindow(Guid JournalGuid)
        {
            TTransaction transaction = new TTransaction();
            transaction.Load(new KeyInfo<Guid>(JournalGuid));
            // The trailing empty key is part of the drill-down key layout and is kept as an empty
            // value.
            DrillDownKeys = new[]
            {
                ((int)transaction.JournalKey.Journal).ToString(),
                transaction.JournalKey.Partner.ToString(),
                transaction.JournalKey.Period.ToString(),
                transaction.JournalKey.Shadow.ToString(),
                transaction.JournalKey.TrxNumber.ToString(),
                string.Empty
            };
        }

        #endregion
    }
}
