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
  /// Page control that handles the Setup Taxes
  /// </summary>
  public partial class SetupTaxesPageControl : SetupBelviVanWizardBasePageControl
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public SetupTaxesPageControl()
    {
      // Runs first so the labels exist before their text is replaced with the localized strings.
      InitializeComponent();
      m_lblInstructions.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupTaxes.Instructions");
      m_labelDescription.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupTaxes.Description");
      m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.ProgressBarText");
      RequiredFields.Visible = false;
    }

    #endregion

    #region EventHandlers

    /// <summary>
    /// onLoad event.  Starts uploading taxes.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Upload starts as soon as the page loads, so showing the page is what kicks off the work.
      BeginUploadTaxRates();
    }

    /// <summary>
    /// Fires when uploading is complete
    /// </summary>
    public static event EventHandler<bool> MapDataCompleted;


    /// <summary>
    /// Fires when uploading has started
    /// </summary>
    public static event EventHandler MapDataStarted;

    /// <summary>
    /// Helper method used to fire the MapDataCompleted Event
    /// </summary>
    protected static void OnMapDataCompleted(object sender, bool success)
    {
      // Static event: every subscriber hears completions from any instance of this page until it
      // unsubscribes.
      if (MapDataCompleted != null)
        MapDataCompleted(sender, success);
    }

    /// <summary>
    /// Helper method used to fire the MapDataStarted event
    /// </summary>
    protected static void OnMapDataStarted(object sender, EventArgs args)
    {
      if (MapDataStarted != null)
        MapDataStarted(sender, args);
    }

    #endregion
    #region Methods

    /// <summary>
    /// Starts upload of tax rates
    /// </summary>
    public void BeginUploadTaxRates()
    {
      // If a run is still going, the call is dropped instead of throwing from RunWorkerAsync, and
      // no second started event fires.
      if (!m_backgroundWorker.IsBusy)
      {
        LoadingStartedUI();
        OnMapDataStarted(this, EventArgs.Empty);
        m_backgroundWorker.RunWorkerAsync();
      }
    }

    #endregion
    #region BelviVanBackgroundWorkerEvents

    /// <summary>
    /// BackgroundWorker's DoWork event handler.  
    /// Performs the long running operation of uploading tax rates 
    /// </summary>
    private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // Runs on a worker thread, so it must not touch controls; any exception it throws arrives as
      // e.Error in the completed handler.
      Controller.UploadTaxCodes();
    }

    /// <summary>
    /// BackgroundWorkers RunWorkerCompleted event handler.
    /// </summary>
    private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // The status icon and text are set before the sleep, so the user sees the result while the
      // UI thread is held.
      UploadingCompletedUI(e);
      // Blocks the UI thread for 1.5 seconds before listeners are told, so the result stays on
      // screen first.
      Thread.Sleep(1500);
      // Any error counts as failure here; only a run with no error is reported as a success.
      OnMapDataCompleted(this, e.Error == null);
    }

    #endregion
    #region UI Updates
    /// <summary>
    /// Updates UI elements on completion of uploading
    /// </summary>
    private void UploadingCompletedUI(RunWorkerCompletedEventArgs e)
    {
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(delegate { UploadingCompletedUI(e); }));
        return;
      }
      // Any error offers a retry; only a run with no error shows the success icon and text.
      if (e.Error != null)
      {
        m_imgProgess.Image = Images.icon_error;
        m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Default");
        m_btnRetry.Visible = true;
      }
      else
      {
        m_imgProgess.Image = Images.icon_success;
        m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupTaxes.Progress.Mapping.Success");
        m_btnRetry.Visible = false;
      }
      Refresh();
    }

    /// <summary>
    /// Update UI elements before uploading begins
    /// </summary>
    private void LoadingStartedUI()
    {
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(delegate { LoadingStartedUI(); }));
        return;
      }
      m_lblMapProgress.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.ProgressBarText");
      m_imgProgess.Image = Images.spinner_green;
      m_imgProgess.Visible = true;
      m_lblMapProgress.Visible = true;
      m_btnRetry.Visible = false;
    }
    
    #endregion

    /// <summary>
    /// Hides the button first so it cannot be clicked again while the new run starts.
    /// </summary>
    private void m_btnRetry_Click(object sender, EventArgs e)
    {
      m_btnRetry.Visible = false;
      BeginUploadTaxRates();
    }

  }
}
