/*
 * Gives the setup wizard pages one shared place for the OAuth credentials and for the data they
 * exchange with the service. Each action method builds a new sync object from the current OAuth
 * value and runs it, so replacing OAuth only affects later calls. Companies stays null until
 * LoadCompanyList runs, so the company page expects that call before it binds.
 */
using System.Collections.Generic;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.Sync;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Sage.Zenvato.BelviVan.UI
{
   public class SetupBelviVanController : IWizardController
   {
      #region private fields

      BindingAgent m_bindingAgent;
      SetupBelviVanWizardBasePageControl m_View;
      BelviVanSystemPreferences m_belviVanSysPrefs;

      #endregion

      #region constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public SetupBelviVanController(BelviVanOAuth oauth) : this(oauth, null)
      {}

      public SetupBelviVanController(BelviVanOAuth oauth, SetupBelviVanWizardBasePageControl view)
      {
         this.OAuth = oauth;
         m_View = view;
         // The binding agent is created once, for the view passed in here; the one-argument
         // constructor passes null as the view.
         m_bindingAgent = new BindingAgent(m_View);
      }

      #endregion constructors

      #region public methods

      public SetupBelviVanWizardBasePageControl View
      {
         get
         {
            return m_View;
         }
      }

      public BindingAgent CurrentBindingAgent
      {
         get
         {
            return m_bindingAgent;
         }
      }

      public BelviVanOAuth OAuth { get; set; }

      public List<BelviVanCompany> Companies { get; protected set; }
      
      public List<BelviVanTaxDataMapping> TaxCodeMapping { get; protected set; }

      public List<BelviVanTaxRate> AvailableTaxRates { get; protected set; }

      /// <summary>
      /// Creates default preferences on first read; assigning null makes the next read create a
      /// fresh default object.
      /// </summary>
      public BelviVanSystemPreferences BelviVanSysPrefs
      {
         get
         {
            if(m_belviVanSysPrefs == null)
            {
               m_belviVanSysPrefs = new BelviVanSystemPreferences();
            }
            return m_belviVanSysPrefs;
         }
         set
         {
            m_belviVanSysPrefs = value;
         }
      }

      /// <summary>
      /// Downloads the list of companies from BelviVan
      /// </summary>
      public void LoadCompanyList()
      {
         SyncCompany sc = new SyncCompany(this.OAuth);

         // Replaces the whole list, so a page that bound earlier keeps the list it received then.
         Companies = sc.DownloadCompanyList();
      }

      /// <summary>
      /// Maps PW accounts to BelviVan accounts and Uploads them
      /// </summary>
      public void MapAccounts()
      {
         SyncAccount sa = new SyncAccount(this.OAuth);

         sa.MapAndUploadProcess();
      }

      /// <summary>
      /// Maps PW Tax codes to BelviVan and Uploads the tax codes
      /// </summary>
      public void UploadTaxCodes()
      {
         SyncSalesTax sst = new SyncSalesTax(this.OAuth);

         sst.UploadTaxes();
      }
      #endregion public methods

   }
}
