/*
 * Runs a WPF window where a user drags columns from a delimited data file onto employee property
 * drop zones, and then appends the mapped employee records to a tab-separated filing file. On
 * startup it reads the command-line arguments, takes the payer details from the filing file,
 * builds one draggable control per header column, and can load a saved mapping. GenerateTdx turns
 * the current drop-zone mappings and the Literals list into a TdxFile of bindings. RefreshGrid
 * uses those bindings to convert every data line into an SsnVerifEmployee, and preview and Mapping
 * Complete both work from that employee list. Two grids share the same rows, selection and
 * vertical scroll position. The flags m_bMappingNotSaved and m_bMappingComplete decide which save
 * and close prompts appear.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.SsnVerif;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Documents;
using Utility;

namespace BribeVio
{
    public partial class MainWindowSsnVerif : Window
    {
        /// <summary>
        /// Set to the newest window in the constructor. saveMappingFile calls GenerateTdx through
        /// it, and the vendor title is set through it, so code without a reference to the window
        /// can still reach it.
        /// </summary>
        public static MainWindowSsnVerif Instance { get; set; }

        /// <summary>
        /// Path of the delimited data file. It comes from the 'data' argument and is replaced by
        /// the Load Import File menu. Every DelimitedDataReader reopens this path, so the file must
        /// stay readable while the window is open.
        /// </summary>
        private string m_importFilePathName = "";
        /// <summary>
        /// Path of the filing file. It is read once for its PYR line at startup and appended to by
        /// Mapping Complete.
        /// </summary>
        private string m_aufFilePathName = "";
        /// <summary>
        /// Only passed to the open, save and delete mapping dialogs as their starting path; this
        /// class never opens it directly.
        /// </summary>
        private string m_mappingFilePath = "";
        /// <summary>
        /// These company fields take their values from the first PYR line of the filing file and
        /// stay empty if there is none. _doStartup copies them into m_payer.
        /// </summary>
        private string m_CompanyName = "";
        private string m_CompanyAddress1 = "";
        private string m_CompanyAddress2 = "";
        private string m_CompanyCity = "";
        private string m_CompanyState = "";
        private string m_CompanyZip = "";
        private string m_CompanyEin = "";
        /// <summary>
        /// Vendor code from the command line, upper-cased. It selects the window title and the
        /// welcome text, and it decides whether lines with no fields are skipped during import.
        /// </summary>
        private string m_vendor = "";


        /// <summary>
        /// Set from the 'log' argument. LogWriter is pointed at it as soon as that argument is
        /// seen.
        /// </summary>
        public string m_logFilePathName = "";

        /// <summary>
        /// A fixed value bound to a property path that has no drop zone. _loadMappings builds these
        /// from literal bindings, and GenerateTdx writes them back as literal bindings after the
        /// column bindings.
        /// </summary>
        public class Literal                                                    // class for literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }
        /// <summary>
        /// _clearMappings replaces this with a new empty list. GenerateTdx and ResetTaxTypes read
        /// it.
        /// </summary>
        public List<Literal> Literals { get; set; }

        /// <summary>
        /// Mapping shows the drop zones and source columns. Preview shows the exported form pages
        /// with navigation.
        /// </summary>
        private enum ViewModes
        {
            Mapping         = 0,
            Preview         = 1,
        }

        /// <summary>
        /// Fixes the grid column order in _fillGrids and the binding order in _sortMappings. A
        /// mapping whose path is neither in this list nor a StateItems path is dropped by
        /// _sortMappings.
        /// </summary>
        private List<string> SsnVerif_employeePropertyOrder = new List<string>()
        {
            "Tin",
            "FirstName",
            "MiddleInitial",
            "LastName",
            "DateOfBirth"
        };

        /// <summary>
        /// Column headers for plain property paths. _getColumnHeader indexes this dictionary
        /// directly, so every name in the order list needs an entry here, or a KeyNotFoundException
        /// is thrown.
        /// </summary>
        private Dictionary<string, string> SsnVerif_employeeColumnPrettyNames = new Dictionary<string, string>()
        {
            { "Tin", "Social Security Num" },
            { "FirstName", "First Name" },
            { "MiddleInitial", "Middle Name" },
            { "LastName", "Last Name" },
            { "DateOfBirth", "Date of Birth" }
        };


        /// <summary>
        /// Set in the constructor to the two tables above. The rest of the class reads only these
        /// references.
        /// </summary>
        private List<string> employeePropertyOrder;
        private Dictionary<string, string> employeeColumnPrettyNames;

        /// <summary>
        /// Built once in _doStartup from the company fields. It is shared by the preview exporter
        /// and the filing exporter.
        /// </summary>
        private Payer m_payer;
        /// <summary>
        /// Replaced by each RefreshGrid. Preview pagination and Mapping Complete both read the
        /// employees as of the last refresh.
        /// </summary>
        private List<SsnVerifEmployee> m_employees;
        private ViewModes m_viewMode;
        /// <summary>
        /// Tab or comma. _loadImportFileColumns picks it from the header line, and every later
        /// DelimitedDataReader reuses it.
        /// </summary>
        private char m_delimiter;
        /// <summary>
        /// From the 'year' argument. Zero means the argument was missing and stops startup. The
        /// value also goes to tax type loading and to the filing exporter.
        /// </summary>
        private int m_year;

        /// <summary>
        /// Set on the first activation so the welcome box appears only once. Until then, size
        /// changes are not recorded in m_bSizeChanged.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// True after a drag changes the column count or SetMappingNotSaved is called. Cleared by
        /// loading, clearing or saving mappings. While true, Mapping Complete and closing offer to
        /// save.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// When true, Window_Closing skips the 'are you sure' prompt. It is set on Mapping Complete
        /// and on every startup failure, before Shutdown is requested.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Once set, Window_LayoutUpdated stops fitting the window width to its panels.
        /// </summary>
        private bool m_bSizeChanged = false;

        /// <summary>
        /// Public; true only while the constructor runs _doStartup and RefreshGrid.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        public MainWindowSsnVerif()
        {
            // Instance is assigned before any other step, so startup code that goes through
            // Instance, such as the vendor title below, already sees this window.
            Instance = this;
            this.Literals = new List<Literal>();

            InitializeComponent();

            // Clamps the size loaded from XAML to the primary screen, in both width and height.
            if (this.Width > SystemParameters.PrimaryScreenWidth)
                this.Width = SystemParameters.PrimaryScreenWidth;

            if (this.Height > SystemParameters.PrimaryScreenHeight)
                this.Height = SystemParameters.PrimaryScreenHeight;

            // Mapping mode needs no checks, so this only switches the layers and enables the Clear
            // and Open buttons.
            this._setViewMode(ViewModes.Mapping);

            employeePropertyOrder = SsnVerif_employeePropertyOrder;
            employeeColumnPrettyNames = SsnVerif_employeeColumnPrettyNames;

            CommandLine.Parse(Environment.GetCommandLineArgs());

            CommandLineTokenizer tokenizer = new CommandLineTokenizer();
            Console.WriteLine("Command Line Arguments:");
            tokenizer.Tokenize(Environment.CommandLine);
            // Each token is echoed to the console. 'year' must match exactly, while the other keys
            // are compared in lower case. Path-like values have surrounding whitespace trimmed and
            // then one run of double quotes stripped from each end. Unknown keys are ignored.
            foreach (KeyValuePair<string, string> item in tokenizer.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", item.Key, item.Value));

                if (item.Key == "year") {
                    // Convert.ToInt32 throws a FormatException for a non-numeric year, and nothing
                    // here catches it.
                    m_year = Convert.ToInt32(item.Value);
                }
                else if (item.Key.ToLower() == "auf") {
                    m_aufFilePathName = item.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart('\"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('\"');
                }
                else if (item.Key.ToLower() == "data") {
                    m_importFilePathName = item.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('\"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('\"');
                }
                else if (item.Key.ToLower() == "mapping") {
                    m_mappingFilePath = item.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('\"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('\"');
                }
                else if (item.Key.ToLower() == "vendor") {
                    m_vendor = item.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('\"');
                    m_vendor = m_vendor.TrimEnd('\"');

                        // Upper-casing lets the later comparisons against upper-case vendor codes
                        // match whatever case was typed.
                        m_vendor = m_vendor.ToUpper();
                }
                else if (item.Key.ToLower() == "log") {
                    m_logFilePathName = item.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart('\"');
                    m_logFilePathName = m_logFilePathName.TrimEnd('\"');

                    // Log output goes to this file from here on. The startup lines below are
                    // written only after all arguments have been read, so they reach it.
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

            // Year, filing file, data file and mapping file are all required; vendor and log are
            // optional. The complete flag is set before Shutdown so that Window_Closing does not
            // ask for confirmation while the application shuts down.
            if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                MessageBox.Show("Command line parameters are incomplete", "1099 Importer", MessageBoxButton.OK, MessageBoxImage.Error);
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }

            // Only these vendor codes change the title. Any other vendor keeps the title from
            // XAML.
            if (m_vendor == "BGT048")
                MainWindowSsnVerif.Instance.Title = "Bluepeak eFile Center";
            else if (m_vendor == "PTW008")
                MainWindowSsnVerif.Instance.Title = "Northwind Ledger Tax Forms";

            // Must run before _doStartup, which copies the company fields into m_payer. If the
            // filing file has no PYR line, the payer stays blank.
            this._loadCompanyPayerInfo();

            this.m_bInitialLoadInProgress = true;
            // Shutdown only requests an exit and does not return from the constructor, so control
            // reaches RefreshGrid below whether or not startup succeeded.
            if (!this._doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }
            // Builds the employees and grids from whatever mapping startup loaded, which may be
            // none.
            this.RefreshGrid();
            this.m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Lets other mapping code mark the mapping as changed, so the save prompts appear.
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
        /// Returns false when the data table file beside the executable is missing, or when the
        /// data file is empty. Otherwise it returns true, whether or not a mapping was chosen or
        /// loaded.
        /// </summary>
        private bool _doStartup()
        {
            m_payer = new Payer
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

            // Payer fields on the drop-zone form show a note instead of values.
            this.dropZoneLayer.CCompanyEin.Content = "This will be entered in";
            this.dropZoneLayer.ExtraInfo.Content = "the company setup later.";
            this.dropZoneLayer.CName.Content = "This will be entered in the company setup later.";
            
            // The file is looked up in the application base directory, and only its existence is
            // checked here.
            string bratalinDataPath = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";
            if (!File.Exists(bratalinDataPath))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n" + bratalinDataPath, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            TaxTypes.InitLoadSqlItems(m_year.ToString());


            // The source columns must exist before a mapping is loaded, because _loadMappings
            // checks the mapping against them and looks its columns up by name.
            if (!this._loadImportFileColumns())
                return false;

            string tdxPath;
            var d = new BribeVio.Support.OpenMappingFileDialog();
            // A mapping is loaded only when the dialog returns true, the 'select previous' option
            // is checked, and the chosen path exists. The unsaved flag is cleared whenever the
            // dialog returns true.
            if (d.ShowDialog(m_mappingFilePath, out tdxPath, "employee"))
            {
                if (d.radBtnSelectPrevious.IsChecked == true && File.Exists(tdxPath))
                    this._loadMappings(tdxPath);

                m_bMappingNotSaved = false;                
            }

            return true;
        }

        /// <summary>
        /// Yes saves and returns whether the save went through. No returns true without saving.
        /// Cancel, including closing the box, returns false, which callers treat as 'stop what you
        /// were doing'.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            var result = MessageBox.Show("Would you like to save a copy of mapping data?", "Importer", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);                
            if (result == MessageBoxResult.Yes)
            {
                if (!saveMappingFile())
                    return false;
            }
            else if (result == MessageBoxResult.Cancel)
                return false;

            return true;
        }

        /// <summary>
        /// Returns false if the save dialog is cancelled. Otherwise the current bindings are
        /// rebuilt, written as a TDX file under the name SSN_VERIF_IMPORT, and the unsaved flag is
        /// cleared.
        /// </summary>
        public bool saveMappingFile()
        {
            var d = new BribeVio.Support.SaveMappingFileDialog();
            string tdxPath;
            var retVal = d.ShowDialog(m_mappingFilePath, out tdxPath, "employee");
            if (retVal)
            {
                var tdxFile = MainWindowSsnVerif.Instance.GenerateTdx();
                var tdxFileWriter = new TdxWriter();
                tdxFileWriter.Save(tdxFile, "SSN_VERIF_IMPORT", tdxPath);
                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Information);
                this.m_bMappingNotSaved = false;
            }

            return retVal;
        }

        /// <summary>
        /// Returns false if the dialog is cancelled or File.Delete throws. The unsaved flag and the
        /// mappings now in the window are left as they are.
        /// </summary>
        public bool deleteMappingFile()
        {
            var d = new BribeVio.Support.DeleteMappingFileDialog();
            string tdxPath;
            var retVal = d.ShowDialog(this.m_mappingFilePath, out tdxPath, "1099");
            if (retVal)
            {
                try {
                    File.Delete(tdxPath);
                }
                catch (Exception) {
                    MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                MessageBox.Show("Mappings have been deleted.", "Delete Mapping", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return retVal;
        }

        /// <summary>
        /// Preview is refused while no drop zone with simple property name 'Tin' has a mapping. In
        /// that case the method returns early and m_viewMode keeps its old value. The Clear and
        /// Open buttons are disabled only in preview.
        /// </summary>
        private void _setViewMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.Mapping)
            {
                this._showMappingInterface();

                this.btnClearMapping.IsEnabled = true;
                this.btnOpenMapping.IsEnabled = true;
            }
            else
            {
                var hasSsn = this.dropZoneLayer.DropZones
                    .Where(dz => dz.ViewModel.SimplePropertyName == "Tin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any();

                if (!hasSsn)
                {
                    MessageBox.Show("Preview mode is not available until employee Social Security Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                this._showPreviewInterface();

                this.btnClearMapping.IsEnabled = false;
                this.btnOpenMapping.IsEnabled = false;
            }

            this.m_viewMode = viewMode;
        }

        /// <summary>
        /// Hides the static and field layers and the navigation control, and shows the drop zones
        /// with the draggable source columns.
        /// </summary>
        private void _showMappingInterface()
        {
            this.dropZoneLayer.Visibility = Visibility.Visible;
            this.staticLayer.Visibility = Visibility.Hidden;
            this.fieldLayer.Visibility = Visibility.Hidden;
            this.navControl.Visibility = Visibility.Hidden;
            this.SourceColumns.Visibility = Visibility.Visible;
            this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }

        /// <summary>
        /// Pages are rebuilt from m_employees each time preview is entered, so they show the
        /// employees built by the last RefreshGrid.
        /// </summary>
        private void _showPreviewInterface()
        {
            this._paginatePayees();

            this.dropZoneLayer.Visibility = Visibility.Hidden;
            this.staticLayer.Visibility = Visibility.Visible;
            this.fieldLayer.Visibility = Visibility.Visible;
            this.navControl.Visibility = Visibility.Visible;
            this.SourceColumns.Visibility = Visibility.Hidden;
            this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Reads the filing file line by line and takes the first tab-separated line whose first
        /// field is PYR, in any case. Field 1 is the EIN, field 2 the name, fields 8 to 12 the
        /// address lines, city, state and ZIP; fields 3 to 7 are not used. A PYR line with fewer
        /// than 13 fields throws IndexOutOfRangeException. Returns false when no PYR line is found.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using(StreamReader rdr = new StreamReader(m_aufFilePathName))
            {
                while(rdr.EndOfStream == false)
                {
                    var line = rdr.ReadLine();
                    var items = line.Split("\t".ToCharArray());
                    // A line with no tab has a single field and is skipped, whatever its text.
                    if (items.Length > 1)
                    {
                        if (items.GetValue(0).ToString().ToUpper() == "PYR")
                        {
                            m_CompanyEin = items.GetValue(1).ToString();
                            m_CompanyName = items.GetValue(2).ToString();
                            m_CompanyAddress1 = items.GetValue(8).ToString();
                            m_CompanyAddress2 = items.GetValue(9).ToString();
                            m_CompanyCity = items.GetValue(10).ToString();
                            m_CompanyState = items.GetValue(11).ToString();
                            m_CompanyZip = items.GetValue(12).ToString();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one draggable control per column of the import file's first line. Tab is tried
        /// first. If the line has no tab, it is treated as comma-separated, and the header is
        /// re-read through DelimitedDataReader so that the reader's own parsing of the first line
        /// is used instead of a plain split. An empty file has no header line and returns false.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader sr = new StreamReader(m_importFilePathName))     
            {
                string line = sr.ReadLine();
                if (line == null)
                    return false;
                // Tab wins whenever the header holds at least one tab. A header with no tab falls
                // back to comma, even if it has no comma, and then yields one column.
                string[] columns = line.Split("\t".ToCharArray());
                m_delimiter = '\t';

                if (columns.Length == 1)
                {
                    columns = line.Split(",".ToCharArray());
                    m_delimiter = ',';
                    var dataReader = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
                    if (!dataReader.IsAtEof)
                    {
                        var firstline = dataReader.GetNextItem();
                        // Values are copied in the order ElementAt walks the line, and that order
                        // becomes the column indices assigned below.
                        int count = firstline.Count;
                        var s = new string[count];

                        for (int i = 0; i < count; ++i)
                        {
                            var kv = firstline.ElementAt(i);
                            s[i] = kv.Value;
                        }

                        columns = s;
                    }
                    dataReader.Dispose();
                }
  
                // index is captured by the lambda and incremented once per element while the
                // ObservableCollection constructor enumerates the Select, so the columns get 0, 1,
                // 2 and so on in header order.
                int index = 0;
                var importColumns = new ObservableCollection<ImportColumn>(columns.Select(c =>
                {
                    var columnObject = new ImportColumn();
                    columnObject.ColumnIndex = index++;
                    columnObject.ColumnName = c;
                    return columnObject;
                }));

                // Clearing first lets the Load Import File menu run this method again without
                // keeping the old column controls.
                this.SourceColumns.Children.Clear();

                // Check for duplicated names and add identifiers
                // to them
                //
                foreach (var column in importColumns)
                {
                    // Only the first use of a name stays as it is; later uses are numbered from 2.
                    // Example: headers A, B, A, A become A, B, A (2), A (3). When the loop reaches
                    // 'A (2)', that name is now unique, so it is skipped.
                    if (importColumns.Where(c => c.ColumnName == column.ColumnName).Count() <= 1)
                        continue;

                    int count = 2;
                    // ColumnIndex still equals the position in the collection, so the scan starts
                    // just after the current column.
                    for (int i = column.ColumnIndex + 1; i < importColumns.Count(); ++i)
                    {
                        var c = importColumns.ElementAt(i);
                        if (c.ColumnName == column.ColumnName)
                        {
                            c.ColumnName = c.ColumnName + " (" + count + ")";
                            ++count;
                        }
                    }
                }

                // Each control's DataContext is its ImportColumn, and that object becomes the drag
                // payload. The two mouse handlers decide when a drag starts.
                foreach (ImportColumn column in importColumns)
                {
                    var colControl = new ImportColumnControl()
                    {
                        DataContext = column,
                        Margin = new Thickness(5, 5, 5, 5),
                    };
                    var toolTip = new ToolTip();
                    toolTip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    toolTip.HorizontalOffset = 10;
                    toolTip.VerticalOffset = 10;
                    var textBlock = new TextBlock();
                    textBlock.Text = column.ColumnName;
                    toolTip.Content = textBlock;
                    colControl.ToolTip = toolTip;

                    colControl.PreviewMouseMove += this.SourceColumns_PreviewMouseMove;
                    colControl.PreviewMouseLeftButtonDown += this.SourceColumns_PreviewMouseLeftButtonDown;

                    this.SourceColumns.Children.Add(colControl);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads every data line with the given bindings and converts each to an SsnVerifEmployee.
        /// For vendor PTW008, lines with no fields are skipped; for any other vendor, every line
        /// becomes an employee, even an empty one.
        /// </summary>
        private List<SsnVerifEmployee> _importEmployees(TdxFile tdxFile)
        {
            var importer = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);

            var employees = new List<SsnVerifEmployee>();
            while (!importer.IsAtEof)
            {
                DelimitedLine line = importer.GetNextItem();
                if (m_vendor == "PTW008")
                {
                    if (line.Count > 0)
                    {
                        var employee = new DelimitedPayeeImportConverter<SsnVerifEmployee>().Convert(line, tdxFile.Bindings);
                        employees.Add(employee);
                    }
                }
                else
                {
                    var employee = new DelimitedPayeeImportConverter<SsnVerifEmployee>().Convert(line, tdxFile.Bindings);
                    employees.Add(employee);
                }
            }

            return employees;
        }

        /// <summary>
        /// Rebuilds the bindings from the current drop zones, rereads the whole data file, and
        /// refills both grids. m_employees is replaced each time.
        /// </summary>
        public void RefreshGrid()
        {
            var tdxFile = this.GenerateTdx();
            this.m_employees = _importEmployees(tdxFile);
            _fillGrids(tdxFile, this.m_employees);
        }

        /// <summary>
        /// Columns follow employeePropertyOrder. A property with bindings gets one data column per
        /// binding, and one without gets an empty placeholder column. A name ending in 'Items' with
        /// no bindings gets no column. Rows get a value for every Payee binding, including the ones
        /// left out of the columns.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<SsnVerifEmployee> payees)
        {
            // GenerateTdx gives every binding the class name 'Payee', so this keeps all bindings
            // from that source.
            var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            var leftGridView = (GridView)this.leftGrid.View;
            leftGridView.Columns.Clear();

            var rightGridView = (GridView)this.rightGrid.View;
            rightGridView.Columns.Clear();

            foreach (var propertyName in this.employeePropertyOrder.ToList())
            {
                List<DelimitedImportBinding> itemBindings = null;

                if (propertyName.EndsWith("Items"))
                {
                    itemBindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    itemBindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).OrderBy(b => b.PropertyExpr).ToList();
                }

                // TaxType and StateCode sub-bindings are hidden as columns, but the row loop below
                // still stores their values.
                itemBindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));

                if (itemBindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                        this._addGridColumn(this._getColumnHeader(propertyName), propertyName, false);
                    continue;
                }

                this._addGridColumns(itemBindings);
            }

            // Each row holds its employee and a dictionary from binding name to formatted value,
            // which the cell templates bind to. Example: a 'Tin' binding stores the employee's
            // formatted Tin under the key 'Tin'.
            var payeeRows = payees.Select(p =>
            {
                var r = new SsnVerifGridRow()
                {
                    Employee = p,
                };
                foreach (var b in payeeBindings)
                {
                    r.ColumnValues[this._getBindingName(b.PropertyExpr)] = this._getEmployeeValue(p, b.PropertyExpr);
                }
                return r;
            }).ToList();

            // Both grids get the same row objects, which lets each grid's SelectionChanged pass
            // its SelectedItem straight to the other. A grid with no columns is left with no rows.
            this.leftGrid.DataContext = null;
            if (leftGridView.Columns.Count > 0)
                this.leftGrid.DataContext = payeeRows;

            this.rightGrid.DataContext = null;
            if (rightGridView.Columns.Count > 0)
                this.rightGrid.DataContext = payeeRows;
        }
        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (var b in bindings)
            {
                this._addGridColumn(this._getColumnHeader(b.PropertyExpr), b.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Builds the cell template from a XAML string. A placeholder column shows an empty
        /// TextBlock, and a data column binds Text to ColumnValues[bindingName].
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            string columnTemplate = "";
            if (!hasData)
            {
                columnTemplate =
                    "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                        @"<Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">" +
                                @"<TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""""></TextBlock>" +
                        "</Border>" +
                    "</DataTemplate>";
            }
            else
            {
                // The binding name is inserted into the indexer path without escaping, so it must
                // not contain ']', quotes or other characters that would break the XAML.
                columnTemplate =
                    "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                        @"<Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">" +
                                @"<TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""{Binding ColumnValues[" + this._getBindingName(propertyExpr) + @"]}""></TextBlock>" +
                        "</Border>" +
                    "</DataTemplate>";
            }

            var leftGridView = (GridView)this.leftGrid.View;
            var rightGridView = (GridView)this.rightGrid.View;

            GridView gridView = null;
            // A path with brackets or slashes can never be a property name, so GetProperty returns
            // null and collection paths always go to the right grid. Only direct Payee properties
            // go to the left grid.
            if (typeof(Payee).GetProperty(propertyExpr) != null)
            {
                gridView = leftGridView;
            }
            else
            {
                gridView = rightGridView;
            }
            gridView.Columns.Add(new GridViewColumn()
            {
                Header = heading,
                CellTemplate = (DataTemplate)System.Windows.Markup.XamlReader.Parse(columnTemplate),
            });
        }

        /// <summary>
        /// The right grid's selection is copied before the mode check, so the two grids stay in
        /// step in both modes. In preview, the selected row's Tin value is handed to the navigation
        /// control.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.rightGrid.SelectedItem = this.leftGrid.SelectedItem;

            if (this.m_viewMode == ViewModes.Mapping)
            {
                return;
            }

            // SelectedItem is null when the selection is cleared, for example after the grid is
            // refilled, and there is no row to show. The "Tin" key exists only when Tin is bound.
            if (this.leftGrid.SelectedItem == null)
            {
                return;
            }
            var ssn = ((SsnVerifGridRow)this.leftGrid.SelectedItem).ColumnValues["Tin"];
            this.navControl.SelectedSsn = ssn;
        }

        /// <summary>
        /// Setting the other grid's SelectedItem raises that grid's handler, which assigns the same
        /// item back. Setting the item a grid already has does not raise SelectionChanged again, so
        /// the two handlers do not loop.
        /// </summary>
        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.leftGrid.SelectedItem = this.rightGrid.SelectedItem;
        }

        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this._syncGrids(false);
        }

        private void rightGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            this._syncGrids(false);
        }

        private void leftGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this._syncGrids(true);
        }

        private void leftGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            this._syncGrids(true);
        }

        /// <summary>
        /// When doSyncRightToLeft is true, the left grid is the source and the right grid the
        /// target; otherwise the reverse. Both Scroll and ScrollChanged call this, so the offset
        /// follows whichever grid moved. If a grid has no ScrollViewer in its visual tree, the cast
        /// gives null and the call throws.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            var from = doSyncRightToLeft ? this.leftGrid : this.rightGrid;
            var to = doSyncRightToLeft ? this.rightGrid : this.leftGrid;
            
            var fromScrollViewer = (ScrollViewer)_getScrollViewer(from);
            var toScrollViewer = (ScrollViewer)_getScrollViewer(to);
            toScrollViewer.ScrollToVerticalOffset(fromScrollViewer.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search in child order. Returns the object itself if it is a ScrollViewer,
        /// otherwise the first ScrollViewer found below it, or null.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer
            if (o is ScrollViewer) { return o; }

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
        /// A plain path splits into one component and is read directly.
        /// StateItems[State=IL]/StateId splits into StateItems, State, IL, StateId, and the value
        /// comes from the matching item. A path with two or three components throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string _getEmployeeValue(SsnVerifEmployee employee, string propertyExpr)
        {
            var components = propertyExpr.Split("[]=/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (components.Length == 1)
                return typeof(SsnVerifEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);

            return this._getCollectionValue(employee, components[0], components[1], components[2], components[3]);
        }

        /// <summary>
        /// Works by reflection: it reads the collection property, its Count and the indexer named
        /// by DefaultMemberAttribute, then returns the chosen property of the first item whose
        /// formatted selector value equals the selection text. Returns an empty string when no item
        /// matches. A collection type without DefaultMemberAttribute throws at the [0] access.
        /// </summary>
        private string _getCollectionValue(SsnVerifEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            var collectionObject = employee.GetType().GetProperty(collectionName).GetValue(employee, null);
            var count = (int)collectionObject.GetType().GetProperty("Count").GetValue(collectionObject, null);
            var indexerName = ((System.Reflection.DefaultMemberAttribute)collectionObject.GetType().GetCustomAttributes(typeof(System.Reflection.DefaultMemberAttribute), true)[0]).MemberName;
            var indexerProperty = collectionObject.GetType().GetProperty(indexerName);
            for (int i = 0; i < count; ++i)
            {
                var item = indexerProperty.GetValue(collectionObject, new object[] { i });
                var selectorValue = item.GetType().GetProperty(selectorProperty).GetValueAsNuFormFormattedString(item);
                if (selectorValue == selection)
                    return item.GetType().GetValueAsNuFormFormattedString(item, propertyName);
            }

            return "";
        }

        private string _getBindingName(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return this._getStateItemBindingName(propertyPath);
            }
            else
            {
                return propertyPath;
            }
        }

        /// <summary>
        /// Empty entries are kept here, so StateItems[State=IL]/StateId splits into StateItems,
        /// State, IL, an empty string, and StateId, giving 'IL' + 'StateId' = 'ILStateId'. Indices
        /// 2 and 4 hold only when ']' is directly followed by '/'.
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            var components = propertyPath.Split("[]=/".ToCharArray());
            return string.Format("{0}{1}", components[2], components[4]);
        }

        /// <summary>
        /// StateItems paths build their header from the path itself. Any other path must be a key
        /// of the pretty-name dictionary.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return this._getStateItemHeader(propertyPath);
            }
            else
            {
                return this.employeeColumnPrettyNames[propertyPath];
            }
        }

        /// <summary>
        /// Uses the same split as the binding name. 'StateId' is shown as 'State ID', so the
        /// example path gives 'IL State ID'.
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            var components = propertyPath.Split("[]=/".ToCharArray());

            var propertyHeader = components[4];
            if (propertyHeader == "StateId")
                propertyHeader = "State ID";

            return string.Format("{0} {1}", components[2], propertyHeader);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Builds a new TdxFile from the window state on each call. Columns come from the column
        /// controls in display order. Then comes one binding per drop-zone mapping that has
        /// columns, in sorted order, and last one literal binding per Literals entry. Every binding
        /// gets the class name 'Payee'.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            var tdxFile = new TdxFile();

            // The columns
            var columns = this.GetImportColumns();
            foreach (var column in columns)
            {
                tdxFile.Columns.Add(new DelimitedColumn() { ColumnIndex = column.ColumnIndex, ColumnName = column.ColumnName });
            }

            // The bindings
            var mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropzone in this.dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropzone.ViewModel.EmployeePropertyMappings);
            }

            mappings.RemoveAll(m => m.ImportColumns.Count() == 0);        // If no columns, they are probably unmapped(deleted)

            // Sorting keeps only mappings whose path is in the property order list or starts with
            // 'StateItems'. Any other mapping gets no binding.
            mappings = this._sortMappings(mappings);

            foreach (var mapping in mappings)
            {
                tdxFile.Bindings.Add(this._getTdxBinding(mapping));
            }

            foreach (Literal literal in this.Literals)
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
        /// Plain properties come first in employeePropertyOrder, then StateItems mappings ordered
        /// by selector value. SingleOrDefault throws InvalidOperationException if two mappings
        /// share the same plain path.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            var sortedMappings = new List<EmployeePropertyColumnMappings>();

            foreach (var sortName in this.employeePropertyOrder)
            {
                var mapping = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (mapping != null)
                    sortedMappings.Add(mapping);
            }

            sortedMappings.AddRange(this._getCollectionMappings(mappings, "StateItems", null));

            return sortedMappings;
        }

        /// <summary>
        /// Orders by the third non-empty component, the selector value such as 'IL' in
        /// StateItems[State=IL]/StateId, or by compareFunc's result when one is given. OrderBy is
        /// stable, so mappings with the same selector keep their input order.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName))
                .OrderBy(m =>
                {
                    var propName = m.PropertyPath.Split("[]=/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[2];
                    if (compareFunc != null)
                        return compareFunc(propName);
                    else
                        return propName;
                }).ToList();
        }

        /// <summary>
        /// Addition mappings bind to the sum of all their columns. Any other type binds only its
        /// first column, so it needs at least one; GenerateTdx guarantees this by removing mappings
        /// with no columns first.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding()
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = this._getTdAdditionBinding(mapping.ImportColumns)
                };
            }
            else
            {
                return new DelimitedImportBinding()
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = new DelimColumnDataSource()
                    {
                        ColumnName = mapping.ImportColumns[0].ColumnName
                    }
                };
            }
        }

        /// <summary>
        /// Operands are added in column order, and each refers to its column by name, not by index.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var result = new DelimAdditionDataSource();
            foreach (var column in columns)
            {
                result.Operands.Add(new DelimColumnDataSource()
                {
                    ColumnName = column.ColumnName
                });
            }
            return result;
        }

        #region Drag and Drop

        /// <summary>
        /// The mouse-down point; the move handler compares against it to decide when a drag starts.
        /// </summary>
        private Point m_startPoint;
        private bool m_isDragging = false;
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;
        /// <summary>
        /// The main window's content. A drag that leaves its bounds is cancelled.
        /// </summary>
        private FrameworkElement m_dragScope;
        /// <summary>
        /// Set by DragLeave when the pointer leaves the scope, then read by QueryContinueDrag to
        /// cancel the drag. Reset at the start of each drag.
        /// </summary>
        private bool m_dragHasLeftScope = false;

        /// <summary>
        /// A drag starts only when the left button is down, no drag is already running, and the
        /// pointer has moved more than the system minimum drag distance on either axis. Both
        /// positions are measured relative to the same root.
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || this.m_isDragging)
                return;

            var pointDragged = e.GetPosition(null);
            if (Math.Abs(pointDragged.X - this.m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(pointDragged.Y - this.m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                this._startDragInProcAdorner(sender, e);
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Default drag cursors are turned off; the adorner shows the dragged control instead.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Cancels the drag once DragLeave has recorded that the pointer is outside the scope.
        /// </summary>
        private void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (this.m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        /// <summary>
        /// DragLeave bubbles up from child elements, so only events that come from the scope itself
        /// count. Only a position outside its content bounds marks the drag as having left. The
        /// highlight is hidden either way.
        /// </summary>
        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            if (e.OriginalSource == this.m_dragScope)
            {
                var p = e.GetPosition(this.m_dragScope);
                var r = VisualTreeHelper.GetContentBounds(this.m_dragScope);
                if (!r.Contains(p))
                {
                    this.m_dragHasLeftScope = true;
                    e.Handled = true;
                }

                dropHighlight.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Moves the adorner to the pointer on each drag-over. While dragging, it finds the first
        /// DropZoneBox under the pointer by mapping each box's top-left corner into dropZoneLayer
        /// coordinates, then sizes and places the highlight over it. Over no box, the highlight
        /// keeps its last state.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (this.m_adorner != null)
            {
                this.m_adorner.LeftOffset = args.GetPosition(this.m_dragScope).X;
                this.m_adorner.TopOffset = args.GetPosition(this.m_dragScope).Y;
                if (this.m_isDragging)
                {
                    var dropZone = this.dropZoneLayer.FindChildren<DropZoneBox>().ToList();
                    var dzFound = dropZone.Where(dz =>
                    {
                        var rect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
                        return rect.Contains(args.GetPosition(dropZoneLayer));
                    }).FirstOrDefault();

                    if (dzFound != null)
                    {
                        var rect = new Rect(dzFound.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dzFound.ActualWidth, dzFound.ActualHeight));
                        dropHighlight.Margin = new Thickness(rect.Left, rect.Top, 0, 0);
                        dropHighlight.Width = rect.Width;
                        dropHighlight.Height = rect.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Adds temporary handlers to the scope and shows the adorner, then calls DoDragDrop, which
        /// blocks until the drop or cancel. Afterwards every handler is removed and AllowDrop is
        /// restored. The total column count over all mappings is taken before and after: mappings
        /// with 1 and 2 columns give 3, and a drop that makes it 4 marks the mapping unsaved. A
        /// drop that leaves the total unchanged does not.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            this.m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;
            bool previousAllowDrop = this.m_dragScope.AllowDrop;
            this.m_dragScope.AllowDrop = true;
            var giveFeedbackHandler = new GiveFeedbackEventHandler(this.dragSource_GiveFeedback);
            this.SourceColumns.GiveFeedback += giveFeedbackHandler;
            var dragOverHandler = new DragEventHandler(this.MainWindow_DragOver);
            this.m_dragScope.PreviewDragOver += dragOverHandler;
            var dragLeaveHandler = new DragEventHandler(this.dragScope_DragLeave);
            this.m_dragScope.DragLeave += dragLeaveHandler;
            var queryContinueDragHandler = new QueryContinueDragEventHandler(this.dragScope_QueryContinueDrag);
            this.m_dragScope.QueryContinueDrag += queryContinueDragHandler;
            this.m_adorner = new DragAdorner(this.m_dragScope, sender as UIElement, true, 0.5, e.GetPosition(sender as UIElement));
            this.m_layer = AdornerLayer.GetAdornerLayer(this.m_dragScope);
            this.m_layer.Add(this.m_adorner);
            this.m_isDragging = true;
            this.m_dragHasLeftScope = false;

            var ec = new List<EmployeePropertyColumnMappings>();
            foreach (var dropzone in this.dropZoneLayer.DropZones)
            {
                ec.AddRange(dropzone.ViewModel.EmployeePropertyMappings);
            }
            int beforeCount = ec.Sum(m => m.ImportColumns.Count);
            ec.Clear();

            // The payload is the dragged control's DataContext, which is its ImportColumn.
            var effect = System.Windows.DragDrop.DoDragDrop(this.SourceColumns, (sender as FrameworkElement).DataContext, DragDropEffects.Move);
            this.m_dragScope.AllowDrop = previousAllowDrop;
            AdornerLayer.GetAdornerLayer(this.m_dragScope).Remove(this.m_adorner);
            this.m_adorner = null;
            this.SourceColumns.GiveFeedback -= giveFeedbackHandler;
            this.m_dragScope.DragLeave -= dragLeaveHandler;
            this.m_dragScope.QueryContinueDrag -= queryContinueDragHandler;
            this.m_dragScope.PreviewDragOver -= dragOverHandler;
            this.m_isDragging = false;

            foreach (var dropzone in this.dropZoneLayer.DropZones)
            {
                ec.AddRange(dropzone.ViewModel.EmployeePropertyMappings);
            }
            int afterCount = ec.Sum(m => m.ImportColumns.Count);
            if (beforeCount != afterCount)
            {
                this.m_bMappingNotSaved = true;
            }

            dropHighlight.Visibility = Visibility.Hidden;
        }
        #endregion

        /// <summary>
        /// Parses the form definition and export bindings from embedded resources on each call. It
        /// exports m_employees with the payer into a form and passes the form to the navigation
        /// control, together with the field layer and the left grid.
        /// </summary>
        private void _paginatePayees()
        {
            var formDef = new Bratalin.NuForms.FormDefinitionReader().Parse(Properties.Resources.SSN_VERIF_IMPORT_2010_nuform_formdefinition);
            var exportBindings = new PayeeToFormExportBindingsFileReader().Parse(Properties.Resources.SSN_VERIF_IMPORT_2010_nuform_history_export_bindings);
            var exporter = new SsnVerifEmployeeToFormExporter(this.m_payer, exportBindings, formDef);
            var form = exporter.ExportPayees(this.m_employees);

            navControl.Initialize(form, fieldLayer, leftGrid);
        }

        #region Mapping Menu
        /// <summary>
        /// Ticks the item for the current mode and opens the menu below the button on a left click.
        /// </summary>
        private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
        {
            this.mnuMappingMode.IsChecked = this.m_viewMode == ViewModes.Mapping;
            this.mnuPreviewMode.IsChecked = this.m_viewMode == ViewModes.Preview;

            this.cmdViewMode.ContextMenu.PlacementTarget = this.cmdViewMode;
            this.cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            ContextMenuService.SetPlacement(this.cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);        // for WPF 4.0+ compat

            this.cmdViewMode.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Stops the menu from opening the usual way, so only the click handler above opens it.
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

        /// <summary>
        /// Clearing needs confirmation. It empties every zone and Literals, and clears the unsaved
        /// flag.
        /// </summary>
        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (result != MessageBoxResult.Yes)
                return;

            this._clearMappings(this.dropZoneLayer.DropZones);
        }

        private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
        {
            this.deleteMappingFile();
        }

        /// <summary>
        /// Needs a mapped Tin zone, as preview does. It exports m_employees as built by the last
        /// RefreshGrid, not bindings rebuilt from the current mapping.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            var hasSsn = this.dropZoneLayer.DropZones
                 .Where(dz => dz.ViewModel.SimplePropertyName == "Tin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any();

            if (!hasSsn)
            {
                MessageBox.Show("Cannot perform Mapping Complete until Employee Social Security Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Cancelling the save prompt keeps the window open before anything is written.
            if (m_bMappingNotSaved)
            {
                if (!this.saveMappingDataPrompt())
                    return;
                this.m_bMappingNotSaved = false;
            }

            var exporter = new SsnVerifEmployeeToAufExporter(m_payer, this.m_year);

            var aufFile = exporter.ExportPayees(this.m_employees);
            // Opened in append mode, so the records go after the existing content of the filing
            // file, including the PYR record read at startup.
            using (StreamWriter rewriter = new StreamWriter(m_aufFilePathName, true))
            {
                foreach(AufRecord record in aufFile.Records)
                {
                    // CMP records are skipped. Every other record is written as its type followed
                    // by tab-separated fields 1 up to the highest key. Example: keys 1, 2 and 4
                    // give TYPE, v1, v2, an empty field and v4, then a newline. Keys must be
                    // numeric strings, and a record with no keys throws at Max.
                    if(record.RecordType != "CMP")
                    {
                        rewriter.Write(record.RecordType);
                        int maxField = record.Select(kv => Convert.ToInt32(kv.Key)).Max();
                        for(int i = 1; i <= maxField; ++i)
                        {
                            rewriter.Write("\t");
                            if(record.ContainsKey(i.ToString()))
                                rewriter.Write(record[i.ToString()]);
                        }
                        rewriter.Write("\n");
                    }
                }
            }


            // The complete flag is set before Shutdown, so Window_Closing asks for neither
            // confirmation nor a save.
            m_bMappingComplete = true;
            Application.Current.Shutdown(1);
        }

        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (result != MessageBoxResult.Yes)
                return;

            this._clearMappings(this.dropZoneLayer.DropZones);
        }

        /// <summary>
        /// The unsaved flag ends up false, because _loadMappings clears the old mappings before
        /// adding new ones.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog()
            {
                Filter = "TDX Files|*.tdx||",
                Title = "Open Mappings File",
            };
            var result = openFileDialog.ShowDialog();
            if (result != true)
                return;

            this._loadMappings(openFileDialog.FileName);
        }

        /// <summary>
        /// Switches to another data file. Mappings are cleared first, then the columns are rebuilt
        /// with a delimiter detected again from the new header. The grids and m_employees are not
        /// refreshed here.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog()
            {
                Filter = "Files|*.*||",
                Title = "Open Tab-Delimited File",
            };
            var result = openFileDialog.ShowDialog();
            if (result != true)
                return;

            this.m_importFilePathName = openFileDialog.FileName;
            this._clearMappings(this.dropZoneLayer.DropZones);
            this._loadImportFileColumns();
        }

        #endregion

        #region Mapping Data
        public List<DropZoneBox> GetDropZones()
        {
            return this.dropZoneLayer.DropZones;
        }

        /// <summary>
        /// Reads the columns back from the controls in the panel, in display order. GenerateTdx and
        /// _loadMappings both work from this list.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return this.SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
        }

        /// <summary>
        /// Removes all user-defined tax types, then adds one for each distinct LocalItems path
        /// among the literals. For LocalItems[Name=Value]/TaxType, the local path is the part
        /// before the last '/', and index 2 of its split is Value. Matching /TaxType and /StateCode
        /// literals must each exist exactly once, or Single throws. A non-numeric TaxType makes
        /// Convert.ToInt32 throw. An existing type with the same state and code is left as it is.
        /// </summary>
        public void ResetTaxTypes()
        {
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            var statePaths = this.Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/"))).Distinct().ToList();
            foreach (var localPath in statePaths)
            {
                var components = localPath.Split("[]=".ToCharArray());
                var localCode = components[2];
                var taxType = this.Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
                var state = this.Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;

                if (TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault() != null)
                    continue;

                var newTaxType = new TaxTypeItem()
                {
                    W2Name = localCode,
                    Name = localCode,
                    State = state,
                    TaxTypeCode = Convert.ToInt32(taxType),
                    IsUserDefined = true,
                    Category = "Local",
                    SubCategory = "Other",
                };

                TaxTypes.Instance.Add(newTaxType);
            }
        }

        /// <summary>
        /// Every zone is cleared through SsnVerifMappingSupport, Literals is replaced with a new
        /// list, and the mapping counts as saved afterwards.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (var dropZone in dropZones)
            {
                SsnVerifMappingSupport.ClearEmployeePropertyMappings(dropZone);
            }
            this.Literals = new List<Literal>();

            this.m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Removes the first bracketed selector, so a collection path is compared by its bare form
        /// against each zone's property list. Returns null when no zone lists the path, and
        /// SingleOrDefault throws if more than one does.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            // Check for index specification (e.g. StateItems[State=IL])
            //
            var indexOpen = propertyExpr.IndexOf("[");
            if (indexOpen != -1)
            {
                var indexClosed = propertyExpr.IndexOf("]", indexOpen + 1);
                if (indexClosed != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, indexOpen) + propertyExpr.Substring(indexClosed + 1);
                }
            }

            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// The file is loaded and checked before anything is cleared, so a failed load keeps the
        /// current mappings. A binding with no drop zone must have a literal source and becomes a
        /// Literal. Every other binding becomes a mapping whose columns are found by name, and
        /// Single throws if a named column is absent. Tax types are rebuilt from the literals at
        /// the end.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));
 
            var fileColumns = this.GetImportColumns();
            TdxFile tdxFile = null;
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

            if (!this._validateTdxFileIsCompatible(tdxFile, fileColumns))
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var dropZones = this.dropZoneLayer.DropZones;
            this._clearMappings(dropZones);

            foreach (var binding in tdxFile.Bindings)
            {
                var dropZone = this._findPropertyDropZone(dropZones, binding.PropertyExpr);
                if (dropZone == null)
                {
                    var literalValue = ((DelimLiteralDataSource)binding.BindTo).Value;
                    this.Literals.Add(new Literal()
                    {
                        PropertyPath = binding.PropertyExpr,
                        LiteralValue = literalValue,
                    });

                    continue;
                }

                var mappings = new EmployeePropertyColumnMappings() 
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr,
                };
                dropZone.ViewModel.EmployeePropertyMappings.Add(mappings);

                var columnsToAdd = new List<ImportColumn>();

                if (mappings.DataSourceType == DataSourceType.Addition)
                {
                    columnsToAdd.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(cds =>
                    {
                        return fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single();
                    }));
                }
                else
                {
                    columnsToAdd.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());
                }

                foreach (var column in columnsToAdd)
                {
                    SsnVerifMappingSupport.AddColumnToMapping(dropZone, mappings, column);
                }
            }

            this.ResetTaxTypes();
        }

        /// <summary>
        /// Compatible means the same number of columns and the same names in both directions; order
        /// does not matter. Example: file A, B, C and mapping C, A, B pass, while A, B against A,
        /// B, C fails on the count.
        /// </summary>
        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            var fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Count != tdxFile.Columns.Count)
                return false;

            var tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();

            // Any file columns not in the TDX
            if (fileColumnNames.Where(fc => tdxColumns.Contains(fc) == false).Any())
                return false;

            // Any TDX columns not in the file
            if (tdxColumns.Where(fc => fileColumnNames.Contains(fc) == false).Any())
                return false;

            return true;
        }
        #endregion

        #region Window Event Handlers
        /// <summary>
        /// The welcome box appears on the first activation only, and two vendor codes pick
        /// different wording.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (this.m_bWelcomeDisplayed == false)
            {
                this.m_bWelcomeDisplayed = true;
                string msg = "Welcome to the mapping step of the Bratalin eFiling Service.\n\n" +
                             "The columns identified in your file will be listed on the left side.  To\n" +
                             "map the columns to the form click on and drag the column name to the\n" +
                             "appropriate box on the form.\n\n" +
                             "You can switch between mapping and preview mode any time by using\n" +
                             "the view mode button located on the top tool bar.\n\n" +
                             "If you need to return later to finish your mapping make sure you save\n" +
                             "what you have already completed by clicking the save mapping button.\n\n" +
                             "Once you have finished mapping click the mapping complete button\n" +
                             "to go to the next step.\n\n" +
                             "Click the ? located on the tool bar for help any time.";
                string caption = "Importer";
                MessageBoxButton buttons = MessageBoxButton.OK;

                if (m_vendor == "BGT048")
                {
                    msg = "Welcome to the mapping step of the Bluepeak eFile Center.\n\n" +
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
                    msg = "Welcome to the mapping step of the Northwind Ledger Tax Forms.\n\n" +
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

                MessageBox.Show(msg, caption, buttons);
            }
        }

        /// <summary>
        /// Before Mapping Complete, closing must be confirmed. With unsaved changes, Yes also
        /// offers to save, and cancelling that prompt keeps the window open. A confirmed close
        /// calls Environment.Exit(0), which ends the process at once with exit code 0. After
        /// Mapping Complete or a failed startup, only the save prompt can appear.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.m_bMappingComplete == false)
            {
                string msg = "Are you sure you want to close the mapping tool?" +
                                    "\n\nClosing the mapping tool will end the process.  If you\n" +
                                    "meant to go to the next step, click the mapping complete\n" +
                                    "button on the tool bar at the top.";
                string caption = "Importer";

                var result = MessageBox.Show(msg, caption, MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (result == MessageBoxResult.Yes)
                {
                    if (this.m_bMappingNotSaved == true)
                    {
                        if (!this.saveMappingDataPrompt())
                            e.Cancel = true;
                    }
                }
                else if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
                    e.Cancel = true;

                if (e.Cancel == false)
                    System.Environment.Exit(0);
            }
            else if (this.m_bMappingNotSaved == true)
            {
                if (!this.saveMappingDataPrompt())
                    e.Cancel = true;
            }
        }
        #endregion

        /// <summary>
        /// Unlike at startup, the chosen file is loaded whenever it exists, whatever the 'select
        /// previous' option says. The unsaved flag is cleared whenever the dialog returns true.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            string tdxPath;
            var d = new BribeVio.Support.OpenMappingFileDialog();
            if (d.ShowDialog(m_mappingFilePath, out tdxPath, "employee"))
            {
                if (File.Exists(tdxPath))
                    this._loadMappings(tdxPath);

                m_bMappingNotSaved = false;
            }

        }

        /// <summary>
        /// Opens the compiled help file next to the executable at a fixed topic id. Nothing happens
        /// if the file is missing.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string page = "53";
            string helpFile = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";
            FileInfo fi = new FileInfo(helpFile);
            if (fi.Exists == true)
                System.Windows.Forms.Help.ShowHelp(null, helpFile, System.Windows.Forms.HelpNavigator.TopicId, page);
        }

        /// <summary>
        /// Until m_bSizeChanged is set, each layout pass sets the width to the two panels plus 50.
        /// Example: panels 300 and 700 wide give a width of 1050.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (!m_bSizeChanged)
                this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
        }

        /// <summary>
        /// Size changes before the welcome box do not count. After it, any size change stops the
        /// automatic width, including one made by Window_LayoutUpdated itself.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_bWelcomeDisplayed)
                m_bSizeChanged = true;
        }
    }
}
