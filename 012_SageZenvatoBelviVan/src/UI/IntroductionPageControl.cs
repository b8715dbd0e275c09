using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BelviVan.UI
{
  /// <summary>
  /// Page control that handles the introduction to BelviVan setup assistant.
  /// </summary>
  public partial class IntroductionPageControl : SetupBelviVanWizardBasePageControl
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public IntroductionPageControl()
    {
      // Must run first so the labels exist before their text is replaced with the localized
      // strings.
      InitializeComponent();
      m_lblAbout.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Introduction.About");
      m_lblInstructions.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Introduction.Instructions");
      RequiredFields.Visible = false;
    }

    #endregion

    #region EventHandlers

    /// <summary>
    /// Occurs when user clicks the BelviVan Introduction link label.
    /// </summary>
    private void OnLinkLabelBelviVanIntroductionHyperlinkClick(object sender, LinkLabelLinkClickedEventArgs e)
    {     
      // Opens the address held in the resource string; the designer link area covers the first 55
      // characters of the label text.
      WebUtility.LaunchURL(ResourceManager.Instance.GetString("BelviVan.SetupWizard.Introduction.LearnMoreLink"));
    }
    #endregion    
  }
}
