/*
 * Drives a WPF window where the user maps the columns of a tab- or comma-delimited import file
 * onto W2EConsentEmployee properties, previews the resulting records, and appends them as AUF
 * records to an output file named on the command line. The constructor parses the command-line
 * arguments. _doStartup then turns the file's header row into draggable column controls and can
 * restore a saved TDX mapping into the drop zones. GenerateTdx turns the drop-zone mappings plus
 * Literals into a TdxFile, and RefreshGrid uses that file to re-import every data row into
 * m_employees and fill two side-by-side grids. Preview mode and the Mapping Complete command both
 * read m_employees and both require a mapping for Tin. The flags m_bMappingNotSaved and
 * m_bMappingComplete decide which save and confirm prompts appear on completion and on close.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using BribeVio;
using BribeVio.Support;
using Bratalin.NuForms.Payees.W2EConsent;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindowW2EConsent.xaml
    /// </summary>
    public partial class MainWindowW2EConsent : Window
    {
        /// <summary>
        /// Mapping shows the drop-zone form and the draggable source columns; Preview shows the
        /// paginated form built from the imported employees. Only _setViewMode switches between
        /// them.
        /// </summary>
        private enum ViewModes
        {
            Mapping,
            Preview
        }

        /// <summary>
        /// Order in which employee properties become grid columns in _fillGrids and in which
        /// mappings are emitted by _sortMappings. A mapping whose path is not in this list is left
        /// out of the generated TDX.
        /// </summary>
        private List<string> W2EConsent_employeePropertyOrder = new List<string>()
        {
            "FirstName", "MiddleInitial", "LastName", "EW2Email", "Tin"
        };

        /// <summary>
        /// Column headings for the plain properties. _getColumnHeader indexes this dictionary
        /// directly for any path not starting with StateItems, so every name in the order list
        /// needs an entry here, or the lookup throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> W2EConsent_employeeColumnPrettyNames = new Dictionary<string, string>()
        {
            { "FirstName", "First Name" },
            { "MiddleInitial", "Middle Name" },
            { "LastName", "Last Name" },
            { "EW2Email",    "Email" },
            { "Tin",    "SSN" }
        };

        /// <summary>
        /// Set by the constructor to the window being built, so the last constructed window is the
        /// one it refers to. saveMappingFile and _loadMappings reach GenerateTdx and
        /// GetImportColumns through it.
        /// </summary>
        public static MainWindowW2EConsent Instance { get; set; }
        /// <summary>
        /// Fixed-value bindings that have no drop zone. _loadMappings fills this list from TDX
        /// bindings whose path matches no drop zone, GenerateTdx writes each entry back as a
        /// literal Payee binding, and _clearMappings replaces it with an empty list.
        /// </summary>
        public List<Literal> Literals
        {
            get;
            set;
        }
        /// <summary>
        /// A property path paired with a constant value that is bound in place of a file column.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        /// <summary>
        /// Assigned from the W2EConsent_ order list in the constructor; the grid, sort and TDX code
        /// read this field.
        /// </summary>
        private List<string> employeePropertyOrder;

        /// <summary>
        /// Heading lookup used by _getColumnHeader, assigned in the constructor.
        /// </summary>
        private Dictionary<string, string> employeeColumnPrettyNames;

        /// <summary>
        /// Created by _doStartup and passed to both the preview exporter and the AUF exporter.
        /// </summary>
        private Payer m_payer;
        /// <summary>
        /// Replaced on every RefreshGrid call. Preview pagination and the AUF export both use
        /// whatever it held after the last refresh.
        /// </summary>
        private List<W2EConsentEmployee> m_employees;

        /// <summary>
        /// Set only after _setViewMode switches successfully; leftGrid_SelectionChanged and the
        /// view-mode menu read it.
        /// </summary>
        private ViewModes m_viewMode;
        /// <summary>
        /// Tab or comma, chosen from the header row by _loadImportFileColumns and reused by
        /// _importEmployees for the data rows.
        /// </summary>
        private char m_delimiter;

        // command line arguments
        private string m_importFilePathName = "";
        /// <summary>
        /// Output file that cmdWriteAufFile_Click appends to; startup stops if it is not given.
        /// </summary>
        private string m_aufFilePathName = "";
        private string m_mappingFilePath = "";
        private string m_vendor = "";
        /// <summary>
        /// When the log argument is present, LogWriter is pointed at this path while the arguments
        /// are being parsed.
        /// </summary>
        public string m_logFilePathName = "";
        /// <summary>
        /// Zero means the year argument was missing, which stops startup. The value is also used
        /// for the tax-type load and by the AUF exporter.
        /// </summary>
        private int m_year = 0;

        /// <summary>
        /// Makes the welcome message show only once. Window_SizeChanged counts a size change as a
        /// user resize only after this is set.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// Set when a drag changes the mapped column count or when SetMappingNotSaved is called.
        /// Cleared after a save, a load or a clear. While true, completion and closing offer to
        /// save.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// True once the window may close without the confirmation question: after Mapping Complete
        /// or after a startup failure.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Once true, Window_LayoutUpdated stops resizing the window to fit its panels.
        /// </summary>
        private bool m_bSizeChanged = false;
        /// <summary>
        /// Public, and true only while the constructor runs _doStartup and the first RefreshGrid.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        /// <summary>
        /// Drag state. m_startPoint is the window-relative press position. m_isDragging stops
        /// PreviewMouseMove from starting a second drag while DoDragDrop runs. m_dragHasLeftScope
        /// cancels the drag once the pointer exits the window content.
        /// </summary>
        private Point m_startPoint;
        private bool m_isDragging = false;
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;
        private FrameworkElement m_dragScope;
        private bool m_dragHasLeftScope = false;

        /// <summary>
        /// The order of steps matters. Instance and Literals are set before InitializeComponent,
        /// and the arguments are parsed next. Only then does _doStartup load the import file and
        /// the mapping, and RefreshGrid show them.
        /// </summary>
        public MainWindowW2EConsent()
        {
            Instance = this;

            Literals = new List<Literal>();

            InitializeComponent();

            // !!! force resizing of window to fit on screen. 
            if (this.Width > SystemParameters.PrimaryScreenWidth)
            {
                this.Width = SystemParameters.PrimaryScreenWidth;
            }

            if (this.Height > SystemParameters.PrimaryScreenHeight)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
            }

            _setViewMode(ViewModes.Mapping);

            // These must be set before _doStartup, because loading a mapping and RefreshGrid both
            // use the order list and the heading list.
            employeePropertyOrder = W2EConsent_employeePropertyOrder;
            employeeColumnPrettyNames = W2EConsent_employeeColumnPrettyNames;

            // parse command line arguments
            Utility.CommandLine.Parse(Environment.GetCommandLineArgs());

            // Each argument arrives from the tokenizer as a key/value pair. Only year is matched
            // case-sensitively; the other keys are lower-cased before comparing. Path values are
            // trimmed and lose their surrounding double quotes. The vendor value is also
            // upper-cased, so the later vendor comparisons ignore the case the user typed.
            CommandLineTokenizer tokenizer = new CommandLineTokenizer();
            Console.WriteLine("Command Line Arguments:");
            tokenizer.Tokenize(Environment.CommandLine);

            foreach (KeyValuePair<string, string> keyValue in tokenizer.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", keyValue.Key, keyValue.Value));
                if (keyValue.Key == "year")
                {
                    // Convert.ToInt32 throws FormatException if the value is not a whole number.
                    m_year = Convert.ToInt32(keyValue.Value);
                }
                else if (keyValue.Key.ToLower() == "auf")
                {
                    m_aufFilePathName = keyValue.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart('"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('"');
                }
                else if (keyValue.Key.ToLower() == "data")
                {
                    m_importFilePathName = keyValue.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('"');
                }
                else if (keyValue.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = keyValue.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('"');
                }
                else if (keyValue.Key.ToLower() == "vendor")
                {
                    m_vendor = keyValue.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('"');
                    m_vendor = m_vendor.TrimEnd('"');
                    m_vendor = m_vendor.ToUpper();
                }
                else if (keyValue.Key.ToLower() == "log")
                {
                    m_logFilePathName = keyValue.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart('"');
                    m_logFilePathName = m_logFilePathName.TrimEnd('"');
                    // Logging is redirected as soon as this argument is seen, so the summary lines
                    // written below go to this file.
                    LogWriter.SetLogFile(m_logFilePathName);
                }
            }

            // Records the arguments after trimming, so the log shows exactly the values startup
            // will use.
            LogWriter.LogWriteInfo("================================================================================ ");
            LogWriter.LogWriteInfo("[MappingTool] Starting MappingTool");
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "year", m_year));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "auf", m_aufFilePathName));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "data", m_importFilePathName));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "mapping", m_mappingFilePath));
            LogWriter.LogWriteInfo(string.Format("[MappingTool] {0} = {1}", "vendor", m_vendor));

            // quit if not all parameters are specified
            if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                MessageBox.Show("Command line parameters are incomplete",
                            "1099 Importer",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error);
                // Marked complete so Window_Closing does not ask for confirmation during shutdown.
                // Shutdown(1) gives the process exit code 1.
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }

            // Only these two vendor codes change the title; any other value keeps the title set in
            // XAML.
            if (m_vendor == "BGT048")
            {
                Instance.Title = "Electronic Filing Solutions";
            }
            else if (m_vendor == "PTW008")
            {
                Instance.Title = "Ledgerwise Books 1099 Service";
            }

            m_bInitialLoadInProgress = true;
            // On failure, the application is asked to shut down with exit code 1.
            if (_doStartup() == false)
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }
            RefreshGrid();
            m_bInitialLoadInProgress = false;
        }
        /// <summary>
        /// Marks the mapping dirty for changes that the mapped-column count check in
        /// _startDragInProcAdorner does not record.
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
        /// Returns false, after reporting the problem, when the .asd data file beside the
        /// executable is missing or the import file has no header line. Otherwise returns true,
        /// even when the user declines to load a previous mapping.
        /// </summary>
        private bool _doStartup()
        {
            // NuForms Payer and payee must be initialized for a number of fields to function
            m_payer = new Payer();

            // Check to see that asd file is available
            string asdFile = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";
            if (!File.Exists(asdFile))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                MessageBox.Show("BratalinData.asd is missing.  Program cannot continue." + "\n\n" + asdFile, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            // Tax types are loaded for the filing year from the command line before any columns or
            // mappings are read.
            Bratalin.NuForms.AufInterop.TaxTypes.InitLoadSqlItems(m_year.ToString());

            // Columns must exist before a mapping is loaded, because _loadMappings checks the
            // mapping against them and resolves its column names through them.
            if (_loadImportFileColumns() == false)
            {
                return false;
            }

            // check to see if mapping file was specified in command line
            string carChosenMappingFilePath;
            var ofdlg = new OpenMappingFileDialog();
            // The mapping file is loaded only if the dialog returns true, its select-previous
            // option is checked, and the chosen file exists. The unsaved flag is cleared whenever
            // the dialog returns true.
            if (ofdlg.ShowDialog(m_mappingFilePath, out carChosenMappingFilePath, "employee"))
            {
                if (ofdlg.radBtnSelectPrevious.IsChecked == true && File.Exists(carChosenMappingFilePath))
                {
                    _loadMappings(carChosenMappingFilePath);
                }
                m_bMappingNotSaved = false;
            }

            // Both link texts contain the placeholder VENDORCODE, which is replaced by the
            // upper-cased vendor argument, or by an empty string when no vendor was given.
            dropZoneLayer.VendorLinkTextBlock.Text = dropZoneLayer.VendorLinkTextBlock.Text.Replace("VENDORCODE", m_vendor);
            staticLayer.VendorLinkTextBlock.Text = staticLayer.VendorLinkTextBlock.Text.Replace("VENDORCODE", m_vendor);
            return true;
        }

        /// <summary>
        /// Returns true when the caller may continue: after a successful save, or when the user
        /// answers No. Returns false for Cancel, or when the user chose Yes but then dismissed the
        /// save dialog.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            MessageBoxResult result = MessageBox.Show("Would you like to save a copy of mapping data?", "Importer", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
            if (result == MessageBoxResult.Yes)
            {
                if (saveMappingFile() == false)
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
        /// Writes the current mapping as a TDX file, under the section name W2ECONSENT_IMPORT, to
        /// the path the user picks; the dialog starts from the command-line mapping path. Returns
        /// the dialog result, so false means nothing was written and the unsaved flag is unchanged.
        /// </summary>
        public bool saveMappingFile()
        {
            var sdialog = new SaveMappingFileDialog();
            string theUsersMappingFilePath;
            bool result = sdialog.ShowDialog(m_mappingFilePath, out theUsersMappingFilePath, "employee");
            if (result == true)
            {
                // GenerateTdx reflects the drop zones and literals as they are at this moment.
                TdxFile file = Instance.GenerateTdx();
                TdxWriter writer = new TdxWriter();
                writer.Save(file, "W2ECONSENT_IMPORT", theUsersMappingFilePath);

                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK,
                    MessageBoxImage.Information);
                m_bMappingNotSaved = false;
            }
            return result;
        }

        /// <summary>
        /// Deletes the file chosen in the dialog. Returns false if the dialog is dismissed or
        /// File.Delete throws, and true after a successful delete. Mappings already loaded in the
        /// window stay as they are.
        /// </summary>
        public bool deleteMappingFile()
        {
            var sdialog = new DeleteMappingFileDialog();
            string filenameToBeDeleted;
            bool result = sdialog.ShowDialog(m_mappingFilePath, out filenameToBeDeleted, "1099");

            if (result == true)
            {
                try
                {
                    File.Delete(filenameToBeDeleted);
                }
                catch (Exception)
                {
                    MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return false;
                }
                MessageBox.Show("Mappings have been deleted.", "Delete Mapping", MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
            return result;
        }

        #region View mode
        /// <summary>
        /// Switching to Preview is refused, with a message and without changing m_viewMode, unless
        /// a drop zone whose simple property name is Tin holds at least one mapping. Clear and Open
        /// are disabled in Preview and enabled again in Mapping.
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
                if
                    (
                    !dropZoneLayer.DropZones
                        .Where(dz => dz.ViewModel.SimplePropertyName == "Tin" &&
                        dz.ViewModel.EmployeePropertyMappings.Count > 0).Any()
                    )
                {
                    MessageBox.Show("Preview mode is not available until employee Social Security Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Pagination runs inside _showPreviewInterface, so the preview is rebuilt from
                // m_employees each time Preview is entered.
                _showPreviewInterface();

                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }

            m_viewMode = viewMode;
        }

        private void _showMappingInterface()
        {
            dropZoneLayer.Visibility = Visibility.Visible;

            staticLayer.Visibility = Visibility.Collapsed;
            fieldLayer.Visibility = Visibility.Collapsed;
            navControl.Visibility = Visibility.Collapsed;
            SourceColumns.Visibility = Visibility.Visible;
            pnlNavHost.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
        }

        private void _showPreviewInterface()
        {
            // The navigation control is given fresh pages before the preview layers become
            // visible.
            _paginatePayees();

            dropZoneLayer.Visibility = Visibility.Collapsed;

            staticLayer.Visibility = Visibility.Visible;
            fieldLayer.Visibility = Visibility.Visible;
            navControl.Visibility = Visibility.Visible;
            SourceColumns.Visibility = Visibility.Collapsed;
            pnlNavHost.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
        }
        #endregion

        #region Load file and columns
        /// <summary>
        /// Reads only the header row, picks the delimiter, makes duplicate names unique, and
        /// rebuilds SourceColumns with one draggable control per column. A header with no tab is
        /// treated as comma-delimited; if it has no comma either, it becomes a single column.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader reader = new StreamReader(m_importFilePathName))
            {
                // An empty file makes ReadLine return null, and it is reported as a load failure.
                string headerRow = reader.ReadLine();
                if (headerRow == null)
                {
                    return false;
                }

                // Tab is tried first. A single resulting element means the header contains no tab.
                string[] columns = headerRow.Split("\t".ToCharArray());
                m_delimiter = '\t';

                if (columns.Length == 1)
                {
                    columns = headerRow.Split(",".ToCharArray());
                    m_delimiter = ',';

                    // For comma files, the header is read again through DelimitedDataReader, and
                    // the values of its first item replace the plain split. If the reader is at
                    // end of file straight away, the plain comma split is kept.
                    DelimitedDataReader readerForHeader = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
                    if (!readerForHeader.IsAtEof)
                    {
                        DelimitedLine line = readerForHeader.GetNextItem();
                        int count = line.Count;
                        string[] headers = new string[count];
                        for (int i = 0; i < count; i++)
                        {
                            var kvPair = line.ElementAt(i);
                            headers[i] = kvPair.Value;
                        }
                        columns = headers;
                    }
                    readerForHeader.Dispose();
                }
                int index = 0;
                // The counter advances as the ObservableCollection constructor enumerates the
                // query, so ColumnIndex runs 0, 1, 2 and so on in file order.
                var columnHeaders = new ObservableCollection<ImportColumn>
                (
                    from c in columns
                    select new ImportColumn
                    {
                        ColumnIndex = index++,
                        ColumnName = c
                    }
                );

                SourceColumns.Children.Clear();
                // Later duplicates get a numbered suffix and the first keeps its name. Example:
                // for headers Name, Id, Name, Name, the first Name finds three matches, so the
                // later two become Name (2) and Name (3). When the loop reaches those columns
                // their names are unique, so nothing else changes. Unique names matter because
                // mappings, TDX bindings and the compatibility check all match columns by name.
                foreach (ImportColumn column in columnHeaders)
                {
                    if (columnHeaders.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        int increment = 2;
                        for (int columnIndex = column.ColumnIndex + 1; columnIndex < columnHeaders.Count(); ++columnIndex)
                        {
                            var laterColumn = columnHeaders.ElementAt(columnIndex);
                            if (laterColumn.ColumnName == column.ColumnName)
                            {
                                laterColumn.ColumnName = laterColumn.ColumnName + " (" + increment.ToString() + ")";
                                ++increment;
                            }
                        }
                    }
                }

                // Each control's DataContext is its ImportColumn. GetImportColumns reads it back,
                // and the drag passes it as its data.
                foreach (ImportColumn column in columnHeaders)
                {
                    //  retrieve the control that will display the contents of the ImportColumn object
                    ImportColumnControl sourceColumn = new ImportColumnControl
                    {
                        DataContext = column,
                        Margin = new Thickness(5, 5, 5, 5)
                    };

                    //  create a custom Tooltip object to display when a mouse moves over the control
                    ToolTip tooltip = new ToolTip();
                    // The tooltip text is the column name after any duplicate suffix has been
                    // added.
                    tooltip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    tooltip.HorizontalOffset = 10;
                    tooltip.VerticalOffset = 10;

                    TextBlock txtBlock = new TextBlock();
                    txtBlock.Text = column.ColumnName;

                    tooltip.Content = txtBlock;

                    //  attach the tooltip to the control
                    sourceColumn.ToolTip = tooltip;

                    // A drag needs both handlers: the button-down handler records the start point
                    // that the move handler measures from.
                    sourceColumn.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    sourceColumn.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;

                    SourceColumns.Children.Add(sourceColumn);


                }
            }
            return true;
        }
        #endregion
        #region Import

        /// <summary>
        /// Reads every data row using the bindings of the given TDX and converts each row into an
        /// employee. For vendor PTW008, lines with no values are skipped; for any other vendor,
        /// every line yields an employee.
        /// </summary>
        private List<W2EConsentEmployee> _importEmployees(TdxFile tdxFile)
        {
            DelimitedDataReader reader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);


            var employees = new List<W2EConsentEmployee>();
            while (!reader.IsAtEof)
            {
                DelimitedLine line = reader.GetNextItem();

                if (m_vendor == "PTW008")
                {
                    if (line.Count > 0)
                    {
                        var emp = new DelimitedPayeeImportConverter<W2EConsentEmployee>().Convert(line, tdxFile.Bindings);
                        employees.Add(emp);
                    }
                }
                else
                {
                    var emp = new DelimitedPayeeImportConverter<W2EConsentEmployee>().Convert(line, tdxFile.Bindings);
                    employees.Add(emp);
                }
            }

            return employees;
        }

        /// <summary>
        /// Must run after the mappings change, because the grids, the preview and the AUF export
        /// all read m_employees rather than the drop zones.
        /// </summary>
        public void RefreshGrid()
        {
            TdxFile file = GenerateTdx();

            m_employees = _importEmployees(file);

            _fillGrids(file, m_employees);
        }
        #endregion

        #region Fill grid
        /// <summary>
        /// Builds the columns of both grids from the Payee bindings and shows one row per employee
        /// in each. A property with no binding still gets an empty column. A name ending in Items
        /// gets one column per matching binding, or none when no binding matches.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<W2EConsentEmployee> payees)
        {
            // Only bindings whose class name is Payee are used; GenerateTdx gives every binding it
            // creates that class name.
            List<DelimitedImportBinding> payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            GridView leftView = (GridView)leftGrid.View;
            leftView.Columns.Clear();

            GridView rightView = (GridView)rightGrid.View;
            rightView.Columns.Clear();

            // Names ending in Items match bindings by path prefix, so one entry can cover several
            // indexed paths; any other name must equal the binding path exactly.
            foreach (string propertyName in employeePropertyOrder.ToList())
            {
                List<DelimitedImportBinding> bindings = null;

                if (propertyName.EndsWith("Items"))
                {
                    bindings = payeeBindings
                        .Where(b => b.PropertyExpr.StartsWith(propertyName))
                        .OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    bindings = payeeBindings
                        .Where(b => b.PropertyExpr == propertyName)
                        .OrderBy(b => b.PropertyExpr).ToList();
                }
                //need to remove these tyu
                bindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));

                if (bindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                    {
                        _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                    }
                }
                else
                {
                    _addGridColumns(bindings);
                }
            }

            // Each row holds the employee and one value per Payee binding, keyed by
            // _getBindingName, which the cell templates from _addGridColumn bind to. The value is
            // formatted from the employee object, not read from the file column.
            var rows = payees.Select(p =>
            {
                var row = new W2EConsentGridRow
                {
                    Employee = p,
                };

                foreach (DelimitedImportBinding binding in payeeBindings)
                {
                    row.ColumnValues[_getBindingName(binding.PropertyExpr)] = _getEmployeeValue(p, binding.PropertyExpr);
                }

                return row;
            }).ToList();

            // Both grids receive the same list, so the two grids share each row object, which the
            // selection handlers rely on. A grid with no columns gets no data.
            leftGrid.DataContext = null;
            if (leftView.Columns.Count > 0)
            {
                leftGrid.DataContext = rows;
            }

            rightGrid.DataContext = null;
            if (rightView.Columns.Count > 0)
            {
                rightGrid.DataContext = rows;
            }
        }

        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (DelimitedImportBinding binding in bindings)
            {
                _addGridColumn(_getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }

        /// <summary>
        /// The cell template is built as XAML text and parsed at run time. With data, the TextBlock
        /// binds to ColumnValues indexed by the binding name; without data, it is blank. The
        /// negative margin pushes the border out past the cell's padding.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            string template = "";
            if (hasData == false)
            {
                template =
                @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }
            else
            {
                template =
                @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""{Binding ColumnValues[" + _getBindingName(propertyExpr) + @"]}""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }

            GridView leftView = (GridView)leftGrid.View;
            GridView rightView = (GridView)rightGrid.View;

            GridView targetView = null;
            // A path that names a top-level Payee property goes to the left grid. Any other path
            // goes to the right grid, including bracketed or slash paths, for which GetProperty
            // finds nothing.
            if (typeof(Payee).GetProperty(propertyExpr) != null)
            {
                targetView = leftView;
            }
            else
            {
                targetView = rightView;
            }

            targetView.Columns.Add
            (
                new GridViewColumn
                {
                    Header = heading,
                    CellTemplate = (DataTemplate)System.Windows.Markup.XamlReader.Parse(template)
                }
            );
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Keeps the right grid on the same row. In Preview, the selected row's Tin value is passed
        /// to navControl.SelectedSsn.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            rightGrid.SelectedItem = leftGrid.SelectedItem;
            if (m_viewMode == ViewModes.Mapping)
                return;

            var row = (W2EConsentGridRow)leftGrid.SelectedItem;
            if (row == null)
                return;
            var tin = row.ColumnValues["Tin"];

            navControl.SelectedSsn = tin;
        }

        /// <summary>
        /// Setting leftGrid.SelectedItem raises leftGrid_SelectionChanged, which sets the right
        /// grid to the same item. The round trip ends once both grids hold that item.
        /// </summary>
        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        /// <summary>
        /// A scroll in either grid copies that grid's vertical offset to the other, so rows stay
        /// aligned.
        /// </summary>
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
        /// When doSyncRightToLeft is true, the left grid is the source and the right grid the
        /// target; when it is false, the roles are reversed.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            var lhs = doSyncRightToLeft ? leftGrid : rightGrid;
            var rhs = doSyncRightToLeft ? rightGrid : leftGrid;

            ScrollViewer source = (ScrollViewer)_getScrollViewer(lhs);
            ScrollViewer target = (ScrollViewer)_getScrollViewer(rhs);

            target.ScrollToVerticalOffset(source.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree. It returns o itself if o is a ScrollViewer,
        /// otherwise the first ScrollViewer found among its descendants in child order, or null if
        /// there is none.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            if (o is ScrollViewer) { return o; }

            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = _getScrollViewer(System.Windows.Media.VisualTreeHelper.GetChild(o, i));

                if (child != null) { return child; }
            }

            return null;
        }

        /// <summary>
        /// A path with no brackets or slashes, such as Tin, is read directly. A path such as
        /// Coll[Sel=X]/Prop splits, with empty parts dropped, into Coll, Sel, X and Prop. It is
        /// then read from the collection element whose Sel value equals X.
        /// </summary>
        private string _getEmployeeValue(W2EConsentEmployee employee, string propertyExpr)
        {
            var splits = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (splits.Length == 1)
            {
                return typeof(W2EConsentEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }
            else
            {
                return _getCollectionValue(employee, splits[0], splits[1], splits[2], splits[3]);
            }
        }

        /// <summary>
        /// Uses reflection on any collection type that has a Count property and an indexer named by
        /// DefaultMemberAttribute. Elements are visited from index 0. The first one whose formatted
        /// selector value equals selection supplies the formatted value of propertyName; if none
        /// matches, the result is an empty string.
        /// </summary>
        private string _getCollectionValue(W2EConsentEmployee employee, string collectionName, string selectorProperty,
            string selection, string propertyName)
        {
            object coll = employee.GetType().GetProperty(collectionName).GetValue(employee, null);

            int count = (int)coll.GetType().GetProperty("Count").GetValue(coll, null);

            string indexerName = ((DefaultMemberAttribute)coll.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0]).MemberName;
            PropertyInfo indexer = coll.GetType().GetProperty(indexerName);

            for (int i = 0; i < count; ++i)
            {
                object element = indexer.GetValue(coll, new object[] { i });
                if (element.GetType().GetProperty(selectorProperty).GetValueAsNuFormFormattedString(element) == selection)
                {
                    return element.GetType().GetValueAsNuFormFormattedString(element, propertyName);
                }
            }

            return "";
        }

        /// <summary>
        /// Gives the key used for ColumnValues and for the cell binding. StateItems paths are
        /// reduced to the selection value plus the property name; other paths are used whole.
        /// </summary>
        private string _getBindingName(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemBindingName(propertyPath);
            }

            return propertyPath;
        }

        /// <summary>
        /// The split keeps empty parts, so a blank appears between ] and /. Example:
        /// StateItems[StateCode=X]/Amount gives StateItems, StateCode, X, an empty part, Amount, so
        /// the name is XAmount.
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            string[] parts = propertyPath.Split(new char[] { '[', ']', '=', '/' });

            return string.Format("{0}{1}", parts[2], parts[4]);
        }

        /// <summary>
        /// Headings for StateItems paths are built from the path itself; any other path must be a
        /// key of employeeColumnPrettyNames.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemHeader(propertyPath);
            }

            return employeeColumnPrettyNames[propertyPath];
        }

        /// <summary>
        /// Uses the same split as _getStateItemBindingName. Example:
        /// StateItems[StateCode=X]/StateId gives the heading X State ID, while a path ending in
        /// /Amount gives X Amount.
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            string[] parts = propertyPath.Split(new char[] { '[', ']', '=', '/' });

            string tail = parts[4];
            if (tail == "StateId")
            {
                tail = "State ID";
            }

            return string.Format("{0} {1}", parts[2], tail);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }
        #endregion

        /// <summary>
        /// Builds the TDX from the current window state. It adds one column per source control,
        /// with its index and possibly suffixed name. Then it adds one binding per drop-zone
        /// mapping that has columns, in employeePropertyOrder. Last, it adds one literal binding
        /// per Literals entry. The same result is used for saving and for re-importing.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            var gnrtTDx = new TdxFile();

            foreach (ImportColumn col in GetImportColumns())
            {
                gnrtTDx.Columns.Add(new DelimitedColumn { ColumnIndex = col.ColumnIndex, ColumnName = col.ColumnName });
            }

            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            // Mappings left with no columns are dropped, so each binding written has a source
            // column.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);

            // _sortMappings also drops any mapping whose path is not in employeePropertyOrder.
            mappings = _sortMappings(mappings);

            foreach (EmployeePropertyColumnMappings m in mappings)
            {
                gnrtTDx.Bindings.Add(_getTdxBinding(m));
            }

            foreach (Literal literal in Literals)
            {
                gnrtTDx.Bindings.Add(new DelimitedImportBinding()
                {
                    PropertyExpr = literal.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource { Value = literal.LiteralValue }
                });
            }
            return gnrtTDx;
        }

        /// <summary>
        /// Walks the order list and keeps, for each name, the one mapping with exactly that path.
        /// SingleOrDefault throws InvalidOperationException if two mappings share a path. Example:
        /// mappings for Tin and FirstName come out as FirstName, then Tin.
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

            return sortedMappings;
        }

        /// <summary>
        /// Selects the mappings whose path starts with collectionName and orders them by the third
        /// non-empty split part, the selection value, transformed by compareFunc when one is given.
        /// Example: Coll[Sel=B]/P and Coll[Sel=A]/P come out with A first.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return
            (
                from m in mappings
                where m.PropertyPath.StartsWith(collectionName)
                orderby compareFunc != null
                    ? compareFunc(m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2])
                    : m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2]
                select m
            ).ToList();
        }

        /// <summary>
        /// An Addition mapping becomes a sum over all its columns. Any other type binds only to the
        /// first column, so later columns are not used. GenerateTdx, the only caller, has already
        /// removed mappings with no columns.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = _getTdAdditionBinding(mapping.ImportColumns)
                };
            }
            else
            {
                return new DelimitedImportBinding
                    ()
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = new DelimColumnDataSource
                        ()
                    {
                        ColumnName = mapping.ImportColumns[0].ColumnName
                    }
                };
            }
        }

        /// <summary>
        /// Each column becomes an operand, in the order the mapping lists them.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            DelimAdditionDataSource ds = new DelimAdditionDataSource();
            foreach (ImportColumn col in columns)
            {
                ds.Operands.Add(new DelimColumnDataSource() { ColumnName = col.ColumnName });
            }

            return ds;
        }

        /// <summary>
        /// A drag starts only when the left button is held, no drag is running, and the pointer has
        /// moved further than the system drag threshold in either direction from the press point.
        /// Both points are window-relative, from GetPosition(null).
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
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

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Turns off the default drag cursors; the adorner in the adorner layer shows the dragged
        /// column instead.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Once DragLeave has marked the pointer as outside the window content, the next query
        /// cancels the drag.
        /// </summary>
        private void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        /// <summary>
        /// DragLeave also fires when the pointer moves between child elements. So only an event
        /// whose original source is the scope element itself, with the pointer outside its content
        /// bounds, counts as leaving. Any event from the scope element also hides the drop
        /// highlight.
        /// </summary>
        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            if (e.OriginalSource == m_dragScope)
            {
                Point p = e.GetPosition(m_dragScope);
                Rect r = System.Windows.Media.VisualTreeHelper.GetContentBounds(m_dragScope);
                if (!r.Contains(p))
                {
                    m_dragHasLeftScope = true;
                    e.Handled = true;
                }
                dropHighlight.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Moves the adorner with the pointer and highlights the drop zone under it. The highlight
        /// is not hidden when the pointer is over no zone; it is hidden on leave and when the drag
        /// ends.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                if (m_isDragging)
                {
                    var dropZones = dropZoneLayer.FindChildren<DropZoneBox>().ToList();

                    Rect dropZoneRect = default(Rect);
                    // The lambda writes dropZoneRect for each zone it tests. FirstOrDefault stops
                    // at the first hit, so afterwards the variable holds that zone's rectangle in
                    // dropZoneLayer coordinates. When nothing matches, it holds the last zone's
                    // rectangle, but it is not used.
                    DropZoneBox active = dropZones.Where
                    (
                        dz =>
                        {
                            dropZoneRect = new Rect
                            (
                                dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)),
                                new Size(dz.ActualWidth, dz.ActualHeight)
                            );

                            return dropZoneRect.Contains(args.GetPosition(dropZoneLayer));
                        }
                    ).FirstOrDefault();

                    if (active != null)
                    {
                        dropHighlight.Margin = new Thickness(dropZoneRect.Left, dropZoneRect.Top, 0, 0);
                        dropHighlight.Width = dropZoneRect.Width;
                        dropHighlight.Height = dropZoneRect.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Sets up a drag inside the main window content. It enables dropping, hooks the feedback,
        /// drag-over, leave and query handlers, and adds an adorner for the dragged control.
        /// DoDragDrop blocks until the drop or cancel completes, and then each of these changes is
        /// undone.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            // The scope is the content of Application.Current.MainWindow, which may be a different
            // window from this one.
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;

            bool previousAllowDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;

            GiveFeedbackEventHandler dragSourceFeedback = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            this.SourceColumns.GiveFeedback += dragSourceFeedback;

            DragEventHandler dragScopeOver = new DragEventHandler(MainWindow_DragOver);
            m_dragScope.PreviewDragOver += dragScopeOver;

            DragEventHandler dragLeave = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += dragLeave;

            QueryContinueDragEventHandler queryContinue = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryContinue;

            m_adorner = new DragAdorner(m_dragScope, sender as UIElement, true, 0.5, e.GetPosition(sender as UIElement));
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(m_adorner);

            m_isDragging = true;
            m_dragHasLeftScope = false;

            // The total number of mapped columns across all drop zones is counted before and after
            // the drag. Any difference marks the mapping as unsaved.
            List<EmployeePropertyColumnMappings> mps = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in dropZoneLayer.DropZones)
            {
                mps.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int beforeCount = mps.Sum(m => m.ImportColumns.Count);
            mps.Clear();

            // The drag data is the ImportColumn bound to the source control, and Move is the only
            // effect offered.
            DragDrop.DoDragDrop
            (
                this.SourceColumns,
                ((FrameworkElement)sender).DataContext,
                System.Windows.DragDropEffects.Move
            );

            // Restores the earlier AllowDrop value and removes the adorner and the handlers, so
            // the next drag starts from the same state.
            m_dragScope.AllowDrop = previousAllowDrop;

            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;

            this.SourceColumns.GiveFeedback -= dragSourceFeedback;
            m_dragScope.DragLeave -= dragLeave;
            m_dragScope.QueryContinueDrag -= queryContinue;
            m_dragScope.PreviewDragOver -= dragScopeOver;

            m_isDragging = false;

            foreach (var dropZone in dropZoneLayer.DropZones)
            {
                mps.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int afterCount = mps.Sum(m => m.ImportColumns.Count);

            if (beforeCount != afterCount)
            {
                m_bMappingNotSaved = true;
            }
            dropHighlight.Visibility = Visibility.Collapsed;
        }

        #region Preview pane

        /// <summary>
        /// Parses the embedded form definition and the export bindings, and exports every employee
        /// in m_employees into a form for the payer. It then hands that form, the field layer and
        /// the left grid to the navigation control.
        /// </summary>
        private void _paginatePayees()
        {
            var formDef = new FormDefinitionReader().Parse(Properties.Resources.W2_ECONSENT_IMPORT_2010_nuform_formdefinition);

            var payeeToFormExportBindings = new PayeeToFormExportBindingsFileReader().Parse(Properties.Resources.W2_ECONSENT_IMPORT_2010_nuform_history_export_bindings);

            var form = new W2EConsentEmployeeToFormExporter(m_payer, payeeToFormExportBindings, formDef).ExportPayees(m_employees);

            navControl.Initialize(form, fieldLayer, leftGrid);
        }
        #endregion

        #region Command events
        /// <summary>
        /// Opens the view-mode menu below the button on a mouse click, with the checked item
        /// matching the current mode.
        /// </summary>
        private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
        {
            mnuMappingMode.IsChecked = (m_viewMode == ViewModes.Mapping);
            mnuPreviewMode.IsChecked = (m_viewMode == ViewModes.Preview);

            cmdViewMode.ContextMenu.PlacementTarget = cmdViewMode;
            cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            System.Windows.Controls.ContextMenuService.SetPlacement(cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);
            cmdViewMode.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Handling the context-menu opening event stops a right-click from opening the menu, so it
        /// opens only through cmdViewMode_Click.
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
        /// Only a Yes answer clears the mappings of all drop zones and the literals, which also
        /// resets the unsaved flag.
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
        /// Completes the mapping. It needs a mapping for Tin and offers to save unsaved mappings.
        /// It then exports m_employees as AUF records appended to the output file, marks the
        /// mapping complete, and shuts down with exit code 1.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            if
            (
                !dropZoneLayer.DropZones
                    .Where(dz => dz.ViewModel.SimplePropertyName == "Tin" &&
                    dz.ViewModel.EmployeePropertyMappings.Count > 0).Any()
            )
            {
                MessageBox.Show("Cannot perform Mapping Complete until Employee Social Security Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Cancelling the save prompt keeps the window open before anything is written.
            if (m_bMappingNotSaved == true)
            {
                if (saveMappingDataPrompt() == false)
                {
                    return;
                }
                m_bMappingNotSaved = false;
            }

            // Exports m_employees as it was after the last RefreshGrid, not the drop zones
            // directly.
            Bratalin.NuForms.AufInterop.AufFile aufFile = new Bratalin.NuForms.AufInterop.W2EConsentEmployeeToAufExporter(m_payer, m_year).ExportPayees(m_employees);

            // The file is opened in append mode, so records go after any existing content.
            using (StreamWriter writer = new StreamWriter(m_aufFilePathName, true))
            {
                foreach (Bratalin.NuForms.AufInterop.AufRecord record in aufFile.Records)
                {
                    // Records of type CMP are skipped. Each other record is written as its type,
                    // then fields 1 up to its largest numeric key, each after a tab, with missing
                    // keys left empty, then a newline. Example: type R with keys 1 and 3 holding a
                    // and c gives R, tab, a, tab, tab, c, newline.
                    if (record.RecordType != "CMP")
                    {
                        writer.Write(record.RecordType);
                        // Every key must parse as an integer, or Convert.ToInt32 throws
                        // FormatException; a record with no keys makes Max throw
                        // InvalidOperationException.
                        for (int i = 1, max = record.Max(kv => Convert.ToInt32(kv.Key)); i <= max; ++i)
                        {
                            writer.Write("\t");
                            if (record.ContainsKey(i.ToString()))
                            {
                                writer.Write(record[i.ToString()]);
                            }
                        }
                        writer.Write("\n");
                    }
                }

            }
            // The flag is set first so Window_Closing skips its confirmation question during
            // shutdown.
            m_bMappingComplete = true;
            Application.Current.Shutdown(1);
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
        /// Loads any .tdx file the user picks, without the mapping-file dialog; _loadMappings still
        /// rejects it if its columns differ from the current import file.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Filter = "TDX Files|*.tdx||";
            ofd.Title = "Open Mappings File";

            bool? result = ofd.ShowDialog();
            if (!result.HasValue || !result.Value)
            {
                return;
            }

            _loadMappings(ofd.FileName);
        }

        /// <summary>
        /// Switches to another import file. All mappings are cleared first, because they match
        /// columns by the old file's names. The source columns are then rebuilt, and m_delimiter is
        /// chosen again from the new header.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Filter = "Files|*.*||";
            ofd.Title = "Open Tab-Delimited File";

            bool? result = ofd.ShowDialog();
            if (!result.HasValue || !result.Value)
            {
                return;
            }
            m_importFilePathName = ofd.FileName;

            _clearMappings(dropZoneLayer.DropZones);
            _loadImportFileColumns();
        }

        public List<DropZoneBox> GetDropZones()
        {
            return dropZoneLayer.DropZones;
        }

        /// <summary>
        /// Returns the ImportColumn objects behind the source controls in display order, which is
        /// file order.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
        }

        #endregion

        #region Mappings
        /// <summary>
        /// Clears the mappings of every given drop zone, removes all literals, and marks the
        /// mapping as saved.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (DropZoneBox dz in dropZones)
            {
                // remove all mappings
                W2EConsentMappingSupport.ClearEmployeePropertyMappings(dz);
            }
            Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Removes the first bracketed part so that an indexed path matches the generic path a drop
        /// zone lists. Example: Coll[Sel=X]/Prop becomes Coll/Prop, and Tin stays Tin.
        /// SingleOrDefault returns null when no zone lists the path and throws if two zones do.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            int index = propertyExpr.IndexOf("[", StringComparison.Ordinal);
            if (index != -1)
            {
                int end = propertyExpr.IndexOf("]", index + 1, StringComparison.Ordinal);
                if (end != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, index) + propertyExpr.Substring(end + 1);
                }
            }
            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Replaces the current mappings with those in a TDX file. It stops with a message if the
        /// file cannot be read or its column names differ from the loaded import file. Otherwise it
        /// clears everything, then rebuilds a drop-zone mapping for each binding, or a literal for
        /// a path that no drop zone lists.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));
            List<ImportColumn> fileColumns = Instance.GetImportColumns();

            TdxFile tdxFile = null;
            try
            {
                // Any exception from reading or parsing is reported as the file not being
                // available.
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

            List<DropZoneBox> dropZones = dropZoneLayer.DropZones;

            // Clearing also resets the unsaved flag, so a mapping just loaded counts as saved.
            _clearMappings(dropZones);

            foreach (DelimitedImportBinding binding in tdxFile.Bindings)
            {
                DropZoneBox dz = _findPropertyDropZone(dropZones, binding.PropertyExpr);

                if (dz == null)
                {
                    // A binding with no drop zone is cast to a literal source; the cast throws
                    // InvalidCastException if the binding refers to a column instead.
                    string literalValue = ((DelimLiteralDataSource)binding.BindTo).Value;

                    Literals.Add(new Literal { PropertyPath = binding.PropertyExpr, LiteralValue = literalValue });
                    continue;
                }

                var propMapping = new EmployeePropertyColumnMappings
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr
                };

                // The mapping is added to the drop zone before its columns; each column is then
                // attached through W2EConsentMappingSupport.AddColumnToMapping.
                dz.ViewModel.EmployeePropertyMappings.Add(propMapping);

                var inputCols = new List<ImportColumn>();
                if (propMapping.DataSourceType == DataSourceType.Addition)
                {
                    // Columns are looked up by name with Single, which needs exactly one match.
                    // _loadImportFileColumns makes the names unique, and the compatibility check
                    // has already confirmed that each name exists.
                    inputCols.AddRange
                    (
                        ((DelimAdditionDataSource)binding.BindTo).Operands
                            .OfType<DelimColumnDataSource>()
                        .Select(cds => fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single())
                    );
                }
                else
                {
                    inputCols.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource) binding.BindTo).ColumnName).Single());
                }

                foreach (ImportColumn col in inputCols)
                {
                    W2EConsentMappingSupport.AddColumnToMapping(dz, propMapping, col);
                }
            }
        }

        /// <summary>
        /// Compatible means the same number of columns and the same set of names, in any order.
        /// Example: a file with A, B and a TDX with B, A passes; a file with A, B and a TDX with A,
        /// C fails the name check.
        /// </summary>
        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            List<string> fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();

            // Count must match
            if (fileColumnNames.Count != tdxFile.Columns.Count)
            {
                return false;
            }

            List<string> tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();

            // fileColumnNames items are all in tdxColumns
            if (fileColumnNames.Where(fc => !tdxColumns.Contains(fc)).Any())
            {
                return false;
            }

            // tdxColumns items are all in fileColumnNames
            if (tdxColumns.Where(fc => !fileColumnNames.Contains(fc)).Any())
            {
                return false;
            }
            return true;
        }
        #endregion

        #region other stuff
        /// <summary>
        /// Shows the welcome text the first time the window is activated, with vendor-specific
        /// wording for the two known vendor codes.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (!m_bWelcomeDisplayed)
            {
                m_bWelcomeDisplayed = true;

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

                if (m_vendor == "BGT048") 
                {
                    msg = "Welcome to the mapping step of the Electronic Filing Solutions.\n\n" +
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
                    msg = "Welcome to the mapping step of the Ledgerwise Books 1099 Service.\n\n" +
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
                MessageBox.Show(msg, "Importer", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Before completion, the user must confirm closing, and No cancels. After Yes, unsaved
        /// mappings are offered for saving, and cancelling that keeps the window open; otherwise
        /// the process exits with code 0. After completion, only unsaved mappings bring up the save
        /// prompt.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (m_bMappingComplete == false)
            {
                string msg = "Are you sure you want to close the mapping tool?" + "\n\n" +
                    "Closing the mapping tool will end the process.  If you\n" +
                    "meant to go to the next step, click the mapping complete\n" +
                    "button on the tool bar at the top.";

                MessageBoxResult result =
                    MessageBox.Show(msg, "Importer", MessageBoxButton.YesNo, MessageBoxImage.Information);

                if (result == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved == true)
                    {
                        if (saveMappingDataPrompt() == false)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                if (e.Cancel == false)
                {
                    // Environment.Exit ends the process at once, so the normal window-close
                    // sequence does not continue.
                    System.Environment.Exit(0);
                    return;
                }
            }
            else if (m_bMappingNotSaved == true)
            {
                if (saveMappingDataPrompt() == false)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Unlike startup, this loads the chosen file whenever it exists, without checking the
        /// select-previous option. The out variable currentworkingDirectory receives the path that
        /// is loaded.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            var ofdlg = new OpenMappingFileDialog();
            string currentworkingDirectory;
            if (ofdlg.ShowDialog(m_mappingFilePath, out currentworkingDirectory, "employee"))
            {
                if (File.Exists(currentworkingDirectory))
                {
                    _loadMappings(currentworkingDirectory);
                }

                m_bMappingNotSaved = false;
            }
        }

        /// <summary>
        /// Opens the compiled help file in the startup folder at a fixed topic id; nothing happens
        /// when the file is missing.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string mapContextId = "53";

            string helpFileName = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";


            FileInfo fileInfo1 = new FileInfo(helpFileName);
            if (fileInfo1.Exists)
                System.Windows.Forms.Help.ShowHelp(null, helpFileName, System.Windows.Forms.HelpNavigator.TopicId, mapContextId);
        }

        /// <summary>
        /// Until the user resizes the window, each layout pass sets its width to the navigation
        /// panel plus the drop zone layer plus 50 units.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (m_bSizeChanged == false)
            {
                Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        /// <summary>
        /// Size changes before the welcome message, such as the automatic width changes during
        /// startup, do not stop the automatic width.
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
