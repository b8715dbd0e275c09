/*
 * Maps the columns of a tab- or comma-delimited import file onto form fields by drag and drop,
 * shows the resulting recipients in two linked grids or as filled form pages, and appends the
 * exported records to the AUF file named on the command line. The constructor reads the command
 * line, takes the payer from the AUF file's PYR line, turns the import file's header into
 * draggable column controls and can load a saved TDX mapping before the first grid refresh.
 * GenerateTdx turns the drop-zone mappings and Literals into a TdxFile. RefreshGrid feeds that
 * TdxFile to the importer, and the recipients it produces are kept in m_employees for the preview
 * and the final export. The m_bMappingNotSaved and m_bMappingComplete flags decide which prompts
 * appear on closing, saving and completion. The import columns must be loaded before any mapping
 * is loaded, because loading checks the mapping against those columns.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.TinVerif;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Markup;
using System.Data.SQLite;
using Microsoft.Win32;
using BribeVio.Support;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindowTinVerif.xaml
    /// </summary>
    public partial class MainWindowTinVerif : Window
    {
        /// <summary>
        /// Assigned in the constructor; GenerateTdx, saveMappingFile and _loadMappings reach this
        /// window through it.
        /// </summary>
        public static MainWindowTinVerif Instance { get; set; }
        /// <summary>
        /// Fixed values bound to a property path without a source column. _loadMappings fills it
        /// from TDX bindings that match no drop zone, GenerateTdx emits each entry as a literal
        /// binding, and _clearMappings replaces the list with a new empty one.
        /// </summary>
        public List<Literal> Literals { get; set; }

        /// <summary>
        /// Holds the property names in the order used for grid columns and for sorting mappings;
        /// the constructor points it at the TinVerif list below.
        /// </summary>
        List<string> employeePropertyOrder;
        Dictionary<string, string> employeeColumnPrettyNames;

        /// <summary>
        /// Every name here must also be a key in the pretty-name dictionary, because
        /// _getColumnHeader indexes that dictionary directly when it adds an empty column for an
        /// unmapped property.
        /// </summary>
        List<string> TinVerif_employeePropertyOrder = new List<string>() { "Rin", "TinType", "CompanyName", "FirstName", "MiddleInitial", "LastName", "RecptNumber" };
        Dictionary<string, string> TinVerif_employeeColumnPrettyNames =
            new Dictionary<string, string>()
            {
                {"Rin", "Taxpayer ID Num"},
                {"TinType", "Tin Type"},
                {"CompanyName", "Company Name"},
                {"FirstName", "First Name"},
                {"MiddleInitial", "Middle Name"},
                {"LastName", "Last Name"},
                {"RecptNumber", "Account Num"}
            };

        /// <summary>
        /// All three paths come from the command line. The AUF file is read for the payer line at
        /// startup and appended to when mapping is completed.
        /// </summary>
        string m_importFilePathName = "";
        string m_aufFilePathName = "";
        string m_mappingFilePath = "";

        /// <summary>
        /// Filled from the AUF file's PYR line by _loadCompanyPayerInfo and then copied into
        /// m_payer by _doStartup, so that load must run first.
        /// </summary>
        string m_CompanyName = "";
        string m_CompanyAddress1 = "";
        string m_CompanyAddress2 = "";
        string m_CompanyCity = "";
        string m_CompanyState = "";
        string m_CompanyZip = "";
        string m_CompanyEin = "";
        /// <summary>
        /// Upper-cased vendor code from the command line; it selects the window title, the welcome
        /// text and how empty import lines are handled.
        /// </summary>
        string m_vendor = "";

        /// <summary>
        /// Payer used by both the preview exporter and the AUF exporter.
        /// </summary>
        Payer m_payer;
        /// <summary>
        /// Rebuilt by each RefreshGrid; preview pagination and the AUF export use whatever the last
        /// refresh produced.
        /// </summary>
        List<TinVerifEmployee> m_employees;

        enum ViewModes { Mapping, Preview }
        ViewModes m_viewMode;

        /// <summary>
        /// Set by _loadImportFileColumns and read by _importEmployees, so the columns must be
        /// loaded before the first import.
        /// </summary>
        char m_delimiter;
        int m_year;

        /// <summary>
        /// Public so other code can read the log path; it is also handed to LogWriter as soon as
        /// the "log" argument is parsed.
        /// </summary>
        public string m_logFilePathName = "";

        bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// Set when mappings change and cleared on save, load or clear; closing and Mapping
        /// Complete offer to save while it is true.
        /// </summary>
        bool m_bMappingNotSaved = false;
        /// <summary>
        /// When true, Window_Closing skips the "are you sure" dialog and the Environment.Exit call.
        /// </summary>
        bool m_bMappingComplete = false;
        /// <summary>
        /// Once set, Window_LayoutUpdated stops resizing the window to fit its content.
        /// </summary>
        bool m_bSizeChanged = false;
        /// <summary>
        /// True only while the constructor runs _doStartup and the first RefreshGrid.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        public MainWindowTinVerif() 
        {
            // Set before InitializeComponent so anything that reaches MainWindowTinVerif.Instance
            // while the XAML loads finds this window.
            Instance = this;
            Literals = new List<Literal>();

            InitializeComponent();

            // Resize window to fit screen
            if (this.Width > SystemParameters.PrimaryScreenWidth)
            {
                // Both dimensions are clamped to the primary screen, so a window sized for a
                // larger screen still fits.
                this.Width = SystemParameters.PrimaryScreenWidth;
            }
            if (this.Height > SystemParameters.PrimaryScreenHeight)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
            }

            // Mapping mode has no precondition, so this always succeeds and also sets m_viewMode
            // before any click handler can read it.
            _setViewMode(ViewModes.Mapping);

            employeePropertyOrder = TinVerif_employeePropertyOrder;
            employeeColumnPrettyNames = TinVerif_employeeColumnPrettyNames;

            // Setup log writer for debug info for API
            Utility.CommandLine.Parse(Environment.GetCommandLineArgs());
            CommandLineTokenizer tokenizer = new CommandLineTokenizer();
            Console.WriteLine("Command Line Arguments:");
            // Key "year" is matched case-sensitively, while every other key is lower-cased before
            // comparison. Unknown keys are only echoed to the console.
            foreach (KeyValuePair<string, string> keypair in tokenizer.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", keypair.Key, keypair.Value));

                if (keypair.Key == "year")
                {
                    // A value that is not a number makes Convert.ToInt32 throw. An absent year
                    // leaves m_year at 0, which triggers the incomplete-parameters path below.
                    m_year = Convert.ToInt32(keypair.Value);
                }
                else if (keypair.Key.ToLower() == "auf")
                {
                    // strip quotes if found as first and last chars in string
                    m_aufFilePathName = keypair.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    // TrimStart and TrimEnd remove every leading or trailing quote, not just one.
                    // For example, a value of  "C:\in\data.txt"  first loses its spaces, then both
                    // quotes, leaving C:\in\data.txt.
                    m_aufFilePathName = m_aufFilePathName.TrimStart('"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('"');
                }
                else if (keypair.Key.ToLower() == "data")
                {
                    // strip quotes if found as first and last chars in string
                    m_importFilePathName = keypair.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('"');
                }
                else if (keypair.Key.ToLower() == "mapping")
                {
                    // strip quotes if found as first and last chars in string
                    m_mappingFilePath = keypair.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('"');
                }
                else if (keypair.Key.ToLower() == "vendor")
                {
                    // strip quotes if found as first and last chars in string
                    m_vendor = keypair.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('"');
                    m_vendor = m_vendor.TrimEnd('"');
                    // Upper-casing lets the vendor comparisons elsewhere match whatever case was
                    // passed.
                    m_vendor = m_vendor.ToUpper();
                }
                else if (keypair.Key.ToLower() == "log")
                {
                    // strip quotes if found as first and last chars in string
                    m_logFilePathName = keypair.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart('"');
                    m_logFilePathName = m_logFilePathName.TrimEnd('"');
                    // The log file is set as soon as its argument is seen, so the LogWriter calls
                    // after the loop go to it.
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

            // Vendor and log are optional; a year, an AUF path, a data path and a mapping path are
            // all required.
            if (m_year == 0 ||
                m_aufFilePathName == "" ||
                m_importFilePathName == "" ||
                m_mappingFilePath == "" )
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                MessageBox.Show("Command line parameters are incomplete",
                        "1099 Importer",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                // Marking the run complete first means the Window_Closing raised by Shutdown asks
                // no confirmation and does not call Environment.Exit.
                m_bMappingComplete = true;
                App.Current.Shutdown(1);
                // Shutdown does not end the constructor, so the return skips the rest of startup.
                return;
            }

            // The title changes only for two known vendor codes; any other code keeps the title
            // from the XAML.
            if (m_vendor == "BGT048")
            {
                Instance.Title = "Harbor Tax Desk";
            }
            else if (m_vendor == "PTW008")
            {
                Instance.Title = "Ledgerline Vendor Reporting";
            }

            // Must run before _doStartup, which copies the company fields into m_payer. Its result
            // is not checked, so a file with no PYR line leaves the fields empty.
            _loadCompanyPayerInfo();
            
            m_bInitialLoadInProgress = true;
            // A startup failure requests shutdown and marks the run complete, just as missing
            // parameters do.
            if (!_doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                App.Current.Shutdown(1);
            }
            // Builds the grids from whatever mapping startup loaded, or with empty placeholder
            // columns if it loaded none.
            RefreshGrid();
            m_bInitialLoadInProgress = false;
        }
        /// <summary>
        /// Public hook for code outside this class to mark the mapping as changed.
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
        /// Builds the payer, checks for the tax data file, loads tax types for the filing year,
        /// loads the import columns and then offers to open an earlier mapping. Returns false if
        /// the data file is missing or the import file is empty; declining the mapping dialog does
        /// not count as a failure.
        /// </summary>
        private bool _doStartup()
        {
            // Populate Data
            m_payer = new Payer()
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

            // Placeholder texts shown in the company boxes of the mapping layout.
            dropZoneLayer.CCompanyEin.Content = "This will be entered in";
            dropZoneLayer.ExtraInfo.Content = "the company setup later.";
            dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

            string bratalinDataFilePathName = AppDomain.CurrentDomain.BaseDirectory + @"BratalinData.asd";
            // The data file is looked up in the application's base directory; if it is missing,
            // startup stops before tax types are loaded.
            if (!File.Exists(bratalinDataFilePathName))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n" + bratalinDataFilePathName,
                        "Setup Tax Table",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Fill Tax Table
            TaxTypes.InitLoadSqlItems(m_year.ToString());

            // Columns must exist before _loadMappings runs, because it checks the TDX file against
            // them and resolves column names through them.
            if (!_loadImportFileColumns())
            {
                return false;
            }

            // Populate Mapping from earlier
            string mappingFilePathToOpen;
            OpenMappingFileDialog dlg = new OpenMappingFileDialog();
            if (dlg.ShowDialog(m_mappingFilePath, out mappingFilePathToOpen, "recipient"))
            {
                // The mapping loads only when the user chose the "previous" option and the chosen
                // file exists; otherwise mapping starts empty.
                if (dlg.radBtnSelectPrevious.IsChecked.GetValueOrDefault() && File.Exists(mappingFilePathToOpen))
                {
                    _loadMappings(mappingFilePathToOpen);
                }

                // Cleared whenever the dialog returns true, whether or not anything was loaded.
                m_bMappingNotSaved = false;
            }

            return true;
        }
        /// <summary>
        /// Returns true when the caller may go on: Yes followed by a completed save, or No. Returns
        /// false for Cancel, or for Yes followed by a cancelled save dialog.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            var resultSave = MessageBox.Show("Would you like to save a copy of mapping data?", "Importer", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
            if (resultSave == MessageBoxResult.Yes)
            {
                if (saveMappingFile() == false)
                {
                    return false;
                }
            }
            else if (resultSave == MessageBoxResult.Cancel)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Asks for a target file, then writes the current mapping from GenerateTdx to it. Returns
        /// false, leaving the unsaved flag untouched, if the dialog is cancelled.
        /// </summary>
        public bool saveMappingFile()
        {
            string fileName;
            SaveMappingFileDialog dlg = new SaveMappingFileDialog();
            bool wasSaved = dlg.ShowDialog(m_mappingFilePath, out fileName, "recipient");
            if (wasSaved)
            {
                TdxFile tdxFile = Instance.GenerateTdx();

                TdxWriter tdx = new TdxWriter();
                // The "TIN_VERIF_IMPORT" name is passed to the writer along with the mapping, so
                // it is stored with the saved file.
                tdx.Save(tdxFile, "TIN_VERIF_IMPORT", fileName);

                MessageBox.Show("Mappings have been saved.",
                    "Save Mappings",
                    MessageBoxButton.OK, MessageBoxImage.Information);

                m_bMappingNotSaved = false;
            }
            return wasSaved;
        }
        /// <summary>
        /// Lets the user pick a saved mapping file and deletes it. Returns true only if the dialog
        /// confirmed and the delete did not throw.
        /// </summary>
        public bool deleteMappingFile()
        {
            string fileName;
            DeleteMappingFileDialog dlg = new DeleteMappingFileDialog();
            bool fileIsDeleted = dlg.ShowDialog(m_mappingFilePath, out fileName, "1099");
            if (fileIsDeleted)
            {
                try
                {
                    // Any exception from the delete is caught and reported with a message box, and
                    // the method returns false.
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Mappings could not be deleted.",
                        "Delete Mapping Error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                MessageBox.Show("Mappings have been deleted.",
                    "Delete Mapping",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            return fileIsDeleted;
        }
        /// <summary>
        /// Switches between the mapping layout and the preview layout. Preview is refused while no
        /// drop zone whose SimplePropertyName is "Rin" has a mapping; in that case m_viewMode keeps
        /// its old value.
        /// </summary>
        private void _setViewMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.Mapping)
            {
                _showMappingInterface();
                // Clear and Open are available only in mapping mode; preview turns them off below.
                btnClearMapping.IsEnabled = true;
                btnOpenMapping.IsEnabled = true;
            }
            else
            {
                // Make sure the form has been mapped with at least a recipient id before allowing the preview mode
                if (!dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
                {
                    MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.",
                        "Preview Not Available",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                _showPreviewInterface();
                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }

            // Reached only when the switch happened, so a refused preview leaves the recorded mode
            // unchanged.
            m_viewMode = viewMode;
        }
        /// <summary>
        /// Shows the drop zones and the source column list, and hides the form preview layers and
        /// the navigation control.
        /// </summary>
        private void _showMappingInterface()
        {
            dropZoneLayer.Visibility = Visibility.Visible;
            staticLayer.Visibility = Visibility.Collapsed;
            fieldLayer.Visibility = Visibility.Collapsed;
            navControl.Visibility = Visibility.Collapsed;
            SourceColumns.Visibility = Visibility.Visible;
            pnlNavHost.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
        }
        /// <summary>
        /// Pagination runs before the preview layers become visible, so the navigation control
        /// already holds the form built from the current m_employees.
        /// </summary>
        private void _showPreviewInterface()
        {
            _paginatePayees();

            dropZoneLayer.Visibility = Visibility.Collapsed;
            staticLayer.Visibility = Visibility.Visible;
            fieldLayer.Visibility = Visibility.Visible;
            navControl.Visibility = Visibility.Visible;
            SourceColumns.Visibility = Visibility.Collapsed;
            pnlNavHost.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
        }
        /// <summary>
        /// Scans the AUF file for the first tab-separated line whose first field is PYR, in any
        /// case, and copies the EIN, name and address fields from it. Returns false if no such line
        /// exists.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (StreamReader sr = new StreamReader(m_aufFilePathName))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    string[] columns = line.Split("\t".ToCharArray());
                    if (columns.Length > 1)
                    {
                        if ((columns.GetValue(0).ToString()).ToUpper() == "PYR")
                        {
                            m_CompanyEin = columns.GetValue(1).ToString();
                            m_CompanyName = columns.GetValue(2).ToString();
                            // Fields 3 to 7 are skipped. A PYR line must have at least 13 fields,
                            // or GetValue throws for the missing index.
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
        /// Reads the import file's header, chooses the delimiter, makes duplicate column names
        /// unique and rebuilds the draggable column controls. Returns false only when the file has
        /// no first line.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader sr = new StreamReader(m_importFilePathName))
            {
                string header = sr.ReadLine();
                // An empty file has no header line, and it is reported as a load failure.
                if (header == null)
                {
                    return false;
                }

                string[] columnHeaders = header.Split("\t".ToCharArray());
                m_delimiter = '\t';
                // Tab is tried first, and comma is used only when tab splitting gives a single
                // field. For example, "Name,TIN,Acct" has no tabs, so it splits on commas into
                // three columns.
                if (columnHeaders.Length == 1)
                {
                    columnHeaders = header.Split(",".ToCharArray());
                    m_delimiter = ',';

                    // The import looks for a header in the first column, so look to see if there is one provided
                    DelimitedDataReader r = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
                    if (!r.IsAtEof)
                    {
                        DelimitedLine line = r.GetNextItem();
                        int colCount = line.Count;
                        string[] colNames = new string[colCount];
                        for (int i = 0; i < colCount; i++)
                        {
                            var kv = line.ElementAt(i);
                            colNames[i] = kv.Value;
                        }
                        columnHeaders = colNames;
                    }
                    r.Dispose();
                }

                // The counter is captured by the Select lambda, and the collection constructor
                // enumerates the sequence once, so ColumnIndex runs 0, 1, 2 and so on in header
                // order.
                int index = 0;
                ObservableCollection<ImportColumn> columns = new ObservableCollection<ImportColumn>(columnHeaders.Select(c => new ImportColumn() { ColumnIndex = index++, ColumnName = c }));

                // Find the duplicates and rename the colum names
                foreach (ImportColumn column in columns)
                {
                    // For three columns all named "A", the first keeps "A", the second becomes "A
                    // (2)" and the third "A (3)". Later passes see the renamed names as unique and
                    // change nothing, so every name ends up distinct.
                    if (columns.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        int iterator = 2;
                        for (int i = column.ColumnIndex + 1; i < columns.Count(); i++)
                        {
                            ImportColumn column2 = columns.ElementAt(i);
                            if (column2.ColumnName == column.ColumnName)
                            {
                                column2.ColumnName = column2.ColumnName + " (" + iterator.ToString() + ")";
                                iterator++;
                            }
                        }
                    }
                }

                // Old controls are removed, so GetImportColumns afterwards reflects only the file
                // just read.
                SourceColumns.Children.Clear();
                foreach (ImportColumn col in columns)
                {
                    ImportColumnControl columnToAdd = new ImportColumnControl()
                        {
                            DataContext = col,
                            Margin = new Thickness(5,5,5,5)
                        };
                    

                    // The tooltip repeats the full column name, since the control may not have
                    // room to show it all.
                    ToolTip tt = new ToolTip();
                    tt.PlacementRectangle = new Rect(50, 200, 0, 0);
                    tt.HorizontalOffset = 10;
                    tt.VerticalOffset = 10;
                    TextBlock result = new TextBlock();
                    result.Text = col.ColumnName;
                    tt.Content = result;

                    columnToAdd.ToolTip = tt;
                    // Each column control gets the handlers that record the press point and start
                    // the drag.
                    columnToAdd.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    columnToAdd.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;

                    SourceColumns.Children.Add(columnToAdd);
                }
            }
            return true;
        }
        /// <summary>
        /// Reads every data line of the import file with the given bindings and converts each one
        /// into a TinVerifEmployee. A new converter is created for each line.
        /// </summary>
        List<TinVerifEmployee> _importEmployees(TdxFile tdxFile)
        {
            DelimitedDataReader r = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);
            List<TinVerifEmployee> employees = new List<TinVerifEmployee>();
            while (!r.IsAtEof)
            {
                DelimitedLine line = r.GetNextItem();
                // For one vendor code, lines with no fields are skipped; for every other vendor,
                // each line is converted, including empty ones.
                if (m_vendor == "PTW008")
                {
                    // has to have some text to process
                    if (line.Count > 0)
                    {
                        TinVerifEmployee tmpemployee = (new DelimitedPayeeImportConverter<TinVerifEmployee>()).Convert(line, tdxFile.Bindings);
                        employees.Add(tmpemployee);
                    }
                }
                else
                {
                    TinVerifEmployee tmpemployee = (new DelimitedPayeeImportConverter<TinVerifEmployee>()).Convert(line, tdxFile.Bindings);
                    employees.Add(tmpemployee);
                }

            }
           
            return employees;
            
        }
        /// <summary>
        /// Regenerates the TDX from the current drop zones and literals, re-imports all recipients
        /// with it, and redraws both grids.
        /// </summary>
        public void RefreshGrid()
        {
            TdxFile tdxFile = GenerateTdx();
            m_employees = _importEmployees(tdxFile);
            _fillGrids(tdxFile, m_employees);
        }
        /// <summary>
        /// Rebuilds the columns of both list views in employeePropertyOrder order, then binds one
        /// row per recipient. Each row's ColumnValues dictionary is keyed by the same binding name
        /// that the cell templates refer to.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<TinVerifEmployee> payees)
        {
            // GenerateTdx creates every binding with class name "Payee", so this keeps all of
            // them.
            List<DelimitedImportBinding> payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            GridView leftView = (GridView)leftGrid.View;
            leftView.Columns.Clear();
            GridView rightView = (GridView)rightGrid.View;
            rightView.Columns.Clear();

            foreach (string propertyName in employeePropertyOrder.ToList())
            {
                List<DelimitedImportBinding> collectionBindings = null;
                // A name ending in "Items" stands for a collection, so any binding path beginning
                // with it belongs to that column group.
                if (propertyName.EndsWith("Items"))
                {
                    collectionBindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName))
                                                         .OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    collectionBindings = payeeBindings.Where(b => b.PropertyExpr == propertyName)
                                                      .OrderBy(b => b.PropertyExpr).ToList();
                }

                // TaxType and StateCode sub-bindings are dropped here, so they never get a grid
                // column.
                collectionBindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") ||
                                                  b.PropertyExpr.EndsWith("/StateCode"));

                // An unmapped plain property still gets a header with blank cells, while an
                // unmapped collection gets no column at all.
                if (collectionBindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                    {
                        _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                    }
                }
                else
                {
                    _addGridColumns(collectionBindings);
                }
            }

            // Rows take a value for every Payee binding, including those with no column, through
            // _getEmployeeValue.
            List<TinVerifGridRow> gridContentSource = payees.Select(p =>
                {
                    TinVerifGridRow row = new TinVerifGridRow() { Employee = p };

                    foreach (DelimitedImportBinding payeeBinding in payeeBindings)
                    {
                        row.ColumnValues[_getBindingName(payeeBinding.PropertyExpr)] = _getEmployeeValue(p, payeeBinding.PropertyExpr);
                    }
                    return row;
                }).ToList();

            // The context is cleared first, so a grid left with no columns shows no rows instead
            // of keeping rows from an earlier refresh.
            leftGrid.DataContext = null;
            if (leftView.Columns.Count > 0)
            {
                leftGrid.DataContext = gridContentSource;
            }

            rightGrid.DataContext = null;
            if (rightView.Columns.Count > 0)
            {
                rightGrid.DataContext = gridContentSource;
            }
        }
        /// <summary>
        /// Adds one data-bound column for each binding, keeping the order of the list.
        /// </summary>
        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (DelimitedImportBinding binding in bindings)
            {
                _addGridColumn(_getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }
        /// <summary>
        /// Builds the cell template as XAML text and adds the column to the left view when Payee
        /// has a property named exactly propertyExpr, or to the right view otherwise.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            string style = "";
            if (!hasData)
            {
                // Blank template used for placeholder columns of unmapped properties.
                style = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                        "                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">" +
                        "                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"\"></TextBlock>" +
                        "                        </Border>" +
                        "                    </DataTemplate>";
            }
            else
            {
                // Binds the cell to the row's ColumnValues entry for this binding; for example,
                // "StateItems[StateCode=IA]/StateTaxWithheld" becomes
                // ColumnValues[IAStateTaxWithheld].
                style = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                        "                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">" +
                        "                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"{Binding ColumnValues[" + _getBindingName(propertyExpr) + "]}\"></TextBlock>" +
                        "                        </Border>" +
                        "                    </DataTemplate>";
            }

            GridView leftView = (GridView)leftGrid.View;
            GridView rightView = (GridView)rightGrid.View;

            GridView viewToAddTo = null;

            // This code determines if the property being parsed is directly in the Payee
            // object or is in a subclass of Payee
            if (typeof(Payee).GetProperty(propertyExpr) != null) // (e.g., "MiddleInitial")
            {
                // Plain properties such as "Rin" or "LastName" are found on Payee by exact name
                // and go to the left grid.
                viewToAddTo = leftView;
            }
            else
            {
                // Collection paths such as "StateItems[StateCode=IA]/StateTaxWithheld" match no
                // property name, so they go to the right grid.
                viewToAddTo = rightView;
            }

            // XamlReader.Parse turns the template text into a new DataTemplate for each column.
            viewToAddTo.Columns.Add(new GridViewColumn()
            {
                Header = heading,
                CellTemplate = (DataTemplate)XamlReader.Parse(style)
            });
        }
        /// <summary>
        /// Keeps both grids on the same row. In preview mode it also passes the selected row's
        /// "Rin" value to the navigation control.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            if (m_viewMode == ViewModes.Mapping)
            {
                return;
            }

            if (leftGrid.SelectedItem == null)
            {
                return;
            }

            // Preview can only be entered once Rin is mapped, so in this mode every row has a
            // "Rin" entry in ColumnValues.
            string SelectedTin = ((TinVerifGridRow)leftGrid.SelectedItem).ColumnValues["Rin"];
            navControl.SelectedTin = SelectedTin;
        }
        /// <summary>
        /// Mirrors the right grid's selection onto the left grid.
        /// </summary>
        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }
        /// <summary>
        /// A scroll of the right grid copies its vertical offset to the left grid.
        /// </summary>
        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(false);
        }
        private void rightGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(false);
        }
        /// <summary>
        /// A scroll of the left grid copies its vertical offset to the right grid.
        /// </summary>
        private void leftGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(true);
        }
        private void leftGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(true);
        }
        /// <summary>
        /// With true, the left grid is the source and the right grid the target; with false it is
        /// the other way round. Only the vertical offset is copied.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            ListView leftListView = doSyncRightToLeft ? leftGrid : rightGrid;
            ListView rightListView = doSyncRightToLeft ? rightGrid : leftGrid;

            ScrollViewer sourceScrollViewer = (ScrollViewer)_getScrollViewer(leftListView);
            ScrollViewer targetScrollViewer = (ScrollViewer)_getScrollViewer(rightListView);

            targetScrollViewer.ScrollToVerticalOffset(sourceScrollViewer.VerticalOffset);
        }
        /// <summary>
        /// Depth-first search of the visual tree that returns the first ScrollViewer found, which
        /// may be o itself, or null when there is none.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            if (o is ScrollViewer)
            {
                return o;   // Found it!!!
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                DependencyObject child = _getScrollViewer(VisualTreeHelper.GetChild(o, i));
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }
        /// <summary>
        /// A plain name splits into one part and is read directly. A path such as
        /// "StateItems[StateCode=IA]/StateTaxWithheld", split with empty entries removed, gives
        /// StateItems, StateCode, IA and StateTaxWithheld, which become the collection, selector,
        /// selection and property.
        /// </summary>
        private string _getEmployeeValue(TinVerifEmployee employee, string propertyExpr)
        {
            string[] propertyParts = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (propertyParts.Length == 1)
            {
                return typeof(TinVerifEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }
            else
            {
                return _getCollectionValue(employee, propertyParts[0], propertyParts[1], propertyParts[2], propertyParts[3]);
            }
        }
        /// <summary>
        /// Uses reflection to read the named collection, its Count and its indexer, whose name
        /// comes from the type's DefaultMemberAttribute. It returns the formatted property of the
        /// first item whose formatted selector value equals the selection, or "" when none match or
        /// the collection is empty.
        /// </summary>
        private string _getCollectionValue(TinVerifEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            object collection = employee.GetType().GetProperty(collectionName).GetValue(employee, null);
            int collectionCount = (int)collection.GetType().GetProperty("Count").GetValue(collection, null);
            string indexerPropertyName = ((System.Reflection.DefaultMemberAttribute)collection.GetType().GetCustomAttributes(typeof(System.Reflection.DefaultMemberAttribute), true)[0]).MemberName;
            PropertyInfo indexerProperty = collection.GetType().GetProperty(indexerPropertyName);
            for (int i = 0; i < collectionCount; i++)
            {
                object item = indexerProperty.GetValue(collection, new object[] { i });
                if (item.GetType().GetProperty(selectorProperty).GetValueAsNuFormFormattedString(item) == selection)
                {
                    return item.GetType().GetValueAsNuFormFormattedString(item, propertyName);
                }
            }

            return "";
        }
        /// <summary>
        /// Only StateItems paths are shortened into a compact key; every other path is used as the
        /// key unchanged.
        /// </summary>
        private string _getBindingName(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemBindingName(propertyPath);
            }
            else
            {
                return propertyPath;
            }
        }
        /// <summary>
        /// Splitting keeps empty entries, so "StateItems[StateCode=IA]/StateTaxWithheld" gives
        /// StateItems, StateCode, IA, an empty entry and StateTaxWithheld; parts 2 and 4 join into
        /// "IAStateTaxWithheld".
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            string[] parts = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            return string.Format("{0}{1}", parts[2], parts[4]);
        }
        /// <summary>
        /// Plain property names must be keys of employeeColumnPrettyNames, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemHeader(propertyPath);
            }
            else
            {
                return employeeColumnPrettyNames[propertyPath];
            }
        }
        /// <summary>
        /// Uses the same split as the binding name, giving "IA StateTaxWithheld"; for a StateId
        /// property the header reads "IA State ID".
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            string[] parts = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            string stateItemName = parts[4];
            if (stateItemName == "StateId")
            {
                stateItemName = "State ID";
            }

            return string.Format("{0} {1}", parts[2], stateItemName);
        }
        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }
        /// <summary>
        /// Copies every loaded import column, then adds one binding for each drop-zone mapping that
        /// has at least one column, in sorted order, and finally one literal binding for each entry
        /// in Literals.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            TdxFile tdxFile = new TdxFile();
            List<ImportColumn> columns = GetImportColumns();
            foreach (ImportColumn column in columns)
            {
                tdxFile.Columns.Add(new DelimitedColumn() { ColumnIndex = column.ColumnIndex, ColumnName = column.ColumnName });
            }

            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }

            // Mappings whose columns were all removed produce no binding.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);

            // Sorting also filters: a mapping that is neither in employeePropertyOrder nor under
            // StateItems is left out of the TDX.
            mappings = _sortMappings(mappings);

            foreach (EmployeePropertyColumnMappings mapping in mappings)
            {
                tdxFile.Bindings.Add(_getTdxBinding(mapping));
            }

            // Literal bindings come after all column bindings.
            foreach (Literal literal in Literals)
            {
                tdxFile.Bindings.Add(new DelimitedImportBinding()
                {
                    PropertyExpr = literal.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource() { Value = literal.LiteralValue }
                });
            }

            return tdxFile;
        }
        /// <summary>
        /// Orders mappings by employeePropertyOrder and then appends the StateItems mappings.
        /// SingleOrDefault throws if two mappings share one property path.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            List<EmployeePropertyColumnMappings> sortedMappings = new List<EmployeePropertyColumnMappings>();
            foreach (string sortName in employeePropertyOrder)
            {
                EmployeePropertyColumnMappings mapping = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (mapping != null)
                {
                    sortedMappings.Add(mapping);
                }

            }

            // Next sort the State Items
            sortedMappings.AddRange(_getCollectionMappings(mappings, "StateItems", null));

            return sortedMappings;
        }
        /// <summary>
        /// Keeps the mappings whose path starts with the collection name and orders them by the
        /// third non-empty part of the path. For "StateItems[StateCode=IA]/StateTaxWithheld" that
        /// part is "IA"; compareFunc, when given, turns it into the sort key.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName))
                .OrderBy(m =>
                    {
                        // the third item in the string indicates the instance of that result
                        // e.g., for "Payee/StateItems[StateCode=IA]/StateTaxWithheld" the method
                        // below returns "IA"
                        string val = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2];
                        return compareFunc != null ? compareFunc(val) : val;
                    })
                .ToList();
        }
        /// <summary>
        /// Addition mappings bind to the sum of all their columns. Any other mapping binds only to
        /// its first column, even if more are attached.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding()
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = _getTdAdditionBinding(mapping.ImportColumns)
                };
            }
            else
            {
                return new DelimitedImportBinding()
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = new DelimColumnDataSource() { ColumnName = mapping.ImportColumns[0].ColumnName }
                };
            }
        }
        /// <summary>
        /// One column operand is added per mapped column, in list order.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            DelimAdditionDataSource addSource = new DelimAdditionDataSource();
            foreach (ImportColumn column in columns)
            {
                addSource.Operands.Add(new DelimColumnDataSource() { ColumnName = column.ColumnName });
            }

            return addSource;
        }

        /// <summary>
        /// Drag state shared by the mouse handlers and the drag-scope handlers below; m_startPoint
        /// is in window coordinates.
        /// </summary>
        Point m_startPoint;
        bool m_isDragging = false;
        DragAdorner m_adorner;
        AdornerLayer m_layer;
        FrameworkElement m_dragScope;
        bool m_dragHasLeftScope;

        /// <summary>
        /// A drag starts only when the left button is held, no drag is running, and the pointer has
        /// moved past the system's minimum drag distance in either direction from the press point.
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !m_isDragging)
            {
                Point position = e.GetPosition(null);

                if (Math.Abs(position.X - m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(position.Y - m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    _startDragInProcAdorner(sender, e);
                }
            }
        }
        /// <summary>
        /// Runs a whole drag from start to finish: it enables dropping on the application's main
        /// window content, attaches the feedback, drag-over, leave and continue handlers, shows an
        /// adorner for the dragged control, and then calls DoDragDrop. Afterwards it undoes each of
        /// these steps and marks the mapping unsaved if the drop changed the number of mapped
        /// columns.
        /// </summary>
        private void _startDragInProcAdorner(object sender, System.Windows.Input.MouseEventArgs e)
        {
            m_dragScope = System.Windows.Application.Current.MainWindow.Content as FrameworkElement;

            // Enable drag & drop in this window.
            bool originalDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;

            // Attach feedback handlers.
            GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            SourceColumns.GiveFeedback += feedbackhandler;

            DragEventHandler draghandler = new DragEventHandler( MainWindow_DragOver );
            m_dragScope.PreviewDragOver += draghandler;

            DragEventHandler draghandleLeave = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += draghandleLeave;

            // deal with drag window leaving
            QueryContinueDragEventHandler queryhandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryhandler;

            // Add the adorner.
            m_adorner = new DragAdorner((UIElement)m_dragScope, (UIElement)sender, true, 0.5, e.GetPosition((IInputElement)sender));
            m_layer = AdornerLayer.GetAdornerLayer((Visual)m_dragScope);
            m_layer.Add(m_adorner);
            m_isDragging = true;

            // and drag-drop!
            m_dragHasLeftScope = false;

            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }

            // Only the total is kept; the list is emptied so it can be reused to count again after
            // the drop.
            int originalCount = mappings.Sum(m => m.ImportColumns.Count);
            mappings.Clear();

            // DoDragDrop blocks until the drop completes or is cancelled, so all cleanup below
            // runs after the drag has finished.
            DragDrop.DoDragDrop(SourceColumns, ((FrameworkElement)sender).DataContext, DragDropEffects.Move);

            // Restores the scope's own AllowDrop setting once the drag is over.
            m_dragScope.AllowDrop = originalDrop;

            AdornerLayer.GetAdornerLayer((Visual)m_dragScope).Remove(m_adorner);
            m_adorner = null;

            // Unhook handlers.
            SourceColumns.GiveFeedback -= feedbackhandler;
            m_dragScope.DragLeave -= draghandleLeave;
            m_dragScope.QueryContinueDrag -= queryhandler;
            m_dragScope.PreviewDragOver -= draghandler;
            m_isDragging = false;

            foreach (var dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }

            int newCount = mappings.Sum(m => m.ImportColumns.Count);
            // For example, three mapped columns before a drop onto an empty box give four
            // afterwards, so the mapping is flagged as unsaved. A change that keeps the total the
            // same is not detected here.
            if (originalCount != newCount)
            {
                m_bMappingNotSaved = true;
            }
            // The highlight set by MainWindow_DragOver is hidden once the drag ends.
            dropHighlight.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Turns off the default drag cursors; the adorner shows the dragged column instead.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        //http://stackoverflow.com/questions/4455882/scrollviewer-and-drag-and-drop-in-wpf

        private void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Once the pointer has left the drag scope, the drag is cancelled rather than left
            // waiting for a drop.
            if (m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            // Only a leave raised by the scope itself counts, and only when the pointer is outside
            // the scope's content bounds; the highlight is hidden either way.
            if (e.OriginalSource == m_dragScope)
            {
                Point p = e.GetPosition(m_dragScope);
                if (!VisualTreeHelper.GetContentBounds(m_dragScope).Contains(p))
                {
                    m_dragHasLeftScope = true;
                    e.Handled = true;
                }
                dropHighlight.Visibility = Visibility.Collapsed;
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            // Recorded in the same window coordinates that the mouse-move handler compares
            // against.
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Moves the adorner to the pointer and, while dragging, outlines the first drop-zone box
        /// whose bounds, translated into dropZoneLayer coordinates, contain the pointer.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                // update the location of our adorner
                
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                if (m_isDragging)
                {
                    List<DropZoneBox> dropZoneBoxes = dropZoneLayer.FindChildren<DropZoneBox>().ToList();
                    // The lambda sets rect before it returns, and FirstOrDefault stops at the
                    // first match, so after the query rect holds the bounds of the matched box.
                    // When nothing matches, the highlight keeps its previous state.
                    Rect rect = default(Rect);
                    var dropZone = dropZoneBoxes
                            .Where(dz => 
                            {
                                 rect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)),
                                    new Size(dz.ActualWidth, dz.ActualHeight));
                                 return rect.Contains(args.GetPosition(dropZoneLayer));
                            }).FirstOrDefault();
                    if (dropZone != null)
                    {
                        dropHighlight.Margin = new Thickness(rect.Left, rect.Top, 0, 0);
                        dropHighlight.Width = rect.Width;
                        dropHighlight.Height = rect.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }
        

        /// <summary>
        /// One fixed value for a property path that has no drop zone. These are kept in Literals
        /// and written out as literal bindings.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }
        /// <summary>
        /// Parses the form definition and the export bindings from embedded resources, exports
        /// m_employees onto form pages for m_payer, and hands the result to the navigation control
        /// together with the field layer and the left grid.
        /// </summary>
        private void _paginatePayees()
        {
            FormDefinitionReader r = new FormDefinitionReader();
            FormDefinition formDefinition = r.Parse(Properties.Resources.TIN_VERIF_IMPORT_2010_nuform_formdefinition);

            PayeeToFormExportBindingsFileReader bindingReader = new PayeeToFormExportBindingsFileReader();
            PayeeToFormExportBindings exportBindings = bindingReader.Parse(Properties.Resources.TIN_VERIF_IMPORT_2010_nuform_history_export_bindings);

            TinVerifEmployeeToFormExporter exporter = new TinVerifEmployeeToFormExporter(m_payer, exportBindings, formDefinition);
            Form formDocument = exporter.ExportPayees(m_employees);

            navControl.Initialize(formDocument, fieldLayer, leftGrid);
        }
        /// <summary>
        /// Ticks the menu item for the current mode and opens the context menu below the button.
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
        /// Stops the context menu from opening on its own, so it opens only through the click
        /// handler.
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
        /// Clears every mapping and literal after the user confirms; this also sets the mapping
        /// back to saved.
        /// </summary>
        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                    "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            {
                return;
            }
            _clearMappings(dropZoneLayer.DropZones);
        }
        private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
        {
            deleteMappingFile();
        }
        /// <summary>
        /// Requires a mapping for Rin, offers to save unsaved changes, exports m_employees as AUF
        /// records, appends them to the AUF file and shuts the application down.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            // Make sure the form has been mapped with at least a recipient id before performing mapping complete
            if (!dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
            {
                MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.",
                    "Mapping Complete Not Available",
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Cancelling the save prompt stops completion, and nothing is written.
            if (m_bMappingNotSaved == true)
            {
                var mappedResult = saveMappingDataPrompt();
                if (mappedResult == false)
                {
                    return;
                }
                else
                {
                    m_bMappingNotSaved = false;
                }
            }

            // The export uses the recipients from the last RefreshGrid.
            AufFile aufFile = new TinVerifEmployeeToAufExporter(m_payer, m_year).ExportPayees(m_employees);

            // Write the data we have received to the AUF file given to us
            using (StreamWriter sw = new StreamWriter(m_aufFilePathName, true))
            {
                // The file is opened in append mode, so these records follow the file's existing
                // lines; records of type CMP are not written.
                foreach (AufRecord record in aufFile.Records)
                {
                    if (record.RecordType != "CMP") // The TD-OLT should be providing CMP records
                    {
                        sw.Write(record.RecordType);

                        // Keys must be numeric strings and each record needs at least one key, or
                        // Max throws. For keys "1" and "3" the line reads the type, a tab, value
                        // 1, two tabs, value 3, then "\n".
                        int maxColumn = record.Select(kv => Convert.ToInt32(kv.Key)).Max();
                        for (int i = 1; i <= maxColumn; i++)
                        {
                            sw.Write("\t");
                            if (record.ContainsKey(i.ToString()))
                            {
                                sw.Write(record[i.ToString()]);
                            }
                        }
                        sw.Write("\n");
                    }
                }
            }

            // Marked complete so the closing handler only asks about saving.
            m_bMappingComplete = true;

            App.Current.Shutdown(1);
        }
        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                    "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            {
                return;
            }
            _clearMappings(dropZoneLayer.DropZones);
        }
        /// <summary>
        /// Loads a user-picked TDX file through _loadMappings, which rejects files whose columns
        /// differ from the loaded import file.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "TDX Files|*.tdx||";
            dlg.Title = "Open Mappings File";
            if (dlg.ShowDialog() != true)
            {
                return;
            }

            _loadMappings(dlg.FileName);
        }
        /// <summary>
        /// Switches to a different import file, clears all mappings and rebuilds the column list.
        /// The grid is not refreshed here.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Files|*.*||";
            dlg.Title = "Open Tab-Delimited File";
            if (dlg.ShowDialog() != true)
            {
                return;
            }

            m_importFilePathName = dlg.FileName;

            _clearMappings(dropZoneLayer.DropZones);

            _loadImportFileColumns();
        }
        public List<DropZoneBox> GetDropZones()
        {
            return dropZoneLayer.DropZones;
        }
        /// <summary>
        /// Returns the import columns in the order their controls appear in the source panel.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return SourceColumns.Children
                .OfType<ImportColumnControl>()
                .Select(c => (ImportColumn)c.DataContext)
                .ToList();
        }
        /// <summary>
        /// Rebuilds the user-defined local tax types from the LocalItems literals: all existing
        /// user-defined entries are removed, then one entry is added for each distinct local item
        /// path.
        /// </summary>
        public void ResetTaxTypes()
        {
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            // For example, "LocalItems[LocalCode=CITY1]/TaxType" is reduced to
            // "LocalItems[LocalCode=CITY1]", so the TaxType and StateCode literals of one item
            // count once.
            List<string> localPaths = Literals.Where(l => l.PropertyPath.StartsWith("LocalItems"))
                .Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/")))
                .Distinct()
                .ToList();

            foreach (string localPath in localPaths)
            {
                // The split gives LocalItems, LocalCode, CITY1 and an empty entry, so part 2 is
                // the local code.
                string[] bracketParts = localPath.Split(new char[] { '[', ']', '=' });
                string localCode = bracketParts[2];
                // Each local item must have exactly one TaxType literal and exactly one StateCode
                // literal, or Single throws; the tax type must also parse as an integer.
                string taxCode = Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
                string state = Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;

                // No entry is added when the same state and local name already exist.
                if (TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault() == null)
                {
                    TaxTypes.Instance.Add(new TaxTypeItem()
                    {
                        W2Name = localCode,
                        Name = localCode,
                        State = state,
                        TaxTypeCode = Convert.ToInt32(taxCode),
                        IsUserDefined = true,
                        Category = "Local",
                        SubCategory = "Other"
                    });
                }
            }
        }
        /// <summary>
        /// Clears the mappings of each drop zone, replaces Literals with a new empty list and sets
        /// the mapping back to saved.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (DropZoneBox dropZone in dropZones)
            {
                TinVerifMappingSupport.ClearEmployeePropertyMappings(dropZone);
            }

            Literals = new List<Literal>();
                    
            m_bMappingNotSaved = false;
        }
        /// <summary>
        /// Removes the first bracketed part before matching, so
        /// "StateItems[StateCode=IA]/StateTaxWithheld" is looked up as
        /// "StateItems/StateTaxWithheld". Returns null when no zone lists the property;
        /// SingleOrDefault throws if two zones list it.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            int indexOfBracket = propertyExpr.IndexOf("[");
            if (indexOfBracket != -1)
            {
                int indexOfMatchingBracket = propertyExpr.IndexOf("]", indexOfBracket + 1);
                if (indexOfMatchingBracket != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, indexOfBracket) + propertyExpr.Substring(indexOfMatchingBracket + 1);
                }
            }
            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }
        /// <summary>
        /// Loads a TDX file, rejects it if its columns differ from the loaded import file, then
        /// clears the current mappings and rebuilds them. Bindings with a drop zone become column
        /// mappings; bindings without one become literals.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));
            List<ImportColumn> fileColumns = Instance.GetImportColumns();
            TdxFile tdxFile = null;
            try
            {
                // Any exception while reading the file is reported as "not available", and the
                // current mappings are left untouched.
                tdxFile = new TdxReader().Load(tdxPath);
            }
            catch
            {
                LogWriter.LogWriteWarning(string.Format("[MappingTool] TDX mappingfile {0} is not available", tdxPath));
                MessageBox.Show("TDX file \"" + tdxPath + "\" is not available",
                    "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (!_validateTdxFileIsCompatible(tdxFile, fileColumns))
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.",
                    "Load Mappings Template",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            List<DropZoneBox> dropZones = dropZoneLayer.DropZones;
            // Mappings are cleared only after the file has loaded and passed the column check.
            _clearMappings(dropZones);

            foreach (DelimitedImportBinding binding in tdxFile.Bindings)
            {
                DropZoneBox dropZone = _findPropertyDropZone(dropZones, binding.PropertyExpr);
                if (dropZone == null)
                {
                    // A binding without a drop zone is expected to have a literal source; the cast
                    // throws for any other kind.
                    string literalValue = ((DelimLiteralDataSource)(binding.BindTo)).Value;
                    Literals.Add(new Literal() { PropertyPath = binding.PropertyExpr, LiteralValue = literalValue });
                    continue;
                }

                EmployeePropertyColumnMappings mapping = new EmployeePropertyColumnMappings()
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr
                };

                dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);

                // convert to grid columns
                List<ImportColumn> columns = new List<ImportColumn>();
                if (mapping.DataSourceType == DataSourceType.Addition)
                {
                    // Each operand column name must match exactly one loaded column, or Single
                    // throws; the renaming at load makes the names unique.
                    columns.AddRange(((DelimAdditionDataSource)(binding.BindTo)).Operands
                        .OfType<DelimColumnDataSource>()
                        .Select(cds => fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single()));
                }
                else
                {
                    columns.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)(binding.BindTo)).ColumnName).Single());
                }
                
                foreach (ImportColumn column in columns)
                {
                    TinVerifMappingSupport.AddColumnToMapping(dropZone, mapping, column);
                }
            }

            // Runs after all literals are in place, because the local tax types are derived from
            // them.
            ResetTaxTypes();
        }
        /// <summary>
        /// The TDX columns must have the same count and the same names as the import file; order
        /// does not matter, so columns [A, B] and [B, A] are compatible.
        /// </summary>
        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            List<string> fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Count != tdxFile.Columns.Count)
            {
                return false;
            }

            List<string> tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();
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
        /// Shows the welcome text on the first activation only; the vendor code selects the
        /// wording.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (!m_bWelcomeDisplayed)
            {
                m_bWelcomeDisplayed = true;
                string welcomeMessage = "Welcome to the mapping step of the Bratalin eFiling Service." +
                    "\n\nThe columns identified in your file will be listed on the left side.  To" +
                    "\nmap the columns to the form click on and drag the column name to the" +
                    "\nappropriate box on the form." +
                    "\n\nYou can switch between mapping and preview mode any time by using" +
                    "\nthe view mode button located on the top tool bar." +
                    "\n\nIf you need to return later to finish your mapping make sure you save" +
                    "\nwhat you have already completed by clicking the save mapping button." +
                    "\n\nOnce you have finished mapping click the mapping complete button" +
                    "\nto go to the next step." +
                    "\n\nClick the ? located on the tool bar for help any time.";

                if (m_vendor == "BGT048")
                {
                    welcomeMessage = "Welcome to the mapping step of the Harbor Tax Desk." +
                        "\n\nThe columns identified in your file will be listed on the left side.  To" +
                        "\nmap the columns to the form click on and drag the column name to the" +
                        "\nappropriate box on the 1099 form." +
                        "\n\nYou can switch between mapping and preview mode any time by using" +
                        "\nthe view mode button located on the top tool bar." +
                        "\n\nIf you need to return later to finish your mapping make sure you save" +
                        "\nwhat you have already completed by clicking the save mapping button." +
                        "\n\nOnce you have finished mapping click the mapping complete button" +
                        "\nto go to the next step." +
                        "\n\nClick the ? located on the tool bar for help any time.";
                }
                else if (m_vendor == "PTW008")
                {
                    welcomeMessage = "Welcome to the mapping step of the Ledgerline Vendor Reporting." +
                        "\n\nThe columns identified in your file will be listed on the left side.  To" +
                        "\nmap the columns to the form click on and drag the column name to the" +
                        "\nappropriate box on the 1099 form." +
                        "\n\nYou can switch between mapping and preview mode any time by using" +
                        "\nthe view mode button located on the top tool bar." +
                        "\n\nIf you need to return later to finish your mapping make sure you save" +
                        "\nwhat you have already completed by clicking the save mapping button." +
                        "\n\nOnce you have finished mapping click the mapping complete button" +
                        "\nto go to the next step." +
                        "\n\nClick the ? located on the tool bar for help any time.";
                }

                // open mapping box
                MessageBox.Show(welcomeMessage,
                        "Importer",
                         MessageBoxButton.OK, MessageBoxImage.None);
                     

            }
        }
        /// <summary>
        /// If mapping is not complete, the user must confirm closing and may be asked to save;
        /// unless closing is cancelled, the process then ends through Environment.Exit. After
        /// completion, only the save prompt can cancel the close.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_bMappingComplete == false)
            {
                // Provide warning message to confirm cancel action
                string alertMsg = "Are you sure you want to close the mapping tool?" +
                                    "\n\nClosing the mapping tool will end the process.  If you\nmeant to go to the next step, click the mapping complete\nbutton on the tool bar at the top.";
                var resultClose = MessageBox.Show(alertMsg, "Importer", MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (resultClose == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved == true)
                    {
                        if (saveMappingDataPrompt() == false)
                        {
                            e.Cancel = true;
                        }
                    }

                }
                else if (resultClose == MessageBoxResult.Cancel || resultClose == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }

                if (!e.Cancel)
                {
                    // Ends the process immediately with exit code 0.
                    Environment.Exit(0);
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
        /// Unlike startup, this loads the chosen file whenever it exists, without checking the
        /// "select previous" option.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            string mappingFilePathToOpen;
            OpenMappingFileDialog dlg = new OpenMappingFileDialog();
            if (dlg.ShowDialog(m_mappingFilePath, out mappingFilePathToOpen, "recipient"))
            {
                if (File.Exists(mappingFilePathToOpen))
                {
                    _loadMappings(mappingFilePathToOpen);
                }

                m_bMappingNotSaved = false;
            }
        }
        /// <summary>
        /// Opens the given topic of Importer.chm from the startup folder; nothing happens if the
        /// file is missing.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string helpIdString = "53"; //  "0x35";

            string filename = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";
            FileInfo f = new FileInfo(filename);
            if (f.Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, filename, System.Windows.Forms.HelpNavigator.TopicId, helpIdString);
            }
        }
        /// <summary>
        /// Until the user resizes the window, its width follows the navigation panel plus the
        /// drop-zone layer plus 50.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (m_bSizeChanged == false)
            {
                Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        /// <summary>
        /// Size changes count as user resizes only after the welcome message has been shown; from
        /// then on automatic width fitting stops.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_bWelcomeDisplayed == true)
            {
                m_bSizeChanged = true;
            }
        }
    }
}
