using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.UI;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using ResourceManager = Sage.Zenvato.Common.ResourceManager;

namespace Sage.Zenvato.BelviVan.Sync
{
  /// <summary>
  /// Downloads sales invoices into company transactions and splits the free-form delivery address
  /// into ship-to parts.
  /// </summary>
  public class SyncInvoices : SyncBase
  {
    /// <summary>
    /// Needs whitespace before the five digits, so a ZIP at the very start of the line does not
    /// match here and is handled by SOLO_ZIP_REGEX instead.
    /// </summary>
    protected const string ZIP_REGEX = @"\s+(\d{5})";
    protected const string SOLO_ZIP_REGEX = @"(\d{5})";
    /// <summary>
    /// Two capital letters at the very end of the text before the ZIP, preceded by spaces or
    /// commas. It is case-sensitive, so "ny" is not taken as a state.
    /// </summary>
    protected const string STATE_REGEX = @"[\s,]+([A-Z]{2})$";
    protected const int ZIP_REGULAR_LEN = 5;
    /// <summary>
    /// Five digits, the separator and four more digits: "12345-6789" is 10 characters.
    /// </summary>
    protected const int ZIP_EXTENDED_LEN = 10;
    protected const char ZIP_EXT_SEPARATOR = '-';
    protected const int ADDR_1ST_LINE = 0;
    protected const int ADDR_2ND_LINE = 1;
    protected const int ADDR_3RD_LINE = 2;
    protected const int ADDR_MIN_LINES = 2;

    public SyncInvoices(BelviVanOAuth oauth)
    {
      OAuth = oauth;
    }

    #region SyncBase Virtuals

    protected override string ResourceName { get { return @"sales_invoices"; } }
    protected override string EntityDisplayName 
    {
      get { return ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.InvoiceDisplayName"); }
    }
    protected override bool DomainContextRequired { get { return true; } }

    /// <summary>
    /// Drafts are skipped with a warning. An existing invoice is overwritten only when it is new or
    /// AllowRecordUpdate accepts the server's record.
    /// </summary>
    protected override void ProcessDownloadedEntity(Guid belviVanGuid, string entityJson)
    {
      var invoice = new BelviVanSalesInvoice();

      // Try to load an existing COMPANY transaction that matches the belviVanGuid
      invoice.TryLoad(new KeyInfo<Guid>(belviVanGuid));

      // Parse to a JSON container to allow some peeking
      var jsonObj = JObject.Parse(entityJson);
      bool isInvalid = false;

      // Check for draft invoices, which aren't full invoices
      var status = jsonObj.SelectToken(@"status.id");
      // The compare ignores case, so "draft" and "Draft" are skipped as well.
      if (status != null && string.Compare(status.ToString(), @"DRAFT", true) == 0)
        isInvalid = true;

      if (isInvalid)
      {
        // Log a warning
        DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Warning, BelviVanDownloadErrorType.None, ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.InvoiceDraftWarning"), null);
        return;
      }
      
      // Check if this is a new record or if the record is newer than the company 
      if (invoice.IsAdded || AllowRecordUpdate(jsonObj))
      {
        if (!invoice.IsAdded)
        {
          // Load only needs to fill in the transaction-level properties, so we need to
          // add in the detail lines
          invoice.SalesInvoiceDetails.DeleteAll();
        }
        else
        {
          // We need to ensure defaults got set on the transaction
          if (ARDefaults.Instance.ARAcctRecNum == 0)
            throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.MissingARAccountError));

          invoice.GLAcntNumber = ARDefaults.Instance.ARAcctRecNum;
          invoice.LoadDefaults();
        }

        // Parse the JSON and write the values to the invoice.
        JsonConvert.PopulateObject(entityJson, invoice, new JsonSerializerSettings
          {
            ContractResolver = InvoiceContractResolver.Instance
          });
        // This runs after PopulateObject, so the parsed parts are the last values written to
        // ShipTo before the save.
        ParseAndSetShippingAddress(invoice, jsonObj);
        invoice.PreSaveDetailsFixup();

        invoice.PostAndSave();

        // Voiding happens after the save because VoidInvoice works from the saved JournalGUID. It
        // is skipped when the invoice is already voided or the server gives no update date.
        if (invoice.BelviVanStatusId == @"VOID" && !invoice.IsVoided)
        {
          var updateDate = ServerRecordLastUpdated(jsonObj);

          //Void the record in company
          if (updateDate != null)
            Sage.Zenvato.Domain.Entities.SalesInvoice.VoidInvoice(CurrCompanyContext, invoice.JournalGUID, updateDate.Value.Date);
        }
      }
    }

