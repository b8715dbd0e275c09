using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using Sage.Zenvato.BelviVan.Properties;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.Zenvato.BelviVan.UI
{
  /// <summary>
  /// Page control that handles the Setup Accounts
  /// </summary>
  public partial class SetupAccountsPageControl : SetupBelviVanWizardBasePageControl
  {
    #region Fields

    /// <summary>
    /// Set on the worker thread and read on the UI thread once the worker completes; it is never
    /// reset before a retry.
    /// </summary>
    private bool m_success = false;

    #endregion

    #region Events

    /// <summary>
    /// Event to fire when the account mapping process is about to begin.
    /// </summary>
    public static event EventHandler AccountMappingStartedEvent;

    /// <summary>
    /// Event to fire when the account mapping process has completed.
    /// </summary>
    public static event EventHandler<bool> AccountMappingFinishedEvent;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public SetupAccountsPageControl()
    {
      // Must run first so the labels exist before their text is replaced with the localized
      // strings.
      InitializeComponent();
      m_lblInstructions.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupAccounts.Instructions");
      m_lblDetails.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupAccounts.Details");
      RequiredFields.Visible = false;
    }

    #endregion

    #region Methods
    /// <summary>
    /// Starts the account mapping process.
    /// </summary>
    private void StartMappingProcess()
    {
      m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.ProgressBarText");
      m_imgProgess.Image = Images.spinner_green;
      OnAccountMappingStartedEvent(this, EventArgs.Empty);
      Refresh();
      // Throws if the worker is still busy; there is no IsBusy check here, unlike on the taxes
      // page.
      m_backgroundWorker.RunWorkerAsync();
    }
    #endregion

    #region Events/Handlers

    /// <summary>
    /// Handles the backgroundWorker's DoWork event. The long runing operation of mapping accounts.
    /// </summary>
    private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        Controller.MapAccounts();
        // Reached only if MapAccounts returns without throwing.
        m_success = true;
      }
      catch(Exception ex)
      {
        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Exception, "BelviVan.SetupAccountsPageControl.MapAccountsError: \n{0}", ex.ToString());
        m_success = false;
        // Rethrows after logging so the completed handler still sees the exception in e.Error and
        // can show the right message.
        throw;
      }
    }

    /// <summary>
    /// Updates the UI
    /// </summary>
    private void UpdateUI(RunWorkerCompletedEventArgs e)
    {
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(delegate { UpdateUI(e); }));
        return;
      }
      // All three must hold for success; a false m_success with no error still counts as a
      // failure.
      if (e.Error == null && !e.Cancelled && m_success)
      {
        m_imgProgess.Image = Images.icon_success;
        m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupAccounts.MapAccountsSuccess");
      }
      else if (e.Error is WebException)
      {
        m_imgProgess.Image = Images.icon_error;
        m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Default");
        m_btnRetry.Visible = true;
      }
      else
      {
        m_imgProgess.Image = Images.icon_error;
        m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupAccounts.MapAccountsError");
      }
      Refresh();
    }

    /// <summary>
    /// Handles the backgroundWorker's RunWorkerCompleted event which indicates the long running operation has finished.
    /// </summary>
    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      UpdateUI(e);
      // Blocks the UI thread for 1.5 seconds so the final status is seen before listeners react.
      Thread.Sleep(1500);
      // Reports m_success rather than e.Error, so listeners learn of any failure, not only network
      // ones.
      OnAccountMappingFinishedEvent(this, m_success);
    }

    /// <summary>
    /// Handles the onLoad page event which begins the account mapping process.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      StartMappingProcess();
    }

    /// <summary>
    /// Helper method used to fire the AccountMappingStartedEvent.
    /// </summary>
    protected void OnAccountMappingStartedEvent(object sender, EventArgs args)
    {
      // Static event: subscribers hear from every instance of this page until they unsubscribe.
      if (AccountMappingStartedEvent != null)
        AccountMappingStartedEvent(sender, args);
    }

    /// <summary>
    /// Helper method used to fire the AccountMappingFinishedEvent.
    /// </summary>
    protected void OnAccountMappingFinishedEvent(object sender, bool success)
    {
      if (AccountMappingFinishedEvent != null)
        AccountMappingFinishedEvent(sender, success);
    }

    /// <summary>
    /// Handles the btnRetry 'Click' event, which restarts the account mapping process.
    /// </summary>
    private void m_btnRetry_Click(object sender, EventArgs e)
    {
      m_btnRetry.Visible = false;
      StartMappingProcess();
    }
    #endregion  
  }
}
