/*
 * Runs a WPF window where the user maps columns of a delimited import file onto boxes of a 1099-K
 * form, previews the recipient records that result, and appends them to a filing data file. The
 * constructor reads command-line options and loads payer details from that file's PYR record. It
 * then reads the import file's header into draggable column controls and offers a saved mapping
 * file to load. Dropping columns on drop zones fills mapping view models, and GenerateTdx turns
 * those mappings plus Literals into a TdxFile. RefreshGrid and both exporters use that TdxFile to
 * convert each data row into a payee. The startup order matters: m_delimiter and the column
 * controls must exist before any TDX is generated or any mapping file is loaded.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.T99K;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using BribeVio.Support;
using BribeVio.Properties;
using Utility;
using Payee = Bratalin.NuForms.Payees.T99K.T99KEmployee;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindow1099K.xaml
    /// </summary>
    public partial class MainWindow1099K : Window
    {

        #region fields

        /// <summary>
        /// A fixed value bound to a property path that matches no drop zone. _loadMappings fills
        /// these from literal bindings in a TDX file, GenerateTdx writes them back as literal
        /// bindings, and ResetTaxTypes reads the LocalItems ones.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        /// <summary>
        /// Set by the constructor before any other work, so the startup calls that go through
        /// Instance (_loadMappings, saveMappingFile) can reach this window; a second construction
        /// would replace it.
        /// </summary>
        public static MainWindow1099K Instance { get; set; }
        public List<Literal> Literals { get; set; }
        /// <summary>
        /// Property order used for grid columns and for sorting mappings into TDX bindings; the
        /// constructor points it at the 1099-K list before the first load reads it.
        /// </summary>
        private List<string> employeePropertyOrder;
        private Dictionary<string, string> employeeColumnPrettyNames;
        /// <summary>
        /// Every name here also needs a key in T99K_employeeColumnPrettyNames, because _fillGrids
        /// adds a column for each unmapped name and _getColumnHeader indexes that dictionary
        /// directly, which throws KeyNotFoundException for a missing key.
        /// </summary>
        private List<string> T99K_employeePropertyOrder = new List<string>
        {
            "Rin",
            "TinType",
            "Name",
            "FirstName",
            "MiddleInitial",
            "LastName",
            "Address1",
            "Address2",
            "City",
            "State",
            "Zip",
            "PSEName",
            "PSEPhone",
            "RecptNumber",
            "Is2ndTin",
            "KGrossPay",
            "KNoCardTransactions",
            "MerchantCategoryCode",
            "KNumberTransactions",
            "KFederalWithheld",
            "KJanTransactions",
            "KFebTransactions",
            "KMarTransactions",
            "KAprTransactions",
            "KMayTransactions",
            "KJunTransactions",
            "KJulTransactions",
            "KAugTransactions",
            "KSepTransactions",
            "KOctTransactions",
            "KNovTransactions",
            "KDecTransactions",
            "PayerEntityType",
            "ReportTransactionType",
            "CountryCode",
            "IsE1099",
            "E1099Email",
            "GroupId",
        };
        /// <summary>
        /// Grid heading per payee property name; StateItems paths are not looked up here but are
        /// built by _getStateItemHeader.
        /// </summary>
        private Dictionary<string, string> T99K_employeeColumnPrettyNames = new Dictionary<string, string>
        {
            { "Rin", "Recipient Id Num" },
            { "TinType", "Tin Type" },
            { "Name", "Full/Company Name" },
            { "FirstName", "First Name" },
            { "MiddleInitial", "MI" },
            { "LastName", "Last Name" },
            { "Address1", "Address 1" },
            { "Address2", "Address 2" },
            { "City", "City" },
            { "State", "State" },
            { "Zip", "Zip" },
            { "PSEName", "PSE Name" },
            { "PSEPhone", "PSE Phone" },
            { "RecptNumber", "Account Num" },
            { "Is2ndTin","2nd TIN not." },
            { "KGrossPay", "Gross Payment Amt" },
            { "KNoCardTransactions", "Card Transactions" },
            { "MerchantCategoryCode", "Merchant Code" },
            { "KNumberTransactions","Num Payment Transactions" },
            { "KFederalWithheld","Federal income tax withheld" },
            { "KJanTransactions", "Jan Transactions" },
            { "KFebTransactions", "Feb Transactions" },
            { "KMarTransactions", "Mar Transactions" },
            { "KAprTransactions", "Apr Transactions" },
            { "KMayTransactions", "May Transactions" },
            { "KJunTransactions", "Jun Transactions" },
            { "KJulTransactions", "Jul Transactions" },
            { "KAugTransactions", "Aug Transactions" },
            { "KSepTransactions", "Sep Transactions" },
            { "KOctTransactions", "Oct Transactions" },
            { "KNovTransactions", "Nov Transactions" },
            { "KDecTransactions", "Dec Transactions" },
            { "PayerEntityType", "Payer Entity Type" },
            { "ReportTransactionType", "Transaction Type" },
            { "CountryCode", "Country" },
            { "IsE1099", "E1099" },
            { "E1099Email", "e1099 Email" },
            { "GroupId", "Group ID" },
        };
        #region command line variables
        /// <summary>
        /// Filled from the tokenized command line in the constructor; year, auf, data and mapping
        /// are required and checked there, while vendor and log may stay empty.
        /// </summary>
        string m_importFilePathName = "";
        string m_aufFilePathName = "";
        string m_mappingFilePath = "";
        string m_CompanyName = "";
        string m_CompanyAddress1 = "";
        string m_CompanyAddress2 = "";
        string m_CompanyCity = "";
        string m_CompanyState = "";
        string m_CompanyZip = "";
        string m_CompanyEin = "";
        string m_vendor = "";
        /// <summary>
        /// Path given with the log option; it is handed to LogWriter as soon as the option is read.
        /// </summary>
        public string m_logFilePathName = "";
        #endregion

        /// <summary>
        /// Built in _doStartup from the company fields read out of the PYR record, then passed to
        /// both the preview exporter and the filing-data exporter.
        /// </summary>
        private Payer m_payer;
        /// <summary>
        /// Rebuilt on every RefreshGrid by re-reading the whole import file through the current
        /// bindings; preview and Mapping Complete both work on this list, so they reflect the last
        /// refresh.
        /// </summary>
        private List<Payee> m_employees;
        private ViewModes m_viewMode;
        /// <summary>
        /// Tab or comma, decided from the header line in _loadImportFileColumns and reused when
        /// _importEmployees reads the data rows.
        /// </summary>
        private char m_delimiter;
        /// <summary>
        /// Zero until the year option is read; zero is treated as a missing option at startup.
        /// </summary>
        private int m_year;
        /// <summary>
        /// Set by the first Activated event; besides gating the welcome box it also lets
        /// Window_SizeChanged start tracking size changes.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// True after a drag changes the total number of mapped columns or after
        /// SetMappingNotSaved; cleared by saving, by clearing mappings and by opening a mapping
        /// file, and it decides whether the save prompt appears.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// True once the filing data has been written or startup has failed, which makes
        /// Window_Closing skip its confirmation box.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Once true, Window_LayoutUpdated stops forcing the window width.
        /// </summary>
        private bool m_bSizeChanged = false;
        /// <summary>
        /// True only while the constructor performs the first startup load and grid fill.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        #region drag fields
        /// <summary>
        /// Window-relative position recorded at left-button-down, used to measure how far the
        /// pointer has moved before a drag starts.
        /// </summary>
        private Point m_startPoint;
        private bool m_isDragging = false;
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;
        /// <summary>
        /// The element that hosts the drag adorner and its event handlers, taken from the
        /// application's main window content when each drag begins.
        /// </summary>
        private FrameworkElement m_dragScope;
        /// <summary>
        /// Set by dragScope_DragLeave once the pointer leaves the scope's content bounds;
        /// dragScope_QueryContinueDrag then cancels the drag.
        /// </summary>
        private bool m_dragHasLeftScope;
        #endregion

        /// <summary>
        /// Mapping shows the drop zones and source columns; Preview shows the rendered form pages
        /// with navigation.
        /// </summary>
        private enum ViewModes
        {
            Mapping,
            Preview,
        }
        #endregion

        public MainWindow1099K()
        {
            // Startup methods called later in this constructor go through Instance, so it has to
            // be set before them.
            MainWindow1099K.Instance = this;
            this.Literals = new List<Literal>();
            this.InitializeComponent();

            // Clamps the XAML-defined size to the primary screen; for example, a width of 1600 on
            // a 1366-wide screen becomes 1366.
            if (this.Width > SystemParameters.PrimaryScreenWidth)
            {
                this.Width = SystemParameters.PrimaryScreenWidth;
            }

            if (this.Height > SystemParameters.PrimaryScreenHeight)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
            }

            // initialize the display
            this._setViewMode(ViewModes.Mapping);

            // These must be chosen before _doStartup and RefreshGrid, because _sortMappings and
            // _fillGrids read them.
            employeePropertyOrder = T99K_employeePropertyOrder;
            employeeColumnPrettyNames = T99K_employeeColumnPrettyNames;

            // Only the key/value pairs from CommandLineTokenizer feed the fields below. The year
            // key is compared case-sensitively, while the others are lower-cased first, so "AUF"
            // matches but "Year" does not.
            CommandLine.Parse(Environment.GetCommandLineArgs());
            CommandLineTokenizer CommandLineArgs = new CommandLineTokenizer();
            Console.WriteLine("Command Line Arguments:");
            var args = CommandLineArgs.Tokenize(Environment.CommandLine);
            foreach (var cmdArg in CommandLineArgs.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", cmdArg.Key, cmdArg.Value));
                if (cmdArg.Key == "year")
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric year, which ends
                    // the constructor before the completeness check runs.
                    m_year = Convert.ToInt32(cmdArg.Value);
                }
                else if (cmdArg.Key.ToLower() == "auf")
                {
                    // Whitespace is trimmed first and then every leading and trailing double
                    // quote, so a value such as  "C:\data\f.auf"  with surrounding spaces becomes
                    // C:\data\f.auf.
                    m_aufFilePathName = cmdArg.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart('"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('"');
                }
                else if (cmdArg.Key.ToLower() == "data")
                {
                    m_importFilePathName = cmdArg.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('"');
                }
                else if (cmdArg.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = cmdArg.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('"');
                }
                else if (cmdArg.Key.ToLower() == "vendor")
                {
                    m_vendor = cmdArg.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('"');
                    m_vendor = m_vendor.TrimEnd('"');
                    // The vendor code is upper-cased so that the exact uppercase comparisons used
                    // for the title, the welcome text and the PTW008 row handling match however
                    // the code was typed.
                    m_vendor = m_vendor.ToUpper();
                }
                else if (cmdArg.Key.ToLower() == "log")
                {
                    m_logFilePathName = cmdArg.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart('"');
                    m_logFilePathName = m_logFilePathName.TrimEnd('"');
                    // The log file is switched as soon as this option is seen; the startup lines
                    // below are written after the loop, so they all go to it wherever the option
                    // appears.
                    LogWriter.SetLogFile(m_logFilePathName);
                }
            }

            // first line of log file
            LogWriter.LogWriteInfo("================================================================================ ");
            // Logs the parsed values before they are checked, so a failed start still records what
            // was received.
            LogWriter.LogWriteInfo(String.Format("[MappingTool] Starting MappingTool"));
            LogWriter.LogWriteInfo(String.Format("[MappingTool] {0} = {1}", "year", m_year));
            LogWriter.LogWriteInfo(String.Format("[MappingTool] {0} = {1}", "auf", m_aufFilePathName));
            LogWriter.LogWriteInfo(String.Format("[MappingTool] {0} = {1}", "data", m_importFilePathName));
            LogWriter.LogWriteInfo(String.Format("[MappingTool] {0} = {1}", "mapping", m_mappingFilePath));
            LogWriter.LogWriteInfo(String.Format("[MappingTool] {0} = {1}", "vendor", m_vendor));

            // m_bMappingComplete is set so that Window_Closing does not show its confirmation box
            // during this shutdown. The return is needed because Shutdown only requests the end of
            // the application and does not stop this constructor.
            if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                MessageBox.Show("Command line parameters are incomplete", "1099 Importer", MessageBoxButton.OK, MessageBoxImage.Error);
                m_bMappingComplete = true;
                App.Current.Shutdown(1);
                return;
            }

            // Two vendor codes replace the window title; any other code keeps the title from XAML.
            if (m_vendor == "BGT048")
            {
                Instance.Title = "Electronic Filing Solutions";
            }
            else if (m_vendor == "PTW008")
            {
                Instance.Title = "Ledgerline Accounting 1099 Service";
            }

            // This must run before _doStartup, which copies the company fields into m_payer. Its
            // result is ignored, so a file with no PYR record leaves every company field empty.
            this._loadCompanyPayerInfo();

            // The startup load and the first grid fill run with this flag raised.
            m_bInitialLoadInProgress = true;
            // _doStartup returns false when the tax-table data file is missing or the import file
            // has no header line.
            if (!_doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                App.Current.Shutdown(1);
            }

            // The first grid fill uses whatever mappings the startup dialog loaded; with none,
            // every row still appears with empty cells.
            this.RefreshGrid();
            m_bInitialLoadInProgress = false;
        }

        public void SetMappingNotSaved()
        {
            m_bMappingNotSaved = true;
        }

        public int GetFilingYear()
        {
            return m_year;
        }

        /// <summary>
        /// Builds the payer, checks for the tax-table data file next to the executable, loads tax
        /// types for the filing year and reads the import columns. It then offers a mapping file,
        /// and only a missing data file or an empty import file makes it return false.
        /// </summary>
        private bool _doStartup()
        {
            this.m_payer = new Payer
            {
                CompanyName = m_CompanyName,
                CompanyAddress1 = m_CompanyAddress1,
                CompanyAddress2 = m_CompanyAddress2,
                CompanyCity = m_CompanyCity,
                CompanyState = m_CompanyState,
                CompanyZip = m_CompanyZip,
                CompanyZipExt = "",
                CompanyEin = m_CompanyEin,
            };

            // Placeholder texts shown in the mapping layout in place of the payer's TIN and name.
            this.dropZoneLayer.PayeeTin.Content = "Will be entered later";
            this.dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

            string sTaxTableDataFile = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";
            if (!File.Exists(sTaxTableDataFile))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n" + sTaxTableDataFile, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            // Tax types are loaded for the year as a string, for example "2023" when m_year is
            // 2023.
            TaxTypes.InitLoadSqlItems(m_year.ToString());

            // Columns must be in place before the mapping dialog, because _loadMappings checks a
            // TDX file against them and resolves bound columns by name.
            if (!this._loadImportFileColumns()) return false;

            string mappingFilePath;
            OpenMappingFileDialog dialog = new OpenMappingFileDialog();
            // The file is loaded only when the user picks the previous-mapping option and the
            // chosen path exists. The unsaved flag is cleared whenever the dialog returns true,
            // loaded or not.
            if (dialog.ShowDialog(m_mappingFilePath, out mappingFilePath, "1099"))
            {
                if (dialog.radBtnSelectPrevious.IsChecked.GetValueOrDefault() && File.Exists(mappingFilePath))
                {
                    this._loadMappings(mappingFilePath);
                }
                m_bMappingNotSaved = false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the caller may go on. No returns true without saving, Yes returns true
        /// only if saveMappingFile actually saved, and Cancel returns false.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            var messageBoxResult = MessageBox.Show("Would you like to save a copy of mapping data?",
                    "1099 Importer",
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Information);

            if (messageBoxResult == MessageBoxResult.Yes)
            {
                if (!this.saveMappingFile())
                {
                    return false;
                }
            }
            else if (messageBoxResult == MessageBoxResult.Cancel)
            {
                return false;
            }
            return true;
        }

        public bool saveMappingFile()
        {
            SaveMappingFileDialog dialog = new SaveMappingFileDialog();
            string mappingFilePath;
            // The dialog starts from the command-line mapping path; the chosen path is not stored
            // back, so the next dialog starts from the same path.
            bool bSaved = dialog.ShowDialog(m_mappingFilePath, out mappingFilePath, "1099");
            if (bSaved)
            {
                // The TDX is generated from the current drop zones and literals at the moment of
                // saving and stored under the form id 1099_K_IMPORT.
                var tdxFile = Instance.GenerateTdx();
                var tdxWriter = new TdxWriter();
                tdxWriter.Save(tdxFile, "1099_K_IMPORT", mappingFilePath);
                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Information);
                m_bMappingNotSaved = false;
            }

            return bSaved;
        }

        /// <summary>
        /// Returns false when the dialog is dismissed or File.Delete throws; the error box is shown
        /// only in the second case.
        /// </summary>
        public bool deleteMappingFile()
        {
            DeleteMappingFileDialog dialog = new DeleteMappingFileDialog();
            string mappingFilePath;
            bool bDeleted = dialog.ShowDialog(m_mappingFilePath, out mappingFilePath, "1099");
            if (bDeleted)
            {
                try
                {
                    File.Delete(mappingFilePath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
                MessageBox.Show("Mappings have been deleted.", "Delete Mapping", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return bDeleted;
        }

        private void _setViewMode(ViewModes viewMode)
        {
            // Preview is refused unless the drop zone whose SimplePropertyName is Rin holds at
            // least one mapping; in that case m_viewMode stays unchanged.
            if (viewMode == ViewModes.Preview)
            {
                if (!this.dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
                {
                    MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.",
                        "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Preview renders m_employees as it stood after the last RefreshGrid. Clearing and
                // opening mappings are disabled while previewing and turned back on in mapping
                // mode.
                this._showPreviewInterface();
                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }
            else
            {
                this._showMappingInterface();
                btnClearMapping.IsEnabled = true;
                btnOpenMapping.IsEnabled = true;
            }

            // Recorded only after the switch succeeds, so leftGrid_SelectionChanged and
            // cmdViewMode_Click see the mode actually shown.
            m_viewMode = viewMode;
        }

        private void _showMappingInterface()
        {
            this.dropZoneLayer.Visibility = Visibility.Visible;

            this.staticLayer.Visibility = Visibility.Hidden;
            this.fieldLayer.Visibility = Visibility.Hidden;
            this.navControl.Visibility = Visibility.Hidden;
            this.SourceColumns.Visibility = Visibility.Visible;

            // In mapping mode the host scrolls vertically; preview hides its scrollbar and relies
            // on navControl for navigation.
            this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }

        private void _showPreviewInterface()
        {
            // Pages are built before the preview layers are made visible, so navControl is already
            // initialized when it appears.
            this._paginatePayees();

            this.dropZoneLayer.Visibility = Visibility.Hidden;

            this.staticLayer.Visibility = Visibility.Visible;
            this.fieldLayer.Visibility = Visibility.Visible;
            this.navControl.Visibility = Visibility.Visible;
            this.SourceColumns.Visibility = Visibility.Hidden;

            this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Scans the tab-separated filing data file for the first line whose first field is PYR in
        /// any letter case and copies fields 1, 2 and 8 to 12. It returns false when no such line
        /// exists.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (StreamReader reader = (new StreamReader(m_aufFilePathName)))
            {
                while (!reader.EndOfStream)
                {
                    // Array.GetValue throws IndexOutOfRangeException on a PYR line with fewer than
                    // 13 fields; lines with a single field are skipped.
                    string[] values = reader.ReadLine().Split("\t".ToCharArray());
                    if (values.Length > 1)
                    {
                        if (values.GetValue(0).ToString().ToUpper() == "PYR")
                        {
                            m_CompanyEin = values.GetValue(1).ToString();
                            m_CompanyName = values.GetValue(2).ToString();
                            m_CompanyAddress1 = values.GetValue(8).ToString();
                            m_CompanyAddress2 = values.GetValue(9).ToString();
                            m_CompanyCity = values.GetValue(10).ToString();
                            m_CompanyState = values.GetValue(11).ToString();
                            m_CompanyZip = values.GetValue(12).ToString();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the header line, picks tab or comma as the delimiter and replaces the source
        /// column controls with one per header field. Duplicate names are made unique along the
        /// way, and an empty file returns false.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader reader = (new StreamReader(m_importFilePathName)))
            {
                string headerLine = reader.ReadLine();
                // An empty file has no header line, and it is reported as a load failure.
                if (headerLine == null)
                {
                    return false;
                }
                string[] targets = headerLine.Split("\t".ToCharArray());
                m_delimiter = '\t';
                // A header that tab-splits into a single field is treated as comma-delimited. For
                // example, "Name,Amount" becomes comma mode, while "Name\tAmount" stays tab mode.
                if (targets.Length == 1)
                {
                    targets = headerLine.Split(",".ToCharArray());
                    m_delimiter = ',';
                    // In comma mode the names come from the first item DelimitedDataReader
                    // returns, so that reader's field parsing decides them; the plain comma split
                    // is kept only when the reader is already at end of file.
                    DelimitedDataReader dr = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
                    if (!dr.IsAtEof)
                    {
                        DelimitedLine x = dr.GetNextItem();
                        int iColumns = x.Count;
                        string[] sColumn = new string[iColumns];
                        for (int i = 0; i < iColumns; i++)
                        {
                            KeyValuePair<string, string> x1 = x.ElementAt(i);
                            sColumn[i] = x1.Value;
                        }
                        targets = sColumn;
                    }
                    dr.Dispose();
                }

                int index = 0;
                // The index++ side effect runs once per column while the ObservableCollection
                // constructor enumerates the query, giving indexes 0 to n-1 in header order.
                var columns = new ObservableCollection<ImportColumn>(targets.Select(c => new ImportColumn
                {
                    ColumnIndex = index++,
                    ColumnName = c,
                }));

                this.SourceColumns.Children.Clear();

                // Names must be unique because TDX bindings, the compatibility check and
                // _loadMappings all match columns by name. The first occurrence keeps its name and
                // later ones get numbered suffixes, so "Amt", "Amt", "Amt" becomes "Amt", "Amt
                // (2)", "Amt (3)".
                foreach (var column in columns)
                {
                    if (columns.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        // When the outer loop later reaches "Amt (2)", that name is unique, so it
                        // is not renamed again.
                        int j = 2;
                        for (int i = column.ColumnIndex + 1; i < columns.Count(); i++)
                        {
                            var dupeColumn = columns.ElementAt(i);
                            if (dupeColumn.ColumnName == column.ColumnName)
                            {
                                dupeColumn.ColumnName = dupeColumn.ColumnName + " (" + j.ToString() + ")";
                                j++;
                            }
                        }
                    }
                }

                foreach (var column in columns)
                {
                    ImportColumnControl c = new ImportColumnControl
                    {
                        DataContext = column,
                        Margin = new Thickness(5, 5, 5, 5),
                    };

                    // The tooltip shows the full column name, which may be cut off in the control.
                    System.Windows.Controls.ToolTip toolTip = new System.Windows.Controls.ToolTip();
                    toolTip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    toolTip.HorizontalOffset = 10;
                    toolTip.VerticalOffset = 10;
                    TextBlock toolTipContent = new TextBlock();
                    toolTipContent.Text = column.ColumnName;
                    toolTip.Content = toolTipContent;
                    c.ToolTip = toolTip;

                    // Left-button-down records the start point and mouse move starts the drag once
                    // the pointer has moved far enough, so both handlers are needed on every
                    // column control.
                    c.PreviewMouseMove += this.SourceColumns_PreviewMouseMove;
                    c.PreviewMouseLeftButtonDown += this.SourceColumns_PreviewMouseLeftButtonDown;
                    this.SourceColumns.Children.Add(c);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads every data item through the given bindings and converts each one into a 1099-K
        /// payee, in file order.
        /// </summary>
        private List<Payee> _importEmployees(TdxFile tdxFile)
        {
            var reader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);

            List<Payee> employees = new List<Payee>();
            while (!reader.IsAtEof)
            {
                var data = reader.GetNextItem();
                // For the PTW008 vendor code, items with no fields are skipped; for any other
                // vendor every item becomes a payee, including empty ones.
                if (m_vendor == "PTW008")
                {
                    if (data.Count > 0)
                    {
                        var employee = new DelimitedPayeeImportConverter<Payee>().Convert(data, tdxFile.Bindings);
                        employees.Add(employee);
                    }
                }
                else
                {
                    var employee = new DelimitedPayeeImportConverter<Payee>().Convert(data, tdxFile.Bindings);
                    employees.Add(employee);
                }
            }

            return employees;
        }

        /// <summary>
        /// Each refresh regenerates the TDX from the current drop zones and literals and re-reads
        /// the whole import file, so large files are read again on every call.
        /// </summary>
        public void RefreshGrid()
        {
            var tdxFile = this.GenerateTdx();
            this.m_employees = this._importEmployees(tdxFile);

            _fillGrids(tdxFile, this.m_employees);
        }

        /// <summary>
        /// Rebuilds both grids' columns in employeePropertyOrder followed by the StateItems
        /// columns, then builds one row per payee. Each row maps a binding name to the payee's
        /// formatted value.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<Payee> payees)
        {
            var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            GridView leftGridView = (GridView)this.leftGrid.View;
            leftGridView.Columns.Clear();

            GridView rightGridView = (GridView)this.rightGrid.View;
            rightGridView.Columns.Clear();

            // StateItems is appended as a group name; names ending in Items collect every binding
            // whose path starts with that name.
            var sortedFieldAndGroupNames = employeePropertyOrder.ToList();
            sortedFieldAndGroupNames.Add("StateItems");
            foreach (var propertyName in sortedFieldAndGroupNames)
            {
                List<DelimitedImportBinding> colBindings = null;
                if (propertyName.EndsWith("Items"))
                {
                    colBindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    colBindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).OrderBy(b => b.PropertyExpr).ToList();
                }

                // Bindings ending in /TaxType get no column of their own; row values are still
                // computed for them below.
                colBindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType"));
                // An unmapped simple property still gets an empty column so the layout stays
                // fixed, while an unmapped collection adds nothing.
                if (colBindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                    {
                        this._addGridColumn(this._getColumnHeader(propertyName), propertyName, false);
                    }
                }
                else
                {
                    this._addGridColumns(colBindings);
                }
            }

            // Row keys come from _getBindingName, which is the same key the cell templates bind
            // to. For example, StateItems[State=X]/Wages is stored under XWages.
            var rows = payees.Select(p =>
            {
                var row = new T99KGridRow { Employee = p };
                foreach (var binding in payeeBindings)
                {
                    row.ColumnValues[this._getBindingName(binding.PropertyExpr)] = this._getEmployeeValue(p, binding.PropertyExpr);
                }

                return row;
            }).ToList();

            // DataContext is reset to null first and reassigned only when that grid has columns,
            // so a grid without columns shows no rows.
            this.leftGrid.DataContext = null;
            if (leftGridView.Columns.Count > 0)
            {
                this.leftGrid.DataContext = rows;
            }

            this.rightGrid.DataContext = null;
            if (rightGridView.Columns.Count > 0)
            {
                this.rightGrid.DataContext = rows;
            }
        }

        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (var binding in bindings)
            {
                this._addGridColumn(this._getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Builds a cell template from a XAML string and adds a column to one of the two grids. A
        /// column with data binds its text to ColumnValues[key]; a column without data shows an
        /// empty bordered cell.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            string xaml = "";
            if (!hasData)
            {
                xaml = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\r\n" +
                    "                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">\r\n" +
                    "                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"" + "" + "\"></TextBlock>\r\n" +
                    "                        </Border>\r\n" +
                    "                    </DataTemplate>";
            }
            else
            {
                xaml = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\r\n" +
                    "                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">\r\n" +
                    "                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"" + "{Binding ColumnValues[" + this._getBindingName(propertyExpr) + "]}" + "\"></TextBlock>\r\n" +
                    "                        </Border>\r\n" +
                    "                    </DataTemplate>";
            }

            GridView leftGridView = (GridView)this.leftGrid.View;
            GridView rightGridView = (GridView)this.rightGrid.View;

            GridView grid = null;

            // The grid is chosen by whether Bratalin.NuForms.Payees.Payee (not the Payee alias
            // used elsewhere in this file) has a public property of exactly that name. Collection
            // paths contain brackets, so they land in the right grid.
            if (typeof(Bratalin.NuForms.Payees.Payee).GetProperty(propertyExpr) != null)
            {
                grid = leftGridView;
            }
            else
            {
                grid = rightGridView;
            }

            grid.Columns.Add(new GridViewColumn
            {
                Header = heading,
                CellTemplate = (DataTemplate)XamlReader.Parse(xaml),
            });
        }

        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The two grids mirror each other's selection. Setting SelectedItem to the item
            // already selected raises no further SelectionChanged event, which stops the two
            // handlers from bouncing.
            this.rightGrid.SelectedItem = this.leftGrid.SelectedItem;
            if (m_viewMode == ViewModes.Mapping)
            {
                return;
            }

            var row = (T99KGridRow)this.leftGrid.SelectedItem;
            if (row == null)
            {
                return;
            }
            // In preview the row's Rin value tells navControl which recipient's page to show.
            var selectedTin = row.ColumnValues["Rin"];
            this.navControl.SelectedTin = selectedTin;
        }

        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.leftGrid.SelectedItem = this.rightGrid.SelectedItem;
        }

        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this._syncGrids(false);
        }

        private void rightGrid_Scroll(object sender, ScrollEventArgs e)
        {
            this._syncGrids(false);
        }

        private void leftGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this._syncGrids(true);
        }

        private void leftGrid_Scroll(object sender, ScrollEventArgs e)
        {
            this._syncGrids(true);
        }

        private void _syncGrids(bool doSyncRightToLeft)
        {
            // The flag set to true copies the left grid's vertical offset to the right grid; false
            // copies it the other way.
            var sourceGrid = doSyncRightToLeft ? this.leftGrid : this.rightGrid;
            var targetGrid = doSyncRightToLeft ? this.rightGrid : this.leftGrid;

            var sourceScrollViewer = (ScrollViewer)_getScrollViewer(sourceGrid);
            var targetScrollViewer = (ScrollViewer)_getScrollViewer(targetGrid);

            targetScrollViewer.ScrollToVerticalOffset(sourceScrollViewer.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first ScrollViewer found,
        /// counting o itself, or null when there is none. It finds nothing until the control's
        /// template has been applied.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer
            if (o is ScrollViewer)
            {
                return o;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = _getScrollViewer(VisualTreeHelper.GetChild(o, i));

                if (child != null)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// A plain property path yields one part and is read directly. A collection path such as
        /// StateItems[State=X]/Wages splits, with empty entries removed, into StateItems, State, X
        /// and Wages.
        /// </summary>
        private string _getEmployeeValue(Payee employee, string propertyExpr)
        {
            var parts = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 1)
            {
                return typeof(Payee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }

            return this._getCollectionValue(employee, parts[0], parts[1], parts[2], parts[3]);
        }

        /// <summary>
        /// Uses reflection to read the collection's Count and its default indexer (the member named
        /// by DefaultMemberAttribute). It returns the named property of the first item whose
        /// formatted selector value equals selection, or an empty string when none matches.
        /// </summary>
        private string _getCollectionValue(Payee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            var value = employee.GetType().GetProperty(collectionName).GetValue(employee, null);
            var count = (int)value.GetType().GetProperty("Count").GetValue(value, null);

            // The collection type must carry DefaultMemberAttribute; otherwise indexing the empty
            // attribute array throws.
            var defaultPropertyName = ((DefaultMemberAttribute)value.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0]).MemberName;
            var itemProperty = value.GetType().GetProperty(defaultPropertyName);

            for (int i = 0; i < count; i++)
            {
                var item = itemProperty.GetValue(value, new object[] { i });
                var propValue = item.GetType()
                                    .GetProperty(selectorProperty)
                                    .GetValueAsNuFormFormattedString(item);

                // The comparison is on formatted strings, so the selection must match the NuForm
                // formatting exactly, including case.
                if (propValue == selection)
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
                return this._getStateItemBindingName(propertyPath);
            }

            return propertyPath;
        }

        /// <summary>
        /// Without RemoveEmptyEntries, StateItems[State=X]/Wages splits into StateItems, State, X,
        /// an empty part and Wages, so tokens 2 and 4 give the key XWages.
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            var tokens = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            return string.Format("{0}{1}", tokens[2], tokens[4]);

        }

        private string _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return this._getStateItemHeader(propertyPath);
            }

            // Any non-StateItems path without a key in the dictionary throws KeyNotFoundException
            // here.
            return this.employeeColumnPrettyNames[propertyPath];
        }

        /// <summary>
        /// With the same split as above, the header becomes "X Wages"; a StateId field reads "X
        /// State ID".
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            var tokens = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            string headerName = tokens[4];
            if (headerName == "StateId")
            {
                headerName = "State ID";
            }
            return string.Format("{0} {1}", tokens[2], headerName);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Builds the mapping TDX from the UI. Columns come in panel order with their current
        /// (possibly renamed) names, then column bindings follow in the sorted mapping order, then
        /// literal bindings. RefreshGrid, saving and preview depend on this order.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            var tdxFile = new TdxFile();

            var columns = GetImportColumns();

            foreach (var column in columns)
            {
                tdxFile.Columns.Add(new DelimitedColumn
                {
                    ColumnIndex = column.ColumnIndex,
                    ColumnName = column.ColumnName,
                });
            }

            var mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in this.dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            // Mappings with no columns left produce no binding, because _getTdxBinding reads the
            // first column of a mapping.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);
            // Sorting also drops any mapping whose path is neither in employeePropertyOrder nor a
            // StateItems path.
            mappings = this._sortMappings(mappings);
            foreach (var mapping in mappings)
            {
                tdxFile.Bindings.Add(this._getTdxBinding(mapping));
            }

            // Literals carry no column, so they are bound as constant values for every payee.
            foreach (var literal in this.Literals)
            {
                tdxFile.Bindings.Add(new DelimitedImportBinding
                {
                    PropertyExpr = literal.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource
                    {
                        Value = literal.LiteralValue,
                    },
                });
            }

            return tdxFile;
        }

        /// <summary>
        /// Simple mappings come out in employeePropertyOrder, followed by StateItems mappings
        /// ordered by selector value. At most one mapping may exist per simple path, because
        /// SingleOrDefault throws InvalidOperationException for two.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            var sortedMappings = new List<EmployeePropertyColumnMappings>();

            foreach (var sortName in this.employeePropertyOrder)
            {
                var singleMapping = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (singleMapping != null)
                {
                    sortedMappings.Add(singleMapping);
                }
            }

            sortedMappings.AddRange(this._getCollectionMappings(mappings, "StateItems", null));

            return sortedMappings;
        }

        /// <summary>
        /// Selects mappings whose path starts with collectionName and orders them by the selector
        /// value (for StateItems[State=X]/Wages that is X), optionally transformed by compareFunc.
        /// With null, the default string ordering is used.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName)).OrderBy(m =>
        {
            var selectorValue = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2];

            if (compareFunc != null)
            {
                return compareFunc(selectorValue);
            }

            return selectorValue;
        }).ToList();
        }

        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            // An Addition mapping binds the sum of all its columns; any other type binds only the
            // first column, so extra columns on a Single mapping do not reach the TDX.
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = this._getTdAdditionBinding(mapping.ImportColumns),
                };
            }

            return new DelimitedImportBinding
            {
                ClassName = "Payee",
                PropertyExpr = mapping.PropertyPath,
                BindTo = new DelimColumnDataSource
                {
                    ColumnName = mapping.ImportColumns[0].ColumnName,
                },
            };
        }

        /// <summary>
        /// One column operand per mapped column, in mapping order; for example, columns Fee1 and
        /// Fee2 make a binding whose value is Fee1 plus Fee2.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var addition = new DelimAdditionDataSource();
            foreach (var column in columns)
            {
                addition.Operands.Add(new DelimColumnDataSource { ColumnName = column.ColumnName });
            }

            return addition;
        }

        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag begins only while the left button is held, no drag is already running and the
            // pointer has moved past the system minimum drag distance on either axis from the
            // point recorded at button-down.
            if (e.LeftButton == MouseButtonState.Pressed && !m_isDragging)
            {
                Point position = e.GetPosition(null);
                if (Math.Abs(position.X - m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(position.Y - m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    this._startDragInProcAdorner(sender, e);
                }
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Hides the default drag cursors so that only the semi-transparent adorner copy of the
        /// column follows the pointer.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Once the pointer has left the drag scope, the next query cancels the drag, so nothing
        /// can be dropped outside the window content.
        /// </summary>
        private void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            // DragLeave also fires while moving between child elements, so only events from the
            // scope itself count, and only when the point lies outside its content bounds. The
            // drop highlight is hidden in either case.
            if (e.OriginalSource == m_dragScope)
            {
                Point p = e.GetPosition(m_dragScope);
                Rect r = VisualTreeHelper.GetContentBounds(m_dragScope);
                if (!r.Contains(p))
                {
                    m_dragHasLeftScope = true;
                    e.Handled = true;
                }

                this.dropHighlight.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Keeps the adorner under the pointer and places the highlight over the first drop zone
        /// whose rectangle, in dropZoneLayer coordinates, contains the pointer. Over no zone, the
        /// highlight stays where it was last drawn.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(this.m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(this.m_dragScope).Y;

                if (m_isDragging)
                {
                    var dropZones = this.dropZoneLayer.FindChildren<DropZoneBox>().ToList();

                    var hoveredZone = dropZones.Where(dz =>
                    {
                        Rect _rect = new Rect(dz.TransformToAncestor(this.dropZoneLayer).Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
                        return _rect.Contains(args.GetPosition(this.dropZoneLayer));
                    }).FirstOrDefault();

                    if (hoveredZone != null)
                    {
                        Rect rect = new Rect(hoveredZone.TransformToAncestor(this.dropZoneLayer).Transform(new Point(0, 0)), new Size(hoveredZone.ActualWidth, hoveredZone.ActualHeight));
                        this.dropHighlight.Margin = new Thickness(rect.Left, rect.Top, 0, 0);
                        this.dropHighlight.Width = rect.Width;
                        this.dropHighlight.Height = rect.Height;
                        this.dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a complete drag: it sets up the scope, handlers and adorner, runs the blocking
        /// DragDrop.DoDragDrop with the column's ImportColumn as data, then undoes all of that. A
        /// change in the total number of mapped columns marks the mappings unsaved.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            // The scope is the application's main window content, so the adorner and handlers live
            // there; AllowDrop is enabled on it for the duration of the drag.
            m_dragScope = System.Windows.Application.Current.MainWindow.Content as FrameworkElement;

            // Enable dragging
            bool oldAllowDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;

            // Add handlers for Drag&Drop events
            var dragSourceHandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            this.SourceColumns.GiveFeedback += dragSourceHandler;

            var dragOverHandler = new DragEventHandler(MainWindow_DragOver);
            m_dragScope.PreviewDragOver += dragOverHandler;

            var dragLeaveHandler = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += dragLeaveHandler;

            var queryContinueHandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryContinueHandler;

            // Create the Adorner, position it, and add it to the AdornerLayer
            m_adorner = new DragAdorner(m_dragScope, sender as UIElement, true, 0.5, e.GetPosition(sender as IInputElement));
            // Both the adorner and the drag state flags must be set before DoDragDrop, since the
            // drag handlers read them during the drag.
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(m_adorner);

            m_isDragging = true;
            m_dragHasLeftScope = false;

            // Counts mapped columns across all drop zones before the drag. For example, 3 columns
            // before and 4 after a drop set the unsaved flag, while a drop that leaves the count
            // at 3 does not.
            var preDragMappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in this.dropZoneLayer.DropZones)
            {
                preDragMappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int preDragColumnCount = preDragMappings.Sum(m => m.ImportColumns.Count);
            // The list is emptied so it can be refilled for the post-drop count.
            preDragMappings.Clear();

            // Do the Drag & Drop
            DragDrop.DoDragDrop(this.SourceColumns, (sender as FrameworkElement).DataContext, DragDropEffects.Move);
            // DoDragDrop has returned at this point, so the drag is over and everything registered
            // for it is torn down in turn.
            m_dragScope.AllowDrop = oldAllowDrop;

            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;

            // Remove handlers for drag and drop events
            this.SourceColumns.GiveFeedback -= dragSourceHandler;
            m_dragScope.DragLeave -= dragLeaveHandler;
            m_dragScope.QueryContinueDrag -= queryContinueHandler;
            m_dragScope.PreviewDragOver -= dragOverHandler;
            m_isDragging = false;
            foreach (var dropZone in this.dropZoneLayer.DropZones)
            {
                preDragMappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int postDragColumnCount = preDragMappings.Sum(m => m.ImportColumns.Count);

            if (preDragColumnCount != postDragColumnCount)
            {
                m_bMappingNotSaved = true;
            }

            this.dropHighlight.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Parses the form definition and export bindings from embedded resources, exports m_payer
        /// and m_employees into a Form, and hands that form to navControl with the field layer and
        /// left grid for paging.
        /// </summary>
        private void _paginatePayees()
        {
            FormDefinition formDefinition = new FormDefinitionReader().Parse(
                BribeVio.Properties.Resources.T99_K_IMPORT_2010_nuform_formdefinition);

            PayeeToFormExportBindings payeeToFormExportBindings = new PayeeToFormExportBindingsFileReader().Parse(
                BribeVio.Properties.Resources.T99_K_IMPORT_2010_nuform_history_export_bindings);

            T99KEmployeeToFormExporter exporter = new T99KEmployeeToFormExporter(m_payer, payeeToFormExportBindings, formDefinition);
            Form form = exporter.ExportPayees(this.m_employees);

            this.navControl.Initialize(form, this.fieldLayer, this.leftGrid);
        }

        /// <summary>
        /// The check marks are set from the current mode before the menu opens below the button.
        /// </summary>
        private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
        {
            this.mnuMappingMode.IsChecked = m_viewMode == ViewModes.Mapping;
            this.mnuPreviewMode.IsChecked = m_viewMode == ViewModes.Preview;

            this.cmdViewMode.ContextMenu.PlacementTarget = this.cmdViewMode;
            this.cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            System.Windows.Controls.ContextMenuService.SetPlacement(this.cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);

            this.cmdViewMode.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Stops the context menu from opening on right-click, so it appears only through
        /// cmdViewMode_Click.
        /// </summary>
        private void cmdViewMode_MenuOpening(object sender, ContextMenuEventArgs e)
        {
            this.cmdViewMode.ContextMenu.IsOpen = false;
            e.Handled = true;
        }

        private void cmdMappingMode_Click(object sender, RoutedEventArgs e)
        {
            this._setViewMode(ViewModes.Mapping);
        }

        private void cmdPreviewMode_Click(object sender, RoutedEventArgs e)
        {
            this._setViewMode(ViewModes.Preview);
        }

        private void cmdSaveMapping_Click(object sender, RoutedEventArgs e)
        {
            this.saveMappingFile();
        }
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            // Mapping Complete has the same Rin requirement as preview mode.
            if (!this.dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
            {
                MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.",
                    "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Cancelling the save prompt keeps the window open before anything is written.
            if (m_bMappingNotSaved)
            {
                if (!this.saveMappingDataPrompt())
                {
                    return;
                }
                // Cleared even when the user chose not to save, so the close that follows does not
                // ask again.
                m_bMappingNotSaved = false;
            }

            // The export uses m_employees from the last RefreshGrid together with the filing year.
            var exporter = new T99KEmployeeToAufExporter(m_payer, m_year);
            var file = exporter.ExportPayees(this.m_employees);
            // The filing data file is opened to append, so the recipient records go after the
            // payer information already there.
            using (StreamWriter w1 = new StreamWriter(m_aufFilePathName, true))
            {
                // Each record is written as its record type followed by tab-separated fields
                // numbered from 1 up to its highest key, and CMP records are skipped. For example,
                // keys 1 and 3 give TYPE, a tab, v1, two tabs and v3.
                foreach (var line in file.Records)
                {
                    if (line.RecordType == "CMP")
                    {
                        continue;
                    }
                    w1.Write(line.RecordType);
                    // Keys must parse as integers, or Convert.ToInt32 throws FormatException; a
                    // record with no fields makes Max throw InvalidOperationException.
                    var lastColumn = line.Select(kv => Convert.ToInt32(kv.Key)).Max();
                    for (int i = 1; i <= lastColumn; i++)
                    {
                        w1.Write("\t");
                        // Keys missing between 1 and the highest key still get their tab, so every
                        // later field keeps its position.
                        if (line.ContainsKey(i.ToString()))
                        {
                            w1.Write(line[i.ToString()]);
                        }
                    }

                    // Records end with a bare line feed, not CR LF.
                    w1.Write("\n");
                }
            }
            // m_bMappingComplete makes Window_Closing skip its confirmation during the shutdown
            // that follows; the application exits with code 1.
            m_bMappingComplete = true;
            App.Current.Shutdown(1);
        }

        /// <summary>
        /// The menu item and the toolbar button ask the same question and clear the same state.
        /// </summary>
        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently " +
                "configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning)
                    != MessageBoxResult.Yes)
            {
                return;
            }

            this._clearMappings(this.dropZoneLayer.DropZones);
        }

        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently " +
                "configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning)
                    != MessageBoxResult.Yes)
            {
                return;
            }

            this._clearMappings(this.dropZoneLayer.DropZones);

        }
        private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
        {
            this.deleteMappingFile();
        }

        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "TDX Files|*.tdx||",
                Title = "Open Mappings File",
            };

            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, so both null and false count as cancelled.
            if (result == null || !(bool)result)
            {
                return;
            }

            this._loadMappings(dialog.FileName);
        }

        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Files|*.*||",
                Title = "Open Tab-Delimited File",
            };

            var result = dialog.ShowDialog();
            if (result == null || !(bool)result)
            {
                return;
            }

            // Mappings are cleared before the new columns are read, because existing mappings
            // refer to columns of the previous file by name. The grid is not refreshed here.
            m_importFilePathName = dialog.FileName;
            this._clearMappings(this.dropZoneLayer.DropZones);
            this._loadImportFileColumns();
        }

        public List<DropZoneBox> GetDropZones()
        {
            return this.dropZoneLayer.DropZones;
        }

        /// <summary>
        /// Returns the ImportColumn behind each column control, in panel order, with its possibly
        /// suffixed name.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return this.SourceColumns.Children
                .OfType<ImportColumnControl>()
                .Select(c => (ImportColumn)c.DataContext).ToList();
        }

        /// <summary>
        /// Removes all user-defined tax types and re-adds one Local tax type for each distinct
        /// LocalItems path in Literals, unless a type with the same state and W2Name already
        /// exists.
        /// </summary>
        public void ResetTaxTypes()
        {
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            // Each path loses its last "/segment". For example, LocalItems[LocalCode=ABC]/TaxType
            // and LocalItems[LocalCode=ABC]/StateCode both reduce to LocalItems[LocalCode=ABC].
            var statLocalPaths = this.Literals
                .Where(l => l.PropertyPath.StartsWith("LocalItems"))
                .Select(l =>
                {
                    return l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/"));
                }).Distinct().ToList();

            foreach (var localPath in statLocalPaths)
            {
                var parts = localPath.Split(new char[] { '[', ']', '=' });

                // That path splits on brackets and "=" into LocalItems, LocalCode, ABC and an
                // empty part, so part 2 is the local code.
                string localCode = parts[2];
                // Exactly one TaxType literal and one StateCode literal must exist per local path;
                // Single throws otherwise, and Convert.ToInt32 below throws for a non-numeric tax
                // type.
                string taxType = this.Literals.Where(l => l.PropertyPath == localPath + "/TaxType").Single().LiteralValue;
                string state = this.Literals.Where(l => l.PropertyPath == localPath + "/StateCode").Single().LiteralValue;

                if (TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault() == null)
                {
                    TaxTypes.Instance.Add(new TaxTypeItem
                    {
                        W2Name = localCode,
                        Name = localCode,
                        State = state,
                        TaxTypeCode = Convert.ToInt32(taxType),
                        IsUserDefined = true,
                        Category = "Local",
                        SubCategory = "Other",
                    });
                }
            }
        }

        /// <summary>
        /// Clearing also empties Literals and marks the state as saved, so no save prompt follows a
        /// clear.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (var dropZone in dropZones)
            {
                T99KMappingSupport.ClearEmployeePropertyMappings(dropZone);
            }
            this.Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Removes the first bracketed selector so that StateItems[State=X]/Wages becomes
        /// StateItems/Wages, then returns the one drop zone listing that path. It returns null when
        /// none matches and throws when several do.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            int bracketIdx = propertyExpr.IndexOf("[");
            if (bracketIdx != -1)
            {
                int endBracketIdx = propertyExpr.IndexOf("]", bracketIdx + 1);
                if (endBracketIdx != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, bracketIdx) + propertyExpr.Substring(endBracketIdx + 1);
                }
            }

            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Loads a TDX file, rejects it unless its columns match the loaded import file, and
        /// replaces every mapping and literal with its bindings. The tax types are then rebuilt.
        /// The grid is not refreshed here.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(String.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));

            // Column names are captured before loading, and every column binding is resolved
            // against this list.
            var fileColumns = Instance.GetImportColumns();

            TdxFile tdxFile = null;
            try
            {
                tdxFile = new TdxReader().Load(tdxPath);
            }
            catch
            {
                LogWriter.LogWriteWarning(String.Format("[MappingTool] TDX mappingfile {0} is not available", tdxPath));
                MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Only a compatible file reaches the clearing step, so a rejected file leaves the
            // current mappings in place.
            if (!this._validateTdxFileIsCompatible(tdxFile, fileColumns))
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.",
                    "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var dropZones = this.dropZoneLayer.DropZones;
            this._clearMappings(dropZones);

            foreach (DelimitedImportBinding binding in tdxFile.Bindings)
            {
                // A binding with no matching drop zone must be a literal; the cast throws
                // InvalidCastException for any other data source type.
                var dropZone = this._findPropertyDropZone(dropZones, binding.PropertyExpr);
                if (dropZone == null)
                {
                    var literalValue = ((DelimLiteralDataSource)binding.BindTo).Value;

                    this.Literals.Add(new Literal
                    {
                        PropertyPath = binding.PropertyExpr,
                        LiteralValue = literalValue,
                    });
                }
                else
                {
                    // The mapping is added to the drop zone first, and AddColumnToMapping then
                    // attaches each of its columns.
                    var mapping = new EmployeePropertyColumnMappings
                    {
                        DataSourceType = (binding.BindTo is DelimAdditionDataSource)
                            ? DataSourceType.Addition
                            : DataSourceType.Single,
                        PropertyPath = binding.PropertyExpr
                    };
                    dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);

                    // Column lookups use Single by name. This cannot fail for a compatible file
                    // whose columns are all present, but it throws if the import file holds
                    // duplicate names.
                    List<ImportColumn> columnsToSetup = new List<ImportColumn>();
                    if (mapping.DataSourceType == DataSourceType.Addition)
                    {
                        var dAddition = (DelimAdditionDataSource)binding.BindTo;
                        columnsToSetup.AddRange(dAddition.Operands.OfType<DelimColumnDataSource>().Select(cds =>
                            fileColumns.Single(c => c.ColumnName == cds.ColumnName)));
                    }
                    else
                    {
                        columnsToSetup.Add(fileColumns.Single(c =>
                            c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName));
                    }

                    foreach (var column in columnsToSetup)
                    {
                        T99KMappingSupport.AddColumnToMapping(dropZone, mapping, column);
                    }
                }
            }

            // Local tax types are rebuilt from the literals just loaded.
            this.ResetTaxTypes();
        }

        /// <summary>
        /// Compatible means the same number of column names and every name present in the other
        /// list; order does not matter, so A,B and B,A pass.
        /// </summary>
        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            var fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Count != tdxFile.Columns.Count)
            {
                return false;
            }

            var tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Where(fc => !tdxColumns.Contains(fc)).Any())
            {
                return false;
            }
            if (tdxColumns.Where(fc => !fileColumnNames.Contains(fc)).Any())
            {
                return false;
            }

            return true;
        }

        private void MainWindow_Activated(object sender, EventArgs e)
        {
            // The welcome box shows once per run, on the first activation, with wording chosen by
            // vendor code.
            if (!m_bWelcomeDisplayed)
            {
                m_bWelcomeDisplayed = true;
                string sWelcomeMsg = "Welcome to the mapping step of the Bratalin 1099 eFiling Service.\n\n" +
                    "The columns identified in your file will be listed on the left side.  To\n" +
                    "map the columns to the form click on and drag the column name to the\n" +
                    "appropriate box on the 1099 form.\n\n" +
                    "You can switch between mapping and preview mode any time by using\n" +
                    "the view mode button located on the top tool bar.\n\n" +
                    "If you need to return later to finish your mapping make sure you save\n" +
                    "what you have already completed by clicking the save mapping button.\n\n" +
                    "Once you have finished mapping click the mapping complete button\n" +
                    "to go to the next step.\n\n" +
                    "Click the ? located on the tool bar for help any time.";
                if (m_vendor == "BGT048")
                {
                    sWelcomeMsg = "Welcome to the mapping step of the Electronic Filing Solutions.\n\n" +
                        "The columns identified in your file will be listed on the left side.  To\n" +
                        "map the columns to the form click on and drag the column name to the\n" +
                        "appropriate box on the 1099 form.\n\n" +
                        "You can switch between mapping and preview mode any time by using\n" +
                        "the view mode button located on the top tool bar.\n\n" +
                        "If you need to return later to finish your mapping make sure you save\n" +
                        "what you have already completed by clicking the save mapping button.\n\n" +
                        "Once you have finished mapping click the mapping complete button\n" +
                        "to go to the next step.\n\n" +
                        "Click the ? located on the tool bar for help any time.";
                }
                else if (m_vendor == "PTW008")
                {
                    sWelcomeMsg = "Welcome to the mapping step of the Ledgerline Accounting 1099 Service.\n\n" +
                        "The columns identified in your file will be listed on the left side.  To\n" +
                        "map the columns to the form click on and drag the column name to the\n" +
                        "appropriate box on the 1099 form.\n\n" +
                        "You can switch between mapping and preview mode any time by using\n" +
                        "the view mode button located on the top tool bar.\n\n" +
                        "If you need to return later to finish your mapping make sure you save\n" +
                        "what you have already completed by clicking the save mapping button.\n\n" +
                        "Once you have finished mapping click the mapping complete button\n" +
                        "to go to the next step.\n\n" +
                        "Click the ? located on the tool bar for help any time.";
                }
                MessageBox.Show(sWelcomeMsg, "1099 Importer", MessageBoxButton.OK);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Before mapping is complete, closing asks for confirmation. Yes may still be turned
            // into a cancel if the unsaved-mapping prompt is cancelled or its save fails, and No
            // cancels the close.
            if (!m_bMappingComplete)
            {
                var messageBoxResult = MessageBox.Show("Are you sure you want to close the mapping tool?" +
                    "\n\nClosing the mapping tool will end the 1099 process.  If you\n" +
                    "meant to go to the next step, click the mapping complete\n" +
                    "button on the tool bar at the top.",
                        "1099 Importer", MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved)
                    {
                        if (!this.saveMappingDataPrompt())
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else if ((messageBoxResult == MessageBoxResult.Cancel) || (messageBoxResult == MessageBoxResult.No))
                {
                    e.Cancel = true;
                }
                // A close that is not cancelled ends the process at once through Environment.Exit
                // with code 0.
                if (!e.Cancel)
                {
                    Environment.Exit(0);
                }
            }
            else
            {
                // After Mapping Complete or a failed startup, only unsaved mappings trigger a
                // prompt, and cancelling it keeps the window open.
                if (m_bMappingNotSaved)
                {
                    if (!this.saveMappingDataPrompt())
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            OpenMappingFileDialog dialog = new OpenMappingFileDialog();
            string mappingFilePath;
            if (dialog.ShowDialog(m_mappingFilePath, out mappingFilePath, "1099"))
            {
                // Unlike the startup dialog, this loads any existing chosen file whichever option
                // is checked. The unsaved flag is cleared even when the file does not exist.
                if (File.Exists(mappingFilePath))
                {
                    this._loadMappings(mappingFilePath);
                }
                m_bMappingNotSaved = false;
            }
        }

        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string topic_id = "53";
            string file = System.Windows.Forms.Application.StartupPath + @"\Importer.chm";
            System.IO.FileInfo f = new System.IO.FileInfo(file);
            // The help file is looked up next to the executable and opened at a fixed topic id;
            // nothing is shown if the file is missing.
            if (f.Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, file, System.Windows.Forms.HelpNavigator.TopicId, topic_id);
            }
        }

        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            // Until the user resizes, every layout pass sets the width to the navigation host plus
            // the drop zone layer plus 50; for example, 300 plus 850 gives 1200.
            if (!m_bSizeChanged)
            {
                double dWidth = pnlNavHost.ActualWidth + this.dropZoneLayer.ActualWidth + 50;
                this.Width = dWidth;
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes before the welcome box, including those made by the layout handler, are
            // ignored. After it, any size change stops the automatic width.
            if (m_bWelcomeDisplayed)
            {
                m_bSizeChanged = true;
            }
        }
    }
}
