/*
 * Runs a WPF window where a user maps the columns of a tab- or comma-delimited data file onto the
 * boxes of a patronage 1099 form, previews the result, and appends the exported records to an AUF
 * file. The constructor reads the year, file paths and vendor from the command line. It then loads
 * payer data from the AUF file's PYR line, turns the import file's header into draggable column
 * controls, and can load a saved mapping. GenerateTdx turns the drop zones' mappings plus the
 * Literals list into a TdxFile; RefreshGrid uses it to reimport every data row and rebuild two
 * scroll-synchronized grids. Preview exports the rows to a form for the navigation control, and
 * Mapping Complete appends AUF records and shuts down. The flags m_bMappingNotSaved and
 * m_bMappingComplete are shared by the save, clear, load and closing paths to decide when to
 * prompt.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.T99Patr;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using BribeVio.Support;

namespace BribeVio
{
    public partial class MainWindow1099Patr : Window
    {
        /// <summary>
        /// Static handle set by the constructor; _loadMappings, saveMappingFile and the vendor
        /// title change read through it, so it refers to the most recently constructed window.
        /// </summary>
        public static MainWindow1099Patr Instance { get; set; }
        /// <summary>
        /// Property paths bound to a fixed value instead of an import column. GenerateTdx writes
        /// each as a Payee binding with a DelimLiteralDataSource after the column mappings,
        /// _loadMappings rebuilds the list from any binding that matches no drop zone, and
        /// _clearMappings replaces it with an empty list.
        /// </summary>
        public List<Literal> Literals { get; set; }

        /// <summary>
        /// Active property order, pointed at T99Patr_employeePropertyOrder in the constructor. It
        /// sets the left-to-right order of grid columns in _fillGrids and the order of bindings in
        /// _sortMappings, which drops any mapping whose path is not in this list.
        /// </summary>
        List<string> employeePropertyOrder;
        /// <summary>
        /// Payee property names in the order they appear on the form. Each name must also be a key
        /// of the pretty-name dictionary, because _fillGrids looks up a header for every entry.
        /// </summary>
        List<string> T99Patr_employeePropertyOrder = new List<string>
        {
            "Rin",
            "Name",
            "FirstName",
            "MiddleInitial",
            "LastName",
            "Address1",
            "Address2",
            "City",
            "State",
            "Zip",

            // unused fields
            "RecptNumber",
            "Is2ndTin",

            // type codes
            "PatrPatronageDiv",
            "PatrNonpatronageDist",
            "PatrPerUnitRetainAlloc",
            "PatrFederalWithheld",
            "PatrRedemptionNonQual",
            "PatrDomesticProduction",
            "PatrInvestmentCredit",
            "PatrWorkOpportunityCredit",
            "PatrPatronAMTAdjustment",
            "PatrOtherCreditDeduction"
        };

        /// <summary>
        /// Active header lookup, set in the constructor. _getColumnHeader uses the dictionary
        /// indexer, so any path with no key here, including the path of a mapped binding, throws
        /// KeyNotFoundException while the grids are built.
        /// </summary>
        Dictionary<string, string> employeeColumnPrettyNames;
        /// <summary>
        /// Grid headers keyed by the same names as the property order list.
        /// </summary>
        Dictionary<string, string> T99Patr_employeeColumnPrettyNames = new Dictionary<string, string>
        {
            { "Rin", "Recipient Id Num" },
            { "Name", "Full/Company Name" },
            { "FirstName", "First Name" },
            { "MiddleInitial", "MI" },
            { "LastName", "Last Name" },
            { "Address1", "Address 1" },
            { "Address2", "Address 2" },
            { "City", "City" },
            { "State", "State" },
            { "Zip", "Zip" },

            // unused fields
            { "RecptNumber", "Account Num" },
            { "Is2ndTin", "2nd TIN not." },

            // type codes
            { "PatrPatronageDiv", "Patronage dividends" },
            { "PatrNonpatronageDist", "Nonpatronage distributions" },
            { "PatrPerUnitRetainAlloc", "Per-unit retain allocations" },
            { "PatrFederalWithheld", "Federal income tax withheld" },
            { "PatrRedemptionNonQual", "Redemption of nonqualified notices and retain allocations" },
            { "PatrDomesticProduction", "Domestic production activities deduction" },
            { "PatrInvestmentCredit", "Investment credit" },
            { "PatrWorkOpportunityCredit", "Work opportunity credit" },
            { "PatrPatronAMTAdjustment", "Patron’s AMT adjustment" },
            { "PatrOtherCreditDeduction", "Other credits and deductions" }
        };

        /// <summary>
        /// Data file whose header line supplies the draggable columns and whose rows are reimported
        /// on every RefreshGrid; set from the "data" argument or the Load Import File menu.
        /// </summary>
        private string m_importFilePathName = "";
        /// <summary>
        /// AUF file: it is read for the PYR payer line at startup and appended to by Mapping
        /// Complete.
        /// </summary>
        private string m_aufFilePathName = "";
        /// <summary>
        /// Starting location passed to the open, save and delete mapping dialogs.
        /// </summary>
        private string m_mappingFilePath = "";
        /// <summary>
        /// Payer fields filled from the AUF PYR line. They stay empty when no such line exists, and
        /// _doStartup copies them into m_payer.
        /// </summary>
        private string m_CompanyName = "";
        private string m_CompanyAddress1 = "";
        private string m_CompanyAddress2 = "";
        private string m_CompanyCity = "";
        private string m_CompanyState = "";
        private string m_CompanyZip = "";
        private string m_CompanyEin = "";
        /// <summary>
        /// Uppercased vendor code from the command line; it is only compared against one value to
        /// switch the window title and welcome text.
        /// </summary>
        private string m_vendor = "";

        /// <summary>
        /// Payer record created in _doStartup and passed to both the form exporter for preview and
        /// the AUF exporter.
        /// </summary>
        Payer m_payer;
        /// <summary>
        /// Rows from the latest RefreshGrid. Preview and Mapping Complete export exactly this list,
        /// so mapping changes reach them only after a refresh.
        /// </summary>
        List<T99PatrEmployee> m_employees;

        /// <summary>
        /// Mapping shows the drop zones and source columns; Preview shows the filled form and the
        /// navigation control.
        /// </summary>
        private enum ViewModes
        {
            Mapping,
            Preview
        }

        /// <summary>
        /// One fixed-value binding: the property path it targets and the text placed there.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        /// <summary>
        /// Changed only by _setViewMode, and only after its checks pass.
        /// </summary>
        private ViewModes m_viewMode = ViewModes.Mapping;
        /// <summary>
        /// Field separator for the import file. It stays tab unless splitting the header on tab
        /// gives a single field, in which case _loadImportFileColumns switches to comma;
        /// _importEmployees reads rows with whatever value this holds.
        /// </summary>
        private char m_delimiter = '\t';
        /// <summary>
        /// Zero means no year argument was given, which stops startup.
        /// </summary>
        private int m_year = 0;
        /// <summary>
        /// Set on first activation so the welcome message appears once; it also gates
        /// Window_SizeChanged.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// True when mappings changed since the last save or load. The close and Mapping Complete
        /// paths offer a save prompt while it is set.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// Once true, Window_Closing skips the "are you sure" prompt; set before each deliberate
        /// shutdown.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Once true, Window_LayoutUpdated stops resizing the window to fit its content.
        /// </summary>
        private bool m_bSizeChanged = false;
        /// <summary>
        /// True during the startup load and the first RefreshGrid in the constructor, false
        /// afterwards.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        /// <summary>
        /// Order matters here. The payer fields must be read from the AUF file before _doStartup
        /// copies them into m_payer. The import columns and any saved mapping loaded by _doStartup
        /// must exist before RefreshGrid builds the first grid.
        /// </summary>
        public MainWindow1099Patr()
        {
            Instance = this;
            Literals = new List<Literal>();
            InitializeComponent();

            // Clamps the designed size to the primary screen so the window does not open larger
            // than it.
            if (this.Width > SystemParameters.PrimaryScreenWidth)
            {
                this.Width = SystemParameters.PrimaryScreenWidth;
            }

            if (this.Height > SystemParameters.PrimaryScreenHeight)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
            }

            // Starts in Mapping mode, which is the mode that needs no mapped Rin.
            _setViewMode(ViewModes.Mapping);

            employeePropertyOrder = T99Patr_employeePropertyOrder;

            employeeColumnPrettyNames = T99Patr_employeeColumnPrettyNames;

            // Parse the command line
            Utility.CommandLine.Parse(Environment.GetCommandLineArgs());

            // The tokenizer yields key/value pairs; each pair is echoed to the console before it
            // is examined.
            CommandLineTokenizer srvCommandLine = new CommandLineTokenizer();

            Console.WriteLine("Command Line Arguments:");
            srvCommandLine.Tokenize(Environment.CommandLine);
            foreach (KeyValuePair<string, string> kvp in srvCommandLine.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", kvp.Key, kvp.Value));
                // "year" is compared exactly as given, while the other keys are lowercased first,
                // so an uppercase "YEAR" key would not set the year. Convert.ToInt32 throws on a
                // non-numeric value.
                if (kvp.Key == "year")
                {
                    m_year = Convert.ToInt32(kvp.Value);
                }
                else if (kvp.Key.ToLower() == "auf")
                {
                    // Path values are trimmed and then stripped of surrounding double quotes, so a
                    // quoted path padded with spaces ends up as the bare path.
                    m_aufFilePathName = kvp.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart('"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('"');
                }
                else if (kvp.Key.ToLower() == "data")
                {
                    m_importFilePathName = kvp.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('"');
                }
                else if (kvp.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = kvp.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('"');
                }
                else if (kvp.Key.ToLower() == "vendor")
                {
                    // The vendor value is cleaned the same way and uppercased, so the comparisons
                    // against it ignore the case the user typed.
                    m_vendor = kvp.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('"');
                    m_vendor = m_vendor.TrimEnd('"');
                    m_vendor = m_vendor.ToUpper();
                }
            }

            // Year, AUF path, data path and mapping path are all required; vendor is optional.
            if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
            {
                string strMessage = "Command line parameters are incomplete";
                string strTitle = "1099 Importer";
                MessageBoxButton buttons = MessageBoxButton.OK;
                MessageBoxImage icon = MessageBoxImage.Error;
                MessageBox.Show(strMessage, strTitle, buttons, icon);
                // Marks the mapping as complete so the closing handler raised by Shutdown asks no
                // confirmation; exit code 1 is passed, and return stops construction.
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }

            // One vendor code swaps in an alternate window title; MainWindow_Activated switches
            // the welcome text the same way.
            if (m_vendor == "BGT048")
            {
                Instance.Title = "Northwind Tax Center";
            }

            // The bool result is not checked; if no PYR line is found, the company fields stay
            // empty.
            _loadCompanyPayerInfo();

            m_bInitialLoadInProgress = true;

            if (!_doStartup())
            {
                m_bMappingComplete = true;
                System.Windows.Application.Current.Shutdown(1);
            }

            RefreshGrid();

            m_bInitialLoadInProgress = false;
        }

        public void SetMappingNotSaved()
        {
            m_bMappingNotSaved = true;
        }

        /// <summary>
        /// Filing year from the command line; it is zero only before the constructor parses it.
        /// </summary>
        public int GetFilingYear()
        {
            return m_year;
        }

        /// <summary>
        /// Builds the payer, checks that the tax database exists in the application folder, loads
        /// tax items for the filing year, reads the import header into column controls and offers
        /// to open an earlier mapping. Returns false when the database is missing or the import
        /// file is empty; the constructor then shuts down.
        /// </summary>
        private bool _doStartup()
        {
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

            // Placeholder text for the EIN and name boxes of the mapping form.
            dropZoneLayer.CCompanyEin.Content = "This will be entered in";
            dropZoneLayer.ExtraInfo.Content = "the company setup later.";
            dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

            string dbPath = System.AppDomain.CurrentDomain.BaseDirectory + "BratalinData.sqlite";
            if (!File.Exists(dbPath))
            {
                MessageBox.Show("BratalinData.sqlite is missing.  Program cannot continue.\n\n" + dbPath, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Loads the tax type items for the filing year, passed as its decimal text.
            Bratalin.NuForms.AufInterop.TaxTypes.InitLoadSqlItems(m_year.ToString());

            if (!_loadImportFileColumns())
            {
                return false;
            }

            // The dialog returns true when the user confirms. Only the "select previous" choice
            // with an existing file loads mappings, and any confirmed choice resets the unsaved
            // flag. _loadMappings may still show an error and load nothing if the file is
            // incompatible.
            string selectedMappingFile;
            OpenMappingFileDialog dialog = new OpenMappingFileDialog();
            bool result = dialog.ShowDialog(m_mappingFilePath, out selectedMappingFile, "1099");
            if (result)
            {
                if (dialog.radBtnSelectPrevious.IsChecked == true)
                {
                    if (File.Exists(selectedMappingFile))
                    {
                        _loadMappings(selectedMappingFile);
                    }
                }
                m_bMappingNotSaved = false;
            }

            return true;
        }

        /// <summary>
        /// Asks whether to save mappings. Returns true when the caller may go on: on No, or on Yes
        /// with a completed save. Returns false on Cancel or when the save dialog itself is
        /// cancelled, and callers then keep the window open.
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            string strMessage = "Would you like to save a copy of mapping data?";
            string strTitle = "1099 Importer";
            MessageBoxButton buttons = MessageBoxButton.YesNoCancel;
            MessageBoxImage icon = MessageBoxImage.Information;
            MessageBoxResult result = MessageBox.Show(strMessage, strTitle, buttons, icon);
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
        /// Lets the user pick a target, serialises the current state from GenerateTdx under the
        /// format name "1099_PATR_IMPORT" and clears the unsaved flag. Returns the dialog result,
        /// so false means nothing was written.
        /// </summary>
        public bool saveMappingFile()
        {
            SaveMappingFileDialog dialog = new SaveMappingFileDialog();
            string selectedMappingFile;
            bool result = dialog.ShowDialog(m_mappingFilePath, out selectedMappingFile, "1099");
            if (result)
            {
                TdxFile tdxFile = Instance.GenerateTdx();
                TdxWriter tdxWriter = new TdxWriter();
                tdxWriter.Save(tdxFile, "1099_PATR_IMPORT", selectedMappingFile);
                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Information);
                m_bMappingNotSaved = false;
            }

            return result;
        }

        /// <summary>
        /// Deletes the chosen mapping file. Returns false if the dialog was cancelled or
        /// File.Delete threw; the error message is shown only in the second case. The unsaved flag
        /// and the current mappings are not touched.
        /// </summary>
        public bool deleteMappingFile()
        {
            DeleteMappingFileDialog dialog = new DeleteMappingFileDialog();
            string selectedMappingFile;
            bool result = dialog.ShowDialog(m_mappingFilePath, out selectedMappingFile, "1099");
            if (result)
            {
                try
                {
                    File.Delete(selectedMappingFile);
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

        /// <summary>
        /// Switching to Preview requires at least one mapping in the drop zone whose simple
        /// property name is Rin. Without it, a message is shown and m_viewMode stays as it was. The
        /// Clear and Open mapping buttons are enabled in Mapping mode and disabled in Preview.
        /// </summary>
        void _setViewMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.Mapping)
            {
                _showMappingInterface();
                btnClearMapping.IsEnabled = true;
                btnOpenMapping.IsEnabled = true;
            }
            else
            {
                bool bIsRinMapped = dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin"
                                                               && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any();
                if (!bIsRinMapped)
                {
                    System.Windows.MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.", "Preview Not Available",
                       MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Builds the preview form from m_employees before the layers are swapped; see
                // _paginatePayees.
                _showPreviewInterface();
                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }

            m_viewMode = viewMode;
        }
        /// <summary>
        /// Shows the drop-zone layer and the draggable source columns, and hides the form preview
        /// layers.
        /// </summary>
        void _showMappingInterface()
        {
            dropZoneLayer.Visibility = System.Windows.Visibility.Visible;
            staticLayer.Visibility = System.Windows.Visibility.Collapsed;
            fieldLayer.Visibility = System.Windows.Visibility.Collapsed;
            navControl.Visibility = System.Windows.Visibility.Collapsed;
            SourceColumns.Visibility = System.Windows.Visibility.Visible;
            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }

        /// <summary>
        /// Pagination runs first, so the navigation control holds the current employees' form
        /// before it becomes visible.
        /// </summary>
        void _showPreviewInterface()
        {
            _paginatePayees();
            dropZoneLayer.Visibility = System.Windows.Visibility.Collapsed;
            staticLayer.Visibility = System.Windows.Visibility.Visible;
            fieldLayer.Visibility = System.Windows.Visibility.Visible;
            navControl.Visibility = System.Windows.Visibility.Visible;
            SourceColumns.Visibility = System.Windows.Visibility.Collapsed;
            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Scans the AUF file line by line, splitting on tabs, for the first line whose first field
        /// is PYR in any case and which has more than one field. Fields 1, 2 and 8 to 12 give the
        /// EIN, name, address lines, city, state and zip. Returns true on the first match and false
        /// if no line matches.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (StreamReader reader = new StreamReader(m_aufFilePathName))
            {
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    string[] columns = line.Split("\t".ToCharArray());

                    if (columns.Length > 1 && columns.GetValue(0).ToString().ToUpper() == "PYR")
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
            return false;
        }

        /// <summary>
        /// Reads only the header line of the import file, decides the delimiter, builds an
        /// ImportColumn per header field with its zero-based index, renames duplicates and replaces
        /// the draggable controls in SourceColumns. Returns false only for an empty file.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader reader = new StreamReader(m_importFilePathName))
            {
                // get first line to determine how many columns there are
                string line = reader.ReadLine();
                // an empty file has no header line to load
                if (line == null)
                {
                    return false;
                }
                // Tab is tried first; a header containing at least one tab keeps tab as the
                // delimiter.
                string[] colNames = line.Split("\t".ToCharArray());
                m_delimiter = '\t';

                // if there is only one column, it's likely a comma-delim file
                // lets try with that delimiter
                if (colNames.Length == 1)
                {
                    // The naive comma split is replaced by the names DelimitedDataReader reads in
                    // header-only mode, taken in order from the values of the first line's
                    // key/value pairs, when the reader is not at end of file.
                    colNames = line.Split(",".ToCharArray());
                    m_delimiter = ',';

                    // use our DelimitedDataReader to get the column names as read by that reader
                    using (var dataReader = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, headerLineOnly: true, vendor: ""))
                    {
                        if (!dataReader.IsAtEof)
                        {
                            DelimitedLine firstLine = dataReader.GetNextItem();
                            int numKeys = firstLine.Count;
                            string[] cols = new string[numKeys];
                            KeyValuePair<string, string> kvp;

                            for (int i = 0; i < numKeys; i++)
                            {
                                kvp = firstLine.ElementAt(i);
                                cols[i] = kvp.Value;
                            }

                            colNames = cols;
                        }
                    }
                }


                // index++ runs inside the Select while the ObservableCollection constructor
                // enumerates it, so the columns get indexes 0, 1, 2 and so on in header order.
                int index = 0;
                ObservableCollection<ImportColumn> sourceCols =
                    new ObservableCollection<ImportColumn>(
                        colNames.Select(c => new ImportColumn
                        {
                            ColumnIndex = index++,
                            ColumnName = c
                        }));

                SourceColumns.Children.Clear();

                // Later copies of a duplicate name get suffixes counted from 2, and the first copy
                // keeps its name: headers Amt, Amt, Amt become Amt, Amt (2), Amt (3). Bindings and
                // _loadMappings find columns by name, so names need to be distinct.
                foreach (ImportColumn column in sourceCols)
                {
                    if (sourceCols.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        int suffix = 2;
                        for (int i = column.ColumnIndex + 1; i < sourceCols.Count(); i++)
                        {
                            ImportColumn c = sourceCols.ElementAt(i);
                            if (c.ColumnName == column.ColumnName)
                            {
                                c.ColumnName = c.ColumnName + " (" + suffix.ToString() + ")";
                                suffix++;
                            }
                        }
                    }
                }

                foreach (ImportColumn col in sourceCols)
                {
                    // Each control's DataContext is its ImportColumn. GetImportColumns reads the
                    // columns back from these controls, so the panel's children are what
                    // GenerateTdx sees.
                    ImportColumnControl c = new ImportColumnControl
                    {
                        DataContext = col,
                        Margin = new Thickness(5, 5, 5, 5)
                    };

                    // The tooltip repeats the column name, including any duplicate suffix.
                    ToolTip tip = new ToolTip();
                    tip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    tip.HorizontalOffset = 10;
                    tip.VerticalOffset = 10;
                    TextBlock text = new TextBlock();
                    text.Text = col.ColumnName;
                    tip.Content = text;
                    c.ToolTip = tip;

                    // The two preview handlers start a drag: button-down records the start point,
                    // and mouse-move starts dragging once the pointer passes the system drag
                    // distance.
                    c.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    c.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;

                    SourceColumns.Children.Add(c);
                }

                return true;
            }
        }

        /// <summary>
        /// Reads every data row of the import file with the current delimiter and converts each
        /// into a T99PatrEmployee using the TdxFile's bindings, returning them in file order. A
        /// file with no data rows gives an empty list.
        /// </summary>
        private List<T99PatrEmployee> _importEmployees(TdxFile tdxFile)
        {
            // headerLineOnly is false, so the reader skips the header line and yields data rows.
            DelimitedDataReader dataReader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, headerLineOnly: false, vendor: "");

            List<T99PatrEmployee> importedEmployees = new List<T99PatrEmployee>();
            while (!dataReader.IsAtEof)
            {
                DelimitedLine line = dataReader.GetNextItem();
                T99PatrEmployee employee = 
                    new DelimitedPayeeImportConverter<T99PatrEmployee>()
                        .Convert(line, tdxFile.Bindings);
                importedEmployees.Add(employee);
            }

            return importedEmployees;
        }

        /// <summary>
        /// Rebuilds all displayed data from the current mappings: a fresh TdxFile, a full reimport
        /// of the data file into m_employees, and new grid columns and rows.
        /// </summary>
        public void RefreshGrid()
        {
            TdxFile tdxFile = GenerateTdx();
            m_employees = _importEmployees(tdxFile);
            _fillGrids(tdxFile, m_employees);
        }

        /// <summary>
        /// Builds the columns of the left and right grids in property order and one row per payee.
        /// A property with no binding still gets an empty placeholder column, so every listed field
        /// appears. Bindings whose path ends in /TaxType get no column, but their values still go
        /// into each row.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<T99PatrEmployee> payees)
        {
            var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            GridView leftView = (GridView)leftGrid.View;
            leftView.Columns.Clear();

            GridView rightView = (GridView)rightGrid.View;
            rightView.Columns.Clear();

            // add a column for each property in the EIN section
            foreach (string propertyName in employeePropertyOrder.ToList())
            {
                List<DelimitedImportBinding> thisSetOfBindings = null;
                // Names ending in Items are treated as blocks: every binding whose path starts
                // with that name becomes a column, sorted by path. Other names must match a path
                // exactly.
                if (propertyName.EndsWith("Items"))
                {
                    thisSetOfBindings = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName)).
                                                      OrderBy(b => b.PropertyExpr).
                                                      ToList();
                }
                else
                {
                    thisSetOfBindings = payeeBindings.Where(b => b.PropertyExpr == propertyName).
                                                      OrderBy(b => b.PropertyExpr).
                                                      ToList();
                }

                thisSetOfBindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType"));

                // A block with no bindings adds no column at all; a plain property gets the empty
                // placeholder.
                if (thisSetOfBindings.Count == 0)
                {
                    // if it ends with 'Items', then we haven't mapped anything in that block,
                    // so it should't show up in the grid
                    if (!propertyName.EndsWith("Items"))
                    {
                        _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                    }

                    continue;
                }

                _addGridColumns(thisSetOfBindings);
            }

            // Each row's ColumnValues is keyed by the binding's property path, which is also the
            // key the cell templates bind to, so a column and its values meet by the same path
            // string.
            List<T99PatrGridRow> gridRows =
                payees.Select(p =>
                {
                    T99PatrGridRow row = new T99PatrGridRow { Employee = p };

                    foreach (DelimitedImportBinding binding in payeeBindings)
                    {
                        row.ColumnValues[_getBindingName(binding.PropertyExpr)] =
                            _getEmployeeValue(p, binding.PropertyExpr);
                    }

                    return row;
                }).ToList();

            // DataContext is cleared first and set again only on a grid that has columns, so a
            // grid with no columns shows no rows.
            leftGrid.DataContext = null;
            if (leftView.Columns.Count > 0)
            {
                leftGrid.DataContext = gridRows;
            }

            rightGrid.DataContext = null;
            if (rightView.Columns.Count > 0)
            {
                rightGrid.DataContext = gridRows;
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
        /// Builds a column whose cell template is parsed from XAML text at runtime. With hasData
        /// false, the cell is an empty bordered box; otherwise its text binds to
        /// ColumnValues[propertyExpr] on the row. The path is inserted into the binding text
        /// unchanged, so it has to be valid inside an indexer binding.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            string xamlText = "";

            if (!hasData)
            {
                xamlText =
@"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }
            else
            {
                xamlText =
@"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                        <Border BorderBrush=""LightGray"" BorderThickness=""0,0,1,1"" Margin=""-6,-3,-6,-3"">
                                <TextBlock VerticalAlignment=""Center"" Padding=""5,2,2,2"" Text=""{Binding ColumnValues[" + _getBindingName(propertyExpr) + @"]}""></TextBlock>
                        </Border>
                    </DataTemplate>";
            }

            GridView leftView = (GridView)leftGrid.View;
            GridView rightView = (GridView)rightGrid.View;

            GridView view = null;
            // Paths that name a public property of Payee, declared or inherited, go to the left
            // grid; all others, including collection paths, go to the right grid.
            if (typeof(Payee).GetProperty(propertyExpr) != null)
            {
                view = leftView;
            }
            else
            {
                view = rightView;
            }

            GridViewColumn column = new GridViewColumn
            {
                Header = heading,
                CellTemplate = (DataTemplate)System.Windows.Markup.XamlReader.Parse(xamlText)
            };

            view.Columns.Add(column);
        }

        /// <summary>
        /// Mirrors the selection into the right grid. In Preview, the selected row's Rin value
        /// tells the navigation control which payee to show; in Mapping mode only the selection is
        /// mirrored.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            if (m_viewMode == ViewModes.Mapping)
            {
                return;
            }

            T99PatrGridRow gridRow = (T99PatrGridRow)leftGrid.SelectedItem;
            if (gridRow == null)
            {
                return;
            }
            string tin = gridRow.ColumnValues["Rin"];
            navControl.SelectedTin = tin;
        }

        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        /// <summary>
        /// Scrolling the right grid makes it the source: its vertical offset is copied to the left
        /// grid.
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
        /// Scrolling the left grid copies its vertical offset to the right grid.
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
        /// When doSyncRightToLeft is true, the left grid is the source and the right grid follows;
        /// false reverses this. Only the vertical offset is copied, so each grid keeps its own
        /// horizontal scroll.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            ListView masterView = doSyncRightToLeft ? leftGrid : rightGrid;
            ListView slaveView = doSyncRightToLeft ? rightGrid : leftGrid;

            ScrollViewer masterScrollViewer = (ScrollViewer)_getScrollViewer(masterView);
            ScrollViewer slaveScrollViewer = (ScrollViewer)_getScrollViewer(slaveView);

            slaveScrollViewer.ScrollToVerticalOffset(masterScrollViewer.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree that checks the element itself, then each child
        /// subtree in order. Returns the first ScrollViewer found, or null. Called on a ListView,
        /// it finds the viewer inside the ListView's template.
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
                var child = VisualTreeHelper.GetChild(o, i);

                var result = _getScrollViewer(child);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Splits the path on [, ], = and / with empty pieces removed. A plain name such as City
        /// gives one piece and is read as a formatted property. "Coll[Key=V1]/Prop" gives Coll,
        /// Key, V1 and Prop, which are passed on as collection, selector property, selector value
        /// and target property.
        /// </summary>
        private string _getEmployeeValue(T99PatrEmployee employee, string propertyExpr)
        {
            string[] pieces = propertyExpr.Split("[]=/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (pieces.Length == 1)
            {
                return typeof(T99PatrEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }
            else
            {
                return _getCollectionValue(employee, pieces[0], pieces[1], pieces[2], pieces[3]);
            }
        }

        /// <summary>
        /// Reads the collection by reflection: it gets Count, then the indexer named by the type's
        /// DefaultMemberAttribute, and visits the items from index 0. The first item whose selector
        /// property, formatted as text, equals the selection supplies the formatted value of
        /// propertyName. If nothing matches, the result is an empty string.
        /// </summary>
        private string _getCollectionValue(T99PatrEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            PropertyInfo pi = employee.GetType().GetProperty(collectionName);
            object collection = pi.GetValue(employee, null);

            int count = (int)collection.GetType().GetProperty("Count").GetValue(collection, null);
            string defaultMemberName = ((System.Reflection.DefaultMemberAttribute)collection.GetType().GetCustomAttributes(typeof(System.Reflection.DefaultMemberAttribute), true)[0]).MemberName;
            PropertyInfo piters = collection.GetType().GetProperty(defaultMemberName);


            for (int i = 0; i < count; i++)
            {
                object item = piters.GetValue(collection, new object[] { i });
                if (item.GetType().GetProperty(selectorProperty).GetValueAsNuFormFormattedString(item) == selection)
                {
                    return item.GetType().GetValueAsNuFormFormattedString(item, propertyName);
                }
            }

            return "";
        }

        /// <summary>
        /// Binding names equal property paths. Both the row keys in _fillGrids and the cell
        /// bindings in _addGridColumn go through this, so a change here affects both sides
        /// together.
        /// </summary>
        private string _getBindingName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Direct dictionary lookup; see employeeColumnPrettyNames for the missing-key rule.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {
            return employeeColumnPrettyNames[propertyPath];
        }

        string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Turns the current UI state into a TdxFile. It adds one column entry per source control
        /// in panel order, then a Payee binding for each drop-zone mapping that has at least one
        /// import column, sorted by property order, then one literal binding per Literals entry.
        /// Saving and RefreshGrid both build from this.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            TdxFile tdxFile = new TdxFile();

            // add import columns
            foreach (ImportColumn c in GetImportColumns())
            {
                tdxFile.Columns.Add(new DelimitedColumn { ColumnIndex = c.ColumnIndex, ColumnName = c.ColumnName });
            }

            // add bindings
            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();


            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }

            // Removed here because _getTdxBinding reads ImportColumns[0] for single-column
            // mappings.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);
            mappings = _sortMappings(mappings);

            foreach (EmployeePropertyColumnMappings m in mappings)
            {
                tdxFile.Bindings.Add(_getTdxBinding(m));
            }

            foreach (Literal l in Literals)
            {
                tdxFile.Bindings.Add(new DelimitedImportBinding
                {
                    PropertyExpr = l.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource { Value = l.LiteralValue }
                });
            }

            return tdxFile;
        }

        /// <summary>
        /// Rebuilds the list in employeePropertyOrder, picking for each name the one mapping with
        /// exactly that path. Mappings with other paths are dropped, and two mappings with the same
        /// path make SingleOrDefault throw.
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
        /// Selects mappings under a collection prefix and orders them by the selector value, the
        /// third piece of the path split on [, ], = and /; for "Coll[Key=V1]/Prop" that is V1. When
        /// compareFunc is given, its result on that value is the sort key instead.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings,
                                                                                string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName))
                                    .OrderBy(m =>
                                     {
                                         string[] parts = m.PropertyPath.Split("[]=/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                         string discriminatorValue = parts[2];
                                         if (compareFunc != null)
                                         {
                                             return compareFunc(discriminatorValue);
                                         }
                                         return discriminatorValue;
                                     })
                                     .ToList();
        }

        /// <summary>
        /// Addition mappings become a sum over every mapped column; any other type binds by name to
        /// the first mapped column only.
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
        /// Operands keep the mapping's column order.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            DelimAdditionDataSource bindTo = new DelimAdditionDataSource();
            foreach (ImportColumn col in columns)
            {
                bindTo.Operands.Add(
                    new DelimColumnDataSource { ColumnName = col.ColumnName }
                );
            }

            return bindTo;
        }

        #region Drag and Drop

        /// <summary>
        /// Drag state: the press point, whether a drag is running, the adorner that follows the
        /// pointer and its layer, the element that bounds the drag, and whether the pointer has
        /// left that element.
        /// </summary>
        private Point m_startPoint;
        private bool m_isDragging;
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;
        private FrameworkElement m_dragScope;
        private bool m_dragHasLeftScope;

        /// <summary>
        /// Ignores moves without the left button and moves during a running drag. Otherwise it
        /// starts a drag once the pointer is more than the system minimum away from the press point
        /// on either axis.
        /// </summary>
        private void SourceColumns_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || m_isDragging)
            {
                return;
            }

            Point position = e.GetPosition(null);

            if (Math.Abs(position.X - m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance
               ||
                Math.Abs(position.Y - m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                _startDragInProcAdorner(sender, e);
            }
        }

        private void SourceColumns_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Turns off the default drag cursors; the adorner shows the dragged column instead.
        /// </summary>
        void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Cancels the drag on the next query once DragLeave has marked the pointer as outside the
        /// scope.
        /// </summary>
        void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        /// <summary>
        /// DragLeave also fires when the pointer moves between child elements, so only events from
        /// the scope itself count, and only when the point lies outside its content bounds. The
        /// drop highlight is hidden in both cases.
        /// </summary>
        void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            if (e.OriginalSource == m_dragScope)
            {
                Point p = e.GetPosition(m_dragScope);
                if (!VisualTreeHelper.GetContentBounds(m_dragScope).Contains(p))
                {
                    m_dragHasLeftScope = true;
                    e.Handled = true;
                }
                dropHighlight.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Moves the adorner to the pointer and, while dragging, finds the first drop zone whose
        /// box in dropZoneLayer coordinates contains the pointer. rect is assigned inside the
        /// lambda, and FirstOrDefault stops at the match, so rect then holds that zone's box for
        /// the highlight.
        /// </summary>
        void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                if (!m_isDragging)
                {
                    return;
                }

                List<DropZoneBox> dropZones = dropZoneLayer.FindChildren<DropZoneBox>().ToList();
                Point topLeft;
                Rect rect = default(Rect);
                var destination = dropZones.Where(dz =>
               {
                   topLeft = dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0));
                   rect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
                   return rect.Contains(args.GetPosition(dropZoneLayer));
               }).FirstOrDefault();

                if (destination != null)
                {
                    dropHighlight.Margin = new System.Windows.Thickness(rect.Left, rect.Top, 0, 0);
                    dropHighlight.Width = rect.Width;
                    dropHighlight.Height = rect.Height;
                    dropHighlight.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Prepares the drag scope and handlers, runs the blocking DoDragDrop, then restores
        /// AllowDrop, removes the adorner and unhooks the four handlers it added. The total number
        /// of mapped columns is counted before and after the drag, and a different total marks the
        /// mapping unsaved.
        /// </summary>
        void _startDragInProcAdorner(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The scope is the application main window's content, so the adorner and the leave
            // check cover the whole window.
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;

            bool previousDrop = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;
            GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            SourceColumns.GiveFeedback += feedbackhandler;

            DragEventHandler draghandler = new DragEventHandler(MainWindow_DragOver);
            m_dragScope.PreviewDragOver += draghandler;

            DragEventHandler leavehandler = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += leavehandler;

            QueryContinueDragEventHandler queryhandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryhandler;

            m_adorner = new DragAdorner(m_dragScope, (UIElement)sender, true, 0.5, e.GetPosition(sender as IInputElement));
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(m_adorner);

            m_isDragging = true;
            m_dragHasLeftScope = false;

            List<EmployeePropertyColumnMappings> beforeMappings = new List<EmployeePropertyColumnMappings>();
            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                beforeMappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int nBeforeNumberOfColumns = beforeMappings.Sum(m => m.ImportColumns.Count);
            beforeMappings.Clear();

            // DoDragDrop returns only after a drop or cancel, so the cleanup below runs once per
            // drag. The dragged data is the column's ImportColumn.
            DragDrop.DoDragDrop(SourceColumns, (sender as FrameworkElement).DataContext, DragDropEffects.Move);

            m_dragScope.AllowDrop = previousDrop;

            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;

            SourceColumns.GiveFeedback -= feedbackhandler;
            m_dragScope.DragLeave -= leavehandler;
            m_dragScope.QueryContinueDrag -= queryhandler;
            m_dragScope.PreviewDragOver -= draghandler;

            m_isDragging = false;

            List<EmployeePropertyColumnMappings> afterMappings = new List<EmployeePropertyColumnMappings>();
            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                afterMappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int nAfterNumberOfColumns = afterMappings.Sum(m => m.ImportColumns.Count);
            if (nBeforeNumberOfColumns != nAfterNumberOfColumns)
            {
                m_bMappingNotSaved = true;
            }

            dropHighlight.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// Parses the form definition and export bindings stored as resources, exports m_employees
        /// with the payer into a Form, and gives that form, the field layer and the left grid to
        /// the navigation control.
        /// </summary>
        private void _paginatePayees()
        {
            // load the Nuform Form Definition List
            FormDefinition formDefinition = new FormDefinitionReader().Parse(Properties.Resources.T99_PATR_IMPORT_2010_nuform_formdefinition);

            PayeeToFormExportBindings bindings = new PayeeToFormExportBindingsFileReader().Parse(Properties.Resources.T99_PATR_IMPORT_2010_nuform_history_export_bindings);

            Form payeesForm = new T99PatrEmployeeToFormExporter(m_payer, bindings, formDefinition).ExportPayees(m_employees);

            navControl.Initialize(payeesForm, fieldLayer, leftGrid);
        }

        /// <summary>
        /// Opens the view-mode menu below the button on click, with check marks showing the current
        /// mode.
        /// </summary>
        private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
        {
            mnuMappingMode.IsChecked = (m_viewMode == ViewModes.Mapping);
            mnuPreviewMode.IsChecked = (m_viewMode == ViewModes.Preview);

            cmdViewMode.ContextMenu.PlacementTarget = cmdViewMode;
            cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            ContextMenuService.SetPlacement(cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);
            cmdViewMode.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Blocks the menu's normal right-click opening, so the click handler above is the way it
        /// opens.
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
        /// Mapping Complete. It requires a mapped Rin and offers to save unsaved mappings. It then
        /// exports m_employees to AUF records, appends them to the AUF file, marks completion and
        /// shuts down with exit code 1.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            bool bIsRinMapped = dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin"
                                                               && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any();
            if (!bIsRinMapped)
            {
                System.Windows.MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.", "Mapping Complete Not Available",
                   MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }


            // Cancelling the save prompt keeps the window open before anything is written.
            if (m_bMappingNotSaved)
            {
                if (!saveMappingDataPrompt())
                {
                    return;
                }
                m_bMappingNotSaved = false;
            }

            // The payer and the command-line filing year go to the AUF exporter.
            AufFile aufFile = new T99PatrEmployeeToAufExporter(m_payer, m_year).ExportPayees(m_employees);

            // append exported AufFile to existing AUF file
            using (StreamWriter writer = new StreamWriter(m_aufFilePathName, true))
            {
                foreach (AufRecord record in aufFile.Records)
                {
                    // CMP records from the export are not written.
                    if (record.RecordType == "CMP")
                    {
                        continue;
                    }
                    // Each record becomes one line: the record type, then a tab before every field
                    // from 1 up to the highest numeric key, with an empty field where a key is
                    // missing, and a closing "\n". Keys 1 and 3 with values A and C give the type,
                    // tab, A, tab, tab, C.
                    writer.Write(record.RecordType);
                    // Every key must parse as an integer for this maximum.
                    int n = record.Max(kv => Convert.ToInt32(kv.Key));
                    for (int i = 1; i <= n; i++)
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

            m_bMappingComplete = true;
            Application.Current.Shutdown(1);
        }

        /// <summary>
        /// Both clear commands ask for confirmation first; _clearMappings also drops Literals and
        /// resets the unsaved flag.
        /// </summary>
        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                                "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            {
                return;
            }

            _clearMappings(dropZoneLayer.DropZones);
        }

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
        /// Loads mappings from any .tdx file the user picks, with the same compatibility check as
        /// at startup; no starting folder is set.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            // Create OpenFileDialog
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension
            dlg.Filter = "TDX Files|*.tdx||";
            dlg.Title = "Open Mappings File";

            // Display OpenFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();

            if (!result.HasValue || !result.Value)
            {
                return;
            }

            _loadMappings(dlg.FileName);
        }

        /// <summary>
        /// Switches to another data file. All mappings are cleared before the new header is read,
        /// because existing mappings name the old file's columns.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.Filter = "Files|*.*||";
            dlg.Title = "Open Tab-Delimited File";

            // Display OpenFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();

            if (!result.HasValue || !result.Value)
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
        /// Reads the ImportColumn objects back from the controls in SourceColumns, in panel order.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
        }

        /// <summary>
        /// Rebuilds the user-defined tax types in the shared TaxTypes list from the literals. It
        /// removes every user-defined entry, then, for each distinct local item path among literals
        /// starting with LocalItems, adds a Local item unless one already has the same state and
        /// W2Name.
        /// </summary>
        public void ResetTaxTypes()
        {
            ((List<TaxTypeItem>)TaxTypes.Instance).RemoveAll(tt => tt.IsUserDefined);

            // The path before its last '/' names one local item: "LocalItems[Key=ABC]/TaxType" and
            // "LocalItems[Key=ABC]/StateCode" both give "LocalItems[Key=ABC]".
            foreach (string localPath in Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/"))).Distinct().ToList())
            {
                // Splitting "LocalItems[Key=ABC]" on [, ] and = gives LocalItems, Key, ABC and an
                // empty piece, so index 2 is the local code.
                string[] localParts = localPath.Split("[]=".ToCharArray());
                string localCode = localParts[2];
                // Exactly one TaxType literal and one StateCode literal must exist for the item,
                // or Single throws; the TaxType value must be an integer for Convert.ToInt32.
                string localTypeCode = Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
                string state = Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;

                if (((List<TaxTypeItem>)TaxTypes.Instance).Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault() == null)
                {
                    ((List<TaxTypeItem>)TaxTypes.Instance).Add(new TaxTypeItem()
                    {
                        W2Name = localCode,
                        Name = localCode,
                        State = state,
                        TaxTypeCode = Convert.ToInt32(localTypeCode),
                        IsUserDefined = true,
                        Category = "Local",
                        SubCategory = "Other"
                    });
                }
            }
        }

        /// <summary>
        /// Clears every drop zone's mappings through the support helper, replaces Literals with an
        /// empty list and clears the unsaved flag.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (DropZoneBox dz in dropZones)
            {
                T99PatrMappingSupport.ClearEmployeePropertyMappings(dz);
            }

            Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Removes the first bracketed selector, so "Coll[Key=V]/Prop" becomes "Coll/Prop", then
        /// returns the one drop zone listing that path. Returns null when none does;
        /// SingleOrDefault throws if more than one does.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            int nIndex = propertyExpr.IndexOf("[");
            if (nIndex != -1)
            {
                int nEndIndex = propertyExpr.IndexOf("]", nIndex + 1);
                if (nEndIndex != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, nIndex) + propertyExpr.Substring(nEndIndex + 1);
                }
            }
            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Loads a TDX, checks it against the current import columns, clears the existing mappings
        /// and rebuilds them. Each binding whose path matches a drop zone becomes a mapping linked
        /// to import columns by name; every other binding becomes a literal. A load failure or an
        /// incompatible file shows a message and leaves the current mappings untouched.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            List<ImportColumn> fileColumns = Instance.GetImportColumns();
            TdxFile newFile = null;
            try
            {
                newFile = new TdxReader().Load(tdxPath);
            }
            catch
            {
                MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (!_validateTdxFileIsCompatible(newFile, fileColumns))
            {
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            List<DropZoneBox> dropZones = dropZoneLayer.DropZones;

            _clearMappings(dropZones);

            foreach (DelimitedImportBinding binding in newFile.Bindings)
            {
                DropZoneBox dropZone = _findPropertyDropZone(dropZones, binding.PropertyExpr);
                if (dropZone == null)
                {
                    // we didn't identify it as a drop zone, so it must be a literal
                    string literalValue = ((DelimLiteralDataSource)binding.BindTo).Value;
                    Literals.Add(new Literal
                    {
                        PropertyPath = binding.PropertyExpr,
                        LiteralValue = literalValue
                    });
                    continue;
                }

                // The mapping type follows the source type: an addition source becomes Addition,
                // anything else Single.
                EmployeePropertyColumnMappings mapping = new EmployeePropertyColumnMappings
                {
                    DataSourceType = (binding.BindTo is DelimAdditionDataSource) ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr,
                };

                // add the mapping to the view model/dropzone
                dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);

                // connect the mapping ton source colums
                List<ImportColumn> importColumns = new List<ImportColumn>();

                if (mapping.DataSourceType == DataSourceType.Addition)
                {
                    // if it's an addition data source, then the addition DS will contain a colleciton
                    // of DelimitedDataSource objects, whose names correspond to the import column names.
                    // those need to be converted to ImportColumn objects to be assigned ot the mapping
                    importColumns.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(cds => fileColumns.Single(c => c.ColumnName == cds.ColumnName)));
                }
                else
                {
                    // if it's a simple data source, then it's simply in the property's column name
                    importColumns.Add(fileColumns.Single(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName));
                }

                // now add them to the dropzone's mappage (this controls how the border highlighting works)
                foreach (ImportColumn column in importColumns)
                {
                    T99PatrMappingSupport.AddColumnToMapping(dropZone, mapping, column);
                }
            }

            // Runs after the literals are rebuilt, since ResetTaxTypes reads them.
            ResetTaxTypes();
        }

        /// <summary>
        /// Compatible means the same number of column names, with each side containing every name
        /// of the other. Order does not matter, so columns A, B, C match a TDX listing C, A, B.
        /// </summary>
        private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
        {
            // if the tdx doesn't have the same number of columns, then it's not compatible
            List<string> fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();
            if (fileColumnNames.Count != tdxFile.Columns.Count)
            {
                return false;
            }

            // list of column names from the loaded TDX file
            List<string> tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();

            // each column in the import file must be represented in the tdx file
            if (fileColumnNames.Where(fc => !tdxColumns.Contains(fc)).Any())
            {
                return false;
            }

            // and each column in the tdx file must be in the import file
            if (tdxColumns.Where(fc => !fileColumnNames.Contains(fc)).Any())
            {
                return false;
            }

            // we good
            return true;
        }

        /// <summary>
        /// Shows the welcome message on first activation only; the vendor code picks which text
        /// variant is shown.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (m_bWelcomeDisplayed == false)
            {
                m_bWelcomeDisplayed = true;
                string strMessage = "Welcome to the mapping step of the Bratalin 1099 eFiling Service.\n\n" +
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
                    strMessage = "Welcome to the mapping step of the Northwind Tax Center.\n\n" +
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
                string strTitle = "1099 Importer";
                MessageBoxButton buttons = MessageBoxButton.OK;
                MessageBox.Show(strMessage, strTitle, buttons);
            }
        }

        /// <summary>
        /// Before completion, closing asks for confirmation. On Yes, unsaved mappings trigger the
        /// save prompt, and its Cancel keeps the window open. If closing goes ahead,
        /// Environment.Exit(0) ends the process at once with code 0, unlike the code 1 from Mapping
        /// Complete. After completion, only the save prompt can stop the close.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (m_bMappingComplete == false)
            {
                string strMessage = "Are you sure you want to close the mapping tool?" +
                                    "\n\nClosing the mapping tool will end the 1099 process.  If you" +
                                    "\nmeant to go to the next step, click the mapping complete" +
                                    "\nbutton on the tool bar at the top.";
                string strTitle = "1099 Importer";
                MessageBoxButton buttons = MessageBoxButton.YesNo;
                MessageBoxImage icon = MessageBoxImage.Information;
                MessageBoxResult result = MessageBox.Show(strMessage, strTitle, buttons, icon);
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
                else if (result == MessageBoxResult.Cancel ||
                         result == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }

                if (e.Cancel == false)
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
        /// Works like the mapping choice at startup, except that any chosen file that exists is
        /// loaded without checking the "select previous" option.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            string selectedMappingFile;
            OpenMappingFileDialog dialog = new OpenMappingFileDialog();
            bool result = dialog.ShowDialog(m_mappingFilePath, out selectedMappingFile, "1099");
            if (result)
            {
                if (File.Exists(selectedMappingFile))
                {
                    _loadMappings(selectedMappingFile);
                }
                m_bMappingNotSaved = false;
            }
        }

        /// <summary>
        /// Opens help topic 53 of Importer.chm from the startup folder; nothing happens when the
        /// file is missing.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            string helpTopicId = "53";
            string helpFile = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";
            FileInfo file = new FileInfo(helpFile);

            if (file.Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, helpFile, System.Windows.Forms.HelpNavigator.TopicId, helpTopicId);
            }
        }

        /// <summary>
        /// Until m_bSizeChanged is set, the width follows the navigation host plus the drop zone
        /// layer plus 50 pixels.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (!m_bSizeChanged)
            {
                this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        /// <summary>
        /// Size changes before the welcome message do not count, so the window can still fit itself
        /// during startup; after the message, any size change ends the automatic width.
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
