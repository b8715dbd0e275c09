/*
 * Lets a user map the columns of a tab- or comma-delimited import file onto the boxes of a 1099-R
 * form by drag and drop, preview the resulting forms, and append converted records to an export
 * file. The constructor reads the year and file paths from the command line, takes the payer from
 * the export file's PYR line, loads the tax table and the import header, and may load a saved
 * mapping file before it builds the grids. GenerateTdx turns the drop-zone mappings and the
 * Literals into one TdxFile. That file drives grid building, payee import, saving and pagination.
 * m_employees holds the payees read at the last RefreshGrid, and the grids, the preview and the
 * export writer all share it. The flags m_bMappingNotSaved and m_bMappingComplete decide which
 * prompts appear when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;
using BribeVio.Support;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using System.Windows.Markup;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.T99R;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow1099R : Window
    {
        /// <summary>
        /// Set to the most recently constructed window. The constructor sets the title through it,
        /// and saveMappingFile calls GenerateTdx through it.
        /// </summary>
        public static MainWindow1099R Instance { get; set; }

        /// <summary>
        /// Sets the column order in both grids and the order in which scalar mappings are written
        /// by _sortMappings. The constructor points it at T99R_employeePropertyOrder.
        /// </summary>
        private List<string>                employeePropertyOrder;
        /// <summary>
        /// Header text for each scalar property. _getColumnHeader indexes it directly, so every
        /// name in employeePropertyOrder must be a key, or building an unmapped placeholder column
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string>  employeeColumnPrettyNames;

        /// <summary>
        /// Built once in _doStartup from the company fields read off the PYR line. It is passed to
        /// both the preview exporter and the export-file exporter.
        /// </summary>
        private Payer               m_payer;
        /// <summary>
        /// Payees converted from every data row of the import file at the last RefreshGrid. Preview
        /// pagination and cmdWriteAufFile_Click both read this list, so they reflect the mappings
        /// as they stood at that call.
        /// </summary>
        private List<T99REmployee>  m_employees;
        private ViewModes           m_viewMode;
        /// <summary>
        /// Chosen by _loadImportFileColumns: a tab unless the header line contains no tab, in which
        /// case a comma. _importEmployees reads data rows with the same delimiter.
        /// </summary>
        private char                m_delimiter;

        /// <summary>
        /// A fixed value bound to a property path instead of to an import column. GenerateTdx
        /// writes each one as a literal data source, and _loadMappings rebuilds them from bindings
        /// that no drop zone claims.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        /// <summary>
        /// Replaced with an empty list by _clearMappings. ResetTaxTypes reads the LocalItems
        /// entries, which must come in TaxType/StateCode pairs.
        /// </summary>
        public List<Literal> Literals { get; set; }

        private List<string> T99R_employeePropertyOrder = new List<string>()
        {
            "Rin", "TinType", "Name", "FirstName", "MiddleInitial", "LastName", "Address1", "Address2", "City", "State", "Zip",
            "RecptNumber", "RGrossDist", "RTaxableAmt", "RTaxAmtNotDet", "RTotalDistribution", "RCapitalGain", "RFederalWithheld",
            "REmployeeContrib", "RNetUnrealizedAppr", "RDistributionCodes", "RIraSepSimple", "ROther", "ROtherPercent",
            "RYourPctOfTotal", "RTotalEmpContrib", "RAmtAllocIrr5Yrs", "R1stYearDesigRothContrib", "IsFatca", "RDatePayment",
            "CountryCode", "IsE1099", "E1099Email", "GroupId",
        };

        /// <summary>
        /// Keys must cover every entry of T99R_employeePropertyOrder, because an unmapped scalar
        /// property still gets a placeholder column whose header comes from this dictionary.
        /// </summary>
        private Dictionary<string, string> T99R_employeeColumnPrettyNames = new Dictionary<string, string>()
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
            { "RecptNumber", "Account Num" },
            { "RGrossDist", "Gross distribution" },
            { "RTaxableAmt", "Taxable amount" },
            { "RTaxAmtNotDet", "Taxable amount not determined" },
            { "RTotalDistribution", "Total distribution" },
            { "RCapitalGain", "Capital gain (included in box 2a)" },
            { "RFederalWithheld", "Federal income tax withheld" },
            { "REmployeeContrib", "Employee contributions/Designated Roth contributions or insurance premiums" },
            { "RNetUnrealizedAppr", "Net unrealized appreciation in employer's securities" },
            { "RDistributionCodes", "Distribution code(s)" },
            { "RIraSepSimple", "IRA/SEP/SIMPLE" },
            { "ROther", "Other" },
            { "ROtherPercent", "Other %" },
            { "RYourPctOfTotal", "Your percentage of total distribution" },
            { "RTotalEmpContrib", "Total employee contributions" },
            { "RAmtAllocIrr5Yrs", "Amount allocable to IRR within 5 years" },
            { "R1stYearDesigRothContrib", "1st year of desig. Roth contrib." },
            { "IsFatca", "FATCA" },
            { "RDatePayment", "Date of payment" },
            { "CountryCode", "Country" },
            { "IsE1099", "E1099" },
            { "E1099Email", "e1099 Email" },
            { "GroupId", "Group ID" },
        };

        /// <summary>
        /// An empty string means the argument was not supplied. The constructor refuses to continue
        /// while any of the data, auf or mapping paths is still empty.
        /// </summary>
        private string m_importFilePathName = "";
        private string m_aufFilePathName = "";
        private string m_mappingFilePath = "";
        private string m_CompanyName = "";
        private string m_CompanyAddress1 = "";
        private string m_CompanyAddress2 = "";
        private string m_CompanyCity = "";
        private string m_CompanyState = "";
        private string m_CompanyZip = "";
        private string m_CompanyEin = "";
        /// <summary>
        /// Stored upper-cased, so the vendor-code comparisons in the constructor and in
        /// MainWindow_Activated ignore the case of the command-line text.
        /// </summary>
        private string m_vendor = "";
        public string m_logFilePathName = "";

        /// <summary>
        /// Zero means no year argument was given, which stops startup. The value is passed as a
        /// string to TaxTypes.InitLoadSqlItems and to the export-file exporter.
        /// </summary>
        private int m_year = 0;

        /// <summary>
        /// Set on the first Activated event so the welcome box appears once. It also gates
        /// Window_SizeChanged, so size changes made before the welcome are ignored.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// Set when a drag changes the number of mapped columns, or through SetMappingNotSaved. It
        /// is cleared by saving, loading, clearing or opening mappings, and while set it triggers
        /// the save prompt in Window_Closing and cmdWriteAufFile_Click.
        /// </summary>
        private bool m_bMappingNotSaved  = false;
        /// <summary>
        /// Set just before every programmatic shutdown, so Window_Closing takes the branch without
        /// the exit confirmation.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Once true, Window_LayoutUpdated stops forcing the window width.
        /// </summary>
        private bool m_bSizeChanged = false;

        #region fields for custom drag source
        /// <summary>
        /// Pointer position relative to the window when the left button went down on a source
        /// column. PreviewMouseMove measures drag distance from it.
        /// </summary>
        private Point m_startPoint;
        private bool m_isDragging;
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;
        private FrameworkElement m_dragScope;
        /// <summary>
        /// Set by dragScope_DragLeave when the pointer leaves the drag scope's content bounds.
        /// dragScope_QueryContinueDrag then cancels the drag.
        /// </summary>
        private bool m_dragHasLeftScope;
        #endregion fields for custom drag source

        /// <summary>
        /// True only while the constructor runs _doStartup and the first RefreshGrid.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        private enum ViewModes
        {
            Mapping,
            Preview,
        }

        /// <summary>
        /// Clamps the size, enters mapping mode, reads the command line, and either shuts down with
        /// exit code 1 or loads payer, columns and mappings and fills the grids.
        /// </summary>
        public MainWindow1099R()
        {
            Instance = this;
            Literals = new List<Literal>();

            InitializeComponent();

            #region default dimensions override
            // Keeps the window from starting wider or taller than the primary screen.
            if(this.Width > SystemParameters.PrimaryScreenWidth)
            {
                this.Width = SystemParameters.PrimaryScreenWidth;
            }
            if(this.Height > SystemParameters.PrimaryScreenHeight)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
            }

            #endregion default dimensions override

            // Mapping mode has no precondition, so this call always switches the view to the
            // drop-zone layer and the source column list.
            _setViewMode(ViewModes.Mapping);

            employeeColumnPrettyNames = T99R_employeeColumnPrettyNames;

            employeePropertyOrder = T99R_employeePropertyOrder;

            Utility.CommandLine.Parse(Environment.GetCommandLineArgs());

            var tokenizer = new CommandLineTokenizer();

            Console.WriteLine("Command Line Arguments:");
            tokenizer.Tokenize(Environment.CommandLine);
            // Keys other than "year" are compared lower-cased, so "AUF" and "auf" both match. Each
            // path value is trimmed of whitespace and then of any leading and trailing double
            // quotes. For example, the value   "C:\in\data.txt"  becomes C:\in\data.txt.
            foreach (var kv in tokenizer.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}",kv.Key,kv.Value));
                if(kv.Key == "year")
                {
                    // The year must be an integer string. Convert.ToInt32 throws FormatException
                    // on any other text, and nothing in the constructor catches it.
                    m_year = System.Convert.ToInt32(kv.Value);
                }
                else if(kv.Key.ToLower() == "auf")
                {
                    m_aufFilePathName = kv.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart("\"".ToCharArray());
                    m_aufFilePathName = m_aufFilePathName.TrimEnd("\"".ToCharArray());
                }
                else if (kv.Key.ToLower() == "data")
                {
                    m_importFilePathName = kv.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart("\"".ToCharArray());
                    m_importFilePathName = m_importFilePathName.TrimEnd("\"".ToCharArray());
                }
                else if (kv.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = kv.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart("\"".ToCharArray());
                    m_mappingFilePath = m_mappingFilePath.TrimEnd("\"".ToCharArray());
                }
                else if (kv.Key.ToLower() == "vendor")
                {
                    m_vendor = kv.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart("\"".ToCharArray());
                    m_vendor = m_vendor.TrimEnd("\"".ToCharArray());
                    m_vendor = m_vendor.ToUpper();
                }
                else if (kv.Key.ToLower() == "log")
                {
                    m_logFilePathName = kv.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart("\"".ToCharArray());
                    m_logFilePathName = m_logFilePathName.TrimEnd("\"".ToCharArray());
                    // The log file is set as soon as this key is seen, before the summary lines
                    // below are written.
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
            // Year, auf, data and mapping are required, while vendor and log are optional.
            // m_bMappingComplete is set before Shutdown so any Closing event skips the exit
            // confirmation, and the return skips the rest of startup.
            if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                string msg = "Command line parameters are incomplete";
                string mbCaption = "1099 Importer";
                MessageBoxButton mbButtons = MessageBoxButton.OK;
                MessageBoxImage mbIcon = MessageBoxImage.Error;
                System.Windows.MessageBox.Show(msg, mbCaption, mbButtons, mbIcon);
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }
            // A specific upper-cased vendor code switches the window title. MainWindow_Activated
            // checks the same code for the welcome text.
            if (m_vendor == "BGT048")
            {
                MainWindow1099R.Instance.Title = "Contoso eFile Center";
            }
            // Must run before _doStartup, which builds the Payer from the fields this fills. Its
            // result is ignored, so without a PYR line the company fields stay empty strings.
            _loadCompanyPayerInfo();
            m_bInitialLoadInProgress = true;
            // _doStartup returns false when the tax data file is missing or the import file is
            // empty.
            if (! this._doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }
            // Builds the grid columns and rows from the mappings _doStartup may have loaded.
            this.RefreshGrid();
            m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Lets code outside this window mark the mappings as changed, so the save prompt appears
        /// at Mapping Complete or on close.
        /// </summary>
        public void SetMappingNotSaved()
        {
            m_bMappingNotSaved = true;
        }

        /// <summary>
        /// Returns the year parsed from the command line. It is never zero once startup has passed
        /// the argument check.
        /// </summary>
        public int GetFilingYear()
        {
            return m_year;
        }

        /// <summary>
        /// Builds the payer, presets the company labels, checks for the tax data file, loads the
        /// tax table for the year, reads the import header, then offers the saved mapping file.
        /// Returns false only for the missing data file or an empty import file; cancelling the
        /// mapping dialog still returns true.
        /// </summary>
        private bool _doStartup()
        {
            // CompanyZipExt has no source among the PYR fields read by _loadCompanyPayerInfo, so
            // it is always blank.
            m_payer = new Payer()
            {
                CompanyName       = this.m_CompanyName,
                CompanyAddress1   = this.m_CompanyAddress1,
                CompanyAddress2   = this.m_CompanyAddress2,
                CompanyCity       = this.m_CompanyCity,
                CompanyState      = this.m_CompanyState,
                CompanyZip        = this.m_CompanyZip,
                CompanyZipExt     = "",
                CompanyEin        = this.m_CompanyEin,
            };

            // preset Dynamic Text
            this.dropZoneLayer.CCompanyEin.Content = "This will be entered in";
            // These labels on the form say the company data comes later. The Payer built above
            // still carries the values from the PYR line.
            this.dropZoneLayer.ExtraInfo.Content = "the company setup later.";
            this.dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

            // The tax data file must sit in the application's base directory. BaseDirectory
            // normally ends with a separator, so the file name is appended directly.
            var bratalinDataFile = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";
            if(!File.Exists(bratalinDataFile))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                System.Windows.MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n"+bratalinDataFile, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // The tax tables are loaded for the filing year before any mappings are read, because
            // ResetTaxTypes, called from _loadMappings, works on TaxTypes.Instance.
            TaxTypes.InitLoadSqlItems(this.m_year.ToString());
            
            if(!_loadImportFileColumns())
            {
                return false;
            }

            string tdxPath;
            OpenMappingFileDialog omfd = new OpenMappingFileDialog();
            // OK in the dialog loads the file only when the "select previous" radio button is
            // checked and the file exists. Either way the mappings count as saved afterwards,
            // while cancelling leaves everything untouched.
            if (omfd.ShowDialog(m_mappingFilePath, out tdxPath, "1099"))    // load support will be handled within MainWindow later
            {
                if ((omfd.radBtnSelectPrevious.IsChecked ?? false) && File.Exists(tdxPath))
                {
                    _loadMappings(tdxPath);
                }
                m_bMappingNotSaved = false;
            }

            return true;
        }

        #region Save/Delete/Load Mapping handlers

        /// <summary>
        /// Returns true when the user answers No, or answers Yes and completes the save. Returns
        /// false on Cancel or when the save dialog is cancelled, and callers use false to abort
        /// closing or completing.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            // Prompt user to save mapping data
            string msg = "Would you like to save a copy of mapping data?";
            string mbCaption = "1099 Importer";
            MessageBoxButton mbButtons = MessageBoxButton.YesNoCancel;
            MessageBoxImage mbIcon = MessageBoxImage.Information;
            MessageBoxResult result = MessageBox.Show(msg, mbCaption, mbButtons, mbIcon);
            if(result == MessageBoxResult.Yes)
            {
                if(!saveMappingFile())
                {
                    // user has canceled while saving mapping
                    return false;
                }
            }
            else if (result == MessageBoxResult.Cancel)
            {
                // user has canceled
                return false;
            }
            // User has selected NO...continue without saving mapping data
            return true;
        }

        /// <summary>
        /// The dialog starts from the command-line mapping path. On OK the current mappings are
        /// generated through GenerateTdx and written under the "1099_R_IMPORT" name, and only then
        /// is the not-saved flag cleared.
        /// </summary>
        public bool saveMappingFile()
        {
            string filePath;
            var sfd = new SaveMappingFileDialog();
            bool result = sfd.ShowDialog(m_mappingFilePath, out filePath, "1099");
            if (result)
            {
                var tdxFile = MainWindow1099R.Instance.GenerateTdx();
                var writer = new TdxWriter();
                writer.Save(tdxFile, "1099_R_IMPORT", filePath);
                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Information);
                m_bMappingNotSaved = false;
            }
            return result;
        }

        /// <summary>
        /// Any exception from File.Delete is caught and reported, and the method then returns
        /// false. Deleting a mapping file changes neither the mappings on screen nor the not-saved
        /// flag.
        /// </summary>
        public bool deleteMappingFile()
        {
            string filePath;
            var dfd = new DeleteMappingFileDialog();
            bool result = dfd.ShowDialog(m_mappingFilePath, out filePath, "1099");
            if (result)
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
                MessageBox.Show("Mappings have been deleted.", "Delete Mapping", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            return result;
        }

        #endregion Save/Delete/Load Mapping handlers

        /// <summary>
        /// m_viewMode is assigned only after the switch, so a refused preview leaves the previous
        /// mode and buttons as they were.
        /// </summary>
        private void _setViewMode(ViewModes viewMode)
        {
            switch(viewMode)
            {
                case ViewModes.Mapping:
                    _showMappingInterface();
                    this.btnClearMapping.IsEnabled = true;
                    this.btnOpenMapping.IsEnabled = true;
                    break;
                case ViewModes.Preview:
                    // Preview requires a drop zone for "Rin" holding at least one mapping, because
                    // preview navigation locates a payee's form by that value.
                    if(!dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
                    {
                        MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    // Clearing and opening mappings are disabled while previewing, because the
                    // preview pages were built from the mappings current when it was entered.
                    _showPreviewInterface();
                    this.btnClearMapping.IsEnabled = false;
                    this.btnOpenMapping.IsEnabled = false;
                    break;
            }
            m_viewMode = viewMode;
        }

        private void _showMappingInterface()
        {
            dropZoneLayer.Visibility = Visibility.Visible;
            staticLayer.Visibility = Visibility.Hidden;
            fieldLayer.Visibility = Visibility.Hidden;
            navControl.Visibility = Visibility.Hidden;
            SourceColumns.Visibility = Visibility.Visible;
            this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }
        private void _showPreviewInterface()
        {
            // Pages are rebuilt from m_employees on every switch into preview, so they show payees
            // as of the last RefreshGrid.
            _paginatePayees();
            dropZoneLayer.Visibility = Visibility.Hidden;
            staticLayer.Visibility = Visibility.Visible;
            fieldLayer.Visibility = Visibility.Visible;
            navControl.Visibility = Visibility.Visible;
            SourceColumns.Visibility = Visibility.Hidden;
            this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Scans the tab-separated export file for the first line whose first field is "PYR" in any
        /// case. It copies fields 1, 2 and 8 through 12, so that line must have at least 13 fields.
        /// Returns false if no such line exists.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (var sr = new StreamReader(m_aufFilePathName))
            {
                while(!sr.EndOfStream)
                {
                    var rawLine = sr.ReadLine();
                    var fields = rawLine.Split("\t".ToCharArray());
                    if (fields.Length > 1 && fields.GetValue(0).ToString().ToUpper() == "PYR")
                    {
                        this.m_CompanyEin = fields.GetValue(1).ToString();
                        this.m_CompanyName = fields.GetValue(2).ToString();
                        this.m_CompanyAddress1 = fields.GetValue(8).ToString();
                        this.m_CompanyAddress2 = fields.GetValue(9).ToString();
                        this.m_CompanyCity = fields.GetValue(10).ToString();
                        this.m_CompanyState = fields.GetValue(11).ToString();
                        this.m_CompanyZip = fields.GetValue(12).ToString();
                        return true;
                    }
                }
            }
            return false;
        }

        private bool _loadImportFileColumns()
        {
            string[] columnNames;
            using (var sr = new StreamReader(m_importFilePathName))
            {
                // Only the first line is read here, as the header. The rest of the file is read by
                // _importEmployees.
                var line = sr.ReadLine();
                // An empty file has no header line, and it is reported as a load failure.
                if (line == null)
                {
                    return false;
                }
                // A header with no tab gives a single field and is then treated as
                // comma-separated. For example, "Name,Amount" splits to one field on tabs and
                // becomes the two columns Name and Amount. A one-column tab file also takes this
                // path.
                columnNames = line.Split("\t".ToCharArray());
                m_delimiter = '\t';
                if(columnNames.Length == 1)
                {
                    columnNames = line.Split(",".ToCharArray());
                    m_delimiter = ',';
                    #region try DelimitedDataReader to get CSV file columns
                    // When the reader yields a first item, its values in order replace the plain
                    // comma split as the column names.
                    var reader = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, "");
                    if(!reader.IsAtEof)
                    {
                        var rawFileSample = reader.GetNextItem(); //read first line
                        var cols = rawFileSample.Count;
                        var cols2 = new string[cols];
                        for (int i = 0; i < cols; i++)
                        {
                            var item = rawFileSample.ElementAt(i);
                            cols2[i] = item.Value;
                        }
                        columnNames = cols2;
                    }
                    reader.Dispose();
                    #endregion try DelimitedDataReader to get CSV file columns
                }
                var sourceIndex = 0;
                // The Select is enumerated once, in order, by the collection constructor, so
                // ColumnIndex runs 0, 1, 2 … in file order.
                ObservableCollection<ImportColumn> importColumns = new ObservableCollection<ImportColumn>( 
                    columnNames.Select(c => new ImportColumn() { ColumnIndex = sourceIndex++, ColumnName = c }));

                // Any previous column controls are removed so that reloading a file does not
                // append to the old list.
                SourceColumns.Children.Clear();

                #region enumerate all columns and rename dupes
                // Column names must be unique because mappings and TDX bindings refer to columns
                // by name. The first occurrence keeps its name and later ones get suffixes. For
                // example, A, B, A, A becomes A, B, A (2), A (3), and when the loop reaches the
                // renamed columns they are already unique.
                foreach (var column in importColumns)
                {
                    if (importColumns.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        int dupeCount = 2;
                        for(int i = column.ColumnIndex+1; i < importColumns.Count(); i++)
                        {
                            var importColumn = importColumns.ElementAt(i);
                            if(importColumn.ColumnName == column.ColumnName)
                            {
                                importColumn.ColumnName = importColumn.ColumnName + " (" + dupeCount.ToString() + ")";
                                dupeCount++;
                            }

                        }
                    }
                }
                #endregion enumerate all columns and rename dupes

                #region add import columns to SourceColumns stackpanel

                // Each control carries its ImportColumn as DataContext, which is what DoDragDrop
                // hands to the drop zones and what GetImportColumns reads back. The mouse handlers
                // start the custom drag.
                foreach (var importColumn in importColumns)
                {
                    var col = new ImportColumnControl()
                    {
                        DataContext = importColumn,
                        Margin = new Thickness(5, 5, 5, 5),
                    };
                    var tt = new ToolTip();
                    tt.PlacementRectangle = new Rect(50, 200, 0, 0);
                    tt.HorizontalOffset = 10;
                    tt.VerticalOffset = 10;
                    var tb = new TextBlock()
                    {
                        Text = importColumn.ColumnName,
                    };
                    tt.Content = tb;
                    col.ToolTip = tt;
                    col.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    col.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;
                    SourceColumns.Children.Add(col);
                }
                #endregion add import columns to SourceColumns stackpanel
            }
            return true;
        }

        /// <summary>
        /// Converts every data row with the bindings of the given TdxFile, reading until the reader
        /// reports end of file. The result holds one payee per row, in file order.
        /// </summary>
        private List<T99REmployee> _importEmployees(TdxFile tdxFile)
        {
            var reader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, "");

            var importer = new DelimitedPayeeImportConverter<T99REmployee>();

            var payees = new List<T99REmployee>();
            while (!reader.IsAtEof)
            {
                var nextLine = reader.GetNextItem();
                var payee = importer.Convert(nextLine, tdxFile.Bindings);
                payees.Add(payee);
            };
            return payees;
        }

        /// <summary>
        /// Re-reads the whole import file with freshly generated bindings, so grid contents follow
        /// the mappings current at this call.
        /// </summary>
        public void RefreshGrid()
        {
            var tdx = this.GenerateTdx();
            m_employees = _importEmployees(tdx);
            _fillGrids(tdx, m_employees);
        }
        
        /// <summary>
        /// Adds one column per scalar property in employeePropertyOrder and then the StateItems and
        /// LocalItems bindings. Both grids get the same row objects, and each row's ColumnValues is
        /// keyed by binding name.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<T99REmployee> payees)
        {
            var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();
            var gridCols = leftGrid.View as GridView;
            gridCols.Columns.Clear();
            var gridCols2 = rightGrid.View as GridView;
            gridCols2.Columns.Clear();
            var props = employeePropertyOrder.ToList();
            // The collections are appended so their bindings come after all scalar columns. Their
            // matches use a prefix test because their paths carry a selector, as in
            // StateItems[StateId=NC]/StateIncomeTax.
            props.Add("StateItems");
            props.Add("LocalItems");
            foreach (var propertyName in props)
            {
                List<DelimitedImportBinding> bindings = null;
                if (propertyName.EndsWith("Items"))
                {
                    bindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    bindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).OrderBy(b => b.PropertyExpr).ToList();
                }
                // Paths ending /TaxType or /StateCode are helper literals that ResetTaxTypes uses
                // for local tax types, and they get no grid column.
                bindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));
                if (bindings.Count == 0)
                {
                    // A scalar property with no binding still gets an empty placeholder column so
                    // the form's columns always appear. A collection with no bindings adds
                    // nothing.
                    if(!propertyName.EndsWith("Items"))
                    {
                        this._addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                    }
                }
                else
                {
                    this._addGridColumns(bindings);
                }
            }

            var rows = payees.Select(p =>
            {
                var row = new T99RGridRow { Employee = p };
                foreach (var binding in payeeBindings)
                {
                    row.ColumnValues[_getBindingName(binding.PropertyExpr)] = _getEmployeeValue(p, binding.PropertyExpr);
                }
                return row;
            }).ToList();

            // DataContext is cleared first and set only for a grid that has columns, so a grid
            // with no columns shows no rows.
            this.leftGrid.DataContext = null;
            if (gridCols.Columns.Count > 0)
            {
                this.leftGrid.DataContext = rows;
            }
            this.rightGrid.DataContext = null;
            if (gridCols2.Columns.Count > 0)
            {
                this.rightGrid.DataContext = rows;
            }
        }
        
        /// <summary>
        /// Adds a data column for each of the given bindings
        /// </summary>
        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (var binding in bindings)
            {
                this._addGridColumn(_getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Chooses the grid by testing propertyExpr against Payee's public properties: matches go
        /// to the left grid, and everything else, including every StateItems or LocalItems path,
        /// goes to the right grid. The cell template is built as XAML text and parsed.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            var border = "";
            if (!hasData)
            {
                border = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\r\n" +
                     "                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">\r\n" +
                     "                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"\"></TextBlock>\r\n" +
                     "                        </Border>\r\n" +
                     "                    </DataTemplate>";
            }
            else
            {
                // The binding path indexes ColumnValues by the name from _getBindingName, so for
                // NC state tax it reads ColumnValues[NCStateIncomeTax]. That name must therefore
                // be usable inside a XAML binding path.
                border = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\r\n" +
                     "                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">\r\n" +
                     "                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"{Binding ColumnValues[" + _getBindingName(propertyExpr) + "]}\"></TextBlock>\r\n" +
                     "                        </Border>\r\n" +
                     "                    </DataTemplate>";
            }
            var gridView1 = (GridView)leftGrid.View;
            var gridView2 = (GridView)rightGrid.View;

            GridView gridView = null;
            if(typeof(Payee).GetProperty(propertyExpr) != null)
            {
                gridView = gridView1;
            }
            else
            {
                gridView = gridView2;
            }

            gridView.Columns.Add(new GridViewColumn()
            {
                Header = heading,
                CellTemplate = (DataTemplate)XamlReader.Parse(border),
            });
        }

        /// <summary>
        /// Both grids hold the same row objects, so the selection is mirrored by reference. In
        /// preview mode the selected row's Rin value is handed to the navigation control, which
        /// moves to the form containing that payee.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting the other grid's selection raises its SelectionChanged, which sets this grid
            // back to the same item. Because that is no change, the exchange stops there.
            this.rightGrid.SelectedItem = this.leftGrid.SelectedItem;
            if(m_viewMode == ViewModes.Mapping)
            {
                return;
            }

            //  refresh preview here
            //  -> take TIN("Rin") value of the selected employee and have the navigation control
            //       move to the contained from.
            var selectedRow = this.leftGrid.SelectedItem as T99RGridRow;
            if (selectedRow == null)
            {
                return;
            }
            var tin = selectedRow.ColumnValues["Rin"];
            this.navControl.SelectedTin = tin;
        }

        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.leftGrid.SelectedItem = this.rightGrid.SelectedItem;
        }

        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(doSyncRightToLeft: false);
        }

        private void rightGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(doSyncRightToLeft: false);
        }

        private void leftGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(doSyncRightToLeft: true);
        }

        private void leftGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(doSyncRightToLeft: true);
        }

        /// <summary>
        /// Copies the origin grid's vertical offset to the other grid. The follower's own
        /// ScrollChanged then syncs back to the same offset, which causes no further movement.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            var originGrid = doSyncRightToLeft ? leftGrid : rightGrid;
            var followerGrid = doSyncRightToLeft ? rightGrid : leftGrid;
            var originViewer = _getScrollViewer(originGrid) as ScrollViewer;
            var followerViewer = _getScrollViewer(followerGrid) as ScrollViewer;
            followerViewer.ScrollToVerticalOffset(originViewer.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns o itself when it is a ScrollViewer,
        /// otherwise the first one found among its descendants, or null. The grids' templates must
        /// already be applied for one to be found.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            if (o is ScrollViewer)
            {
                return o;
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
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
        /// supports only top level label properties, collection properties, and selector-default-value properties 
        /// </summary>
        /// <param name="employee"></param>
        /// <param name="propertyExpr"></param>
        /// <returns></returns>
        private string _getEmployeeValue(T99REmployee employee, string propertyExpr)
        {
            // Splitting on [ ] = / without empty entries turns "Rin" into one part and
            // "StateItems[StateId=NC]/StateIncomeTax" into StateItems, StateId, NC,
            // StateIncomeTax. So an expression must be either a plain property or exactly that
            // collection form.
            var parts = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 1)
            {
                return typeof(T99REmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }
            return _getCollectionValue(employee, parts[0], parts[1], parts[2], parts[3]);
        }

        /// <summary>
        /// Finds the collection's indexer through its DefaultMemberAttribute, Item for
        /// List&lt;T&gt;, and walks items by index. It returns the formatted property of the first
        /// item whose formatted selector equals the selection, or "" when none matches.
        /// </summary>
        private string _getCollectionValue(T99REmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            var collection = employee.GetType().GetProperty(collectionName).GetValue(employee);

            var count = (int)collection.GetType().GetProperty("Count").GetValue(collection);
            var indexerName = ((DefaultMemberAttribute)collection.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0]).MemberName;

            var indexer = collection.GetType().GetProperty(indexerName);

            for (var i = 0; i < count; i++)
            {
                var item = indexer.GetValue(collection, new object[] { i });

                if (item.GetType().GetProperty(selectorProperty).GetValueAsNuFormFormattedString(item) == selection)
                {
                    return item.GetType().GetValueAsNuFormFormattedString(item, propertyName);
                }
            }
            return "";
        }

        /// <summary>
        /// This method maps a propertyExpr into binding name that is compatible with WPF
        /// </summary>
        /// <param name="propertyPath"></param>
        /// <returns></returns>
        private string _getBindingName(string propertyPath)
        {
            // Binding names must be plain indexer keys. Collection paths are flattened so each
            // state or locality gets its own key.
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemBindingName(propertyPath);
            }

            if (propertyPath.StartsWith("LocalItems"))
            {
                return _getLocalItemBindingName(propertyPath);
            }

            return propertyPath;
        }
        private string _getStateItemBindingName(string propertyPath)
        {
            // Without RemoveEmptyEntries the split keeps the empty piece between ']' and '/'.
            // "StateItems[StateId=NC]/StateIncomeTax" becomes StateItems, StateId, NC, "",
            // StateIncomeTax, so indexes 2 and 4 give "NCStateIncomeTax".
            var segments = propertyPath.Split(new char[] { '[', ']', '=', '/' });

            return string.Format("{0}{1}", segments[2], segments[4]);
        }
        private string _getLocalItemBindingName(string propertyPath)
        {
            var segments = propertyPath.Split(new char[] { '[', ']', '=', '/' });

            // The leading underscore keeps local names apart from state names with the same text.
            // "LocalItems[LocalCode=X]/Amount" gives "_XAmount".
            return string.Format("_{0}{1}", segments[2], segments[4]);
        }
        
        private string _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemHeader(propertyPath);
            }

            if (propertyPath.StartsWith("LocalItems"))
            {
                return _getLocalItemHeader(propertyPath);
            }

            // Plain names must be keys of the pretty-name table, or KeyNotFoundException is
            // thrown.
            return this.employeeColumnPrettyNames[propertyPath];
        }
        private string _getStateItemHeader(string propertyPath)
        {
            var segments = propertyPath.Split(new char[] { '[', ']', '=', '/' });

            // Same split as _getStateItemBindingName. "StateItems[StateId=NC]/StateId" gives the
            // header "NC State ID", and other property names are used as they stand.
            var columnName = segments[4];
            if(columnName == "StateId")
            {
                columnName = "State ID";
            }

            return string.Format("{0} {1}", segments[2], columnName);
        }
        private string _getLocalItemHeader(string propertyPath)
        {
            var segments = propertyPath.Split(new char[] { '[', ']', '=', '/' });

            var columnName = segments[4];
            if (columnName == "Local Code")
            {
                columnName = "Locality Name";
            }

            return string.Format("{0} {1}", segments[2], columnName);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Writes every import column in panel order, then one binding per mapping that has at
        /// least one column, sorted by _sortMappings, then one literal binding per Literal.
        /// RefreshGrid and saveMappingFile both rely on this output.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            var tdxFile = new TdxFile();

            // write employee/payee element mappings
            foreach (var importColumn in GetImportColumns())
            {
                tdxFile.Columns.Add(new DelimitedColumn
                {
                    ColumnIndex = importColumn.ColumnIndex,
                    ColumnName = importColumn.ColumnName,
                });
            }

            var mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }

            // A mapping with no columns cannot produce a data source, and _getTdxBinding reads
            // ImportColumns[0].
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);

            mappings = _sortMappings(mappings);

            foreach (var mapping in mappings)
            {
                tdxFile.Bindings.Add(_getTdxBinding(mapping));
            }

            // write bindings and data sources for literals
            foreach (var literal in Literals)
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
        /// Scalar mappings follow employeePropertyOrder, then StateItems and then LocalItems
        /// mappings. A mapping matching none of these is left out. SingleOrDefault throws if two
        /// mappings share one scalar path.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            var result = new List<EmployeePropertyColumnMappings>();
            foreach (var sortName in employeePropertyOrder)
            {
                var targets = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (targets != null)
                {
                    result.Add(targets);
                }
            }

            result.AddRange(_getCollectionMappings(mappings, "StateItems", null));
            result.AddRange(_getCollectionMappings(mappings, "LocalItems", null));

            return result;
        }
        /// <summary>
        /// With empty entries removed, segments[2] is the selector value, so
        /// "StateItems[StateId=OH]/…" sorts by "OH". OrderBy is stable, so mappings for the same
        /// state keep their relative order. Both callers pass null and sort by that value itself.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            var mappingsItems = mappings.Where(m => m.PropertyPath.StartsWith(collectionName));
            return mappingsItems.OrderBy(m =>
            {
                var segments = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
                var propertyName = segments[2];
                if (compareFunc != null)
                {
                    return compareFunc(propertyName);
                }
                else
                {
                    return propertyName;
                }
            }).ToList();
        }

        /// <summary>
        /// An Addition mapping becomes a sum of all its columns. Any other mapping binds only its
        /// first column.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = _getTdAdditionBinding(mapping.ImportColumns),
                };
            }

            return new DelimitedImportBinding
            {
                ClassName = "Payee",
                PropertyExpr = mapping.PropertyPath,
                BindTo = new DelimColumnDataSource
                {
                    ColumnName = mapping.ImportColumns[0].ColumnName,
                }
            };
        }
        /// <summary>
        /// Adds one column operand per mapped column, in the mapping's column order.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var binding = new DelimAdditionDataSource();
            foreach (var column in columns)
            {
                binding.Operands.Add(new DelimColumnDataSource
                {
                    ColumnName = column.ColumnName,
                });
            }
            return binding;
        }

        #region drag and drop

        /// <summary>
        /// A drag starts only with the left button held, when no drag is running, and after the
        /// pointer moves past the system's minimum drag distance from the press point.
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !m_isDragging)
            {
                var position = e.GetPosition(null);

                if (Math.Abs(position.X - m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(position.Y - m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    _startDragInProcAdorner(sender, e);
                }
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_startPoint= e.GetPosition(null);
        }
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Default cursors are turned off during the drag; the DragAdorner follows the pointer
            // instead.
            e.UseDefaultCursors = false;
            e.Handled = true;
        }
        private void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Only the scope's own DragLeave counts, and only when the pointer is outside its content
        /// bounds. Leave events from child elements during the drag are ignored, while the
        /// highlight is hidden on any leave from the scope.
        /// </summary>
        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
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
        /// Moves the adorner with the pointer, then checks each DropZoneBox's bounds in
        /// dropZoneLayer coordinates. The first box under the pointer is outlined by dropHighlight,
        /// and with no box under the pointer the highlight stays where it was.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;
                if (m_isDragging)
                {
                    var dropZones = this.dropZoneLayer.FindChildren<DropZoneBox>().ToList();
                    var dzb = dropZones.Where(dz =>
                    {
                        var rect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
                        return rect.Contains(args.GetPosition(dropZoneLayer));
                    }).FirstOrDefault();

                    if (dzb != null)
                    {
                        var rect = new Rect(dzb.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dzb.ActualWidth, dzb.ActualHeight));
                        this.dropHighlight.Margin = new Thickness(rect.Left, rect.Top, 0, 0);
                        this.dropHighlight.Width = rect.Width;
                        this.dropHighlight.Height = rect.Height;
                        this.dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// The drag scope is the application's main window content. AllowDrop and four handlers are
        /// set for this drag only. DoDragDrop blocks until the drop ends, so everything after it
        /// runs once the drop zones have handled the data.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            this.m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;
            bool allowDrop = this.m_dragScope.AllowDrop;
            this.m_dragScope.AllowDrop = true;
            GiveFeedbackEventHandler feedbackharder = new GiveFeedbackEventHandler(this.dragSource_GiveFeedback);
            this.SourceColumns.GiveFeedback += feedbackharder;
            DragEventHandler draghandler = new DragEventHandler(this.MainWindow_DragOver);
            this.m_dragScope.PreviewDragOver += draghandler;
            DragEventHandler dragleavehandler = new DragEventHandler(this.dragScope_DragLeave);
            this.m_dragScope.DragLeave += dragleavehandler;
            QueryContinueDragEventHandler queryhandler = new QueryContinueDragEventHandler(this.dragScope_QueryContinueDrag);
            this.m_dragScope.QueryContinueDrag += queryhandler;

            m_adorner = new DragAdorner(this.m_dragScope, sender as UIElement, true, 0.5, e.GetPosition(sender as IInputElement));
            this.m_layer = AdornerLayer.GetAdornerLayer(this.m_dragScope);
            this.m_layer.Add(m_adorner);

            this.m_isDragging = true;
            this.m_dragHasLeftScope = false;

            var preAssignedColumns = new List<EmployeePropertyColumnMappings>();
            foreach (var dz in dropZoneLayer.DropZones)
            {
                preAssignedColumns.AddRange(dz.ViewModel.EmployeePropertyMappings);
            }
            // The total of mapped columns is taken before the drag. The list is then emptied and
            // refilled after the drop for the comparison.
            var preAssignedColumnsCount = preAssignedColumns.Sum(m => m.ImportColumns.Count);
            preAssignedColumns.Clear();
            DragDrop.DoDragDrop(this.SourceColumns, ((FrameworkElement)sender).DataContext, DragDropEffects.Move);

            this.m_dragScope.AllowDrop = allowDrop;
            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;
            this.SourceColumns.GiveFeedback -= feedbackharder;
            this.m_dragScope.DragLeave -= dragleavehandler;
            this.m_dragScope.QueryContinueDrag -= queryhandler;
            this.m_dragScope.PreviewDragOver -= draghandler;
            m_isDragging = false;

            //  check to see if new columns were mapped to determine if mappings were
            //  added/changed.  Columns need to be searched, rather than mappings, for an
            //  accurate add/change count.
            foreach (var dz in dropZoneLayer.DropZones)
            {
                preAssignedColumns.AddRange(dz.ViewModel.EmployeePropertyMappings);
            }
            var mappedColumnsCount = preAssignedColumns.Sum(m => m.ImportColumns.Count);
            // For example, 3 mapped columns before and 4 after means a drop zone accepted the
            // column, so the mappings are marked unsaved.
            if (preAssignedColumnsCount != mappedColumnsCount)
            {
                this.m_bMappingNotSaved = true;
            }

            this.dropHighlight.Visibility = Visibility.Hidden;
        }
        #endregion drag and drop

        /// <summary>
        /// Builds a form exporter from the payer, export bindings and form definition in the
        /// embedded resources, turns m_employees into pages, and gives them to the navigation
        /// control together with the field layer and the left grid.
        /// </summary>
        private void _paginatePayees()
        {
            var formDef = new FormDefinitionReader();
            var exportBindings = new PayeeToFormExportBindingsFileReader();

            var converter = new T99REmployeeToFormExporter(this.m_payer, exportBindings.Parse(Properties.Resources.T99_R_IMPORT_2010_nuform_history_export_bindings), formDef.Parse(Properties.Resources.T99_R_IMPORT_2010_nuform_formdefinition));

            var pages = converter.ExportPayees(m_employees);

            this.navControl.Initialize(pages, this.fieldLayer, this.leftGrid);
        }

        #region command handlers

        /// <summary>
        /// Opens the view-mode menu under the button on a left click, with the current mode
        /// checked.
        /// </summary>
        private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
        {
            this.mnuMappingMode.IsChecked = m_viewMode == ViewModes.Mapping;
            this.mnuPreviewMode.IsChecked = m_viewMode == ViewModes.Preview;
            this.cmdViewMode.ContextMenu.PlacementTarget = cmdViewMode;
            this.cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            ContextMenuService.SetPlacement(this.cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.cmdViewMode.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Suppresses the normal right-click opening, so the menu opens only through
        /// cmdViewMode_Click.
        /// </summary>
        private void cmdViewMode_MenuOpening(object sender, ContextMenuEventArgs e)
        {
            this.cmdViewMode.ContextMenu.IsOpen = false;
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
        /// Clearing also empties Literals and marks the mappings as saved, so no save prompt
        /// follows.
        /// </summary>
        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            if(MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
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
        /// Requires the Rin mapping, offers to save unsaved mappings, appends the converted payees
        /// to the export file, and shuts down with exit code 1.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            if (!dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
            {
                MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Cancelling the save prompt keeps the window open before anything is written.
            if (m_bMappingNotSaved)
            {
                // Returning here leaves the window open before anything has been written.
                if (!saveMappingDataPrompt())
                {
                    return;
                }
                m_bMappingNotSaved = false;
            }

            // Exports m_employees as read at the last RefreshGrid, together with the payer and
            // year.
            var aufFileWriter = new T99REmployeeToAufExporter(m_payer, m_year);
            var aufFile = aufFileWriter.ExportPayees(m_employees);

            // The export file is opened for appending, so the converted payee records go after
            // whatever the file already holds, including the PYR line read at startup.
            using (var sw = new StreamWriter(m_aufFilePathName, true))
            {
                foreach(var rec in aufFile.Records)
                {
                    if(rec.RecordType == "CMP") // skip CMP record (cmp record is written at the until the very end of separate form exporter)
                    {
                        continue;
                    }
                    sw.Write(rec.RecordType);
                    // Record keys must be integer strings, and each record needs at least one key
                    // for Max. Fields 1 to the highest key are written tab-separated, with missing
                    // keys left empty, so keys "1" and "3" give TYPE\tv1\t\tv3 followed by "\n".
                    var maxColIndex = rec.Keys.Select(kv => System.Convert.ToInt32(kv)).Max();
                    for (var colIndex = 1; colIndex <= maxColIndex; colIndex++)
                    {
                        sw.Write("\t");
                        if(rec.ContainsKey(colIndex.ToString()))
                            sw.Write(rec[colIndex.ToString()]);
                    }
                    sw.Write("\n");
                }
            }

            // Setting the flag first makes Window_Closing skip the exit confirmation.
            // m_bMappingNotSaved was cleared above, so no save prompt follows either.
            m_bMappingComplete = true;
            Application.Current.Shutdown(1);
        }

        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            {
                return;
            }

            _clearMappings(dropZoneLayer.DropZones);
        }

        /// <summary>
        /// A cancelled dialog leaves the current mappings as they are.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog()
            {
                Filter = "TDX Files|*.tdx||",
                Title = "Open Mappings File",
            };

            var result = openDialog.ShowDialog();
            if(!(result.HasValue && result.Value == true))
            {
                return;
            }

            _loadMappings(openDialog.FileName);
        }

        /// <summary>
        /// A new import file invalidates every mapping, so they are cleared before its header is
        /// read. The grid is not rebuilt here.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog()
            {
                Filter = "Files|*.*||",
                Title = "Open Tab-Delimited File",
            };

            var result = openDialog.ShowDialog();
            if (!(result.HasValue && result.Value == true))
            {
                return;
            }

            m_importFilePathName = openDialog.FileName;

            _clearMappings(dropZoneLayer.DropZones);

            this._loadImportFileColumns();
        }
        #endregion command handlers

        /// <summary>
        /// Gets all mapping drop zones on the current form
        /// </summary>
        /// <returns></returns>
        public List<DropZoneBox> GetDropZones()
        {
            return dropZoneLayer.DropZones;
        }

        /// <summary>
        /// The ImportColumn objects behind the source controls, in panel order. GenerateTdx, and
        /// the column matching in _loadMappings, use this order and these names.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return SourceColumns.Children
                .OfType<ImportColumnControl>()
                .Select(c => (ImportColumn)c.DataContext).ToList();
        }

        /// <summary>
        /// Removes every user-defined tax type, then recreates a local one for each LocalItems
        /// literal prefix whose state and name are not already present.
        /// </summary>
        public void ResetTaxTypes()
        {
            // Delete all User Defined tax types
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            // The prefix is each path up to its last '/', so the TaxType and StateCode literals of
            // one locality collapse to a single entry.
            var localCharges = Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/"))).Distinct().ToList();
            foreach (var localPath in localCharges)
            {
                // e.g. LocalItems[LocalCode=SAMPLE SCHOOL DISTRICT]
                var parts = localPath.Split(new char[] { '[', ']', '=' });
                // The split gives LocalItems, LocalCode, the locality name and an empty tail, so
                // parts[2] is the name. Each prefix needs exactly one TaxType and one StateCode
                // literal, or Single throws, and the TaxType value must be an integer.
                var localCode = parts[2];
                var taxTypeCode = Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
                var stateAbbreviation = Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;

                var localTaxType = TaxTypes.Instance.Where(tt => tt.State == stateAbbreviation && tt.W2Name == localCode).SingleOrDefault();
                if (localTaxType == null)
                {
                    TaxTypes.Instance.Add(new TaxTypeItem
                    {
                        W2Name = localCode,
                        Name = localCode,
                        State = stateAbbreviation,
                        TaxTypeCode = Convert.ToInt32(taxTypeCode),
                        IsUserDefined = true,
                        Category = "Local",
                        SubCategory = "Other",
                    });
                }
            }
        }

        /// <summary>
        /// Clears every drop zone, drops all literals and marks the mappings saved, so callers that
        /// load afterwards start empty.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (var dropZone in dropZones)
            {
                T99RMappingSupport.ClearEmployeePropertyMappings(dropZone);
            }
            this.Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// find the drop zone that holds the property...otherwise, return null
        /// </summary>
        /// <param name="dropZones"></param>
        /// <param name="propertyExpr"></param>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            #region remove property index if initial load
            // propertyExpr.Contains("[")
            // This will convert propertyExpr from this:
            //   StateItems[StateId=NC]/StateIncomeTax
            // to this:
            //  StateItems/StateIncomeTax
            int insertpos = propertyExpr.IndexOf("[");
            // Only the first bracketed selector is removed. SingleOrDefault throws when two drop
            // zones list the same property, and a null result makes _loadMappings treat the
            // binding as a literal.
            if (insertpos > -1)
            {
                int insertpos2 = propertyExpr.IndexOf("]", insertpos + 1);
                if (insertpos2 > -1)
                {
                    propertyExpr = propertyExpr.Substring(0, insertpos) + propertyExpr.Substring(insertpos2 + 1);
                }
            }
            #endregion remove property index if initial load

            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }
        /// <summary>
        /// Loads a TDX file, checks that its columns match the current import file, clears existing
        /// mappings, and rebuilds the mappings and Literals from its bindings. The grid is not
        /// refreshed here.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));
            var fileColumns = this.GetImportColumns();

            TdxFile tdxFile = null;
            // Any exception while reading is reported as the file being unavailable, and the
            // current mappings are kept.
            try
            {
                tdxFile = new TdxReader().Load(tdxPath);
            }
            catch
            {
                LogWriter.LogWriteWarning(string.Format("[MappingTool] TDX mappingfile {0} is not available", tdxPath));
                MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (!_validateTdxFileIsCompatible(tdxFile, fileColumns))
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var dropZones = dropZoneLayer.DropZones;

            // Clearing happens only after the file has loaded and passed the compatibility check,
            // so a rejected file leaves the current mappings intact.
            _clearMappings(dropZones);

            foreach (var binding in tdxFile.Bindings)
            {
                var dzb = _findPropertyDropZone(dropZones, binding.PropertyExpr);

                #region no mapping dropzone found for column
                // A binding with no matching drop zone is expected to carry a literal data source.
                // The cast fails for any other kind.
                if (dzb == null)
                {
                    // It's a literal binding
                    string value = ((DelimLiteralDataSource)binding.BindTo).Value;

                    // Since there was no mapping dropzone found, then it was probably a literal.
                    this.Literals.Add(new Literal
                    {
                        PropertyPath = binding.PropertyExpr,
                        LiteralValue = value,
                    });
                    continue;
                }
                #endregion no mapping dropzone found for column

                var mapping = new EmployeePropertyColumnMappings
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr,
                };
                dzb.ViewModel.EmployeePropertyMappings.Add(mapping);

                var columns = new List<ImportColumn>();
                if (mapping.DataSourceType == DataSourceType.Addition)
                {
                    // Columns are found by name, and Single requires exactly one match. The
                    // duplicate renaming in _loadImportFileColumns makes names unique, and the
                    // compatibility check makes every name exist.
                    columns.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(cds => fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single()));
                }
                else
                {
                    columns.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());
                }
                foreach (var column in columns)
                {
                    T99RMappingSupport.AddColumnToMapping(dzb, mapping, column);
                }
            }

            // re-initialize Tax Tags and Stuff
            ResetTaxTypes();
        }

        /// <summary>
        /// Compares column names as sets of equal size, ignoring order. File [A, B] against TDX [B,
        /// A] is compatible, while [A, B] against [A, C] is not.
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
            if(!m_bWelcomeDisplayed)
            {
                // Set before the message box opens, because showing it deactivates the window and
                // closing it raises Activated again, which then finds the flag already true.
                m_bWelcomeDisplayed = true;
                string msg = "Welcome to the mapping step of the Bratalin 1099 eFiling Service.\n\n" +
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
                    msg = "Welcome to the mapping step of the Contoso eFile Center.\n\n" +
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
                string mbCaption = "1099 Importer";
                MessageBoxButton mbButtons = MessageBoxButton.OK;
                MessageBox.Show(msg, mbCaption, mbButtons);
            }
        }

        /// <summary>
        /// Prompt the user if they are sure the want to exit the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // User has selected 'X', but hasn't closed using proper method yet.
            if (!m_bMappingComplete)
            {
                // Prompt user if they want to exit the application
                string msg = "Are you sure you want to close the mapping tool?"
                           + "\n\nClosing the mapping tool will end the 1099 process.  If you"
                           + "\nmeant to go to the next step, click the mapping complete"
                           + "\nbutton on the tool bar at the top.";
                string mbCaption = "1099 Importer";
                MessageBoxButton mbButtons = MessageBoxButton.YesNo;
                MessageBoxImage mbIcon = MessageBoxImage.Information;
                MessageBoxResult result = MessageBox.Show(msg, mbCaption, mbButtons, mbIcon);

                // Make sure they want to exit BEFORE we prompt user to save mapping data...if they do
                if (result == MessageBoxResult.Yes)
                {
                    // The save prompt comes only after the user confirms leaving, and cancelling
                    // it keeps the window open.
                    if (m_bMappingNotSaved && !saveMappingDataPrompt())
                    {
                        e.Cancel = true; //User has canceled while attempting to save mapping data
                    }
                }
                // User has selected Cancel
                else if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
                {
                    // User has canceled from exiting application
                    e.Cancel = true;
                }
                // User has selected YES...hard exit out of here to bypass weirdness coming from native C++ code
                // for some reason, the app will stay running when closing without formally doing so from the 
                // 'Mapping Complete' button or yes/no dialog...hopefully bypass that bug weirdness...
                if (!e.Cancel)
                {
                    // Environment.Exit ends the process at once with exit code 0, unlike the
                    // Shutdown(1) used after Mapping Complete.
                    Environment.Exit(0);
                }
            }
            // User has formally gone through UI process to close application (Save Mapping or Mapping Complete)
            else
            {
                // After Mapping Complete there is no exit confirmation, only the save prompt if
                // mappings are still unsaved.
                if (m_bMappingNotSaved && !saveMappingDataPrompt())
                {
                    e.Cancel = true; //User canceled while saving mapping data
                }
            }
        }

        /// <summary>
        /// Unlike startup, OK loads the chosen file whenever it exists, regardless of the radio
        /// buttons. The mappings are marked saved after OK even when no file was found.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            string filePath;
            var omfd = new OpenMappingFileDialog();
            var result = omfd.ShowDialog(m_mappingFilePath, out filePath, "1099"); // supply return parameter filePath
            if (result)
            {
                if (File.Exists(filePath))
                {
                    this._loadMappings(filePath);
                }
                m_bMappingNotSaved = false;
            }
        }

        #region help menu
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            // Shows a fixed topic from Importer.chm in the startup folder, and does nothing when
            // that file is absent.
            var topicID = (53).ToString();

            var path = System.Windows.Forms.Application.StartupPath + @"\Importer.chm";
            var helpFilePath = new System.IO.FileInfo(path);
            if(helpFilePath.Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, path, System.Windows.Forms.HelpNavigator.TopicId, topicID);
            }
        }
        #endregion help menu

        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if(!m_bSizeChanged)
            {
                // On every layout pass the width becomes the navigation host plus the drop-zone
                // layer plus 50, so 400 + 850 gives 1300. Setting Width raises SizeChanged, so
                // after the welcome has been shown the next size change stops this auto-sizing.
                this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes before the welcome box is shown are ignored, so the initial auto-sizing
            // continues until then.
            if(m_bWelcomeDisplayed)
            {
                m_bSizeChanged = true;
            }
        }

        private void fieldLayer_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
