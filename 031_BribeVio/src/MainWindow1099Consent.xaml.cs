/*
 * Lets a user map the columns of a tab- or comma-delimited import file onto the properties of an
 * e-consent recipient, preview the result as filled form pages, and then append the mapped records
 * to the tab-separated file named by the "auf" argument. The constructor reads the command line
 * and loads the payer from the PYR line of that file. It then builds one draggable control per
 * header column and can load a saved mapping before filling the two grids. Mapping state lives in
 * the drop zones' view models and in the Literals list, and GenerateTdx turns both into a TdxFile
 * of bindings that drives the grid import, saving and the final export. The flags
 * m_bMappingNotSaved and m_bMappingComplete decide which prompts appear on save, on completion and
 * on closing. Drag handlers are attached only for the length of each DoDragDrop call and are
 * removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.ObjectModel;
using System.IO;
using Bratalin.NuForms;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.T99EConsent;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.AufInterop;
using Microsoft.Win32;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindow1099EConsent.xaml
    /// </summary>
    public partial class MainWindow1099EConsent : Window
    {
        /// <summary>
        /// Set by the constructor to the window being built. Other classes use it to reach the
        /// window, and saveMappingFile and _loadMappings call back through it too.
        /// </summary>
        public static MainWindow1099EConsent Instance { get; set; }

        /// <summary>
        /// A fixed value bound to a property path in place of an import column. It is collected by
        /// _loadMappings for bindings that have no matching drop zone, and GenerateTdx emits it
        /// again as a literal binding.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        /// <summary>
        /// _clearMappings replaces this list with a new empty one rather than emptying it, so a
        /// reference taken earlier keeps the old entries.
        /// </summary>
        public List<Literal> Literals { get; set; }

        /// <summary>
        /// Mapping shows the drop zones and the source column list. Preview shows the static form,
        /// the filled fields and the page navigator.
        /// </summary>
        private enum ViewModes { Mapping, Preview };
        /// <summary>
        /// Set in the constructor to the T99EConsent order list. It fixes the order of the grid
        /// columns in _fillGrids and of the bindings in _sortMappings.
        /// </summary>
        private List<string> employeePropertyOrder;
        /// <summary>
        /// Header texts looked up by property name in _getColumnHeader.
        /// </summary>
        private Dictionary<string, string> employeeColumnPrettyNames;

        /// <summary>
        /// Built in _doStartup from the company fields and passed to both the form exporter and the
        /// record exporter.
        /// </summary>
        private Payer m_payer;
        /// <summary>
        /// Set from the "data" argument and replaced by mnuLoadImportFile_Click. Each RefreshGrid
        /// reads this whole file again.
        /// </summary>
        private string m_importFilePathName = "";
        /// <summary>
        /// Path given by the "auf" argument. It is read for the PYR line at startup and appended to
        /// when the mapping is completed.
        /// </summary>
        private string m_aufFilePathName = "";
        /// <summary>
        /// Default path handed to the open, save and delete mapping dialogs.
        /// </summary>
        private string m_mappingFilePath = "";
        /// <summary>
        /// The company fields are filled by _loadCompanyPayerInfo and stay empty if the auf file
        /// has no PYR line.
        /// </summary>
        private string m_CompanyName = "";
        private string m_CompanyAddress1 = "";
        private string m_CompanyAddress2 = "";
        private string m_CompanyCity = "";
        private string m_CompanyState = "";
        private string m_CompanyZip = "";
        private string m_CompanyEin = "";
        /// <summary>
        /// Upper-cased vendor code from the command line. It selects the window title and welcome
        /// text, and it is substituted into the vendor link text of both layers.
        /// </summary>
        private string m_vendor = "";
        public string m_logFilePathName = "";

        /// <summary>
        /// Recipients read by the last RefreshGrid. Preview pagination and the record export both
        /// use this list, not the current mapping.
        /// </summary>
        private List<T99EConsentEmployee> m_employees;
        private ViewModes m_viewMode;
        /// <summary>
        /// Chosen by _loadImportFileColumns (tab, or comma when the header has no tab). It must be
        /// set before _importEmployees runs.
        /// </summary>
        private char m_delimiter;
        /// <summary>
        /// Filing year from the "year" argument. Zero means it was not given, and startup stops.
        /// </summary>
        private int m_year;

        /// <summary>
        /// Property names must match the employee type's properties and the keys of the pretty-name
        /// dictionary below, because _getColumnHeader indexes that dictionary directly. None of the
        /// six names ends with "Items", so _fillGrids treats every one as a plain property.
        /// </summary>
        private List<string> T99EConsent_employeePropertyOrder = new List<string> {
            "FirstName",
            "MiddleInitial",
            "LastName",
            "CompanyName",
            "E1099Email",
            "Rin"
        };

        /// <summary>
        /// Keys must cover every name in the order list above. A missing key makes _fillGrids throw
        /// KeyNotFoundException when it adds that column.
        /// </summary>
        private Dictionary<string, string> T99EConsent_employeeColumnPrettyNames = new Dictionary<string, string> {
            {"FirstName", "First Name"},
            {"MiddleInitial", "Middle Name"},
            {"LastName", "Last Name"},
            {"CompanyName", "Company Name"},
             {"E1099Email", "Email"},
            {"Rin", "Taxpayer ID Num"},
        };

        /// <summary>
        /// Makes sure the welcome box is shown only once per window. It also tells
        /// Window_SizeChanged when startup sizing is over.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// Set when drops change the number of mapped columns, or by SetMappingNotSaved. It is
        /// cleared by a successful save, by clearing mappings and by accepting the open-mapping
        /// dialog. While it is set, completing or closing asks whether to save.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// When true, Window_Closing skips the "are you sure" prompt. It is set just before each
        /// programmatic shutdown.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Becomes true after the first size change that follows the welcome box. From then on
        /// Window_LayoutUpdated stops setting the width.
        /// </summary>
        private bool m_bSizeChanged = false;
        /// <summary>
        /// True only while _doStartup and the first RefreshGrid run inside the constructor. It is
        /// public, so other classes can read it.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        /// <summary>
        /// Pointer position in window coordinates at the last left-button press on a source column.
        /// Mouse moves are measured from it to decide when a drag starts.
        /// </summary>
        private Point m_startPoint;
        /// <summary>
        /// True while DoDragDrop is running. It blocks a second drag from starting and lets
        /// MainWindow_DragOver highlight drop zones.
        /// </summary>
        private bool m_isDragging;
        /// <summary>
        /// The floating image of the dragged column. It exists only during a drag.
        /// </summary>
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;
        /// <summary>
        /// The main window's content element, to which the drag handlers are attached for the
        /// length of a drag.
        /// </summary>
        private FrameworkElement m_dragScope;
        /// <summary>
        /// Set once the pointer leaves the scope's content bounds, which makes
        /// dragScope_QueryContinueDrag cancel the drag.
        /// </summary>
        private bool m_dragHasLeftScope;

        /// <summary>
        /// The order of steps matters: read and log the arguments, check the required ones, load
        /// the payer, run startup (data file, tax types, import columns, optional saved mapping),
        /// and only then fill the grids.
        /// </summary>
        public MainWindow1099EConsent()
        {
            // Set first, because _loadMappings, which can run from _doStartup below, calls
            // Instance.GetImportColumns.
            Instance = this;

            // Created before startup because _loadMappings adds to it and GenerateTdx enumerates
            // it during the first RefreshGrid.
            Literals = new List<MainWindow1099EConsent.Literal>();
            InitializeComponent();

            // Keeps the window no wider or taller than the primary screen, whatever size the XAML
            // gives it.
            if (this.Width > SystemParameters.PrimaryScreenWidth)
                this.Width = SystemParameters.PrimaryScreenWidth;

            if (this.Height > SystemParameters.PrimaryScreenHeight)
                this.Height = SystemParameters.PrimaryScreenHeight;

            // Starts in Mapping mode. That branch needs no Rin mapping, so it always succeeds
            // here.
            _setViewMode(ViewModes.Mapping);

            employeePropertyOrder   = T99EConsent_employeePropertyOrder;
            employeeColumnPrettyNames = T99EConsent_employeeColumnPrettyNames;

            // Fills the static option table of Utility.CommandLine. Each argument is split at '=',
            // dashes are removed from the key, and quotes are trimmed from the value. The values
            // used below come from the tokenizer instead.
            Utility.CommandLine.Parse(Environment.GetCommandLineArgs());
            var commandLineTokenizer = new CommandLineTokenizer();

            Console.WriteLine("Command Line Arguments:");
            commandLineTokenizer.Tokenize(Environment.CommandLine);
            // Each pair is echoed to the console. "year" is matched exactly, while the other keys
            // are compared in lower case, so "AUF=" and "auf=" act the same. A year value that is
            // not numeric makes Convert.ToInt32 throw.
            foreach (var arg in commandLineTokenizer.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine($"   {arg.Key} = {arg.Value}");

                if (arg.Key == "year")
                    m_year = Convert.ToInt32(arg.Value);
                else if (arg.Key.ToLower() == "auf")
                {
                    m_aufFilePathName = arg.Value;
                    // Whitespace is trimmed before the quotes, so a value such as ` "in.auf" `
                    // becomes in.auf. Quotes inside the value are kept.
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart(new char[] { '"' });
                    m_aufFilePathName= m_aufFilePathName.TrimEnd(new char[] { '"' });
                }
                else if (arg.Key.ToLower() == "data")
                {
                    m_importFilePathName = arg.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart(new char[] { '"' });
                    m_importFilePathName = m_importFilePathName.TrimEnd(new char[] { '"' });
                }
                else if (arg.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = arg.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart(new char[] { '"' });
                    m_mappingFilePath = m_mappingFilePath.TrimEnd(new char[] { '"' });
                }
                else if (arg.Key.ToLower() == "vendor")
                {
                    m_vendor = arg.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart(new char[] { '"' });
                    m_vendor = m_vendor.TrimEnd(new char[] { '"' });
                    // Upper-casing lets the exact comparisons with the vendor codes elsewhere
                    // match whatever case was typed.
                    m_vendor = m_vendor.ToUpper();
                    

                }
                else if (arg.Key.ToLower() == "log")
                {
                    m_logFilePathName = arg.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart(new char[] { '"' });
                    m_logFilePathName = m_logFilePathName.TrimEnd(new char[] { '"' });

                    // The log file takes effect as soon as this argument is seen. Only arguments
                    // that come earlier are echoed to the console alone, and all the LogWriter
                    // calls below go to this file.
                    LogWriter.SetLogFile(m_logFilePathName);
                }
            }


            LogWriter.LogWriteInfo("================================================================================ ");
            LogWriter.LogWriteInfo($"[MappingTool] Starting MappingTool");
            LogWriter.LogWriteInfo($"[MappingTool] {$"year"} = {m_year}");
            LogWriter.LogWriteInfo($"[MappingTool] {$"auf"} = {m_aufFilePathName}");
            LogWriter.LogWriteInfo($"[MappingTool] {$"data"} = {m_importFilePathName}");
            LogWriter.LogWriteInfo($"[MappingTool] {$"mapping"} = {m_mappingFilePath}");
            LogWriter.LogWriteInfo($"[MappingTool] {$"vendor"} = {m_vendor}");

            // Year, auf path, data path and mapping path are required. Vendor and log are
            // optional.
            if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
            {
                LogWriter.LogWriteError($"[MappingTool] Command line parameters are incomplete");
                MessageBox.Show("Command line parameters are incomplete", "1099 Importer", MessageBoxButton.OK, MessageBoxImage.Error);
                // Marked complete so that Window_Closing, if it runs during this shutdown, does
                // not ask for confirmation.
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }

            if (m_vendor == "BGT048")
            {
                Instance.Title = "Electronic Filing Solutions";
            }
            else if (m_vendor == "PTW008")
            {
                Instance.Title = "Northwind Ledger 1099 Service";
            }

            // Must run before _doStartup, which copies the company fields into m_payer. It throws
            // if the auf path does not exist.
            _loadCompanyPayerInfo();
            m_bInitialLoadInProgress = true;
            // Startup returns false when the data file is missing, when the tax types cannot be
            // set up before the columns load, or when the import file is empty. In each case the
            // application is asked to shut down with exit code 1.
            if (!_doStartup())
            {
                LogWriter.LogWriteError($"[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }
            // Builds the grids from whatever mapping startup produced. With no mapping loaded,
            // each grid column is empty.
            RefreshGrid();
            m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Lets other classes mark the mapping as changed, so the save prompts appear on completion
        /// and on close.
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
        /// The import columns are loaded before any saved mapping, because _loadMappings checks the
        /// mapping file against them. It returns false if the data file or the import header is
        /// missing.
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

            // BaseDirectory is simply joined to the file name, so the .asd data file must sit in
            // the application's base directory.
            var bratalinDataFile = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";
            if (!File.Exists(bratalinDataFile))
            {
                LogWriter.LogWriteError($"[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                MessageBox.Show("BratalinData.asd is missing.  Program cannot continue." + "\n\n" + bratalinDataFile, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Loads the tax type table for the filing year passed as a string.
            TaxTypes.InitLoadSqlItems(m_year.ToString());

            if (!_loadImportFileColumns())
                return false;

            string mappingFileName;
            var dlg = new BribeVio.Support.OpenMappingFileDialog();
            // A mapping is loaded only if the user picks the "select previous" option and the
            // chosen file exists. Whenever the dialog is accepted, the mapping counts as saved.
            if (dlg.ShowDialog(m_mappingFilePath, out mappingFileName, "recipient"))
            {
                if ((dlg.radBtnSelectPrevious.IsChecked == true) && File.Exists(mappingFileName))
                {
                    _loadMappings(mappingFileName);
                }
                m_bMappingNotSaved = false;
            }

            // Puts the vendor code in place of the VENDORCODE token in both link texts. With no
            // vendor given, the token is replaced by an empty string.
            dropZoneLayer.VendorLinkTextBlock.Text = dropZoneLayer.VendorLinkTextBlock.Text.Replace("VENDORCODE", m_vendor);
            staticLayer.VendorLinkTextBlock.Text = staticLayer.VendorLinkTextBlock.Text.Replace("VENDORCODE", m_vendor);
           

            return true;
        }

        /// <summary>
        /// Returns false on Cancel, or on Yes when the save dialog is then declined. No returns
        /// true without saving, so callers go on with the unsaved mapping.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
                var promptResult = MessageBox.Show("Would you like to save a copy of mapping data?",
                    "Importer", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
                if (promptResult == MessageBoxResult.Yes)
                {
                    if (!saveMappingFile())
                        return false;
                }
                else if (promptResult == MessageBoxResult.Cancel)
                    return false;
            return true;
        }

        /// <summary>
        /// Builds the TDX from the current drop zones and literals and writes it under the
        /// "T99ECONSENT_IMPORT" tag. The flag is cleared only when the dialog is accepted, and the
        /// result is the dialog's answer.
        /// </summary>
        public bool saveMappingFile()
        {
            string mappingFileName;
            var dlg = new BribeVio.Support.SaveMappingFileDialog();
            bool answer = dlg.ShowDialog(m_mappingFilePath, out mappingFileName, "recipient");
            if (answer == true)
            {
                var tdxFile = Instance.GenerateTdx();
                var writer = new TdxWriter();
                writer.Save(tdxFile, "T99ECONSENT_IMPORT", mappingFileName);
                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                m_bMappingNotSaved = false;
            }

            return answer;
        }

        /// <summary>
        /// Returns false when the file cannot be deleted, and otherwise returns the dialog's
        /// answer. File.Delete does not throw for a file that does not exist, so that case still
        /// reports success.
        /// </summary>
        public bool deleteMappingFile()
        {
            string mappingFileName;
            var dlg = new BribeVio.Support.DeleteMappingFileDialog();
            bool answer = dlg.ShowDialog(m_mappingFilePath, out mappingFileName, "1099");
            if (answer == true)
            {
                try
                {
                    File.Delete(mappingFileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
                MessageBox.Show("Mappings have been deleted.", "Delete Mapping", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            return answer;
        }

        /// <summary>
        /// Preview needs a drop zone for "Rin" that holds at least one mapping. Without it, a
        /// message is shown and m_viewMode stays as it was.
        /// </summary>
        private void _setViewMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.Preview)
            {
                var hasRin = dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any();
                if (hasRin == false)
                {
                    MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // The clear and open buttons are disabled in Preview because the pages are built
                // from m_employees and would not follow mapping changes.
                _showPreviewInterface();
                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }
            else
            {
                _showMappingInterface();
                btnClearMapping.IsEnabled = true;
                btnOpenMapping.IsEnabled = true;
            }

            m_viewMode = viewMode;
        }

        /// <summary>
        /// Shows the drop zones and the source column list and hides the preview layers and the
        /// navigator.
        /// </summary>
        private void _showMappingInterface()
        {
            dropZoneLayer.Visibility = Visibility.Visible;
            staticLayer.Visibility = Visibility.Hidden;
            fieldLayer.Visibility = Visibility.Hidden;
            navControl.Visibility = Visibility.Hidden;
            SourceColumns.Visibility = Visibility.Visible;
            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }

        /// <summary>
        /// Pages are rebuilt from m_employees each time Preview is entered, so they reflect the
        /// last RefreshGrid.
        /// </summary>
        private void _showPreviewInterface()
        {
            _paginatePayees();

            dropZoneLayer.Visibility = Visibility.Hidden;
            staticLayer.Visibility = Visibility.Visible;
            fieldLayer.Visibility = Visibility.Visible;
            navControl.Visibility = Visibility.Visible;
            SourceColumns.Visibility = Visibility.Hidden;
            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Scans the auf file for the first line whose first tab-separated field is "PYR", in any
        /// case. It takes the EIN from field 1, the name from field 2, and the address, city, state
        /// and zip from fields 8 to 12. It returns false if no such line exists. A PYR line with
        /// fewer than 13 fields throws IndexOutOfRangeException.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (var sr = new StreamReader(m_aufFilePathName))
            {
                while (!sr.EndOfStream)
                {
                    var rLine = sr.ReadLine();
                    var rColumns = rLine.Split("\t".ToCharArray());
                    if (rColumns.Length > 1)
                    {
                        if (rColumns.GetValue(0).ToString().ToUpper() == "PYR")
                        {
                            m_CompanyEin = rColumns.GetValue(1).ToString();
                            m_CompanyName = rColumns.GetValue(2).ToString();
                            m_CompanyAddress1 = rColumns.GetValue(8).ToString();
                            m_CompanyAddress2 = rColumns.GetValue(9).ToString();
                            m_CompanyCity = rColumns.GetValue(10).ToString();
                            m_CompanyState = rColumns.GetValue(11).ToString();
                            m_CompanyZip = rColumns.GetValue(12).ToString();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only the header line is read here. It is split on tabs, and if that gives one field the
        /// header is treated as comma-separated and read again through DelimitedDataReader. The
        /// names become ImportColumn controls in file order, and repeated names get numbered
        /// suffixes.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (var sr = new StreamReader(m_importFilePathName))
            {
                // Despite its name, this holds only the first line of the file.
                var allLines = sr.ReadLine();
                // An empty file has no header row, and it is reported as a load failure.
                if (allLines == null)
                    return false;
                var columnNames = allLines.Split("\t".ToCharArray());
                m_delimiter = '\t';

                // One field after splitting on tabs means the header has no tab, so comma is tried
                // instead.
                if (columnNames.Length == 1)
                {
                    columnNames = allLines.Split(",".ToCharArray());
                    m_delimiter = ',';

                    // The reader is given an empty TdxFile and a true flag. Its first item
                    // supplies the column names, which take the place of the plain comma split, in
                    // item order.
                    var dataReader = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
                    if (!dataReader.IsAtEof)
                    {
                        var delimLine = dataReader.GetNextItem();
                        var count = delimLine.Count;
                        var array = new string[count];
                        for (var i = 0; i < count; i++)
                        {
                            var kvp = delimLine.ElementAt(i);
                            array[i] = kvp.Value;
                        }
                        columnNames = array;
                    }
                    // Disposed here so that the file handle is released before the controls are
                    // built.
                    dataReader.Dispose();
                }


                // index is captured by the lambda and increases once per column, because the
                // collection constructor enumerates the Select once. The columns therefore get
                // indexes 0 to n-1 in header order.
                int index = 0;
                var columnList = new ObservableCollection<ImportColumn>(columnNames.Select(c => new ImportColumn { ColumnIndex = index++, ColumnName = c }));

                SourceColumns.Children.Clear();
                foreach (var column in columnList)
                {
                    // Duplicate names are made unique by counting. For example, for columns Amt,
                    // Amt, Amt the first pass renames the later two to "Amt (2)" and "Amt (3)". On
                    // later passes each name occurs once, so nothing changes.
                    var multiple = columnList.Where(c => c.ColumnName == column.ColumnName).Count() > 1;
                    if (multiple)
                    {
                        // Numbering starts at 2 because the first occurrence keeps its plain name.
                        var multipleCount = 2;

                        for (var i = column.ColumnIndex + 1; i < columnList.Count(); i++)
                        {
                            var c = columnList.ElementAt(i);
                            if (c.ColumnName == column.ColumnName)
                            {
                                c.ColumnName = c.ColumnName + " (" + multipleCount.ToString() + ")";
                                multipleCount++;
                            }
                        }
                    }
                }

                // Each control's DataContext is its ImportColumn. GetImportColumns reads the
                // ImportColumn back, and the ImportColumn is also the payload of a drag.
                foreach (var column in columnList)
                {
                    var c = new ImportColumnControl
                    {
                        DataContext = column,
                        Margin = new Thickness(5, 5, 5, 5),
                    };
                    var tooltip = new ToolTip();
                    // A fixed placement offset, so the tooltip with the full column name appears
                    // beside the pointer.
                    tooltip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    tooltip.HorizontalOffset = 10;
                    tooltip.VerticalOffset = 10;
                    var tb = new TextBlock();
                    tb.Text = column.ColumnName;
                    tooltip.Content = tb;
                    c.ToolTip = tooltip;

                    // Preview events are used so that the press and the move are seen before the
                    // child controls handle them.
                    c.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    c.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;
                    SourceColumns.Children.Add(c);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads every data row of the import file with the given bindings. It turns each row into
        /// one recipient through DelimitedPayeeImportConverter, in file order.
        /// </summary>
        private List<T99EConsentEmployee> _importEmployees(TdxFile tdxFile)
        {
            var dataReader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);
            var payees = new List<T99EConsentEmployee>();

            // Take our TDX mapping definitions and convert them into Employee objects
            while (!dataReader.IsAtEof)
            {
                var delimLine = dataReader.GetNextItem();
                // For this one vendor code, rows that the reader returns with no values are
                // skipped. For any other vendor, every row becomes a recipient.
                if (m_vendor == "PTW008")
                {
                    if (delimLine.Count() > 0)
                    {
                        var payee = new DelimitedPayeeImportConverter<T99EConsentEmployee>().Convert(delimLine, tdxFile.Bindings);
                        payees.Add(payee);
                    }
                }
                else
                {
                    var payee = new DelimitedPayeeImportConverter<T99EConsentEmployee>().Convert(delimLine, tdxFile.Bindings);
                    payees.Add(payee);
                }
            }
            return payees;
        }

        /// <summary>
        /// Regenerates the TDX from the current mapping, reads the import file again and rebuilds
        /// both grids. Each call costs a full pass over the data file.
        /// </summary>
        public void RefreshGrid()
        {
            var tdxFile = GenerateTdx();
            m_employees = _importEmployees(tdxFile);
            _fillGrids(tdxFile, m_employees);
        }

        /// <summary>
        /// Adds columns in employeePropertyOrder, giving a blank column to each property that has
        /// no binding. It then builds one row object per recipient, holding formatted values keyed
        /// by binding path. A grid gets rows only if it has at least one column.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<T99EConsentEmployee> payees)
        {
            // Only "Payee" bindings are used. Every binding GenerateTdx creates has that class
            // name.
            var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();
            var leftView = (GridView)leftGrid.View;
            leftView.Columns.Clear();
            var rightView = (GridView)rightGrid.View;
            rightView.Columns.Clear();

            // Use employeePropertyOrder to iterate through the bindings
            foreach (var propertyName in employeePropertyOrder.ToList())
            {
                List<DelimitedImportBinding> propertyBindings = null;

                // If this is a collection property then match all bindings starting with the propertyName
                if (propertyName.EndsWith("Items"))
                {
                    propertyBindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).OrderBy(b => b.PropertyExpr).ToList();
                }
                else
                {
                    propertyBindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).OrderBy(b => b.PropertyExpr).ToList();
                }

                // Exclude Bindings ending w/ TaxType or StateCode (not needed for MappingTool)
                propertyBindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));

                // An unbound plain property still gets an empty column, so the header layout stays
                // the same whether it is mapped or not.
                if (propertyBindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                        _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                    continue;
                }

                _addGridColumns(propertyBindings);
            }

            // Generate a list of employee grid row objects that map column to property values
            var gridRows = payees.Select(p =>
            {
                var gridRow = new T99EConsentGridRow { Employee = p };
                foreach (var b in  payeeBindings)
                {
                    gridRow.ColumnValues[_getBindingName(b.PropertyExpr)] = (_getEmployeeValue(p, b.PropertyExpr));
                }
                return gridRow;
            }).ToList();

            // Set to null first, so a grid with no columns never keeps rows from an earlier
            // refresh.
            leftGrid.DataContext = null;
            if (leftView.Columns.Count > 0)
                leftGrid.DataContext = gridRows;

            rightGrid.DataContext = null;
            if (rightView.Columns.Count > 0)
                rightGrid.DataContext = gridRows;
        }

        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (var b in bindings)
            {
                _addGridColumn(_getColumnHeader(b.PropertyExpr), b.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Builds a cell template from XAML text and adds the column to one of the two grids. Data
        /// columns bind to ColumnValues indexed by the property path. Blank columns show an empty
        /// TextBlock.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            var cellTemplateXaml = "";
            if (hasData == false)
            {// No data for this column, use an empty cell template
                // The negative margin stretches the border over the cell padding, so the right and
                // bottom lines form a grid.
                cellTemplateXaml = @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }
            else
            {// We have a binding column and data for this column
                cellTemplateXaml = @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""{Binding ColumnValues[" + _getBindingName(propertyExpr) + @"]}""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }

            var leftView = (GridView)leftGrid.View;
            var rightView = (GridView)rightGrid.View;

            GridView gridView = null;
            // A path naming a direct property of Payee goes to the left grid. Any other path, such
            // as one with a bracketed selector, has no matching property and goes to the right
            // grid.
            if (typeof(Payee).GetProperty(propertyExpr) != null)
                gridView = leftView;
            else
                gridView = rightView;

            gridView.Columns.Add(new GridViewColumn()
            {
                Header = heading,
                CellTemplate = (DataTemplate)XamlReader.Parse(cellTemplateXaml)
            });
        }

        /// <summary>
        /// Mirrors the selection into the right grid. In Preview it also sends the row's "Rin"
        /// value to the navigator so it shows that recipient's page.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Allow around-the-corner grid
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            // In Mapping mode the navigator is hidden, so only the selection is mirrored.
            if (m_viewMode == ViewModes.Mapping)
                return;

            var gridRow = ((T99EConsentGridRow)leftGrid.SelectedItem);
            if (gridRow == null)
                return;
            var tin = gridRow.ColumnValues["Rin"];
            navControl.SelectedTin = tin;
        }

        /// <summary>
        /// Setting the other grid's SelectedItem raises its own handler, which assigns back the
        /// same item. WPF raises no further change for an item that is already selected, so the two
        /// handlers stop.
        /// </summary>
        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Allow around-the-corner grid
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(false);
        }

        private void rightGrid_Scroll(object sender, ScrollEventArgs e)
        {
            _syncGrids(false);
        }

        private void leftGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _syncGrids(true);
        }

        private void leftGrid_Scroll(object sender, ScrollEventArgs e)
        {
            _syncGrids(true);
        }

        /// <summary>
        /// true makes the left grid lead and the right follow; false does the reverse. Only the
        /// vertical offset is copied, so each grid keeps its own horizontal scroll.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            var leftToSync = doSyncRightToLeft ? leftGrid : rightGrid;
            var rightToScroll = doSyncRightToLeft ? rightGrid : leftGrid;
            var leftScroll = (ScrollViewer)_getScrollViewer(leftToSync);
            var rightScroll = (ScrollViewer)_getScrollViewer(rightToScroll);
            rightScroll.ScrollToVerticalOffset(leftScroll.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree. It returns the element itself if it is a
        /// ScrollViewer, otherwise the first one found among its descendants, or null if there is
        /// none.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            if (o is ScrollViewer)
                return o;

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = _getScrollViewer(VisualTreeHelper.GetChild(o, i));
                if (child != null)
                    return child;
            }

            return null;
        }

        /// <summary>
        /// A plain path such as "LastName" splits into one part and is read directly. A collection
        /// path such as "StateItems[StateCode=XX]/StateId" splits into StateItems, StateCode, XX
        /// and StateId, which name the collection, the selector, the selected value and the target
        /// property.
        /// </summary>
        private string _getEmployeeValue(T99EConsentEmployee employee, string propertyExpr)
        {
            var expressionParts = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (expressionParts.Length == 1)
                return typeof(T99EConsentEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);

            return _getCollectionValue(employee, expressionParts[0], expressionParts[1], expressionParts[2], expressionParts[3]);
        }

        /// <summary>
        /// Reads the collection through reflection: Count gives the length and the indexer named by
        /// DefaultMemberAttribute gives each item. It returns the formatted target property of the
        /// first item whose selector matches, or "" when none does.
        /// </summary>
        private string _getCollectionValue(T99EConsentEmployee employee, string collectionName, string selectorProperty,string selection, string propertyName)
        {
            // Get reference to collection, its Count, its Item property and owner of its Item's property
            var collection = employee.GetType().GetProperty(collectionName).GetValue(employee, null);
            var count = (int)collection.GetType().GetProperty("Count").GetValue(collection, null);
            // The indexer name comes from the type's DefaultMemberAttribute. A collection type
            // without that attribute makes the [0] index throw.
            var itemName = ((DefaultMemberAttribute)collection.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0]).MemberName;
            var itemProperty = collection.GetType().GetProperty(itemName);

            for (var i = 0; i < count; i++)
            {
                var item = itemProperty.GetValue(collection, new object[] { i });
                var targetProperty = item.GetType().GetProperty(selectorProperty);
                var value = targetProperty.GetValueAsNuFormFormattedString(item);
                // The selector is compared as a formatted string, so the selection text must match
                // that formatting exactly.
                if (value == selection)
                {
                    var targetItemProperty = item.GetType();
                    return targetItemProperty.GetValueAsNuFormFormattedString(item, propertyName);
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the path unchanged, so the row dictionary keys and the template binding paths
        /// are the same string.
        /// </summary>
        private string _getBindingName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Splits without removing empty entries. "StateItems[StateCode=XX]/StateId" gives
        /// StateItems, StateCode, XX, an empty part and StateId, so the result is "XXStateId".
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            var propertyParts = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            return $"{propertyParts[2]}{propertyParts[4]}";
        }

        /// <summary>
        /// Indexes the dictionary directly, so an unknown path throws. In _fillGrids only paths
        /// equal to an entry of the order list reach here.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {
            return employeeColumnPrettyNames[propertyPath];
        }

        /// <summary>
        /// With the same split as above, "StateItems[StateCode=XX]/StateId" becomes the header "XX
        /// State ID". Any other field name is used as it stands.
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            var propertyParts = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            var headerName = propertyParts[4];
            if (headerName == "StateId")
                headerName = "State ID";

            return $"{propertyParts[2]} {headerName}";
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Builds a TdxFile from the window state without changing that state. Columns come from
        /// the source controls in order, then the sorted column mappings, then one literal binding
        /// per entry of Literals.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            // Map property names to our nu forms payee document
            var tdxFile = new TdxFile();

            // Create columns
            var fileColumns = GetImportColumns();
            foreach (var importColumn in fileColumns)
                tdxFile.Columns.Add(new DelimitedColumn { ColumnIndex = importColumn.ColumnIndex, ColumnName = importColumn.ColumnName });

            // Get all mappings and sort them in our employee's defined order
            var mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dz in dropZoneLayer.DropZones)
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);

            // Empty mappings are dropped because _getTdxBinding reads ImportColumns[0] for
            // single-column bindings.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);
            mappings = _sortMappings(mappings);

            // Create delimited bindings mapped to our form
            foreach (var mapping in mappings)
            {
                tdxFile.Bindings.Add(_getTdxBinding(mapping));
            }

            // Add literals
            foreach (var literal in Literals)
            {
                tdxFile.Bindings.Add(new DelimitedImportBinding
                {
                    PropertyExpr = literal.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource { Value = literal.LiteralValue }
                });
            }

            return tdxFile;
        }

        /// <summary>
        /// Puts plain properties first, in employeePropertyOrder, and StateItems mappings after
        /// them. A mapping whose path is neither in the order list nor starts with "StateItems" is
        /// left out of the result.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            var sortedMappings = new List<EmployeePropertyColumnMappings>();

            // Add mappings by order specified
            foreach (var sortName in employeePropertyOrder)
            {
                // SingleOrDefault throws InvalidOperationException if two drop zones hold mappings
                // with the same path.
                var match = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (match != null)
                    sortedMappings.Add(match);
            }

            // Select, order and return mappings for StateItems collection
            sortedMappings.AddRange(_getCollectionMappings(mappings, "StateItems", null));

            return sortedMappings;
        }

        /// <summary>
        /// Keeps the mappings whose path starts with the collection name and orders them by the
        /// selected value. For example, "StateItems[StateCode=XX]/StateId" sorts under "XX".
        /// compareFunc, when given, turns that value into the sort key.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName)).OrderBy(m =>
            {
                var parts = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
                var part = parts[2];
                if (compareFunc != null)
                    return compareFunc(part);
                return part;
            }).ToList();
        }

        /// <summary>
        /// An addition mapping becomes a sum of all its columns. Any other mapping binds to its
        /// first column only.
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
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = new DelimColumnDataSource { ColumnName = mapping.ImportColumns[0].ColumnName }
                };
            }
        }

        /// <summary>
        /// Operands are added in the order the columns were mapped.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var addEx = new DelimAdditionDataSource();
            foreach (var column in columns)
                addEx.Operands.Add(new DelimColumnDataSource { ColumnName = column.ColumnName });

            return addEx;
        }

        #region Drag Drop

        /// <summary>
        /// A drag starts only while the left button is down, no drag is running, and the pointer
        /// has moved beyond the system's minimum drag distance on either axis since the press.
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && m_isDragging == false)
            {
                var position = e.GetPosition(null);
                if (Math.Abs(position.X - m_startPoint.X) >
                        SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(position.Y - m_startPoint.Y) >
                        SystemParameters.MinimumVerticalDragDistance)
                {
                    _startDragInProcAdorner(sender, e);
                }
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The position is taken relative to the window, matching the move check above.
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Turns off the system drag cursors, so only the adorner shows what is being dragged.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Cancels the drag once DragLeave has found the pointer outside the scope. Inside the
        /// window the drag goes on.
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
        /// Acts only when the scope itself raises the event. Leaving a child element also raises
        /// DragLeave, so the pointer is checked against the scope's content bounds first.
        /// </summary>
        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            if (e.OriginalSource == m_dragScope)
            {
                Point p = e.GetPosition(m_dragScope);
                var r = VisualTreeHelper.GetContentBounds(m_dragScope);
                if (!r.Contains(p))
                {
                    m_dragHasLeftScope = true;
                    e.Handled = true;
                }
                // The highlight is hidden on any DragLeave from the scope, even when the pointer
                // is still inside it.
                dropHighlight.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Moves the adorner to the pointer in scope coordinates. During a column drag it also puts
        /// the highlight rectangle over the first drop zone whose bounds, measured in
        /// dropZoneLayer, contain the pointer.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                // Highlight drop zones when item is a column
                if (m_isDragging)
                {
                    var dropZones = dropZoneLayer.FindChildren<DropZoneBox>().ToList();
                    var dropZone = dropZones.Where(dz =>
                    {
                        var matchTransform = dz.TransformToAncestor(dropZoneLayer);
                        // Each zone's top-left corner is moved into dropZoneLayer coordinates, so
                        // its rectangle and the pointer are compared in the same space.
                        var rect = new Rect(matchTransform.Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
                        return rect.Contains(args.GetPosition(dropZoneLayer));
                    }).FirstOrDefault();

                    if (dropZone != null)
                    {
                        var matchTransform = dropZone.TransformToAncestor(dropZoneLayer);
                        var rect = new Rect(matchTransform.Transform(new Point(0, 0)), new Size(dropZone.ActualWidth, dropZone.ActualHeight));
                        dropHighlight.Margin = new Thickness(rect.Left, rect.Top, 0, 0);
                        dropHighlight.Width = rect.Width;
                        dropHighlight.Height = rect.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the drag scope, the handlers and the adorner, then runs the blocking DoDragDrop.
        /// Afterwards it removes every handler, restores AllowDrop and compares the number of
        /// mapped columns before and after the drop.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            // The scope is the content of the application's main window, so the adorner and the
            // drag events cover the whole window.
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;

            // AllowDrop is forced on for the drag and set back to its earlier value afterwards.
            bool previousDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;
            GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            SourceColumns.GiveFeedback += feedbackhandler;
            DragEventHandler draghandler = new DragEventHandler(MainWindow_DragOver);
            m_dragScope.PreviewDragOver += draghandler;
            DragEventHandler dragleavehandler = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += dragleavehandler;
            QueryContinueDragEventHandler queryhandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryhandler;

            m_adorner = new DragAdorner(m_dragScope, (UIElement)sender, true, 0.5, e.GetPosition((IInputElement)sender));
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(m_adorner);
            m_isDragging = true;
            m_dragHasLeftScope = false;
            var sourceColumnCount = 0;
            var currentColumnCount = 0;
            var mappings = new List<EmployeePropertyColumnMappings>();
            // Total the number of source columns mapped to drop zones before we drag
            foreach (var dz in dropZoneLayer.DropZones)
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);
            // Counts the columns held by all mappings before the drop. For example, 3 mapped
            // columns before and 4 after means something was mapped, so the mapping is marked
            // unsaved.
            sourceColumnCount = mappings.Sum(m => m.ImportColumns.Count);
            mappings.Clear();

            // Blocks until the drop or the cancel. The payload is the ImportColumn behind the
            // dragged control.
            DragDrop.DoDragDrop(SourceColumns, ((FrameworkElement)sender).DataContext, DragDropEffects.Move);

            // Restore original state
            m_dragScope.AllowDrop = previousDrop;
            // The adorner is removed from the scope's adorner layer, then the handlers are
            // detached, so a later drag starts clean.
            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;
            SourceColumns.GiveFeedback -= feedbackhandler;
            m_dragScope.DragLeave -= dragleavehandler;
            m_dragScope.QueryContinueDrag -= queryhandler;
            m_dragScope.PreviewDragOver -= draghandler;
            m_isDragging = false;

            // Total the number of source columns mapped to drop zones after we drag
            foreach (var dz in dropZoneLayer.DropZones)
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);
            currentColumnCount = mappings.Sum(m => m.ImportColumns.Count);

            // If number of source columns have changed then mapping is not saved
            if (sourceColumnCount != currentColumnCount)
                m_bMappingNotSaved = true;

            dropHighlight.Visibility = Visibility.Hidden;
        }


        #endregion

        /// <summary>
        /// Parses the form definition and the export bindings from embedded resources. It then
        /// exports the payer and m_employees into form pages and hands them to the navigator along
        /// with the field layer and the left grid.
        /// </summary>
        private void _paginatePayees()
        {
            var formDefinitionReader = new FormDefinitionReader();
            var formDoc = formDefinitionReader.Parse(BribeVio.Properties.Resources.T99_ECONSENT_IMPORT_2010_nuform_formdefinition);

            var bindingsFileReader = new PayeeToFormExportBindingsFileReader();
            var bindings = bindingsFileReader.Parse(BribeVio.Properties.Resources.T99_ECONSENT_IMPORT_2010_nuform_history_export_bindings);

            var form = new T99EConsentEmployeeToFormExporter(m_payer, bindings, formDoc).ExportPayees(m_employees);
            navControl.Initialize(form, fieldLayer, leftGrid);
        }

        /// <summary>
        /// Opens the view mode menu below the button on a mouse click. The two items are checked to
        /// match the current mode.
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
        /// Stops the menu from opening through the normal context-menu route, so only the click
        /// above opens it.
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
        /// Clears only after a Yes. Clearing also empties Literals and marks the mapping as saved.
        /// </summary>
        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return;
            _clearMappings(dropZoneLayer.DropZones);
        }

        private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
        {
            deleteMappingFile();
        }

        /// <summary>
        /// Needs a Rin mapping, and offers to save an unsaved mapping, where Cancel stops. It then
        /// exports m_employees and appends every record except CMP records to the auf file, and
        /// shuts down with code 1.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            var hasRin = dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any();
            if (hasRin == false)
            {
                MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Cancelling the save prompt keeps the window open and writes no records.
            if (m_bMappingNotSaved)
            {
                if (!saveMappingDataPrompt())
                    return;
                m_bMappingNotSaved = false;
            }

            // Uses the recipients from the last RefreshGrid together with the payer and the filing
            // year.
            var aufFile = new T99EConsentEmployeeToAufExporter(m_payer, m_year).ExportPayees(m_employees);
            // Opened for appending, so the records go after the existing contents, including the
            // PYR line.
            using (var tw = new StreamWriter(m_aufFilePathName, true))
            {
                foreach (var aufRecord in aufFile.Records)
                {
                    if (aufRecord.RecordType == "CMP")
                        continue;

                    tw.Write(aufRecord.RecordType);
                    // Record keys are numeric strings. The line holds the record type and then one
                    // tab-led field for each index from 1 to the largest key, left empty where a
                    // key is missing. For example, keys "1" and "3" with values A and C give TYPE,
                    // tab, A, tab, tab, C. A key that is not numeric throws FormatException.
                    var maxColumnIndex = aufRecord.Select(kv => Convert.ToInt32(kv.Key)).Max();
                    for (var i = 1; i <= maxColumnIndex; i++)
                    {
                        tw.Write("\t");
                        if (aufRecord.ContainsKey(i.ToString()))
                            tw.Write(aufRecord[i.ToString()]);
                    }
                    // Each record ends with a bare "\n", not "\r\n".
                    tw.Write("\n");
                }
            }

            // Marked complete before shutdown, so Window_Closing does not ask for confirmation.
            m_bMappingComplete = true;
            Application.Current.Shutdown(1);
        }

        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return;
            _clearMappings(dropZoneLayer.DropZones);
        }

        /// <summary>
        /// Loads any .tdx file chosen by the user. The same column check as at startup applies.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "TDX Files|*.tdx||";
            dialog.Title = "Open Mappings File";
            var result = dialog.ShowDialog();
            if (!result.HasValue || !result.Value)
                return;
            _loadMappings(dialog.FileName);
        }

        /// <summary>
        /// A new import file clears all mappings and literals before its header is read. The grids
        /// are not refilled here.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "Files|*.*||";
            dialog.Title = "Open Tab-Delimited File";
            var result = dialog.ShowDialog();
            if (!result.HasValue || !result.Value)
                return;

            m_importFilePathName = dialog.FileName;
            _clearMappings(dropZoneLayer.DropZones);
            _loadImportFileColumns();
        }

        /// <summary>
        /// Returns the layer's own list, so changes to it are seen by the window.
        /// </summary>
        public List<DropZoneBox> GetDropZones()
        {
            return dropZoneLayer.DropZones;
        }

        /// <summary>
        /// Returns the ImportColumn objects themselves in control order. Their names already carry
        /// the duplicate suffixes, and GenerateTdx and _loadMappings compare against those names.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
        }

        /// <summary>
        /// Removes every user-defined tax type. Then, for each distinct LocalItems literal path
        /// with its last segment cut off, it reads the TaxType and StateCode literals. It adds a
        /// user-defined "Local" tax type unless one already exists with that state and name.
        /// </summary>
        public void ResetTaxTypes()
        {
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);
            var localProperties = Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf('/'))).Distinct().ToList();
            foreach (var localPath in localProperties)
            {
                // For a prefix such as "LocalItems[Name=ABC]" the split gives LocalItems, Name,
                // ABC and an empty part, so the local code is "ABC".
                var parts = localPath.Split(new char[] { '[', ']', '='  });
                var localCode = parts[2];
                // Single throws if the TaxType or StateCode literal for this prefix is missing or
                // repeated. A TaxType value that is not numeric makes Convert.ToInt32 throw.
                var taxTypeCode = Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
                var state = Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;
                if (TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault() == null)
                {
                    TaxTypes.Instance.Add(new TaxTypeItem { W2Name = localCode, Name = localCode, State = state, TaxTypeCode = Convert.ToInt32(taxTypeCode), IsUserDefined = true, Category = "Local", SubCategory = "Other" });
                }
            }
        }

        /// <summary>
        /// Empties every drop zone through the support class, starts a new empty Literals list and
        /// marks the mapping as saved.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (var dz in dropZones)
            {
                T99EConsentMappingSupport.ClearEmployeePropertyMappings(dz);
            }
            Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Removes the first bracketed selector, so "StateItems[StateCode=XX]/StateId" is matched
        /// as "StateItems/StateId". It returns the single drop zone listing that path, null if none
        /// does, and throws if more than one does.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            int stateIndex = propertyExpr.IndexOf("[");
            if (stateIndex != -1)
            {
                int endStateIndex = propertyExpr.IndexOf("]", stateIndex + 1);
                if (endStateIndex != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, stateIndex) + propertyExpr.Substring(endStateIndex + 1);
                }
            }
            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Loads a TDX file and checks that its columns match the current import columns. It clears
        /// the current mapping, then rebuilds drop-zone mappings and literals from the bindings,
        /// and finally rebuilds the user-defined tax types. Any load error shows a message and
        /// leaves the mapping as it was.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo($"[MappingTool] Loading TDX mappingfile {tdxPath}");

            // Get TdxFile
            var columns = Instance.GetImportColumns();
            TdxFile tdxFile = null;
            try
            {
                tdxFile = new TdxReader().Load(tdxPath);
            } catch
            {
                LogWriter.LogWriteWarning($"[MappingTool] TDX mappingfile {tdxPath} is not available");
                MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The mapping is cleared only after this check passes, so a mismatched file leaves the
            // current mapping untouched.
            if (!_validateTdxFileIsCompatible(tdxFile, columns))
            {
                LogWriter.LogWriteWarning($"[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Clear all property mappings
            var dropZones = dropZoneLayer.DropZones;
            _clearMappings(dropZones);

            // Create property mappings from TdxFile
            foreach (var binding in tdxFile.Bindings)
            {
                var dzb = _findPropertyDropZone(dropZones, binding.PropertyExpr);

                // This is a literal; or column is not in the current file
                if (dzb == null)
                {
                    var value = ((DelimLiteralDataSource) binding.BindTo).Value;
                    Literals.Add(new Literal { PropertyPath = binding.PropertyExpr, LiteralValue = value });
                    continue;
                }

                var mapping = new EmployeePropertyColumnMappings
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr,
                };
                dzb.ViewModel.EmployeePropertyMappings.Add(mapping);

                var mappedColumns = new List<ImportColumn>();

                if (mapping.DataSourceType == DataSourceType.Addition)
                {
                    // Each operand is matched to exactly one current column by name. Single throws
                    // if a name is missing or repeated.
                    mappedColumns.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(cds => columns.Where(c => c.ColumnName == cds.ColumnName).Single()));
                }
                else
                {
                    mappedColumns.Add(columns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());
                }

                foreach (var column in mappedColumns)
                {
                    T99EConsentMappingSupport.AddColumnToMapping(dzb, mapping, column);
                }
            }
            // Rebuilt last, once Literals holds every literal from the file.
            ResetTaxTypes();
        }

        /// <summary>
        /// The two sets of column names must have the same count and match in both directions.
        /// Order and column indexes are ignored, so a file with its columns rearranged is still
        /// accepted.
        /// </summary>
        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            // If the number of columns is different; it's a problem
            var fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Count != tdxFile.Columns.Count)
                return false;

            // If a file column isn't in the tdx it's a problem
            var tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Where(fc => !tdxColumns.Contains(fc)).Any())
                return false;

            // If a TDX column isn't in our file it's also a problem :)
            if (tdxColumns.Where(fc => !fileColumnNames.Contains(fc)).Any())
                return false;

            return true;
        }

        /// <summary>
        /// The welcome text is shown on the first activation only. Its wording depends on the
        /// vendor code.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (m_bWelcomeDisplayed == false)
            {
                m_bWelcomeDisplayed = true;
                var message = "Welcome to the mapping step of the Contoso eFiling Service.\n\nThe columns identified in your file will be listed on the left side.  To\nmap the columns to the form click on and drag the column name to the\nappropriate box on the form.\n\nYou can switch between mapping and preview mode any time by using\nthe view mode button located on the top tool bar.\n\nIf you need to return later to finish your mapping make sure you save\nwhat you have already completed by clicking the save mapping button.\n\nOnce you have finished mapping click the mapping complete button\nto go to the next step.\n\nClick the ? located on the tool bar for help any time.";
                if (m_vendor == "BGT048")
                {
                    message = "Welcome to the mapping step of the Electronic Filing Solutions.\n\nThe columns identified in your file will be listed on the left side.  To\nmap the columns to the form click on and drag the column name to the\nappropriate box on the 1099 form.\n\nYou can switch between mapping and preview mode any time by using\nthe view mode button located on the top tool bar.\n\nIf you need to return later to finish your mapping make sure you save\nwhat you have already completed by clicking the save mapping button.\n\nOnce you have finished mapping click the mapping complete button\nto go to the next step.\n\nClick the ? located on the tool bar for help any time.";
                }
                else if (m_vendor == "PTW008")
                {
                    message = "Welcome to the mapping step of the Northwind Ledger 1099 Service.\n\nThe columns identified in your file will be listed on the left side.  To\nmap the columns to the form click on and drag the column name to the\nappropriate box on the 1099 form.\n\nYou can switch between mapping and preview mode any time by using\nthe view mode button located on the top tool bar.\n\nIf you need to return later to finish your mapping make sure you save\nwhat you have already completed by clicking the save mapping button.\n\nOnce you have finished mapping click the mapping complete button\nto go to the next step.\n\nClick the ? located on the tool bar for help any time.";
                }

                var caption = "Importer";
                var button = MessageBoxButton.OK;

                System.Windows.MessageBox.Show(message, caption, button);
            }
        }

        /// <summary>
        /// Before completion, closing asks for confirmation. On Yes it may also ask to save, and
        /// cancelling that keeps the window open. No cancels the close. An uncancelled close ends
        /// the process at once through Environment.Exit with code 0. After completion, only the
        /// save prompt can stop the close.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            
            if (m_bMappingComplete == false)
            {
                var message = "Are you sure you want to close the mapping tool?" +
                    "\n\nClosing the mapping tool will end the process.  If you\nmeant to go to the next step, click the mapping complete\nbutton on the tool bar at the top.";
                var caption = "Importer";
                var button = MessageBoxButton.YesNo;
                var image = MessageBoxImage.Asterisk;
                var promptResult = MessageBox.Show(message, caption, button, image);
                if (promptResult == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved == true)
                    {
                        if (!saveMappingDataPrompt())
                            e.Cancel = true;
                    }
                }
                else if (promptResult == MessageBoxResult.Cancel || promptResult == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }

                // Environment.Exit stops the process without returning to the rest of the close
                // sequence.
                if (e.Cancel == false)
                    Environment.Exit(0);
            }
            else
            {
                if (m_bMappingNotSaved == true)
                {
                    if (!saveMappingDataPrompt())
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Loads the chosen mapping if the file exists. Accepting the dialog marks the mapping as
        /// saved even when nothing was loaded.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            string mappingFileName;
            var dlg = new BribeVio.Support.OpenMappingFileDialog();
            bool answer = dlg.ShowDialog(m_mappingFilePath, out mappingFileName, "recipient");
            if (answer == true)
            {
                if (File.Exists(mappingFileName))
                {
                    _loadMappings(mappingFileName);
                }
                m_bMappingNotSaved = false;
            }
        }

        /// <summary>
        /// Opens the compiled help file beside the executable at a fixed topic id. If the file is
        /// missing, nothing happens.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            var index = "53";
            var path = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";
            if ((new FileInfo(path)).Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, path,
                    System.Windows.Forms.HelpNavigator.TopicId, index);
            }
        }

        /// <summary>
        /// Until the user resizes, the window width tracks the navigation host plus the drop zone
        /// layer plus 50 pixels. This runs on every layout pass.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {

            if (m_bSizeChanged == false)
            {
                this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        /// <summary>
        /// Size changes before the welcome box, including those from the constructor and the layout
        /// handler, are ignored. Any size change after it stops the automatic width for good.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_bWelcomeDisplayed == true)
                m_bSizeChanged = true;
        }

    }
}
