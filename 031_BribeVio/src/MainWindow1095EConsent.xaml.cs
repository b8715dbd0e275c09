/*
 * Lets a user map the columns of a delimited employee file onto form fields by dragging them,
 * preview the resulting forms, and append the mapped records to an exchange file. The constructor
 * reads the year, file paths, vendor and log settings from the command line and shuts down if a
 * required one is missing. It then reads the import file's header into draggable column controls
 * and can load a saved mapping. Mappings live in the drop zones' view models and in Literals;
 * GenerateTdx turns them into a TdxFile, which drives the employee import, the two synchronized
 * grids and saved mapping files. Preview and Mapping Complete both require the Tin zone to be
 * mapped. Flags track unsaved changes so that closing or completing can offer a save first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using BribeVio.Support;
using Microsoft.Win32;
using Utility;
using Bratalin.NuForms.Payees.T95EConsent;
using Bratalin.NuForms.Payees;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow1095EConsent : Window
    {
        #region Properties
        /// <summary>
        /// Set by the constructor to the window being built; saveMappingFile and _loadMappings
        /// reach this window's members through it.
        /// </summary>
        public static MainWindow1095EConsent Instance { get; set; }
        /// <summary>
        /// Fixed-value bindings that have no drop zone. _loadMappings fills it from bindings whose
        /// property matches no zone, GenerateTdx appends each entry as a literal data source,
        /// ResetTaxTypes derives local tax types from it, and _clearMappings replaces it with an
        /// empty list.
        /// </summary>
        public List<Literal> Literals { get; set; }
        #endregion

        #region Members
        /// <summary>
        /// Orders both the grid columns in _fillGrids and the simple-property mappings in
        /// _sortMappings; the constructor points it at T95EConsent_employeePropertyOrder.
        /// </summary>
        private List<string> employeePropertyOrder;

        /// <summary>
        /// Indexed directly by _getColumnHeader, so any non-StateItems path missing from this
        /// dictionary throws KeyNotFoundException when its grid column is built.
        /// </summary>
        private Dictionary<string, string> employeeColumnPrettyNames;

        /// <summary>
        /// None of these five names ends with "Items", so _fillGrids matches each one exactly and
        /// never treats it as a collection prefix.
        /// </summary>
        private List<string> T95EConsent_employeePropertyOrder = new List<string>() {
                                            "FirstName", "MiddleInitial", "LastName", "EW2Email", "Tin"
        };

        private Dictionary<string, string> T95EConsent_employeeColumnPrettyNames = new Dictionary<string, string>() {
                                            { "FirstName", "First Name" },
                                            { "MiddleInitial", "Middle Name" },
                                            { "LastName", "Last Name" },
                                            { "EW2Email", "Email" },
                                            { "Tin", "EIN/SSN" }
        };

        /// <summary>
        /// Created empty in _doStartup and passed to both the preview exporter and the
        /// exchange-file exporter.
        /// </summary>
        private Payer m_payer;
        /// <summary>
        /// Replaced on every RefreshGrid; preview pagination and Mapping Complete both export
        /// whatever list is here at that moment.
        /// </summary>
        private List<T95EConsentEmployee> m_employees;

        /// <summary>
        /// Assigned only after _setViewMode's checks pass, so a refused switch to Preview leaves
        /// the previous mode in place.
        /// </summary>
        private ViewModes m_viewMode;

        /// <summary>
        /// Chosen by _loadImportFileColumns from the header row (tab, unless the header holds no
        /// tab, then comma) and reused by _importEmployees for the data rows.
        /// </summary>
        private char m_delimiter;
        /// <summary>
        /// Paths and the vendor code start empty; the constructor treats an empty data, auf or
        /// mapping path as a missing argument.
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
        /// Zero means no year was given, and the constructor refuses to continue in that case.
        /// </summary>
        private int m_year = 0;
        private string m_vendor = "";
        /// <summary>
        /// Public and set from the "log" argument; LogWriter is redirected to it as soon as the
        /// argument is parsed.
        /// </summary>
        public string m_logFilePathName = "";

        /// <summary>
        /// Becomes true on the first activation, so the welcome text is shown once;
        /// Window_SizeChanged also uses it to tell user resizes from startup layout.
        /// </summary>
        bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// Set when a drag changes the mapped column total or when SetMappingNotSaved is called;
        /// cleared by a successful save, a clear, a load, or the open-mapping dialog. Closing and
        /// Mapping Complete offer a save while it is true.
        /// </summary>
        bool m_bMappingNotSaved = false;
        /// <summary>
        /// Set just before each programmatic shutdown so that Window_Closing skips the "are you
        /// sure" confirmation.
        /// </summary>
        bool m_bMappingComplete = false;
        /// <summary>
        /// Once true, Window_LayoutUpdated stops resizing the window to fit its content.
        /// </summary>
        private bool m_bSizeChanged = false;
        /// <summary>
        /// Public flag that is true while the constructor runs _doStartup and the first
        /// RefreshGrid.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        #region Drag/Drop Members

        /// <summary>
        /// Mouse position relative to the window at left-button-down on a column control;
        /// PreviewMouseMove measures drag distance from it.
        /// </summary>
        Point m_startPoint;
        bool m_isDragging = false;
        /// <summary>
        /// Floating visual of the dragged column; created when a drag starts, moved by
        /// MainWindow_DragOver, and removed and nulled when the drag ends.
        /// </summary>
        DragAdorner m_adorner;
        AdornerLayer m_layer;
        /// <summary>
        /// The main window's content element, which acts as the drop area for the whole drag.
        /// </summary>
        FrameworkElement m_dragScope;
        /// <summary>
        /// Set by dragScope_DragLeave when the pointer leaves the scope's content bounds;
        /// dragScope_QueryContinueDrag then cancels the drag.
        /// </summary>
        bool m_dragHasLeftScope = false;

        #endregion
        #endregion

        #region Construction

        /// <summary>
        /// The steps run in order. Instance and Literals are set before InitializeComponent, the
        /// window is clamped to the screen, and Mapping mode is shown before the property order is
        /// assigned. Arguments are parsed, then validated, then startup runs and the grid is
        /// filled. The early return after Shutdown stops the rest of the constructor when arguments
        /// are incomplete.
        /// </summary>
        public MainWindow1095EConsent() 
        {
            Instance = this;
            this.Literals = new List<Literal>();
            InitializeComponent();

            // Keeps the XAML size within the primary screen; for example, a width of 1400 on a
            // 1280-pixel screen becomes 1280.
            if (this.Width > System.Windows.SystemParameters.PrimaryScreenWidth)
                this.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
            if (this.Height > System.Windows.SystemParameters.PrimaryScreenHeight)
                this.Height = System.Windows.SystemParameters.PrimaryScreenHeight;

            _setViewMode(ViewModes.Mapping);
            employeePropertyOrder = T95EConsent_employeePropertyOrder;
            employeeColumnPrettyNames = T95EConsent_employeeColumnPrettyNames;

            Utility.CommandLine.Parse(System.Environment.GetCommandLineArgs());

            CommandLineTokenizer clt = new CommandLineTokenizer();
            System.Console.WriteLine("Command Line Arguments:");
            clt.Tokenize(System.Environment.CommandLine);
            // Every pair is echoed to the console. "year" is compared case-sensitively, while the
            // other keys are lowercased first, so "Auf" and "AUF" both match but "Year" is
            // ignored. A non-numeric year makes Convert.ToInt32 throw FormatException.
            foreach (KeyValuePair<string, string> kvp in clt.Tokenize(System.Environment.CommandLine))
            {
                System.Console.WriteLine(string.Format("   {0} = {1}", kvp.Key, kvp.Value));
                if (kvp.Key == "year")
                {
                    m_year = Convert.ToInt32(kvp.Value);
                }
                else if (kvp.Key.ToLower() == "auf")
                {
                    m_aufFilePathName = kvp.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    // Whitespace is trimmed before the quotes, so an argument such as  "C:\My
                    // Files\x.auf"  with surrounding spaces becomes C:\My Files\x.auf; any spaces
                    // inside the quotes are kept.
                    m_aufFilePathName = m_aufFilePathName.TrimStart(new char[] { '\u0022' });
                    m_aufFilePathName = m_aufFilePathName.TrimEnd(new char[] { '\u0022' });
                }
                else if (kvp.Key.ToLower() == "data")
                {
                    m_importFilePathName = kvp.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart(new char[] { '\u0022' });
                    m_importFilePathName = m_importFilePathName.TrimEnd(new char[] { '\u0022' });
                }
                else if (kvp.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = kvp.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart(new char[] { '\u0022' });
                    m_mappingFilePath = m_mappingFilePath.TrimEnd(new char[] { '\u0022' });
                }
                else if (kvp.Key.ToLower() == "vendor")
                {
                    m_vendor = kvp.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart(new char[] { '\u0022' });
                    m_vendor = m_vendor.TrimEnd(new char[] { '\u0022' });
                    // Uppercasing lets the later comparisons against the uppercase vendor codes
                    // match however the argument was typed.
                    m_vendor = m_vendor.ToUpper();
                }
                else if (kvp.Key.ToLower() == "log")
                {
                    m_logFilePathName = kvp.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart(new char[] { '\u0022' });
                    m_logFilePathName = m_logFilePathName.TrimEnd(new char[] { '\u0022' });
                    // The log file is switched here, inside the loop, so the startup lines written
                    // after the loop already go to the requested file.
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

            // Vendor and log are optional; the year plus the auf, data and mapping paths are all
            // required.
            if ((m_year == 0) || (m_aufFilePathName == "") || (m_importFilePathName == "") || (m_mappingFilePath == ""))
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");

                string messageBoxText = "Command line parameters are incomplete";
                string caption = "1099 Importer";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBoxImage icon = MessageBoxImage.Error;

                // Display message box
                MessageBox.Show(messageBoxText, caption, button, icon);

                // Marking completion first keeps Window_Closing from asking for confirmation
                // during this forced exit with code 1.
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }

            // Only two vendor codes get their own title; any other value keeps the title set in
            // XAML.
            if (m_vendor == "BGT048")
            {
                Instance.Title = "Electronic Filing Solutions";
            }
            else if (m_vendor == "PTW008")
            {
                Instance.Title = "Contoso Books 1099 Service";
            }

            m_bInitialLoadInProgress = true;

            // A false result means the data file was missing or the import file was empty.
            if (!_doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }

            // Builds the bindings from whatever mappings startup loaded and imports every data row
            // with them, so the grids show mapped values from the start.
            RefreshGrid();

            m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Lets other code mark the mapping as changed; only a save, a clear or a load resets the
        /// flag again.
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
        /// The import file's columns must be loaded before a mapping file is offered, because
        /// _loadMappings checks compatibility against the column controls that
        /// _loadImportFileColumns creates. Returns false, after telling the user, when the data
        /// file is missing from the application folder or when the import file has no lines.
        /// </summary>
        private bool _doStartup()
        {
            m_payer = new Payer();

            string bratalinDataFilepath = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";
            if (!File.Exists(bratalinDataFilepath))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");

                string messageBoxText = "BratalinData.asd is missing.  Program cannot continue.\n\n" + bratalinDataFilepath;
                string caption = "Setup Tax Table";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBoxImage icon = MessageBoxImage.Error;

                // Display message box
                MessageBox.Show(messageBoxText, caption, button, icon);

                return false;
            }

            TaxTypes.InitLoadSqlItems((m_year).ToString());

            if (!_loadImportFileColumns())
                return false;


            string selectedPath;

            OpenMappingFileDialog dialog = new OpenMappingFileDialog();
            // A saved mapping loads only when the user chose the "previous" option and the chosen
            // file exists. Any confirmed choice clears the unsaved flag, since nothing has been
            // changed yet; a cancelled dialog changes nothing.
            if (dialog.ShowDialog(m_mappingFilePath, out selectedPath, "employee"))
            {
                if (dialog.radBtnSelectPrevious.IsChecked.GetValueOrDefault() && File.Exists(selectedPath))
                    _loadMappings(selectedPath);

                m_bMappingNotSaved = false;
            }

            // String.Replace swaps every VENDORCODE placeholder in both layers' link text for the
            // vendor code; with no vendor argument the placeholder becomes empty.
            dropZoneLayer.VendorLinkTextBlock.Text = dropZoneLayer.VendorLinkTextBlock.Text.Replace("VENDORCODE", m_vendor);
            staticLayer.VendorLinkTextBlock.Text = staticLayer.VendorLinkTextBlock.Text.Replace("VENDORCODE", m_vendor);

            return true;
        }

        /// <summary>
        /// Returns false only when the user picks Cancel or dismisses the save dialog; answering No
        /// returns true without saving. Callers treat false as a request to abort what they were
        /// doing.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            string messageBoxText = "Would you like to save a copy of mapping data?";
            string caption = "Importer";
            MessageBoxButton button = MessageBoxButton.YesNoCancel;
            MessageBoxImage icon = MessageBoxImage.Information;

            MessageBoxResult result = MessageBox.Show(messageBoxText, caption, button, icon);
            if (result == MessageBoxResult.Yes)
            {
                if (!saveMappingFile())
                    return false;
            }
            else if (result == MessageBoxResult.Cancel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The TDX is generated from the current drop zones and literals at the moment of saving
        /// and written under the "T95ECONSENT_IMPORT" tag. A cancelled dialog returns false and
        /// leaves the unsaved flag as it was.
        /// </summary>
        public bool saveMappingFile()
        {
            SaveMappingFileDialog dialog = new SaveMappingFileDialog();
            string selectedPath;
            bool result = dialog.ShowDialog(m_mappingFilePath, out selectedPath, "employee");
            if (result)
            {
                TdxFile tdxFile = Instance.GenerateTdx();
                new TdxWriter().Save(tdxFile, "T95ECONSENT_IMPORT", selectedPath);

                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Information);
                m_bMappingNotSaved = false;
            }

            return result;
        }

        /// <summary>
        /// Returns false when the dialog is cancelled or when File.Delete throws. File.Delete does
        /// not throw for a file that no longer exists, so such a path still reports success.
        /// </summary>
        public bool deleteMappingFile()
        {
            DeleteMappingFileDialog dialog = new DeleteMappingFileDialog();
            string selectedPath;
            bool result = dialog.ShowDialog(m_mappingFilePath, out selectedPath, "1099");
            if (result)
            {
                try
                {
                    //deleting using File.Delete
                    File.Delete(selectedPath); 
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

        #endregion

        #region View Mode

        private enum ViewModes { Mapping, Preview }

        /// <summary>
        /// Mapping mode is always accepted. Preview needs a drop zone for "Tin" with at least one
        /// mapping; otherwise the user is told and the method returns before m_viewMode changes.
        /// The open and clear buttons stay disabled while previewing.
        /// </summary>
        private void _setViewMode(ViewModes viewMode)
        {
            // check for SSN 

            if (viewMode == ViewModes.Mapping)
            {
                _showMappingInterface();
                btnClearMapping.IsEnabled = true;
                btnOpenMapping.IsEnabled = true;
            }
            else
            {
                // Any() stops at the first drop zone that both names Tin and holds a mapping.
                bool bSSNmatchFound = dropZoneLayer.DropZones.Where(dz => ((dz.ViewModel.SimplePropertyName == "Tin") &&
                    dz.ViewModel.EmployeePropertyMappings.Count > 0)).Any();

                if (!bSSNmatchFound)
                {
                    MessageBox.Show("Preview mode is not available until employee Social Security Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                _showPreviewInterface();
                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }

            m_viewMode = viewMode;
        }

        /// <summary>
        /// Shows the drop zones and the source column list and hides every preview layer.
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
        /// Pagination runs before the layers switch, using m_employees as last set by RefreshGrid,
        /// so the preview reflects the rows imported at that time.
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
        #endregion

        #region Data Sources
        /// <summary>
        /// Scans the auf file for the first tab-separated line whose first field is PYR in any case
        /// and copies fixed positions 1, 2 and 8 to 12 into the company fields. A PYR line with
        /// fewer than 13 fields makes GetValue throw IndexOutOfRangeException. Returns false when
        /// no such line exists.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (StreamReader sr1 = new StreamReader(m_aufFilePathName))
            {
                while (!sr1.EndOfStream)
                {
                    string[] values1 = sr1.ReadLine().Split("\t".ToCharArray());
                    if (values1.Length > 1)
                    {
                        if (values1.GetValue(0).ToString().ToUpper() == "PYR")
                        {
                            m_CompanyEin = values1.GetValue(1).ToString();
                            m_CompanyName = values1.GetValue(2).ToString();
                            m_CompanyAddress1 = values1.GetValue(8).ToString();
                            m_CompanyAddress2 = values1.GetValue(9).ToString();
                            m_CompanyCity = values1.GetValue(10).ToString();
                            m_CompanyState = values1.GetValue(11).ToString();
                            m_CompanyZip = values1.GetValue(12).ToString();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first line is read and treated as the header. Column controls are rebuilt from
        /// it and each gets the drag handlers, so GetImportColumns and GenerateTdx later read the
        /// column list back from SourceColumns.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader sr = new StreamReader(m_importFilePathName))
            {
                // An empty file makes ReadLine return null, and it is reported as a load failure.
                string firstLine = sr.ReadLine();
                if (firstLine == null)
                    return false;

                // Tab is assumed first. "Name\tEmail\tTin" splits into 3 parts and stays tab;
                // "Name,Email,Tin" splits into 1 part and falls through to comma. A one-column
                // header with neither separator also takes the comma path and ends up as a single
                // column.
                string[] tabSeparator = firstLine.Split("\t".ToCharArray());
                m_delimiter = '\t';
                // This is to determine if file is TAB or COMMA separated and auto-detect it
                if (tabSeparator.Length == 1)
                {
                    string[] commaSeparator = firstLine.Split(",".ToCharArray());
                    m_delimiter = ',';
                    // For comma files the header is read again through DelimitedDataReader with
                    // its fourth argument true, and the names come from the first item it returns,
                    // replacing the plain comma split. If the reader is already at end of file,
                    // the plain split is kept.
                    using (DelimitedDataReader ddrr = new DelimitedDataReader (new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor))
                    {
                        if (!ddrr.IsAtEof)
                        {
                            DelimitedLine dl = ddrr.GetNextItem();
                            int iCols = dl.Count;
                            string[] newSeparator = new string[iCols];
                            for (int i = 0; i < iCols; i++) {
                                var oo = dl.ElementAt(i);
                                newSeparator[i] = oo.Value;
                            }
                            commaSeparator = newSeparator;
                        }
                    }
                    tabSeparator = commaSeparator;
                }

                // The counter is captured by the Select lambda, and the collection constructor
                // enumerates it once, so ColumnIndex runs 0..n-1 in header order.
                int index = 0;
                var importColumns = new ObservableCollection<ImportColumn>(
                    tabSeparator.Select(c => new ImportColumn { ColumnIndex = index++, ColumnName = c }));

                // Check for source file columns with identical names, and make unique by suffixing with an index
                SourceColumns.Children.Clear();
                foreach (ImportColumn column in importColumns)
                {
                    // Repeated names get numbered suffixes. For headers A, B, A, A, column 0 keeps
                    // "A", and the later copies become "A (2)" and "A (3)". When the loop reaches
                    // "A (2)", its name is unique, so nothing more changes.
                    if (importColumns.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        int suffix = 2;
                        // Scanning from ColumnIndex + 1 relies on ColumnIndex equalling each
                        // column's position in the collection.
                        for (int i = column.ColumnIndex + 1; i < importColumns.Count(); i++)
                        {
                            ImportColumn otherColumn = importColumns.ElementAt(i);
                            if (otherColumn.ColumnName == column.ColumnName)
                            {
                                otherColumn.ColumnName = otherColumn.ColumnName + " (" + suffix.ToString() + ")";
                                ++suffix;
                            }
                        }
                    }
                }

                foreach (var c in importColumns)
                {
                    // Each control's DataContext is the ImportColumn itself, which is what
                    // DoDragDrop carries as drag data and what GetImportColumns reads back.
                    ImportColumnControl ic = new ImportColumnControl() { DataContext = c, Margin = new Thickness(5) };
                    ToolTip personsTooltip = new ToolTip();
                    // The tooltip repeats the full column name at a fixed offset, useful when a
                    // long name is clipped in the control.
                    personsTooltip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    personsTooltip.HorizontalOffset = 10;
                    personsTooltip.VerticalOffset = 10;
                    TextBlock tbRecordTooltipContent = new TextBlock();
                    tbRecordTooltipContent.Text = c.ColumnName;
                    personsTooltip.Content = tbRecordTooltipContent;
                    ic.ToolTip = personsTooltip;
                    ic.PreviewMouseMove += new MouseEventHandler(SourceColumns_PreviewMouseMove);
                    ic.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(SourceColumns_PreviewMouseLeftButtonDown);

                    SourceColumns.Children.Add(ic);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads every data row with the same delimiter detected from the header, this time with
        /// the reader's fourth argument false. A new converter applies tdxFile.Bindings to each
        /// row. For vendor PTW008, rows with no items are skipped; every other vendor keeps them,
        /// so an empty row becomes an employee too.
        /// </summary>
        private List<T95EConsentEmployee> _importEmployees(TdxFile tdxFile)
        {
            DelimitedDataReader dr = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);
            List<T95EConsentEmployee> employees = new List<T95EConsentEmployee>();

            while (!dr.IsAtEof)
            {
                DelimitedLine dl = dr.GetNextItem();
                if (m_vendor == "PTW008")
                {
                    // skip empty rows
                    if (dl.Count > 0)
                    {
                        T95EConsentEmployee emp = new DelimitedPayeeImportConverter<T95EConsentEmployee>().Convert(dl, tdxFile.Bindings);
                        employees.Add(emp);
                    }
                }
                else
                {
                    T95EConsentEmployee emp = new DelimitedPayeeImportConverter<T95EConsentEmployee>().Convert(dl, tdxFile.Bindings);
                    employees.Add(emp);
                }
            }

            return employees;
        }

        //
        // Grid.
        public void RefreshGrid()
        {
            // Bindings are rebuilt from the current drop zones and literals, every row is imported
            // with them into m_employees, and then both grids are rebuilt from those bindings.
            TdxFile tdxFile = GenerateTdx();

            m_employees = _importEmployees(tdxFile);

            _fillGrids(tdxFile, m_employees);
        }

        /// <summary>
        /// Builds the grid columns from employeePropertyOrder and then fills one row object per
        /// employee. A simple property with no binding still gets a blank column, so the left grid
        /// always shows every standard field; an unmapped "Items" collection gets no column at all.
        /// Bindings ending in /TaxType or /StateCode never become columns.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<T95EConsentEmployee> payees)
        {
            // Clear grid.
            List<DelimitedImportBinding> payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            GridView employeeGridView = (GridView)leftGrid.View;
            employeeGridView.Columns.Clear();

            GridView additionalGridView = (GridView)rightGrid.View;
            additionalGridView.Columns.Clear();

            // Add grid columns.
            //      List this way to make a copy so that items can be removed during iteration (ToArray can't be used because a filtered enumerable is being iterated, which breaks OrderBy).
            foreach (var propertyName in employeePropertyOrder.ToList())
            {
                List<DelimitedImportBinding> collectionBindings = null;

                // An "Items" name matches every binding under that collection prefix and sorts
                // them by path text; any other name must match exactly, giving at most the
                // bindings for that one property.
                if (propertyName.EndsWith("Items"))
                    collectionBindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).OrderBy(b => b.PropertyExpr).ToList();
                else
                    collectionBindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).OrderBy(b => b.PropertyExpr).ToList();

                // filter out binding types that this importer does not support
                collectionBindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));


                // For example, if "EW2Email" has no binding, an "Email" column with empty cells is
                // still added.
                if (collectionBindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                        _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                }
                else
                {
                    _addGridColumns(collectionBindings);
                }

            }

            // Fill grid rows.
            List<T95EConsentGridRow> formEmployees = payees.Select(p => {
                // Keys come from _getBindingName, the same function that builds the cell
                // template's binding in _addGridColumn, so each cell finds its value. Literal
                // bindings also get entries, even when they have no column.
                var item = new T95EConsentGridRow { Employee = p };
                foreach (DelimitedImportBinding b in payeeBindings)
                    item.ColumnValues[_getBindingName(b.PropertyExpr)] = _getEmployeeValue(p, b.PropertyExpr);

                return item;
            }).ToList();

            leftGrid.DataContext = null; // Assure rebind to source list in WPF .
            // A grid that received no columns keeps a null DataContext and shows no rows.
            if ((employeeGridView.Columns.Count > 0)) leftGrid.DataContext = formEmployees;

            rightGrid.DataContext = null; // Assure rebind to source list in WPF .
            if ((additionalGridView.Columns.Count > 0)) rightGrid.DataContext = formEmployees;
        }

        /// <summary>
        /// Each binding becomes a column that shows data, titled by _getColumnHeader.
        /// </summary>
        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (DelimitedImportBinding b in bindings)
                _addGridColumn(_getColumnHeader(b.PropertyExpr), b.PropertyExpr, true);
        }

        /// <summary>
        /// The cell template is built as XAML text. hasData false gives a bordered blank cell; true
        /// binds the TextBlock to ColumnValues under the binding's key. A column goes to the left
        /// grid when Payee has a public property named exactly propertyExpr, and to the right grid
        /// otherwise, so a StateItems path always lands on the right.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            string xaml = "";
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
                xaml = @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""{Binding ColumnValues[" + _getBindingName(propertyExpr) + @"]}""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }

            GridView employeeGridView = (GridView)leftGrid.View;
            GridView additionalGridView = (GridView)rightGrid.View;

            GridView destGridView = null;
            if (typeof(Bratalin.NuForms.Payees.Payee).GetProperty(propertyExpr) != null)
                destGridView = employeeGridView;
            else
                destGridView = additionalGridView;

            destGridView.Columns.Add(
                new GridViewColumn()
                {
                    Header = heading,
                    CellTemplate = (DataTemplate)XamlReader.Parse(xaml)
                });
        }

        /// <summary>
        /// Selection is mirrored to the right grid. That grid's handler then sets the same item
        /// back, which is no change, so the pair settles. In Preview the selected row's Tin value
        /// goes to the navigation control; the preview check guarantees a Tin binding exists, so
        /// the "Tin" key is present.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            if (m_viewMode == ViewModes.Mapping) return;

            // SelectedItem is null after the DataContext is reset, and there is no row to show.
            if (leftGrid.SelectedItem == null) return;
            string ssnText = ((T95EConsentGridRow)leftGrid.SelectedItem).ColumnValues["Tin"];
            navControl.SelectedSsn = ssnText;
        }

        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        /// <summary>
        /// Both the scroll-changed and scroll events of either grid copy that grid's vertical
        /// offset to the other grid.
        /// </summary>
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
        /// true copies the left grid's offset onto the right grid, and false copies the right
        /// grid's offset onto the left. The destination's own ScrollChanged then copies the same
        /// offset back, which leaves the source where it is.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            ListView srcGrid = doSyncRightToLeft ? leftGrid : rightGrid;
            ListView destGrid = doSyncRightToLeft ? rightGrid : leftGrid;

            // _getScrollViewer returns null when a grid has no ScrollViewer in its visual tree
            // yet, and ScrollToVerticalOffset would then throw NullReferenceException.
            var srcScrollViewer = (ScrollViewer)_getScrollViewer(srcGrid);
            var destScrollViewer = (ScrollViewer)_getScrollViewer(destGrid);

            destScrollViewer.ScrollToVerticalOffset(srcScrollViewer.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first ScrollViewer found,
        /// starting with o itself, or null if the subtree holds none.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            if (o is ScrollViewer) { return o; }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = VisualTreeHelper.GetChild(o, i);

                var result = _getScrollViewer(child);
                if (result == null) { continue; } else { return result; }
            }

            return null;
        }
        #endregion

        #region DataModel Access
        /// <summary>
        /// Splitting on the brackets, '=' and '/' with empty parts removed separates simple and
        /// collection paths. "Tin" gives one part and is read directly from the employee.
        /// "StateItems[StateCode=CA]/StateId" gives StateItems, StateCode, CA and StateId, which
        /// select a collection item. A path that splits into two or three parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string _getEmployeeValue(T95EConsentEmployee employee, string propertyExpr)
        {
            string[] collectionExprComponents = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);

            if (collectionExprComponents.Length == 1)
            {
                return typeof(T95EConsentEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }

            return _getCollectionValue(employee, collectionExprComponents[0], collectionExprComponents[1],
                                                      collectionExprComponents[2], collectionExprComponents[3]);
        }

        /// <summary>
        /// Works through reflection. Count and the indexer named by the collection type's
        /// DefaultMemberAttribute walk items 0..Count-1, and the first item whose formatted
        /// selector value equals selection supplies the formatted property. Returns "" when no item
        /// matches. A collection type without DefaultMemberAttribute makes the [0] index throw.
        /// </summary>
        private string _getCollectionValue(T95EConsentEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            var collectionProperty = employee.GetType().GetProperty(collectionName);
            object col = collectionProperty.GetValue(employee, null);

            int count = (int)col.GetType().GetProperty("Count").GetValue(col, null);
            string defaultMemberName = ((DefaultMemberAttribute)col.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0]).MemberName;
            PropertyInfo defaultProperty = col.GetType().GetProperty(defaultMemberName);

            for (int i = 0; i < count; ++i)
            {
                object item = defaultProperty.GetValue(col, new object[] { i });
                PropertyInfo idProperty = item.GetType().GetProperty(selectorProperty);

                if (idProperty.GetValueAsNuFormFormattedString(item) == selection)
                    return item.GetType().GetValueAsNuFormFormattedString(item, propertyName);
            }

            return "";
        }

        /// <summary>
        /// Grid row keys must be plain text for the XAML binding, so StateItems paths are
        /// compressed and every other path is used as it is.
        /// </summary>
        private string _getBindingName(string propertyPath)
        {

            if (propertyPath.StartsWith("StateItems")) {
                return _getStateItemBindingName(propertyPath);
            }

            return propertyPath;
        }

        /// <summary>
        /// Splitting keeps empty parts here, so "StateItems[StateCode=CA]/StateId" gives
        /// StateItems, StateCode, CA, an empty part and StateId; items[2] and items[4] join to
        /// "CAStateId".
        /// </summary>
        private string _getStateItemBindingName(string propertyPath)
        {
            string[] items = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            return string.Format("{0}{1}", items[2], items[4]);
        }

        /// <summary>
        /// StateItems paths get a built header; every other path must be a key of
        /// employeeColumnPrettyNames.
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
        /// With the same split as _getStateItemBindingName, "StateItems[StateCode=CA]/StateId"
        /// becomes "CA State ID"; other property names are kept as they are after the state code.
        /// </summary>
        private string _getStateItemHeader(string propertyPath)
        {
            string[] items = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            string itemText = items[4];
            if (itemText == "StateId")
                itemText = "State ID";

            return string.Format("{0} {1}", items[2], itemText);
        }

        /// <summary>
        /// Returns the path unchanged.
        /// </summary>
        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;            
        }
        #endregion

        #region Tdx Generation
        /// <summary>
        /// Columns are copied from the SourceColumns controls in display order. Mapping bindings
        /// follow in _sortMappings order, and literal bindings come last. Every binding gets the
        /// class name "Payee", which _fillGrids filters on. RefreshGrid and saveMappingFile both
        /// call this, so the grids and saved files describe the same state.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            TdxFile tdxFile = new TdxFile();

            // Columns.
            foreach (ImportColumn c in GetImportColumns())
                tdxFile.Columns.Add(new DelimitedColumn() { ColumnIndex = c.ColumnIndex, ColumnName = c.ColumnName });

            // Bindings.
            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (DropZoneBox dzb in dropZoneLayer.DropZones)
                mappings.AddRange(dzb.ViewModel.EmployeePropertyMappings);

            // Mappings left with no columns are dropped here, which also keeps _getTdxBinding's
            // ImportColumns[0] from being reached on an empty list.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);

            // Mappings whose path is neither in employeePropertyOrder nor starts with "StateItems"
            // are not carried over by _sortMappings and so never reach the TDX.
            mappings = _sortMappings(mappings);

            foreach (var m in mappings)
                tdxFile.Bindings.Add(_getTdxBinding(m));

            foreach (Literal literal in this.Literals)
                tdxFile.Bindings.Add(new DelimitedImportBinding()
                {
                    PropertyExpr = literal.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource() { Value = literal.LiteralValue }
                });

            return tdxFile;
        }


        /// <summary>
        /// Simple properties come first in employeePropertyOrder order, then StateItems mappings
        /// sorted by state. Two mappings with the same simple path make SingleOrDefault throw
        /// InvalidOperationException.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            // Order the basic properties.
            List<EmployeePropertyColumnMappings> newMappings = new List<EmployeePropertyColumnMappings>();
            foreach (var propertyName in employeePropertyOrder)
            {
                EmployeePropertyColumnMappings m = mappings.Where(m1 => m1.PropertyPath == propertyName).SingleOrDefault();
                if (m != null)
                    newMappings.Add(m);
            }

            // Order the collections.
            newMappings.AddRange(_getCollectionMappings(mappings, "StateItems", null));

            return newMappings;
        }

        /// <summary>
        /// Keeps mappings under the collection prefix and sorts them by the selector value, the
        /// third non-empty part of the path. For example, [StateCode=NY] and [StateCode=CA] sort as
        /// CA, then NY. With compareFunc null, the raw string order is used.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(
            List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName)).OrderBy(m =>
            {
                string idPortion = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2];
                if (compareFunc != null)
                    return compareFunc(idPortion);

                return idPortion;
            }).ToList();
        }

        /// <summary>
        /// An Addition mapping becomes a sum of all its columns; any other mapping binds only its
        /// first column, so extra columns on a Single mapping are ignored.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            if (mapping.DataSourceType == DataSourceType.Addition)
                return new DelimitedImportBinding()
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = _getTdAdditionBinding(mapping.ImportColumns)
                };

            return new DelimitedImportBinding()
            {
                ClassName = "Payee",
                PropertyExpr = mapping.PropertyPath,
                BindTo = new DelimColumnDataSource() { ColumnName = mapping.ImportColumns[0].ColumnName }
            };
        }

        /// <summary>
        /// Each column becomes one operand, in the mapping's column order.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            DelimAdditionDataSource ds = new DelimAdditionDataSource();
            foreach (ImportColumn c in columns)
                ds.Operands.Add(new DelimColumnDataSource() { ColumnName = c.ColumnName });

            return ds;
        }
        #endregion

        #region Mapping Interface
        //
        // Drag and drop support.
        //
        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag begins once the pointer, with the left button held, moves past the system
            // minimum drag distance from m_startPoint on either axis. m_isDragging keeps a second
            // drag from starting while one is running.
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
        /// Recorded in window coordinates, matching GetPosition(null) in the move handler.
        /// </summary>
        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// With default cursors turned off and no cursor set, the cursor is left as it is and the
        /// adorner supplies the visual.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Once the pointer has left the drag scope, the next query cancels the whole drag.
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
        /// DragLeave also fires when the pointer crosses child elements, so only an event raised by
        /// the scope itself, with the pointer outside its content bounds, counts as leaving. The
        /// drop highlight is hidden on any leave of the scope.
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

                dropHighlight.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The adorner follows the pointer relative to the scope. During a drag, the first drop
        /// zone whose box, translated into dropZoneLayer coordinates, contains the pointer is
        /// outlined by dropHighlight. When no zone contains the pointer, the highlight keeps its
        /// last position and visibility.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                if (m_isDragging)
                {
                    List<DropZoneBox> dropZones = dropZoneLayer.FindChildren<DropZoneBox>().ToList();
                    Rect topLeftBoundingBox = default(Rect);

                    DropZoneBox dz = dropZones.Where(dzb =>
                    {
                        // The rectangle is kept in the outer variable from inside the lambda;
                        // FirstOrDefault stops at the first match, so afterwards it holds the
                        // rectangle of the zone that was found.
                        topLeftBoundingBox = new Rect(dzb.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dzb.ActualWidth, dzb.ActualHeight));

                        return topLeftBoundingBox.Contains(args.GetPosition(dropZoneLayer));

                    }).FirstOrDefault();

                    if (dz != null)
                    {
                        dropHighlight.Margin = new Thickness(topLeftBoundingBox.Left, topLeftBoundingBox.Top, 0, 0);
                        dropHighlight.Width = topLeftBoundingBox.Width;
                        dropHighlight.Height = topLeftBoundingBox.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// DoDragDrop blocks until the drop ends, so the handlers and AllowDrop change made before
        /// it are undone right after it, and m_isDragging covers exactly that span. The mapped
        /// column total is compared before and after; for example, 3 columns before and 4 after
        /// marks the mapping unsaved.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            //  The window underlying the Adorner. 
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;
            // The scope's own AllowDrop value is saved so it can be restored once the drag
            // finishes.
            bool oldAllowDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;

            //  Assign window event-handlers 
            GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            this.SourceColumns.GiveFeedback += feedbackhandler;
            DragEventHandler draghandler = new DragEventHandler(MainWindow_DragOver);
            m_dragScope.PreviewDragOver += draghandler;
            DragEventHandler leavehandler = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += leavehandler;
            QueryContinueDragEventHandler queryhandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryhandler;

            //  Initialize 
            this.m_adorner = new DragAdorner(this.m_dragScope, (UIElement)sender, true, 0.5, e.GetPosition((IInputElement)sender));
            this.m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(this.m_adorner);

            this.m_isDragging = true;
            this.m_dragHasLeftScope = false;

            // Count the mapped columns before the drag so a change can be detected afterwards.
            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (DropZoneBox dzb in dropZoneLayer.DropZones)
                mappings.AddRange(dzb.ViewModel.EmployeePropertyMappings);

            // The list is emptied after counting so the same list can collect the mappings again
            // after the drop.
            int iPreDDColumnCount = mappings.Sum(m => m.ImportColumns.Count);
            mappings.Clear();

            //  Start the drag 
            DragDrop.DoDragDrop(this.SourceColumns, ((FrameworkElement)sender).DataContext, DragDropEffects.Move);

            //  Clean up 
            m_dragScope.AllowDrop = oldAllowDrop;
            // Cleanup runs whether the drop succeeded, failed or was cancelled.
            AdornerLayer.GetAdornerLayer(this.m_dragScope).Remove(this.m_adorner);
            this.m_adorner = null;
            this.SourceColumns.GiveFeedback -= feedbackhandler;
            m_dragScope.DragLeave -= leavehandler;
            m_dragScope.QueryContinueDrag -= queryhandler;
            m_dragScope.PreviewDragOver -= draghandler;
            this.m_isDragging = false;

            // Zones are read again after the drop, so mappings added or removed by the drop target
            // are included in the new total.
            foreach (DropZoneBox dzb in dropZoneLayer.DropZones)
                mappings.AddRange(dzb.ViewModel.EmployeePropertyMappings);

            int iPosDDColumnCount = mappings.Sum(m => m.ImportColumns.Count);

            if (iPreDDColumnCount != iPosDDColumnCount)
                m_bMappingNotSaved = true;


            // Hidden here as well, because a drop inside a zone raises no DragLeave on the scope.
            dropHighlight.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Commands
        // Pagination.
        private void _paginatePayees()
        {
            // The form definition and export bindings are parsed from embedded resources each time
            // Preview is entered. The employees are exported into a Form, which the navigation
            // control pages through over the field layer, linked to the left grid's selection.
            FormDefinition formDefinition = new FormDefinitionReader().Parse(BribeVio.Properties.Resources.T95_ECONSENT_IMPORT_2010_nuform_formdefinition);
            PayeeToFormExportBindings payeeToFormExportBindings = new PayeeToFormExportBindingsFileReader().Parse(BribeVio.Properties.Resources.T95_ECONSENT_IMPORT_2010_nuform_history_export_bindings);

            Form result = new T95EConsentEmployeeToFormExporter(m_payer, payeeToFormExportBindings, formDefinition).ExportPayees(m_employees);
            navControl.Initialize(result, fieldLayer, leftGrid);
        }

        // View mode.        
        private void cmdViewMode_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The check marks show the current mode, and the context menu opens below the button
            // on a left click.
            mnuMappingMode.IsChecked = m_viewMode == ViewModes.Mapping;
            mnuPreviewMode.IsChecked = m_viewMode == ViewModes.Preview;
            cmdViewMode.ContextMenu.PlacementTarget = cmdViewMode;
            cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            ContextMenuService.SetPlacement(cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);
            cmdViewMode.ContextMenu.IsOpen = true;
        }

        private void cmdViewMode_MenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Handling the opening event and closing the menu keeps a right click from opening it;
            // only the left-click handler opens it.
            cmdViewMode.ContextMenu.IsOpen = false;
            e.Handled = true;
        }

        /// <summary>
        /// Returning to Mapping mode needs no checks.
        /// </summary>
        private void cmdMappingMode_Click(object sender, RoutedEventArgs e)
        {
            _setViewMode(ViewModes.Mapping);
        }

        /// <summary>
        /// _setViewMode refuses this when Tin is not mapped.
        /// </summary>
        private void cmdPreviewMode_Click(object sender, RoutedEventArgs e)
        {
            _setViewMode(ViewModes.Preview);
        }

        // Mappings.
        private void cmdSaveMapping_Click(object sender, RoutedEventArgs e)
        {
            // The result is ignored; a cancelled dialog simply leaves the unsaved flag set.
            saveMappingFile();
        }

        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            // A No answer leaves the mappings and literals untouched.
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) return;

            // Clearing also resets the unsaved flag, so an emptied mapping does not prompt for a
            // save.
            _clearMappings(dropZoneLayer.DropZones);
        }

        private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
        {
            // Runs the delete dialog; the mappings currently shown are not affected.
            deleteMappingFile();
        }
        
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            // Same requirement as Preview: the Tin drop zone must hold at least one mapping before
            // anything is written.
            bool bSSNmatchFound = dropZoneLayer.DropZones.Where(dz => ((dz.ViewModel.SimplePropertyName == "Tin") && 
                (dz.ViewModel.EmployeePropertyMappings.Count > 0))).Any();
            if (!bSSNmatchFound)
            {
                MessageBox.Show("Cannot perform Mapping Complete until Employee Social Security Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The save prompt comes before the exchange file is appended to, so cancelling it
            // leaves the file untouched.
            if (m_bMappingNotSaved)
            {
                if (!saveMappingDataPrompt())
                    return;
                else
                    m_bMappingNotSaved = false;
            }

            // Write .auf file.
            AufFile aufFile = new T95EConsentEmployeeToAufExporter(m_payer, m_year).ExportPayees(m_employees);

            // Opened in append mode, so the records go after the existing contents of the auf
            // file. CMP records are skipped. Each record writes its type and then fields
            // 1..highest key, each preceded by a tab, with missing positions left empty: keys
            // "1"="a" and "3"="c" give TYPE\ta\t\tc. Each line ends with a bare "\n". Keys must
            // parse as integers, and a record with no entries makes Max throw.
            using (StreamWriter sw = new StreamWriter(m_aufFilePathName, true))
            {
                foreach (AufRecord r in aufFile.Records) 
                {
                    if (r.RecordType == "CMP")
                        continue;

                    sw.Write(r.RecordType);

                    int positionCount = r.Max(kv => Convert.ToInt32(kv.Key));
                    for (int iPosition = 1; iPosition <= positionCount; iPosition++)
                    {
                        sw.Write("\t");
                        if (r.ContainsKey(iPosition.ToString()))
                            sw.Write(r[iPosition.ToString()]);
                    }
                    sw.Write("\n");
                }
            }

            // Marked complete before shutting down, so Window_Closing skips the confirmation; the
            // unsaved flag was already handled above.
            m_bMappingComplete = true;
            Application.Current.Shutdown(1);
        }

        //
        // Menu.
        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            // Same confirmation and clearing as the toolbar clear button.
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) return;

            _clearMappings(dropZoneLayer.DropZones);
        }

        /// <summary>
        /// _loadMappings clears the existing mappings and literals before applying the chosen file.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "TDX Files|*.tdx||",
                Title = "Open Mappings File",
            };

            if (dialog.ShowDialog().GetValueOrDefault() == false)
                return;

            // An incompatible or unreadable file is reported by _loadMappings, which returns
            // without changing the current mappings.
            _loadMappings(dialog.FileName);
        }

        /// <summary>
        /// Switches the import file. Mappings and literals are cleared, because their column names
        /// belong to the old file, and the column list is rebuilt from the new header.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "Files|*.*||",
                Title = "Open Tab-Delimited File",
            };

            if (dialog.ShowDialog().GetValueOrDefault() == false)
                return;

            // _loadImportFileColumns reads its header from this path, so the path must be set
            // before that call.
            m_importFilePathName = dialog.FileName;

            // Clear existing mappings.
            _clearMappings(dropZoneLayer.DropZones);

            // Load columns.
            _loadImportFileColumns();
        }
        #endregion

        #region Mapping Support
        //
        // Mapping support.
        //
        public List<DropZoneBox> GetDropZones()
        {
            // Returns the drop-zone layer's own list, not a copy.
            return dropZoneLayer.DropZones;
        }

        public List<ImportColumn> GetImportColumns()
        {
            // Reads the columns back from the controls' DataContexts, in the order they appear in
            // SourceColumns.
            return SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
        }
        
        /// <summary>
        /// Removes all user-defined tax types, then rebuilds them from LocalItems literals. For
        /// "LocalItems[K=ABC]/TaxType"=5 and "LocalItems[K=ABC]/StateCode"=OH, the prefix
        /// "LocalItems[K=ABC]" yields the code ABC, and a Local type is added with TaxTypeCode 5
        /// for OH, unless one with that state and W2Name already exists. A prefix missing either
        /// literal, or with a duplicate, makes Single throw.
        /// </summary>
        public void ResetTaxTypes ()
        {
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            foreach (string localPath in Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/"))).Distinct().ToList())
            {
                // Splitting on the brackets and '=' keeps empty parts, so items[2] is the value
                // after '='.
                string[] items = localPath.Split(new char[] { '[', ']', '=' });
                string localCode = items[2];

                string taxType = Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
                string state = Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;

                if (TaxTypes.Instance.Where(tt => (tt.State == state && tt.W2Name == localCode)).SingleOrDefault() == null)
                    TaxTypes.Instance.Add(new TaxTypeItem() { 
                                                W2Name = localCode, Name = localCode, 
                                                State = state, TaxTypeCode = Convert.ToInt32(taxType), 
                                                IsUserDefined = true, Category = "Local", SubCategory = "Other" });
            }
        }

        // helper methods
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            // T95EConsentMappingSupport empties each zone's mappings. Literals get a new list, and
            // the unsaved flag is reset.
            foreach (DropZoneBox dzb in dropZones)
            {
                T95EConsentMappingSupport.ClearEmployeePropertyMappings(dzb);
            }

            this.Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// The first bracketed selector is removed before matching, so
        /// "StateItems[StateCode=CA]/StateId" is looked up as "StateItems/StateId". Returns null
        /// when no zone lists the path, and SingleOrDefault throws if more than one zone does.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            int indexFirstBracket = propertyExpr.IndexOf("[");
            if (indexFirstBracket != -1)
            {
                int indexSecondBracket = propertyExpr.IndexOf("]", indexFirstBracket + 1);
                if (indexSecondBracket != -1)
                    propertyExpr = propertyExpr.Substring(0, indexFirstBracket) + propertyExpr.Substring(indexSecondBracket + 1);
            }

            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Any exception while reading is reported as "not available", and an incompatible file is
        /// rejected before anything is cleared, so both failures keep the current mappings.
        /// Otherwise every binding becomes either a Literal or a zone mapping with its columns, and
        /// tax types are rebuilt. The grids are not refreshed here.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));
            // Column names come from the controls currently shown, which reflect any " (n)"
            // suffixes given to duplicate headers.
            List<ImportColumn> fileColumns = Instance.GetImportColumns();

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

            // Compatibility means the same number of columns and the same set of names in both
            // directions; order is not compared. File A, B, C matches a TDX listing C, B, A, but
            // not one listing A, B, D.
            if (!_validateTdxFileIsCompatible(tdxFile, fileColumns))
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            List<DropZoneBox> dropZones = dropZoneLayer.DropZones;

            _clearMappings(dropZones);

            foreach (DelimitedImportBinding binding in tdxFile.Bindings)
            {
                DropZoneBox dz = _findPropertyDropZone(dropZones, binding.PropertyExpr);
                if (dz == null)
                {
                    // A binding with no drop zone is taken to be a literal; any other data source
                    // kind makes this cast throw InvalidCastException.
                    string literalValue = ((DelimLiteralDataSource)binding.BindTo).Value;
                    Literals.Add(new Literal() { PropertyPath = binding.PropertyExpr, LiteralValue = literalValue });
                }
                else
                {
                    EmployeePropertyColumnMappings m = new EmployeePropertyColumnMappings()
                    {
                        DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                        PropertyPath = binding.PropertyExpr,
                    };
                    dz.ViewModel.EmployeePropertyMappings.Add(m);

                    List<ImportColumn> columns = new List<ImportColumn>();
                    if (m.DataSourceType == DataSourceType.Addition)
                    {
                        // Each operand is matched to exactly one file column by name; the
                        // compatibility check has already ensured that every TDX column name
                        // exists in the file.
                        columns.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(
                            cds => fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single()));
                    }
                    else
                    {
                        columns.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());
                    }

                    foreach (ImportColumn c in columns)
                        T95EConsentMappingSupport.AddColumnToMapping(dz, m, c);
                }
            }

            // Rebuilt last, once Literals holds the local tax literals from the file.
            ResetTaxTypes();
        }

        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            List<string> fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Count != tdxFile.Columns.Count)
                return false;

            List<string> tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();

            if (fileColumnNames.Where(fc => !tdxColumns.Contains(fc)).Any())
                return false;

            if (tdxColumns.Where(fc => !fileColumnNames.Contains(fc)).Any())
                return false;

            return true;
        }

        #endregion

        #region Window Events
        /// <summary>
        /// Runs on every activation but shows the welcome text only the first time. The two known
        /// vendor codes get their own wording, and every other vendor gets the default text.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (!m_bWelcomeDisplayed)
            {
                m_bWelcomeDisplayed = true;
                string messageBoxText = "Welcome to the mapping step of the Fabrikam eFiling Service." +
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
                    messageBoxText = "Welcome to the mapping step of the Electronic Filing Solutions." +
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
                    messageBoxText = "Welcome to the mapping step of the Contoso Books 1099 Service." +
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
                string caption = "Importer";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBoxResult result;

                // Display message box
                result = MessageBox.Show(messageBoxText, caption, button);
            }
        }

        /// <summary>
        /// Before Mapping Complete, closing needs a Yes, and unsaved changes then get the save
        /// prompt; cancelling that prompt keeps the window open. A close that goes ahead calls
        /// Environment.Exit(0), which ends the process with code 0 at once, unlike the code 1 used
        /// after startup failures and Mapping Complete. After completion, only unsaved changes can
        /// stop the close.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (m_bMappingComplete == false)
            {
                string messageBoxText = "Are you sure you want to close the mapping tool?" +
                           "\n\nClosing the mapping tool will end the process.  If you\nmeant to go to the next step, click the mapping complete\nbutton on the tool bar at the top.";
                string caption = "Importer";
                MessageBoxButton button = MessageBoxButton.YesNo;
                MessageBoxImage icon = MessageBoxImage.Information;

                MessageBoxResult result;

                // Display message box
                result = MessageBox.Show(messageBoxText, caption, button, icon);
                if (result == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved)
                    {
                        if (!saveMappingDataPrompt())
                            e.Cancel = true;
                    }
                }
                else if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
                    e.Cancel = true;

                // Reached only when the user confirmed and either had nothing unsaved or finished
                // the save prompt without cancelling.
                if (!e.Cancel)
                    Environment.Exit(0);
            }
            else
            {
                if (m_bMappingNotSaved)
                {
                    if (!saveMappingDataPrompt())
                    e.Cancel = true;
                }
            }
        }

        #endregion

        #region Button Events
        /// <summary>
        /// The unsaved flag is cleared whenever the dialog is confirmed, even when the chosen file
        /// does not exist and nothing is loaded.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            OpenMappingFileDialog dialog = new OpenMappingFileDialog();
            string selectedPath;
            if (dialog.ShowDialog(m_mappingFilePath, out selectedPath, "employee"))
            {
                if (System.IO.File.Exists(selectedPath))
                    _loadMappings(selectedPath);

                m_bMappingNotSaved = false;
            }
        }

        /// <summary>
        /// Help opens at a fixed topic in Importer.chm from the application's startup folder; when
        /// that file is missing, the click does nothing.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string helpTopicId = "53";
            // Display context sensitive help
            string helpFilePath = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";

            // ensure help file found
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(helpFilePath);
            if (fileInfo.Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, helpFilePath, System.Windows.Forms.HelpNavigator.TopicId, helpTopicId);
            }
        }
        #endregion

        #region Resizing 

        /// <summary>
        /// Until the user resizes, the width tracks the content: navigation host plus drop-zone
        /// layer plus a 50-pixel margin, for example 300 + 900 + 50 = 1250.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (!m_bSizeChanged)
                Width = (pnlNavHost.ActualWidth) + dropZoneLayer.ActualWidth + 50;
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes before the welcome text is shown are treated as startup layout. After
            // it, any size change sets the flag, including one caused by the width set in
            // Window_LayoutUpdated.
            if (m_bWelcomeDisplayed)
                m_bSizeChanged = true;
        }
 
        #endregion

        #region Nested Types

        /// <summary>
        /// A fixed value for one property path, stored in mapping files as a literal binding
        /// instead of a column.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        #endregion
    }
}
