using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BelviVan.Sync
{
  public class SyncSalesTax : SyncBase
  {
    #region SyncBase Virtuals

    public SyncSalesTax(BelviVanOAuth oauth)
    {
      OAuth = oauth;
      // The handler stores the server id for each uploaded tax code, so later uploads update that
      // record instead of creating another.
      RequestCompleted += SyncSalesTax_RequestCompleted;
    }

    protected override string ResourceName { get { return "tax_rates"; } }

    /// <summary>
    /// This empty override leaves requests unfiltered, so every list request covers all tax rates.
    /// </summary>
    protected override void AddListDateFilters(BelviVanRequest belviVanRequest)
    {
      // No updates available for Sales Tax Rates; so don't send any
      // date filters.
    }

    protected override void ProcessDownloadedEntity(Guid belviVanGuid, string entityJson)
    {
      // This sync only uploads and lists tax rates, so download processing throws.
      throw new NotImplementedException("SyncSalesTax.ProcessDownloadedEntity not allowed!");
    }

    protected override string EntityName { get { return "tax_rate"; } }

    protected override bool ForceTrackAsyncUpload { get { return true; } }

    #endregion

    /// <summary>
    /// Send Zenvato's Sales Tax codes (that don't have formulas) up to BelviVan,
    /// creating and updating BelviVan records as necessary.
    /// </summary>
    public void UploadTaxes()
    {
      try
      {
        StartTrackingAsyncReqs();

        BelviVanTaxRate belviVanTax;
        BelviVanTaxIDMap xref;
        var taxList = new SalesTaxCodeList();
        taxList.LoadAll();
        foreach (SalesTaxCode tax in taxList)
        {
          try
          {
            belviVanTax = BuildTaxRate(tax);
            if (belviVanTax != null)
            {
              // This returns true when a mapping exists, and then the stored id is updated.
              // Otherwise a new record is created, with the tax code passed as reference data for
              // the completion handler.
              var recordAdded = BelviVanTaxIDMap.TryLoadByTaxCodeGuid(tax.Guid, out xref);

              // Scrub the JSON for upload
              var jsonObj = JObject.Parse(JsonConvert.SerializeObject(belviVanTax));
              // Remove the ID property
              jsonObj.Remove(@"id");
              var objJson = jsonObj.ToString();

              // Create/Update the BelviVan Tax
              if (!recordAdded)
                UploadRawNewEntity(objJson, string.Empty, tax);
              else
                UpdateByGuid(xref.BelviVanTaxID, objJson);
            }
          }
          catch (WebException)
          {
            // Re-throw, this web exception could result from misconfigured
            // network proxy settings, which would result in no point
            // trying to upload Inventory items.
            throw;
          }
          catch (Exception ex)
          {
            // Any other failure is logged for this code only, and the loop moves on to the next
            // code.
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, @"BelviVan Upload failure " +
              "on Sales Tax Code {0}:\n{1}", tax.ID, ex.ToString());

            // We haven't thrown an exception, so the overall upload is still successful
          }
        }
      }
      catch (WebException ex)
      {
        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan Upload unexpected failure on Sales Tax Codes:\n{0}", ex.ToString());

        throw;
      }
      catch (Exception ex)
      {
        // Non-web failures are logged and not rethrown. FinishTrackingAsyncReqs runs in every
        // case.
        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan Upload unexpected failure on Sales Tax Codes:\n{0}", ex.ToString());
      }
      finally
      {
        FinishTrackingAsyncReqs();
      }
    }

    protected static void SyncSalesTax_RequestCompleted(object sender, BelviVanRequest e)
    {
      // Completed requests without a SalesTaxCode reference are ignored.
      var taxCode = e.ReferenceData as SalesTaxCode;

      // Store Xref if we have a TaxCode as the reference
      if (taxCode != null)
      {
        var uploadedTax = JsonConvert.DeserializeObject<BelviVanTaxRate>(e.Result);

        BelviVanTaxIDMap.UpdateTaxRateMap(uploadedTax.Id, taxCode.Guid);
      }
    }

    /// <summary>
    /// Returns null when any authority uses a formula. Otherwise the rates are summed: 4.0 and 2.5
    /// give 6.5.
    /// </summary>
    protected BelviVanTaxRate BuildTaxRate(SalesTaxCode code)
    {
      BelviVanTaxRate tax = null;
      decimal combinedPercentage = 0;

      // Look at each MiniSalesTaxAuthority and see if we've got a simple % or a formula
      bool hasFormula = false;
      foreach (var agency in code.SalesTaxAuthoritiesValidList)
      {
        var miniAgency = new MiniSalesTaxAuthority();
        miniAgency.Load(agency);
        
        if (miniAgency.Rate.UsesFormula)
        {
          hasFormula = true;
          // The loop stops at the first formula, and the partial sum is not used.
          break;
        }
        
        combinedPercentage += miniAgency.Rate.Rate1;
      }
      
      if (!hasFormula)
      {
        tax = new BelviVanTaxRate
        {
          IsVisible = true,
          IsCombinedRate = false,
          Name = code.ID,
          Agency = null,  // BelviVan uses this to designate "IsCombinedRate", prevent that!
          Percentage = combinedPercentage
        };
      }
      else
      {
        ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.BelviVan, @"BelviVan Upload skipping Sales Tax Code {0} because it contains formulas.", code.ID);
      }

      return tax;
    }

    /// <summary>
    /// Download all of the tax rate objects from BelviVan and return them
    /// in a List<T>.
    /// </summary>
    /// <returns>List<BelviVanTaxRate></returns>
    public List<BelviVanTaxRate> GetTaxRates()
    {
      var taxRates = new List<BelviVanTaxRate>();

      try
      {
        // Are we on the last page?
        bool lastPage = false;

        int currentPage = 1;

        do
        {
          // DownloadPageList sets lastPage. Pages are requested from 1 upward until it does.
          foreach (var taxRate in JsonConvert.DeserializeObject<List<BelviVanTaxRate>>(DownloadPageList(true, out lastPage, currentPage)))
          {
            // BelviVan says you won't see hidden or tax-exempt tax rate/codes from their
            // API; but it is possible to see them.  So, let's validate that we're 
            // not sending them up from our connector.
            if (taxRate.IsVisible && !taxRate.IsExempt)
              taxRates.Add(taxRate);
          }

          // Jump to the next page
          currentPage++;
        }
        while (!lastPage);

      }
      catch (Exception ex)
      {
        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan,
          string.Format("BelviVan.SyncSalesTax.GetTaxRates.  Error: \n{0}", ex.ToString()));

        // The error is logged and rethrown, so callers never receive a partial list.
        throw;
      }

      return taxRates;
    }
  }
}
