using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Model;
using Privolia.AIDocCapture.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.AIDocCapture
{
  public static partial class AIDocCaptureUtils
  {
    public static readonly string DOC_TYPE_INVOICE = ResourceHelper.GetString("NET_AIDocCapture", "TYPE_INVOICE");

    public static readonly string DOC_TYPE_CREDIT = ResourceHelper.GetString("NET_AIDocCapture", "TYPE_CREDITMEMO");

    public static readonly string TAX_LINE_ITEM_DESC = ResourceManager.Instance.GetString("AIDocCapture.TaxLineItem.Description");

    public static readonly string SHIPPING_LINE_ITEM_DESC = ResourceManager.Instance.GetString("AIDocCapture.ShippingLineItem.Description");

    private static readonly string FEEDBACK_DATE_FORMAT = "yyyy-MM-dd";

    public static DocumentType GetDocumentType(string type)
    {
      var docType = DocumentType.Unknown;
      // Matching against the localized resource names ignores case. Any other text maps to
      // Unknown.
      if (string.Equals(type, DOC_TYPE_INVOICE, StringComparison.OrdinalIgnoreCase))
      {
        docType = DocumentType.Invoice;
      }
      else if (string.Equals(type, DOC_TYPE_CREDIT, StringComparison.OrdinalIgnoreCase))
      {
        docType = DocumentType.CreditMemo;
      }
      return docType;
    }

    public static JournalExType GetJournalType(DocumentType docType)
    {
      var journalType = JournalExType.PurchaseInvoice;
      switch (docType)
      {
        case DocumentType.Invoice:
          journalType = JournalExType.PurchaseInvoice;
          break;
        case DocumentType.CreditMemo:
          journalType = JournalExType.VendorCreditMemo;
          break;
        default:
          // Unknown has no journal type and throws. The other lookups return empty, null or false
          // for it instead.
          throw new NotSupportedException($"Unsupported document type: {docType}");
      }
      return journalType;
    }

    public static string GetDocumentTypeName(DocumentType docType)
    {
      // Unknown gives an empty string.
      var docTypeName = string.Empty;
      switch (docType)
      {
        case DocumentType.Invoice:
          docTypeName = DOC_TYPE_INVOICE;
          break;
        case DocumentType.CreditMemo:
          docTypeName = DOC_TYPE_CREDIT;
          break;
      }
      return docTypeName;
    }

    /// <summary>
    /// Converts string to decimal value using invariant culture.
    /// </summary>
    /// <param name="number">Number to compute.</param>
    public static decimal ParseStrToDecimal(string number)
    {
      // Text that cannot be parsed gives 0, because the out value is zeroed on failure and the
      // result is not checked.
      decimal.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount);
      return amount;
    }

    /// <summary>
    /// Converts a decimal value to string with configurable decimal places.
    /// </summary>
    /// <param name="value">The decimal number to convert.</param>
    /// <param name="multiplier">Multiplier to be applied before conversion.</param>
    /// <param name="decimals">Number of decimal places to be included in output.</param>
    public static string FormatDecimalToStr(decimal value, decimal multiplier = 1, short decimals = 2)
    {
      var format = $"F{decimals}";
      // Invariant culture keeps '.' as the decimal separator. For example, a value of 2.5 with
      // multiplier -1 and the default 2 decimals gives "-2.50".
      return (value * multiplier).ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Retrieves the AIDC transaction record for the given orchestration ID.
    /// Returns null if not found.
    /// </summary>
    /// <param name="orchestrationId">Orchestration ID to search for.</param>
    public static AIDocTransaction GetAIDocTransaction(Guid orchestrationId)
    {
      AIDocTransaction? aidcTrans = null;
      // An empty Guid returns null without querying. Callers must handle null despite the
      // non-nullable return type.
      if (orchestrationId != Guid.Empty)
      {
        var filter = new PropertyFilter(
          PropertyEnums.AIDocTransactionProperty.OrchestrationId,
          PropertyFilter.ComparisonOperator.EqualTo,
          orchestrationId);

        var transactions = new AIDocTransactionList();
        transactions.Load(filter);
        // Only the first matching record is used if more than one shares the orchestration ID.
        if (transactions.Count > 0)
        {
          aidcTrans = transactions[0];
        }
      }
      return aidcTrans!;
    }

    /// <summary>
    /// Returns a set of orchestration IDs that are already registered (status = Posted) in AIDC transactions.
    /// </summary>
    /// <param name="orchestrationIds">List of orchestration IDs to check.</param>
    public static HashSet<Guid> FilterRegisteredOrchestrationIds(IEnumerable<Guid> orchestrationIds)
    {
      var filter = new PropertyFilterGroup();
      filter.Combination = PropertyFilterGroup.CombinationOperator.And;
      filter.Operands.Add(new PropertyFilter(
        PropertyEnums.AIDocTransactionProperty.OrchestrationId,
        PropertyFilter.ComparisonOperator.In,
        orchestrationIds));
      // Only Posted records count as registered. Queued ones are left out of the result.
      filter.Operands.Add(new PropertyFilter(
        PropertyEnums.AIDocTransactionProperty.Status,
        PropertyFilter.ComparisonOperator.EqualTo,
        AIDocCaptureTransactionStatus.Posted));

      var transactions = new AIDocTransactionList();
      transactions.Load(filter);

      var registeredIds = new HashSet<Guid>();
      // A HashSet removes duplicates when several Posted records share an ID.
      foreach (AIDocTransaction trans in transactions)
      {
        registeredIds.Add(trans.OrchestrationId);
      }

      return registeredIds;
    }

    /// <summary>
    /// Creates a feedback object populated with invoice and related data.
    /// </summary>
    /// <param name="reviewLine">The review line corresponding to the document.</param>
    /// <param name="aidcTrans">The AIDC transaction tied to the orchestration.</param>
    public static AIDoc_Feedback CreateFeedback(AIDocReviewLine reviewLine, AIDocTransaction aidcTrans)
    {
      var feedback = new AIDoc_Feedback
      {
        OrchestrationId = reviewLine.OrchestrationId,
        Extraction = AIDocCallbacks.CloneExtraction(reviewLine.AIDocTransaction.Extraction)
      };
      PopulateFeedbackData(feedback, aidcTrans);
      return feedback;
    }

    /// <summary>
    /// Retrieves AIDC transactions that have not yet been registered.
    /// </summary>
    public static AIDocTransactionList GetUnRegisteredPostedTrans()
    {
      var unRegisteredPostedTransactions = new AIDocTransactionList();
      var filter = new PropertyFilter(
        PropertyEnums.AIDocTransactionProperty.Status,
        PropertyFilter.ComparisonOperator.EqualTo,
        AIDocCaptureTransactionStatus.Queued);
      unRegisteredPostedTransactions.Load(filter);
      return unRegisteredPostedTransactions;
    }

    /// <summary>
    /// Saves connection info such as customer ID and parent ID to system preferences.
    /// </summary>
    /// <param name="customerUniqueId">The unique customer identifier.</param>
    public static void SaveConnectionInfo(string customerUniqueId)
    {
      try
      {
        var prefs = new AIDocCaptureSystemPreferences
        {
          CustomerId = customerUniqueId,
          ParentId = ProductFunctions.Instance.ParentId
        };
        // Save failures are logged and swallowed, so callers get no signal that saving failed.
        prefs.Save();
      }
      catch (Exception ex)
      {
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
        $"Exception occurred during connection info saving - {ex}");
      }
    }

    /// <summary>
    /// Checks if the current customer credentials matched with credentials provided in
    /// AIDocCapture Signup page.
    /// </summary>
    public static bool IsConnectionInfoValid()
    {
      var isValid = false;
      try
      {
        var sysPrefs = new AIDocCaptureSystemPreferences();
        // Both the customer ID and the parent ID must match exactly, using an ordinal and
        // case-sensitive comparison. Any exception leaves the result false.
        isValid = string.Equals(ProductFunctions.Instance.AuthCompanyId, sysPrefs.CustomerId)
          && string.Equals(ProductFunctions.Instance.ParentId, sysPrefs.ParentId);
      }
      catch (Exception ex)
      {
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
        $"Exception occurred during connection info checking - {ex}");
      }
      return isValid;
    }

    /// <summary>
    /// Submits pending feedback for previously posted but unregistered transactions.
    /// </summary>
    public static bool SubmitPendingFeedback()
    {
      var success = false;
      try
      {
        var pendingReviewLines = GetReviewLinesForUnregisteredTransactions();
        if (pendingReviewLines.Count > 0)
        {
          success = AIDocCallbacks.SubmitFeedback(pendingReviewLines.Select(f => f.Feedback).ToList());

          if (success)
          {
            // Transactions are marked Posted only after the service accepts the whole batch. On
            // failure they all stay Queued for the next attempt.
            foreach (var line in pendingReviewLines)
            {
              MarkAIDCTransAsRegistered(line.ProductTransKey);
            }
          }
          else
          {
            ZenvatoLogFile.Instance.Error(
          LogFile.LogCategory.AIDocCapture,
              "Pending Feedback submission failed.");
          }
        }
        else
        {
          // With nothing pending, the call counts as a success.
          success = true;
        }
      }
      catch (Exception ex)
      {
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
          $"Exception occurred during pending feedback submission - {ex.Message}");
      }
      return success;
    }

    /// <summary>
    /// Submits a single feedback request for aidoc transactions
    /// </summary>
    /// <param name="postList">List of aidoc transactions pending feedback submission.</param>
    /// <param name="afterSumbit">Callback to be invoked after the feedback submission.</param>
    public static void SubmitFeedbacks(List<AIDocReviewLine> postList, Action afterSumbit)
    {
      try
      {
        if (AIDocCallbacks.SubmitFeedbackAfterPosting(postList))
        {
          var postSuccessList = postList
            .Where(p => p.Posted)
            .ToList();

          // Only review lines that were actually posted are marked as registered. Lines that
          // failed posting stay Queued.
          foreach (var aidcResult in postSuccessList)
          {
            MarkAIDCTransAsRegistered(aidcResult.ProductTransKey);
          }
        }
        // The callback runs whether or not the service accepted the feedback. It does not run if
        // an exception is thrown first.
        afterSumbit?.Invoke();
      }
      catch (Exception ex)
      {
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
          $"AIDocCaptureUtils.SubmitFeedbacks: Exception occurred during feedback submission - {ex.Message}");
      }
    }

    /// <summary>
    /// Checks if the current monthly credit usage allows for posting transactions.
    /// </summary>
    public static bool ConfirmAIDCCreditUsage()
    {
      var shouldContinue = true;
      // The return value is ignored. The check below reads CreditsUsed and TotalCredits from
      // ProductFunctions.Instance after this call.
      AIDocCallbacks.GetCreditUsedThisMonth();
      // A CreditsUsed value of -1 means the usage lookup failed. In that case posting is refused
      // without asking the user.
      if (ProductFunctions.Instance.CreditsUsed != -1)
      {
        // Posting is blocked when remaining credits are zero or less. For example, TotalCredits 50
        // with CreditsUsed 50 gives 0 and stops posting, while 49 used leaves 1 and goes on to the
        // confirmation.
        if (ProductFunctions.Instance.TotalCredits - ProductFunctions.Instance.CreditsUsed <= 0)
        {
          var blockMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture", "AIDOCCAPTURE_REACH_CREDIT_LIMIT_MSG");
          ProductFunctions.Instance.StopAlert(blockMessage);
          shouldContinue = false;
        }
        else
        {
          // Inform the user that 1 credit will be used.
          var confirmMessage = ProductFunctions.Instance.GetPostTxnConfirmMsg();
          // The confirmation text takes the credit count as its {0} placeholder. Each post costs
          // exactly one credit here.
          confirmMessage = string.Format(confirmMessage, 1);
          shouldContinue = ProductFunctions.Instance.AskAlert(confirmMessage);
        }
      }
      else
      {
        // There was a failure while retrieving credit usage info.
        shouldContinue = false;
        ZenvatoLogFile.Instance.Error(
          LogFile.LogCategory.AIDocCapture,
          "AIDocCaptureUtils.CanPostAIDCTrans: Failed to retrieve credits used for the month.");
      }
      return shouldContinue;
    }

    /// <summary>
    /// Saves a new AIDocTransaction record linked to the given journal GUID.
    /// </summary>
    /// <param name="orchestrationId">Orchestration ID from AIDoc service.</param>
    /// <param name="fileName">Original upload file name.</param>
    /// <param name="journalGuid">Journal GUID associated with this transaction.</param>
    public static AIDocTransaction SaveAIDCTransaction(Guid orchestrationId, string fileName, Guid journalGuid)
    {
      var aidcTrans = new AIDocTransaction
      {
        OrchestrationId = orchestrationId,
        FileName = fileName,
        Status = (short)AIDocCaptureTransactionStatus.Queued,
        JournalGuid = journalGuid
      };
      aidcTrans.Save();
      return aidcTrans;
    }

    /// <summary>
    /// Checks whether the AIDocCapture transaction has been registered (status = Posted).
    /// </summary>
    public static bool IsAIDCTransRegistered(Guid orchestrationId)
    {
      var transStatus = GetAIDocTransaction(orchestrationId)?.Status;
      // A missing record gives a null status, which compares unequal to Posted and so returns
      // false.
      return transStatus == (int)AIDocCaptureTransactionStatus.Posted;
    }

    /// <summary>
    /// Deletes the AIDC transaction if it exists and has status 'Posted'.
    /// Skips deletion if the cloud transaction status depends on local.
    /// </summary>
    /// <param name="orchestrationId">Orchestration ID used by AIDocCapture service.</param>
    public static void DeleteRegisteredAIDCTrans(Guid orchestrationId)
    {
      try
      {
        // Nothing is deleted when the cloud status depends on the local record. Only Posted
        // records are removed otherwise.
        if (!ProductFunctions.Instance.DoesCloudTransStatusDependOnLocal())
        {
          var aidcTrans = GetAIDocTransaction(orchestrationId);
          if (aidcTrans?.Status == (int)Sage.Zenvato.BusinessLogic.AIDocCapture.AIDocCaptureTransactionStatus.Posted)
          {
            AIDocTransaction.DeleteAIDocTransaction(aidcTrans.Guid);
          }
        }
        else
        {
          ZenvatoLogFile.Instance.Info(
            LogFile.LogCategory.AIDocCapture,
            $"Skipping deletion of registered AIDC transaction for Orchestration ID {orchestrationId}");
        }
      }
      catch (Exception ex)
      {
        var logMsgTemplate = $"Exception occurred while deleting registered AIDC transaction for Orchestration ID {orchestrationId}";
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
          $"{logMsgTemplate} - {ex.Message}");
      }
    }

    /// <summary>
    /// Gets either Purchase Invoice or Vendor Credit Memo depends on document type.
    /// </summary>
    /// <param name="journalGuid">Guid of the journal.</param>
    /// <param name="docType">Document Type of the journal.</param>
    public static Invoice? GetPostedInvoice(Guid journalGuid, DocumentType docType)
    {
      Invoice? invoice = null;
      switch (docType)
      {
        case DocumentType.Invoice:
          var purchaseInv = new PurchaseInvoice();
          purchaseInv.Load(journalGuid);
          invoice = purchaseInv;
          break;
        case DocumentType.CreditMemo:
          var vendCreditMemo = new VendorCreditMemo();
          vendCreditMemo.Load(journalGuid);
          invoice = vendCreditMemo;
          break;
      }
      return invoice;
    }

    /// <summary>
    /// Checks if a PO invoice or vendor credit memo exists.
    /// </summary>
    /// <param name="journalGuid">Guid of the journal.</param>
    /// <param name="docType">Document Type of the journal.</param>
    public static bool DoesPostedInvoiceExist(Guid journalGuid, DocumentType docType)
    {
      var doesInvoiceExist = false;
      switch (docType)
      {
        case DocumentType.Invoice:
          doesInvoiceExist = PurchaseInvoice.DoesPurchaseInvoiceExist(journalGuid);
          break;
        case DocumentType.CreditMemo:
          doesInvoiceExist = VendorCreditMemo.DoesVendorCreditMemoExist(journalGuid);
          break;
      }
      return doesInvoiceExist;
    }

    /// <summary>
    /// Enumerates all invoice detail rows as InvoiceDetail regardless of document type.
    /// </summary>
    /// <param name="invoice">Posted invoice object.</param>
    /// <param name="docType">Document Type of the invoice.</param>
    private static IEnumerable<InvoiceDetail> GetInvoiceDetails(Invoice invoice, DocumentType docType)
    {
      if (docType == DocumentType.Invoice)
      {
        var purchaseInvoice = (PurchaseInvoice)invoice;
        foreach (PurchaseInvoiceDetail detail in purchaseInvoice.PurchaseInvoiceDetails)
        {
          yield return detail;
        }
      }
      else if (docType == DocumentType.CreditMemo)
      {
        var creditMemo = (VendorCreditMemo)invoice;
        foreach (VendorCreditMemoDetail detail in creditMemo.VendorCreditMemoDetails)
        {
          yield return detail;
        }
      }
    }

    /// <summary>
    /// Gets the amount of an invoice detail row by its description.
    /// </summary>
    /// <param name="invoiceDetails">List of invoice detail rows.</param>
    /// <param name="description">The row description to search for.</param>
    private static decimal GetInvoiceDetailAmountByDesc(IEnumerable<InvoiceDetail> invoiceDetails, string description)
    {
      // The first row whose description matches, ignoring case, supplies the amount. No match
      // gives 0.
      var amount = invoiceDetails
        .FirstOrDefault(d => string.Equals(d.RowDescription, description, StringComparison.OrdinalIgnoreCase))?.Amount;
      return amount ?? decimal.Zero;
    }

    private static void AddProductLineItemsFeedback(IEnumerable<InvoiceDetail> details, AIDoc_Feedback feedback)
    {
      var lineItems = new List<AIDoc_FeedbackLineItem>();
      foreach (var detail in details)
      {
        // Row number 0 and non-item rows are left out. Tax and shipping rows are left out too
        // because they are reported as header amounts.
        var isValidItemRow = detail.RowNumber != 0u
          && detail.RowType == JrnlRowType.Item;
        var isTaxLine = string.Equals(detail.RowDescription, TAX_LINE_ITEM_DESC, StringComparison.OrdinalIgnoreCase);
        var isShippingLine = string.Equals(detail.RowDescription, SHIPPING_LINE_ITEM_DESC, StringComparison.OrdinalIgnoreCase);
        if (isValidItemRow && !isTaxLine && !isShippingLine)
        {
          lineItems.Add(new AIDoc_FeedbackLineItem
          {
            Description = detail.RowDescription,
            Quantity = FormatDecimalToStr(detail.Quantity),
            UnitPrice = FormatDecimalToStr(detail.UnitPrice),
            TotalWithoutTax = FormatDecimalToStr(detail.Amount)
          });
        }
      }
      feedback.Extraction.LineItems = lineItems;
    }

    /// <summary>
    /// Adds vendor feedback related to a vendor to the given feedback object.
    /// </summary>
    /// <param name="feedback">Feedback object to populate.</param>
    /// <param name="vendorRecordNumber">Record number of the vendor.</param>
    private static void AddVendorFeedback(AIDoc_Feedback feedback, int vendorRecordNumber)
    {
      var vendor = new Vendor();
      vendor.Load(vendorRecordNumber);

      feedback.Extraction.Vendor.Name = vendor.Description;
      feedback.Extraction.Vendor.Website = vendor.WebAddress;
      feedback.Extraction.Vendor.Zipcode = vendor.Zip;
      feedback.Extraction.Vendor.Email = vendor.Email;
      feedback.Extraction.Vendor.Country = vendor.Country;
      feedback.Extraction.Vendor.Region = vendor.State;
      feedback.Extraction.Vendor.Address = GetFullAddress(vendor);

      var customerUniqueId = ProductFunctions.Instance.AIDocCustomerUniqueID;
      // ExternalId combines the customer unique ID with the vendor Guid using a resource format
      // string.
      feedback.Extraction.Vendor.ExternalId = string.Format(
        ResourceManager.Instance.GetString("AIDocCapture.VendorExternalIdFormat"),
        customerUniqueId,
        vendor.Guid);
      AddVendorPhoneFeedback(feedback, vendor);

      feedback.Extraction.VendorFromDir.Name = vendor.Description;
      feedback.Extraction.VendorFromDir.Address = GetFullAddress(vendor);
      // The directory vendor shares the ExternalId just built for the extracted vendor.
      feedback.Extraction.VendorFromDir.ExternalId = feedback.Extraction.Vendor.ExternalId;
      feedback.Extraction.VendorFromDir.Zipcode = vendor.Zip;
      feedback.Extraction.VendorFromDir.Website = vendor.WebAddress;
    }

    /// <summary>
    /// Adds amount-related fields (total, shipping, tax, price) to the feedback object.
    /// </summary>
    /// <param name="invoice">Posted invoice object.</param>
    /// <param name="invoiceDetails">Invoice detail rows.</param>
    /// <param name="feedback">Feedback object to populate.</param>
    private static void AddAmountsFeedback(
      Invoice invoice,
      IEnumerable<InvoiceDetail> invoiceDetails,
      AIDoc_Feedback feedback)
    {
      var mainAmount = invoice.MainAmount;
      var taxAmount = GetInvoiceDetailAmountByDesc(invoiceDetails, TAX_LINE_ITEM_DESC);
      var shippingAmount = GetInvoiceDetailAmountByDesc(invoiceDetails, SHIPPING_LINE_ITEM_DESC);
      // MainAmount comes back negative, so it is flipped before sending. For example, MainAmount
      // -110, tax 8 and shipping 2 give TotalAmount "110.00" and TotalWithoutTax (-110 + 8 + 2) *
      // -1 = "100.00". Shipping and tax are sent with their stored sign.
      var multiplier = -1; // Invoice MainAmount is returned as negative

      feedback.Extraction.Header.TotalAmount = FormatDecimalToStr(invoice.MainAmount, multiplier);
      feedback.Extraction.Header.TotalWithoutTax = FormatDecimalToStr(mainAmount + taxAmount + shippingAmount, multiplier);
      feedback.Extraction.Header.ShippingAmount = FormatDecimalToStr(shippingAmount);
      feedback.Extraction.Header.TaxAmount = FormatDecimalToStr(taxAmount);
    }

    /// <summary>
    /// Adds payment-related info (terms string) to feedback.
    /// </summary>
    /// <param name="invoice">Posted invoice object.</param>
    /// <param name="feedback">Feedback object to populate.</param>
    private static void AddPaymentsFeedback(Invoice invoice, AIDoc_Feedback feedback)
    {
      feedback.Extraction.Payment.PaymentTermString = invoice.TermsDescription;
    }

    /// <summary>
    /// Adds the recipient (ship-to) information to feedback.
    /// </summary>
    /// <param name="invoice">Posted invoice object.</param>
    /// <param name="feedback">Feedback object to populate.</param>
    private static void AddRecipientFeedback(Invoice invoice, AIDoc_Feedback feedback)
    {
      var addressFields = new[]
      {
        invoice.ShipTo.Address1,
        invoice.ShipTo.Address2,
        invoice.ShipTo.City,
        invoice.ShipTo.State,
        invoice.ShipTo.Zip,
      };

      feedback.Extraction.Recipient.Name = invoice.ShipTo.Name;
      // Filter null spaced string and combine with commas into a single string
      feedback.Extraction.Recipient.Address = string.Join(", ", addressFields.Where(addr => !string.IsNullOrWhiteSpace(addr)));
      feedback.Extraction.Recipient.Zipcode = invoice.ShipTo.Zip;
      feedback.Extraction.Recipient.Country = invoice.ShipTo.Country;
    }

    private static void AddVendorPhoneFeedback(AIDoc_Feedback feedback, Vendor vendor)
    {
      var vendorPhoneNumbers = new List<string>
      {
        vendor.PhoneNumber,
        vendor.PhoneNumber2,
      }.Where(p => !string.IsNullOrWhiteSpace(p)).ToList();

      var ffsVendorPhoneNumber = feedback.Extraction.Vendor.VendorPhoneNumber;
      var ffsDirVendorPhoneNumber = feedback.Extraction.Vendor.DirectoryVendorPhoneNumber;
      var firstPhoneNumber = vendorPhoneNumbers.FirstOrDefault();

      if (!string.IsNullOrWhiteSpace(firstPhoneNumber))
      {
        // An extracted phone that matches either of the vendor's stored numbers is kept. Otherwise
        // it is replaced with the vendor's first non-blank number. When the vendor has no numbers
        // at all, both extracted values stay as they are.
        if (!vendorPhoneNumbers.Contains(ffsVendorPhoneNumber))
        {
          feedback.Extraction.Vendor.VendorPhoneNumber = firstPhoneNumber;
        }

        // The directory phone is read from Vendor.DirectoryVendorPhoneNumber and is checked
        // separately from the vendor phone.
        if (!vendorPhoneNumbers.Contains(ffsDirVendorPhoneNumber))
        {
          feedback.Extraction.Vendor.DirectoryVendorPhoneNumber = firstPhoneNumber;
        }
      }
    }

    /// <summary>
    /// Populates the feedback object with invoice and related data.
    /// </summary>
    /// <param name="feedback">Feedback object to populate.</param>
    /// <param name="aidcTrans">Associated AIDoc transaction.</param>
    private static void PopulateFeedbackData(AIDoc_Feedback feedback, AIDocTransaction aidcTrans)
    {
      try
      {
        var docType = GetAIDCTransDocumentType(aidcTrans.JournalGuid);
        var invoice = GetPostedInvoice(aidcTrans.JournalGuid, docType);

        // Header
        feedback.Extraction.Header.DocumentType = DOC_TYPE_INVOICE.ToLower();
        feedback.Extraction.Header.IssueDate = invoice.LedgerKey.Date.ToString(FEEDBACK_DATE_FORMAT);
        feedback.Extraction.Header.DocumentId = invoice.Reference;
        DateTime? dueDate = null;
        switch (docType)
        {
          case DocumentType.Invoice:
            var purchaseInv = (PurchaseInvoice)invoice;
            feedback.Extraction.Header.InvoiceType = ResourceManager.Instance.GetString("AIDocCapture.FeedbackInvoiceType.Debit");
            dueDate = purchaseInv.DateDue;
            break;
          case DocumentType.CreditMemo:
            var creditMemo = (VendorCreditMemo)invoice;
            feedback.Extraction.Header.InvoiceType = ResourceManager.Instance.GetString("AIDocCapture.FeedbackInvoiceType.Credit");
            dueDate = creditMemo.DateDue;
            break;
        }
        // dueDate is set only for invoices and credit memos. Any other type throws here, which the
        // catch logs and rethrows so the caller can skip this transaction.
        feedback.Extraction.Header.DueDate = dueDate!.Value.ToString(FEEDBACK_DATE_FORMAT);

        // This is a lazy sequence, so each consumer below walks the invoice detail rows again.
        var invoiceDetails = GetInvoiceDetails(invoice, docType);

        AddAmountsFeedback(invoice, invoiceDetails, feedback);
        AddVendorFeedback(feedback, invoice.LedgerKey.RecordNumber);
        // This replaces any extracted line items with the posted rows.
        AddProductLineItemsFeedback(invoiceDetails, feedback);
        AddPaymentsFeedback(invoice, feedback);
        AddRecipientFeedback(invoice, feedback);
      }
      catch (Exception ex)
      {
        var logMsgTemplate = $"Exception occurred while populating feedback data for Orchestration ID {feedback.OrchestrationId}";
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
          $"{logMsgTemplate} - {ex.Message}");
        throw;
      }
    }

    private static List<AIDocReviewLine> GetReviewLinesForUnregisteredTransactions()
    {
      var reviewLines = new List<AIDocReviewLine>();
      try
      {
        var unRegisteredAIDCTrans = GetUnRegisteredPostedTrans();
        foreach (AIDocTransaction aidcTrans in unRegisteredAIDCTrans)
        {
          try
          {
            var reviewLine = new AIDocReviewLine
            {
              OrchestrationId = aidcTrans.OrchestrationId,
              AIDocTransaction = new AIDoc_Result
              {
                Extraction = new AIDoc_Extraction()
              },
              ProductTransKey = aidcTrans.Guid
            };
            var feedback = CreateFeedback(reviewLine, aidcTrans);
            reviewLine.Feedback = feedback;
            reviewLines.Add(reviewLine);
          }
          catch
          {
            // A transaction whose feedback cannot be built is skipped. It keeps Queued status
            // because only lines in the returned list get marked, so it is picked up again on the
            // next pending run.
            continue;
          }
        }
      }
      catch (Exception ex)
      {
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
          $"Exception occurred while retrieving unregistered transactions - {ex.Message}");
      }

      return reviewLines;
    }

    public static void RollbackPostTransaction(Guid? journalGuid, Guid? aiDocTransGuid, string documentType)
    {
      try
      {
        var docType = GetDocumentType(documentType);
        // The posted journal is deleted before its capture record.
        if (journalGuid != null && journalGuid != Guid.Empty)
        {
          var invoice = GetPostedInvoice((Guid)journalGuid, docType);
          // An Unknown document type makes GetPostedInvoice return null. The resulting exception
          // is caught and logged below.
          invoice!.Delete();
        }

        if (aiDocTransGuid != null && aiDocTransGuid != Guid.Empty)
        {
          AIDocTransaction.DeleteAIDocTransaction((Guid)aiDocTransGuid);
        }
      }
      catch (RecordNotFoundException)
      {
        // Transaction is already deleted, continue.
      }
      catch (Exception ex)
      {
        ZenvatoLogFile.Instance.Exception(
          LogFile.LogCategory.AIDocCapture,
          "Error occurred while rolling back a post transaction: " + ex.Message);
      }
    }

    /// <summary>
    /// Updates the AIDC transaction status to 'Posted'.
    /// </summary>
    /// <param name="aidcTransGuid">AIDC transaction Guid.</param>
    private static bool MarkAIDCTransAsRegistered(Guid aidcTransGuid)
    {
      var success = false;
      // A missing record is logged and reported as false instead of throwing.
      if (AIDocTransaction.DoesAIDocTransactionExist(aidcTransGuid))
      {
        var aidcTrans = new AIDocTransaction();
        aidcTrans.Load(aidcTransGuid);
        aidcTrans.Status = (short)AIDocCaptureTransactionStatus.Posted;
        aidcTrans.Save();
        success = true;
      }
      else
      {
        var logMsg = $"No AIDC Transaction found to mark as registered for Guid {aidcTransGuid}.";
        ZenvatoLogFile.Instance.Error(
          LogFile.LogCategory.AIDocCapture,
          logMsg);
      }
      return success;
    }

    /// <summary>
    /// Constructs the full address of a vendor by combining address1, address2, city, state, zip and country.
    /// </summary>
    /// <param name="vendor">The vendor object containing address fields.</param>
    private static string GetFullAddress(Vendor vendor)
    {
      var cityStateZip = GetCityStateZip(vendor.City, vendor.State, vendor.Zip);

      var addressParts = new[]
      {
        vendor.Address1,
        vendor.Address2,
        cityStateZip,
        vendor.Country
      };

      // Blank parts are dropped so no empty commas appear. For example, "1 Main St", blank,
      // "Austin, TX 78701", "US" gives "1 Main St, Austin, TX 78701, US".
      return string.Join(", ", addressParts.Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    /// <summary>
    /// Combines city, state, and zip into one comma-separated string.
    /// </summary>
    /// <param name="city">The vendor's city.</param>
    /// <param name="state">The vendor's state.</param>
    /// <param name="zip">The vendor's ZIP code.</param>
    private static string GetCityStateZip(string city, string state, string zip)
    {
      var result = string.Empty;

      if (!string.IsNullOrWhiteSpace(city))
      {
        result = city.Trim();
      }

      if (!string.IsNullOrWhiteSpace(state))
      {
        // State follows the city after a comma, and zip follows after a space. For example,
        // "Austin", "TX", "78701" gives "Austin, TX 78701", and a blank city gives "TX 78701".
        result += string.IsNullOrWhiteSpace(result) ? state.Trim() : $", {state.Trim()}";
      }

      if (!string.IsNullOrWhiteSpace(zip))
      {
        result += string.IsNullOrWhiteSpace(result) ? zip.Trim() : $" {zip.Trim()}";
      }
      return result;
    }
  }
}
