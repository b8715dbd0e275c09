using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.UI;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Account = Sage.Zenvato.Domain.Entities.Account;
using CashReceipt = Sage.Zenvato.Domain.Entities.CashReceipt;

namespace Sage.Zenvato.BelviVan.Sync
{
  /// <summary>
  /// Downloads customer payments and saves each one either as a cash receipt applied to a sales
  /// invoice or as a prepayment.
  /// </summary>
  public class SyncReceipts : SyncBase
  {
    #region SyncBase Virtuals

    public SyncReceipts(BelviVanOAuth oauth)
    {
      OAuth = oauth;
    }

    protected override string ResourceName { get { return @"contact_payments"; } }
    protected override string EntityDisplayName
    {
      get { return ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.ReceiptDisplayName"); }
    }
    protected override bool DomainContextRequired { get { return true; } }

    protected override void ProcessDownloadedEntity(Guid belviVanGuid, string entityJson)
    {
      var receipt = new BelviVanReceipt();
      AdvanceCashReceipt prepayment = null;
      CashReceipt cashReceipt = null;

      // Test if this a prepayment Receipt from company
      CurrCompanyContext.Factories.AdvanceCashReceiptFactory.TryLoad(EntityReference.Create<AdvanceCashReceipt>(belviVanGuid), out prepayment);
      // Only advance receipts flagged as prepayments count here. Any other advance receipt falls
      // through to the cash receipt lookup.
      if (prepayment != null && !prepayment.IsPrepayment)
        prepayment = null;

      // Try to load an existing COMPANY transaction that matches the belviVanGuid
      if (prepayment == null && CurrCompanyContext.Factories.CashReceiptFactory.TryLoad(EntityReference.Create<CashReceipt>(belviVanGuid), out cashReceipt))
        receipt.ReceiptTrx = cashReceipt;
      else
        receipt.ReceiptTrx = CurrCompanyContext.Factories.CashReceiptFactory.Create();

      // Parse to a JSON container to allow some peeking
      var jsonObj = JObject.Parse(entityJson);

      // Check if this is a new record or if the record is newer than the company 
      if ((prepayment == null && receipt.ReceiptTrx.IsAdded) || AllowRecordUpdate(jsonObj))
      {
        var existingReference = string.Empty;
        if (!receipt.ReceiptTrx.IsAdded)
        {
          // Load only needs to fill in the transaction-level properties, so we need to
          // a fresh copy
          existingReference = receipt.ReceiptTrx.ReferenceNumber;

          // Delete the existing payment and invoice
          receipt.ReceiptTrx.Delete();

          receipt.ReceiptTrx = CurrCompanyContext.Factories.CashReceiptFactory.Create();
        }
        else if (prepayment != null)
          prepayment.ClearDetails();

        // Setup Account Defaults
        EntityReference<Account> arAcctRef = null;
        SetupAccountDefaults(receipt, out arAcctRef);

        // Parse the JSON and write the values to the receipt.
        JsonConvert.PopulateObject(entityJson, receipt, new JsonSerializerSettings
          {
            ContractResolver = ReceiptContractResolver.Instance
          });
        
        // Set the Reference Number
        if (String.IsNullOrEmpty(receipt.ReceiptTrx.ReferenceNumber))
        {
          // Reference order: the downloaded value first, then the deleted receipt's value, then
          // the next number from preferences.
          if (!String.IsNullOrEmpty(existingReference))
            receipt.ReceiptTrx.ReferenceNumber = existingReference;
          else
            receipt.ReceiptTrx.ReferenceNumber = new CashReceiptSystemPreferences().NextReceiptReference;
        }

        // Create the Sales Invoice
        if (receipt.TryCreateReceiptInvoiceAndSalesLines(CurrCompanyContext.Factories.SalesInvoiceFactory.Create()))
        {
          // A payment that now applies to an invoice replaces any earlier prepayment for the same
          // record.
          if (prepayment != null)
            prepayment.Delete();

          receipt.ReceiptTrx.Save();
        }
        // Create the Prepayment Receipt
        else
        {
          if (prepayment == null)
          {
            // When no invoice can be built, an existing cash receipt is removed, so the payment is
            // kept only as a prepayment.
            if (!receipt.ReceiptTrx.IsAdded)
              receipt.ReceiptTrx.Delete();

            prepayment = CurrCompanyContext.Factories.AdvanceCashReceiptFactory.Create();
          }

          receipt.TransformToPrepayment(prepayment, arAcctRef);
          prepayment.Save();
        }
      }
    }

    #endregion

    /// <summary>
    /// The discount account is required only for new receipts. The AR account is required every
    /// time, and a missing one throws.
    /// </summary>
    protected virtual void SetupAccountDefaults(BelviVanReceipt s1Receipt, out EntityReference<Account> arAcctRef)
    {
      if (s1Receipt.ReceiptTrx.IsAdded)
      {
        // Ensure the Discount Account Default
        if (ARDefaults.Instance.DiscAcntRecNum == 0)
          throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.MissingDiscountAccountError));

        var discAcct = new Sage.Zenvato.BusinessLogic.Account(new KeyInfo<int>(ARDefaults.Instance.DiscAcntRecNum));
        s1Receipt.ReceiptTrx.DiscountAccountReference = EntityReference.Create<Account>(discAcct.Guid);
      }

      // Ensure the Debit/AR Account Default
      if (ARDefaults.Instance.ARAcctRecNum == 0)
        throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.MissingARAccountError));

      var vacct = new Sage.Zenvato.BusinessLogic.Account(new KeyInfo<int>(ARDefaults.Instance.ARAcctRecNum));
      arAcctRef = EntityReference.Create<Account>(vacct.Guid);
    }
  }
}