    /// <summary>
    /// BelviVan presents shipping address as a multi-line string that we need to parse 
    /// into more specific pieces to be useful to Zenvato.
    /// </summary>
    protected void ParseAndSetShippingAddress(SalesInvoice invoice, JObject jsonObj)
    {
      // This starts false, so a missing or blank address also clears ShipTo in the finally block.
      bool matchSuccess = false;
      try
      {
        var jsonToken = jsonObj.SelectToken(@"delivery_address_free_form");
        if (jsonToken != null)
        {
          var shipTo = jsonToken.ToString();
          // Split on CRLF and remove blank lines because some blank lines may be
          // interjected when pushing the address, regardless of how many lines the
          // address actually has.
          if (!string.IsNullOrWhiteSpace(shipTo))
          {
            // "12 Main St\r\n\r\nSpringfield, IL 62701" gives two lines: the street and the city
            // line.
            var addrLines = shipTo.Split(new []{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            // Anything less than 2 lines is something we don't know how to parse
            if (addrLines.Length < ADDR_MIN_LINES)
              matchSuccess = false;

            // 2 lines is pretty common, but doesn't always mean line 1 is the street address
            else if (addrLines.Length == ADDR_MIN_LINES)
              matchSuccess = ParseAndSetCityStZip(invoice, addrLines[ADDR_2ND_LINE].Trim());

            // 3 lines is also pretty common, and we can assume the line 1 is the street and line 2 is the remainder address
            else
            {
              // With four or more lines only the first three are used, and anything after the
              // third is ignored.
              invoice.ShipTo.Address2 = addrLines[ADDR_2ND_LINE].Trim();
              matchSuccess = ParseAndSetCityStZip(invoice, addrLines[ADDR_3RD_LINE].Trim());
            }
            // This is set for both the two- and three-line cases. If the city line fails to parse,
            // the finally block discards it along with the rest of ShipTo.
            invoice.ShipTo.Address1 = addrLines[ADDR_1ST_LINE].Trim();
          }
        }
      }
      catch
      {
        // Failure here should not result in an overall invoice save failure..but,
        // we also don't want a blob of text getting inserted into the pieces.
        matchSuccess = false;
      }
      finally
      {
        // ShipTo is nulled, so a partly filled address never survives a failed parse or an
        // exception.
        if (!matchSuccess) // Usually means the addr was too weird
          invoice.ShipTo = null;
      }
    }

    /// <summary>
    /// Given an address line (which may contain more than just) the city, state,
    /// and zip; attempt to extract the values and set them in the corresponding
    /// ship-to properties of the invoice.
    /// </summary>
    protected bool ParseAndSetCityStZip(SalesInvoice invoice, string addrline)
    {
      bool matchSuccess = false;

      // First, lets split out the zip, since its close to the end and that
      // makes it easier to establish the rest of the stuff.
      Match match = Regex.Match(addrline, ZIP_REGEX, RegexOptions.IgnoreCase);
      if (match.Success)
      {
        // Everything from the match to the end is passed, so "62701-1234" keeps its extension. Any
        // other trailing text makes the ZIP invalid.
        matchSuccess = ValidateAndSetMatchedZip(invoice, addrline.Substring(match.Index));

        // We got the ZIP, but there is more data before it;
        // hopefully its City, State
        if (matchSuccess && match.Index != 0)
        {
          // Once text comes before the ZIP, success also needs a state: "Springfield 62701" fails.
          matchSuccess = false;
          // Disregard anything after the beginning of the match, we already have ZIP
          var rest = addrline.Substring(0, match.Index).Trim();
          // State is usually abbreviated at the end of the remainder
          match = Regex.Match(rest, STATE_REGEX);
          if (match.Success)
          {
            // From "Springfield, IL" the match is ", IL", trimmed to "IL", and City becomes
            // "Springfield".
            invoice.ShipTo.State = match.Value.Trim(new[] {' ', '\t', ','});
            invoice.ShipTo.City = rest.Substring(0, match.Index).Trim();
            matchSuccess = true;
          }
        }
      }

        // Lets see if its only a ZIP in our line...
        // It may be 5 digits in string which may contain something else; or,
        // it may be 5 digits and a dash and 4-digits (the rest).
      else
      {
        match = Regex.Match(addrline, SOLO_ZIP_REGEX, RegexOptions.IgnoreCase);
        // The ZIP is accepted only when the digits begin the line, as in "62701" or "62701-1234".
        if (match.Success && match.Index == 0)
          matchSuccess = ValidateAndSetMatchedZip(invoice, addrline.Substring(match.Index));
      }

      return matchSuccess;
    }
    
    /// <summary>
    /// After we've matched a 5- or 5D+4 ZIP it needs to become 5D4 or be 5.
    /// If its bad, we can't use it and mark this attempt unsuccessful.
    /// </summary>
    protected bool ValidateAndSetMatchedZip(SalesInvoice invoice, string zipToEnd)
    {
      bool matchSuccess = false;

      // Trim off whitespace, and reference first char past our 5-digit ZIP
      zipToEnd = zipToEnd.Trim();

      // 6th position in string should be ZIP_EXT_SEPARATOR, and the rest should
      // all be digits; aka ZIP+4 format
      if (zipToEnd.Length == ZIP_REGULAR_LEN ||
          (zipToEnd[ZIP_REGULAR_LEN] == ZIP_EXT_SEPARATOR &&
            zipToEnd.Length == ZIP_EXTENDED_LEN &&
            zipToEnd.Substring((ZIP_REGULAR_LEN + 1)).All(Char.IsDigit)))
      {
        invoice.ShipTo.Zip = zipToEnd;
        matchSuccess = true;
      }
      return matchSuccess;
    }

    #endregion

  }
}
