using Sage.CloudServices;
using Sage.CloudServices.Client;
using Sage.CloudServices.Client.Common;
using Sage.CloudServices.Client.Common.Models;
using Sage.CloudServices.Client.PaymentCloud;
using Sage.CloudServices.Client.PaymentCloud.Models;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Common;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Account = Sage.Zenvato.Domain.Entities.Account;
using CashReceipt = Sage.Zenvato.Domain.Entities.CashReceipt;
using Customer = Sage.Zenvato.Domain.Entities.Customer;
using SalesInvoice = Sage.Zenvato.Domain.Entities.SalesInvoice;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    internal class SyncReceipts
    {
        private const string PAYMENT_TYPE_STATEMENT = "STATEMENT";
        private const string PAYMENT_TYPE_INVOICE = "INVOICE";

        public SyncReceipts(CloudServiceLogger logger)
        {
            this.Logger = logger;
            BGWorker = null;
        }

        protected GlobalContextInternal CurrGlobalContext { get; set; }
        protected CompanyContextInternal CurrCompanyContext { get; set; }
        protected CloudServiceLogger Logger { get; set; }
        protected EntityReference<Account> FeeAccountReference { get; set; } = null;

        public System.ComponentModel.BackgroundWorker BGWorker { get; set; }



        #region Domain Context
        protected void InitializeDomainContext()
        {
            CurrGlobalContext = new GlobalContextInternal();
            CurrCompanyContext = new CompanyContextInternal(CurrGlobalContext);
        }

        protected void CleanupDomainContext()
        {
            // The company context wraps the global context, so it is disposed first.
            if (CurrCompanyContext != null)
            {
                CurrCompanyContext.Dispose();
                CurrCompanyContext = null;
            }

            if (CurrGlobalContext != null)
            {
                CurrGlobalContext.Dispose();
                CurrGlobalContext = null;
            }
        }
        #endregion
        #region Domain Entity Creation
        protected void SetupAccountDefaults(ref CashReceipt receiptTrx)
        {
            if(receiptTrx.IsAdded)
            {
                if (ARDefaults.Instance.DiscAcntRecNum == 0)
                {
                    throw new Exception("The default discount account is not set.");
                }

                Sage.Zenvato.BusinessLogic.Account discountAccount = new Sage.Zenvato.BusinessLogic.Account(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(ARDefaults.Instance.DiscAcntRecNum));
                // The discount account is set only on new receipts. The AR account and fee account
                // below are set every time.
                receiptTrx.DiscountAccountReference = EntityReference.Create<Account>(discountAccount.Guid);
            }

            if (ARDefaults.Instance.ARAcctRecNum == 0)
            {
                throw new Exception("The default account is not set.");
            }

            Sage.Zenvato.BusinessLogic.Account account = new Sage.Zenvato.BusinessLogic.Account(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(ARDefaults.Instance.ARAcctRecNum));
            receiptTrx.AccountReference = EntityReference.Create<Account>(account.Guid);

            var paymentSystemPrefs = new PaymentSystemPreferences();
            if(paymentSystemPrefs.FeesAccountRecordNumber == 0)
            {
                throw new Exception($"Unable to find or setup the default {Localization.AccountAlias} account to use for fees.");
            }
            var feeAccount = new Sage.Zenvato.BusinessLogic.Account(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(paymentSystemPrefs.FeesAccountRecordNumber));
            // FeeAccountReference is shared class state, reset per receipt and read by
            // AddDetailRowFee, so this must run before that call.
            FeeAccountReference = EntityReference.Create<Account>(feeAccount.Guid);
        }

        /// <summary>
        /// This method processes online payment transactions and creates ZenvaTo Complete Accounting Receipts for the payments.
        /// </summary>
        /// <returns>Indicates success.</returns>
        public bool ProcessDownloadedReceipts(CloudServicesCollection<PaymentTransaction> payments, out DateTime lastPaymentDate)
        {
            lastPaymentDate = DateTime.MinValue;

            InitializeDomainContext();
            bool success = true;

            try
            {
                bool bExists = false;
                // The exempt tax index is needed for every fee line, so without one no payment is
                // processed and the run reports failure.
                uint exemptSaleTaxIndex = Sage.Zenvato.BusinessLogic.SalesInvoice.FirstExemptTaxFlag(ref bExists);
                if (bExists)
                {
                    // Statements can't be applied directly; their related invoices represent the payments
                    var (processablePayments, statementRelatedInvoices) = GetAtomicPayments(payments, out lastPaymentDate);
                    foreach (PaymentTransaction payment in processablePayments)
                    {
                        Guid journalGuid = Guid.Empty;
                        try
                        {
                            // Cancellation stops between payments. The finally block and the
                            // domain cleanup still run.
                            if (this.BGWorker != null && this.BGWorker.CancellationPending == true)
                                break;

                            // Creates a new transaction
                            CashReceipt receiptTrx = CurrCompanyContext.Factories.CashReceiptFactory.Create();
                            receiptTrx.PaidOnline = true;
                            // A reference number is taken before the payment is validated, so
                            // skipped payments still use one up.
                            SetReceiptReferenceNumber(receiptTrx);
                            // A missing default account throws here. The catch below logs it and
                            // moves to the next payment, so every payment fails the same way.
                            SetupAccountDefaults(ref receiptTrx);

                            var customerIdStr = payment.debtorAccount.accountId;

                            if(string.IsNullOrEmpty(customerIdStr))
                            {
                                // This should never happen unless the endpoint changes
                                Logger.Error($"Customer ID Missing for payment; paymentId:{payment.paymentId}, updateDateTime:{payment.updateDateTime}");
                                continue;
                            }

                            if (!IsReportingAmountValid(payment)) { continue; }

                            var customerGuid = Guid.Empty;
                            if (!Guid.TryParse(customerIdStr, out customerGuid))
                            {
                                Logger.Error($"Invalid Customer GUID Format: paymentId:{payment.paymentId}, customerGuidStr:{customerIdStr}");
                            }

                            var customerReference = EntityReference.Create<Customer>(customerGuid);
                            receiptTrx.CustomerReference = customerReference;
                            // Sample companies use the due date so the receipt falls inside the
                            // sample fiscal year; all others use the reporting date.
                            if (CompanyHelper.IsSampleCompany()) // Receipt fails for sample companies if the transaction date is not within the sample company fiscal year.
                            {
                                receiptTrx.Date = payment.dueDateAsDT;
                            }
                            else
                            {
                                receiptTrx.Date = payment.reportingAmount.dateTimeAsDT;
                            }
                            var customer = customerReference.Load(CurrCompanyContext);
                            // This replaces the AR account set by SetupAccountDefaults with the
                            // customer's cash account.
                            receiptTrx.AccountReference = customer.CashAccountReference;

                            // The fee line is added before any invoice lines for every receipt,
                            // including statements.
                            AddDetailRowFee(receiptTrx, exemptSaleTaxIndex, payment);

                            // && binds tighter than ||, so each type is tested with its own
                            // processor. The receipt is saved only when that processor returns
                            // true. A prepayment path returns false, so only the prepayment is
                            // saved, never the receipt.
                            if (IsInvoice(payment) && ProcessInvoicePayment(receiptTrx, payment, null, out journalGuid) ||
                                IsStatement(payment) && ProcessRelatedPayments(receiptTrx, payment, statementRelatedInvoices))
                            {
                                receiptTrx.Save();
                            }
                        }

                        catch (Exception e)
                        {
                            Logger.Error($"Error processing payment transaction; paymentId:{payment.paymentId}, updateDateTime:{payment.updateDateTime}, exception:{e.Message}");
                            // Statement payments have many-to-one relationship with invoice payments. If one invoice in the set fails, we skip them all.
                            continue;
                        }
                        finally
                        {
                            try
                            {
                                // journalGuid is only set on the direct invoice path; statement
                                // invoices discard it. The tracking entry is removed whether or
                                // not the receipt saved.
                                if (journalGuid != Guid.Empty)
                                {
                                    TrackPaymentSystemPreference.DeleteInvoice(journalGuid);
                                }
                            }
                            catch (Exception e)
                            {
                                // This error is not impactful, ZenvaTo can handle excessive data
                                Logger.Error($"Warning Payment Cloud Tracking: error deleting invoice from syspref.dat: {e.Message}");
                            }
                        }
                    }
                }
                else
                {
                    Logger.Error("Can't find an Exempt Tax index");
                    success = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Payment Processing Failed:  {ex.Message}");
                success = false;
            }
            finally
            {
                // This is required to make sure any edits made by the Domain Context cleanup before we finish.
                CleanupDomainContext();
            }
            return success;
        }

        public void AddDetailRowFee(CashReceipt receiptTrx, uint exemptSaleTaxIndex, PaymentTransaction payment)
        {
            // Adds one receipt sales line. It's only a 'flag' to tell ZenvaTo
            // that the transaction has a detail line, the amount won't matter, because it will be overwritten
            var feeDetail = receiptTrx.AddReceiptSalesLine();

            feeDetail.AccountReference = FeeAccountReference;

            decimal feeInDollars = Convert.ToDecimal(payment.reportingAmount.amount.fee);
            // Amounts arrive in cents: a fee of 250 becomes 2.50.
            feeInDollars /= 100;
            // To make the amount of Fee negative, you must multiply the amount by -1. If you create the sales line with a negative amount,
            // ZenvaTo will not recognize it and remove the detail from the Receipt.
            feeDetail.Amount = -feeInDollars; // Fee is part of the GROSS amount to credit, we must remove the fee from the total on the detail row.
            feeDetail.Description = ResourceManager.Instance.GetString("PaymentCloud.SyncReceipts.FeeDescription");
            // SalesTaxType is one-based, while FirstExemptTaxFlag returns a zero-based index:
            // index 2 gives type 3.
            feeDetail.SalesTaxType = (int)exemptSaleTaxIndex + 1; //Exempt tax type--the array index of Exempt + 1
        }

        public void AddDetailRowInvoice(CashReceipt receiptTrx, SalesInvoice referencedDomainInvoice, PaymentTransaction payment)
        {
            //Adds the original invoice as a detailed line for applying the payment.
            var invoiceDetail = receiptTrx.AddReceiptInvoiceLine(referencedDomainInvoice);
            decimal feeInDollars = Convert.ToDecimal(payment.reportingAmount.amount.fee);
            feeInDollars /= 100;
            // Notice it's the amount of the net and the fee combined--the fee is a debit to our account, it's meant to offset the overall cost.
            decimal netAmountInDollars = Convert.ToDecimal(payment.reportingAmount.amount.netAmount);
            netAmountInDollars /= 100;
            // This is the gross amount charged to the customer, so the invoice is fully credited
            // even though the fee was withheld.
            invoiceDetail.AmountPaid = netAmountInDollars + feeInDollars;
            invoiceDetail.Description = ResourceManager.Instance.GetString("PaymentCloud.SyncReceipts.NetDescription");
            // Discount is zeroed because the fee line, not a discount, absorbs the difference.
            invoiceDetail.DiscountAmount = decimal.Zero;
        }

        private AdvanceCashReceipt SetupPrepayment(CashReceipt receiptTrx, PaymentTransaction payment)
        {
            AdvanceCashReceipt prepayment = CurrCompanyContext.Factories.AdvanceCashReceiptFactory.Create();
            TransformToPrepayment(prepayment, receiptTrx, payment);

            return prepayment;
        }

        private void TransformToPrepayment(AdvanceCashReceipt prepayment, CashReceipt receiptTrx, PaymentTransaction payment)
        {
            // Setup a 1-1 copy of the original transaction, but as an Advance Payment
            prepayment.ReferenceNumber = receiptTrx.ReferenceNumber; // reference number recorded in Zenvato
            prepayment.Date = receiptTrx.Date;
            prepayment.CustomerReference = receiptTrx.CustomerReference;
            prepayment.MainAccountNumber = receiptTrx.MainAccountNumber; // this should be the A/R account
            prepayment.PaidOnline = receiptTrx.PaidOnline;
            // The null-conditional yields 0 when amount is missing, so the prepayment is recorded
            // with zero rather than throwing.
            decimal feeInDollars = Convert.ToDecimal(payment.reportingAmount.amount?.fee);
            feeInDollars /= 100;
            decimal netAmountInDollar = Convert.ToDecimal(payment.reportingAmount.amount?.netAmount);
            netAmountInDollar /= 100;
            // The header amount and the single detail line must match, both being net plus fee,
            // e.g. 97.50 + 2.50 = 100.00.
            prepayment.Amount = netAmountInDollar + feeInDollars;
            var prepaymentLine = prepayment.AddAdvanceReceiptDetail();
            prepaymentLine.Amount = netAmountInDollar + feeInDollars;
            prepaymentLine.AccountReference = receiptTrx.AccountReference;
            // The fee label is appended only when a positive fee was included in the amount.
            prepaymentLine.Description = feeInDollars > 0 ? $"{ResourceManager.Instance.GetString("PaymentCloud.SyncReceipts.NetDescription")} + {ResourceManager.Instance.GetString("PaymentCloud.SyncReceipts.FeeDescription")}" : ResourceManager.Instance.GetString("PaymentCloud.SyncReceipts.NetDescription");
        }

        private bool IsStatement(PaymentTransaction payment)
        {
            // Payment types match case-insensitively; any other value is neither invoice nor
            // statement and is skipped without saving.
            return (string.Compare(payment.paymentType, PAYMENT_TYPE_STATEMENT, ignoreCase: true) == 0);
        }

        private bool IsInvoice(PaymentTransaction payment)
        {
            return (string.Compare(payment.paymentType, PAYMENT_TYPE_INVOICE, ignoreCase: true) == 0);
        }

        /// <summary>
        /// Returns invoices and statements from the list of payments. Invoices are
        /// to be applied, statements are useful for building preferences.
        /// A statement is complete when all linked invoice payments are found; incomplete
        /// statements are removed from the return list.
        /// 
        /// NOTE statements are often (always?) paired with atomic payments of the individual
        /// invoices. These are returned in the same order as the invoice payment list given.
        /// </summary>
        /// <param name="payments"></param>
        /// <returns></returns>
        private (List<PaymentTransaction>, Dictionary<string, IList<PaymentTransaction>>) GetAtomicPayments(
            IEnumerable<PaymentTransaction> payments, out DateTime lastPaymentDate)
        {
            lastPaymentDate = DateTime.MinValue;
            var statementRelatedInvoices = new Dictionary<string, IList<PaymentTransaction>>();

            // ToDictionary throws on a duplicate paymentId. The outer catch then fails the whole
            // batch, so no payment in it is processed.
            var remainingInvoices = payments.ToDictionary(payment => payment.paymentId);
            // Payments are walked in updateDateTime order, compared as strings. lastPaymentDate
            // ends as the last value in that order that parses as a date. It stays MinValue if
            // none parse.
            foreach (var payment in payments.OrderBy(x => x.updateDateTime))
            {
                if (DateTime.TryParse(payment.updateDateTime, out var updateDateTime))
                {
                    lastPaymentDate = updateDateTime;
                }

                // Only non-invoice payments are treated as statements here. Invoice payments stay
                // in remainingInvoices unless a statement claims them below.
                if (IsInvoice(payment)) continue;

                var statement = payment;
                if (statement.Lines == null || !statement.Lines.Any())
                {
                    Logger.Error($"No invoice associated with statement; statementPaymentId:{statement.paymentId}, statementEndToEndIdentifier:{statement.endToEndIdentifier}");
                    continue;
                }

                var invoices = new List<PaymentTransaction>();
                foreach (var statementId in statement.Lines)
                {
                    if (remainingInvoices.TryGetValue(statementId, out var invoice))
                    {
                        invoices.Add(invoice);
                        // A claimed invoice is removed so it is applied only through its statement
                        // and is not also receipted on its own.
                        remainingInvoices.Remove(statementId);
                    }
                    else
                    {
                        Logger.Error("invoice not found for statement; invoicePaymentId:" + statementId + ", statementPaymentId:" + statement.paymentId + ", statementEndToEndIdentifier:" + statement.endToEndIdentifier);
                    }
                }

                // A statement is usable only when every line matched an unclaimed invoice payment.
                // The invoices it did match were already removed above, so they are dropped along
                // with an incomplete statement.
                if (statement.Lines.Count == invoices.Count)
                {
                    // A complete statement keeps its own entry in remainingInvoices, so it comes
                    // back as a processable payment and is expanded through this map. A repeated
                    // endToEndIdentifier makes Add throw and fails the whole batch.
                    statementRelatedInvoices.Add(statement.endToEndIdentifier, invoices);
                }
                else
                {
                    remainingInvoices.Remove(statement.paymentId);
                    Logger.Error($"Skipping statement because of missing invoices; found {invoices.Count}/{statement.Lines.Count}, statementPaymentId:{statement.paymentId}, statementEndToEndIdentifier:{statement.endToEndIdentifier}");
                }
            }

            return (remainingInvoices.Values.ToList(), statementRelatedInvoices);
        }

        private void SetReceiptReferenceNumber(CashReceipt receiptTrx)
        {
            receiptTrx.ReferenceNumber = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.Services.ReferenceNumber.TakeNextReceiptReference();

            // Add prefix to Receipt
            if (!receiptTrx.ReferenceNumber.StartsWith(ResourceManager.Instance.GetString("PaymentCloud.Receipt.ReferenceNumberPrefix")))
                receiptTrx.ReferenceNumber = ResourceManager.Instance.GetString("PaymentCloud.Receipt.ReferenceNumberPrefix") + receiptTrx.ReferenceNumber;
        }

        private bool ProcessRelatedPayments(CashReceipt receiptTrx, PaymentTransaction statement, Dictionary<string, IList<PaymentTransaction>> statementRelatedInvoices)
        {
            bool bProcessStatement = true;
            foreach (var invoice in statementRelatedInvoices[statement.endToEndIdentifier])
            {
                // The first failing invoice stops the statement. Invoice lines already added stay
                // on the unsaved receipt, and any prepayments already saved for earlier invoices
                // remain.
                var processed = ProcessInvoicePayment(receiptTrx, invoice, statement, out var _);
                if (!processed)
                {
                    Logger.Error($"Error processing invoice related to statement. The statement will not be processed further; invoiceEndToEndIdentifier:{invoice.endToEndIdentifier}, statementPaymentId:{statement.paymentId}, statementEndToEndIdentifier:{statement.endToEndIdentifier}");
                    bProcessStatement = false;
                    break;
                }
            }
            return bProcessStatement;
        }

        private bool ProcessInvoicePayment(CashReceipt receiptTrx, PaymentTransaction payment, PaymentTransaction? statement, out Guid journalGuid)
        {
            bool processed = false;
            journalGuid = Guid.Empty;
            SalesInvoice referencedDomainInvoice = null;

            // An Invoice Payment can be submitted before the invoice is sent via email or download.
            // This results in a pre-payment being recorded.
            try
            {
                if (!Guid.TryParse(payment.endToEndIdentifier, out journalGuid))
                {
                    Logger.Error($"Invalid Invoice GUID Format: paymentId:{payment.paymentId}, paymentEndToEndIdentifier:{payment.endToEndIdentifier}");
                }
                referencedDomainInvoice = CurrCompanyContext.Factories.SalesInvoiceFactory.Load(EntityReference.Create<SalesInvoice>(journalGuid));
            }
            catch (Exception e)
            {
                Logger.Error($"Error loading invoice; paymentId:{payment.paymentId}, updateDateTime:{payment.updateDateTime}, exception:{e.Message}");
            }

            try
            {
                // A statement invoice has its own reportingAmount checked here. Top-level payments
                // were already checked before this call.
                if (statement is not null && !IsReportingAmountValid(payment))
                {
                    // Logging handled by isReportingAmountValid, we must extract the reporting amount
                    // from the payment, we can't use the one in the statement
                    return false;
                }

                // A missing or unposted invoice returns false even after the prepayment saves. The
                // caller then skips saving the receipt.
                if (referencedDomainInvoice is null || !referencedDomainInvoice.IsPosted)
                {
                    var reason = referencedDomainInvoice is null ? "missing" : "unposted";
                    Logger.Debug($"Processing pre-payment for {reason} invoice; invoicePaymentId:{payment.paymentId}, invoiceEndToEndIdentifier (journalGuid): {payment.endToEndIdentifier}");
                    // For a statement invoice, the prepayment takes its amounts from the
                    // statement's reportingAmount, not from the invoice payment.
                    var prepayment = SetupPrepayment(receiptTrx, statement is not null ? statement : payment);
                    prepayment.Save();
                }
                else
                {
                    // Invoice found, add details to receipt
                    AddDetailRowInvoice(receiptTrx, referencedDomainInvoice, payment);
                    processed = true;
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error processing payment transaction; paymentId:{payment.paymentId}, updateDateTime:{payment.updateDateTime}, exception:{e.Message}");
            }

            return processed;
        }

        // This method makes sure the transaction amount data is present
        private bool IsReportingAmountValid(PaymentTransaction payment)
        {
            // A null payment is also reported as invalid instead of throwing.
            var paymentAmountDataPresent = payment?.reportingAmount != null;
            if (!paymentAmountDataPresent)
            {
                Logger.Error($"Transaction amount data missing in reportingAmount for payment to {payment?.paymentType}. paymentId:{payment?.paymentId},  endToEndIdentifier: {payment?.endToEndIdentifier}");
            }

            return paymentAmountDataPresent;
        }

        #endregion
    }


    /// <summary>
    /// The static methods in this class can be used to load, add and delete specific preferences from the syspref.dat file
    /// </summary>
    public static class TrackPaymentSystemPreference
    {
        public static void AddInvoiceWithPaymentId(Guid invoiceGuid, string paymentId)
        {
            string preferenceToAdd = RemoveDash(invoiceGuid);

            SystemPreference tempPref = new(preferenceToAdd, Sage.Zenvato.DataTypes.SystemPreferenceCategoryType.Descriptions);

            // Preferences are keyed by the invoice GUID without dashes. An existing entry is
            // loaded first so this updates it rather than creating a second one.
            if (!SystemPreference.DoesSystemPreferenceExist(preferenceToAdd))
            {
                // Add new SystemPreference
                tempPref.Text = paymentId;
                SaveLoadedPref(tempPref);
                return;
            }

            // Handle modifying the current pref
            tempPref.Load(preferenceToAdd);
            // The stored text is always replaced by the latest paymentId.
            tempPref.Text = paymentId;
            SaveLoadedPref(tempPref);
        }

        public static void DeleteInvoice(Guid invoiceGuid)
        {
            string prefToDelete = RemoveDash(invoiceGuid);

            // Deleting an absent entry does nothing.
            if (SystemPreference.DoesSystemPreferenceExist(prefToDelete))
                SystemPreference.DeleteSystemPreference(prefToDelete);
        }


        /// <summary>
        /// Loads the Text from the preference by looking it up via the invoice guid
        /// </summary>
        /// <param name="invoiceGuid"></param>
        /// <returns></returns>
        public static string LoadPaymentId(Guid invoiceGuid)
        {
            string preferenceToLoad = RemoveDash(invoiceGuid);

            // The empty string is returned when no entry exists for the invoice.
            string ret = "";

            if (SystemPreference.DoesSystemPreferenceExist(preferenceToLoad))
            {
                SystemPreference tempPref = new(preferenceToLoad, Sage.Zenvato.DataTypes.SystemPreferenceCategoryType.Descriptions);

                tempPref.Load(preferenceToLoad);

                ret = tempPref.Text;
            }

            return ret;
        }



        /// <summary>
        /// Saves the loaded preference, if the pref is loaded
        /// </summary>
        /// <param name="pref"></param>
        private static void SaveLoadedPref(SystemPreference pref)
        {
            // A null preference is ignored, not saved.
            if (pref != null)
            {
                Entity l_SaveEntity = pref;
                l_SaveEntity.Save();
            }
        }

        private static string RemoveDash(Guid guid)
        {
            // Gives the 32 hex digits of the GUID with no separators, matching the keys written
            // and read above.
            return guid.ToString().Trim().Replace("-", "");
        }
    }
}
