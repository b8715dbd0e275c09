/*
 * Maps the columns of a delimited data file onto 1099-NEC form boxes by drag and drop, previews
 * the resulting forms, and appends payee records to an exchange file. The constructor reads the
 * year, exchange file, data file, mapping folder, vendor code and log path from the command line.
 * It takes the payer from the exchange file's PYR line, and `_doStartup` loads the data file's
 * header columns and may offer a saved TDX mapping. Mapping state lives in the drop zone view
 * models plus `Literals`, and `GenerateTdx` turns that state into a `TdxFile`, which is used to
 * import payees for the two linked grids, the preview and saved mappings. Mapping Complete exports
 * the imported payees and shuts down, and the `m_bMappingComplete` and `m_bMappingNotSaved` flags
 * decide what `Window_Closing` asks before closing.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.T99Nec;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace BribeVio
{
    public partial class MainWindow1099Nec : Window
    {
        /// <summary>
        /// Active property order. It drives grid column order in `_fillGrids` and mapping order in
        /// `_sortMappings`, and the constructor points it at the NEC list.
        /// </summary>
        private List<string> employeePropertyOrder;

        /// <summary>
        /// Active header lookup for `_getColumnHeader`. Its indexer throws for any non-collection
        /// property name that has no entry.
        /// </summary>
        private Dictionary<string, string> employeeColumnPrettyNames;

        /// <summary>
        /// Display and binding order of the scalar 1099-NEC properties. `StateItems` is not listed
        /// here; `_fillGrids` and `_sortMappings` add it after these.
        /// </summary>
        private List<string> T99Nec_employeePropertyOrder = new List<string> {
            "Rin", "TinType", "Name", "FirstName", "MiddleInitial", "LastName",
            "Address1", "Address2", "City", "State", "Zip", "RecptNumber",
            "Is2ndTin", "NecNonemployee", "IsDirectSales",
            "NecFederalWithheld", "CountryCode", "IsE1099", "E1099Email",
            "GroupId" };

        /// <summary>
        /// Column headers keyed by property name. Every name in the order list above has an entry,
        /// so a header lookup for any listed property succeeds.
        /// </summary>
        private Dictionary<string, string> T99Nec_employeeColumnPrettyNames = new Dictionary<string, string> {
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
            { "Is2ndTin", "2nd TIN not." },
            { "NecNonemployee", "Nonemployee compensation" },
            { "IsDirectSales", "Payer made direct sales of $5,000 or more of consumer products to recipient for resale" },
            { "NecFederalWithheld", "Federal income tax withheld" },
            { "CountryCode", "Country" },
            { "IsE1099", "E1099" },
            { "E1099Email", "e1099 Email" },
            { "GroupId", "Group ID" }
        };

        /// <summary>
        /// Mapping shows the drop zones and source columns. Preview hides them and shows paginated
        /// forms built from the imported payees.
        /// </summary>
        private enum ViewModes
        {
            Mapping,
            Preview
        }

        /// <summary>
        /// A fixed value bound to a property path instead of a data column. `_loadMappings` creates
        /// one for each TDX binding that no drop zone claims, and `GenerateTdx` writes each back as
        /// a literal data source.
        /// </summary>
        public class Literal
        {
            #region PUBLIC PROPERTIES
            public string  PropertyPath { get; set; }
            public string LiteralValue { get; set; }
            #endregion
        }

        /// <summary>
        /// Set by the constructor. `saveMappingFile` and `_loadMappings` reach the window through
        /// it.
        /// </summary>
        public static MainWindow1099Nec Instance { get; set; }
        /// <summary>
        /// Literal bindings carried alongside the drop-zone mappings. `_clearMappings` replaces
        /// this list and `ResetTaxTypes` reads it.
        /// </summary>
        public List<Literal> Literals { get; set; }

        #region PRIVATE MEMBERS

        /// <summary>
        /// Data file path from the "data" argument. The menu loader can replace it.
        /// </summary>
        private string m_importFilePathName = "";
        private string m_aufFilePathName = "";
        /// <summary>
        /// Mapping folder from the "mapping" argument. The dialogs receive it as a start location,
        /// and the SYN067 branch appends a file name by plain concatenation, so there it must end
        /// with a path separator.
        /// </summary>
        private string m_mappingFilePath = "";
        /// <summary>
        /// Payer fields read from the exchange file's PYR line, then copied into `m_payer` by
        /// `_doStartup`.
        /// </summary>
        private string m_CompanyName = "";
        private string m_CompanyAddress1 = "";
        private string m_CompanyAddress2 = "";
        private string m_CompanyCity = "";
        private string m_CompanyState = "";
        private string m_CompanyZip = "";
        private string m_CompanyEin = "";
        /// <summary>
        /// Upper-cased vendor code. It picks the window title, the welcome text, the fixed mapping
        /// file and the blank-item handling in `_importEmployees`.
        /// </summary>
        private string m_vendor = "";
        public string m_logFilePathName = "";

        /// <summary>
        /// Built in `_doStartup`. The preview and the exchange-file export use it.
        /// </summary>
        private Payer m_payer;

        /// <summary>
        /// Payees from the most recent `RefreshGrid`. Preview and export use this list, so they
        /// reflect the mapping only as it stood at that call.
        /// </summary>
        private List<T99NecEmployee> m_employees;

        private ViewModes m_viewMode;
        /// <summary>
        /// Tab or comma, chosen in `_loadImportFileColumns` and passed to every
        /// `DelimitedDataReader` afterwards.
        /// </summary>
        private char m_delimiter;
		/// <summary>
		/// Filing year from the "year" argument. Zero means the argument was absent, and the
		/// constructor rejects that.
		/// </summary>
		private int m_year;

        /// <summary>
        /// Set on the first activation. It also enables resize tracking in `Window_SizeChanged`.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// True when the mapping differs from what was last saved or loaded. Saving, loading,
        /// clearing and accepting the open-mapping dialog reset it.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// Set before every programmatic shutdown so `Window_Closing` skips the "are you sure"
        /// prompt.
        /// </summary>
        private bool m_bMappingComplete = false;
        /// <summary>
        /// Once true, `Window_LayoutUpdated` stops fitting the window width.
        /// </summary>
        private bool m_bSizeChanged = false;

        /// <summary>
        /// True only while the constructor runs startup and the first `RefreshGrid`.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        #endregion

        /// <summary>
        /// The steps run in this order: clamp the size, parse the arguments, validate them, read
        /// the payer, run startup, then fill the grids. Startup depends on the arguments read here.
        /// </summary>
        public MainWindow1099Nec()
        {
            // Assigned before startup runs because `_loadMappings`, which startup may call, reads
            // the import columns through `Instance`.
            Instance = this;

            // Must exist before `_doStartup`, since loading a mapping adds literals and
            // `GenerateTdx` enumerates them.
            Literals = new List<Literal>();

            InitializeComponent();

            // Keeps the window no larger than the primary screen.
            if (this.Width > SystemParameters.PrimaryScreenWidth)
                this.Width = SystemParameters.PrimaryScreenWidth;

            if (this.Height > SystemParameters.PrimaryScreenHeight)
                this.Height = SystemParameters.PrimaryScreenHeight;

            // Mapping mode needs no Rin mapping, so this switch always succeeds.
            _setViewMode(ViewModes.Mapping);

            employeePropertyOrder = T99Nec_employeePropertyOrder;
            employeeColumnPrettyNames = T99Nec_employeeColumnPrettyNames;

            // parse the command line
            Utility.CommandLine.Parse(System.Environment.GetCommandLineArgs());

            // The tokenizer yields key/value pairs; each one is echoed to the console and matched
            // by key below.
            CommandLineTokenizer t = new CommandLineTokenizer();
            Console.WriteLine("Command Line Arguments:");

            t.Tokenize(Environment.CommandLine);

            foreach (KeyValuePair<string, string> p in t.Tokenize(Environment.CommandLine))
            {
                Console.WriteLine(string.Format("   {0} = {1}", p.Key, p.Value));

				// "year" is matched case-sensitively while the other keys are lower-cased first. A
				// non-numeric value makes `Convert.ToInt32` throw.
				if (p.Key == "year")
				{
					m_year = Convert.ToInt32(p.Value);
				}
                else if (p.Key.ToLower() == "auf")
                {
                    m_aufFilePathName = p.Value;
                    m_aufFilePathName = m_aufFilePathName.Trim();
                    m_aufFilePathName = m_aufFilePathName.TrimStart('\"');
                    m_aufFilePathName = m_aufFilePathName.TrimEnd('\"');
                }
                else if (p.Key.ToLower() == "data")
                {
                    m_importFilePathName = p.Value;
                    m_importFilePathName = m_importFilePathName.Trim();
                    m_importFilePathName = m_importFilePathName.TrimStart('\"');
                    m_importFilePathName = m_importFilePathName.TrimEnd('\"');
                }
                else if (p.Key.ToLower() == "mapping")
                {
                    m_mappingFilePath = p.Value;
                    m_mappingFilePath = m_mappingFilePath.Trim();
                    m_mappingFilePath = m_mappingFilePath.TrimStart('\"');
                    m_mappingFilePath = m_mappingFilePath.TrimEnd('\"');
                }
                else if (p.Key.ToLower() == "vendor")
                {
                    m_vendor = p.Value;
                    m_vendor = m_vendor.Trim();
                    m_vendor = m_vendor.TrimStart('\"');
                    m_vendor = m_vendor.TrimEnd('\"');
                    // Upper-cased so the later code comparisons match whatever case was typed.
                    m_vendor = m_vendor.ToUpper();
                }
                else if (p.Key.ToLower() == "log")
                {
                    m_logFilePathName = p.Value;
                    m_logFilePathName = m_logFilePathName.Trim();
                    m_logFilePathName = m_logFilePathName.TrimStart('\"');
                    m_logFilePathName = m_logFilePathName.TrimEnd('\"');

                    // The log file is set as soon as its argument is seen, so the startup entries
                    // below go to it.
                    LogWriter.SetLogFile(m_logFilePathName);
                }
            }

            LogWriter.LogWriteInfo("================================================================================ ");
            LogWriter.LogWriteInfo("[MappingTool] Starting MappingTool");
            LogWriter.LogWriteInfo($"[MappingTool] {"year"} = {m_year}");
            LogWriter.LogWriteInfo($"[MappingTool] {"auf"} = {m_aufFilePathName}");
            LogWriter.LogWriteInfo($"[MappingTool] {"data"} = {m_importFilePathName}");
            LogWriter.LogWriteInfo($"[MappingTool] {"mapping"} = {m_mappingFilePath}");
            LogWriter.LogWriteInfo($"[MappingTool] {"vendor"} = {m_vendor}");


            // Year, exchange file, data file and mapping folder are required, while vendor and log
            // are optional. On failure the window shows an error, marks itself complete so closing
            // doesn't prompt, and requests exit code 1 before anything is loaded.
            if (( m_year == 0 ) ||
                ( m_aufFilePathName == "" ) ||
                ( m_importFilePathName == "" ) ||
                ( m_mappingFilePath == "" ))
            {
                LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");

                string messageBoxText = "Command line parameters are incomplete";
                string caption = "1099 Importer";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBoxImage icon = MessageBoxImage.Error;
                MessageBox.Show(messageBoxText, caption, button, icon);

                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
                return;
            }

            // Only these two vendor codes change the title; any other code keeps the default.
            if (m_vendor == "BGT048")
            {
                Instance.Title = "Fabrikam E-File Center";
            }
            else if (m_vendor == "PTW008")
            {
                Instance.Title = "Northwind Ledger 1099 Service";
            }


            // The return value is ignored. When no PYR line is found, the company fields stay
            // empty and the payer is built with blanks.
            _loadCompanyPayerInfo();

            // The flag is raised before startup and lowered after the first grid fill, so it
            // covers any mapping loaded during startup.
            m_bInitialLoadInProgress = true;
            if (!_doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }

            // Builds the TDX from whatever mapping startup loaded and fills both grids with the
            // imported payees.
            RefreshGrid();
            m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Lets other code mark the mapping as changed so close and Mapping Complete offer to save.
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
		/// Builds the payer, checks for the data file beside the executable, loads tax items for
		/// the year, loads the data file's columns, then offers a saved mapping. It returns false
		/// only when the data file is absent or the import file is empty; declining or cancelling
		/// the mapping dialog still returns true.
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

            // Placeholder text in the payer boxes of the mapping form.
            dropZoneLayer.CCompanyEin.Content = "This will be entered in";
            dropZoneLayer.ExtraInfo.Content = "the company setup later.";
            dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

            // The .asd file is looked for in the application base directory.
            string bratalinAsdFile = AppDomain.CurrentDomain.BaseDirectory + @"BratalinData.asd";
            if (!File.Exists(bratalinAsdFile))
            {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
                MessageBox.Show("BratalinData.asd is missing.  Program cannot continue." + "\n\n" + bratalinAsdFile, "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

			// Loaded before any mapping, because `_loadMappings` ends in `ResetTaxTypes`, which
			// edits `TaxTypes.Instance`.
			TaxTypes.InitLoadSqlItems(m_year.ToString());

			// Columns must exist before a mapping loads, since `_loadMappings` validates TDX
			// columns against them and resolves bindings by column name.
			if (!_loadImportFileColumns())
			{
				return false;
			}

			string filePath;
            // Vendor SYN067 loads a fixed-name mapping from the mapping folder without asking, and
            // sees the dialog only when that file is absent.
            if (m_vendor == "SYN067")
            {
                filePath = m_mappingFilePath + "SYN067_1099NEC_MAPPING.tdx";
                if (File.Exists(filePath))
                {
                    _loadMappings(filePath);
                }
                else
                {
                    var openMappingFileDialog = new BribeVio.Support.OpenMappingFileDialog();
                    if (openMappingFileDialog.ShowDialog(m_mappingFilePath, out filePath, "1099"))
                    {
                        // A mapping is loaded only when the user picks a previous mapping and it
                        // exists. Otherwise mapping starts empty, and either way the not-saved
                        // flag is cleared.
                        if (openMappingFileDialog.radBtnSelectPrevious.IsChecked == true && File.Exists(filePath))
                        {
                            _loadMappings(filePath);
                        }
                        m_bMappingNotSaved = false;
                    }
                }
            }
            else
            {

                // For every other vendor the open dialog is always shown.
                var openMappingFileDialog = new BribeVio.Support.OpenMappingFileDialog();

                if (openMappingFileDialog.ShowDialog(m_mappingFilePath, out filePath, "1099"))
                {
                    if (openMappingFileDialog.radBtnSelectPrevious.IsChecked == true && File.Exists(filePath))
                    {
                        _loadMappings(filePath);
                    }
                    m_bMappingNotSaved = false;
                }
            }


            return true;
        }

        /// <summary>
        /// Yes saves and No continues without saving; both of these return true unless the save
        /// dialog itself is cancelled. Cancel returns false, and callers treat false as "stop what
        /// you were doing".
        /// </summary>
        private bool saveMappingDataPrompt()
        {
            string messageBoxText = "Would you like to save a copy of mapping data?";
            string caption = "1099 Importer";
            MessageBoxButton button = MessageBoxButton.YesNoCancel;
            MessageBoxImage icon = MessageBoxImage.Information;
            MessageBoxResult res = MessageBox.Show(messageBoxText, caption, button, icon);
            if (res == MessageBoxResult.Yes)
            {
                if (!saveMappingFile())
                {
                    return false;
                }
            }
            else if (res == MessageBoxResult.Cancel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the TDX built from the current drop zones and literals under the
        /// "1099_NEC_IMPORT" name. The not-saved flag is cleared only when the dialog is accepted,
        /// and the dialog result is returned.
        /// </summary>
        public bool saveMappingFile()
        {
            var saveMappingFileDialog = new BribeVio.Support.SaveMappingFileDialog();
            string filePath;
            bool bRet = saveMappingFileDialog.ShowDialog(m_mappingFilePath, out filePath, "1099");
            if (bRet)
            {
                var tdxFile = Instance.GenerateTdx();
                var tdxWriter = new TdxWriter();
                tdxWriter.Save(tdxFile, "1099_NEC_IMPORT", filePath);
                MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Information);
                m_bMappingNotSaved = false;
            }

            return bRet;
        }
        /// <summary>
        /// Deletes only the chosen file on disk; mappings in memory stay as they are. Any exception
        /// from the delete is reported and returns false.
        /// </summary>
        public bool deleteMappingFile()
        {
            var deleteMappingFileDialog = new BribeVio.Support.DeleteMappingFileDialog();
            string filePath;
            bool bRet = deleteMappingFileDialog.ShowDialog(m_mappingFilePath, out filePath, "1099");
            if (bRet)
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

            return bRet;
        }


        /// <summary>
        /// Switching to Preview requires a drop zone for Rin with at least one mapping. Without it
        /// the mode and `m_viewMode` stay unchanged.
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
                // Ensure the Tin is mapped before allowing the view to preview mode
                bool tinMapped = dropZoneLayer.DropZones
                    .Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0)
                    .Any();

                if (!tinMapped)
                {
                    MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.", "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // The mapping buttons are disabled in preview so the mapping cannot change while
                // its forms are shown.
                _showPreviewInterface();
                btnClearMapping.IsEnabled = false;
                btnOpenMapping.IsEnabled = false;
            }

            // Assigned only after a successful switch, so a refused preview leaves the mode at
            // Mapping.
            this.m_viewMode = viewMode;
        }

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
        /// Builds the form pages from the current payees before the preview layers are made
        /// visible.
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
        /// Scans the tab-separated lines for the first whose first field is PYR, in any case.
        /// Fields 1, 2 and 8 through 12 become EIN, name, two address lines, city, state and zip,
        /// so such a line needs at least 13 fields. It returns false when no line matches.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            using (StreamReader reader = new StreamReader(m_aufFilePathName))
            {
                var headerLine = "";

                while (!reader.EndOfStream)
                {
                    headerLine = reader.ReadLine();
                    var cols = headerLine.Split("\t".ToCharArray());

                    if ((cols.Length > 1) &&
                        (cols.GetValue(0).ToString().ToUpper() == "PYR"))  
                    {
                        m_CompanyEin = cols.GetValue(1).ToString();
                        m_CompanyName = cols.GetValue(2).ToString();
                        m_CompanyAddress1 = cols.GetValue(8).ToString();
                        m_CompanyAddress2 = cols.GetValue(9).ToString(); 
                        m_CompanyCity = cols.GetValue(10).ToString();        
                        m_CompanyState = cols.GetValue(11).ToString();      
                        m_CompanyZip = cols.GetValue(12).ToString();       
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the data file's first line, picks the delimiter, builds one `ImportColumn` per
        /// header with its zero-based index, makes duplicate names unique, and fills
        /// `SourceColumns` with draggable controls. It returns false only for an empty file.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader sr = new StreamReader(this.m_importFilePathName))
            {
                string line = sr.ReadLine();
                // ReadLine returns null on an empty file, which has no columns to load.
                if (line == null)
                    return false;
                // The delimiter is chosen from the first line. It is tab unless splitting on tab
                // gives only one field, in which case it falls back to comma. A one-column tab
                // file is therefore read as CSV.
                string[] fileColumns = line.Split("\t".ToCharArray());
                // Tab is tried first; splitting on tab leaves one field only when the line has no
                // tab, and then comma is used. A one-column file is therefore always read as
                // comma-separated.
                m_delimiter = '\t';

                // Check if file is CSV
                if (fileColumns.Length == 1)
                {
                    // In the comma case the header is re-read through `DelimitedDataReader` with
                    // its header flag set. Its field values replace the plain split whenever the
                    // reader is not already at end of file.
                    fileColumns = line.Split(",".ToCharArray());
                    m_delimiter = ',';

                    // Then parse out the headers
                    DelimitedDataReader rdr = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
                    if (!rdr.IsAtEof)
                    {
                        //Get headers from file
                        var headers = rdr.GetNextItem();
                        // Header values are taken in the order the returned item enumerates them.
                        int cols = headers.Count;

                        string[] hdrs1 = new string[cols];
                        for (int i = 0; i < cols; i++)
                        {
                            var itm = headers.ElementAt(i);
                            hdrs1[i] = itm.Value;
                        }

                        fileColumns = hdrs1;
                    }
                    rdr.Dispose();
                }


                // The counter is captured by the lambda, and the `ObservableCollection`
                // constructor enumerates the projection once. The indices therefore run 0 to n-1
                // in file order and equal each column's position, which the loop below relies on.
                int index = 0;
                var myCols = new ObservableCollection<ImportColumn>(fileColumns.Select(c =>
                {

                    return new ImportColumn { ColumnIndex = index++, ColumnName = c };
                }));

                // Cleared first so that loading another file replaces the old columns instead of
                // adding to them.
                this.SourceColumns.Children.Clear();
                foreach (var column in myCols)
                {
                    // The first occurrence keeps its name, and later ones get " (2)", " (3)" and
                    // so on. For example, Amount, Amount, Amount become Amount, Amount (2), Amount
                    // (3): the first pass renames both later copies, and the renamed ones then
                    // count as unique. Unique names matter because bindings refer to columns by
                    // name and `_loadMappings` looks them up with `Single`.
                    if (myCols.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
                    {
                        var increment = 2;
                        for (var i = column.ColumnIndex + 1; i < myCols.Count(); i++)
                        {
                            var laterColumn = myCols.ElementAt(i);
                            if (laterColumn.ColumnName == column.ColumnName)
                            {
                                laterColumn.ColumnName = laterColumn.ColumnName + " (" + increment.ToString() + ")";
                                increment++;
                            }
                        }
                    }
                }

                foreach (var columnInfo in myCols)
                {
                    // The control's `DataContext` is its `ImportColumn`. `GetImportColumns` reads
                    // it back, and a drag sends it as the drag data.
                    var colCtrl = new ImportColumnControl
                    {
                        DataContext = columnInfo,
                        Margin = new System.Windows.Thickness(5, 5, 5, 5),
                    };

                    // The tooltip shows the full column name.
                    var toolTip = new System.Windows.Controls.ToolTip();
                    toolTip.PlacementRectangle = new System.Windows.Rect(50, 200, 0, 0);
                    toolTip.HorizontalOffset = 10;
                    toolTip.VerticalOffset = 10;
                    var tt = new System.Windows.Controls.TextBlock();
                    tt.Text = columnInfo.ColumnName;
                    toolTip.Content = tt;

                    colCtrl.ToolTip = toolTip;
                    // Mouse-down records the start point, and mouse-move starts a drag once the
                    // pointer has moved far enough.
                    colCtrl.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    colCtrl.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;
                    this.SourceColumns.Children.Add(colCtrl);
                }
            }

            return true;
        }
        
        /// <summary>
        /// Reads the data file with the header flag off and converts each item into a payee through
        /// the TDX bindings. For vendor PTW008, items with no fields are skipped; for other vendors
        /// every item is converted, empty ones included.
        /// </summary>
        private List<T99NecEmployee> _importEmployees(TdxFile tdxFile)
        {
            var reader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);

            var converter = new DelimitedPayeeImportConverter<T99NecEmployee>();
            var payees = new List<T99NecEmployee>();

            while (!reader.IsAtEof)
            {
                var line = reader.GetNextItem();

                if (m_vendor == "PTW008")
                {
                    if (line.Count > 0)
                    {
                        var payee = converter.Convert(line, tdxFile.Bindings);
                        payees.Add(payee);
                    }
                }
                else
                {
                    var payee = converter.Convert(line, tdxFile.Bindings);
                    payees.Add(payee);
                }
            }

            return payees;
        }
        /// <summary>
        /// Regenerates the TDX from the current mapping, re-reads the whole data file and rebuilds
        /// both grids. It is public so mapping changes elsewhere can refresh the grids and
        /// `m_employees`.
        /// </summary>
        public void RefreshGrid()
        {
            var tdxFile = GenerateTdx();
            this.m_employees = this._importEmployees(tdxFile);
            this._fillGrids(tdxFile, m_employees);
        }

        /// <summary>
        /// Columns come from the property order plus `StateItems`. A scalar property gets one
        /// column, empty when unmapped, while a collection gets one column per binding and none
        /// when unmapped. Each row holds one payee's value for every Payee binding, keyed the same
        /// way the column templates bind.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<T99NecEmployee> payees)
        {
            var baseBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

            var leftGridView = (GridView)leftGrid.View;
            leftGridView.Columns.Clear();
            var rightGridView = (GridView)rightGrid.View;
            rightGridView.Columns.Clear();

            // Build columns in the order they should appear
            var propertyOrder = employeePropertyOrder.ToList();
            // Collection columns are added after all scalar ones.
            propertyOrder.Add("StateItems");
            foreach (var propertyName in propertyOrder)
            {
                List<DelimitedImportBinding> bindings = null;
                // Collection bindings match by prefix and are ordered by their full expression
                // text.
                if (propertyName.EndsWith("Items"))
                {
                    bindings = baseBindings
                        .Where(b => b.PropertyExpr.StartsWith(propertyName))
                        .OrderBy(b => b.PropertyExpr)
                        .ToList();
                }
                else
                {
                    bindings = baseBindings
                        .Where(b => b.PropertyExpr == propertyName)
                        .OrderBy(b => b.PropertyExpr)
                        .ToList();
                }

                // TaxType and StateCode paths get no column, but the row-filling loop below still
                // stores their values because it uses every base binding.
                bindings.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));
                if (bindings.Count == 0)
                {
                    if (!propertyName.EndsWith("Items"))
                        this._addGridColumn(this._getColumnHeader(propertyName), propertyName, false);
                }
                else
                {
                    this._addGridColumns(bindings);
                }
            }

            // Fill target list from employees list - use bindings to pull values
            var rows = payees.Select(p =>
            {
                // Keys come from `_getBindingName`, the same key `_addGridColumn` writes into the
                // cell template's binding path.
                var row = new T99NecGridRow { Employee = p };

                foreach (var binding in baseBindings)
                {
                    row.ColumnValues[_getBindingName(binding.PropertyExpr)] = _getEmployeeValue(p, binding.PropertyExpr);
                }

                return row;
            }).ToList();

            // A grid whose view has no columns is left without data.
            leftGrid.DataContext = null;
            if (leftGridView.Columns.Count > 0)
                leftGrid.DataContext = rows;
            rightGrid.DataContext = null;
            if (rightGridView.Columns.Count > 0)
                rightGrid.DataContext = rows;
        }

        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (var binding in bindings)
            {
                this._addGridColumn(this._getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Builds the cell template as XAML text and parses it. An unmapped column gets an empty
        /// cell; a mapped one binds to `ColumnValues` under the binding-name key. Properties found
        /// directly on `Payee` go to the left grid, and everything else, including collection paths
        /// that reflection cannot resolve, goes to the right grid.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            var templateText = "";
            if (!hasData)
            {
                templateText =
                    "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                        "<Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">" +
                                "<TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"" + "" + "\"></TextBlock>" +
                        "</Border>" +
                    "</DataTemplate>";
            }
            else
            {
                templateText =
                        "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                            "<Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">" +
                                    "<TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"{Binding ColumnValues[" + _getBindingName(propertyExpr) + "]}\"></TextBlock>" +
                            "</Border>" +
                        "</DataTemplate>";
            }


            var leftGridView = (GridView)leftGrid.View;
            var rightGridView = (GridView)rightGrid.View;

            GridView gridView = null;
            if (typeof(Payee).GetProperty(propertyExpr) != null)
                gridView = leftGridView;
            else
                gridView = rightGridView;

            gridView.Columns.Add(new GridViewColumn()
            {
                Header = heading,
                CellTemplate = (DataTemplate)XamlReader.Parse(templateText)
            });
        }

        /// <summary>
        /// Keeps the right grid on the same row. In preview the selected row's Rin value moves the
        /// navigator to that payee's form, and preview is only reachable with Rin mapped, so the
        /// key is present.
        /// </summary>
        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            if (m_viewMode == ViewModes.Mapping)
                return;
            // A selection cleared to null in preview mode has no row to show.
            if (leftGrid.SelectedItem == null)
                return;
            var tinVal = ((T99NecGridRow)leftGrid.SelectedItem).ColumnValues["Rin"];
            navControl.SelectedTin = (tinVal);
        }

        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting the item the other grid already holds doesn't change its selection, so the
            // two handlers stop after one round.
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // A scroll in the right grid drives the left one; the handlers below do the reverse.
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

        /// <summary>
        /// `true` copies the left grid's vertical offset to the right grid, and `false` copies
        /// right to left. Each grid's first `ScrollViewer` in its visual tree is used.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            var sourceGrid = doSyncRightToLeft ? leftGrid : rightGrid;
            var targetGrid = doSyncRightToLeft ? rightGrid : leftGrid;
            var sourceRowScrollViewer = (ScrollViewer)_getScrollViewer(sourceGrid);

            var targetRowScrollViewer = (ScrollViewer)_getScrollViewer(targetGrid);

            targetRowScrollViewer.ScrollToVerticalOffset(sourceRowScrollViewer.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search that returns the object itself when it is a `ScrollViewer`, otherwise
        /// the first one among its descendants, or null.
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
        /// The path is split on `[`, `]`, `=` and `/` with empty parts removed. A single token
        /// names a scalar property of the payee. A collection path such as
        /// `StateItems[Sel=NY]/Amount` yields StateItems, Sel, NY, Amount, which are passed on as
        /// the collection, selector, selection and property.
        /// </summary>
        private string _getEmployeeValue(T99NecEmployee employee, string propertyExpr)
        {
            var tokens = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);

            if (tokens.Length == 1)
            {
                return typeof(T99NecEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }

            return _getCollectionValue(employee, tokens[0], tokens[1], tokens[2], tokens[3]);
        }

        /// <summary>
        /// Finds the collection's `Count` and its default-member indexer through reflection, so the
        /// collection type must carry `DefaultMemberAttribute`. It walks items from 0 and returns
        /// the formatted property of the first item whose formatted selector equals the selection
        /// text, or "" when none matches.
        /// </summary>
        private string _getCollectionValue(T99NecEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
        {
            var collectionProperty = employee.GetType().GetProperty(collectionName);
            var collection = collectionProperty.GetValue(employee, null);
            var count = (int)collection.GetType().GetProperty("Count").GetValue(collection, null);

            var indexer = collection.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0];
            var indexerName = ((DefaultMemberAttribute)indexer).MemberName;

            var stateItemIndexer = collection.GetType().GetProperty(indexerName);

            for (int i = 0; i < count; i++)
            {
                var stateItem = stateItemIndexer.GetValue(collection, new object[] { i });
                var selectionProperty = stateItem.GetType().GetProperty(selectorProperty);
                if (selectionProperty.GetValueAsNuFormFormattedString(stateItem) == selection)
                {
                    return stateItem.GetType().GetValueAsNuFormFormattedString(stateItem, propertyName);
                }
            }

            return "";
        }

        /// <summary>
        /// Scalar paths are used as their own key. `StateItems` paths become selection plus
        /// property, so `StateItems[Sel=NY]/Amount` becomes "NYAmount".
        /// </summary>
        private string _getBindingName(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemBindingName(propertyPath);
            }

            return propertyPath;
        }

        private string _getStateItemBindingName(string propertyPath)
        {
            // Empty parts are kept here. `StateItems[Sel=NY]/Amount` splits into StateItems, Sel,
            // NY, "", Amount, so index 2 is the selection and index 4 is the property.
            var tokens = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            return string.Format("{0}{1}", tokens[2], tokens[4]);
        }

        /// <summary>
        /// Scalar headers come from the pretty-name lookup; collection headers are built from the
        /// path.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
            {
                return _getStateItemHeader(propertyPath);
            }

            return employeeColumnPrettyNames[propertyPath];
        }

        private string _getStateItemHeader(string propertyPath)
        {
            var tokens = propertyPath.Split(new char[] { '[', ']', '=', '/' });
            // With the same split as above, `StateItems[Sel=NY]/StateId` gives the header "NY
            // State ID".
            var name = tokens[4];
            if (name == "StateId")
                name = "State ID";
            return string.Format("{0} {1}", tokens[2], name);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Shared by `RefreshGrid` and `saveMappingFile`. Columns come from the current column
        /// controls, so names include any duplicate suffixes. Each non-empty drop-zone mapping, in
        /// property order, becomes a Payee binding, and the literals are appended last.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            var tdxFile = new TdxFile();

            // add file columns to TDX
            foreach (var c in this.GetImportColumns())
            {
                tdxFile.Columns.Add(new DelimitedColumn
                {
                    ColumnIndex = c.ColumnIndex,
                    ColumnName = c.ColumnName
                });
            }

            // use view model (map of form box to payee property) to determine mappings
            var mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dropZone in this.dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }

            // remove any empty mappings mappings
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);

            // sort mappings into Employee property order
            mappings = this._sortMappings(mappings);

            // add mappings plus bindings to TDX
            foreach (var mapping in mappings)
            {
                tdxFile.Bindings.Add(this._getTdxBinding(mapping));
            }

            // add literals to TDX
            foreach (var literal in Literals)
            {
                tdxFile.Bindings.Add(new DelimitedImportBinding {
                    PropertyExpr = literal.PropertyPath,
                    ClassName = "Payee",
                    BindTo = new DelimLiteralDataSource { Value = literal.LiteralValue }
                });
            }

            return tdxFile;
        }

        /// <summary>
        /// Scalar mappings are placed in `employeePropertyOrder`, followed by the `StateItems`
        /// mappings ordered by selection value. A mapping whose path is neither listed nor
        /// `StateItems`-prefixed is left out, and `SingleOrDefault` throws if two mappings share
        /// one listed path.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            var result = new List<EmployeePropertyColumnMappings>();
            foreach (var sortName in employeePropertyOrder)
            {
                var mapping = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
                if (mapping != null)
                    result.Add(mapping);
            }

            result.AddRange(this._getCollectionMappings(mappings, "StateItems", null));

            return result;
        }

        /// <summary>
        /// Sorts collection mappings by the selection token; `StateItems[Sel=NY]/Amount` sorts
        /// under "NY". `compareFunc` can transform that key, and null uses the token as it is.
        /// `OrderBy` is stable, so mappings with the same selection keep their input order.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc)
        {
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName))
                .OrderBy(m =>
                {
                    var tokens = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);
                    var order = tokens[2];
                    if (compareFunc != null)
                        return compareFunc(order);
                    else
                        return order;

                }).ToList();
        }

        /// <summary>
        /// An Addition mapping binds to the sum of all its columns; any other mapping binds to its
        /// first column only.
        /// </summary>
        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            if (mapping.DataSourceType == DataSourceType.Addition)
                return new DelimitedImportBinding
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = this._getTdAdditionBinding(mapping.ImportColumns)
                };
            else
                return new DelimitedImportBinding
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = new DelimColumnDataSource
                    {
                        ColumnName = mapping.ImportColumns[0].ColumnName
                    }
                };
        }

        /// <summary>
        /// Operands follow the order of the mapping's columns.
        /// </summary>
        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var additionSource = new DelimAdditionDataSource();

            foreach (var column in columns)
            {
                additionSource.Operands.Add(new DelimColumnDataSource
                {
                    ColumnName = column.ColumnName
                });
            }

            return additionSource;
        }

        #region DRAG / DROP

        /// <summary>
        /// Mouse-down position in window coordinates, compared against later moves to detect a
        /// drag.
        /// </summary>
        private Point m_startPoint;
        /// <summary>
        /// Guards against starting a second drag while `DoDragDrop` is still running.
        /// </summary>
        private bool m_isDragging = false;
        DragAdorner m_adorner;
        AdornerLayer m_layer;

        /// <summary>
        /// The main window's content. The adorner, the drag handlers and the out-of-scope check all
        /// work relative to it.
        /// </summary>
        FrameworkElement m_dragScope;
        private bool m_dragHasLeftScope;

        /// <summary>
        /// The drag starts only once the pointer moves beyond the system's minimum drag distance on
        /// either axis.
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

        #region Drag Scope

        /// <summary>
        /// Default cursors are turned off; the adorner shows the column under the pointer instead.
        /// </summary>
        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        /// <summary>
        /// Once the pointer has left the scope, the drag is cancelled on its next continue check.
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
        /// `DragLeave` also fires when the pointer crosses child elements, so only the scope's own
        /// event with the point outside its content bounds counts as leaving. The highlight is
        /// hidden on any leave of the scope itself.
        /// </summary>
        void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            if (e.OriginalSource == m_dragScope)
            {
                Point p = e.GetPosition(m_dragScope);
                Rect r = VisualTreeHelper.GetContentBounds(m_dragScope);
                if (!r.Contains(p))
                {
                    this.m_dragHasLeftScope = true;
                    e.Handled = true;
                }
                dropHighlight.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Moves the adorner to the pointer and looks for the first drop box whose bounds, in
        /// `dropZoneLayer` coordinates, contain it. `FirstOrDefault` stops at the first match, so
        /// `r` still holds that box's bounds when a match exists.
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

                    Rect r = new Rect();
                    var dropZone = dropZones.Where(dz =>
                    {
                        // Bounds of an Element
                        r = new Rect(
                            dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)),
                            new Size(dz.ActualWidth, dz.ActualHeight));
                        if (r.Contains(args.GetPosition(dropZoneLayer)))
                        {
                            return true;
                        }
                        return false;
                    }).FirstOrDefault();

                    if (dropZone != null)
                    {
                        //move and show drop highlight
                         dropHighlight.Margin = new Thickness(r.Left, r.Top, 0, 0);
                        dropHighlight.Width = r.Width;
                        dropHighlight.Height = r.Height;
                        dropHighlight.Visibility = Visibility.Visible;
                    }

                }
            }
        }

        #endregion

        /// <summary>
        /// Sets up the drag scope, hooks the feedback and drag handlers, adds the adorner, then
        /// runs `DoDragDrop`. That call blocks until the drop or cancel, so everything after it is
        /// teardown: it restores `AllowDrop`, removes the adorner, unhooks the handlers and
        /// compares mapped-column counts.
        /// </summary>
        void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;

            bool originalDragScopeAllowDropSetting = m_dragScope.AllowDrop;
            m_dragScope.AllowDrop = true;

            GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            SourceColumns.GiveFeedback += feedbackhandler;

            DragEventHandler draghandler = new DragEventHandler(this.MainWindow_DragOver);
            m_dragScope.PreviewDragOver += draghandler;


            DragEventHandler draghandle = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += draghandle;

            QueryContinueDragEventHandler continuehandle = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += continuehandle;

            // The adorner copies the dragged control at half opacity, offset by where it was
            // grabbed.
            m_adorner = new DragAdorner(m_dragScope, (UIElement)sender, true, 0.5, e.GetPosition((IInputElement)sender));
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(m_adorner);
            m_isDragging = true;
            m_dragHasLeftScope = false;

            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (var dz in this.dropZoneLayer.DropZones)
            {
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);
            }
            // The total number of mapped columns before the drag. Only a change in this total
            // marks the mapping unsaved, so a drag that leaves the total the same does not.
            int prevSum = mappings.Sum(m => m.ImportColumns.Count);
            mappings.Clear();

            // The dragged data is the column control's `ImportColumn`, with a Move effect.
            DragDrop.DoDragDrop(this.SourceColumns, ((FrameworkElement)sender).DataContext, DragDropEffects.Move);

            m_dragScope.AllowDrop = originalDragScopeAllowDropSetting;

            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;

            SourceColumns.GiveFeedback -= feedbackhandler;
            m_dragScope.DragLeave -= draghandle;
            m_dragScope.QueryContinueDrag -= continuehandle;
            m_dragScope.PreviewDragOver -= draghandler;
            m_isDragging = false;

            foreach (var dz in this.dropZoneLayer.DropZones)
            {
                mappings.AddRange(dz.ViewModel.EmployeePropertyMappings);
            }
            int newSum = mappings.Sum(m => m.ImportColumns.Count);

            if (prevSum != newSum)
            {
                m_bMappingNotSaved = true;
            }

            dropHighlight.Visibility = Visibility.Hidden;

        }

        #endregion


        /// <summary>
        /// Parses the form definition and export bindings from embedded resources and exports
        /// `m_payer` with the current `m_employees` into a form. The navigator then pages through
        /// it alongside the left grid.
        /// </summary>
        private void _paginatePayees()
        {
            var formDefinition = new FormDefinitionReader().Parse(BribeVio.Properties.Resources.T99_NEC_IMPORT_2010_nuform_formdefinition);
            var payeeBindings = new PayeeToFormExportBindingsFileReader().Parse(BribeVio.Properties.Resources.T99_NEC_IMPORT_2010_nuform_history_export_bindings);

            var form = new T99NecEmployeeToFormExporter(this.m_payer, payeeBindings, formDefinition).ExportPayees(this.m_employees);
            this.navControl.Initialize(form, fieldLayer, this.leftGrid);
        }

        /// <summary>
        /// The menu's check marks show the current mode, and the menu opens below the button on a
        /// left click.
        /// </summary>
        private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
        {
            mnuMappingMode.IsChecked = m_viewMode == ViewModes.Mapping;
            mnuPreviewMode.IsChecked = m_viewMode == ViewModes.Preview;

            cmdViewMode.ContextMenu.PlacementTarget = cmdViewMode;
            cmdViewMode.ContextMenu.Placement = PlacementMode.Bottom;
            ContextMenuService.SetPlacement(cmdViewMode, PlacementMode.Bottom);
            cmdViewMode.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Blocks the usual right-click opening, so the menu opens only through the click handler.
        /// </summary>
        private void cmdViewMode_MenuOpening(object sender, ContextMenuEventArgs e)
        {
            cmdViewMode.ContextMenu.IsOpen = false;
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
        /// After confirmation, clears every drop-zone mapping and the literals. The grids keep
        /// their data until the next `RefreshGrid`.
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
        /// Requires Rin to be mapped and, when unsaved, offers to save, where Cancel stops before
        /// anything is written. Each exported record except CMP is appended as its type followed by
        /// tab-separated fields 1 to the highest numeric key, with missing keys left blank. For
        /// example, keys 1, 2 and 4 holding a, b and d give "TYPE\ta\tb\t\td", ended by LF alone.
        /// </summary>
        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            bool tinMapped = dropZoneLayer.DropZones
                .Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0)
                .Any();

            if (!tinMapped)
            {
                MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.", "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Cancelling the save prompt keeps the window open before anything is written.
            if (m_bMappingNotSaved)
            {
                if (!this.saveMappingDataPrompt())
                {
                    return;
                }
                m_bMappingNotSaved = false;
            }

            // use AUF Exporter
            var aufFile = new T99NecEmployeeToAufExporter(this.m_payer, m_year).ExportPayees(this.m_employees);
            // The exchange file is opened in append mode and written after the save prompt.
            using (var sr = new StreamWriter(m_aufFilePathName, append: true))
            {
                foreach (var rcd in aufFile.Records)
                {
                    if (rcd.RecordType == "CMP")
                        continue;

                    sr.Write(rcd.RecordType);
                    // Field keys must parse as integers; the highest one sets how many
                    // tab-separated fields follow.
                    var numCols = rcd.Max(kv => Convert.ToInt32(kv.Key));
                    for (int i = 1; i <= numCols; i++)
                    {
                        sr.Write("\t");
                        if (rcd.ContainsKey(i.ToString()))
                            sr.Write(rcd[i.ToString()]);
                    }
                    sr.Write("\n");
                }
            }

            // Marked complete before shutdown so `Window_Closing` skips its "are you sure" prompt.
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
        /// Loads any chosen TDX through the same validation as startup.
        /// </summary>
        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            var openTdx = new OpenFileDialog()
            {
                Filter = "TDX Files|*.tdx||",
                Title = "Open Mappings File"
            };
            var result = openTdx.ShowDialog();
            if (result != true || openTdx.FileName == null)
                return;

            this._loadMappings(openTdx.FileName);
        }

        /// <summary>
        /// A new data file can have different columns, so the mappings are cleared and the columns
        /// and delimiter are reloaded. The grids and `m_employees` keep the old file's data until
        /// the next `RefreshGrid`.
        /// </summary>
        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            var openFile = new OpenFileDialog()
            {
                Filter = "Files|*.*||",
                Title = "Open Tab-Delimited File"
            };
            var result = openFile.ShowDialog();
            if (result != true || openFile.FileName == null)
                return;

            this.m_importFilePathName = openFile.FileName;

            this._clearMappings(this.dropZoneLayer.DropZones);
            this._loadImportFileColumns();
        }

        public List<DropZoneBox> GetDropZones()
        {
            return dropZoneLayer.DropZones;
        }

        /// <summary>
        /// Column controls are read in panel order, which is file order.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return (from column in SourceColumns.Children.OfType<ImportColumnControl>() select (ImportColumn)column.DataContext).ToList();

        }

        /// <summary>
        /// Removes every user-defined tax type, then adds one per distinct `LocalItems` literal
        /// group not already present. `LocalItems[Sel=CITY]/TaxType` trims to
        /// `LocalItems[Sel=CITY]`, giving the code CITY. Each group needs exactly one /TaxType
        /// literal holding a number and one /StateCode literal, because `Single` and
        /// `Convert.ToInt32` throw otherwise.
        /// </summary>
        public void ResetTaxTypes()
        {
            //remove all user-defined tax types
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            // re-add all of the local tax types to the list of tax types
            var localWageNames = Literals
                .Where(l => l.PropertyPath.StartsWith("LocalItems"))
                .Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/")))
                .Distinct().ToList();

            foreach (var localPath in localWageNames)
            {
                var tokens = localPath.Split(new char[] { '[', ']', '=' });
                var localCode = tokens[2];
                var taxType = Literals.Where(l => l.PropertyPath == localPath + "/TaxType").Single().LiteralValue;
                var state = Literals.Where(l => l.PropertyPath == localPath + "/StateCode").Single().LiteralValue;

                // An existing type with the same state and code is kept, and no duplicate is
                // added.
                if (TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault() != null)
                    continue;

                TaxTypes.Instance.Add(new TaxTypeItem
                {
                    W2Name = localCode,
                    Name = localCode,
                    State = state,
                    TaxTypeCode = Convert.ToInt32(taxType),
                    IsUserDefined = true,
                    Category = "Local",
                    SubCategory = "Other"
                });
            }
        }

        /// <summary>
        /// Empties each drop zone through the mapping support helper, replaces the literals with an
        /// empty list and clears the not-saved flag.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (var dropZone in dropZones)
            {
                T99NecMappingSupport.ClearEmployeePropertyMappings(dropZone);
            }

            Literals = new List<Literal>();
            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Removes only the first bracketed part, so `StateItems[Sel=NY]/Amount` is matched as
        /// `StateItems/Amount` against each zone's property list. It returns null when no zone
        /// claims the path and throws when more than one does.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            // Remove any array/conditional items so we're left with just the hard-coded portion of the property expression
            var start = propertyExpr.IndexOf("[");
            if (start != -1)
            {
                var end = propertyExpr.IndexOf("]", start + 1);
                if (end != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, start) + propertyExpr.Substring(end + 1);
                }
            }

            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
        }

        /// <summary>
        /// Loads the TDX, rejects it unless its column names match the current file, clears the
        /// current mappings, then rebuilds them. A binding with no drop zone is taken as a literal
        /// and must have a literal source. Columns are resolved by exact name, and tax types are
        /// rebuilt from the new literals at the end. The grids are not refreshed here.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo($"[MappingTool] Loading TDX mappingfile {tdxPath}");
            var fileColumns = Instance.GetImportColumns();

            TdxFile tdxFile = null;
            try
            {
                // Any exception while loading is reported as the file being unavailable, and
                // nothing is changed.
                tdxFile = new TdxReader().Load(tdxPath);
            }
            catch
            {
                LogWriter.LogWriteWarning($"[MappingTool] TDX mappingfile {tdxPath} is not available");
                MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (!this._validateTdxFileIsCompatible(tdxFile, fileColumns))
            {
                LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");
                MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // First clear all current mappings
            var dropZones = dropZoneLayer.DropZones;
            this._clearMappings(dropZones);

            // Now set up new mappings from TDX
            foreach (var binding in tdxFile.Bindings)
            {
                var dropZone = this._findPropertyDropZone(dropZones, binding.PropertyExpr);
                if (dropZone == null)
                {
                    var val = ((DelimLiteralDataSource)binding.BindTo).Value;
                    Literals.Add(new Literal { PropertyPath = binding.PropertyExpr, LiteralValue = val });
                    continue;
                }

                var propertyMapping = new EmployeePropertyColumnMappings
                {
                    DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
                    PropertyPath = binding.PropertyExpr,
                };

                dropZone.ViewModel.EmployeePropertyMappings.Add(propertyMapping);

                var importColumns = new List<ImportColumn>();
                if (propertyMapping.DataSourceType == DataSourceType.Addition)
                {
                    // Each operand column must match exactly one current column name; the
                    // compatibility check has already confirmed the names exist.
                    importColumns.AddRange(
                        ((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(cds =>
                            fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single()
                        ));
                }
                else
                {
                    importColumns.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());
                }

                foreach (var column in importColumns)
                {
                    T99NecMappingSupport.AddColumnToMapping(dropZone, propertyMapping, column);
                }
            }

            ResetTaxTypes();
        }

        /// <summary>
        /// Compatible means the same number of columns and the same set of names, in either order.
        /// File A, B, C matches TDX C, A, B, while A, B against A, B, C fails on the count.
        /// </summary>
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

        /// <summary>
        /// Shows the welcome text on the first activation only, using the vendor's own wording for
        /// the two known codes.
        /// </summary>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            if (!m_bWelcomeDisplayed)
            {
                m_bWelcomeDisplayed = true;

                string messageBoxText = "Welcome to the mapping step of the Bratalin 1099 eFiling Service." +
                                        "\n\n" + "The columns identified in your file will be listed on the left side.  To" +
                                        "\n" + "map the columns to the form click on and drag the column name to the" +
                                        "\n" + "appropriate box on the 1099 form." +
                                        "\n\n" + "You can switch between mapping and preview mode any time by using" +
                                        "\n" + "the view mode button located on the top tool bar." +
                                        "\n\n" + "If you need to return later to finish your mapping make sure you save" +
                                        "\n" + "what you have already completed by clicking the save mapping button." +
                                        "\n\n" + "Once you have finished mapping click the mapping complete button" +
                                        "\n" + "to go to the next step." +
                                        "\n\n" + "Click the ? located on the tool bar for help any time.";

                if (m_vendor == "BGT048")
                {
                    messageBoxText = "Welcome to the mapping step of the Fabrikam E-File Center." +
                                            "\n\n" + "The columns identified in your file will be listed on the left side.  To" +
                                            "\n" + "map the columns to the form click on and drag the column name to the" +
                                            "\n" + "appropriate box on the 1099 form." +
                                            "\n\n" + "You can switch between mapping and preview mode any time by using" +
                                            "\n" + "the view mode button located on the top tool bar." +
                                            "\n\n" + "If you need to return later to finish your mapping make sure you save" +
                                            "\n" + "what you have already completed by clicking the save mapping button." +
                                            "\n\n" + "Once you have finished mapping click the mapping complete button" +
                                            "\n" + "to go to the next step." +
                                            "\n\n" + "Click the ? located on the tool bar for help any time.";
                }
                else if (m_vendor == "PTW008")
                {
                    messageBoxText = "Welcome to the mapping step of the Northwind Ledger 1099 Service." +
                                            "\n\n" + "The columns identified in your file will be listed on the left side.  To" +
                                            "\n" + "map the columns to the form click on and drag the column name to the" +
                                            "\n" + "appropriate box on the 1099 form." +
                                            "\n\n" + "You can switch between mapping and preview mode any time by using" +
                                            "\n" + "the view mode button located on the top tool bar." +
                                            "\n\n" + "If you need to return later to finish your mapping make sure you save" +
                                            "\n" + "what you have already completed by clicking the save mapping button." +
                                            "\n\n" + "Once you have finished mapping click the mapping complete button" +
                                            "\n" + "to go to the next step." +
                                            "\n\n" + "Click the ? located on the tool bar for help any time.";
                }

                string caption = "1099 Importer";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBox.Show(messageBoxText, caption, button);
            }
        }

        /// <summary>
        /// Before completion, closing must be confirmed, and an unsaved mapping can then be saved,
        /// where Cancel keeps the window open. A confirmed close ends the process at once with exit
        /// code 0. After completion, the only prompt is the save offer when the mapping is unsaved.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!m_bMappingComplete)
            {
                string messageBoxText = "Are you sure you want to close the mapping tool?" +
                                        "\n\n" + "Closing the mapping tool will end the 1099 process.  If you" +
                                        "\n" + "meant to go to the next step, click the mapping complete" +
                                        "\n" + "button on the tool bar at the top.";
                string caption = "1099 Importer";
                MessageBoxButton button = MessageBoxButton.YesNo;
                MessageBoxImage icon = MessageBoxImage.Information;
                MessageBoxResult res = MessageBox.Show(messageBoxText, caption, button, icon);
                if (res == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved)
                    {
                        if (!this.saveMappingDataPrompt())
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else if (res == MessageBoxResult.Cancel || res == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }

                if (!e.Cancel)
                {
                    // `Environment.Exit` ends the process from inside the closing handler, so
                    // nothing after it runs.
                    System.Environment.Exit(0);
                }
            }
            else
            {
                if (m_bMappingNotSaved)
                {
                    if (!this.saveMappingDataPrompt())
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the chosen mapping when it exists, and clears the not-saved flag whenever the
        /// dialog is accepted.
        /// </summary>
        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            var openMappingFileDialog = new BribeVio.Support.OpenMappingFileDialog();
            string filePath;
            if (openMappingFileDialog.ShowDialog(m_mappingFilePath, out filePath, "1099"))
            {
                if (File.Exists(filePath))
                {
                    _loadMappings(filePath);
                }
                m_bMappingNotSaved = false;
            }
        }


        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            // Opens the CHM help beside the executable at this topic id, and does nothing when the
            // file is missing.
            var topicCtxID = "53";
            var helpFilePath = System.Windows.Forms.Application.StartupPath + @"\Importer.chm";

            if (new FileInfo(helpFilePath).Exists)
            {
                System.Windows.Forms.Help.ShowHelp(null, helpFilePath, System.Windows.Forms.HelpNavigator.TopicId, topicCtxID);
            }
        }

        /// <summary>
        /// Until the size is treated as user-set, the window width follows the navigation host plus
        /// the drop-zone layer plus 50 pixels of padding.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (!m_bSizeChanged)
            {
                this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
            }
        }

        /// <summary>
        /// Size changes before the welcome appears are ignored. After it, any width change,
        /// including the fitting's own, stops further fitting.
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
