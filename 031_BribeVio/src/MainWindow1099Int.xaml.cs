/*
 * Runs a WPF window in which a user maps the columns of a tab- or comma-delimited payee file onto
 * the boxes of a 1099-INT form, previews the resulting forms and then appends the converted
 * records to a tab-separated AUF file named on the command line. The constructor parses the
 * command line, reads payer details from the AUF file's PYR record, loads the import file's header
 * as draggable column controls and can restore a saved mapping. Dragging a column onto a drop zone
 * changes that zone's mappings. GenerateTdx turns the zones plus the Literals list into a TdxFile,
 * which RefreshGrid uses to re-import every data row into two side-by-side grids. Mappings are
 * saved to and loaded from TDX files, and m_bMappingNotSaved tracks unsaved changes so that
 * closing or completing can offer a save. Completing writes the records and shuts down with exit
 * code 1, while an early close that goes ahead ends the process with exit code 0.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees.T99Int;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Application = System.Windows.Application;
using Label = System.Windows.Controls.Label;
using Rectangle = System.Windows.Shapes.Rectangle;
using Bratalin.NuForms.Payees;
using BribeVio.Support;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindow1099Int.xaml
    /// </summary>
    public partial class MainWindow1099Int : Window
    {
        /// <summary>
        /// Simple property names in the order used for grid columns and for sorting mappings in
        /// _sortMappings; the constructor points it at T99Int_employeePropertyOrder.
        /// </summary>
        List<String> employeePropertyOrder;
        /// <summary>
        /// Maps each simple property name to its column header; _getColumnHeader looks names up
        /// here, so a name missing from this dictionary would throw KeyNotFoundException.
        /// </summary>
        Dictionary<String, String> employeeColumnPrettyNames;
        /// <summary>
        /// Mapping shows the drop zones and the source column list; Preview shows the paginated
        /// form and is only reachable once the Rin box is mapped.
        /// </summary>
        enum ViewModes { Mapping, Preview };

        /// <summary>
        /// Payer built in _doStartup from the PYR fields and passed to both the form exporter and
        /// the AUF exporter.
        /// </summary>
        Bratalin.NuForms.Payees.Payer m_payer;
        /// <summary>
        /// Payees read by the latest RefreshGrid; preview and the AUF write both use this list as
        /// it stands at that moment.
        /// </summary>
        List<T99IntEmployee> m_employees;
        ViewModes m_viewMode;
        /// <summary>
        /// Delimiter of the import file, '\0' until _loadImportFileColumns detects tab or comma.
        /// _importEmployees hands it to DelimitedDataReader, so columns must be loaded before any
        /// import.
        /// </summary>
        char m_delimiter = '\0';

        /// <summary>
        /// Paths from the data, auf and mapping command line options; the AUF file is read for the
        /// payer and is later appended to.
        /// </summary>
        private string m_importFilePathName = "";
        private string m_aufFilePathName = "";
        private string m_mappingFilePath = "";

        private int m_year = 0;                 // Calendar year identified by Submitter record on AUF
        private String m_CompanyName = "";      // Company Name identified by Payer record on AUF
        private String m_CompanyAddress1 = "";  // Address line 1 identified by Payer record on AUF
        private String m_CompanyAddress2 = "";  // Address line 2 identified by Payer record on AUF
        private String m_CompanyCity = "";      // City identified by Payer record on AUF
        private String m_CompanyState = "";     // State identified by Payer record on AUF
        private String m_CompanyZip = "";       // Zip Code identified by Payer record on AUF
        private String m_CompanyEin = "";       // EIN identified by Payer record on AUF

        /// <summary>
        /// Set on the first Activated event so the welcome box shows once; Window_SizeChanged only
        /// starts counting resizes after it is set.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// True when the mappings differ from what was last saved or loaded; checked before writing
        /// the AUF file and when the window closes.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// Set when the window is closing on purpose, after completion or a failed startup, so
        /// Window_Closing skips the confirm-exit question.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Once true, Window_LayoutUpdated stops widening the window to fit its content.
        /// </summary>
        private bool m_bSizeChanged = false;

        /// <summary>
        /// True only while the constructor runs startup and the first grid fill.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        /// <summary>
        /// Window most recently constructed; set at the start of the constructor and used by the
        /// save and load paths to reach GenerateTdx and GetImportColumns.
        /// </summary>
        public static MainWindow1099Int Instance { get; set; }

        /// <summary>
        /// Vendor code from the command line, upper-cased; it picks the window title, the welcome
        /// text and whether empty data lines are skipped on import.
        /// </summary>
        private string m_vendor = "";
        public String m_logFilePathName = "";

        public MainWindow1099Int()
        {
            // Instance is set before anything else so it refers to this window for the rest of
            // construction.
            Instance = this;
            Literals = new List<Literal>();

            InitializeComponent();

            // Clamps the size given in XAML to the primary screen so the window never starts
            // larger than it.
            if (this.Width > SystemParameters.PrimaryScreenWidth)
            {
                this.Width = SystemParameters.PrimaryScreenWidth;
            }
            if (this.Height > SystemParameters.PrimaryScreenHeight)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
            }

            // Starts in mapping mode; unlike Preview, the Mapping branch needs no mappings to
            // exist.
            _setViewMode(ViewModes.Mapping);

            // The T99Int field initializers have already run before this constructor body, so both
            // collections are populated here.
            employeePropertyOrder = T99Int_employeePropertyOrder;
            employeeColumnPrettyNames = T99Int_employeeColumnPrettyNames;

            //=============================================================================================
            // Parse command line
            //=============================================================================================
            Utility.CommandLine.Parse(Environment.GetCommandLineArgs());
            CommandLineTokenizer tokenizer = new CommandLineTokenizer();

            Console.WriteLine("Command Line Arguments:");

            tokenizer.Tokenize(Environment.CommandLine);
            // Each token is a key/value pair. The values of path options are trimmed of whitespace
            // and then of surrounding double quotes, so "\"a b.txt\"" becomes a b.txt.
            foreach (KeyValuePair<string, string> arg in tokenizer.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", arg.Key, arg.Value));

                // The year key is matched exactly while the other keys are compared after
                // lower-casing; Convert.ToInt32 throws on a non-numeric year.
                if (arg.Key == "year")
                {
                    m_year = Convert.ToInt32(arg.Value);
                }
                else if (arg.Key.ToLower() == "auf")
                {
                    m_aufFilePathName = arg.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart('"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('"');
                }
                else if (arg.Key.ToLower() == "data")
                {
                    m_importFilePathName = arg.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('"');
                }
                else if (arg.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = arg.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('"');
                }
                else if (arg.Key.ToLower() == "vendor")
                {
                    m_vendor = arg.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('"');
                    m_vendor = m_vendor.TrimEnd('"');
                    // Upper-cased so that the vendor comparisons, written in capitals, match
                    // whatever case was typed.
                    m_vendor = m_vendor.ToUpper();
                }
                else if (arg.Key.ToLower() == "log")
                {
                    m_logFilePathName = arg.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart('"');
                    m_logFilePathName = m_logFilePathName.TrimEnd('"');

                    // Create and/or Open log file for append
                    //
                    LogWriter.SetLogFile(m_logFilePathName);
                }
            }

            // Logged after the loop, so a log option anywhere on the command line receives these
            // entries.
            LogWriter.LogWriteInfo("================================================================================ ");
            LogWriter.LogWriteInfo("[MappingTool] Starting MappingTool");
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "year", m_year));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "auf", m_aufFilePathName));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "data", m_importFilePathName));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "mapping", m_mappingFilePath));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "vendor", m_vendor));

            // year, auf, data and mapping are required while vendor and log are optional.
            // m_bMappingComplete is set before shutting down so that Window_Closing does not ask
            // to confirm the exit.
            if ((m_year == 0) || (m_aufFilePathName == "") || (m_importFilePathName == "") || (m_mappingFilePath == ""))
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                System.Windows.MessageBox.Show("Command line parameters are incomplete", "1099 Importer", MessageBoxButton.OK, MessageBoxImage.Error);
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }

            // Two vendor codes replace the window title; any other code keeps the title from XAML.
            if (m_vendor == "BGT048")
            {
                Instance.Title = "Fabrikam eForms Center";
            }
            else if (m_vendor == "PTW008")
            {
                Instance.Title = "Contoso Books 1099 Service";
            }

            // Must run before _doStartup, which copies the company fields filled here into
            // m_payer; without a PYR record those fields stay empty.
            _loadCompanyPayerInfo();

            m_bInitialLoadInProgress = true;
            // _doStartup returns false when the tax data file is missing or the import file has no
            // header line, having already reported the problem.
            if (!_doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");

                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }

            // Builds the first grid from whatever mappings the startup dialog restored, or with
            // empty columns if none were restored.
            RefreshGrid();

            m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Lets code outside this class mark the current mapping as changed.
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
        /// The 32 simple payee properties in display order; grid columns and sorted TDX bindings
        /// follow it, with StateItems entries appended after them.
        /// </summary>
        private List<String> T99Int_employeePropertyOrder = new List<String>() 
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
            "RecptNumber",
            "IsFatca",
            "Is2ndTin",
            "IntInterest",
            "IntEarlyWithdrawal",
            "IntInterestOnBond",
            "IntFederalWithheld",
            "IntInvestExpense",
            "IntForeignTax",
            "IntForeignCountry",
            "IntTaxExemptInt",
            "IntPrivActivityBondInt",
            "IntMarketDisc",
            "IntBondPremium",
            "IntBondPremiumTresObligation",
            "IntBondPremiumTaxExempt",
            "IntTaxExemptBond",
            "CountryCode",
            "IsE1099",
            "E1099Email",
            "GroupId"
        
        };

        /// <summary>
        /// Column headers; every name in T99Int_employeePropertyOrder has an entry here.
        /// </summary>
        private Dictionary<String, String> T99Int_employeeColumnPrettyNames = new Dictionary<String, String>() 
        {
            {"Rin", "Recipient Id Num"},
            {"TinType", "Tin Type"},
            {"Name", "Full/Company Name"},
            {"FirstName", "First Name"},
            {"MiddleInitial", "MI"},
            {"LastName", "Last Name"},
            {"Address1", "Address 1"},
            {"Address2", "Address 2"},
            {"City", "City"},
            {"State", "State"},
            {"Zip", "Zip"},
            {"RecptNumber", "Account Num"},
            {"IsFatca", "FATCA filing requirement"},
            {"Is2ndTin",  "2nd TIN not."},
            {"IntInterest", "Interest income"},
            {"IntEarlyWithdrawal", "Early withdrawal penalty"},
            {"IntInterestOnBond", "Interest on U.S. Savings Bonds and Treas. obligations"},
            {"IntFederalWithheld", "Federal income tax withheld"},
            {"IntInvestExpense", "Investment expenses"},
            {"IntForeignTax", "Foreign tax paid"},
            {"IntForeignCountry", "Foreign country or U.S. possession"},
            {"IntTaxExemptInt", "Tax-exempt interest"},
            {"IntPrivActivityBondInt", "Specified private activity bond interest"},
            {"IntMarketDisc", "Market discount"},
            {"IntBondPremium", "Bond premium"},
            {"IntBondPremiumTresObligation", "Bond premium on Treasury obligations"},
            {"IntBondPremiumTaxExempt", "Bond premium on tax-exempt bond"},
            {"IntTaxExemptBond", "Tax-exempt bond CUSIP no."},
            {"CountryCode", "Country"},
            {"IsE1099", "E1099"},
            {"E1099Email", "e1099 Email"},
            {"GroupId", "Group ID"},
        };

        /// <summary>
        /// Constant values bound by property path instead of by import column. GenerateTdx emits
        /// them as literal bindings, _loadMappings refills them from bindings that match no drop
        /// zone, and ResetTaxTypes reads the LocalItems ones.
        /// </summary>
        public List<Literal> Literals { get; set; }

        /// <summary>
        /// One constant binding: the payee property path and the literal text assigned to it.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        /// <summary>
        /// Sets up everything that follows the command line: payer, tax tables, source columns and
        /// an optional saved mapping. Returns false, with the failure already reported, when the
        /// tax data file is missing or the import file has no header line.
        /// </summary>
        private bool _doStartup()
        {
            // Built from the fields _loadCompanyPayerInfo filled; the ZIP extension is always
            // empty.
            m_payer = new Bratalin.NuForms.Payees.Payer
                    {
                        CompanyName = m_CompanyName,
                        CompanyAddress1 = m_CompanyAddress1,
                        CompanyAddress2 = m_CompanyAddress2,
                        CompanyCity = m_CompanyCity,
                        CompanyState = m_CompanyState,
                        CompanyZip = m_CompanyZip,
                        CompanyZipExt = "",
                        CompanyEin = m_CompanyEin
                    };

            // Placeholder text for the payer boxes on the drop-zone layer.
            dropZoneLayer.CCompanyEin.Content = "This will be entered in";
            dropZoneLayer.ExtraInfo.Content = "the company setup later.";
            dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

            string exeDir = AppDomain.CurrentDomain.BaseDirectory;

            // The tax data file must sit in the executable's base directory, otherwise startup
            // stops.
            var taxTypeFile = exeDir + "BratalinData.asd";
            if (!System.IO.File.Exists(taxTypeFile))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                System.Windows.MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n" + taxTypeFile, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Loads the tax type tables for the filing year; ResetTaxTypes later adds user-defined
            // local entries on top of them.
            TaxTypes.InitLoadSqlItems(m_year.ToString());

            if (!_loadImportFileColumns())
            {
                return false;
            }

            // Ask for optional saved mapping template after DropZones have been instantiated
            //

            string resolvedPath;
            var openMappingFileDialog = new OpenMappingFileDialog();
            // A saved template is loaded only when the dialog is confirmed, its select-previous
            // option is checked and the chosen file exists; any confirmation marks the state as
            // saved.
            if (openMappingFileDialog.ShowDialog(m_mappingFilePath, out resolvedPath, "1099"))
            {
                if (openMappingFileDialog.radBtnSelectPrevious.IsChecked.GetValueOrDefault(false) && System.IO.File.Exists(resolvedPath))
                {
                    _loadMappings(resolvedPath);
                }
                m_bMappingNotSaved = false;
            }

            return true;
        }




        /// <summary>
        /// Asks whether to save. Returns false when the user cancels or declines the save dialog,
        /// which callers treat as a signal to stop; choosing No returns true without saving.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            var result = System.Windows.MessageBox.Show("Would you like to save a copy of mapping data?", "1099 Importer", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);

            if (result == MessageBoxResult.Yes)
            {
                if (!saveMappingFile())
                {
                    return false;
                }
            }
            else if (result == MessageBoxResult.Cancel)
            {
                return false;
            }

            return true;
        }




        /// <summary>
        /// Lets the user pick a TDX path, starting from the command-line mapping path, writes the
        /// current GenerateTdx output there under the 1099_INT_IMPORT name and clears the unsaved
        /// flag. Returns whether the dialog was confirmed.
        /// </summary>
        public bool saveMappingFile()
        {
            var saveMappingFileDialog = new SaveMappingFileDialog();
            string resolvedPath;
            bool response;
            
            response = saveMappingFileDialog.ShowDialog(m_mappingFilePath, out resolvedPath, "1099");

            if (response)
            {
                var tdxFile = Instance.GenerateTdx();
                var tdxWriter = new TdxWriter();
                tdxWriter.Save(tdxFile, "1099_INT_IMPORT", resolvedPath);
                System.Windows.MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                m_bMappingNotSaved = false;

            }
            return response;
        }

        /// <summary>
        /// Deletes the TDX file chosen in the dialog. File.Delete raises no error for a file that
        /// does not exist, so that case still reports success; any other exception is shown and
        /// returns false.
        /// </summary>
        public bool deleteMappingFile()
        {
            var deleteMappingFileDialog = new DeleteMappingFileDialog();
            string resolvedPath;
            bool response;

            response = deleteMappingFileDialog.ShowDialog(m_mappingFilePath, out resolvedPath, "1099");

            if (response)
            {
                try
                {
                    System.IO.File.Delete(resolvedPath);
                }
                catch (Exception)
                {
                    System.Windows.MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                System.Windows.MessageBox.Show("Mappings have been deleted.", "Delete Mapping", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            return response;
        }

        /// <summary>
        /// Mapping mode is always allowed. Preview is refused, with the mode left as it was, until
        /// the Rin drop zone holds at least one mapping; entering preview rebuilds the paginated
        /// form from m_employees and disables the clear and open buttons.
        /// </summary>
        private void _setViewMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.Mapping)
            {
                _showMappingInterface();
                btnClearMapping.IsEnabled = true;
                btnOpenMapping.IsEnabled = true;
            }
            else
            {
                // Preview selects payees by their Rin value (see leftGrid_SelectionChanged), so a
                // zone whose SimplePropertyName is Rin with a non-empty mapping list is required.
                var recInn = dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0);
                if (!recInn.Any())
                {
                    MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                _showPreviewInterface();

                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }
            // Recorded only after a switch succeeds, because the refused Preview case returns
            // earlier.
            m_viewMode = viewMode;
        }

        /// <summary>
        /// Shows the drop zones and source columns and hides the form layers and navigation.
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

        private void _showPreviewInterface()
        {
            // Paginates first so the field layer is filled before it becomes visible.
            _paginatePayees();

            dropZoneLayer.Visibility = Visibility.Collapsed;
            staticLayer.Visibility = Visibility.Visible;
            fieldLayer.Visibility = Visibility.Visible;
            navControl.Visibility = Visibility.Visible;
            SourceColumns.Visibility = Visibility.Collapsed;

            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Scans the tab-separated AUF file for the first line whose first field is PYR in any
        /// case, copies fields 1, 2 and 8 to 12 into the company fields and returns true; lines
        /// with a single field are skipped. A PYR line needs at least 13 fields or GetValue throws.
        /// Returns false, leaving the fields empty, when no PYR line exists.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (var reader = new System.IO.StreamReader(m_aufFilePathName))
            {
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    var values = line.Split('\t');

                    // Look for the PYR record
                    //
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
        /// Reads the import file's header into ImportColumn objects and rebuilds the draggable
        /// column list. Tab is tried first, and only a header with no tab is treated as
        /// comma-delimited. Returns false only for an empty file.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (var reader = new System.IO.StreamReader(m_importFilePathName))
            {
                string headerLine = reader.ReadLine();
                // An empty file has no header line, and it is reported as a load failure.
                if (headerLine == null)
                {
                    return false;
                }
                var values = headerLine.Split('\t');
                m_delimiter = '\t';
                // No tab found, so comma is used. The header is re-read through
                // DelimitedDataReader, and the values of its first item become the column names in
                // place of the plain split whenever the reader has data.
                if (values.Length == 1)
                {
                    values = headerLine.Split(',');
                    m_delimiter = ',';
                    var reader2 = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
                    if (!reader2.IsAtEof)
                    {
                        var line = reader2.GetNextItem();
                        var tupleCount = line.Count;
                        String[] x = new string[tupleCount];
                        for (int i = 0; i < tupleCount; i++)
                        {
                            var tuple = line.ElementAt<KeyValuePair<string, string>>(i);
                            x[i] = tuple.Value;
                        }
                        values = x;
                    }
                    reader2.Dispose();
                }

                // ColumnIndex is the zero-based header position, assigned as the lazy Select runs
                // inside the ObservableCollection constructor.
                int index = 0;
                var columns = new System.Collections.ObjectModel.ObservableCollection<ImportColumn>(values.Select(c => new ImportColumn
                {
                    ColumnIndex = index++,
                    ColumnName = c,
                }));

                // Find dupes...
                // Ensure column names are unique by numbering the later occurrences of a repeated name
                //
                foreach (var column in columns)
                {
                    // Example: for names A, B, A, A the first A counts 3 matches, so index 2
                    // becomes "A (2)" and index 3 "A (3)" while the first occurrence keeps its
                    // name. Later iterations see the renamed names, which no longer repeat.
                    if (columns.Where((c) => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        int dupeCount = 2;
                        for (int i = column.ColumnIndex + 1; i < columns.Count(); i++)
                        {
                            var c = columns.ElementAt(i);
                            if (c.ColumnName == column.ColumnName)
                            {
                                c.ColumnName = c.ColumnName + " (" + dupeCount.ToString() + ")";
                                dupeCount = dupeCount + 1;
                            }
                        }
                    }
                }

                // Each control's DataContext is its ImportColumn; GetImportColumns reads it back
                // and the drag passes it as the payload.
                SourceColumns.Children.Clear();
                foreach (var column in columns)
                {
                    var columnControl = new ImportColumnControl
                    {
                        DataContext = column,
                        Margin = new Thickness(5, 5, 5, 5),
                    };

                    // Tooltip showing the column name, placed by the fixed rectangle and offsets.
                    var tt = new ToolTip();
                    tt.PlacementRectangle = new Rect(50, 200, 0, 0);
                    tt.HorizontalOffset = 10;
                    tt.VerticalOffset = 10;
                    tt.Content = new TextBlock() { Text = column.ColumnName };
                    columnControl.ToolTip = tt;

                    // The press records the start point; moving past the drag threshold then
                    // starts the drag.
                    columnControl.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    columnControl.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;

                    SourceColumns.Children.Add(columnControl);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads every data row of the import file using the TdxFile's columns and bindings and
        /// converts each into a T99IntEmployee. For one vendor code, rows with no values are
        /// skipped; for any other vendor every item becomes an employee.
        /// </summary>
        private List<T99IntEmployee> _importEmployees(TdxFile tdxFile)
        {
            var reader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);
            var employees = new List<T99IntEmployee>();

            while (!reader.IsAtEof)
            {
                var line = reader.GetNextItem();

                if (m_vendor == "PTW008")
                {
                    if (line.Count > 0)
                    {
                        T99IntEmployee employee = new DelimitedPayeeImportConverter<T99IntEmployee>().Convert(line, tdxFile.Bindings);
                        employees.Add(employee);
                    }
                }
                else
                {
                    T99IntEmployee employee = new DelimitedPayeeImportConverter<T99IntEmployee>().Convert(line, tdxFile.Bindings);
                    employees.Add(employee);
                }
            }
            return employees;
        }

        /// <summary>
        /// Regenerates the TDX from the current mappings, re-reads the whole import file with it
        /// and refills both grids, so mapping changes show only after this runs.
        /// </summary>
        public void RefreshGrid()
        {
            var tdxFile = GenerateTdx();
            m_employees = _importEmployees(tdxFile);
            _fillGrids(tdxFile, m_employees);
        }

        /// <summary>
        /// Builds grid columns in employeePropertyOrder followed by any StateItems bindings, then
        /// one row per payee whose ColumnValues hold the formatted value of each Payee binding,
        /// keyed by _getBindingName.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<T99IntEmployee> payees)
        {
            var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            var leftGridView = (GridView)leftGrid.View;
            leftGridView.Columns.Clear();

            var rightGridView = (GridView)rightGrid.View;
            rightGridView.Columns.Clear();

            // StateItems is added to a copy so employeePropertyOrder itself stays unchanged.
            var propertyOrder = employeePropertyOrder.ToList();
            propertyOrder.Add("StateItems");

            foreach (var propertyName in propertyOrder)
            {
                List<DelimitedImportBinding> bindings = null;
                // Collection entries match by prefix and give one column per selector binding;
                // simple names match exactly.
                if (propertyName.EndsWith("Items"))
                {
                    bindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    bindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).OrderBy(b => b.PropertyExpr).ToList();
                }

                // TaxType bindings get no column.
                bindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType"));

                // An unmapped simple property still gets a header with empty cells; an unmapped
                // collection adds no column at all.
                if (bindings.Count == 0)
                {
                    if (propertyName.EndsWith("Items"))
                    {
                        continue;
                    }

                    _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                }
                else
                {
                    _addGridColumns(bindings);
                }
            }

            // Rows hold values for every Payee binding, including TaxType ones that have no
            // column.
            var rows = payees.Select(p =>
            {
                var row = new T99IntGridRow
                {
                    Employee = p
                };

                foreach (var b in payeeBindings)
                {
                    row.ColumnValues[_getBindingName(b.PropertyExpr)] = _getEmployeeValue(p, b.PropertyExpr);
                }
                return row;
            }).ToList();

            // A grid with no columns gets no rows.
            leftGrid.DataContext = null;
            if (leftGridView.Columns.Count > 0)
            {
                leftGrid.DataContext = rows;
            }

            rightGrid.DataContext = null;
            if (rightGridView.Columns.Count > 0)
            {
                rightGrid.DataContext = rows;
            }
        }

        /// <summary>
        /// Adds one bound column per binding, in the order given.
        /// </summary>
        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (var binding in bindings)
            {
                _addGridColumn(_getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Adds a column whose cell template is parsed from XAML text: blank text when hasData is
        /// false, otherwise text bound to the row's ColumnValues entry for the property.
        /// </summary>
        private void _addGridColumn(String heading, String propertyExpr, Boolean hasData)
        {
            String xaml = "";
            if (hasData == false)
            {
                 xaml = @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }
            else
            {
                 // The indexer key is the compact form from _getBindingName, which keeps the
                 // bracket, equals and slash characters of collection paths out of the binding
                 // path.
                 xaml = @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""{Binding ColumnValues[" + _getBindingName(propertyExpr) + @"]}""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }

            var leftGridView = (GridView)leftGrid.View;
            var rightGridView = (GridView)rightGrid.View;
            // Paths naming a public property of Payee go to the left grid; anything else,
            // including collection paths whose brackets can never match a property name, goes to
            // the right grid.
            if (typeof(Payee).GetProperty(propertyExpr) != null)
            {
                leftGridView.Columns.Add(new GridViewColumn
                {
                    Header = heading,
                    CellTemplate = (DataTemplate)System.Windows.Markup.XamlReader.Parse(xaml)
                });
            }
            else
            {
                rightGridView.Columns.Add(new GridViewColumn
                {
                    Header = heading,
                    CellTemplate = (DataTemplate)System.Windows.Markup.XamlReader.Parse(xaml)
                });
            }
        }

        /// <summary>
        /// The two grids mirror each other's selection; in preview, selecting a row also points the
        /// navigation control at that row's Rin value.
        /// </summary>
        private void leftGrid_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            if (m_viewMode == ViewModes.Mapping)
            {
                return;
            }

            var clickedRin = leftGrid.SelectedItem as T99IntGridRow;
            if (clickedRin == null)
            {
                return;
            }
            // In preview mode this assumes a Rin column value exists; a cleared selection has
            // returned above.
            var clickedRinString = clickedRin.ColumnValues[("Rin")];

            navControl.SelectedTin = clickedRinString;
        }

        /// <summary>
        /// Copies the right grid's selection onto the left grid, which in turn runs
        /// leftGrid_SelectionChanged when the item differs.
        /// </summary>
        private void rightGrid_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        /// <summary>
        /// Scrolling either grid copies its vertical offset onto the other; both ScrollChanged and
        /// Scroll are handled for each grid.
        /// </summary>
        private void rightGrid_ScrollChanged(Object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(false);
        }

        private void rightGrid_Scroll(Object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(false);
        }

        private void leftGrid_ScrollChanged(Object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(true);
        }

        private void leftGrid_Scroll(Object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(true);
        }

        /// <summary>
        /// true copies leftGrid's vertical offset to rightGrid and false does the reverse;
        /// horizontal offsets are not touched. Both grids need an applied template so that a
        /// ScrollViewer can be found.
        /// </summary>
        private void _syncGrids(Boolean doSyncRightToLeft)
        {
            ListView fromGrid = doSyncRightToLeft ? leftGrid : rightGrid;
            ListView toGrid = doSyncRightToLeft ? rightGrid : leftGrid;

            var scrollViewerFrom = (ScrollViewer)_getScrollViewer(fromGrid);
            var scrollViewerTo = (ScrollViewer)_getScrollViewer(toGrid);

            scrollViewerTo.ScrollToVerticalOffset(scrollViewerFrom.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns o itself when it is a ScrollViewer,
        /// otherwise the first ScrollViewer among its descendants, otherwise null.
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
        /// A plain property name splits into one part and is formatted directly. A collection path
        /// such as StateItems[StateCode=NY]/StateId splits, with empty entries removed, into four
        /// parts: collection, selector property, selector value and property.
        /// </summary>
        private string _getEmployeeValue(T99IntEmployee employee, string propertyExpr)
        {
            var t = new string[] { "[", "]", "=", "/" };
            var parts = propertyExpr.Split(t, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 1)
            {
                return typeof(T99IntEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }

            return _getCollectionValue(employee, parts[0], parts[1], parts[2], parts[3]);
        }

        /// <summary>
        /// Walks the collection by reflection: Count gives the length and DefaultMemberAttribute
        /// names the indexer. The first item whose formatted selector property equals selection
        /// supplies the formatted value of propertyName, and no match returns an empty string. The
        /// collection type must carry DefaultMemberAttribute, as indexed types do, or the [0]
        /// lookup throws.
        /// </summary>
        private string _getCollectionValue(T99IntEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            var collProp = employee.GetType().GetProperty(collectionName);
            var coll = collProp.GetValue(employee, null);
            var countProp = coll.GetType().GetProperty("Count");
            var count = (int)countProp.GetValue(coll, null);

            var defaultProp = (System.Reflection.DefaultMemberAttribute)coll.GetType().GetCustomAttributes(typeof(System.Reflection.DefaultMemberAttribute), true)[0];
            var itemPropName = defaultProp.MemberName;
            var itemProp = coll.GetType().GetProperty(itemPropName);
            for (int i = 0; i < count; i++)
            {
                var item = itemProp.GetValue(coll, new object[] { i });

                var selectorProp = item.GetType().GetProperty(selectorProperty);
                var value = selectorProp.GetValueAsNuFormFormattedString(item);
                if (value == selection)
                {
                    return item.GetType().GetValueAsNuFormFormattedString(item, propertyName);
                }
            }
            return "";
        }

        /// <summary>
        /// StateItems paths get a compact key; any other path is used as its own key.
        /// </summary>
        private String _getBindingName(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemBindingName(propertyPath);
            }
            return propertyPath;
        }

        /// <summary>
        /// Empty entries are kept, so StateItems[StateCode=NY]/StateId splits into StateItems,
        /// StateCode, NY, an empty string and StateId; tokens 2 and 4 give NYStateId.
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            var tokens = propertyPath.Split(new[] { '[', ']', '=', '/' });
            return string.Format("{0}{1}", tokens[2], tokens[4]);
        }

        private String _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemHeader(propertyPath);
            }
            return employeeColumnPrettyNames[propertyPath];
        }

        /// <summary>
        /// Uses the same split as _getStateItemBindingName, so the example gives the header "NY
        /// State ID"; StateId is spelled out and other property names appear as they are.
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            var tokens = propertyPath.Split(new[] { '[', ']', '=', '/' });
            var prop = tokens[4];
            if (prop == "StateId")
            {
                prop = "State ID";
            }
            return string.Format("{0} {1}", tokens[2], prop);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Turns the current UI state into a TdxFile: one column per source column control, one
        /// binding per non-empty drop-zone mapping in _sortMappings order, and then one literal
        /// binding per Literals entry. Saving and grid refreshes both use this output.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            TdxFile tdxFile = new TdxFile();

            foreach (var c in GetImportColumns())
            {
                tdxFile.Columns.Add(new DelimitedColumn { ColumnIndex = c.ColumnIndex, ColumnName = c.ColumnName });
            }

            var mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dz in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);
            }
            // Mappings with no columns yet produce no binding.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);
            mappings = _sortMappings(mappings);

            foreach (var mapping in mappings)
            {
                tdxFile.Bindings.Add(_getTdxBinding(mapping));
            }

            foreach (var lit in Literals)
            {
                tdxFile.Bindings.Add(new DelimitedImportBinding
                {
                    PropertyExpr = lit.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource { Value = lit.LiteralValue },
                });
            }

            return tdxFile;
        }

        /// <summary>
        /// Orders simple mappings by employeePropertyOrder, then appends StateItems mappings sorted
        /// by selector value. A mapping whose path is neither listed nor starts with StateItems is
        /// left out, and two mappings with the same listed path make SingleOrDefault throw.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            var sortedMappings = new List<EmployeePropertyColumnMappings>();

            foreach (var sortName in employeePropertyOrder)
            {
                var employeePropertyMapping = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (employeePropertyMapping != null)
                {
                    sortedMappings.Add(employeePropertyMapping);
                }
            }

            sortedMappings.AddRange(_getCollectionMappings(mappings, "StateItems", null));

            return sortedMappings;
        }

        /// <summary>
        /// Keeps mappings whose path starts with collectionName and orders them by the selector
        /// value, which is token 2 once empties are removed (NY in
        /// StateItems[StateCode=NY]/StateId), passed through compareFunc when one is given.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName)).OrderBy(m =>
            {
                var selectorValue = m.PropertyPath.Split(new[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2];
                return compareFunc == null ? selectorValue : compareFunc(selectorValue);
            }).ToList();
        }

        /// <summary>
        /// Addition mappings sum several columns; any other mapping binds its first column.
        /// GenerateTdx has already removed mappings with no columns, so index 0 exists.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding { ClassName = "Payee", PropertyExpr = mapping.PropertyPath, BindTo = _getTdAdditionBinding(mapping.ImportColumns) };
            }

            return new DelimitedImportBinding { ClassName = "Payee", PropertyExpr = mapping.PropertyPath, BindTo = new DelimColumnDataSource { ColumnName = mapping.ImportColumns[0].ColumnName } };
        }

        /// <summary>
        /// Each operand refers to a column by name, in the order the columns were mapped.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var additionBinding = new DelimAdditionDataSource();
            foreach (var c in columns)
            {
                additionBinding.Operands.Add(new DelimColumnDataSource { ColumnName = c.ColumnName });
            }
            return additionBinding;
        }

        /// <summary>
        /// Pointer position at the last left-button press, relative to the window, and whether a
        /// drag is under way; the flag stops a second drag starting while DoDragDrop runs.
        /// </summary>
        Point m_startPoint;
        bool m_isDragging;

        /// <summary>
        /// Starts a drag once the button is held and the pointer has moved farther than the system
        /// drag threshold on either axis from the press point.
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !m_isDragging)
            {
                Point position = e.GetPosition(null);

                if (Math.Abs(position.X - m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(position.Y - m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    _startDragInProcAdorner(sender, e);
                }
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Store the mouse position
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Turns off the standard drag cursors, leaving the adorner as the visible feedback.
        /// </summary>
        private void dragSource_GiveFeedback(Object sender, System.Windows.GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Adorner that follows the pointer during a drag, and the layer holding it; m_adorner is
        /// null outside a drag, which MainWindow_DragOver checks.
        /// </summary>
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;

        #region Data
        // The window implementing the in-process drag-adorner. In this case the app's main window.
        private FrameworkElement m_dragScope;

        #endregion Data

        private void dragScope_QueryContinueDrag(Object sender, QueryContinueDragEventArgs e)
        {
            // If the mouse has moved outside the application's main window, HasLeftScope is
            // true, and we inform _not_ to do the drag by specifying the cancel code in e.Action.
            if (m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        private void dragScope_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            // Only check HasLeftScope if the mouse has strayed outside the main window.
            if (e.OriginalSource == m_dragScope)
            {
                Point position = e.GetPosition(m_dragScope);
                // The mouse is outside the main window if position is outside its content bounds.
                if (!VisualTreeHelper.GetContentBounds(m_dragScope).Contains(position))
                {
                    m_dragHasLeftScope = true;
                    e.Handled = true;
                }

                // The drop highlight is hidden whenever the scope itself reports a drag leave,
                // even when the pointer is still inside.
                dropHighlight.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Set by dragScope_DragLeave, reset at each drag start and read by
        /// dragScope_QueryContinueDrag.
        /// </summary>
        private bool m_dragHasLeftScope = false;


        /// <summary>
        /// Moves the adorner to the pointer and, during a drag, places dropHighlight over the first
        /// DropZoneBox whose bounds in dropZoneLayer coordinates contain the pointer. When no box
        /// is hit, the highlight stays where it was.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            Rect rect;

            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                if (m_isDragging)
                {
                    List<DropZoneBox> dropZones = dropZoneLayer.FindChildren<DropZoneBox>().ToList();

                    DropZoneBox dz2 = dropZones.Where((dz) =>
                    {
                        rect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
                        return rect.Contains(args.GetPosition(dropZoneLayer));
                    }).FirstOrDefault();

                    if (dz2 != null)
                    {
                        rect = new Rect(dz2.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dz2.ActualWidth, dz2.ActualHeight));

                        dropHighlight.Margin = new Thickness(rect.Left, rect.Top, 0, 0);
                        dropHighlight.Width = rect.Width;
                        dropHighlight.Height = rect.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Runs one whole drag: wires the handlers and adorner, blocks in DragDrop.DoDragDrop until
        /// the drop or cancel, then unwires everything and restores AllowDrop. Any mapping change
        /// happens during DoDragDrop; this method only compares mapped-column totals before and
        /// after to decide whether the mapping became unsaved.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            // The scope is the main window's content, and the cast expects a FrameworkElement.
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;

            // Enable drag-drop operations scoped to this window
            bool oldAllowDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;

            // Enable the drag source to give feedback from DoDragDrop
            GiveFeedbackEventHandler dragSrcHandler = new GiveFeedbackEventHandler(this.dragSource_GiveFeedback);
            SourceColumns.GiveFeedback += dragSrcHandler;

            // Show the drag-adorner
            DragEventHandler dragHandler = new DragEventHandler(this.MainWindow_DragOver);
            m_dragScope.PreviewDragOver += dragHandler;

            // Detect when the drag leaves the window
            DragEventHandler dragLeaveHandler = new DragEventHandler(this.dragScope_DragLeave);
            m_dragScope.DragLeave += dragLeaveHandler;

            // Cancel the drag when DoDragDrop calls QueryContinueDrag after the drag has left the window
            QueryContinueDragEventHandler queryHandler = new QueryContinueDragEventHandler(
                this.dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryHandler;
            
            // create the adorner
            m_adorner = new DragAdorner(m_dragScope, sender as UIElement, true, 0.5, e.GetPosition(sender as UIElement));
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(m_adorner);

            m_isDragging = true;

            m_dragHasLeftScope = false;

            // Total mapped columns before the drag; the list is cleared and refilled afterwards so
            // the two totals can be compared.
            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dz in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);
            }
            var mappingCount = mappings.Sum(m => m.ImportColumns.Count);
            mappings.Clear();


            // Do the in-process drag/drop
            DragDrop.DoDragDrop(SourceColumns, (sender as FrameworkElement).DataContext, DragDropEffects.Move);

            // Cleanup runs after DoDragDrop has returned; removing the handlers keeps the next
            // drag from adding them a second time.
            m_dragScope.AllowDrop = oldAllowDrop;
            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;
            SourceColumns.GiveFeedback -= dragSrcHandler;
            m_dragScope.DragLeave -= dragLeaveHandler;
            m_dragScope.QueryContinueDrag -= queryHandler;
            m_dragScope.PreviewDragOver -= dragHandler;
            m_isDragging = false;


            foreach (var dz in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);
            }
            var mappingCountNew = mappings.Sum(m => m.ImportColumns.Count);


            // Example: 5 mapped columns before and 6 after sets the unsaved flag, while equal
            // totals leave it as it was.
            if (mappingCount != mappingCountNew)
            {
                m_bMappingNotSaved = true;
            }

            dropHighlight.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds the preview form: the form definition and export bindings come from embedded
        /// resources, the exporter lays out every payee in m_employees with the payer, and
        /// navControl takes the form, the field layer and the left grid.
        /// </summary>
        private void _paginatePayees()
        {
            var formDef = new FormDefinitionReader().Parse(Properties.Resources.T99_INT_IMPORT_2010_nuform_formdefinition);
            var exportBindings = new PayeeToFormExportBindingsFileReader().Parse(Properties.Resources.T99_INT_IMPORT_2010_nuform_history_export_bindings);

            var exporter = new T99IntEmployeeToFormExporter(m_payer, exportBindings, formDef);
            Bratalin.NuForms.Form form = exporter.ExportPayees(m_employees);

            navControl.Initialize(form, fieldLayer, leftGrid );
        }

        /// <summary>
        /// Opens the view-mode menu below the button on a click, with the current mode checked.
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
        /// Blocks the usual right-click opening so the menu opens only through cmdViewMode_Click.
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
        /// Finishes mapping: requires the Rin box to be mapped, offers a save if there are unsaved
        /// changes, then appends the payee records to the AUF file and shuts down with exit code 1.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            var recInn = dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0);
            if (!recInn.Any())
            {
                MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // The save prompt runs before the records are written; cancelling it keeps the window
            // open and writes nothing.
            if (m_bMappingNotSaved)
            {
                if (!saveMappingDataPrompt())
                {
                    return;
                }
                m_bMappingNotSaved = false;
            }

            // Converts m_employees as last refreshed; the payer and filing year go into the
            // exported records.
            var exporter = new T99IntEmployeeToAufExporter(m_payer, m_year);
            AufFile aufFile = exporter.ExportPayees(m_employees);

            // Opened for append, so the existing AUF content, including the PYR line read at
            // startup, stays ahead of the new records.
            using (var sw = new System.IO.StreamWriter(m_aufFilePathName, true))
            {
                foreach (var record in aufFile.Records)
                {
                    // CMP records are not written.
                    if (record.RecordType == "CMP")
                    {
                        continue;
                    }

                    sw.Write(record.RecordType);

                    // Each record is its type followed by tab-separated items 1 to the highest
                    // numeric key, with gaps left empty: keys 1 and 3 write the type, a tab, item
                    // 1, two tabs, item 3 and a newline. Every key must parse as an integer, and
                    // Max needs at least one item.
                    var maxItemNum = record.Select(kv => Convert.ToInt32(kv.Key)).Max();
                    for (int itemNum = 1; itemNum <= maxItemNum; itemNum++)
                    {
                        sw.Write("\t");
                        if (record.ContainsKey(itemNum.ToString()))
                        {
                            sw.Write(record[itemNum.ToString()]);
                        }
                    }
                    sw.Write("\n");
                }
            }

            // Marks completion so Window_Closing does not ask to confirm the exit.
            m_bMappingComplete = true;

            Application.Current.Shutdown(1);
        }

        /// <summary>
        /// Asks first, then clears every zone and the literals; cmdClearMapping_Click does the
        /// same.
        /// </summary>
        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                _clearMappings(dropZoneLayer.DropZones);
            }
        }

        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                _clearMappings(dropZoneLayer.DropZones);
            }
        }

        private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
        {
            deleteMappingFile();
        }

        /// <summary>
        /// Loads any chosen TDX file through _loadMappings, which checks it against the current
        /// columns.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "TDX Files|*.tdx||",
                Title = "Open Mappings File"
            };

            bool? result = dlg.ShowDialog();
            if (result == false || result == null)
                return;

            _loadMappings(dlg.FileName);
        }

        /// <summary>
        /// Switches to another import file: mappings and literals are cleared because they name the
        /// old columns, and then the column list is rebuilt. The grids are not refilled here.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Files|*.*||",
                Title = "Open Tab-Delimited File"
            };

            bool? result = dlg.ShowDialog();
            if (result == false || result == null)
                return;

            m_importFilePathName = dlg.FileName;

            _clearMappings(dropZoneLayer.DropZones);
            _loadImportFileColumns();
        }

        public List<DropZoneBox> GetDropZones()
        {
            return dropZoneLayer.DropZones;
        }

        /// <summary>
        /// Reads the ImportColumn behind each column control, in list order.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
        }

        /// <summary>
        /// Rebuilds user-defined tax types from LocalItems literals. For each distinct prefix such
        /// as LocalItems[Code=ABC], which is the path up to its last slash, token 2 gives the local
        /// code ABC, and the literals at prefix/TaxType and prefix/StateCode give the type code and
        /// state. A new Local item is added unless one with that state and code already exists.
        /// </summary>
        public void ResetTaxTypes()
        {
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            var localItems = Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/"))).Distinct().ToList();

            foreach (var localPath in localItems)
            {
                var tokens = localPath.Split(new[] { "[", "]", "=" }, StringSplitOptions.None);
                var localCode = tokens[2];

                var taxTypePath = localPath + "/TaxType";
                // Single throws unless exactly one literal has each path, and the tax type value
                // must parse as an integer.
                var taxTypeCode = Literals.Single((l) => l.PropertyPath == taxTypePath).LiteralValue;
                var statePath = localPath + "/StateCode";
                var state = Literals.Single((l) => l.PropertyPath == statePath).LiteralValue;

                var existing = TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault();
                if (existing == null)
                {
                    TaxTypes.Instance.Add(new TaxTypeItem { W2Name = localCode, Name = localCode, State = state, TaxTypeCode = Convert.ToInt32(taxTypeCode), IsUserDefined = true, Category = "Local", SubCategory = "Other" });
                }
            }
        }

        /// <summary>
        /// Empties every zone and the literal list and marks the state as saved, since no mapping
        /// is left to lose.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (var dropZone in dropZones)
            {
                T99IntMappingSupport.ClearEmployeePropertyMappings(dropZone);
            }
            Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Strips the first bracketed selector, so StateItems[StateCode=NY]/StateId becomes
        /// StateItems/StateId, and returns the single drop zone listing that path in its
        /// Properties, or null when none does; more than one match throws.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            var startCollectionIdx = propertyExpr.IndexOf("[");
            if (startCollectionIdx != -1)
            {
                var endCollectionIdx = propertyExpr.IndexOf("]", startCollectionIdx + 1);
                if (endCollectionIdx != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, startCollectionIdx) + propertyExpr.Substring(endCollectionIdx + 1);
                }
            }

            return dropZones.Where((dzb) => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Restores a TDX file into the UI. The file must load and list the same column names as
        /// the current import file; all mappings are then cleared and each binding is re-created on
        /// its drop zone with its columns. Bindings that match no drop zone are taken as literals,
        /// and user-defined tax types are rebuilt from them at the end.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));

            var fileColumns = Instance.GetImportColumns();

            TdxFile tdxFile = null;
            try
            {
                tdxFile = new TdxReader().Load(tdxPath);
            }
            catch
            {
                LogWriter.LogWriteWarning(string.Format("[MappingTool] TDX mappingfile {0} is not available", tdxPath));
                System.Windows.MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }



            if (!_validateTdxFileIsCompatible(tdxFile, fileColumns))
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                System.Windows.MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var dropZones = dropZoneLayer.DropZones;

            // Reset everything
            _clearMappings(dropZones);

            // Map the tdx file back to the UI
            foreach (var binding in tdxFile.Bindings)
            {
                var dropZone = _findPropertyDropZone(dropZones, binding.PropertyExpr);
                if (dropZone == null)
                {
                    // A binding with no drop zone must have a literal source, or the cast throws.
                    var litBinding = (DelimLiteralDataSource)binding.BindTo;
                    Literals.Add(new Literal { PropertyPath = binding.PropertyExpr, LiteralValue = litBinding.Value });
                    continue;
                }

                var mapping = new EmployeePropertyColumnMappings
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr,
                };
                // The mapping is attached to the zone before its columns are added through
                // AddColumnToMapping.
                dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);

                var cols = new List<ImportColumn>();
                if (mapping.DataSourceType == DataSourceType.Addition)
                {
                    // Columns are found by name; Single requires each name to occur exactly once
                    // among the current columns.
                    cols.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(cds => fileColumns.Single(c => c.ColumnName == cds.ColumnName)));
                }
                else
                {
                    cols.Add(fileColumns.Single(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName));
                }

                foreach (var col in cols)
                {
                    T99IntMappingSupport.AddColumnToMapping(dropZone, mapping, col);
                }
            }

            // Runs after the literals are restored, since it reads them.
            ResetTaxTypes();
        }

        /// <summary>
        /// Compatible means the same number of columns and the same set of names in both
        /// directions; order is ignored, so A, B, C matches C, A, B.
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

        /// <summary>
        /// Shows the welcome text once, on the first activation; two vendor codes get their own
        /// wording.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (!m_bWelcomeDisplayed)
            {
                m_bWelcomeDisplayed = true;

                var welcomeMessage = "Welcome to the mapping step of the Bratalin 1099 eFiling Service." +
                    "\n\nThe columns identified in your file will be listed on the left side.  To\n" +
                    "map the columns to the form click on and drag the column name to the\n" +
                    "appropriate box on the 1099 form." +
                    "\n\nYou can switch between mapping and preview mode any time by using\n" +
                    "the view mode button located on the top tool bar." +
                    "\n\nIf you need to return later to finish your mapping make sure you save\n" +
                    "what you have already completed by clicking the save mapping button." +
                    "\n\nOnce you have finished mapping click the mapping complete button\n" +
                    "to go to the next step." +
                    "\n\nClick the ? located on the tool bar for help any time.";

                if (m_vendor == "BGT048")
                {
                    welcomeMessage = "Welcome to the mapping step of the Fabrikam eForms Center." +
                    "\n\nThe columns identified in your file will be listed on the left side.  To\n" +
                    "map the columns to the form click on and drag the column name to the\n" +
                    "appropriate box on the 1099 form." +
                    "\n\nYou can switch between mapping and preview mode any time by using\n" +
                    "the view mode button located on the top tool bar." +
                    "\n\nIf you need to return later to finish your mapping make sure you save\n" +
                    "what you have already completed by clicking the save mapping button." +
                    "\n\nOnce you have finished mapping click the mapping complete button\n" +
                    "to go to the next step." +
                    "\n\nClick the ? located on the tool bar for help any time.";
                }
                else if (m_vendor == "PTW008")
                {
                    welcomeMessage = "Welcome to the mapping step of the Contoso Books 1099 Service." +
                    "\n\nThe columns identified in your file will be listed on the left side.  To\n" +
                    "map the columns to the form click on and drag the column name to the\n" +
                    "appropriate box on the 1099 form." +
                    "\n\nYou can switch between mapping and preview mode any time by using\n" +
                    "the view mode button located on the top tool bar." +
                    "\n\nIf you need to return later to finish your mapping make sure you save\n" +
                    "what you have already completed by clicking the save mapping button." +
                    "\n\nOnce you have finished mapping click the mapping complete button\n" +
                    "to go to the next step." +
                    "\n\nClick the ? located on the tool bar for help any time.";
                }


                System.Windows.MessageBox.Show(welcomeMessage, "1099 Importer", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Before completion, No cancels the close, and Yes can still be cancelled by the save
        /// prompt; otherwise the process ends at once with exit code 0. After completion or a
        /// failed startup, closing only offers to save unsaved mappings.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!m_bMappingComplete)
            {
                var result = System.Windows.MessageBox.Show("Are you sure you want to close the mapping tool?" +
                                                           "\n\nClosing the mapping tool will end the 1099 process.  If you\n" +
                                                           "meant to go to the next step, click the mapping complete\n" +
                                                           "button on the tool bar at the top.", "1099 Importer", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                if (result == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved)
                    {
                        if (!saveMappingDataPrompt())
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }

                if (!e.Cancel)
                {
                    Environment.Exit(0);
                }
            }
            else
            {
                if (m_bMappingNotSaved)
                {
                    if (!saveMappingDataPrompt())
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Works like the startup prompt without the select-previous check: an existing chosen file
        /// is loaded, and any confirmation marks the state as saved.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            string resolvedPath;
            var openMappingFileDialog = new OpenMappingFileDialog();
            if (openMappingFileDialog.ShowDialog(m_mappingFilePath, out resolvedPath, "1099"))
            {
                if (System.IO.File.Exists(resolvedPath))
                {
                    _loadMappings(resolvedPath);
                }
                m_bMappingNotSaved = false;
            }
        }

        /// <summary>
        /// Opens the CHM help file next to the executable at a fixed topic; nothing happens when
        /// the file is absent.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string strHelpFileFolder = System.Windows.Forms.Application.StartupPath;

            string strHelpFile = "Importer.chm";

            string strHelpFileFullName = strHelpFileFolder + "\\" + strHelpFile;
            string strTopicID = "53";

            System.IO.FileInfo fi = new System.IO.FileInfo(strHelpFileFullName);

            if (fi.Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, strHelpFileFullName, System.Windows.Forms.HelpNavigator.TopicId, strTopicID);
            }
        }

        /// <summary>
        /// Until resizing is recorded, keeps the window as wide as the navigation host plus the
        /// drop-zone layer plus 50 units.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (!m_bSizeChanged)
            {
                this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        /// <summary>
        /// Only size changes after the first activation count; from then on any change, including
        /// one made by Window_LayoutUpdated, stops the automatic width.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_bWelcomeDisplayed)
            {
                m_bSizeChanged = true;
            }
        }
    }

}
