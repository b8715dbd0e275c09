/*
 * Maps the columns of a delimited import file onto 1099-DIV payee properties, previews the
 * resulting forms, and appends the payee records to an auf file. The constructor reads its
 * settings from the command line, takes the payer from the auf file's PYR line, loads the header
 * of the import file as draggable column controls, and offers to load a saved mapping. Dropping a
 * column on a drop zone creates an EmployeePropertyColumnMappings entry. GenerateTdx turns these
 * entries, plus any Literals, into the TdxFile bindings that saving, RefreshGrid and the payee
 * import all use. RefreshGrid stores the imported payees in m_employees, which both the preview
 * and the auf export read. The import reader depends on m_delimiter, so _loadImportFileColumns has
 * to run before any import.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.T99Div;
using Bratalin.NuForms.DelimitedImporter;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Text;
using BribeVio.Support;
using System.IO;
using BribeVio.Properties;
using System.Diagnostics;
using Utility;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow1099Div : Window
    {
        /// <summary>
        /// Set by the constructor to the window being built. saveMappingFile and _loadMappings
        /// reach GenerateTdx and GetImportColumns through this property, so they act on the most
        /// recently constructed window.
        /// </summary>
        public static MainWindow1099Div Instance { get; set; }

        /// <summary>
        /// A fixed value for a payee property path that no column supplies. GenerateTdx writes each
        /// one as a literal Payee binding. _loadMappings rebuilds them from any binding whose path
        /// matches no drop zone.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }

            public string LiteralValue { get; set; }
        }

        /// <summary>
        /// Mapping shows the drop zones and the source column list. Preview shows the exported form
        /// fields and the navigation control instead.
        /// </summary>
        private enum ViewModes
        {
            Mapping = 0,
            Preview = 1
        }

        /// <summary>
        /// Decides the order of the grid columns and the order in which mappings become bindings.
        /// The constructor points it at the T99Div list.
        /// </summary>
        private List<string> employeePropertyOrder;
        /// <summary>
        /// Supplies the grid headers. _getColumnHeader indexes it directly, so every non-StateItems
        /// path it receives must be a key here.
        /// </summary>
        private Dictionary<string, string> employeeColumnPrettyNames;

        /// <summary>
        /// Gives the order of the payee properties. Every entry has a matching key in the
        /// pretty-name dictionary below, which _getColumnHeader needs when _fillGrids adds a column
        /// for an unbound property.
        /// </summary>
        private List<string> T99Div_employeePropertyOrder = new List<string>() { "Rin", "TinType", "Name", "FirstName", "MiddleInitial", "LastName", "Address1", "Address2", "City", "State", "Zip", "RecptNumber", "IsFatca", "Is2ndTin", "DivOrdinaryDividends", "DivQualifiedDividends", "DivCapitalGainDist", "DivUnrecapSec1250Gain", "DivSection1202Gain", "DivCollectiblesGain", "DivSection897Dividends", "DivSection897Gain", "DivNondividendDist", "DivFederalWithheld", "DivSec199ADiv", "DivInvestmentExpenses", "DivForeignTaxPaid", "DivForeignCountry", "DivCashLiquidDist", "DivNoncashLiquidDist", "DivExemptInterestDividends", "DivSpecifiedPABInterestDividends", "CountryCode", "IsE1099", "E1099Email", "GroupId" };
        /// <summary>
        /// Display header for each property in the order list above, keyed by the same property
        /// names.
        /// </summary>
        private Dictionary<string, string> T99Div_employeeColumnPrettyNames = new Dictionary<string, string>() {
            { "Rin", "Recipient Id Num" }, { "TinType", "Tin Type" }, { "Name", "Full/Company Name" }, { "FirstName", "First Name" }, { "MiddleInitial", "MI" }, { "LastName", "Last Name" }, { "Address1", "Address 1" }, { "Address2", "Address 2" }, { "City", "City" }, { "State", "State" }, { "Zip", "Zip" }, { "RecptNumber", "Account Num" }, { "IsFatca", "FATCA" }, { "Is2ndTin", "2nd TIN not." }, { "DivOrdinaryDividends", "Total ordinary dividends" }, { "DivQualifiedDividends", "Qualified dividends" }, { "DivCapitalGainDist", "Capital gain distribution" }, { "DivUnrecapSec1250Gain", "Unrecap Sec 1250 gain" }, { "DivSection1202Gain", "Section 1202 gain" }, { "DivCollectiblesGain", "Collectibles (28%) gain" }, { "DivSection897Dividends", "Section 897 ordinay dividends" }, { "DivSection897Gain", "Section 897 capital gain" }, { "DivNondividendDist", "Nondividend distributions" }, { "DivFederalWithheld", "Federal income tax withheld" }, { "DivSec199ADiv", "Section 199A dividends" }, { "DivInvestmentExpenses", "Investment expenses" }, { "DivForeignTaxPaid", "Foreign tax paid" }, { "DivForeignCountry", "Foreign country or U.S. possession" }, { "DivCashLiquidDist", "Cash liquidation distributions" }, { "DivNoncashLiquidDist", "Noncash liquidation distributions" }, { "DivExemptInterestDividends", "Exempt-interest dividends" }, { "DivSpecifiedPABInterestDividends", "Specified private activity bond interest dividends" }
            ,{ "CountryCode", "Country" },
            {"IsE1099","E1099"},
            {"E1099Email","e1099 Email"},
            { "GroupId","Group ID"},
         };

        /// <summary>
        /// Set from the "data" argument or from File &gt; load import file. Both the column loader
        /// and the payee importer read the file at this path.
        /// </summary>
        private string m_importFilePathName = "";
        /// <summary>
        /// Read once at startup for the PYR payer line, then opened for append when mapping is
        /// complete.
        /// </summary>
        private string m_aufFilePathName = "";
        /// <summary>
        /// Passed as the starting location to the open, save and delete mapping dialogs.
        /// </summary>
        private string m_mappingFilePath = "";
        /// <summary>
        /// The company fields are filled from the PYR line of the auf file and copied into m_payer
        /// by _doStartup. They stay empty when no PYR line is found.
        /// </summary>
        private string m_CompanyName = "";
        private string m_CompanyAddress1 = "";
        private string m_CompanyAddress2 = "";
        private string m_CompanyCity = "";
        private string m_CompanyState = "";
        private string m_CompanyZip = "";
        private string m_CompanyEin = "";
        /// <summary>
        /// Stored upper-cased. One specific code swaps the window title and the welcome text.
        /// </summary>
        private string m_vendor = "";
        /// <summary>
        /// Handed to LogWriter as soon as the "log" argument is parsed.
        /// </summary>
        public string m_logFilePathName = "";

        /// <summary>
        /// Built once in _doStartup and shared by the form exporter used in preview and by the auf
        /// exporter.
        /// </summary>
        private Payer m_payer;
        /// <summary>
        /// Replaced on every RefreshGrid call. Preview pagination and the auf export both work from
        /// whatever it held at that moment.
        /// </summary>
        private List<T99DivEmployee> m_employees;

        /// <summary>
        /// Changes only after a switch succeeds, so a refused switch to Preview leaves it at
        /// Mapping.
        /// </summary>
        private ViewModes m_viewMode;
        /// <summary>
        /// Either tab or comma, chosen from the header line by _loadImportFileColumns and reused by
        /// _importEmployees.
        /// </summary>
        private char m_delimiter;
        /// <summary>
        /// Zero means the "year" argument was missing, which stops startup.
        /// </summary>
        private int m_year;
        /// <summary>
        /// Makes the welcome message appear only once. It also gates Window_SizeChanged, so resizes
        /// before the welcome are not counted.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// Set when a drag changes the number of mapped columns or when SetMappingNotSaved is
        /// called. Cleared by saving, clearing or loading mappings. While it is set, closing the
        /// window or completing the mapping prompts to save.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// When true, Window_Closing skips the "are you sure" prompt. It is set before every
        /// deliberate shutdown.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Becomes true on the first size change after the welcome message. From then on
        /// Window_LayoutUpdated stops forcing the width.
        /// </summary>
        private bool m_bSizeChanged = false;
        /// <summary>
        /// True only while the constructor runs _doStartup and the first RefreshGrid. It is public
        /// so other code can tell the initial load apart from later user actions.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        /// <summary>
        /// Fixed-value bindings. _clearMappings replaces this list with an empty one, and
        /// _loadMappings refills it from a mapping file.
        /// </summary>
        public List<Literal> Literals { get; set; }

        /// <summary>
        /// The order of steps matters. The controls must exist before they are resized or switched.
        /// The command line must be parsed before any path is read. The company fields must be
        /// loaded before _doStartup builds m_payer from them.
        /// </summary>
        public MainWindow1099Div()
        {
            Instance = this;
            Literals = new List<Literal>();

            this.InitializeComponent();

            // Keeps the designed size from exceeding the primary screen in either direction.
            if (Width > SystemParameters.PrimaryScreenWidth)
            {
                Width = SystemParameters.PrimaryScreenWidth;
            }

            if (Height > SystemParameters.PrimaryScreenHeight)
            {
                Height = SystemParameters.PrimaryScreenHeight;
            }

            // Mapping mode needs no Rin check, so this switch always succeeds.
            _setViewMode(ViewModes.Mapping);

            employeePropertyOrder = T99Div_employeePropertyOrder;
            employeeColumnPrettyNames = T99Div_employeeColumnPrettyNames;

            Utility.CommandLine.Parse(Environment.GetCommandLineArgs());

            CommandLineTokenizer c1099T = new CommandLineTokenizer();
            Console.WriteLine("Command Line Arguments:");
            c1099T.Tokenize(Environment.CommandLine);

            // Each pair is echoed to the console. "year" is matched case-sensitively; the other
            // keys are lower-cased before comparing, and unknown keys are ignored.
            foreach (KeyValuePair<string, string> keyvaluepair in c1099T.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", keyvaluepair.Key, keyvaluepair.Value));

                if (keyvaluepair.Key == "year")
                {
                    // Convert.ToInt32 throws a FormatException on a non-numeric year.
                    m_year = Convert.ToInt32(keyvaluepair.Value);
                }
                else if (keyvaluepair.Key.ToLower() == "auf")
                {
                    // Whitespace is trimmed first so that the surrounding quotes sit at the ends
                    // and can be stripped. For example, ` "in.auf" ` becomes `in.auf`. TrimStart
                    // and TrimEnd remove every leading and trailing quote, not just one.
                    m_aufFilePathName = keyvaluepair.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart('"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('"');
                }
                else if (keyvaluepair.Key.ToLower() == "data")
                {
                    m_importFilePathName = keyvaluepair.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('"');
                }
                else if (keyvaluepair.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = keyvaluepair.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('"');
                }
                else if (keyvaluepair.Key.ToLower() == "vendor")
                {
                    m_vendor = keyvaluepair.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('"');
                    m_vendor = m_vendor.TrimEnd('"');
                    // Upper-casing makes the later vendor comparisons case-insensitive.
                    m_vendor = m_vendor.ToUpper();
                }
                else if (keyvaluepair.Key.ToLower() == "log")
                {
                    m_logFilePathName = keyvaluepair.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart('"');
                    m_logFilePathName = m_logFilePathName.TrimEnd('"');
                    // The log file is set during parsing, ahead of the startup entries written
                    // below.
                    LogWriter.SetLogFile(m_logFilePathName);
                }
            }

            LogWriter.LogWriteInfo("================================================================================ ");
            LogWriter.LogWriteInfo("[MappingTool] Starting MappingTool");
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "year", m_year));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "auf", m_aufFilePathName));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "data", m_importFilePathName));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "mapping", m_mappingFilePath));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "vendor", m_vendor));

            // Year, auf, data and mapping are required; vendor and log are optional. Setting the
            // complete flag means Window_Closing, should it run during the shutdown, skips its
            // confirmation prompt.
            if ((m_year == 0) || (m_aufFilePathName == "") || (m_importFilePathName == "") || (m_mappingFilePath == ""))
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                MessageBox.Show("Command line parameters are incomplete", "1099 Importer", MessageBoxButton.OK, MessageBoxImage.Error);
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }
            // For this one vendor code the title is replaced. The same code also changes the
            // welcome text in MainWindow_Activated.
            if(m_vendor == "BGT048")
            {
                Instance.Title = "Partner eTax Portal";
            }

            // If the auf file has no PYR line, the company fields stay empty strings and the payer
            // is built from them.
            _loadCompanyPayerInfo();

            // Marks the startup load, which ends after the first grid refresh below.
            m_bInitialLoadInProgress = true;

            if (_doStartup() == false)
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }
            // Builds bindings from whatever mapping startup loaded, which may be none, then
            // imports the payees and fills both grids.
            RefreshGrid();

            m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Lets other code mark the mapping as changed, so closing or completing will offer to
        /// save.
        /// </summary>
        public void SetMappingNotSaved()
        {
            m_bMappingNotSaved = true;
        }

        public int GetFilingYear()
        {
            return m_year;
        }

        /// <summary>
        /// Builds the payer, checks for the required data file, loads the tax types for the filing
        /// year, reads the import header, and then offers to load a previous mapping. It returns
        /// false when the data file is missing or the import file is empty. Cancelling the mapping
        /// dialog still returns true, with no mappings loaded.
        /// </summary>
        private bool _doStartup()
        {
            // CompanyZipExt is always empty; the other fields come from the PYR line.
            m_payer = new Payer()
            {
                CompanyName = this.m_CompanyName,
                CompanyAddress1 = this.m_CompanyAddress1,
                CompanyAddress2 = this.m_CompanyAddress2,
                CompanyCity = this.m_CompanyCity,
                CompanyState = this.m_CompanyState,
                CompanyZip = this.m_CompanyZip,
                CompanyZipExt = "",
                CompanyEin = this.m_CompanyEin
            };

            // These labels on the drop zone layer stand in for the company fields, which are not
            // mapped from the file.
            dropZoneLayer.CCompanyEin.Content = "This will be entered in";
            dropZoneLayer.ExtraInfo.Content = "the company setup later.";
            dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

            // The data file must sit in the application's base directory; startup stops when it is
            // absent.
            string strFilePath = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";

            if (!File.Exists(strFilePath))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n" + strFilePath, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // Must run before any mapping is loaded, because _loadMappings ends with
            // ResetTaxTypes, which edits TaxTypes.Instance.
            TaxTypes.InitLoadSqlItems(m_year.ToString());

            // The columns must be in place first, because _loadMappings checks a mapping file
            // against them and looks its columns up by name.
            if (_loadImportFileColumns() == false) return false;

            //After loading the file columns, let's open the file chose dialog,
            //where user can choose a previous mapping and load it up.
            Support.OpenMappingFileDialog openMappingFile = new Support.OpenMappingFileDialog();
            string path;
            // The dialog starts at the mapping path and returns the chosen file through path.
            bool isok = openMappingFile.ShowDialog(m_mappingFilePath, out path, "1099");
            if (isok == true)
            {
                // A mapping is loaded only when the user picked the "select previous" option and
                // the file exists; otherwise mapping starts empty.
                if (openMappingFile.radBtnSelectPrevious.IsChecked == true &&
                    System.IO.File.Exists(path))
                {
                    _loadMappings(path);
                }
                //The reason this is here. is that we want an unsaved mappings flag only if after when they close the program.
                //So set it to false here, otherwise after seeying the window, it would always show a prompt when trying to close
                //the program.
                m_bMappingNotSaved = false;
            }
            return true;
        }

        #region Tools Menu

        /// <summary>
        /// Returns false only when the user cancels or backs out of the save dialog. "No" returns
        /// true without saving. Callers treat false as "stay open".
        /// </summary>
        bool saveMappingDataPrompt()
        {
            MessageBoxResult result = MessageBox.Show("Would you like to save a copy of mapping data?", "1099 Importer", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);

            if (result == MessageBoxResult.Yes)
            {
                if (saveMappingFile() == false)
                {
                    return false;
                }
            }
            else if (result == MessageBoxResult.Cancel)
                return false;
            return true;
        }

        /// <summary>
        /// Saves the current mappings.
        /// </summary>
        public bool saveMappingFile()
        {
            // The dialog supplies the target path. The file is built from the current drop zones
            // and literals and written under the "1099_DIV_IMPORT" name.
            var dialog = new Support.SaveMappingFileDialog();
            string strPath = "";
            bool bOK = dialog.ShowDialog(m_mappingFilePath, out strPath, "1099");
            if (bOK == true)
            {
                TdxFile outputFile = Instance.GenerateTdx();
                var writer = new TdxWriter();
                writer.Save(outputFile, "1099_DIV_IMPORT", strPath);

                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                m_bMappingNotSaved = false;
            }
            // Returns the dialog result; the unsaved flag is cleared only when a file was actually
            // written.
            return bOK;
        }

        /// <summary>
        /// Deletes the mapping file chosen in the dialog. It returns false when the dialog is
        /// cancelled or the delete throws.
        /// </summary>
        public bool deleteMappingFile()
        {
            var dialog = new Support.DeleteMappingFileDialog();
            string strPath = "";
            bool bOK = dialog.ShowDialog(m_mappingFilePath, out strPath, "1099");
            if (bOK == true)
            {
                // File.Delete does not throw for a file that does not exist, so a missing file
                // still reports success. Any other exception shows an error and returns false.
                try
                {
                    System.IO.File.Delete(strPath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                MessageBox.Show("Mappings have been deleted.", "Delete Mapping", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            return bOK;
        }

        #endregion

        /// <summary>
        /// Switching to Preview requires the Rin drop zone to hold at least one mapping. Otherwise
        /// a message is shown and the mode, the buttons and m_viewMode stay as they were. Mapping
        /// mode has no condition.
        /// </summary>
        private void _setViewMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.Mapping)
            {
                _showMappingInterface();
                // Enable buttons only when on mapping mode.
                btnClearMapping.IsEnabled = true;
                btnOpenMapping.IsEnabled = true;
            }
            else
            {
                // Counts mapping entries in the Rin drop zone, not the columns inside them.
                if (!dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
                {
                    MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // Pagination runs first, so the preview shows the payees from the last
                // RefreshGrid.
                _showPreviewInterface();
                // Disable buttons only when on preview mode.
                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }

            m_viewMode = viewMode;
        }

        /// <summary>
        /// Only the drop zones and the source column list are visible, and the host scrolls
        /// vertically.
        /// </summary>
        private void _showMappingInterface()
        {
            dropZoneLayer.Visibility = Visibility.Visible;
            staticLayer.Visibility = Visibility.Collapsed;
            fieldLayer.Visibility = Visibility.Collapsed;
            navControl.Visibility = Visibility.Collapsed;
            SourceColumns.Visibility = Visibility.Visible;
            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }

        /// <summary>
        /// Exports m_employees into form pages before showing the form layers and the navigation
        /// control, and hides the source column list.
        /// </summary>
        private void _showPreviewInterface()
        {
            _paginatePayees();

            dropZoneLayer.Visibility = Visibility.Collapsed;
            staticLayer.Visibility = Visibility.Visible;
            fieldLayer.Visibility = Visibility.Visible;
            navControl.Visibility = Visibility.Visible;
            SourceColumns.Visibility = Visibility.Collapsed;
            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Scans the tab-delimited auf file for the first line whose first field is "PYR" in any
        /// case. It takes the EIN from field 1, the name from field 2, and the address, city, state
        /// and zip from fields 8 to 12. Lines with one field are skipped. A PYR line with fewer
        /// than 13 fields makes GetValue throw an IndexOutOfRangeException.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (StreamReader sr = new StreamReader(m_aufFilePathName))
            {
                while (sr.EndOfStream == false)
                {
                    string[] columns = sr.ReadLine().Split("\t".ToCharArray());

                    if (columns.Length > 1)
                    {
                        if (columns.GetValue(0).ToString().ToUpper() == "PYR")
                        {
                            m_CompanyEin = columns.GetValue(1).ToString();
                            m_CompanyName = columns.GetValue(2).ToString();
                            m_CompanyAddress1 = columns.GetValue(8).ToString();
                            m_CompanyAddress2 = columns.GetValue(9).ToString();
                            m_CompanyCity = columns.GetValue(10).ToString();
                            m_CompanyState = columns.GetValue(11).ToString();
                            m_CompanyZip = columns.GetValue(12).ToString();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the header line of the import file, picks the delimiter, makes repeated column
        /// names unique, and rebuilds the draggable column controls in the left panel. It returns
        /// false only for an empty file.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader sr = new StreamReader(m_importFilePathName))
            {
                // Only the header line decides the delimiter. If it has no tab, the file is
                // treated as comma-separated. An empty file gives a null line and no columns.
                string firstLine = sr.ReadLine();
                if (firstLine == null)
                    return false;

                // Tab is tried first. For example, "Id\tName\tAmt" gives three columns and keeps
                // the tab delimiter.
                string[] columns = firstLine.Split("\t".ToCharArray());

                m_delimiter = '\t';

                // A single column after the tab split means the comma delimiter is used. A file
                // with one column and no commas ends up here too, and still yields one column.
                if (columns.Length == 1)   // columns separated by commas, not tabs
                {
                    columns = firstLine.Split(",".ToCharArray());
                    m_delimiter = ',';

                    // The header is parsed again by DelimitedDataReader. When that yields a
                    // record, its values replace the plain comma split.
                    var reader = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, "");
                    if (reader.IsAtEof == false)
                    {
                        var delimitedLine = reader.GetNextItem();
                        int nColumns = delimitedLine.Count;
                        string[] columnsArray = new string[nColumns];
                        for (int i = 0; i < nColumns; i++)
                        {
                            var indexedValue = delimitedLine.ElementAt(i);
                            columnsArray[i] = indexedValue.Value;
                        }
                        columns = columnsArray;
                    }
                    reader.Dispose();
                }

                // The counter is captured by the lambda. The collection constructor enumerates the
                // columns once, in order, so they get indexes 0 to n-1 in file order.
                int index = 0;
                var importColumns = new ObservableCollection<ImportColumn>(
                    columns.Select(c => new ImportColumn()
                    {
                        ColumnIndex = index++,
                        ColumnName = c
                    }));

                SourceColumns.Children.Clear();

                // Duplicate names are renamed because bindings and _loadMappings find columns by
                // name, using Single. The first occurrence keeps its name and later ones get "
                // (2)", " (3)" and so on. For example, A, B, A, A becomes A, B, A (2), A (3). Once
                // renamed, the later columns no longer count as duplicates.
                foreach (ImportColumn column in importColumns)
                {
                    if (importColumns.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        int index2 = 2;
                        for (int i = column.ColumnIndex + 1; i < importColumns.Count(); i++)
                        {
                            ImportColumn importColumn2 = importColumns.ElementAt(i);
                            if (importColumn2.ColumnName == column.ColumnName)
                            {
                                importColumn2.ColumnName = importColumn2.ColumnName + " (" + index2.ToString() + ")";
                                index2++;
                            }
                        }
                    }
                }

                // Each column becomes a control whose DataContext is the ImportColumn, with a
                // tooltip showing the full name. Mouse-down records where a drag starts and
                // mouse-move starts it.
                foreach (var c in importColumns)
                {
                    var ic = new ImportColumnControl()
                    {
                        DataContext = c,
                        Margin = new Thickness(5, 5, 5, 5)
                    };
                    var toolTip = new ToolTip();
                    toolTip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    toolTip.HorizontalOffset = 10;
                    toolTip.VerticalOffset = 10;
                    var toolTipTextBlock = new TextBlock();
                    toolTipTextBlock.Text = c.ColumnName;
                    toolTip.Content = toolTipTextBlock;
                    ic.ToolTip = toolTip;
                    ic.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    ic.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;

                    SourceColumns.Children.Add(ic);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads every data row with the current delimiter and converts each through the bindings
        /// into a T99DivEmployee, in file order. The reader is created with false where the header
        /// pass uses true.
        /// </summary>
        private List<T99DivEmployee> _importEmployees(TdxFile tdxFile)
        {
            var payeeReader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, "");
            var W2Employees = new List<T99DivEmployee>();

            while (!payeeReader.IsAtEof)
            {
                var delimitedLine = payeeReader.GetNextItem();
                var employee = new DelimitedPayeeImportConverter<T99DivEmployee>().Convert(delimitedLine, tdxFile.Bindings);
                W2Employees.Add(employee);
            }
            return W2Employees;
        }

        /// <summary>
        /// Synchronizes the grid with the latest mappings from the tdx file.
        /// </summary>
        public void RefreshGrid()
        {
            // The bindings are regenerated first, so the imported payees and the grid columns both
            // reflect the current drop zones and literals.
            TdxFile tdxFile = this.GenerateTdx();
            m_employees = _importEmployees(tdxFile);
            _fillGrids(tdxFile, m_employees);
        }

        /// <summary>
        /// Splits the columns between two grids. A column goes to the left grid when Payee has a
        /// property of that exact name, and to the right grid otherwise. Columns follow the
        /// property order, then the state items. An unbound simple property gets an empty column;
        /// each bound property gets one column per binding. Every row keeps the payee and a value
        /// for every Payee binding, keyed by binding name.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<T99DivEmployee> payees)
        {
            var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            var leftGridView = (GridView)leftGrid.View;
            leftGridView.Columns.Clear();

            var rightGridView = (GridView)rightGrid.View;
            rightGridView.Columns.Clear();

            //since the employeepropertyorder has no stateitems, we'll add these.
            List<string> tmpList = employeePropertyOrder.ToList();
            tmpList.Add("StateItems");

            foreach (string propertyName in tmpList)
            {
                List<DelimitedImportBinding> propertyBindings = null;

                if (propertyName.EndsWith("Items"))
                {
                    // For collections, the name matches as a prefix, so every state binding is
                    // collected and sorted by path.
                    propertyBindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    propertyBindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).OrderBy(b => b.PropertyExpr).ToList();
                }

                // The TaxType and StateCode parts of collection bindings are hidden from the grid,
                // but they are still written into each row's values below.
                propertyBindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));

                // An unbound collection adds nothing, while an unbound simple property still gets
                // an empty placeholder column.
                if (propertyBindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                    {
                        _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                    }
                }
                else
                {
                    _addGridColumns(propertyBindings);
                }
            }

            var gridData = payees.Select(p =>
            {
                var row = new T99DivGridRow { Employee = p };
                foreach (var binding in payeeBindings)
                {
                    // Keyed the same way as the cell template binding, through _getBindingName, so
                    // every column finds its value.
                    row.ColumnValues[_getBindingName(binding.PropertyExpr)] = _getEmployeeValue(p, binding.PropertyExpr);
                }
                return row;
            })
            .ToList();

            // There seems to be some problem with the rendering of the grids if I reset the data context, instead
            // I'm just going to numb-out the grids if no data or columns exist for the grid.
            leftGrid.DataContext = null;
            if (leftGridView.Columns.Count > 0)
                leftGrid.DataContext = gridData;

            rightGrid.DataContext = null;
            if (rightGridView.Columns.Count > 0)
                rightGrid.DataContext = gridData;
        }   // _fillGrids

        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (DelimitedImportBinding binding in bindings)
            {
                _addGridColumn(_getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Builds each cell template from XAML text, because the cell needs an indexed binding into
        /// ColumnValues. Columns without data show an empty bordered cell. A column goes to the
        /// left grid only when Payee declares a public property with exactly this name. A
        /// StateItems path, which contains brackets, never matches, so it always lands in the right
        /// grid.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            // A lot of trouble because Binding is not allowed on index... go check it out.
            // http://stackoverflow.com/questions/1617156/wpf-dynamic-mapping-to-identifiers-in-a-data-dictionary-in-xaml

            string cellTemplateXaml = "";

            if (hasData == false)
            {
                cellTemplateXaml = $@"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }
            else
            {
                // The doubled braces in the interpolated string become literal braces. For the
                // binding name "CAWages" this gives Text="{Binding ColumnValues[CAWages]}".
                cellTemplateXaml = $@"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""{{Binding ColumnValues[{ _getBindingName(propertyExpr) }]}}""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }

            GridView leftGridView = (GridView)leftGrid.View;
            GridView rightGridView = (GridView)rightGrid.View;
            GridView _G = null;

            PropertyInfo p = typeof(Payee).GetProperty(propertyExpr);
            if (p != null)
                _G = leftGridView;
            else
                _G = rightGridView;

            _G.Columns.Add(new GridViewColumn()
            {
                Header = heading,
                CellTemplate = (DataTemplate)XamlReader.Parse(cellTemplateXaml)
            });
        }

        /// <summary>
        /// Keeps the right grid on the same row. In preview mode it also sends the row's Rin to the
        /// navigation control so that control can follow the selection.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            if (m_viewMode == ViewModes.Mapping)
                return;

            // Update nav control with the selected Rin if in preview mode
            var selectedRow = (T99DivGridRow)leftGrid.SelectedItem;
            // In preview mode the selected row's Rin is passed to the navigation control. A
            // cleared selection has no row to show.
            if (selectedRow == null)
                return;
            var rin = selectedRow.ColumnValues["Rin"];
            navControl.SelectedTin = rin;
        }

        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Assigning the item that is already selected raises no further change, so the two
            // selection handlers do not bounce back and forth.
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(false);
        }

        private void rightGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(false);
        }

        private void leftGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(true);
        }

        private void leftGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(true);
        }

        /// <summary>
        /// Copies only the vertical offset. True copies the left grid's offset onto the right grid;
        /// false copies the right grid's offset onto the left.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            var gridToSyncFrom = doSyncRightToLeft ? leftGrid : rightGrid;
            var gridToSyncTo = doSyncRightToLeft ? rightGrid : leftGrid;

            ScrollViewer scrollViewer = (ScrollViewer)_getScrollViewer(gridToSyncFrom);
            ScrollViewer scrollViewer1 = (ScrollViewer)_getScrollViewer(gridToSyncTo);
            scrollViewer1.ScrollToVerticalOffset(scrollViewer.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search through the visual tree. It returns the first ScrollViewer found,
        /// which may be o itself, or null when there is none.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer
            if (o is ScrollViewer)
            { return o; }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = VisualTreeHelper.GetChild(o, i);

                var result = _getScrollViewer(child);
                if (result == null)
                {
                    continue;
                }
                else
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// A plain property name splits into one part. A collection path such as
        /// "StateItems[Code=CA]/Wages" splits into four: StateItems, Code, CA and Wages.
        /// </summary>
        private string _getEmployeeValue(T99DivEmployee employee, string propertyExpr)
        {
            string[] propertyComponents = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);

            if (propertyComponents.Length == 1)
                return typeof(T99DivEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            else
                return _getCollectionValue(employee, propertyComponents[0], propertyComponents[1], propertyComponents[2], propertyComponents[3]);
        }

        /// <summary>
        /// Uses reflection to get the collection and its Count. It finds the indexer through the
        /// type's DefaultMemberAttribute, which List&lt;T&gt; names "Item". It walks the items in
        /// order, compares each item's formatted selector value with the selection text, and
        /// returns the named property of the first match. It returns an empty string when no item
        /// matches.
        /// </summary>
        private string _getCollectionValue(T99DivEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            //get the collectionName object
            PropertyInfo collectionProperty = employee.GetType().GetProperty(collectionName);
            object collection = collectionProperty.GetValue(employee, null);

            //get the count
            PropertyInfo countProperty = collection.GetType().GetProperty("Count");
            int count = (int)countProperty.GetValue(collection, null);

            //get the indexer
            DefaultMemberAttribute attribute = (DefaultMemberAttribute)
                                (collection.GetType().GetCustomAttributes(
                                        typeof(DefaultMemberAttribute), true)[0]);
            string s = attribute.MemberName;
            PropertyInfo indexer = collection.GetType().GetProperty(s);

            for (int i = 0; i < count; i++)
            {
                object item = indexer.GetValue(collection, new object[] { i });

                string selectorValue = TypeExtensions.GetValueAsNuFormFormattedString(item.GetType().GetProperty(selectorProperty), item);

                if (selectorValue == selection)
                {
                    return item.GetType().GetValueAsNuFormFormattedString(item, propertyName);
                }
            }

            return "";
        }

        private string _getBindingName(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemBindingName(propertyPath);
            }
            return propertyPath;
        }

        /// <summary>
        /// Splitting without removing empty entries, "StateItems[Code=CA]/Wages" becomes
        /// StateItems, Code, CA, an empty string and Wages. Joining part 2 and part 4 gives the key
        /// "CAWages".
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            string[] stateItemPath = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            return string.Format("{0}{1}", stateItemPath[2], stateItemPath[4]);
        }

        /// <summary>
        /// Headers for state items come from the path itself; every other header is looked up in
        /// the pretty-name dictionary.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemHeader(propertyPath);
            }

            return this.employeeColumnPrettyNames[propertyPath];
        }

        /// <summary>
        /// Uses the same split as the binding name. "StateItems[Code=CA]/Wages" gives "CA Wages",
        /// and a StateId property gives "CA State ID".
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            string[] stateItemPath = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            string propertyName = stateItemPath[4];
            if (propertyName == "StateId")
            {
                propertyName = "State ID";
            }
            return string.Format("{0} {1}", stateItemPath[2], propertyName);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Builds the mapping file in memory. Its columns are the source columns in panel order.
        /// Its bindings are the non-empty drop zone mappings in sorted order, followed by one
        /// literal Payee binding per entry in Literals.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            TdxFile tdxFile = new TdxFile();

            foreach (var column in GetImportColumns())
            {
                tdxFile.Columns.Add(new DelimitedColumn() { ColumnIndex = column.ColumnIndex, ColumnName = column.ColumnName });

            }

            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            //Delete the empty mappings
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);

            //The mappings need to be in order, because the line needs to be replaced in order?
            mappings = _sortMappings(mappings);

            foreach (var mapping in mappings)
            {
                tdxFile.Bindings.Add(_getTdxBinding(mapping));
            }

            foreach (var literal in Literals)
            {
                tdxFile.Bindings.Add(new DelimitedImportBinding()
                {
                    PropertyExpr = literal.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource()
                    {
                        Value = literal.LiteralValue
                    }
                });
            }

            return tdxFile;
        }

        /// <summary>
        /// First takes the mappings in property order. SingleOrDefault throws if two mappings share
        /// a path. The state item mappings follow, ordered by selector value. A mapping whose path
        /// is neither in the order list nor starts with "StateItems" is left out of the result.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            List<EmployeePropertyColumnMappings> sortedMappings = new List<EmployeePropertyColumnMappings>();

            foreach (string sortName in employeePropertyOrder)
            {
                var mapping = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (mapping != null)
                {
                    sortedMappings.Add(mapping);
                }
            }

            //Handle collections, specifically StateItems
            sortedMappings.AddRange(_getCollectionMappings(mappings, "StateItems", null));

            return sortedMappings;
        }

        /// <summary>
        /// Orders the mappings by the selector value in the path. "StateItems[Code=CA]/Wages"
        /// splits into StateItems, Code, CA and Wages, and the key is "CA". When compareFunc is
        /// given, its result is used as the key instead.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName)).OrderBy(m =>
                              {
                                  string selectorPropertyValue = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2];
                                  return compareFunc != null ? compareFunc(selectorPropertyValue) : selectorPropertyValue;
                              }).ToList();
        }

        /// <summary>
        /// An Addition mapping becomes a sum of all its columns. Any other mapping binds to its
        /// first column only.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            // A mapping can only have 1 or more columns, either addition of an Employee's property or a direct binding to an employee property.
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding()
                {
                    ClassName = "Payee",    // Class name is always hard-coded as Payee, not dynamically specified since the import tool must target a payee.
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = _getTdAdditionBinding(mapping.ImportColumns)
                };
            }
            else
            {
                return new DelimitedImportBinding()
                {
                    ClassName = "Payee",    // Class name is always hard-coded as Payee, not dynamically specified since the import tool must target a payee.
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = new DelimColumnDataSource()
                    {
                        ColumnName = mapping.ImportColumns[0].ColumnName
                    }
                };
            }
        }

        /// <summary>
        /// Each column is added as one operand of the sum, in mapping order.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var tdxAddDataSource = new DelimAdditionDataSource();

            foreach (var column in columns)
            {
                tdxAddDataSource.Operands.Add(new DelimColumnDataSource() { ColumnName = column.ColumnName });
            }

            return tdxAddDataSource;
        }

        #region Column Drag Source

        /// <summary>
        /// The mouse-down position, in window coordinates, used as the origin for the drag
        /// threshold.
        /// </summary>
        private Point m_startPoint;
        private bool m_isDragging = false;

        /// <summary>
        /// A drag starts only once the pointer has moved past the system minimum drag distance on
        /// either axis while the left button is held. m_isDragging stops a second drag from
        /// starting during the first one.
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // If the mouse making this event has the left button pressed and we are not already in a drag-drop operation...
            if (e.LeftButton == MouseButtonState.Pressed && m_isDragging == false)
            {
                Point currentPosition = e.GetPosition(null);

                if ((Math.Abs(currentPosition.X - m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                    (Math.Abs(currentPosition.Y - m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    _startDragInProcAdorner(sender, e);
                }
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Store the mouse position here.
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Turns off the default drag cursors; the adorner that follows the pointer gives the
        /// visual feedback instead.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        // Used to detect when the drag-drop semantics should cease counting in-process, but continue with an out of process drag-drop for an external scenario.
        private bool m_dragHasLeftScope = false;
        /// <summary>
        /// The adorner is the translucent copy of the dragged column; the layer is the adorner
        /// layer of the drag scope that hosts it.
        /// </summary>
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;

        /// <summary>
        /// The main window's content, which receives the drag events for the whole window during a
        /// drag.
        /// </summary>
        private FrameworkElement m_dragScope;

        /// <summary>
        /// Once the pointer has left the window content, the drag is cancelled the next time WPF
        /// asks whether to continue.
        /// </summary>
        private void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (m_dragHasLeftScope == true)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        /// <summary>
        /// DragLeave also fires when the pointer moves between child elements. It counts as leaving
        /// only when it comes from the scope itself and the point lies outside the scope's content
        /// bounds.
        /// </summary>
        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            if (e.OriginalSource == m_dragScope)
            {
                // get position relative to m_dragScope
                Point p = e.GetPosition(m_dragScope);

                if (!VisualTreeHelper.GetContentBounds(m_dragScope).Contains(p))
                {
                    m_dragHasLeftScope = true;
                    e.Handled = true;
                }

                // clear highlight
                dropHighlight.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Moves the adorner to the pointer and, while dragging, places the highlight rectangle
        /// over the drop zone under the pointer.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                if (m_isDragging)
                {
                    var children = dropZoneLayer.FindChildren<DropZoneBox>().ToList();
                    Point dropZonePosition;
                    Rect dropZoneRect = default(Rect);

                    // FirstOrDefault stops at the first match, so the rectangle captured by the
                    // lambda belongs to the matching zone when one is found.
                    var dropZone = children.Where(dz =>
                    {
                        dropZonePosition = dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0));
                        dropZoneRect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
                        return dropZoneRect.Contains(args.GetPosition(dropZoneLayer));
                    })
                    .FirstOrDefault();

                    if (dropZone != null)
                    {
                        dropHighlight.Margin = new Thickness(dropZoneRect.Left, dropZoneRect.Top, 0, 0);
                        dropHighlight.Width = dropZoneRect.Width;
                        dropHighlight.Height = dropZoneRect.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }
        #endregion

        #region In-Process Adorner

        /// <summary>
        /// DragDrop.DoDragDrop blocks until the drop ends, so the handlers, the adorner and
        /// AllowDrop are set up before the call and undone after it. The mapped column count is
        /// taken before and after the drag. For example, 3 before and 4 after marks the mapping as
        /// unsaved.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            // Set an in-window drop scope if the drag leaves the container...
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;
            // The scope's AllowDrop is saved so it can be restored once the drag ends.
            bool saveScopeAllowDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;
            GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            SourceColumns.GiveFeedback += feedbackhandler;


            DragEventHandler prevDragOverHandler = new DragEventHandler(MainWindow_DragOver);
            m_dragScope.PreviewDragOver += prevDragOverHandler;

            DragEventHandler dragLeaveHandler = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += dragLeaveHandler;

            QueryContinueDragEventHandler continueDragHandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += continueDragHandler;

            // Uses the pointer's offset within the dragged control so the copy stays under the
            // cursor where it was grabbed.
            m_adorner = new DragAdorner(m_dragScope, sender as UIElement, true, 0.5, e.GetPosition(sender as UIElement));
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope as Visual);
            m_layer.Add(m_adorner);

            m_isDragging = true;
            m_dragHasLeftScope = false;

            //Get all the checkboxes from the dropzone and count how many are checked.
            //so we can determine if any changes occurred within the dragndrop stuff.
            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int beforeCount = mappings.Sum(m => m.ImportColumns.Count);
            mappings.Clear();

            // The dragged data is the column's ImportColumn, which the drop zones receive.
            DragDrop.DoDragDrop(SourceColumns, (sender as FrameworkElement).DataContext, DragDropEffects.Move);

            m_dragScope.AllowDrop = saveScopeAllowDrop;
            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;
            SourceColumns.GiveFeedback -= feedbackhandler;
            m_dragScope.DragLeave -= dragLeaveHandler;
            m_dragScope.QueryContinueDrag -= continueDragHandler;
            m_dragScope.PreviewDragOver -= prevDragOverHandler;

            m_isDragging = false;

            //Get all the checkboxes from the dropzone and count how many are checked.
            //so we can determine if any changes occurred within the dragndrop stuff.
            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            // Sums the columns over all mappings; a change in the total is what marks the mapping
            // as unsaved.
            int afterCount = mappings.Sum(m => m.ImportColumns.Count);

            if (beforeCount != afterCount)
            {
                m_bMappingNotSaved = true;
            }

            // clear highlight
            dropHighlight.Visibility = Visibility.Hidden;
        }


        #endregion

        #region W2 Employees Inflation Toolbar

        /// <summary>
        /// Parses the form definition and the export bindings from embedded resources, exports
        /// m_employees for the payer into a Form, and gives it to the navigation control along with
        /// the field layer and the left grid.
        /// </summary>
        private void _paginatePayees()
        {
            FormDefinition formDefinition = new FormDefinitionReader().Parse(Properties.Resources.T99_DIV_IMPORT_2010_nuform_formdefinition);

            PayeeToFormExportBindings formBindings = new PayeeToFormExportBindingsFileReader().Parse(Properties.Resources.T99_DIV_IMPORT_2010_nuform_history_export_bindings);

            var exporter = new T99DivEmployeeToFormExporter(m_payer, formBindings, formDefinition);

            Form form = exporter.ExportPayees(m_employees);
            navControl.Initialize(form, fieldLayer, leftGrid);
        }
        #endregion

         /// <summary>
         /// Opens the view mode menu on a left click, with the item for the current mode checked.
         /// </summary>
         private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
         {
             mnuMappingMode.IsChecked = m_viewMode == ViewModes.Mapping;
             mnuPreviewMode.IsChecked = m_viewMode == ViewModes.Preview;
             cmdViewMode.ContextMenu.PlacementTarget = cmdViewMode;
             cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
             ContextMenuService.SetPlacement(cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);
             cmdViewMode.ContextMenu.IsOpen = true;
         }

         /// <summary>
         /// Handling the opening event stops the menu from opening on a right click, so only the
         /// left-click path opens it.
         /// </summary>
         private void cmdViewMode_MenuOpening(object sender, ContextMenuEventArgs e)
         {
             cmdViewMode.ContextMenu.IsOpen = false;
             e.Handled = true;
         }

         private void cmdMappingMode_Click(object sender, RoutedEventArgs e)
         {
             _setViewMode(ViewModes.Mapping);
         }

         private void cmdPreviewMode_Click(object sender, RoutedEventArgs e)
         {
             _setViewMode(ViewModes.Preview);
         }

         private void cmdSaveMapping_Click(object sender, RoutedEventArgs e)
         {
             saveMappingFile();
         }

         /// <summary>
         /// Clearing needs a Yes. Literals go too, and the unsaved flag is reset.
         /// </summary>
         private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
         {
             var messageBoxResult = MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning);
             if (messageBoxResult != MessageBoxResult.Yes) return;

             _clearMappings(dropZoneLayer.DropZones);
         }

         private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
         {
             deleteMappingFile();
         }

         /// <summary>
         /// Completes mapping by appending each exported record except CMP records to the auf file,
         /// then shutting down. It requires a Rin mapping. A cancelled save prompt returns before
         /// the file is touched.
         /// </summary>
         private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
         {
             bool hasEmployerIdNumber = dropZoneLayer.DropZones.Where(
                 dz => dz.ViewModel.SimplePropertyName == "Rin"
                 && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any();
             if (!hasEmployerIdNumber)
             {
                 MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                 return;
             }

             // The save prompt comes before the auf file is appended to, so cancelling it leaves the
             // file untouched.
             if (m_bMappingNotSaved)
             {
                 if (saveMappingDataPrompt() == false)
                 {
                     return;
                 }
                 m_bMappingNotSaved = false;
             }

             // Exports from m_employees as of the last RefreshGrid, using the payer and the filing
             // year.
             var aufFile = new T99DivEmployeeToAufExporter(m_payer, this.m_year).ExportPayees(m_employees);

             // The second argument opens the file for append, so the existing PYR and other lines
             // are kept.
             using (StreamWriter sw = new StreamWriter(m_aufFilePathName, true))
             {
                 foreach (var record in aufFile.Records.Where(r => r.RecordType != "CMP"))
                 {
                     // Each line is the record type followed by fields 1 to the highest numeric
                     // key, separated by tabs, with a missing key leaving an empty field. For
                     // example, keys {1:"a", 3:"c"} give "TYPE\ta\t\tc" and then "\n".
                     sw.Write(record.RecordType);

                     int numColumn = record.Max(kv => Convert.ToInt32(kv.Key));
                     for(int i=1;i<=numColumn;i++)
                     {
                         sw.Write("\t");
                         if (record.ContainsKey(i.ToString()))
                             sw.Write(record[i.ToString()]);
                     }


                     sw.Write("\n");
                 }
             }

             // The complete flag is set before shutdown, so Window_Closing only asks about unsaved
             // changes.
             m_bMappingComplete = true;
             Application.Current.Shutdown(1);
         }

         #region File Menu

         /// <summary>
         /// Same confirm-then-clear as the toolbar button.
         /// </summary>
         private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
         {
             var messageBoxResult = MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning);
             if (messageBoxResult != MessageBoxResult.Yes) return;

             _clearMappings(dropZoneLayer.DropZones);
         }

         /// <summary>
         /// Loads any .tdx file through a plain file dialog. A cancelled dialog returns a false or
         /// null result and does nothing.
         /// </summary>
         private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
         {
             var dialog = new Microsoft.Win32.OpenFileDialog
             {
                 Filter = "TDX Files|*.tdx||",
                 Title = "Open Mappings File"
             };

             bool? result = dialog.ShowDialog();

             if (result == false || result == null) return;

             _loadMappings(dialog.FileName);
         }

         /// <summary>
         /// Switches to another import file. The old mappings are cleared because they refer to the
         /// old columns, and then the new header, delimiter and column controls are loaded.
         /// </summary>
         private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
         {
             var dialog = new OpenFileDialog
             {
                 Filter = "Files|*.*||",
                 Title = "Open Tab-Delimited File"
             };

             bool? result = dialog.ShowDialog();

             if (result == false || result == null) return;

             m_importFilePathName = dialog.FileName;

             // Clear mappings since the previous mappings are irrelevant to this new import file.
             _clearMappings(dropZoneLayer.DropZones);

             _loadImportFileColumns();
         }

         public List<DropZoneBox> GetDropZones()
         {
             return dropZoneLayer.DropZones;
         }

         /// <summary>
         /// Gets the import columns from the left pane.
         /// </summary>
         /// <returns></returns>
         public List<ImportColumn> GetImportColumns()
         {
             // Returns the DataContexts of the column controls, in panel order.
             return SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
         }

        /// <summary>
        /// Rebuilds the user-defined tax types from the local-item literals. For
        /// "LocalItems[Code=XYZ]/TaxType" the path without its last segment is
        /// "LocalItems[Code=XYZ]", and splitting that on brackets and "=" makes part 2 "XYZ". Each
        /// such path needs exactly one TaxType literal and one StateCode literal, or Single throws,
        /// and the TaxType value must parse as an integer. A type is added only when none exists
        /// for that state and name.
        /// </summary>
        public void ResetTaxTypes()
        {
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined == true);
            foreach (var localPath
                     in Literals.Where(l => l.PropertyPath.StartsWith("LocalItems"))
                                .Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf(@"/"))).Distinct().ToList())
            {
                string[] parts = localPath.Split(new char[] { '[', ']', '=' });
                string localCode = parts[2];
                string localType = Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
                string state = Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;
                if (TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode)
                            .SingleOrDefault() == null)
                {
                    TaxTypes.Instance.Add(new TaxTypeItem()
                    {
                        W2Name = localCode,
                        Name = localCode,
                        State = state,
                        TaxTypeCode = Convert.ToInt32(localType),
                        IsUserDefined = true,
                        Category = "Local",
                        SubCategory = "Other"
                    });
                }
            }
        }


        /// <summary>
        /// Also drops all literals and resets the unsaved flag, so a clear by itself never prompts
        /// for a save.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (var dropZone in dropZones)
            {
                T99DivMappingSupport.ClearEmployeePropertyMappings(dropZone);
            }

            Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Drops the first bracketed selector so that every state item maps to one generic drop
        /// zone. For example, "StateItems[Code=CA]/Wages" becomes "StateItems/Wages". It returns
        /// null when no drop zone lists the path and throws if more than one does.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            //Need to strip off the state item ID
            int i = propertyExpr.IndexOf("[");
            if (i != -1)
            {
                int j = propertyExpr.IndexOf("]", i + 1);
                if (j != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, i) + propertyExpr.Substring(j + 1);
                }
            }

            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Loads a mapping file and replaces the current mappings with it. The current mappings are
        /// cleared only after the file has loaded and matched the import columns, so a failed load
        /// leaves them unchanged. A binding with no drop zone becomes a literal. Columns are
        /// matched by name with Single, and the tax types are rebuilt last.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));

            List<ImportColumn> fileColumns = Instance.GetImportColumns();

            TdxFile tdxFile = null;
            try
            {
                tdxFile = new TdxReader().Load(tdxPath);
            }
            catch (Exception)
            {
                LogWriter.LogWriteWarning(string.Format("[MappingTool] TDX mappingfile {0} is not available", tdxPath));
                MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (_validateTdxFileIsCompatible(tdxFile, fileColumns) == false)
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.",
                    "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var dropZones = dropZoneLayer.DropZones;

            _clearMappings(dropZones);

            foreach (DelimitedImportBinding binding in tdxFile.Bindings)
            {
                DropZoneBox dropZone = _findPropertyDropZone(dropZones, binding.PropertyExpr);

                if (dropZone == null)
                {
                    string literalValue = ((DelimLiteralDataSource)binding.BindTo).Value;

                    Literals.Add(new Literal { PropertyPath = binding.PropertyExpr, LiteralValue = literalValue });
                    continue;
                }

                EmployeePropertyColumnMappings mapping = new EmployeePropertyColumnMappings
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr,
                };

                dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);

                List<ImportColumn> bindingColumns = new List<ImportColumn>();

                // Addition bindings pull every column operand of the sum; single bindings take the
                // one named column.
                if (mapping.DataSourceType == DataSourceType.Addition)
                {
                    bindingColumns.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(
                        cds => fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single()));
                }
                else
                {
                    bindingColumns.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());
                }

                foreach (var column in bindingColumns)
                {
                    T99DivMappingSupport.AddColumnToMapping(dropZone, mapping, column);
                }
            }

            ResetTaxTypes();
        }

        /// <summary>
        /// The header names must match as sets with the same count; column order is not compared.
        /// For example, file columns A, B, C pass against mapping columns C, B, A but fail against
        /// A, B, D.
        /// </summary>
        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            List<string> fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();

            if (fileColumnNames.Count != tdxFile.Columns.Count) return false;

            List<string> tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();

            // Confirm no file columns were missing from tdx file.
            if (fileColumnNames.Where(fc => tdxColumns.Contains(fc) == false).Any()) return false;

            // Confirm no tdx columns were missing from file.
            if (tdxColumns.Where(fc => fileColumnNames.Contains(fc) == false).Any()) return false;

            return true;
        }

        #endregion

        #region Help Menu
        /// <summary>
        /// Shows the welcome message on the first activation only, with text that depends on the
        /// vendor.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (m_bWelcomeDisplayed == false)
            {
                m_bWelcomeDisplayed = true;

                string welcomeMessage = "Welcome to the mapping step of the Bratalin 1099 eFiling Service.\n" +
                                        "\n" +
                                        "The columns identified in your file will be listed on the left side.  To\n" +
                                        "map the columns to the form click on and drag the column name to the\n" +
                                        "appropriate box on the 1099 form.\n" +
                                        "\n" +
                                        "You can switch between mapping and preview mode any time by using\n" +
                                        "the view mode button located on the top tool bar.\n" +
                                        "\n" +
                                        "If you need to return later to finish your mapping make sure you save\n" +
                                        "what you have already completed by clicking the save mapping button.\n" +
                                        "\n" +
                                        "Once you have finished mapping click the mapping complete button\n" +
                                        "to go to the next step.\n" +
                                        "\n" +
                                        "Click the ? located on the tool bar for help any time.";
                if (m_vendor == "BGT048")
                {
                    welcomeMessage = "Welcome to the mapping step of the Partner eTax Portal.\n" +
                                            "\n" +
                                            "The columns identified in your file will be listed on the left side.  To\n" +
                                            "map the columns to the form click on and drag the column name to the\n" +
                                            "appropriate box on the 1099 form.\n" +
                                            "\n" +
                                            "You can switch between mapping and preview mode any time by using\n" +
                                            "the view mode button located on the top tool bar.\n" +
                                            "\n" +
                                            "If you need to return later to finish your mapping make sure you save\n" +
                                            "what you have already completed by clicking the save mapping button.\n" +
                                            "\n" +
                                            "Once you have finished mapping click the mapping complete button\n" +
                                            "to go to the next step.\n" +
                                            "\n" +
                                            "Click the ? located on the tool bar for help any time.";

                }

                MessageBox.Show(welcomeMessage, "1099 Importer", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// When mapping is not complete, asks for confirmation. On Yes, it offers to save unsaved
        /// changes and keeps the window open if that prompt is cancelled; otherwise
        /// Environment.Exit(0) ends the process. After completion, only unsaved changes cause a
        /// prompt.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_bMappingComplete == false)
            {
                string welcomeMessage =
                "Are you sure you want to close the mapping tool?" +
                "\n\n" +
                "Closing the mapping tool will end the 1099 process.  If you\n" +
                "meant to go to the next step, click the mapping complete\n" +
                "button on the tool bar at the top.";

                MessageBoxResult result = MessageBox.Show(welcomeMessage, "1099 Importer", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

                if (result == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved == true)
                    {
                        if (saveMappingDataPrompt() == false)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
                {
                    // We do not want to close, but we want to return to the mapping tool.
                    e.Cancel = true;
                    return;
                }

                if (e.Cancel == false)
                {
                    System.Environment.Exit(0);
                }
            }
            else
            {
                if (m_bMappingNotSaved == true)
                {
                    if (saveMappingDataPrompt() == false)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the startup dialog, this loads the chosen file whenever it exists, whichever
        /// option is selected.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            Support.OpenMappingFileDialog mappingData = new Support.OpenMappingFileDialog();
            string path;
            bool isok = mappingData.ShowDialog(m_mappingFilePath, out path, "1099");
            if (isok == true)
            {
                if (System.IO.File.Exists(path))
                {
                    _loadMappings(path);
                }
                m_bMappingNotSaved = false;
            }
        }

        /// <summary>
        /// Opens the help file beside the executable at topic "53". Nothing happens when the file
        /// is absent.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string pagenum = "53";
            string step = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";
            FileInfo file = new FileInfo(step);
            if (file.Exists == true)
                System.Windows.Forms.Help.ShowHelp(null, step, System.Windows.Forms.HelpNavigator.TopicId, pagenum);
        }
        #endregion

        #region Window Layout

        /// <summary>
        /// Until the user resizes, the width follows the content: the navigation host plus the drop
        /// zone layer plus 50. For example, 300 + 850 + 50 gives 1200.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (m_bSizeChanged == false)
            {
                Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        /// <summary>
        /// Size changes before the welcome, such as the automatic widths at load, are ignored.
        /// After it, any size change, including one caused by the automatic width, turns automatic
        /// sizing off.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_bWelcomeDisplayed == true)
            {
                m_bSizeChanged = true;
            }
        }


        #endregion

    }
}
