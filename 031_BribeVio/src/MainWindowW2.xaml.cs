/*
 * Hosts a WPF window that maps the columns of a delimited import file onto W-2 employee properties
 * and appends the mapped employee records to an AUF file. The constructor reads the year, file
 * paths, vendor and log file from the command line and copies company details from the CMP line of
 * the AUF file. It then calls _doStartup, which loads the import file's header columns and,
 * optionally, a saved TDX mapping. The user drags columns onto drop zones; GenerateTdx turns the
 * zones' mappings plus the Literals list into a TdxFile, and RefreshGrid re-imports every row
 * through it into two grids whose scrolling is kept in step, while preview mode renders form pages
 * from the same employees. Mapping Complete exports those employees, appends their records to the
 * AUF file and shuts the application down.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.AufInterop;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.W2US;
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
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Utility;
using System.Text;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for MainWindowW2.xaml
    /// </summary>
    public partial class MainWindowW2 : Window
    {
        /// <summary>
        /// Set to the newest window in the constructor; saveMappingFile, _loadMappings and the
        /// right-click column preview reach this window's members through it.
        /// </summary>
        public static MainWindowW2 Instance { get; set; }

        /// <summary>
        /// Mapping shows the drop zones and source columns, Preview shows rendered form pages and
        /// the navigation control; _setViewMode is the only place that switches layers and records
        /// the mode.
        /// </summary>
        private enum ViewModes
        {
            Mapping,
            Preview
        }

        /// <summary>
        /// Holds bindings from a loaded TDX file whose property has no drop zone, as path/value
        /// pairs. GenerateTdx writes them back as literal data sources after the column mappings,
        /// ResetTaxTypes rebuilds local tax types from them, and _clearMappings replaces the list
        /// with an empty one.
        /// </summary>
        public List<Literal> Literals { get; set; }

        /// <summary>
        /// One fixed value for a property path; ResetTaxTypes expects the TaxType and StateCode
        /// values under each LocalItems entry to arrive this way, and _fillGrids gives no column to
        /// paths ending in /TaxType or /StateCode.
        /// </summary>
        public class Literal
        {
            public string PropertyPath { get; set; }
            public string LiteralValue { get; set; }
        }

        // define employeePropertyOrder list for W2
        private List<string> W2_employeePropertyOrder = new List<string>()
        {
            "Tin", "Tag", "FirstName", "MiddleInitial", "LastName", "Suffix", "Address1", "Address2", "City", "State", "Zip", "FederalWages", "FederalWithheld", "SSWages", "SSWithheld", "MediWages", "MediWithheld", "SSTips", "AllocatedTips", "DependentCareBenefits", "NonqualifiedPlanG", "NonqualifiedPlanN", "IsStatutoryEmployee", "IsRetirementPlan", "Is3rdSickPay", "CountryCode", "IsEW2", "EW2Email", "GroupId"
        };

        /// <summary>
        /// Active order of simple properties, pointed at W2_employeePropertyOrder in the
        /// constructor. It sets the order of the non-collection grid columns and of the
        /// non-collection TDX bindings; a simple property missing from it gets neither a grid
        /// column nor a binding from _sortMappings.
        /// </summary>
        private List<String> employeePropertyOrder = null;

        /// <summary>
        /// Header text for each simple property, pointed at W2_employeeColumnPrettyNames in the
        /// constructor. _getColumnHeader indexes it directly, so every name in
        /// employeePropertyOrder needs an entry or a KeyNotFoundException follows; the W-2
        /// dictionary has an entry for each of the 29 names in the W-2 order list.
        /// </summary>
        private Dictionary<string, string> employeeColumnPrettyNames = null;

        // define employeeColumnPrettyNames for W2
        Dictionary<string, string> W2_employeeColumnPrettyNames = new Dictionary<string, string>() 
        {
            { "Tin", "SSN" },
            { "Tag", "Control Number" },
            { "CompanyName", "Company Name" },
            { "FirstName", "First Name" },
            { "MiddleInitial", "Init" },
            { "LastName", "Last Name" },
            { "Suffix", "Suffix" },
            { "Address1", "Address 1" },
            { "Address2", "Address 2" },
            { "City", "City" },
            { "State", "State" },
            { "Zip", "Zip" },
            { "ZipExt", "Zip Ext" },
            { "ForeignState", "Foreign State" },
            { "CountryZip", "Country Zip" },
            { "Country", "Country" },
            { "FederalWages", "Federal Wages" },
            { "FederalWithheld", "Federal Withheld" },
            { "SSWages", "Soc Sec Wages" },
            { "SSWithheld", "Soc Sec Withheld" },
            { "MediWages", "Medicare Wages" },
            { "MediWithheld", "Medicare Withheld" },
            { "SSTips", "Soc Sec Tips" },
            { "AllocatedTips", "Allocated Tips" },
            { "DependentCareBenefits", "Dependent Care Benefits" },
            { "NonqualifiedPlanG", "Nonqualified Plan G" },
            { "NonqualifiedPlanN", "Nonqualified Plan N" },
            { "IsStatutoryEmployee", "Statutory Employee" },
            { "IsRetirementPlan", "Retirement Plan" },
            { "Is3rdSickPay", "3rd Party Sick Pay" },
            { "CountryCode", "Country" },
            { "IsEW2", "eW2" },
            { "EW2Email", "eW2 Email" },
            { "GroupId", "Group ID" }
        };

        /// <summary>
        /// Company details for the exporters, built in _doStartup from the m_Company fields, so it
        /// holds empty strings when no CMP line was found.
        /// </summary>
        private Payer m_payer;
        /// <summary>
        /// Employees from the last RefreshGrid; both preview pagination and the AUF export read
        /// this list rather than the import file.
        /// </summary>
        private List<W2USEmployee> m_employees;
        /// <summary>
        /// Starts in Mapping and is changed only by _setViewMode once its checks pass.
        /// </summary>
        private ViewModes m_viewMode = ViewModes.Mapping;

        /// <summary>
        /// Passed to the open, save and delete mapping dialogs as their starting path.
        /// </summary>
        private string m_mappingFilePath = "";              // Main mapping file - used to switch between folders

        /// <summary>
        /// Re-read in full by every RefreshGrid and column preview, and replaced by
        /// mnuLoadImportFile_Click.
        /// </summary>
        private string m_importFilePathName = "";           // File to be processed
        /// <summary>
        /// Read for the CMP line at startup and appended to by cmdWriteAufFile_Click.
        /// </summary>
        private string m_aufFilePathName = "";              // Output AUF file
        /// <summary>
        /// Handed to LogWriter.SetLogFile as soon as the log argument is parsed, so the log calls
        /// made later in the constructor go to it.
        /// </summary>
        public string m_logFilePathName = "";               // Output log file

        // Use data from command line
        private char m_delimiter = '\t';
        /// <summary>
        /// Filled from the CMP line by _loadCompanyPayerInfo and copied into m_payer by _doStartup,
        /// so they must be loaded first; they stay empty when no CMP line is found.
        /// </summary>
        private string m_CompanyName = "";
        private string m_CompanyAddress1 = "";
        private string m_CompanyAddress2 = "";
        private string m_CompanyCity = "";
        private string m_CompanyState = "";
        private string m_CompanyZip = "";
        private string m_CompanyEin = "";
        /// <summary>
        /// Upper-cased vendor code; the value BGT048 changes the window title and the welcome text.
        /// </summary>
        private string m_vendor = "";
        /// <summary>
        /// Numeric filing year; zero means the year argument was absent, which stops startup. It
        /// selects the tax-table items and is passed to the AUF exporter.
        /// </summary>
        private int m_year = 0;
        /// <summary>
        /// The year argument as given, kept as text without conversion.
        /// </summary>
        public string m_filingyear = "";

        /// <summary>
        /// Makes the welcome message appear on the first activation only.
        /// </summary>
        private bool m_bWelcomeDisplayed = false;
        /// <summary>
        /// Set by drags that change the number of mapped columns and by SetMappingNotSaved; cleared
        /// by saving, clearing or opening a mapping. While set, completing or closing offers to
        /// save first.
        /// </summary>
        private bool m_bMappingNotSaved = false;
        /// <summary>
        /// Also set just before shutting down after a startup failure, so Window_Closing skips the
        /// confirmation it shows when mapping is unfinished.
        /// </summary>
        private bool m_bMappingComplete = false;             // True if clicked the "Continue with Mapping" button
        /// <summary>
        /// True only while _doStartup and the first RefreshGrid run inside the constructor.
        /// </summary>
        public bool m_bInitialLoadInProgress = false;

        /// <summary>
        /// Window-relative position of the last left press on a source column; the drag threshold
        /// is measured from it.
        /// </summary>
        private Point m_startPoint;
        /// <summary>
        /// True for the whole blocking DoDragDrop call, so mouse moves during a drag do not start
        /// another one.
        /// </summary>
        private bool m_isDragging;
        /// <summary>
        /// Semi-transparent copy of the dragged column that follows the pointer; null outside a
        /// drag, which makes MainWindow_DragOver do nothing.
        /// </summary>
        private DragAdorner m_adorner;
        private AdornerLayer m_layer;
        /// <summary>
        /// The window's content element, used as the drag area; the drag-over, drag-leave and query
        /// handlers are attached to it only while a drag runs.
        /// </summary>
        private FrameworkElement m_dragScope;
        /// <summary>
        /// Set when the pointer leaves m_dragScope's content bounds; the next QueryContinueDrag
        /// then cancels the drag.
        /// </summary>
        private bool m_dragHasLeftScope;

        /// <summary>
        /// Order matters here: the view mode and property lists are set, the command line is parsed
        /// and checked, company info is read before _doStartup because m_payer copies it, and the
        /// grids are filled last.
        /// </summary>
        public MainWindowW2()
        {
            Instance = this;
            Literals = new List<Literal>();

            // InitializeComponent creates the named controls (drop zones, grids, buttons, layers)
            // that every later step of the constructor uses.
            InitializeComponent();

            // Adjust Width/Height
            if (Width > SystemParameters.PrimaryScreenWidth)
                Width = SystemParameters.PrimaryScreenWidth;

            // Together with the width check above, this keeps the window no larger than the
            // primary screen; for example a 1200-high window on a 1080-pixel screen becomes 1080
            // high.
            if (Height > SystemParameters.PrimaryScreenHeight)
                Height = SystemParameters.PrimaryScreenHeight;

            // Mapping mode has no precondition in _setViewMode, so this shows the drop zones and
            // enables the Clear and Open buttons.
            _setViewMode(ViewModes.Mapping);

            // Must be set before _doStartup and RefreshGrid, which read the order and header
            // lists.
            employeePropertyOrder = W2_employeePropertyOrder;

            employeeColumnPrettyNames = W2_employeeColumnPrettyNames;

            // Parse Command Line
            {
                Utility.CommandLine.Parse(Environment.GetCommandLineArgs());

                CommandLineTokenizer cmdLineTokenizer = new CommandLineTokenizer();

                // The import parameters come in from the command line.
                System.Console.WriteLine("Command Line Arguments:");

                cmdLineTokenizer.Tokenize(Environment.CommandLine);
                // Each pair is echoed to the console. Only the year key is matched
                // case-sensitively; the other keys are lower-cased first, so AUF or Data also
                // match.
                foreach (KeyValuePair<string, string> kvPair in cmdLineTokenizer.Tokenize(Environment.CommandLine))
                {
                    System.Console.WriteLine(string.Format("   {0} = {1}", kvPair.Key, kvPair.Value));

                    // The Key is in the first part of the pair and the Value is in the second part.
                    if (kvPair.Key == "year")
                    {
                        // This is the filing year
                        m_filingyear = kvPair.Value;
                        // Convert.ToInt32 throws FormatException for a non-numeric year, and
                        // nothing in the constructor catches it.
                        m_year = Convert.ToInt32(kvPair.Value);
                    }
                    else if (kvPair.Key.ToLower() == "auf")
                    {
                        // This is the path for the AUF file
                        m_aufFilePathName = kvPair.Value;
                        // Each path value is trimmed and stripped of surrounding double quotes, so
                        // an argument such as a quoted, space-padded out.auf becomes plain
                        // out.auf.
                        m_aufFilePathName = m_aufFilePathName.Trim();
                        m_aufFilePathName = m_aufFilePathName.TrimStart(new Char[] { '\"' });
                        m_aufFilePathName = m_aufFilePathName.TrimEnd(new Char[] { '\"' });
                    }
                    else if (kvPair.Key.ToLower() == "data")
                    {
                        // This is the path for the import file
                        m_importFilePathName = kvPair.Value;
                        m_importFilePathName = m_importFilePathName.Trim();
                        m_importFilePathName = m_importFilePathName.TrimStart(new Char[] { '\"' });
                        m_importFilePathName = m_importFilePathName.TrimEnd(new Char[] { '\"' });
                    }
                    else if (kvPair.Key.ToLower() == "mapping")
                    {
                        // This is the path for the tdx file
                        m_mappingFilePath = kvPair.Value;
                        m_mappingFilePath = m_mappingFilePath.Trim();
                        m_mappingFilePath = m_mappingFilePath.TrimStart(new Char[] { '\"' });
                        m_mappingFilePath = m_mappingFilePath.TrimEnd(new Char[] { '\"' });
                    }
                    else if (kvPair.Key.ToLower() == "vendor")
                    {
                        // This is which vendor, this tells us what type of import file format we are going to
                        m_vendor = kvPair.Value;
                        m_vendor = m_vendor.Trim();
                        m_vendor = m_vendor.TrimStart(new Char[] { '\"' });
                        m_vendor = m_vendor.TrimEnd(new Char[] { '\"' });
                        // Upper-cased so the later BGT048 comparisons do not depend on the case
                        // given on the command line.
                        m_vendor = m_vendor.ToUpper();
                    }
                    else if (kvPair.Key.ToLower() == "log")
                    {
                        // This is the path for the log file
                        m_logFilePathName = kvPair.Value;
                        m_logFilePathName = m_logFilePathName.Trim();
                        m_logFilePathName = m_logFilePathName.TrimStart(new Char[] { '\"' });
                        m_logFilePathName = m_logFilePathName.TrimEnd(new Char[] { '\"' });
                        // Set immediately so the startup entries written below go to this file.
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

                // Make sure we have enough info to do our job
                if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
                {
                    LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");
                    MessageBox.Show("Command line parameters are incomplete", "W-2 Importer", MessageBoxButton.OK, MessageBoxImage.Error);
                    // Set before Shutdown so Window_Closing treats the close as finished and skips
                    // its end-of-process prompt.
                    m_bMappingComplete = true;
                    Application.Current.Shutdown(1);
                    // Returning here stops the constructor before any file is opened.
                    return;
                }
            }

            // Change Tool bar if BGT048
            if (m_vendor == "BGT048")
            {
                // Only the title changes here; MainWindow_Activated picks the alternate welcome
                // text for the same vendor code.
                Instance.Title = "Contoso Tax Exchange";
            }

            // See if we can pull out the name of the company from the AUF file.
            // If this doesn't work, it isn't that big a deal.
            _loadCompanyPayerInfo();

            // Marks the span in which _doStartup and the first RefreshGrid run; cleared at the end
            // of the constructor.
            m_bInitialLoadInProgress = true;

            if (!_doStartup())
            {
                LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");
                System.Console.WriteLine("_doStartup returned false...shutting down");

                // _doStartup returns false when the .asd file is missing or the import file is
                // empty; the completion flag is set so the shutdown does not ask for confirmation.
                m_bMappingComplete = true;
                Application.Current.Shutdown(1);
            }

            // Builds a TdxFile from the current drop zones, which are empty or filled from a
            // loaded mapping, and fills both grids from the import file.
            RefreshGrid();

            m_bInitialLoadInProgress = false;
        }

        /// <summary>
        /// Public hook that other components call to mark the mapping as changed; the flag triggers
        /// the save offer on completion or close.
        /// </summary>
        public void SetMappingNotSaved()
        {
            m_bMappingNotSaved = true;
        }

        public int GetFilingYear()
        {
            return m_year;
        }

        // Called when app is first running to set things up - calls _loadImportFileColumns and _loadMappings (if FileExists)
        private bool _doStartup()
        {
            // Built from the company fields, which is why _loadCompanyPayerInfo runs before
            // _doStartup.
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

            // Both labels show fixed placeholder text rather than the values read from the CMP
            // line.
            dropZoneLayer.CCompanyEin.Content = "This will be entered in the company setup later.";
            dropZoneLayer.CName.Content       = "This will be entered in the company setup later.";

            // Make sure we have this file
	        string tmpFileName = AppDomain.CurrentDomain.BaseDirectory + "BratalinData" + ".asd";

	        // The .asd file must sit in the application base directory; without it an error is
	        // shown and false is returned, which shuts the application down.
	        if (!File.Exists(tmpFileName))
	        {
                LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
	            MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n" + tmpFileName,
			        "Setup Tax Table", MessageBoxButton.OK, MessageBoxImage.Error);

	            return false;
	        }
	
	        // Loads tax-table items for the filing year before any mapping is loaded, since
	        // _loadMappings ends with ResetTaxTypes, which edits TaxTypes.Instance.
	        TaxTypes.InitLoadSqlItems(m_year.ToString());

            // Returns false for an empty import file; a missing file makes StreamReader throw
            // instead.
            if (!_loadImportFileColumns())
                return false;

            // If we have a current mapping
            string mappingFile;

            Support.OpenMappingFileDialog openMapFileDialog = new Support.OpenMappingFileDialog();
            // The dialog returns the chosen path through mappingFile; a mapping is loaded only
            // when the previous-mapping option is checked and the file exists, otherwise the drop
            // zones stay empty.
            bool ShowOpen = openMapFileDialog.ShowDialog(this.m_mappingFilePath, out mappingFile, "W-2");

            if (ShowOpen)
            {
                if (openMapFileDialog.radBtnSelectPrevious.IsChecked == true && File.Exists(mappingFile))
                {
                    _loadMappings(mappingFile);
                }

                // Cleared whether or not a mapping was loaded, since the user has changed nothing
                // yet.
                m_bMappingNotSaved = false;
            }

            return true;
        }

        /// <summary>
        /// Prompt user if they would like to save mappings.
        /// </summary>
        /// <returns>
        /// Returns true if action was successful.
        /// Returns false if user cancels action.
        /// </returns>
        private bool saveMappingDataPrompt()
        {
            string message = "Would you like to save a copy of mapping data?";

            // Yes saves and returns the save dialog's result, No returns true without saving, and
            // Cancel returns false; callers use false to abort closing or completion.
            MessageBoxResult messageBoxResult = MessageBox.Show(message, "W-2 Importer", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);

            if (messageBoxResult == MessageBoxResult.Yes)
            {
                // You do want to save your updated mapping.
                if (saveMappingFile() == false)
                {
                    return false;     // Save Cancelled
                }
            }
            else if (messageBoxResult == MessageBoxResult.Cancel)
            {
                return false; // Escape Chosen
            }
            return true;
        }

        /// <summary>
        /// Save mappings.
        /// </summary>
        /// <returns>
        /// Returns true if action was successful.
        /// Returns false if user cancels action.
        /// </returns>
        public bool saveMappingFile()
        {
            Support.SaveMappingFileDialog save = new Support.SaveMappingFileDialog();

            string mappingFilePath;

            bool ShowSave = save.ShowDialog(this.m_mappingFilePath, out mappingFilePath, "W-2");

            if (ShowSave)
            {
                // The TDX is generated only after a path is confirmed, so a cancelled dialog
                // writes nothing and leaves m_bMappingNotSaved unchanged.
                TdxFile tdxFile = Instance.GenerateTdx();

                new TdxWriter().Save(tdxFile, "W2_US_IMPORT", mappingFilePath);

                LogWriter.LogWriteInfo(string.Format("[MappingTool] Mapping file saved: {0}", mappingFilePath));

                MessageBox.Show("Mappings have been saved.", "Save Mappings",
                                MessageBoxButton.OK, MessageBoxImage.Information);

                m_bMappingNotSaved = false;
            }

            return ShowSave;
        }

        /// <summary>
        /// Deletes the file chosen in the dialog; returns false both when the dialog is cancelled
        /// and when File.Delete throws, and leaves the drop zones and the not-saved flag untouched.
        /// </summary>
        public bool deleteMappingFile()
        {
            Support.DeleteMappingFileDialog del = new Support.DeleteMappingFileDialog();

            string mappingFilePath;

            bool ShowDel = del.ShowDialog(this.m_mappingFilePath, out mappingFilePath, "1099");

            if (ShowDel)
            {
                try
                {
                    File.Delete(mappingFilePath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Mappings could not be deleted.", "Delete Mapping Error",
                                    MessageBoxButton.OK, MessageBoxImage.Error);

                    return false;
                }

                MessageBox.Show("Mappings have been deleted.", "Delete Mapping",
                                MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return ShowDel;
        }

        private void _setViewMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.Mapping)
            {
                _showMappingInterface();

                btnClearMapping.IsEnabled = true;           // Enable Clear button
                btnOpenMapping.IsEnabled = true;            // Enable Open button
            }
            else
            {
                // Preview needs a drop zone for Tin with at least one mapping; without one a
                // message appears and both m_viewMode and the visible layers stay as they were.
                if (!dropZoneLayer.DropZones
                    .Where(dz => dz.ViewModel.SimplePropertyName == "Tin" && dz.ViewModel.EmployeePropertyMappings.Count > 0)
                    .Any())
                {
                    MessageBox.Show("Preview mode is not available until Box A, Employee's social security number, has been mapped/linked.",
                            "Preview Not Available", MessageBoxButton.OK, MessageBoxImage.Information);

                    return;     // They should link box a for preview
                }

                _showPreviewInterface();

                btnClearMapping.IsEnabled = false;          // Disable Clear button
                btnOpenMapping.IsEnabled = false;           // Disable Open button
            }

            // Reached only when the switch actually happened.
            m_viewMode = viewMode;
        }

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
            // Pages are rebuilt from the current m_employees before the preview layers become
            // visible.
            _paginatePayees();

            dropZoneLayer.Visibility = Visibility.Collapsed;
            staticLayer.Visibility = Visibility.Visible;
            fieldLayer.Visibility = Visibility.Visible;
            navControl.Visibility = Visibility.Visible;
            SourceColumns.Visibility = Visibility.Collapsed;
            pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Scans the AUF file line by line for the first line whose first tab field is CMP in any
        /// case, copies company fields from fixed positions, and returns true at that match or
        /// false when none exists.
        /// </summary>
        private bool _loadCompanyPayerInfo()
        {
            // Find the AUF file and grab the information from it.
            using (StreamReader srAuf = new StreamReader(m_aufFilePathName))
            {
                while (!srAuf.EndOfStream)
                {
                    //  If we find the the CMP line then store all of the values.
                    String[] sLine = srAuf.ReadLine().Split("\t".ToCharArray());

                    // See if this is the CMP line.
                    if (sLine.Length > 1 && sLine.GetValue(0).ToString().ToUpper() == "CMP")
                    {
                        // Index 20 is read, so a CMP line needs at least 21 tab-separated fields
                        // or GetValue throws.
                        m_CompanyEin        = sLine.GetValue(20).ToString().Trim();
                        m_CompanyName       = sLine.GetValue(1).ToString().Trim();
                        m_CompanyAddress1   = sLine.GetValue(3).ToString().Trim();
                        m_CompanyAddress2   = sLine.GetValue(4).ToString().Trim();
                        m_CompanyCity       = sLine.GetValue(5).ToString().Trim();
                        m_CompanyState      = sLine.GetValue(6).ToString().Trim();
                        m_CompanyZip        = sLine.GetValue(9).ToString().Trim();

			            Console.WriteLine(string.Format("Found CMP line in {0}", m_aufFilePathName));
			            return true;
                    }
                }
            }
            Console.WriteLine(string.Format("Could not find CMP line in {0}", m_aufFilePathName));
            return false;
        }

        /// <summary>
        /// Reads only the header line to decide the delimiter and the column names, then rebuilds
        /// the SourceColumns panel with one draggable control per column; returns false only for an
        /// empty file.
        /// </summary>
        private bool _loadImportFileColumns()
        {
            using (StreamReader sr = new StreamReader(m_importFilePathName))
            {
                // ReadLine returns null on an empty file, which has no columns to load.
                string firstLine = sr.ReadLine();
                if (firstLine == null)
                    return false;
                // Tab is tried first, and a header containing no tab falls back to comma.
                string[] columnNames = firstLine.Split("\t".ToCharArray());
                m_delimiter = '\t';

                // A single field means no tab was found; for example a header Name,SSN,Wages stays
                // one string and is split again on commas.
                if (columnNames.Length == 1)
                {
                    columnNames = firstLine.Split(",".ToCharArray());
                    m_delimiter = ',';

                    // The names are then taken from the values of the first line the
                    // DelimitedDataReader returns, replacing the plain comma split; if the reader
                    // is already at its end the plain split is kept.
                    DelimitedDataReader ddr = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true);

                    if (!ddr.IsAtEof)
                    {
                        DelimitedLine dl = ddr.GetNextItem();
                        int cnt = dl.Count;
                        string[] colNames = new string[cnt];

                        for (int x = 0; x < cnt; x++)
                        {
                            KeyValuePair<string, string> kv = dl.ElementAt(x);
                            colNames[x] = kv.Value;
                        }
                        columnNames = colNames;
                    }
                    ddr.Dispose();
                }

                int index = 0;
                // The index++ inside Select numbers the columns 0, 1, 2 in header order; the
                // ObservableCollection copies the sequence once, so each column is numbered once.
                ObservableCollection<ImportColumn> fileColumns =
                    new ObservableCollection<ImportColumn>(columnNames
                                                           .Select(c => new ImportColumn()
                                                           {
                                                               ColumnIndex = index++,
                                                               ColumnName = c
                                                           }));

                // Clearing first lets this method run again after a new import file is chosen
                // without duplicating controls.
                SourceColumns.Children.Clear();

                //
                // make sure name are unique by appending cnt#
                //
                foreach (ImportColumn col in fileColumns)
                {
                    // find all names the are the same that this one
                    if (fileColumns.Where(c => c.ColumnName == col.ColumnName).Count() > 1)
                    {
                        // Only columns after the current one are renamed, so the first keeps its
                        // name: Amount, Amount, Amount becomes Amount, Amount (2), Amount (3). The
                        // renamed ones no longer match, so they are not renamed again. Unique
                        // names matter because bindings and _loadMappings look columns up by name.
                        int cnt = 2;

                        for (int i = col.ColumnIndex + 1; i < fileColumns.Count(); i++)
                        {
                            // we only need to modify the names after the one we are looking at
                            ImportColumn nc = fileColumns.ElementAt(i);

                            // see if this column has the same name
                            if (nc.ColumnName == col.ColumnName)
                            {
                                // modify the name to make it unique
                                nc.ColumnName = nc.ColumnName + " (" + cnt.ToString() + ")";
                                cnt++;
                            }
                        }
                    }
                }

                foreach (ImportColumn col in fileColumns)
                {
                    // The control's DataContext is its ImportColumn; GetImportColumns reads
                    // columns back from these controls, and a drag hands this object over as its
                    // data.
                    var columnControl = new ImportColumnControl()
                    {
                        DataContext = col,
                        Margin = new Thickness(3, 3, 3, 3)
                    };

                    // add tool tip to show full field name of source column
                    ToolTip source_column_tool_tip = new ToolTip();
                    // The tooltip shows the full column name.
                    source_column_tool_tip.PlacementRectangle = new Rect(50, 200, 0, 0);
                    source_column_tool_tip.HorizontalOffset = 10;
                    source_column_tool_tip.VerticalOffset = 0;

                    TextBlock text_block = new TextBlock();
                    text_block.Text = col.ColumnName;
                    source_column_tool_tip.Content = text_block;
                    columnControl.ToolTip = source_column_tool_tip;
                    // A left press records the start point, a move past the system drag distance
                    // starts a drag, and a right press opens a preview of the column's values.
                    columnControl.PreviewMouseMove += SourceColumns_PreviewMouseMove;
                    columnControl.PreviewMouseLeftButtonDown += SourceColumns_PreviewMouseLeftButtonDown;
                    columnControl.PreviewMouseRightButtonDown += SourceColumns_PreviewMouseRightButtonDown;
                    SourceColumns.Children.Add(columnControl);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads every data line of the import file through the TDX bindings and converts each into
        /// a W2USEmployee; it runs on every refresh, so the whole file is read again each time.
        /// </summary>
        private List<W2USEmployee> _importEmployees(TdxFile tdxFile)
        {
            var dr = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter);
            var employees = new List<W2USEmployee>();
            while (!dr.IsAtEof)
            {
                DelimitedLine dl = dr.GetNextItem();
                W2USEmployee f = new DelimitedPayeeImportConverter<W2USEmployee>().Convert(dl, tdxFile.Bindings);

                // Local items whose wages and withheld amounts are both zero are dropped: an item
                // with 0.00 and 0.00 is removed, while one with 0.00 and 5.00 is kept.
                f.LocalItems.RemoveAll(l => l.Wages == 0.0m && l.Withheld == 0.0m);

                employees.Add(f);
            }

            return employees;
        }

        /// <summary>
        /// Collects one column's raw text for every non-empty line, in file order, for the
        /// right-click preview; the mappings do not affect these values.
        /// </summary>
        private List<string> _importEmployeesColumn(TdxFile tdxFile, string ColumnName )
        {
            var dr = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter);
            var outValues = new List<string>();

            while (!dr.IsAtEof)
            {
                DelimitedLine dl = dr.GetNextItem();

                if (dl.Count > 0)
                {
                    // Indexed by column name, so the name must match a column of the TdxFile built
                    // by GenerateTdx.
                    string Value = dl[ColumnName];

                    outValues.Add(Value);
                }
            }
            return outValues;
        }

        /// <summary>
        /// Rebuilds bindings from the drop zones and literals, re-imports all employees and refills
        /// both grids; mapping changes show in the grids only after this runs.
        /// </summary>
        public void RefreshGrid()
        {
            TdxFile tdxFile = GenerateTdx();
            m_employees = _importEmployees(tdxFile);

            _fillGrids(tdxFile, m_employees);
        }

        /// <summary>
        /// Rebuilds all columns on each call: one per simple property in order, blank when
        /// unmapped, then one per mapped collection entry. Each row stores its values keyed by
        /// binding name, and the cell templates bind to those keys.
        /// </summary>
        private void _fillGrids(TdxFile tdxFile, List<W2USEmployee> payees)
        {
            // This list is only of bindings where the target is a Payee
            var payeeBindings = tdxFile.Bindings
                                       .Where(b => b.ClassName == "Payee")
                                       .ToList();

            // Get rid of the columns so that they don't get dupicated when this method is called more than once
            var leftGridView = (GridView)leftGrid.View;
            leftGridView.Columns.Clear();

            var rightGridView = (GridView)rightGrid.View;
            rightGridView.Columns.Clear();

            //
            //  this is a special list which includes the collections
            //
            List<string> hack_propertyOrder = new List<string>(employeePropertyOrder);
            // The collections come after the simple properties in this fixed order, so their
            // columns follow the simple ones.
            hack_propertyOrder.Add("Box12Items");
            hack_propertyOrder.Add("Box14Items");
            hack_propertyOrder.Add("StateItems");
            hack_propertyOrder.Add("LocalItems");

            //
            // define the columns
            //
            foreach (string propertyName in hack_propertyOrder)
            {
                // For a collection, every binding whose expression starts with the collection name
                // is taken and sorted by its text, so a Box 12 entry for code C comes before one
                // for D; a simple property matches only by equality.
                List<DelimitedImportBinding> bindingsForCurrentColumn = null;
                //                
                // get the bindings that have to do with the current column.   for a properity that
                // ends with Items we can add many bindings, otherwise, we just add one.
                //
                if (propertyName.EndsWith("Items"))
                {
                    // get all the run time bindings for the collections
                    bindingsForCurrentColumn = payeeBindings.Where(b => b.PropertyExpr.StartsWith(propertyName))
                                               .OrderBy(b => b.PropertyExpr)
                                               .ToList();
                }
                else
                {
                    // get the binding, or make an empty one for now columns
                    bindingsForCurrentColumn = payeeBindings.Where(b => b.PropertyExpr == propertyName)
                                               .OrderBy(b => b.PropertyExpr)
                                               .ToList();
                }

                // TaxType and StateCode entries under a collection get no column of their own, but
                // they still feed row values below.
                bindingsForCurrentColumn.RemoveAll(b => b.PropertyExpr.EndsWith("/TaxType") || b.PropertyExpr.EndsWith("/StateCode"));

                // if we have no data, make a binding that will bind to empty string
                if (bindingsForCurrentColumn.Count == 0)
                {
                    // An unmapped simple property still gets a blank column so the simple layout
                    // stays the same; an unmapped collection adds nothing.
                    if (!propertyName.EndsWith("Items"))
                    {
                        _addGridColumn(_getColumnHeader(propertyName), propertyName, false);
                    }
                }
                else
                {
                    _addGridColumns(bindingsForCurrentColumn);
                }
            }

            // Row values cover every payee binding, keyed by the same _getBindingName text that
            // _addGridColumn splices into each cell template.
            var payeeRows = payees.Select(p =>
            {
                var row = new GridRow { Employee = p };

                foreach (var binding in payeeBindings)
                {
                    row.ColumnValues[_getBindingName(binding.PropertyExpr)] = _getEmployeeValue(p, binding.PropertyExpr);
                }

                return row;
            }).ToList();

            leftGrid.DataContext = null;    // forces rebind to work
            // A grid that ended up with no columns is left without data.
            if (leftGridView.Columns.Count > 0)
                leftGrid.DataContext = payeeRows;

            rightGrid.DataContext = null;   // forces rebind to work
            if (rightGridView.Columns.Count > 0)
                rightGrid.DataContext = payeeRows;
        }

        private void _addGridColumns(List<DelimitedImportBinding> bindings)
        {
            foreach (DelimitedImportBinding binding in bindings)
            {
                _addGridColumn(_getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, true);
            }
        }

        /// <summary>
        /// Builds the cell template from XAML text: unmapped columns render an empty TextBlock and
        /// mapped ones bind to ColumnValues[name]. The column goes to the left grid when Payee has
        /// a property of exactly that name and to the right grid otherwise; an expression with
        /// brackets never names a property, so collection columns go right.
        /// </summary>
        private void _addGridColumn(string heading, string propertyExpr, bool hasData)
        {
            // this bit of xaml renders an empty string if no data, else it renders the data
            string xaml = "";

            if (!hasData)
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
            var leftGridView = (GridView)leftGrid.View;                   // left grid has the Basic Info
            var rightGridView = (GridView)rightGrid.View;                 // right grid has all the rest

            GridView gridViewForColumn = null;

            // if payee has this property, put it on the left, else put it on the right
            if (typeof(Payee).GetProperty(propertyExpr) != null)
            {
                gridViewForColumn = leftGridView;
            }
            else
            {
                gridViewForColumn = rightGridView;
            }

            gridViewForColumn.Columns.Add(new GridViewColumn() { Header = heading, CellTemplate = (DataTemplate)XamlReader.Parse(xaml) });
        }

        private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the right grid's selection in step with the left. In preview mode the selected
            // row's Tin value goes to navControl.SelectedTin; preview requires Tin to be mapped,
            // so the key exists.
            rightGrid.SelectedItem = leftGrid.SelectedItem;

            if (m_viewMode == ViewModes.Mapping)
                return;

            var row = (GridRow)leftGrid.SelectedItem;
            if (row == null)
                return;

            string tin = row.ColumnValues["Tin"];
            navControl.SelectedTin = tin;
        }

        private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each grid sets the other's selection; WPF raises SelectionChanged only for an actual
            // change, so the exchange stops after one round.
            leftGrid.SelectedItem = rightGrid.SelectedItem;
        }

        private void rightGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling the right grid moves the left grid.
            _syncGrids(false);
        }

        private void rightGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(false);
        }

        private void leftGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling the left grid moves the right grid.
            _syncGrids(true);
        }

        private void leftGrid_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            _syncGrids(true);
        }

        /// <summary>
        /// true copies the left grid's vertical offset to the right grid and false does the
        /// reverse; horizontal offsets are not touched.
        /// </summary>
        private void _syncGrids(bool doSyncRightToLeft)
        {
            var sourceGrid = doSyncRightToLeft ? leftGrid : rightGrid;
            var targetGrid = doSyncRightToLeft ? rightGrid : leftGrid;

            var sourceScroller = (ScrollViewer)_getScrollViewer(sourceGrid);
            var targetScroller = (ScrollViewer)_getScrollViewer(targetGrid);

            targetScroller.ScrollToVerticalOffset(sourceScroller.VerticalOffset);
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the object itself, the first
        /// ScrollViewer among its descendants, or null when there is none.
        /// </summary>
        public static DependencyObject _getScrollViewer(DependencyObject o)
        {
            if (o is ScrollViewer)
                return o;

            for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = _getScrollViewer(System.Windows.Media.VisualTreeHelper.GetChild(o, i));
                if (child != null)
                    return child;
            }
            return null;
        }

        private string _getEmployeeValue(W2USEmployee employee, string propertyExpr)
        {
            // Expressions are split on [ ] = / with empty parts removed: Tin yields one part and
            // is read directly, while an expression shaped like Box12Items[Code=DD]/Amount yields
            // Box12Items, Code, DD and Amount and is resolved inside the collection.
            var parts = propertyExpr.Split(new[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 1)
            {
                return typeof(W2USEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr);
            }

            return _getCollectionValue(employee, parts[0], parts[1], parts[2], parts[3]);
        }

        private string _getCollectionValue(W2USEmployee employee,
                                                   string collectionName, string selectorProperty, string selection, string propertyName)
        {
            // Works on any collection property through reflection: Count gives the size and
            // DefaultMemberAttribute names the indexer, so the collection type must carry that
            // attribute. Items are scanned in order, and the first whose selector property formats
            // to the selection text supplies the value; no match returns an empty string.
            object collection = employee.GetType().GetProperty(collectionName).GetValue(employee, null);
            var count = (int)collection.GetType().GetProperty("Count").GetValue(collection, null);
            var indexerName = ((DefaultMemberAttribute)(collection.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0])).MemberName;
            var indexerProp = collection.GetType().GetProperty(indexerName);

            for (int i = 0; i < count; i++)
            {
                object currentItem = indexerProp.GetValue(collection, new object[] { i });

                if (currentItem.GetType().GetProperty(selectorProperty).GetValueAsNuFormFormattedString(currentItem) == selection)
                {
                    return currentItem.GetType().GetValueAsNuFormFormattedString(currentItem, propertyName);
                }
            }

            return "";
        }

        /// <summary>
        /// Collection expressions become keys with no brackets or slashes, because _addGridColumn
        /// splices the key into a XAML binding path; simple property names are used as they are.
        /// </summary>
        private string _getBindingName(string propertyPath)
        {
            if (propertyPath.StartsWith("StateItems"))
                return _getStateItemBindingName(propertyPath);
            else if (propertyPath.StartsWith("LocalItems"))
                return _getLocalItemBindingName(propertyPath);
            else if (propertyPath.StartsWith("Box14Items"))
                return _getBox14ItemBindingName(propertyPath);
            else if (propertyPath.StartsWith("Box12Items"))
                return _getBox12ItemBindingName(propertyPath);

            return propertyPath;
        }

        private string _getStateItemBindingName(string propertyPath)
        {
            // Without RemoveEmptyEntries, StateItems[K=NY]/Wages splits into StateItems, K, NY, an
            // empty string between ] and /, and Wages, so parts[2] is the selection and parts[4]
            // the property, giving the key NYWages.
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });

            return string.Format("{0}{1}", parts[2], parts[4]);
        }

        private string _getLocalItemBindingName(string propertyPath)
        {
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });

            // Same split as for state items, plus a leading underscore, so LocalItems[K=NY]/Wages
            // gives _NYWages and cannot collide with the state key NYWages.
            return string.Format("_{0}{1}", parts[2], parts[4]);
        }

        private string _getBox14ItemBindingName(string propertyPath)
        {
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });

            // Only the selection is used, so Box14Items[K=X]/Amount gives the key Box14X.
            return string.Format("Box14{0}", parts[2]);
        }

        private string _getBox12ItemBindingName(string propertyPath)
        {
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });

            return string.Format("Box12{0}", parts[2]);
        }

        /// <summary>
        /// Collection expressions get headers built from their selection and property; simple names
        /// are looked up in employeeColumnPrettyNames.
        /// </summary>
        private string _getColumnHeader(string propertyPath)
        {

            if (propertyPath.StartsWith("StateItems"))
                return _getStateItemHeader(propertyPath);
            else if (propertyPath.StartsWith("LocalItems"))
                return _getLocalItemHeader(propertyPath);
            else if (propertyPath.StartsWith("Box14Items"))
                return _getBox14ItemHeader(propertyPath);
            else if (propertyPath.StartsWith("Box12Items"))
                return _getBox12ItemHeader(propertyPath);

            return employeeColumnPrettyNames[propertyPath];
        }

        private string _getStateItemHeader(string propertyPath)
        {
            // StateItems[K=NY]/StateId gives the header NY State ID, and StateItems[K=NY]/Wages
            // gives NY Wages.
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });
            string ending = parts[4];
            if (ending == "StateId")
                ending = "State ID";
            return string.Format("{0} {1}", parts[2], ending);
        }

        private string _getLocalItemHeader(string propertyPath)
        {
            // Builds the header as selection plus property, like state headers, so
            // LocalItems[K=Town]/Wages gives Town Wages.
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });
            string ending = parts[4];
            if (ending == "Local Code")
                ending = "Locality Name";
            return string.Format("{0} {1}", parts[2], ending);
        }

        private string _getBox14ItemHeader(string propertyPath)
        {
            // Box14Items[K=X]/Amount gives the header Box 14 X.
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });

            return string.Format("Box 14 {0}", parts[2]);
        }

        private string _getBox12ItemHeader(string propertyPath)
        {
            // Box12Items[K=DD]/Amount gives the header Box 12 DD.
            string[] parts = propertyPath.Split(new[] { '[', ']', '=', '/' });

            return string.Format("Box 12 {0}", parts[2]);
        }

        private string _getPrettyName(string propertyPath)
        {
            return propertyPath;
        }

        /// <summary>
        /// Builds a TdxFile from the current UI state: every source column with its index and name,
        /// then bindings for drop-zone mappings that have at least one column in _sortMappings
        /// order, then one literal binding per Literals entry. The binding order therefore follows
        /// the fixed property order, not the order of drops.
        /// </summary>
        public TdxFile GenerateTdx()
        {
            TdxFile tdxFile = new TdxFile();

            foreach (ImportColumn fileColumn in GetImportColumns())
            {
                tdxFile.Columns.Add(new DelimitedColumn()
                {
                    ColumnIndex = fileColumn.ColumnIndex,
                    ColumnName = fileColumn.ColumnName
                });
            }

            // Only need the property column mappings with at least one import column
            var mappings = new List<EmployeePropertyColumnMappings>();

            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }

            // Mappings with no columns are removed so _getTdxBinding never reads ImportColumns[0]
            // from an empty list.
            mappings.RemoveAll(m => m.ImportColumns.Count == 0);

            mappings = _sortMappings(mappings);

            foreach (EmployeePropertyColumnMappings mapping in mappings)
            {
                tdxFile.Bindings.Add(_getTdxBinding(mapping));
            }

            foreach (Literal literal in Literals)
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
        /// Simple mappings come first in employeePropertyOrder order, then collection mappings
        /// grouped as Box 12, Box 14, state and local, each group sorted by selection.
        /// SingleOrDefault throws if two mappings share one simple path.
        /// </summary>
        private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
        {
            var sorted = new List<EmployeePropertyColumnMappings>();
            foreach (string sortName in employeePropertyOrder)
            {
                var mapping = mappings.Where(m => m.PropertyPath == sortName)
                                      .SingleOrDefault();

                if (mapping != null)
                {
                    sorted.Add(mapping);
                }
            }

            // Box 12 codes longer than one character get a Z prefix for sorting only, so
            // single-letter codes come first: codes AA, C and B get the keys ZAA, C and B, giving
            // the order B, C, AA.
            sorted.AddRange(_getCollectionMappings(mappings, "Box12Items", code => code.Length <= 1 ? code : "Z" + code));
            sorted.AddRange(_getCollectionMappings(mappings, "Box14Items", null));
            sorted.AddRange(_getCollectionMappings(mappings, "StateItems", null));
            sorted.AddRange(_getCollectionMappings(mappings, "LocalItems", null));

            return sorted;
        }

        private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings,
                                                                            string collectionName,
                                                                            Func<string, string> compareFunc)
        {
            // The sort key is the third non-empty part of the path, the selection, such as NY in
            // StateItems[K=NY]/Wages; OrderBy is a stable sort, so equal keys keep their incoming
            // order.
            return mappings.Where(m => m.PropertyPath.StartsWith(collectionName))
                           .OrderBy(m =>
                           {
                               string sortField = m.PropertyPath
                                                   .Split(new[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2];

                               if (compareFunc != null)
                               {
                                   return compareFunc(sortField);
                               }
                               else
                               {
                                   return sortField;
                               }
                           })
                           .ToList();
        }

        private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
        {
            // An Addition mapping becomes a sum over all its columns; any other type binds to its
            // first column only.
            if (mapping.DataSourceType == DataSourceType.Addition)
            {
                return new DelimitedImportBinding
                {
                    ClassName = "Payee",
                    PropertyExpr = mapping.PropertyPath,
                    BindTo = _getTdAdditionBinding(mapping.ImportColumns)
                };
            }

            return new DelimitedImportBinding
            {
                ClassName = "Payee",
                PropertyExpr = mapping.PropertyPath,
                BindTo = new DelimColumnDataSource { ColumnName = mapping.ImportColumns[0].ColumnName }
            };
        }

        private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
        {
            var addBinding = new DelimAdditionDataSource();

            foreach (var column in columns)
            {
                // Operands keep the mapping's column order, and _loadMappings reads them back in
                // the same order.
                addBinding.Operands.Add(new DelimColumnDataSource { ColumnName = column.ColumnName });
            }

            return addBinding;
        }

        private void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held and no drag is running, once the
            // pointer has moved past the system minimum drag distance from m_startPoint on either
            // axis.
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
            // Measured relative to the window, like the position in the move handler, so the two
            // can be compared.
            m_startPoint = e.GetPosition(null);
        }

        private void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Turns off the default drag cursors while the adorner follows the pointer.
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        private void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Once the pointer has left the drag area, the next query cancels the drag, so nothing
            // is dropped outside the window content.
            if (m_dragHasLeftScope)
            {
                e.Action = DragAction.Cancel;
                e.Handled = true;
            }
        }

        private void dragScope_DragLeave(object sender, DragEventArgs e)
        {
            // Only a leave raised on the scope itself, not one bubbled up from a child, with the
            // pointer outside its content bounds counts as leaving the drag area.
            if (e.OriginalSource == m_dragScope)
            {
                Point p = e.GetPosition(m_dragScope);
                Rect r = VisualTreeHelper.GetContentBounds(m_dragScope);

                if (!r.Contains(p))
                {
                    this.m_dragHasLeftScope = true;
                    e.Handled = true;
                }

                // The highlight is hidden on any leave raised by the scope itself, even one that
                // stays inside its bounds.
                dropHighlight.Visibility = Visibility.Collapsed;
            }
        }

        private void MainWindow_DragOver(object sender, DragEventArgs args)
        {
            // Acts only during a drag started by _startDragInProcAdorner, while the adorner
            // exists.
            if (m_adorner != null)
            {
                m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
                m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

                if (m_isDragging)
                {
                    var dropZones = DependencyObjectExtensions.FindChildren<DropZoneBox>(dropZoneLayer).ToList();
                    Rect rect = default(Rect);

                    // The lambda assigns rect for each zone it tests and FirstOrDefault stops at
                    // the first hit, so when a zone is found rect holds that zone's bounds
                    // relative to dropZoneLayer.
                    var dropZone = dropZones.Where(dz => {
                        Rect r = rect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)),
                                                 new Size(dz.ActualWidth, dz.ActualHeight));

                        return r.Contains(args.GetPosition(dropZoneLayer));
                    }).FirstOrDefault();

                    // With no zone under the pointer the highlight keeps its last position and
                    // visibility.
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
        /// Runs the whole drag synchronously: attaches the scope handlers and the adorner, counts
        /// the mapped columns, blocks in DoDragDrop until the drop or cancel, then removes
        /// everything and compares the count to decide whether the mapping changed.
        /// </summary>
        private void _startDragInProcAdorner(object sender, MouseEventArgs e)
        {
            m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;
            var currentDragScopeAllowDropSetting = m_dragScope.AllowDrop;
            // AllowDrop is forced on for the drag and restored to its earlier value afterwards.
            m_dragScope.AllowDrop = true;
            GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
            SourceColumns.GiveFeedback += feedbackhandler;
            DragEventHandler dragOverHandler = new DragEventHandler(MainWindow_DragOver);
            m_dragScope.PreviewDragOver += dragOverHandler;
            DragEventHandler dragLeaveHandler = new DragEventHandler(dragScope_DragLeave);
            m_dragScope.DragLeave += dragLeaveHandler;
            QueryContinueDragEventHandler queryhandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
            m_dragScope.QueryContinueDrag += queryhandler;

            m_adorner = new DragAdorner(m_dragScope, sender as UIElement, true, 0.5, e.GetPosition(sender as FrameworkElement));
            m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
            m_layer.Add(m_adorner);

            m_isDragging = true;
            m_dragHasLeftScope = false;

            // count the number of columns in the mappings so that we can tell whether or not the
            // user dropped one in mapping.
            List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            // Total number of columns across all drop-zone mappings before the drag, for example
            // 5; if the drop makes it 6, the not-saved flag is set below.
            int columnCount = mappings.Sum(m => m.ImportColumns.Count);
            // Emptied so the same list can collect the mappings again after the drop.
            mappings.Clear();

            // DoDragDrop returns only when the drag ends; the data handed over is the column
            // control's DataContext.
            DragDrop.DoDragDrop(this.SourceColumns, (sender as FrameworkElement).DataContext, DragDropEffects.Move);
            m_dragScope.AllowDrop = currentDragScopeAllowDropSetting;

            // Clean up our mess
            AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);
            m_adorner = null;
            // Every handler added above is removed so the next drag does not run them twice.
            SourceColumns.GiveFeedback -= feedbackhandler;
            m_dragScope.DragLeave -= dragLeaveHandler;
            m_dragScope.QueryContinueDrag -= queryhandler;
            m_dragScope.PreviewDragOver -= dragOverHandler;
            m_isDragging = false;

            // count the number of columns in the mappings so that we can tell whether or not the
            // user dropped one in mapping.
            foreach (DropZoneBox dropZone in dropZoneLayer.DropZones)
            {
                mappings.AddRange(dropZone.ViewModel.EmployeePropertyMappings);
            }
            int newColumnCount = mappings.Sum(m => m.ImportColumns.Count);

            if (columnCount != newColumnCount)
            {
                // detect that we have made a change and indicate to save.
                m_bMappingNotSaved = true;
            }

            dropHighlight.Visibility = Visibility.Collapsed;
        }

        private void _paginatePayees()
        {
            // Parses the form layout and the export bindings from embedded resources on every
            // switch to preview, exports m_employees into form pages with m_payer's company data,
            // and hands the result to navControl along with the field layer and the left grid.
            var formDefinition = new FormDefinitionReader().Parse(Properties.Resources.W2_US_IMPORT_2010_nuform_formdefinition);
            var formBindings = new PayeeToFormExportBindingsFileReader().Parse(Properties.Resources.W2_US_IMPORT_2010_nuform_history_export_bindings);

            var form = new W2USEmployeeToFormExporter(m_payer, formBindings, formDefinition).ExportPayees(m_employees);

            navControl.Initialize(form, fieldLayer, leftGrid);
        }

        private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
        {
            // The check marks show the current mode, and the menu opens directly beneath the
            // button.
            mnuMappingMode.IsChecked = (m_viewMode == ViewModes.Mapping);
            mnuPreviewMode.IsChecked = (m_viewMode == ViewModes.Preview);

            cmdViewMode.ContextMenu.PlacementTarget = cmdViewMode;
            cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            ContextMenuService.SetPlacement(cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);
            cmdViewMode.ContextMenu.IsOpen = true;
        }

        private void cmdViewMode_MenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Closing and handling the menu's own opening, such as on a right-click, means the
            // menu opens only when cmdViewMode_Click sets IsOpen.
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

        private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
        {
            //
            // Confirm that the user wants to clear their mappings.
            //
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                                "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                // The drop zones and literals are cleared only after confirmation; _clearMappings
                // also resets the not-saved flag.
                _clearMappings(dropZoneLayer.DropZones);
            }
        }

        private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
        {
            deleteMappingFile();
        }

        private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
        {
            // Mapping Complete needs Tin mapped, offers to save an unsaved mapping, exports
            // m_employees as last built by RefreshGrid, appends their records to the AUF file and
            // shuts the application down.
            if (!dropZoneLayer.DropZones
                    .Where(dz => dz.ViewModel.SimplePropertyName == "Tin" && dz.ViewModel.EmployeePropertyMappings.Count > 0)
                    .Any())
            {
                MessageBox.Show("Cannot perform Mapping Complete until Box A, Employee's social security number, has been mapped/linked.",
                        "Mapping Complete Not Available", MessageBoxButton.OK, MessageBoxImage.Information);

                return;     // They should link box a for mapping complete
            }

            // The save prompt comes before the exchange file is written, so cancelling it leaves
            // the file untouched.
            if (m_bMappingNotSaved == true)
            {
                // A cancelled save offer returns before anything is written to the AUF file.
                if (saveMappingDataPrompt() == false)
                {
                    return;
                }
                m_bMappingNotSaved = false;
            }

            // Company data comes from m_payer and the year from the command line.
            AufFile aufFile = new W2USEmployeeToAufExporter(m_payer, m_year).ExportPayees(m_employees);

            // The file is opened for appending, so employee records are added after whatever the
            // exchange file already holds.
            using (var sw = new StreamWriter(m_aufFilePathName, true))
            {
                foreach (var aufRecord in aufFile.Records)
                {
                    // CMP records from the exporter are not written; the company line read at
                    // startup comes from this same file.
                    if (aufRecord.RecordType == "CMP") continue;

                    sw.Write(aufRecord.RecordType);

                    // Record keys are field numbers as text. The highest number sets how many
                    // tab-separated fields follow the record type, and missing numbers become
                    // empty fields: keys 1 and 3 holding a and c write the type, tab, a, tab, tab,
                    // c. A non-numeric key makes Convert.ToInt32 throw, and a record with no keys
                    // makes Max throw.
                    var maxIndex = aufRecord.Select(kv => Convert.ToInt32(kv.Key)).Max();

                    for (int i = 1; i <= maxIndex; i++)
                    {
                        sw.Write("\t");

                        if (aufRecord.ContainsKey(i.ToString()))
                        {
                            sw.Write(aufRecord[i.ToString()]);
                        }
                    }

                    // Each record ends with a bare line feed rather than the platform newline.
                    sw.Write("\n");
                }
            }

            // Set so Window_Closing shows no end-of-process confirmation; the not-saved flag was
            // already cleared above, so no save offer appears either.
            m_bMappingComplete = true;
            Application.Current.Shutdown(1);
        }

        private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
        {
            // Same confirmation and clearing as cmdClearMapping_Click, reached from the menu
            // instead.
            if (MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?",
                                "Clear Mappings", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                _clearMappings(dropZoneLayer.DropZones);
            }
        }

        private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
        {
            // Uses a plain file dialog instead of the mapping dialog; _loadMappings still rejects
            // the file unless its columns match the loaded import file.
            var ofd = new OpenFileDialog
            {
                Filter = "TDX Files|*.tdx||",
                Title = "Open Mappings File"
            };

            var result = ofd.ShowDialog();

            if (result != true)
                return;

            _loadMappings(ofd.FileName);
        }

        private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog
            {
                Filter = "Files|*.*||",
                Title = "Open Tab-Delimited File"
            };

            var result = ofd.ShowDialog();

            if (result != true)
                return;

            m_importFilePathName = ofd.FileName;

            // Existing mappings refer to the old file's column names, so they are cleared before
            // the new header sets the columns and the delimiter.
            _clearMappings(dropZoneLayer.DropZones);
            _loadImportFileColumns();
        }

        public List<DropZoneBox> GetDropZones()
        {
            return dropZoneLayer.DropZones;
        }

        /// <summary>
        /// Columns in panel order, read from each control's DataContext on every call; GenerateTdx
        /// and _loadMappings use it as the current column list.
        /// </summary>
        public List<ImportColumn> GetImportColumns()
        {
            return SourceColumns.Children.OfType<ImportColumnControl>()
                                .Select(c => (ImportColumn)c.DataContext)
                                .ToList();
        }

        /// <summary>
        /// Rebuilds the user-defined tax types from local-item literals: built-in types stay,
        /// user-defined ones are removed, then one is added for each local entry whose code is not
        /// already present.
        /// </summary>
        public void ResetTaxTypes()
        {
            // remove all user defined types
            TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

            // Distinct LocalItems prefixes up to the last slash, so LocalItems[K=Town]/TaxType and
            // LocalItems[K=Town]/StateCode both give LocalItems[K=Town].
            List<string> localLiterals = Literals.Where(l => l.PropertyPath.StartsWith("LocalItems"))
                                                 .Select(l => l.PropertyPath
                                                               .Substring(0, l.PropertyPath.LastIndexOf("/")))
                                                 .Distinct()
                                                 .ToList();

            // Splitting LocalItems[K=Town] on [ ] = gives LocalItems, K, Town and an empty string,
            // so index 2 is the local name.
            foreach (string localPath in localLiterals)
            {
                // get property name
                string localName = localPath.Split(new[] { '[', ']', '=' })[2];

                // get literals associated with this local property
                string taxType = Literals.Where(l => l.PropertyPath == localPath + @"/TaxType").Single().LiteralValue;
                // Single requires exactly one TaxType literal and one StateCode literal for each
                // local prefix; none, or two, throws InvalidOperationException.
                string state = Literals.Where(l => l.PropertyPath == localPath + @"/StateCode").Single().LiteralValue;

                // add user defined state if new
                if (TaxTypes.Instance.Where(tt => tt.TaxTypeCode.ToString() == taxType).SingleOrDefault() == null)
                {
                    // The new entry is marked user-defined so the next ResetTaxTypes removes it
                    // before rebuilding; the tax type literal must parse as an integer.
                    TaxTypes.Instance.Add(new TaxTypeItem { W2Name = localName, Name = localName, State = state, TaxTypeCode = Convert.ToInt32(taxType), IsUserDefined = true, Category = "Local", SubCategory = "Other" });
                }
            }
        }

        /// <summary>
        /// Empties every drop zone, replaces Literals with a new list and marks the mapping as
        /// saved; the grids are not rebuilt here.
        /// </summary>
        private void _clearMappings(List<DropZoneBox> dropZones)
        {
            foreach (DropZoneBox dropZone in dropZones)
            {
                MappingSupport.ClearEmployeePropertyMappings(dropZone);
            }

            Literals = new List<Literal>();

            m_bMappingNotSaved = false;
        }

        /// <summary>
        /// Drops the first bracketed selector so the expression matches a drop zone's property
        /// list: StateItems[K=NY]/Wages becomes StateItems/Wages, and Tin stays Tin.
        /// SingleOrDefault gives null when no zone lists the property and throws when more than one
        /// does.
        /// </summary>
        private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
        {
            var arrayCheckPos = propertyExpr.IndexOf("[");

            if (arrayCheckPos != -1)
            {
                var arrayEndPos = propertyExpr.IndexOf("]", arrayCheckPos + 1);

                if (arrayEndPos != -1)
                {
                    propertyExpr = propertyExpr.Substring(0, arrayCheckPos) + propertyExpr.Substring(arrayEndPos + 1);
                }
            }

            return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr))
                            .SingleOrDefault();
        }

        /// <summary>
        /// Replaces the current mapping with one from a TDX file. Unreadable files, and files whose
        /// columns differ from the loaded import file, are reported and leave the mapping
        /// untouched; otherwise the drop zones are cleared and refilled, and bindings without a
        /// zone become literals.
        /// </summary>
        private void _loadMappings(string tdxPath)
        {
            LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));

            var fileColumns = Instance.GetImportColumns();
            TdxFile tdxFile = null;

            try
            {
                // Any exception from loading is reported as the file being unavailable.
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

            // Clearing happens only after both checks pass, so a rejected file keeps the existing
            // mapping.
            _clearMappings(dropZones);

            foreach (DelimitedImportBinding binding in tdxFile.Bindings)
            {
                var dropZone = _findPropertyDropZone(dropZones, binding.PropertyExpr);

                // indexed properties are not able to be bound to dropzones
                if (dropZone == null)
                {
				    Literal literal = new Literal();

                    literal.PropertyPath = binding.PropertyExpr;
                    // A binding with no drop zone is cast to a literal source, so it has to be a
                    // literal binding or an InvalidCastException follows.
                    literal.LiteralValue = ((DelimLiteralDataSource)binding.BindTo).Value;

				    Literals.Add(literal);
                }
                else
                {
                    EmployeePropertyColumnMappings mapping = new EmployeePropertyColumnMappings
                    {
                        DataSourceType = (binding.BindTo is DelimAdditionDataSource) ? DataSourceType.Addition : DataSourceType.Single,
                        PropertyPath = binding.PropertyExpr
                    };

                    dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);

                    var columnsToAdd = new List<ImportColumn>();

                    if (mapping.DataSourceType == DataSourceType.Addition)
                    {

                        // Each operand is looked up by name among the loaded columns; the
                        // compatibility check has confirmed the names match, and Single needs
                        // exactly one match.
                        columnsToAdd.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands
                                              .OfType<DelimColumnDataSource>()
                                              .Select(cds => fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single()));
                    }
                    else
                    {
                        columnsToAdd.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());
                    }

                    foreach (var column in columnsToAdd)
                    {
                        MappingSupport.AddColumnToMapping(dropZone, mapping, column);
                    }
                }
            }

            // re-create user defined tax types that are specified in local item mappings
            ResetTaxTypes();
        }

        /// <summary>
        /// Compatible means the same number of columns and the same names in both directions, in
        /// any order: file columns A, B, C match a TDX with C, A, B but not one with A, B or with
        /// A, B, D.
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
            // The flag is set before the message is shown, so later activations while it is open
            // do not show it again.
            if (!m_bWelcomeDisplayed)
            {
                m_bWelcomeDisplayed = true;

                var messageBoxText = @"Welcome to the mapping step of the Bratalin W-2 eFiling Service.

The columns identified in your file will be listed on the left side.  To
map the columns to the form click on and drag the column name to the
appropriate box on the W-2 form.

You can switch between mapping and preview mode any time by using
the view mode button located on the top tool bar.

If you need to return later to finish your mapping make sure you save
what you have already completed by clicking the save mapping button.

Once you have finished mapping click the mapping complete button
to go to the next step.

Click the ? located on the tool bar for help any time.";

                // Vendor BGT048 gets alternate welcome text; the instructions are otherwise the
                // same.
                if (m_vendor == "BGT048")
                {
                    messageBoxText = @"Welcome to the mapping step of the Contoso Tax Exchange.

The columns identified in your file will be listed on the left side.  To
map the columns to the form click on and drag the column name to the
appropriate box on the W-2 form.

You can switch between mapping and preview mode any time by using
the view mode button located on the top tool bar.

If you need to return later to finish your mapping make sure you save
what you have already completed by clicking the save mapping button.

Once you have finished mapping click the mapping complete button
to go to the next step.

Click the ? located on the tool bar for help any time.";
                }

                var result = MessageBox.Show(messageBoxText, "W-2 Importer");
            }
        }

        /// <summary>
        /// While mapping is unfinished, closing asks for confirmation and, if confirmed with
        /// unsaved changes, offers a save; any cancel keeps the window open, and otherwise the
        /// process ends at once. After Mapping Complete only the save offer remains.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (m_bMappingComplete == false)
            {
                string message = "Are you sure you want to close the mapping tool?";
                message += "\n\nClosing the mapping tool will end the W-2 process.  If you";
                message += "\nmeant to go to the next step, click the mapping complete";
                message += "\nbutton on the tool bar at the top.";

                MessageBoxResult messageBoxResult = MessageBox.Show(message, "W-2 Importer", MessageBoxButton.YesNo, MessageBoxImage.Information);

                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    if (m_bMappingNotSaved == true)
                    {   
                        if (this.saveMappingDataPrompt() == false)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else if (messageBoxResult == MessageBoxResult.Cancel || messageBoxResult == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }

                if (e.Cancel == false)
                {
                    // Environment.Exit ends the process immediately with code 0, without returning
                    // to the normal window shutdown.
                    System.Environment.Exit(0);
                }
            }
            else
            {
                if (m_bMappingNotSaved == true)
                {
                    if (this.saveMappingDataPrompt() == false)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
        {
            // Opens the mapping dialog without the create-new option; an existing chosen file is
            // loaded and the grids rebuilt, and the not-saved flag is cleared even when the file
            // is not found.
            Support.OpenMappingFileDialog open = new Support.OpenMappingFileDialog();
            open.radBtnCreateNew.Visibility = System.Windows.Visibility.Hidden;     // Don't expose this option here.

            string mappingFilePath;

            bool ShowOpen = open.ShowDialog(this.m_mappingFilePath, out mappingFilePath, "W-2");

            if (ShowOpen)
            {
                if (File.Exists(mappingFilePath))
                {
                    _loadMappings(mappingFilePath);
                    this.RefreshGrid();
                }
                m_bMappingNotSaved = false;
            }
        }

	    private void cmdHelp_Click(object sender, System.Windows.RoutedEventArgs e)
	    {
		    string helptopic;

 		    // Opens topic 53 of Importer.chm in the application's startup folder; nothing happens
 		    // when the file is absent.
 		    helptopic = "53";
		    {
			    string HelpPath;

			    HelpPath = System.Windows.Forms.Application.StartupPath + "\\" + "Importer.chm";

			    FileInfo fi = new FileInfo(HelpPath);

			    if (fi.Exists)
                {
				    System.Windows.Forms.Help.ShowHelp(null, HelpPath, System.Windows.Forms.HelpNavigator.TopicId, helptopic);
			    }
		    }
	    }

        private void SourceColumns_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // If the pointer is past the drag distance from the last left-press point, a drag runs
            // first; then a modal list of every value in this column opens at the pointer.
            Point position = e.GetPosition(null);

                if (Math.Abs(position.X - m_startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(position.Y - m_startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    _startDragInProcAdorner(sender, e);
                }

            // get source column name
            var element = sender as FrameworkElement;
            var row = element.DataContext;

            // A fresh TDX is generated so the reader knows the current column names; the values
            // are read raw, not through the mappings.
            TdxFile tdxFile = Instance.GenerateTdx();
            var values = Instance._importEmployeesColumn(tdxFile, (row as BribeVio.ImportColumn).ColumnName);

            Point p = this.PointToScreen(position);

            Support.DataPreview dp = new Support.DataPreview();
            dp.lblColumnName.Content = (row as BribeVio.ImportColumn).ColumnName;
            dp.listBoxColumnData.ItemsSource = values;

            // protext for window smaller than dialog
            if ((p.Y + dp.Height) > SystemParameters.PrimaryScreenHeight)
                p.Y = (SystemParameters.PrimaryScreenHeight - dp.Height);

            // The position was clamped to the screen bottom above: with a 1080-pixel screen, a
            // 400-high dialog and the pointer at 900, Top becomes 680.
            dp.Left = p.X;
            dp.Top = p.Y;
            dp.ShowDialog();

        }

        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            // Recomputes the width on every layout pass from the widths of the navigation host and
            // the drop-zone layer plus a fixed margin.
            this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 70;
        }
    }
}
