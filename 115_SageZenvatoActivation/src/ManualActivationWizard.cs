/*
 * Runs a five-page manual activation wizard whose start page offers three routes. The first
 * collects and checks customer address details, then saves an activation request file to a chosen
 * folder. The second loads a returned activation file and checks it against the serial number, and
 * the third closes the wizard so online activation can be tried. ProcessOnPageChanging redirects
 * or blocks moves, ProcessOnPageChange resets and adjusts the Print, Back and Next buttons, and
 * CheckButtonPress starts printing or file validation. Customer input is filtered and checked
 * before it is copied into the shared NewCustomerInfo record that the save step writes out, and
 * WizardComplete, ActivationReady and ActivateOnline must be set before Close because
 * OnFormClosing reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using static Sage.Zenvato.Licensing.Sage50ActivationService;

namespace Sage.Zenvato.Activation
{
    #region ManualActivationWizard Dialog
    [Dialog(Sage.Zenvato.DataTypes.DialogID.MANUALACTIVATIONWIZARD)]
    [Dialog(Sage.Zenvato.DataTypes.DialogID.MANUALACTIVATIONWIZARD)]
    public class ManualActivationWizard : BaseWizardView
	#endregion
    {
        #region Constants and Fields

        /// <summary>
        /// Display name compared with the country combo text to decide whether the state drop-down
        /// or the free-text state box is used and whether the US zip and state rules apply.
        /// </summary>
        public const string UNITED_STATES_COUNTRY = "UNITED STATES";

        /// <summary>
        /// Page names matched against WizardPage.Name; they must equal the Name values set in
        /// InitializeComponent, or page switches and GetPageIndex lookups miss.
        /// </summary>
        private const string STARTPAGE = "StartPage";
        private const string EMAILFILEPAGE = "EmailFile";
        private const string CUSTOMERINFO = "CustomerInfo";
        private const string SAVETOUSB = "SaveToUSB";
        private const string LOADACTIVATIONFILE = "LoadActivationFile";

        //Sage50ActivationService.CustomerDetails
        private CustomerDetails NewCustomerInfo;

        /// <summary>
        /// Count of pages that GetPageIndex scans; it has to match the five pages added to
        /// wizard1.Pages, or the scan skips pages or indexes past the end.
        /// </summary>
        private static int NUMBEROFPAGES = 5;
        /// <summary>
        /// Zero-based index of the last page: 4 with five pages.
        /// </summary>
        private static int INDEXPAGENUMBER = NUMBEROFPAGES - 1; // 0 based indexes
        /// <summary>
        /// 1 until InitializeCustomerInfo first runs, then 0, so the customer page is filled only
        /// once per dialog.
        /// </summary>
        private int firstRun = 1;
        /// <summary>
        /// Set once a request file save attempt finishes without an exception; while it is false,
        /// entering the SaveToUSB page keeps Next disabled.
        /// </summary>
        private bool SavedActivationRequestFile = false;
        /// <summary>
        /// Serial number given to the constructor; it is shown on the customer page and passed to
        /// ManualActivationBL.ActivationFilesExist.
        /// </summary>
        private string SerialNumber = "";
        /// <summary>
        /// Path picked in the browse dialog, kept as a public copy next to the text box value.
        /// </summary>
        public string ActivationFileName = "";
        /// <summary>
        /// Created anew for each save and each validation rather than kept between them.
        /// </summary>
        private ManualActivationBL myBL;

        /// <summary>
        /// True only when the wizard closes itself; OnFormClosing then skips the cancel prompt.
        /// </summary>
        private bool WizardComplete = false;
        /// <summary>
        /// Set when the loaded activation file passes validation; maps to DialogResult.OK.
        /// </summary>
        private bool ActivationReady = false;
        /// <summary>
        /// Set when the user picks online activation; maps to DialogResult.No when ActivationReady
        /// is false.
        /// </summary>
        private bool ActivateOnline = false;

        public const string UNITED_STATES_VARIATION1 = "UNITED STATES OF AMERICA";
        public const string UNITED_STATES_VARIATION2 = "USA";
        public const string UNITED_STATES_VARIATION3 = "AMERICA";
        public const string UNITED_STATES_VARIATION4 = "US";


        // Address Validation ( like Setup Company regex express )
        private const string REGEX_WHITE_LIST_EXTENDED = @"([\w\:\[\]\""\'\/\-\+\*\@\,\;\?\!\#\.\=\(\)\s\&\`])";
        /// <summary>
        /// Each pattern matches one allowed character, and FilterInvalidCharacters keeps only the
        /// matches. The extended list above allows word characters, whitespace and common
        /// punctuation. This text list allows letters and a few symbols but no digits or periods,
        /// so a city of St. Louis 2 becomes St Louis with a trailing space.
        /// </summary>
        private const string REGEX_WHITELIST_TEXT = @"([a-zA-Z\:\(\)\""\/\-\*_\@\,\=\s])";
        /// <summary>
        /// Postal codes keep only letters, digits, periods and hyphens, so 12345 6789 becomes
        /// 123456789.
        /// </summary>
        private const string REGEX_POST_CODE = @"([a-zA-Z0-9\.\-])";


        /// <summary>
        /// Five digits or periods, optionally followed by a hyphen and four letters, digits or
        /// periods. The pattern has no anchors, so IsMatch succeeds when such a run appears
        /// anywhere in the filtered zip: 12345 and 12345-6789 match, 1234 does not.
        /// </summary>
        private const string REGEX_US_POST_CODE_LENGTH_COMPARE = @"([0-9\.]{5}\-[a-zA-Z0-9\.]{4}|[0-9\.]{5})";


        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Hooks the three wizard events, puts the warning icon on the load page, sets the banner
        /// image, and keeps the serial number for display and file checks.
        /// </summary>
        public ManualActivationWizard(string serialNumber)
        {
            this.InitializeComponent();

            this.wizard1.OnPageChanged += new PageChangeEventHandler(this.ProcessOnPageChange);
            this.wizard1.OnPageChanging += new PageChangeEventHandler(this.ProcessOnPageChanging);
            this.wizard1.OnWizardButtonClick += new WizardButtonEventHandler(this.CheckButtonPress);
            this.pictureBox1.Image = System.Drawing.SystemIcons.Warning.ToBitmap();

            this.SerialNumber = serialNumber;
            this.m_Icon.Image = ResourceManager.Instance.GetImage("ActivationBanner");
            this.m_Icon.Location = new System.Drawing.Point(0, 0);
            this.m_Icon.SizeMode = PictureBoxSizeMode.AutoSize;
        }

        /// <summary>
        /// The OnFormClosing method.
        /// </summary>
        /// <param name="e">The parameter is of type FormClosingEventArgs.</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // When the wizard closes itself, the flags pick the result: OK takes priority over No,
            // and Cancel covers a completed wizard with neither flag set.
            if (WizardComplete)
            {
                if (ActivationReady)
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else if (ActivateOnline)
                {
                    DialogResult = System.Windows.Forms.DialogResult.No;
                }
                else
                {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
            else
            {
                // Any other close, such as the title bar button, asks for confirmation; answering
                // No sets e.Cancel so the form stays open.
                if (
                    MessageBox.Show(this, ResourceManager.Instance.GetString("ManualActivationResource.CancelMessage"),
                                    "Cancel Manual Activation", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The OnLoad method.
        /// </summary>
        /// <param name="e">The parameter is of type EventArgs.</param>
        protected override void OnLoad(EventArgs e)
        {
            //Set Button Caption
            resetButtons();
            // The start page comes first and has nothing to go back to, so Back is disabled after
            // resetButtons has enabled it.
            this.wizard1.Button2.Enabled = false;

            //Parent method
            base.OnLoad(e);
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The printed text is the e-mail instructions, then a blank line, then the support
            // string from the start page's contact box.
            string header = this.EmailInstructions.Text;
            int charactersOnPage = 0;
            int linesPerPage = 0;
            string printText = "";

            // append customer support string
            string footer = this.contactCustomerService1.CustomerSupportString;
            printText = header + "\r\n\r\n" + footer;
            System.Drawing.Font printFont = new System.Drawing.Font(this.EmailInstructions.Font.ToString(), 8.5f, System.Drawing.FontStyle.Regular);

            // Sets the value of charactersOnPage to the number of characters  
            // of stringToPrint that will fit within the bounds of the page.
            e.Graphics.MeasureString(printText, printFont, e.MarginBounds.Size,
                System.Drawing.StringFormat.GenericTypographic,
                out charactersOnPage, out linesPerPage);

            // Draws the string within the bounds of the page
            e.Graphics.DrawString(printText, printFont, System.Drawing.Brushes.Black, e.MarginBounds, System.Drawing.StringFormat.GenericTypographic);


            // Remove the portion of the string that has been printed.
            printText = printText.Substring(charactersOnPage);

            // Check to see if more pages are to be printed.
            while (e.HasMorePages)
            {
                e.Graphics.DrawString(printText, printFont, System.Drawing.Brushes.Black, e.MarginBounds, System.Drawing.StringFormat.GenericTypographic);

                //Remove the portion of the string that has been printed.
                printText = printText.Substring(charactersOnPage);
            }
        }


        /// <summary>
        /// Runs for each wizard button click. Next on the load page, the last page, checks the
        /// chosen file and may close the wizard. Help on the e-mail page is the button captioned
        /// Print there, and it opens the print dialog.
        /// </summary>
        private void CheckButtonPress(object sender, WizardButtonEventArgs e)
        {
            if (wizard1.Pages[e.CurrentIndex].Name == LOADACTIVATIONFILE && e.Button == WizardButton.Next)
            {
                ValidateActivationFile();
            }
            else if (wizard1.Pages[e.CurrentIndex].Name == EMAILFILEPAGE && e.Button == WizardButton.Help)
            {
                //Print the e-mail instructions
                printDocument1.DocumentName = "Privolia Email Instructions";
                // The print dialog is bound to printDocument1, so the printer chosen there is used
                // when Print raises PrintPage.
                printDialog1.ShowHelp = true;
                printDialog1.Document = printDocument1;

                if (printDialog1.ShowDialog() == DialogResult.OK)
                {
                    printDocument1.Print();
                }
            }
        }

        /// <summary>
        /// Runs after each page change. resetButtons restores the defaults first and the switch
        /// then applies page-specific states. The order matters because unchecking the e-mail radio
        /// buttons inside resetButtons can turn Next back on through their CheckedChanged handlers.
        /// </summary>
        private void ProcessOnPageChange(object sender, PageChangeEventArgs e)
        {
            //All pages need
            resetButtons();

            switch (wizard1.Pages[e.ToPage].Name)
            {
                case STARTPAGE:
                    wizard1.Button2.Enabled = false;
                    break;
                case EMAILFILEPAGE:
                    // On the e-mail page Next waits until one of the two radio buttons is checked,
                    // and the Print button is shown.
                    wizard1.Button3.Enabled = false;
                    wizard1.Button1.Enabled = true;
                    wizard1.Button1.Visible = true;
                    break;
                case SAVETOUSB:
                    // Next stays disabled on the save page until a request file has been saved
                    // once in this dialog; after that, returning to the page leaves Next enabled.
                    if (!SavedActivationRequestFile)
                    {
                        wizard1.Button3.Enabled = false;
                    }
                    break;
                // The customer and load pages have Back enabled.
                default:
                    wizard1.Button2.Enabled = true;
                    break;
            }

            // Checked by index after the switch, so the load page ends with Next captioned
            // Activate and disabled until b_BrowsetoActivation_Click finds the selected file on
            // disk.
            if (e.ToPage == GetPageIndex(LOADACTIVATIONFILE))
            {
                wizard1.Button3.Enabled = false;
                wizard1.Button3.Text = "Activate";
            }
        }

        /// <summary>
        /// Runs before a page change and may rewrite e.ToPage to redirect or hold the move. From
        /// the start page, Next targets the customer page, and the checked radio button decides
        /// what actually happens.
        /// </summary>
        private void ProcessOnPageChanging(object sender, PageChangeEventArgs e)
        {
            #region page logic

            if (wizard1.Pages[e.FromPage].Name == STARTPAGE)
            {
                if (wizard1.Pages[e.ToPage].Name == CUSTOMERINFO)
                {
                    // Starting over prepares the customer page and lets the move go ahead.
                    if (_CreateAuthorizationFile.Checked)
                    {
                        InitializeCustomerInfo();
                    }
                    else if (_LoadActivationFile.Checked)
                    {
                        // Loading a returned file jumps straight to the last page.
                        e.ToPage = GetPageIndex(LOADACTIVATIONFILE);
                    }
                    else if (_ActivateOnline.Checked)
                    {
                        // The flags are set before Close, so OnFormClosing returns DialogResult.No
                        // without the cancel prompt.
                        WizardComplete = true;
                        ActivateOnline = true;
                        this.Close();
                    }
                }
            }
            else if (wizard1.Pages[e.FromPage].Name == EMAILFILEPAGE)
            {
                // Without the e-mail yet, the user goes back to the start page instead of on to
                // the load page.
                if (r_NotReceivedEmail.Checked)
                {
                    e.ToPage = GetPageIndex(STARTPAGE);
                }
            }

            // Leaving the customer page forward needs valid input. On failure ToPage is set to
            // FromPage, which keeps the user on the page with the error shown. Going back to the
            // start page skips the checks.
            if (wizard1.Pages[e.FromPage].Name == CUSTOMERINFO)
            {
                if (wizard1.Pages[e.ToPage].Name != STARTPAGE)
                {
                    if (!CustomerInfoValidation())
                    {
                        e.ToPage = e.FromPage;
                    }
                }
            }

            #endregion
        }


        // Find the integer value of the page name.
        private int GetPageIndex(string PageName)
        {
            // Linear scan of the first NUMBEROFPAGES pages; a name that is not found yields 0, the
            // start page. With the designer order StartPage, CustomerInfo, SaveToUSB, EmailFile,
            // LoadActivationFile, GetPageIndex(LOADACTIVATIONFILE) returns 4.
            for (int i = 0; i < NUMBEROFPAGES; i++)
            {
                if (wizard1.Pages[i].Name == PageName)
                {
                    return (i);
                }
            }
            return (0);
        }

        /// <summary>
        /// Default button state, applied on load and on every page change. Print is hidden and
        /// disabled, Back and Next are enabled with their usual captions, and both e-mail radio
        /// buttons are cleared, so the e-mail page always asks for a fresh choice.
        /// </summary>
        private void resetButtons()
        {
            wizard1.Button1.Enabled = false;
            wizard1.Button1.Visible = false;
            wizard1.Button1.Text = "Print";
            wizard1.Button2.Enabled = true;
            wizard1.Button2.Text = "Back";
            wizard1.Button3.Enabled = true;
            wizard1.Button3.Text = "Next";
            r_NotReceivedEmail.Checked = false;
            r_ReceivedEmail.Checked = false;
        }

        private void InitializeCustomerInfo()
        {
            // The body runs only on the first forward move from the start page with the start-over
            // option selected. Later visits keep the user's edits and the same NewCustomerInfo
            // instance that the save step writes out.
            if (firstRun == 1)
            {
                firstRun = 0;

                NewCustomerInfo = new Sage.Zenvato.Licensing.Sage50ActivationService.CustomerDetails();

                // The country list shows the keys of Countries.COUNTRIES, and
                // CustomerInfoValidation looks the selected text up in the same dictionary, so the
                // combo text must stay one of those keys. Drop-down widths are doubled so long
                // names fit.
                m_comboCountry.DataSource = new BindingSource(Countries.COUNTRIES.Keys, null);
                m_comboCountry.DropDownWidth = m_comboCountry.Width * 2;
                m_comboCountry.Text = ManualActivationWizard.UNITED_STATES_COUNTRY;
                m_comboState.DataSource = new BindingSource(States.STATES.Values, null);
                m_comboState.DropDownWidth = m_comboState.Width * 2;
                // No state is preselected, so a US address fails validation until one is chosen.
                m_comboState.SelectedIndex = -1;
                l_SerialNumber.Text = SerialNumber;

                this.FirstName.ChangeText("First Name");
                this.LastName.ChangeText("Last Name");

                // When a CustomerDetails.xml file exists in the data folder, the form is prefilled
                // from a ManualCustomerDetails instance.
                var filePath = ZenvatoPaths.DataPath + "CustomerDetails.xml";
                if (File.Exists(filePath))
                {
                    ManualCustomerDetails cd = new ManualCustomerDetails();

                    m_textCompanyName.Text = cd.CompanyName;
                    m_textAddress1.Text = cd.CompanyAddressLine1;
                    m_textAddress2.Text = cd.CompanyAddressLine2;
                    m_textCity.Text = cd.CompanyCity;
                    m_textZip.Text = cd.CompanyZip;
                    m_textPhone.Text = cd.PhoneNumber;
                    m_textEmail.Text = cd.EmailAddress;
                    FirstName.SetText(cd.FirstName);
                    LastName.SetText(cd.LastName);
                    // The saved country value goes through Countries.GetCountryByAbb to get the
                    // display text the combo uses.
                    m_comboCountry.Text = Countries.GetCountryByAbb(cd.CompanyCountry);

                    // Called directly so the state controls match the restored country even if
                    // setting Text raised no SelectedIndexChanged.
                    PrepareStateComboBox();

                    // Case-insensitive match: a US address restores the state into the drop-down,
                    // and any other country restores it into the text box.
                    if ( String.Compare(m_comboCountry.Text, ManualActivationWizard.UNITED_STATES_COUNTRY, true) == 0)
                    {
                        m_comboState.Text = cd.CompanyState;
                    }
                    else
                    {
                        m_textState.Text = cd.CompanyState;
                    }
                }
            }
        }

        private void PrepareStateComboBox()
        {
            // The two state controls share one position and tab index, so only one is visible and
            // enabled at a time. Choosing the US clears the text box; choosing any other country
            // clears the drop-down selection.
            if ( m_comboCountry.Text.ToUpper().Equals(ManualActivationWizard.UNITED_STATES_COUNTRY) )
            {  
                m_textState.Enabled = false;
                m_textState.Visible = false;
                m_textState.Text = "";
                m_comboState.Enabled = true;
                m_comboState.Visible = true;
            }
            else
            { 
                m_comboState.Enabled = false;
                m_comboState.Visible = false;
                m_comboState.SelectedIndex = -1;
                m_textState.Enabled = true;
                m_textState.Visible = true;
            }
        }

        /// <summary>
        /// Keeps the state controls in step with the country selection.
        /// </summary>
        private void m_comboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            PrepareStateComboBox();
        }

        private void r_NotReceivedEmail_CheckedChanged(object sender, EventArgs e)
        {
            EnableNextButton();
        }

        private void r_ReceivedEmail_CheckedChanged(object sender, EventArgs e)
        {
            EnableNextButton();
        }

        /// <summary>
        /// Shared by both e-mail radio buttons, the save button and the browse button. It only
        /// enables Next; disabling happens in ProcessOnPageChange.
        /// </summary>
        private void EnableNextButton()
        {
            wizard1.Button3.Enabled = true;
        }

        /// <summary>
        /// Writes the customer details file, then the activation request into the chosen folder. It
        /// uses NewCustomerInfo, which CustomerInfoValidation filled when the user left the
        /// customer page.
        /// </summary>
        private void b_CreateFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    myBL = new ManualActivationBL();
                    myBL.CreateCustomerDetailsFile(NewCustomerInfo);
                    myBL.CreateActivationRequestFile(saveFileDialog1.SelectedPath);
                }

                // An exception from the dialog or either write jumps to the catch and skips these
                // two lines, leaving Next disabled and SavedActivationRequestFile unchanged.
                EnableNextButton();
                SavedActivationRequestFile = true;
            }
            catch (Exception)
            {
                // The error message names the chosen folder and passes the SaveToUSB page as the
                // control to focus.
                DisplayErrorMessage(
                    String.Format(ResourceManager.Instance.GetString("ManualActivation.ErrorSavingFile"),
                                  saveFileDialog1.SelectedPath), SaveToUSB);
            }
        }

        private void b_BrowsetoActivation_Click(object sender, EventArgs e)
        {
            // The file filter comes from the resource strings; the dialog's default file name is
            // set in InitializeComponent.
            fileBrowserDialog1.Filter = ResourceManager.Instance.GetString("ManualActivationResource.ActivationFileType");

            if (fileBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                tb_ActivationFilePath.Text = fileBrowserDialog1.FileName;
                this.ActivationFileName = fileBrowserDialog1.FileName;

                // Next, captioned Activate on this page, is enabled only when the selected path
                // exists; a missing file leaves it disabled.
                if (File.Exists(tb_ActivationFilePath.Text))
                {
                    EnableNextButton();
                }
            }
        }

        /// <summary>
        /// Works on a filtered copy, so rejected input never reaches NewCustomerInfo; the cleaned
        /// fields are copied over only when every check passes. A false return comes after
        /// ValidateDialogFields has already shown its message.
        /// </summary>
        private bool CustomerInfoValidation()
        {
            CustomerDetails filteredAddressInfo = new Sage.Zenvato.Licensing.Sage50ActivationService.CustomerDetails();
            FilterInvalidAddressText(filteredAddressInfo);

            if (ValidateDialogFields(filteredAddressInfo))
            {
                NewCustomerInfo.CompanyName = filteredAddressInfo.CompanyName;
                NewCustomerInfo.AddressLine1 = filteredAddressInfo.AddressLine1;
                NewCustomerInfo.AddressLine2 = filteredAddressInfo.AddressLine2;
                NewCustomerInfo.City = filteredAddressInfo.City;

                // A US address takes the state from whichever state control is enabled; any other
                // country stores an empty state and drops the text typed in the state box.
                if (m_comboCountry.Text.ToUpper().Equals(ManualActivationWizard.UNITED_STATES_COUNTRY))
                {
                    if (m_comboState.Enabled == true)
                    {
                        NewCustomerInfo.State = m_comboState.Text;
                    }
                    else
                    {
                        NewCustomerInfo.State = m_textState.Text;
                    }
                }
                else
                {
                    NewCustomerInfo.State = String.Empty;
                }

                NewCustomerInfo.Zip = filteredAddressInfo.Zip;
                // The selected display name is looked up in Countries.COUNTRIES, and the
                // dictionary value is stored rather than the text.
                NewCustomerInfo.Country = Countries.COUNTRIES[m_comboCountry.Text];
                NewCustomerInfo.ContactFirstName = this.FirstName.GetText();
                NewCustomerInfo.ContactLastName = this.LastName.GetText();
                NewCustomerInfo.Email = m_textEmail.Text;

                // ValidateDialogFields has already emptied a phone number with disallowed
                // characters, so both an empty entry and an invalid one are stored as the string
                // 0.
                if (m_textPhone.Text == "")
                {
                    NewCustomerInfo.PhoneNumber = "0";
                }
                else
                {
                    NewCustomerInfo.PhoneNumber = m_textPhone.Text;
                }

                NewCustomerInfo.RecommenderID = String.Empty;
                // The contact address fields copy the company address; the form has no separate
                // contact address.
                NewCustomerInfo.ContactAddressLine1 = NewCustomerInfo.AddressLine1;
                NewCustomerInfo.ContactAddressLine2 = NewCustomerInfo.AddressLine2;
                NewCustomerInfo.ContactCity = NewCustomerInfo.City;
                NewCustomerInfo.ContactState = NewCustomerInfo.State;
                NewCustomerInfo.ContactZip = NewCustomerInfo.Zip;
                NewCustomerInfo.ContactCountry = NewCustomerInfo.Country;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks fields in screen order and stops at the first failure, showing its message and
        /// focusing the field. Address fields are read from the filtered copy, so text made only of
        /// disallowed characters counts as empty. Names, e-mail and phone are read straight from
        /// the controls.
        /// </summary>
        private bool ValidateDialogFields(CustomerDetails addressInfo)
        {
            if (String.IsNullOrEmpty(addressInfo.CompanyName.Trim()))
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorCompanyName"), m_textCompanyName);
                return false;
            }

            if (addressInfo.AddressLine1.Trim() == null
                || addressInfo.AddressLine1.Trim() == String.Empty)
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorAddress"), m_textAddress1);
                return false;
            }

            if (addressInfo.City.Trim() == null
                || addressInfo.City.Trim() == String.Empty)
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorCity"), m_textCity);
                return false;
            }

            // State is required only for a US address, checked on whichever state control is
            // enabled; the error focuses that same control.
            if ( m_comboCountry.Text.ToUpper().Equals(ManualActivationWizard.UNITED_STATES_COUNTRY) )
            {
                if ( (m_comboState.Enabled == true  && (m_comboState.Text == null || m_comboState.Text.Equals(String.Empty))) || 
                     (m_textState.Enabled  == true && (addressInfo.State.Trim() == null || addressInfo.State.Trim() == String.Empty)) ) 
                {
                    if (m_comboState.Enabled == true)
                    {
                        DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorState"), m_comboState);
                    }
                    else
                    {
                        DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorState"), m_textState);
                    }
                    return false;
                }
            }

            // A US zip that failed the length pattern was already emptied by
            // FilterInvalidAddressText, so it is reported here as missing.
            if (addressInfo.Zip.Trim() == null
                || addressInfo.Zip.Trim() == String.Empty)
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorZip"), m_textZip);
                return false;
            }

            if (m_comboCountry.Text == null
                || m_comboCountry.Text == String.Empty)
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorCountry"), m_comboCountry);
                return false;
            }

            //Contact First Name Validation
            if (FirstName.GetText() == null
    			|| FirstName.GetText() == String.Empty)
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorFirstName"), this.FirstName);
    			return false;
            }

            if (LastName.GetText() == null
                || LastName.GetText() == String.Empty)
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorLastName"), this.LastName);
                return false;
            }

            if (m_textEmail.Text == null
                || m_textEmail.Text == String.Empty)
            {
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorEmail"), m_textEmail);
                return false;
            }

            // Requires a local part of letters, digits, periods, underscores or hyphens, then @, a
            // domain label, and at least one dotted label after it. An address with no dot after
            // the @ fails.
            string emailValidationRegex = @"^([a-zA-Z0-9\._\-]+)@[a-zA-Z0-9_\-]+((\.[a-zA-Z0-9_\-]+)+)$";

            if (!Regex.IsMatch(m_textEmail.Text, emailValidationRegex))
            {
                Console.WriteLine("e-mail invalid");
                DisplayErrorMessage(ResourceManager.Instance.GetString("ManualActivationResource.ErrorEmailFormat"), m_textEmail);
                return false;
            }

            //Special handling of Phone number - its not required and bad formats will be cleared however bad entries won't block progress
            if (m_textPhone.Text == null
                || m_textPhone.Text == String.Empty)
            {
                m_textPhone.Text = "";
            }
            else
            {
                // A value such as (555) 123-4567 passes; 555-CALL fails the pattern and the box is
                // emptied.
                string phoneRegexPattern = @"^([0-9\+\-\.\[\]\(\)\s]*)$";

                Console.Write("{0,14}", m_textPhone.Text);
                if (!Regex.IsMatch(m_textPhone.Text, phoneRegexPattern))
                {
                    Console.WriteLine(" - invalid");
                    m_textPhone.Text = "";
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the given record from the form, keeping only whitelisted characters in each field,
        /// and returns the same instance; a null record is returned untouched.
        /// </summary>
        private CustomerDetails FilterInvalidAddressText(CustomerDetails addressInfo)
        {
            if (addressInfo != null)
            {
                addressInfo.CompanyName = FilterInvalidCharacters(m_textCompanyName.Text, REGEX_WHITE_LIST_EXTENDED);
                addressInfo.AddressLine1 = FilterInvalidCharacters(m_textAddress1.Text, REGEX_WHITE_LIST_EXTENDED);
                addressInfo.AddressLine2 = FilterInvalidCharacters(m_textAddress2.Text, REGEX_WHITE_LIST_EXTENDED);
                addressInfo.City = FilterInvalidCharacters(m_textCity.Text, REGEX_WHITELIST_TEXT);
                addressInfo.Zip = FilterInvalidCharacters(m_textZip.Text, REGEX_POST_CODE);

                // Clear a US zip code that does not have a valid length

                if (!Regex.IsMatch(addressInfo.Zip, REGEX_US_POST_CODE_LENGTH_COMPARE))
                {
                    // Only a US address loses a zip that fails the length pattern; other countries
                    // keep any filtered value.
                    if (m_comboCountry.Text.ToUpper().Equals(ManualActivationWizard.UNITED_STATES_COUNTRY))
                    {
                        addressInfo.Zip = "";
                    }
                }

                // State is filtered only when the text box is in use; with the drop-down enabled,
                // State keeps the value the new CustomerDetails started with.
                if (!m_comboState.Enabled)
                {
                    addressInfo.State = FilterInvalidCharacters(m_textState.Text, REGEX_WHITELIST_TEXT);
                }
            }

            return addressInfo;
        }

        /// <summary>
        /// Joins every single-character match in order and drops everything else, so Main St.
        /// &lt;5&gt; with the extended list becomes Main St. 5. An exception while matching, such
        /// as one for a null input, yields the literal text Invalid.
        /// </summary>
        private string FilterInvalidCharacters(string inputString, string regex)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();

            try
            {
                MatchCollection matches = Regex.Matches(inputString, regex);

                foreach (Match m in matches)
                {
                    result.Append(m.Value);
                }
            }
            catch (Exception)
            {
                result.Append("Invalid");
            }
            return result.ToString();
        }

        /// <summary>
        /// Shows a warning box, then moves focus to the offending control. Text boxes also get
        /// their text selected, combo boxes and user controls are only focused, and any other
        /// control, such as a button, is left as it is.
        /// </summary>
        private void DisplayErrorMessage(string message, Control controlWithError)
        {
            MessageBox.Show(this, message, ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            if (controlWithError is TextBox)
            {
                controlWithError.Focus();
                (controlWithError as TextBox).SelectAll();
            }

            if (controlWithError is ComboBox)
            {
                controlWithError.Focus();
            }

            if (controlWithError is UserControl)
            {
                controlWithError.Focus();
            }
        }

        /// <summary>
        /// DecompressFile unpacks the selected file into the data folder, and ActivationFilesExist
        /// runs only if that succeeds, because &amp;&amp; short-circuits. Success sets both flags
        /// before Close, so OnFormClosing returns DialogResult.OK without prompting.
        /// </summary>
        private void ValidateActivationFile()
        {
            try
            {
                myBL = new ManualActivationBL();

                if (myBL.DecompressFile(tb_ActivationFilePath.Text, ZenvatoPaths.DataPath) && myBL.ActivationFilesExist(this.SerialNumber))
                {
                    ActivationReady = true;
                    WizardComplete = true;
                    this.Close();
                }
                else
                {
                    // A false result and an exception show the same message, followed by the
                    // toll-free support number read from ContactIni; focus is not moved because
                    // the target is a button.
                    DisplayErrorMessage(
                        ResourceManager.Instance.GetString("ManualActivationResource.ValidationError") + " " + Sage.Zenvato.Common.ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSupport),
                        b_BrowsetoActivation);
                }
            }
            catch (Exception)
            {
                DisplayErrorMessage(
                    ResourceManager.Instance.GetString("ManualActivationResource.ValidationError") + " " + Sage.Zenvato.Common.ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSupport),
                    b_BrowsetoActivation);
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Controls built by InitializeComponent; the WizardPage names set there must match the
        /// page-name constants above.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WizardPage StartPage;
        private System.Windows.Forms.RadioButton _ActivateOnline;
        private System.Windows.Forms.RadioButton _LoadActivationFile;
        private System.Windows.Forms.RadioButton _CreateAuthorizationFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private WizardPage LoadActivationFile;
        private WizardPage SaveToUSB;
        private WizardPage CustomerInfo;
        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.Button b_CreateFile;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.TextBox textBox18;
        private System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.TextBox tb_ActivationFilePath;
        private System.Windows.Forms.Button b_BrowsetoActivation;
        private WizardPage EmailFile;
        private System.Windows.Forms.RadioButton r_NotReceivedEmail;
        private System.Windows.Forms.RadioButton r_ReceivedEmail;
        private System.Windows.Forms.TextBox EmailInstructions;
        private System.Windows.Forms.OpenFileDialog fileBrowserDialog1;
        private System.Windows.Forms.TextBox textBox4;
        private ContactCustomerService contactCustomerService2;
        private ContactCustomerService contactCustomerService1;
        private ContactCustomerService contactCustomerService3;
        private ContactCustomerService contactCustomerService5;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.FolderBrowserDialog saveFileDialog1;
        private SpecialTextBox LastName;
        private SpecialTextBox FirstName;
        private System.Windows.Forms.ComboBox m_comboState;
        private ContactCustomerService contactCustomerService4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox m_textAddress2;
        private System.Windows.Forms.TextBox m_textPhone;
        private System.Windows.Forms.TextBox m_textEmail;
        private System.Windows.Forms.ComboBox m_comboCountry;
        private System.Windows.Forms.TextBox m_textZip;
        private System.Windows.Forms.TextBox m_textState;
        private System.Windows.Forms.TextBox m_textCity;
        private System.Windows.Forms.TextBox m_textAddress1;
        private System.Windows.Forms.TextBox m_textCompanyName;
        private System.Windows.Forms.TextBox l_SerialNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose and when it exists;
            // base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and adds the pages to wizard1.Pages in the order StartPage,
        /// CustomerInfo, SaveToUSB, EmailFile, LoadActivationFile, which fixes the indexes 0 to 4
        /// that GetPageIndex and NUMBEROFPAGES rely on. It also makes starting over the default
        /// start-page choice and hooks the button, combo, radio and print handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualActivationWizard));
            this.StartPage = new WizardPage();
            this.contactCustomerService1 = new ContactCustomerService();
            this._ActivateOnline = new System.Windows.Forms.RadioButton();
            this._LoadActivationFile = new System.Windows.Forms.RadioButton();
            this._CreateAuthorizationFile = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.CustomerInfo = new WizardPage();
            this.LastName = new SpecialTextBox();
            this.FirstName = new SpecialTextBox();
            this.m_comboState = new System.Windows.Forms.ComboBox();
            this.contactCustomerService4 = new ContactCustomerService();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_textAddress2 = new System.Windows.Forms.TextBox();
            this.m_textPhone = new System.Windows.Forms.TextBox();
            this.m_textEmail = new System.Windows.Forms.TextBox();
            this.m_comboCountry = new System.Windows.Forms.ComboBox();
            this.m_textZip = new System.Windows.Forms.TextBox();
            this.m_textState = new System.Windows.Forms.TextBox();
            this.m_textCity = new System.Windows.Forms.TextBox();
            this.m_textAddress1 = new System.Windows.Forms.TextBox();
            this.m_textCompanyName = new System.Windows.Forms.TextBox();
            this.l_SerialNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.SaveToUSB = new WizardPage();
            this.contactCustomerService2 = new ContactCustomerService();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.b_CreateFile = new System.Windows.Forms.Button();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.LoadActivationFile = new WizardPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contactCustomerService3 = new ContactCustomerService();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.tb_ActivationFilePath = new System.Windows.Forms.TextBox();
            this.b_BrowsetoActivation = new System.Windows.Forms.Button();
            this.textBox18 = new System.Windows.Forms.TextBox();
            this.textBox17 = new System.Windows.Forms.TextBox();
            this.EmailFile = new WizardPage();
            this.contactCustomerService5 = new ContactCustomerService();
            this.r_NotReceivedEmail = new System.Windows.Forms.RadioButton();
            this.r_ReceivedEmail = new System.Windows.Forms.RadioButton();
            this.EmailInstructions = new System.Windows.Forms.TextBox();
            this.fileBrowserDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.saveFileDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.stackedBorderPanel1.SuspendLayout();
            this.wizard1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).BeginInit();
            this.StartPage.SuspendLayout();
            this.CustomerInfo.SuspendLayout();
            this.SaveToUSB.SuspendLayout();
            this.LoadActivationFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.EmailFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.BackColor = System.Drawing.SystemColors.Window;
            this.wizard1.ButtonLayout = ButtonLayout.HelpBackNext;
            this.wizard1.Controls.Add(this.StartPage);
            this.wizard1.Controls.Add(this.CustomerInfo);
            this.wizard1.Controls.Add(this.SaveToUSB);
            this.wizard1.Controls.Add(this.EmailFile);
            this.wizard1.Controls.Add(this.LoadActivationFile);
            this.wizard1.Pages.AddRange(new WizardPage[] {
            this.StartPage,
            this.CustomerInfo,
            this.SaveToUSB,
            this.EmailFile,
            this.LoadActivationFile});
            this.wizard1.SeparatorHighlightColor = System.Drawing.SystemColors.Window;
            this.wizard1.SeparatorShadeColor = System.Drawing.SystemColors.Window;
            this.wizard1.ShowButtonPanel = true;
            this.wizard1.TabIndex = 1;
            // 
            // StartPage
            // 
            this.StartPage.Controls.Add(this.contactCustomerService1);
            this.StartPage.Controls.Add(this._ActivateOnline);
            this.StartPage.Controls.Add(this._LoadActivationFile);
            this.StartPage.Controls.Add(this._CreateAuthorizationFile);
            this.StartPage.Controls.Add(this.label1);
            this.StartPage.Controls.Add(this.textBox1);
            this.StartPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StartPage.GradientBackgroundEnabled = false;
            this.StartPage.HelpID = 0;
            this.StartPage.Location = new System.Drawing.Point(0, 0);
            this.StartPage.Name = "StartPage";
            this.StartPage.PageIcon = null;
            this.StartPage.Size = new System.Drawing.Size(672, 327);
            this.StartPage.TabIndex = 1;
            this.StartPage.Title = null;
            // 
            // contactCustomerService1
            // 
            this.contactCustomerService1.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.contactCustomerService1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.contactCustomerService1.CustomerSupportString = "If you are having problems activating, you can call customer service at.";
            this.contactCustomerService1.ForeColor = System.Drawing.SystemColors.Window;
            this.contactCustomerService1.Location = new System.Drawing.Point(396, 16);
            this.contactCustomerService1.Name = "contactCustomerService1";
            this.contactCustomerService1.Size = new System.Drawing.Size(260, 64);
            this.contactCustomerService1.TabIndex = 0;
            this.contactCustomerService1.TabStop = false;
            // 
            // _ActivateOnline
            // 
            this._ActivateOnline.AutoSize = true;
            this._ActivateOnline.Location = new System.Drawing.Point(58, 265);
            this._ActivateOnline.Name = "_ActivateOnline";
            this._ActivateOnline.Size = new System.Drawing.Size(172, 17);
            this._ActivateOnline.TabIndex = 3;
            this._ActivateOnline.TabStop = true;
            this._ActivateOnline.Text = "I want to try to activate online";
            this._ActivateOnline.UseVisualStyleBackColor = true;
            // 
            // _LoadActivationFile
            // 
            this._LoadActivationFile.AutoSize = true;
            this._LoadActivationFile.Location = new System.Drawing.Point(58, 233);
            this._LoadActivationFile.Name = "_LoadActivationFile";
            this._LoadActivationFile.Size = new System.Drawing.Size(312, 17);
            this._LoadActivationFile.TabIndex = 2;
            this._LoadActivationFile.TabStop = true;
            this._LoadActivationFile.Text = "I have the activation file that was e-mailed to me from Sage";
            this._LoadActivationFile.UseVisualStyleBackColor = true;
            // 
            // _CreateAuthorizationFile
            // 
            this._CreateAuthorizationFile.AutoSize = true;
            this._CreateAuthorizationFile.Checked = true;
            this._CreateAuthorizationFile.Location = new System.Drawing.Point(58, 201);
            this._CreateAuthorizationFile.Name = "_CreateAuthorizationFile";
            this._CreateAuthorizationFile.Size = new System.Drawing.Size(247, 17);
            this._CreateAuthorizationFile.TabIndex = 1;
            this._CreateAuthorizationFile.TabStop = true;
            this._CreateAuthorizationFile.Text = "I need to start the process from the beginning";
            this._CreateAuthorizationFile.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 171);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select an option";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(20, 45);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(338, 150);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // CustomerInfo
            // 
            this.CustomerInfo.Controls.Add(this.LastName);
            this.CustomerInfo.Controls.Add(this.FirstName);
            this.CustomerInfo.Controls.Add(this.m_comboState);
            this.CustomerInfo.Controls.Add(this.contactCustomerService4);
            this.CustomerInfo.Controls.Add(this.label9);
            this.CustomerInfo.Controls.Add(this.label8);
            this.CustomerInfo.Controls.Add(this.label7);
            this.CustomerInfo.Controls.Add(this.label6);
            this.CustomerInfo.Controls.Add(this.label5);
            this.CustomerInfo.Controls.Add(this.label4);
            this.CustomerInfo.Controls.Add(this.label3);
            this.CustomerInfo.Controls.Add(this.m_textAddress2);
            this.CustomerInfo.Controls.Add(this.m_textPhone);
            this.CustomerInfo.Controls.Add(this.m_textEmail);
            this.CustomerInfo.Controls.Add(this.m_comboCountry);
            this.CustomerInfo.Controls.Add(this.m_textZip);
            this.CustomerInfo.Controls.Add(this.m_textState);
            this.CustomerInfo.Controls.Add(this.m_textCity);
            this.CustomerInfo.Controls.Add(this.m_textAddress1);
            this.CustomerInfo.Controls.Add(this.m_textCompanyName);
            this.CustomerInfo.Controls.Add(this.l_SerialNumber);
            this.CustomerInfo.Controls.Add(this.label2);
            this.CustomerInfo.Controls.Add(this.textBox2);
            this.CustomerInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomerInfo.GradientBackgroundEnabled = false;
            this.CustomerInfo.HelpID = 0;
            this.CustomerInfo.Location = new System.Drawing.Point(0, 0);
            this.CustomerInfo.Name = "CustomerInfo";
            this.CustomerInfo.PageIcon = null;
            this.CustomerInfo.Size = new System.Drawing.Size(672, 375);
            this.CustomerInfo.TabIndex = 2;
            this.CustomerInfo.Title = null;
            // 
            // LastName
            // 
            this.LastName.Location = new System.Drawing.Point(563, 135);
            this.LastName.Name = "LastName";
            this.LastName.Size = new System.Drawing.Size(97, 21);
            this.LastName.TabIndex = 9;
            // 
            // FirstName
            // 
            this.FirstName.Location = new System.Drawing.Point(460, 135);
            this.FirstName.Name = "FirstName";
            this.FirstName.Size = new System.Drawing.Size(97, 21);
            this.FirstName.TabIndex = 8;
            // 
            // m_comboState
            // 
            this.m_comboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboState.FormattingEnabled = true;
            this.m_comboState.ItemHeight = 13;
            this.m_comboState.Location = new System.Drawing.Point(215, 244);
            this.m_comboState.Name = "m_comboState";
            this.m_comboState.Size = new System.Drawing.Size(50, 21);
            this.m_comboState.TabIndex = 5;
            // 
            // contactCustomerService4
            // 
            this.contactCustomerService4.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.contactCustomerService4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.contactCustomerService4.CustomerSupportString = "If you are having problems activating, you can call customer service at.";
            this.contactCustomerService4.ForeColor = System.Drawing.SystemColors.Window;
            this.contactCustomerService4.Location = new System.Drawing.Point(396, 16);
            this.contactCustomerService4.Name = "contactCustomerService4";
            this.contactCustomerService4.Size = new System.Drawing.Size(260, 64);
            this.contactCustomerService4.TabIndex = 0;
            this.contactCustomerService4.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(413, 211);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Phone:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(409, 174);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "*E-mail:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(370, 138);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "*Contact name:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(62, 283);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "*Country:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 247);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "*City, state, zip:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(62, 174);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "*Address:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "*Company name:";
            // 
            // m_textAddress2
            // 
            this.m_textAddress2.Location = new System.Drawing.Point(124, 208);
            this.m_textAddress2.MaxLength = 200;
            this.m_textAddress2.Name = "m_textAddress2";
            this.m_textAddress2.Size = new System.Drawing.Size(200, 21);
            this.m_textAddress2.TabIndex = 3;
            // 
            // m_textPhone
            // 
            this.m_textPhone.Location = new System.Drawing.Point(460, 208);
            this.m_textPhone.MaxLength = 30;
            this.m_textPhone.Name = "m_textPhone";
            this.m_textPhone.Size = new System.Drawing.Size(200, 21);
            this.m_textPhone.TabIndex = 11;
            // 
            // m_textEmail
            // 
            this.m_textEmail.Location = new System.Drawing.Point(460, 171);
            this.m_textEmail.MaxLength = 241;
            this.m_textEmail.Name = "m_textEmail";
            this.m_textEmail.Size = new System.Drawing.Size(200, 21);
            this.m_textEmail.TabIndex = 10;
            // 
            // m_comboCountry
            // 
            this.m_comboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboCountry.FormattingEnabled = true;
            this.m_comboCountry.Location = new System.Drawing.Point(124, 280);
            this.m_comboCountry.Name = "m_comboCountry";
            this.m_comboCountry.Size = new System.Drawing.Size(200, 21);
            this.m_comboCountry.TabIndex = 7;
            this.m_comboCountry.SelectedIndexChanged += new System.EventHandler(this.m_comboCountry_SelectedIndexChanged);
            // 
            // m_textZip
            // 
            this.m_textZip.Location = new System.Drawing.Point(271, 244);
            this.m_textZip.MaxLength = 10;
            this.m_textZip.Name = "m_textZip";
            this.m_textZip.Size = new System.Drawing.Size(50, 21);
            this.m_textZip.TabIndex = 6;
            // 
            // m_textState
            // 
            this.m_textState.Location = new System.Drawing.Point(215, 244);
            this.m_textState.Name = "m_textState";
            this.m_textState.Size = new System.Drawing.Size(50, 21);
            this.m_textState.TabIndex = 5;
            // 
            // m_textCity
            // 
            this.m_textCity.Location = new System.Drawing.Point(124, 244);
            this.m_textCity.MaxLength = 40;
            this.m_textCity.Name = "m_textCity";
            this.m_textCity.Size = new System.Drawing.Size(85, 21);
            this.m_textCity.TabIndex = 4;
            // 
            // m_textAddress1
            // 
            this.m_textAddress1.Location = new System.Drawing.Point(124, 171);
            this.m_textAddress1.MaxLength = 200;
            this.m_textAddress1.Name = "m_textAddress1";
            this.m_textAddress1.Size = new System.Drawing.Size(200, 21);
            this.m_textAddress1.TabIndex = 2;
            // 
            // m_textCompanyName
            // 
            this.m_textCompanyName.Location = new System.Drawing.Point(124, 135);
            this.m_textCompanyName.MaxLength = 40;
            this.m_textCompanyName.Name = "m_textCompanyName";
            this.m_textCompanyName.Size = new System.Drawing.Size(200, 21);
            this.m_textCompanyName.TabIndex = 1;
            // 
            // l_SerialNumber
            // 
            this.l_SerialNumber.BackColor = System.Drawing.SystemColors.Window;
            this.l_SerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.l_SerialNumber.Location = new System.Drawing.Point(124, 100);
            this.l_SerialNumber.Name = "l_SerialNumber";
            this.l_SerialNumber.ReadOnly = true;
            this.l_SerialNumber.Size = new System.Drawing.Size(225, 14);
            this.l_SerialNumber.TabIndex = 0;
            this.l_SerialNumber.TabStop = false;
            this.l_SerialNumber.Text = "<serial number>";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Serial number:";
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.Window;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(24, 31);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(263, 14);
            this.textBox2.TabIndex = 0;
            this.textBox2.TabStop = false;
            this.textBox2.Text = "Please fill out the following information.";
            // 
            // SaveToUSB
            // 
            this.SaveToUSB.Controls.Add(this.contactCustomerService2);
            this.SaveToUSB.Controls.Add(this.textBox16);
            this.SaveToUSB.Controls.Add(this.b_CreateFile);
            this.SaveToUSB.Controls.Add(this.textBox15);
            this.SaveToUSB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SaveToUSB.GradientBackgroundEnabled = false;
            this.SaveToUSB.HelpID = 0;
            this.SaveToUSB.Location = new System.Drawing.Point(0, 0);
            this.SaveToUSB.Name = "SaveToUSB";
            this.SaveToUSB.PageIcon = null;
            this.SaveToUSB.Size = new System.Drawing.Size(672, 375);
            this.SaveToUSB.TabIndex = 3;
            this.SaveToUSB.Title = null;
            // 
            // contactCustomerService2
            // 
            this.contactCustomerService2.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.contactCustomerService2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.contactCustomerService2.CustomerSupportString = "If you are having problems activating, you can call customer service at.";
            this.contactCustomerService2.ForeColor = System.Drawing.SystemColors.Window;
            this.contactCustomerService2.Location = new System.Drawing.Point(396, 16);
            this.contactCustomerService2.Name = "contactCustomerService2";
            this.contactCustomerService2.Size = new System.Drawing.Size(260, 64);
            this.contactCustomerService2.TabIndex = 0;
            this.contactCustomerService2.TabStop = false;
            // 
            // textBox16
            // 
            this.textBox16.BackColor = System.Drawing.SystemColors.Window;
            this.textBox16.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox16.Location = new System.Drawing.Point(36, 120);
            this.textBox16.Multiline = true;
            this.textBox16.Name = "textBox16";
            this.textBox16.ReadOnly = true;
            this.textBox16.Size = new System.Drawing.Size(313, 46);
            this.textBox16.TabIndex = 0;
            this.textBox16.TabStop = false;
            this.textBox16.Text = "1. Plug in a USB drive\r\n\r\n2. Save the file ActivationRequest.arq to a USB drive";
            // 
            // b_CreateFile
            // 
            this.b_CreateFile.Location = new System.Drawing.Point(50, 172);
            this.b_CreateFile.Name = "b_CreateFile";
            this.b_CreateFile.Size = new System.Drawing.Size(75, 23);
            this.b_CreateFile.TabIndex = 1;
            this.b_CreateFile.Text = "Save";
            this.b_CreateFile.UseVisualStyleBackColor = true;
            this.b_CreateFile.Click += new System.EventHandler(this.b_CreateFile_Click);
            // 
            // textBox15
            // 
            this.textBox15.BackColor = System.Drawing.SystemColors.Window;
            this.textBox15.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox15.Location = new System.Drawing.Point(36, 31);
            this.textBox15.Name = "textBox15";
            this.textBox15.ReadOnly = true;
            this.textBox15.Size = new System.Drawing.Size(251, 14);
            this.textBox15.TabIndex = 0;
            this.textBox15.TabStop = false;
            this.textBox15.Text = "Save the registration file to the USB drive.";
            // 
            // LoadActivationFile
            // 
            this.LoadActivationFile.Controls.Add(this.pictureBox1);
            this.LoadActivationFile.Controls.Add(this.contactCustomerService3);
            this.LoadActivationFile.Controls.Add(this.textBox4);
            this.LoadActivationFile.Controls.Add(this.tb_ActivationFilePath);
            this.LoadActivationFile.Controls.Add(this.b_BrowsetoActivation);
            this.LoadActivationFile.Controls.Add(this.textBox18);
            this.LoadActivationFile.Controls.Add(this.textBox17);
            this.LoadActivationFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoadActivationFile.GradientBackgroundEnabled = false;
            this.LoadActivationFile.HelpID = 0;
            this.LoadActivationFile.Location = new System.Drawing.Point(0, 0);
            this.LoadActivationFile.Name = "LoadActivationFile";
            this.LoadActivationFile.PageIcon = null;
            this.LoadActivationFile.Size = new System.Drawing.Size(672, 375);
            this.LoadActivationFile.TabIndex = 4;
            this.LoadActivationFile.Title = null;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(21, 245);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 38);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // contactCustomerService3
            // 
            this.contactCustomerService3.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.contactCustomerService3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.contactCustomerService3.CustomerSupportString = "If you are having problems activating, you can call customer service at.";
            this.contactCustomerService3.ForeColor = System.Drawing.SystemColors.Window;
            this.contactCustomerService3.Location = new System.Drawing.Point(396, 16);
            this.contactCustomerService3.Name = "contactCustomerService3";
            this.contactCustomerService3.Size = new System.Drawing.Size(260, 64);
            this.contactCustomerService3.TabIndex = 0;
            this.contactCustomerService3.TabStop = false;
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.Window;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox4.Location = new System.Drawing.Point(61, 247);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(480, 36);
            this.textBox4.TabIndex = 0;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "Note: Be sure to browse to the activation file that Sage e-mailed to you, not the request file that you created earlier in the wizard.\r\n";
            // 
            // tb_ActivationFilePath
            // 
            this.tb_ActivationFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.tb_ActivationFilePath.Location = new System.Drawing.Point(21, 187);
            this.tb_ActivationFilePath.Name = "tb_ActivationFilePath";
            this.tb_ActivationFilePath.ReadOnly = true;
            this.tb_ActivationFilePath.Size = new System.Drawing.Size(399, 21);
            this.tb_ActivationFilePath.TabIndex = 2;
            // 
            // b_BrowsetoActivation
            // 
            this.b_BrowsetoActivation.Location = new System.Drawing.Point(442, 183);
            this.b_BrowsetoActivation.Name = "b_BrowsetoActivation";
            this.b_BrowsetoActivation.Size = new System.Drawing.Size(74, 27);
            this.b_BrowsetoActivation.TabIndex = 1;
            this.b_BrowsetoActivation.Text = "Browse";
            this.b_BrowsetoActivation.UseVisualStyleBackColor = true;
            this.b_BrowsetoActivation.Click += new System.EventHandler(this.b_BrowsetoActivation_Click);
            // 
            // textBox18
            // 
            this.textBox18.BackColor = System.Drawing.SystemColors.Window;
            this.textBox18.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox18.Location = new System.Drawing.Point(21, 158);
            this.textBox18.Name = "textBox18";
            this.textBox18.ReadOnly = true;
            this.textBox18.Size = new System.Drawing.Size(414, 14);
            this.textBox18.TabIndex = 0;
            this.textBox18.TabStop = false;
            this.textBox18.Text = "Browse to the location of the Sage50Activation.sma that you were e-mailed:";
            // 
            // textBox17
            // 
            this.textBox17.BackColor = System.Drawing.SystemColors.Window;
            this.textBox17.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox17.Location = new System.Drawing.Point(21, 16);
            this.textBox17.Multiline = true;
            this.textBox17.Name = "textBox17";
            this.textBox17.ReadOnly = true;
            this.textBox17.Size = new System.Drawing.Size(367, 36);
            this.textBox17.TabIndex = 0;
            this.textBox17.TabStop = false;
            this.textBox17.Text = "Once Sage has e-mailed the activation file, Sage50Activation.sma, you need to browse to the file.";
            // 
            // EmailFile
            // 
            this.EmailFile.Controls.Add(this.contactCustomerService5);
            this.EmailFile.Controls.Add(this.r_NotReceivedEmail);
            this.EmailFile.Controls.Add(this.r_ReceivedEmail);
            this.EmailFile.Controls.Add(this.EmailInstructions);
            this.EmailFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailFile.GradientBackgroundEnabled = false;
            this.EmailFile.HelpID = 0;
            this.EmailFile.Location = new System.Drawing.Point(0, 0);
            this.EmailFile.Name = "EmailFile";
            this.EmailFile.PageIcon = null;
            this.EmailFile.Size = new System.Drawing.Size(672, 375);
            this.EmailFile.TabIndex = 5;
            this.EmailFile.Title = null;
            // 
            // contactCustomerService5
            // 
            this.contactCustomerService5.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.contactCustomerService5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.contactCustomerService5.CustomerSupportString = "If you are having problems activating, you can call customer service at.";
            this.contactCustomerService5.ForeColor = System.Drawing.SystemColors.Window;
            this.contactCustomerService5.Location = new System.Drawing.Point(396, 16);
            this.contactCustomerService5.Name = "contactCustomerService5";
            this.contactCustomerService5.Size = new System.Drawing.Size(260, 64);
            this.contactCustomerService5.TabIndex = 0;
            this.contactCustomerService5.TabStop = false;
            // 
            // r_NotReceivedEmail
            // 
            this.r_NotReceivedEmail.AutoSize = true;
            this.r_NotReceivedEmail.Location = new System.Drawing.Point(41, 249);
            this.r_NotReceivedEmail.Name = "r_NotReceivedEmail";
            this.r_NotReceivedEmail.Size = new System.Drawing.Size(386, 17);
            this.r_NotReceivedEmail.TabIndex = 2;
            this.r_NotReceivedEmail.TabStop = true;
            this.r_NotReceivedEmail.Text = "I haven't received the e-mail from Sage with the file so I will try again later.";
            this.r_NotReceivedEmail.UseVisualStyleBackColor = true;
            this.r_NotReceivedEmail.CheckedChanged += new System.EventHandler(this.r_NotReceivedEmail_CheckedChanged);
            // 
            // r_ReceivedEmail
            // 
            this.r_ReceivedEmail.AutoSize = true;
            this.r_ReceivedEmail.Location = new System.Drawing.Point(41, 211);
            this.r_ReceivedEmail.Name = "r_ReceivedEmail";
            this.r_ReceivedEmail.Size = new System.Drawing.Size(545, 17);
            this.r_ReceivedEmail.TabIndex = 1;
            this.r_ReceivedEmail.TabStop = true;
            this.r_ReceivedEmail.Text = "I received the e-mail from Sage with the activation file and have it on a USB drive attached to this computer.";
            this.r_ReceivedEmail.UseVisualStyleBackColor = true;
            this.r_ReceivedEmail.CheckedChanged += new System.EventHandler(this.r_ReceivedEmail_CheckedChanged);
            // 
            // EmailInstructions
            // 
            this.EmailInstructions.BackColor = System.Drawing.SystemColors.Window;
            this.EmailInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.EmailInstructions.Location = new System.Drawing.Point(32, 33);
            this.EmailInstructions.Multiline = true;
            this.EmailInstructions.Name = "EmailInstructions";
            this.EmailInstructions.ReadOnly = true;
            this.EmailInstructions.Size = new System.Drawing.Size(624, 172);
            this.EmailInstructions.TabIndex = 0;
            this.EmailInstructions.TabStop = false;
            this.EmailInstructions.Text = resources.GetString("EmailInstructions.Text");
            // 
            // fileBrowserDialog1
            // 
            this.fileBrowserDialog1.FileName = "Sage50Activation.sma";
            this.fileBrowserDialog1.Title = "Browse for Activation File";
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Description = "Choose a location to save ActivationRequest.arq.";
            // 
            // ManualActivationWizard
            // 
            this.ClientSize = new System.Drawing.Size(682, 432);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualActivationWizard";
            this.Text = "Manual Activation";
            this.stackedBorderPanel1.ResumeLayout(false);
            this.wizard1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).EndInit();
            this.StartPage.ResumeLayout(false);
            this.StartPage.PerformLayout();
            this.CustomerInfo.ResumeLayout(false);
            this.CustomerInfo.PerformLayout();
            this.SaveToUSB.ResumeLayout(false);
            this.SaveToUSB.PerformLayout();
            this.LoadActivationFile.ResumeLayout(false);
            this.LoadActivationFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.EmailFile.ResumeLayout(false);
            this.EmailFile.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }

}
