using System;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BelviVan.Properties;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BelviVan.UI
{
    /// <summary>
    /// The AccountMappingDialog is a modal dialog box.
    /// The user is required to choose a local account for the connected account being displayed.
    /// </summary>
    public partial class AccountMappingDialog : ZenvatoDialog
    {
        private Account m_selectedAccount;

        /// <summary>
        /// Exposes the local account that was selected by the user.
        /// </summary>  
        public Account SelectedAccount
        {
            // Never returns null: the first read creates an empty Account, which TryLoad later
            // fills in place.
            get 
            {
                if (m_selectedAccount == null)
                {
                    m_selectedAccount = new Account();
                }
                return m_selectedAccount; 
            }
            set { m_selectedAccount = value; }
        }
                
        /// <summary>
        /// Exposes the connected account passed to the constructor.
        /// </summary>
        public BelviVanAccount S1Account
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor for the AccountMappingDialog. 
        /// </summary>        
        public AccountMappingDialog(BelviVanAccount s1Acct)
        {
            this.InitializeComponent();
            this.S1Account = s1Acct;
        }

        /// <summary>
        /// Overriden method that sets dialog's controls to the localized strings.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.AccountMappingUI.Title");
            // S1Account must be set before the dialog loads. The format string takes the account
            // number as {0} and the description as {1}.
            this.m_InformationTextBox.Text = String.Format(Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.AccountMappingUI.Information"), this.S1Account.AccountNumber, this.S1Account.AccountDescription);
            this.m_comboBoxLabel.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.AccountMappingUI.ComboBoxLabel");

            // The status image stays hidden until OnMapFailed shows it with the error icon.
            m_mapAccountImage.Hide();
        }

        private void m_HelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WebUtility.LaunchURL(Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.Error.URLs.MapAccountError"));
        }

        private void m_MapButton_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor on every path, including validation failures
            // and exceptions.
            Cursor originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try 
            {
                // If TryLoad fails for this key, nothing is shown and the dialog stays open for
                // another try.
                string acctKey = this.m_accountSDEControl.Text;

                // Check to see if the account entered by the user is valid
                if (this.SelectedAccount.TryLoad(new KeyInfo<string>(acctKey)))
                {
                    // Check to see if the account entered by the user is already matched.
                    BelviVanAcntIDMap acctMap = null;
                    // Any exception from the lookup is swallowed, so a failed lookup counts as no
                    // existing match.
                    try
                    {
                        acctMap = BelviVanAcntIDMap.LoadByAccountID(this.SelectedAccount.Guid);
                    }
                    catch (Exception) { }

                    bool mappingDone = false;

                    // Mapping exists.
                    if (acctMap != null)
                    {
                        // This is the branch where the chosen local account already has a match.
                        // The user is told, and nothing is saved.
                        ZenvatoMessageBox.Show(this,
                                                 0L,
                                                 String.Format(Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.AccountMappingDialog.AlreadyMatchedMessage"),
                                                               this.SelectedAccount.ID,
                                                               this.SelectedAccount.Description),
                                                 MessageBoxIcon.Error,
                                                 MessageBoxExButtons.None);
                        // This flag skips the save below, so one local account never gets a second
                        // match. The dialog stays open.
                        mappingDone = true;
                    }

                    if (!mappingDone)
                    {
                        // Create a mapping of the connected account guid with the selected account guid
                        BelviVanAcntIDMap map = new BelviVanAcntIDMap();
                        // Maps from the connected account's guid to the chosen local account's
                        // guid.
                        map.BelviVanAcntID = this.S1Account.AccountGuid;
                        map.AccountID = this.SelectedAccount.Guid;

                        // A connected account is matched to one local account only, since a
                        // misspelled chart of accounts could otherwise do damage.
                        if (!BelviVanAcntIDMap.DoesBelviVanAcntIDMapExist(map.BelviVanAcntID)) 
                        {
                            // Save runs before Close. If Save throws, the outer catch keeps the
                            // dialog open and shows the error state.
                            map.Save();
                            this.Close();
                        }
                        else
                        {
                            // Should not get here since an account is not mapped twice because the chart of accounts
                            // would become silly....the dominant credit and debit would flip.
                            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan.AccountMappingUI.MapError: A mapping exists unexpectedly.");
                            // The match is not saved and the dialog stays open with the error
                            // message.
                            this.OnMapFailed();
                        }
                    }
                }
            }  
            catch (Exception ex) 
            {
                // Logs the full exception text, including the stack, before switching the dialog
                // to its error state.
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, String.Format("BelviVan.AccountMappingUI.MapError: \n{0}", ex.ToString())); 
                this.OnMapFailed();
            }
            finally
            {
                Cursor.Current = originalCursor;
            }
        }

        /// <summary>
        /// Replaces the information text, so the account number and description are no longer shown
        /// after a failure.
        /// </summary>
        private void OnMapFailed() 
        {
            m_mapAccountImage.Show();
            m_mapAccountImage.Image = Images.icon_error;
            this.m_InformationTextBox.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("BelviVan.AccountMappingUI.Error");
            // The handler is still running on the UI thread, so Refresh forces the error state to
            // paint right away.
            this.Refresh();
        }
    }
}
