/*
 * Runs a WPF window where a user maps the columns of a delimited 1099-MISC data file onto payee
 * properties, previews the resulting forms, and appends payee records to an AUF file. The
 * constructor reads the command-line arguments and loads payer fields from the AUF file's PYR
 * line. It then turns the import file's header into draggable column controls and may load a saved
 * TDX mapping. Dropping a column on a drop zone adds it to that zone's mappings; GenerateTdx turns
 * all drop-zone mappings plus Literals into TDX bindings, which RefreshGrid and the exporters use
 * to convert each data line into a T99MiscEmployee. The static Instance, the Literals list and the
 * m_bMappingNotSaved and m_bMappingComplete flags are shared by the save, close and completion
 * paths. Import columns must be loaded before any mapping file, because loading checks the TDX
 * column names against them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms;
using Bratalin.NuForms.Payees.T99Misc;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.AufInterop;
using BribeVio.Support;
using Microsoft.Win32;

namespace BribeVio
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow1099Misc : Window
	{
		/// <summary>
		/// Set in the constructor before InitializeComponent, so code reached during construction
		/// that goes through Instance, such as _loadMappings and saveMappingFile, finds this
		/// window.
		/// </summary>
		public static MainWindow1099Misc Instance { get; set; }

		/// <summary>
		/// A fixed value bound to a payee property path that belongs to no drop zone. _loadMappings
		/// creates these from TDX bindings that match no drop zone, and GenerateTdx writes them
		/// back as literal bindings.
		/// </summary>
		public class Literal
		{
			public string PropertyPath { get; set; }

			public string LiteralValue { get; set; }
		}

		/// <summary>
		/// Order of the simple payee properties, used for grid columns and for TDX bindings.
		/// _sortMappings keeps only mappings whose path is in this list, then appends the
		/// StateItems mappings.
		/// </summary>
		List<string> T99Misc_employeePropertyOrder = new List<string>() { "Rin", "TinType", "Name", "FirstName", "MiddleInitial", "LastName", "Address1", "Address2", "City", "State", "Zip", "RecptNumber", "IsFatca", "Is2ndTin", "MiscRents", "MiscRoyalties", "MiscOtherIncome", "MiscFederalWithheld", "MiscFishing", "MiscMedical", "IsDirectSales", "MiscSubstitute", "MiscCropInsurance", "MiscAttorney", "MiscFishResale", "Misc409ADeferrals", "MiscGoldenParachute", "MiscNonqualifiedComp", "CountryCode", "IsE1099", "E1099Email", "GroupId" };

		/// <summary>
		/// Grid headings keyed by property path. _getColumnHeader reads every non-StateItems path
		/// through the indexer, so each name in the order list above needs an entry here or a
		/// KeyNotFoundException is thrown.
		/// </summary>
		Dictionary<string, string> T99Misc_employeeColumnPrettyNames = new Dictionary<string, string>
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

				{ "IsFatca", "FATCA" },
				{ "Is2ndTin", "2nd TIN not." },

				{ "MiscRents", "Rents" },
				{ "MiscRoyalties", "Royalties" },
				{ "MiscOtherIncome", "Other income" },
				{ "MiscFederalWithheld", "Federal income tax withheld" },
				{ "MiscFishing", "Fishing boat proceeds" },
				{ "MiscMedical", "Medical and health payments" },
				{ "IsDirectSales", "Payer made direct sales of $5,000 or more of consumer products to recipient for resale" },
				{ "MiscSubstitute", "Substitute payments in lieu of dividends or interest" },
				{ "MiscCropInsurance", "Crop insurance proceeds" },
				{ "MiscAttorney", "Gross proceeds paid to an attorney" },
				{ "MiscFishResale", "Fish purchased for resale" },
				{ "Misc409ADeferrals", "Section 409A deferrals" },
				{ "MiscGoldenParachute", "Excess golden parachute payments" },
				{ "MiscNonqualifiedComp", "Nonqualified deferred compensation" },

				{ "CountryCode", "Country" },
				{ "IsE1099", "E1099" },
				{ "E1099Email", "e1099 Email" },
				{ "GroupId", "Group ID" },
			};

		/// <summary>
		/// Path to the original file to be imported
		/// </summary>
		private string m_importFilePathName = "";

		/// <summary>
		/// Path to the AUF input file, contains company information.
		/// </summary>
		private string m_aufFilePathName = "";

		/// <summary>
		/// Path to the folder holding the mapping files.
		/// </summary>
		private string m_mappingFilePath = "";

		/// <summary>
		/// Payer Information
		/// </summary>
		private string m_CompanyName = "";
		private string m_CompanyAddress1 = "";
		private string m_CompanyAddress2 = "";
		private string m_CompanyCity = "";
		private string m_CompanyState = "";
		private string m_CompanyZip = "";
		private string m_CompanyEin = "";
		/// <summary>
		/// Vendor code from the command line, upper-cased. It is compared against BGT048, PTW008
		/// and SYN067 to choose the window title, the welcome text, the mapping-file lookup and
		/// whether blank data lines are skipped.
		/// </summary>
		private string m_vendor = "";

		/// <summary>
		/// Log file path and name.
		/// </summary>
		public string m_logFilePathName = "";

		/// <summary>
		/// Set to the 1099-MISC order list in the constructor; column ordering and mapping sorting
		/// read this field rather than the list directly.
		/// </summary>
		private List<string> employeePropertyOrder;

		/// <summary>
		/// Set to the 1099-MISC heading dictionary in the constructor and read by _getColumnHeader.
		/// </summary>
		private Dictionary<string, string> employeeColumnPrettyNames;

		/// <summary>
		/// Built from the PYR fields in _doStartup and passed to both the preview exporter and the
		/// AUF exporter.
		/// </summary>
		private Bratalin.NuForms.Payees.Payer m_payer;
		/// <summary>
		/// Payees converted by the latest RefreshGrid call; the preview and the AUF export both
		/// read this list, so they reflect the mappings as of that call.
		/// </summary>
		private List<T99MiscEmployee> m_employees;
		private ViewModes m_viewMode;
		/// <summary>
		/// Makes the welcome box appear on the first activation only, and also holds back the
		/// manual-resize flag in Window_SizeChanged until that box has been shown.
		/// </summary>
		bool m_bWelcomeDisplayed;

		/// <summary>
		/// True when mappings changed since the last load, clear or save; closing and Mapping
		/// Complete offer a save while it is set.
		/// </summary>
		bool m_bMappingNotSaved;
		/// <summary>
		/// Set before every deliberate shutdown so Window_Closing takes its completed branch and
		/// skips the confirmation prompt.
		/// </summary>
		bool m_bMappingComplete;

		private enum ViewModes { Mapping, Preview };
		/// <summary>
		/// Field separator found from the import header: tab, or comma when splitting on tabs gives
		/// a single field.
		/// </summary>
		char m_delimiter;
		/// <summary>
		/// Filing year from the 'year' argument; it stays 0 when that argument is absent, which
		/// stops startup.
		/// </summary>
		int m_year;

		public List<Literal> Literals { get; set; }

		/// <summary>
		/// Becomes true once the user resizes after the welcome box; from then on
		/// Window_LayoutUpdated stops setting the width.
		/// </summary>
		bool m_bSizeChanged;

		/// <summary>
		/// Public flag that is true only between _doStartup and the end of the first RefreshGrid
		/// inside the constructor.
		/// </summary>
		public bool m_bInitialLoadInProgress;

		/// <summary>
		/// Startup sequence: clamp the size, read the arguments, check the required ones, read the
		/// payer, run _doStartup to load columns and any mapping, then fill the grids. Each step
		/// depends on fields set by the step before it.
		/// </summary>
		public MainWindow1099Misc()
		{
			MainWindow1099Misc.Instance = this; 
			this.Literals = new List<Literal>();
			InitializeComponent();

			// Keeps the designed size within the primary screen so the window never opens larger
			// than the display.
			if (this.Width > SystemParameters.PrimaryScreenWidth)
				this.Width = SystemParameters.PrimaryScreenWidth;

			if (this.Height > SystemParameters.PrimaryScreenHeight)
				this.Height = SystemParameters.PrimaryScreenHeight;

			_setViewMode(ViewModes.Mapping);

			// Must be set before RefreshGrid, which reads both fields through _fillGrids and
			// _sortMappings.
			employeePropertyOrder = T99Misc_employeePropertyOrder;
			employeeColumnPrettyNames = T99Misc_employeeColumnPrettyNames;

			Utility.CommandLine.Parse(Environment.GetCommandLineArgs());

			CommandLineTokenizer tokenizer = new CommandLineTokenizer();

			System.Console.WriteLine("Command Line Arguments:");
			tokenizer.Tokenize(Environment.CommandLine);
			// Each argument arrives as a key/value pair. Only 'year' is compared case-sensitively;
			// the other keys are lower-cased first. Path values are trimmed and stripped of
			// surrounding quotes, so a value "C:\My Data\in.txt" becomes C:\My Data\in.txt.
			// Convert.ToInt32 throws FormatException on a non-numeric year.
			foreach (KeyValuePair<string, string> arg in tokenizer.Tokenize(Environment.CommandLine))
			{
				System.Console.WriteLine(string.Format("   {0} = {1}", arg.Key, arg.Value));

				if (arg.Key == "year")
				{
					m_year = Convert.ToInt32(arg.Value);
				}
				else if (arg.Key.ToLower() == "auf")
				{
					m_aufFilePathName = arg.Value;
					m_aufFilePathName = m_aufFilePathName.Trim();
					m_aufFilePathName = m_aufFilePathName.TrimStart('\"');
					m_aufFilePathName = m_aufFilePathName.TrimEnd('\"');
				}
				else if (arg.Key.ToLower() == "data")
				{
					m_importFilePathName = arg.Value;
					m_importFilePathName = m_importFilePathName.Trim();
					m_importFilePathName = m_importFilePathName.TrimStart('\"');
					m_importFilePathName = m_importFilePathName.TrimEnd('\"');
				}
				else if (arg.Key.ToLower() == "mapping")
				{
					m_mappingFilePath = arg.Value;
					m_mappingFilePath = m_mappingFilePath.Trim();
					m_mappingFilePath = m_mappingFilePath.TrimStart('\"');
					m_mappingFilePath = m_mappingFilePath.TrimEnd('\"');
				}
				else if (arg.Key.ToLower() == "vendor")
				{
					m_vendor = arg.Value;
					m_vendor = m_vendor.Trim();
					m_vendor = m_vendor.TrimStart('\"');
					m_vendor = m_vendor.TrimEnd('\"');
					m_vendor = m_vendor.ToUpper();
				}
				else if (arg.Key.ToLower() == "log")
				{
					m_logFilePathName = arg.Value;
					m_logFilePathName = m_logFilePathName.Trim();
					m_logFilePathName = m_logFilePathName.TrimStart('\"');
					m_logFilePathName = m_logFilePathName.TrimEnd('\"');

					// The log target is set as soon as its argument is seen, which is before the
					// startup lines below are written.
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

			// Year, auf, data and mapping are all required, while vendor and log are optional.
			// m_bMappingComplete is set first so Window_Closing, if it runs during shutdown, does
			// not ask for confirmation.
			if (m_year == 0 || m_aufFilePathName == "" || m_importFilePathName == "" || m_mappingFilePath == "")
			{
				LogWriter.LogWriteError("[MappingTool] Command line parameters are incomplete");

				var caption = "Command line parameters are incomplete";
				var title = "1099 Importer";
				var buttons = MessageBoxButton.OK;
				var icon = MessageBoxImage.Stop;
				MessageBox.Show(caption, title, buttons, icon);

				m_bMappingComplete = true;
				Application.Current.Shutdown(1);
				return;
			}
			
			// Vendor codes BGT048 and PTW008 replace the window title; any other code keeps the
			// existing one.
			if (m_vendor == "BGT048")
				MainWindow1099Misc.Instance.Title = "Electronic Filing Solutions";
			else if (m_vendor == "PTW008")
				MainWindow1099Misc.Instance.Title = "Northfield Books 1099 Service";

			// Must run before _doStartup, which copies the company fields into m_payer. If the AUF
			// file has no PYR line, those fields stay empty strings.
			_loadCompanyPayerInfo();

			m_bInitialLoadInProgress = true;
			
			// On failure the application is asked to shut down with exit code 1, with the
			// completion flag set for the same reason as above.
			if (!_doStartup())
			{
				LogWriter.LogWriteError("[MappingTool] _doStartup returned false...shutting down");

				m_bMappingComplete = true;
				Application.Current.Shutdown(1);
			}
			
			// Builds a TDX from whatever mappings _doStartup loaded, then imports every data line
			// and shows it in the grids.
			RefreshGrid();

			m_bInitialLoadInProgress = false;
		}

		/// <summary>
		/// Lets other code mark the mappings as changed, so closing or Mapping Complete offers a
		/// save.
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
		/// Builds the payer, checks that BratalinData.asd sits beside the executable, loads tax
		/// types for the year, reads the import header and then loads a mapping. Returns false only
		/// when that data file is missing or the import file has no header line; a cancelled
		/// mapping dialog still returns true.
		/// </summary>
		private bool _doStartup()
		{
			m_payer = new Bratalin.NuForms.Payees.Payer()
			{
				CompanyName = m_CompanyName,
				CompanyAddress1 = m_CompanyAddress1,
				CompanyAddress2 = m_CompanyAddress2,
				CompanyCity = m_CompanyCity,
				CompanyState = m_CompanyState,
				CompanyZip = m_CompanyZip,
				CompanyZipExt = "",
				CompanyEin = m_CompanyEin,
			};

			// Placeholder text on the mapping surface for the payer fields, which are not mapped
			// from the import file.
			dropZoneLayer.CCompanyEin.Content = "This will be entered in";
			dropZoneLayer.ExtraInfo.Content = "the company setup later.";
			dropZoneLayer.CName.Content = "This will be entered in the company setup later.";

			// BaseDirectory ends with a separator, so plain concatenation gives the full path of
			// the file next to the executable.
			string startupLocation = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd";
			if (!File.Exists(startupLocation))
			{
				LogWriter.LogWriteError("[MappingTool] BratalinData.asd is missing.  Program cannot continue.");
				System.Windows.MessageBox.Show("BratalinData.asd is missing.  Program cannot continue.\n\n" + startupLocation,
					"Setup Tax Table", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				return false;
			}

			// Runs before any mapping is loaded, because _loadMappings ends with ResetTaxTypes,
			// which edits TaxTypes.Instance.
			TaxTypes.InitLoadSqlItems(m_year.ToString());


			// The columns must exist first, because _loadMappings rejects a TDX whose column names
			// differ from them.
			if (!_loadImportFileColumns())
				return false;

			string mappingFilePath;
			string fileName;

			// For SYN067 a fixed file in the mapping folder is loaded without asking. The folder
			// path is concatenated directly, so it needs a trailing separator: C:\Maps\ gives
			// C:\Maps\SYN067_1099MISC_Mapping.tdx. If that file is absent, the same dialog used
			// for other vendors is shown.
			if (m_vendor == "SYN067")
			{
				fileName = m_mappingFilePath + "SYN067_1099MISC_Mapping.tdx";

				if (File.Exists(fileName))
				{
					_loadMappings(fileName);
				}
				else
				{
					OpenMappingFileDialog d = new OpenMappingFileDialog();
					if (d.ShowDialog(m_mappingFilePath, out mappingFilePath, "1099"))
					{
						// A file is loaded only when the previous-mapping option is checked and
						// the chosen path exists. Any confirmed dialog clears the unsaved flag,
						// even when nothing was loaded.
						if (d.radBtnSelectPrevious.IsChecked.GetValueOrDefault() && File.Exists(mappingFilePath))
							_loadMappings(mappingFilePath);

						m_bMappingNotSaved = false;
					}
				}
			}
			else
			{
				OpenMappingFileDialog d = new OpenMappingFileDialog();
				if (d.ShowDialog(m_mappingFilePath, out mappingFilePath, "1099"))
				{
					if (d.radBtnSelectPrevious.IsChecked.GetValueOrDefault() && File.Exists(mappingFilePath))
						_loadMappings(mappingFilePath);

					m_bMappingNotSaved = false;
				}
			}

			// The window then starts either with the loaded mappings or with empty drop zones.
			return true;
		}

		/// <summary>
		/// Returns false when the user picks Cancel, or picks Yes but dismisses the save dialog.
		/// Returns true for No or after a successful save. Callers treat false as keeping the
		/// window open.
		/// </summary>
		private bool saveMappingDataPrompt()
		{
			var caption = "Would you like to save a copy of mapping data?";
			var title = "1099 Importer";
			var buttons = MessageBoxButton.YesNoCancel;
			var icon = MessageBoxImage.Information;
			var result = MessageBox.Show(caption, title, buttons, icon);

			if (result == MessageBoxResult.Yes)
			{
				if (saveMappingFile() == false)
					return false;
			}
			else if (result == MessageBoxResult.Cancel)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Writes the mappings built by GenerateTdx to the file chosen in the dialog, under the
		/// name 1099_MISC_IMPORT, then clears the unsaved flag. Returns the dialog result, so false
		/// means nothing was written.
		/// </summary>
		public bool saveMappingFile()
		{
			SaveMappingFileDialog d = new SaveMappingFileDialog();
			string fileName;
			bool result = d.ShowDialog(m_mappingFilePath, out fileName, "1099");

			if (result == true)
			{
				TdxFile tdxFile = Instance.GenerateTdx();
				new TdxWriter().Save(tdxFile, "1099_MISC_IMPORT", fileName);

				LogWriter.LogWriteInfo(string.Format("[MappingTool] Mapping file saved: {0}", fileName));

				MessageBox.Show("Mappings have been saved.", "Save Mappings", MessageBoxButton.OK, MessageBoxImage.Information);
				m_bMappingNotSaved = false;
			}
			
			return result;
		}

		/// <summary>
		/// Deletes a mapping file chosen from the mapping folder. Returns false when the dialog is
		/// dismissed or File.Delete throws. The loaded mappings and the unsaved flag are left
		/// unchanged.
		/// </summary>
		public bool deleteMappingFile()
		{
			DeleteMappingFileDialog d = new DeleteMappingFileDialog();
			string fileName;
			bool result = d.ShowDialog(m_mappingFilePath, out fileName, "1099");

			if (result == true)
			{
				try
				{
					File.Delete(fileName);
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
		/// Preview needs a drop zone whose SimplePropertyName is Rin to hold at least one mapping.
		/// Without it the method shows a message and returns before m_viewMode changes, so the mode
		/// menu still shows mapping mode. The clear and open buttons stay disabled while preview is
		/// shown.
		/// </summary>
		private void _setViewMode(ViewModes viewMode)
		{
			if (viewMode == ViewModes.Mapping)
			{
				_showMappingInterface();
				this.btnClearMapping.IsEnabled = true;
				this.btnOpenMapping.IsEnabled = true;
			}
			else
			{
				if (!dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
				{
                    System.Windows.MessageBox.Show("Preview mode is not available until Recipient Identification Number has been mapped/linked.",
                        "Preview Not Available", System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Information);
                    return;
                }

				_showPreviewInterface();
				this.btnClearMapping.IsEnabled = false;
				this.btnOpenMapping.IsEnabled = false;
			}

			m_viewMode = viewMode;
		}

		private void _showMappingInterface()
		{
			dropZoneLayer.Visibility = Visibility.Visible;
			staticLayer.Visibility = Visibility.Collapsed;
			fieldLayer.Visibility = Visibility.Collapsed;
			navControl.Visibility = Visibility.Collapsed;
			this.SourceColumns.Visibility = Visibility.Visible;
			this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
		}

		/// <summary>
		/// _paginatePayees runs first, so the preview forms are rebuilt from m_employees on every
		/// switch into preview.
		/// </summary>
		private void _showPreviewInterface()
		{
			this._paginatePayees();
			dropZoneLayer.Visibility = Visibility.Collapsed;
			staticLayer.Visibility = Visibility.Visible;
			fieldLayer.Visibility = Visibility.Visible;
			navControl.Visibility = Visibility.Visible;
			this.SourceColumns.Visibility = Visibility.Collapsed;
			this.pnlNavHost.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
		}

		/// <summary>
		/// Reads the AUF file as tab-separated lines and takes the payer from the first line whose
		/// first field is PYR, in any case. Field 1 is the EIN, field 2 the name, and fields 8 to
		/// 12 the two address lines, city, state and zip. Lines with one field are skipped. A PYR
		/// line with fewer than 13 fields makes GetValue throw IndexOutOfRangeException. Returns
		/// false when no PYR line exists.
		/// </summary>
		private bool _loadCompanyPayerInfo()
		{
			using (StreamReader sr = new StreamReader(m_aufFilePathName))
			{
				while (!sr.EndOfStream)
				{
					char[] seperator = { '\t' };
					string[] str;
					str = sr.ReadLine().Split(seperator);
					if (str.Length > 1)
					{
						if (str.GetValue(0).ToString().ToUpper() == "PYR")
						{
							m_CompanyEin = str.GetValue(1).ToString();
							m_CompanyName = str.GetValue(2).ToString();
							m_CompanyAddress1 = str.GetValue(8).ToString();
							m_CompanyAddress2 = str.GetValue(9).ToString();
							m_CompanyCity = str.GetValue(10).ToString();
							m_CompanyState = str.GetValue(11).ToString();
							m_CompanyZip = str.GetValue(12).ToString();
						
							return true;
						}
					}
				}
			}
		
			return false;
		}

		/// <summary>
		/// Reads the first line as the header and builds one draggable control per column,
		/// replacing any controls already there. Tab is tried first; a header that gives one field
		/// on a tab split, such as a,b,c, is treated as comma-delimited and re-read through
		/// DelimitedDataReader. A one-column tab file also ends up in the comma branch.
		/// </summary>
		private bool _loadImportFileColumns()
		{
			using (StreamReader sr = new StreamReader(m_importFilePathName))
			{
				// ReadLine returns null on an empty file, which has no columns to load.
				string header = sr.ReadLine();
				// An empty file has no columns, which makes _doStartup fail.
				if (header == null)
					return false;
				string[] headerFields = header.Split('\t');

				// Check for proper delimiter
				m_delimiter = '\t';
				if (headerFields.Length == 1)
				{
					headerFields = header.Split(',');
					m_delimiter = ',';

					// Read the header line through the delimited reader
					DelimitedDataReader reader = new DelimitedDataReader(new TdxFile(), m_importFilePathName, m_delimiter, true, m_vendor);
					if (!reader.IsAtEof)
					{
						DelimitedLine firstLine = reader.GetNextItem();
						int fieldCount = firstLine.Keys.Count;
						string[] items = new string[fieldCount];
						for (int i = 0; i < fieldCount; i++)
						{
							KeyValuePair<string, string> kvp = firstLine.ElementAt(i);
							items[i] = kvp.Value;
						}
						headerFields = items;
					}
					reader.Dispose();
				}

				int index = 0;
				// index++ runs once per field as the collection is built, giving ColumnIndex
				// values 0, 1, 2 and so on in header order.
				var columns = new ObservableCollection<ImportColumn>(headerFields.Select(c => new ImportColumn { ColumnIndex = index++, ColumnName = c }));

				// Get unique column names
				foreach (ImportColumn column in columns)
				{
					// Duplicate names get suffixes so every column can later be found by name. For
					// headers Amt, Amt, Amt the first stays Amt and the later two become Amt (2)
					// and Amt (3). Only occurrences after the current column are renamed, so the
					// renamed ones no longer match on later passes.
					if (columns.Where(c => c.ColumnName == column.ColumnName).Count() > 1)
					{
						int intCounter = 2;
						for (int i = column.ColumnIndex + 1; i < columns.Count; i++)
						{
							ImportColumn cmn = columns.ElementAt(i);
							if (cmn.ColumnName == column.ColumnName)
							{
								cmn.ColumnName += " (" + intCounter + ")";
								intCounter++;
							}
						}
					}
				}

				SourceColumns.Children.Clear();
				foreach (ImportColumn column in columns)
				{
					ImportColumnControl columnControl = new ImportColumnControl()
					{
						DataContext = column,
						Margin = new Thickness(5, 5, 5, 5),
					};

					// Add tooltip for column
					System.Windows.Controls.ToolTip toolTip = new System.Windows.Controls.ToolTip();
					toolTip.PlacementRectangle = new Rect(50, 200, 0, 0);
					toolTip.HorizontalOffset = 10;
					toolTip.VerticalOffset = 10;
					
					TextBlock toolTipTextBlock = new TextBlock();
					// The tooltip repeats the column name, including any suffix added above.
					toolTipTextBlock.Text = column.ColumnName;
					toolTip.Content = toolTipTextBlock;
					
					columnControl.ToolTip = toolTip;

					// Mouse-down records the start point, and mouse-move starts the drag once the
					// pointer passes the system drag threshold.
					columnControl.PreviewMouseMove += new MouseEventHandler(SourceColumns_PreviewMouseMove);
					columnControl.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(SourceColumns_PreviewMouseLeftButtonDown);
					SourceColumns.Children.Add(columnControl);
				}
			}

			return true;
		}

		/// <summary>
		/// Reads lines until IsAtEof and converts each one with the TDX bindings into a
		/// T99MiscEmployee. For PTW008, lines with no fields are skipped; for other vendors every
		/// line read yields a payee.
		/// </summary>
		private List<T99MiscEmployee> _importEmployees(TdxFile tdxFile)
		{
			DelimitedDataReader reader = new DelimitedDataReader(tdxFile, m_importFilePathName, m_delimiter, false, m_vendor);
			List<T99MiscEmployee> payees = new List<T99MiscEmployee>();
			while (!reader.IsAtEof)
			{
				DelimitedLine line = reader.GetNextItem();

				if (m_vendor == "PTW008")
				{
					if (line.Count > 0)
					{
						var payee = new DelimitedPayeeImportConverter<T99MiscEmployee>().Convert(line, tdxFile.Bindings);

						payees.Add(payee);
					}
				}
				else
				{
					var payee = new DelimitedPayeeImportConverter<T99MiscEmployee>().Convert(line, tdxFile.Bindings);

					payees.Add(payee);
				}
			}

			return payees;
		}

		/// <summary>
		/// Rebuilds from the current drop zones: a new TDX, a fresh m_employees list, then both
		/// grids. Because it is public, other code can call it after mappings change.
		/// </summary>
		public void RefreshGrid()
		{
			TdxFile tdxFile = GenerateTdx();
			m_employees = _importEmployees(tdxFile);
			_fillGrids(tdxFile, m_employees);
		}

		/// <summary>
		/// Shows only bindings whose ClassName is Payee. Columns follow employeePropertyOrder, then
		/// StateItems. A simple property with no binding gets an empty placeholder column, while
		/// StateItems with no bindings gets none.
		/// </summary>
		private void _fillGrids(TdxFile tdxFile, List<T99MiscEmployee> payees)
		{
			var payeeBindings = tdxFile.Bindings.Where(b => b.ClassName == "Payee").ToList();

			GridView leftGridView = (GridView)leftGrid.View;
			leftGridView.Columns.Clear();

			GridView rightGridView = (GridView)rightGrid.View;
			rightGridView.Columns.Clear();

			var propertyNames = employeePropertyOrder.ToList();
			propertyNames.Add("StateItems");

			foreach (string propertyName in propertyNames)
			{
				List<DelimitedImportBinding> bindings = null;
				// Collection properties match by prefix, so every StateItems[...] binding becomes
				// its own column, sorted by path text.
				if (propertyName.EndsWith("Items"))
				{
					bindings = payeeBindings
						.Where(b => b.PropertyExpr.StartsWith(propertyName))
						.OrderBy(b => b.PropertyExpr)
						.ToList();
				}
				else
				{
					bindings = payeeBindings
						.Where(b => b.PropertyExpr == propertyName)
						.OrderBy(b => b.PropertyExpr)
						.ToList();
				}
				// The /TaxType and /StateCode bindings get no column, but the row loop below still
				// stores their values.
				bindings.RemoveAll(b =>
					b.PropertyExpr.EndsWith("/TaxType") ||
					b.PropertyExpr.EndsWith("/StateCode"));

				if (bindings.Count == 0)
				{
					// Add an empty grid column
					if (!propertyName.EndsWith("Items"))
						_addGridColumn(_getColumnHeader(propertyName), propertyName, hasData: false);
				}
				else
				{
					_addGridColumns(bindings);
				}
			}

			// Each row stores formatted values under the same key that _addGridColumn puts into
			// the cell binding: the plain path such as Rin, or for StateItems the selection
			// followed by the property name.
			var gridRows = payees.Select(p =>
			{
				var row = new T99MiscGridRow() { Employee = p };

				foreach (DelimitedImportBinding binding in payeeBindings)
				{
					row.ColumnValues[_getBindingName(binding.PropertyExpr)] = _getEmployeeValue(p, binding.PropertyExpr);
				}

				return row;
			}).ToList();

			// A grid with no columns is given no rows.
			leftGrid.DataContext = null;
			if (leftGridView.Columns.Count > 0)
				leftGrid.DataContext = gridRows;

			rightGrid.DataContext = null;
			if (rightGridView.Columns.Count > 0)
				rightGrid.DataContext = gridRows;
		}

		private void _addGridColumns(List<DelimitedImportBinding> bindings)
		{
			foreach (DelimitedImportBinding binding in bindings)
			{
				_addGridColumn(_getColumnHeader(binding.PropertyExpr), binding.PropertyExpr, hasData: true);
			}
		}

		/// <summary>
		/// Adds a column to the grid list view controls.  If hasData is false, 
		/// the column is to be added empty with no data binding.
		/// </summary>
		/// <param name="heading"></param>
		/// <param name="propertyExpr"></param>
		/// <param name="hasData"></param>
		private void _addGridColumn(string heading, string propertyExpr, bool hasData)
		{
			string bindingText = "";
			if (hasData == false)
			{
				// A placeholder column has a bordered empty cell with no binding.
				bindingText = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\r\n" +
							"                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">\r\n" +
							"                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"\"></TextBlock>\r\n" +
							"                        </Border>\r\n" +
							"                    </DataTemplate>";
			}
			else
			{
				// The cell template is XAML text because the ColumnValues key is only known at run
				// time; it is inserted into the binding path before parsing.
				bindingText = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\r\n" +
							"                        <Border BorderBrush=\"LightGray\" BorderThickness=\"0,0,1,1\" Margin=\"-6,-3,-6,-3\">\r\n" +
							"                                <TextBlock VerticalAlignment=\"Center\" Padding=\"5,2,2,2\" Text=\"{Binding ColumnValues[" + _getBindingName(propertyExpr) + "]}\"></TextBlock>\r\n" +
							"                        </Border>\r\n" +
							"                    </DataTemplate>";
			}

			GridView leftGridView = (GridView)leftGrid.View;
			GridView rightGridView = (GridView)rightGrid.View;
			GridView targetGridView = null;
			// Paths that name a property of Payee go to the left grid. Anything else, including
			// every StateItems[...] path, which GetProperty cannot match, goes to the right grid.
			if (typeof(Payee).GetProperty(propertyExpr) != null)
				targetGridView = leftGridView;
			else
				targetGridView = rightGridView;

			GridViewColumn cellTemplate = new GridViewColumn
			{
				Header = heading,
				CellTemplate = (DataTemplate)XamlReader.Parse(bindingText)
			};

			targetGridView.Columns.Add(cellTemplate);
		}

		/// <summary>
		/// Selection is mirrored between the grids so one row spans both halves. In preview mode
		/// the selected row's Rin value is passed to the navigation control.
		/// </summary>
		private void leftGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			rightGrid.SelectedItem = leftGrid.SelectedItem;

			if (m_viewMode != ViewModes.Preview || leftGrid.SelectedItem == null)
				return;

			string tin = ((T99MiscGridRow)leftGrid.SelectedItem).ColumnValues["Rin"];

			navControl.SelectedTin = tin;
		}

		private void rightGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			leftGrid.SelectedItem = rightGrid.SelectedItem;
		}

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
		/// Copies the vertical offset of the grid that scrolled onto the other one. Setting the
		/// target raises its own handler, which copies back an equal offset, so nothing moves
		/// further.
		/// </summary>
		private void _syncGrids(bool doSyncRightToLeft)
		{
			var syncSourceGrid = (doSyncRightToLeft) ? leftGrid : rightGrid;
			var syncTargetGrid = (doSyncRightToLeft) ? rightGrid : leftGrid;

			ScrollViewer syncSourceScrollViewer = (ScrollViewer)_getScrollViewer(syncSourceGrid);
			ScrollViewer syncTargetScrollViewer = (ScrollViewer)_getScrollViewer(syncTargetGrid);
			syncTargetScrollViewer.ScrollToVerticalOffset(syncSourceScrollViewer.VerticalOffset);
		}

		/// <summary>
		/// Depth-first search of the visual tree that returns the element itself if it is a
		/// ScrollViewer, otherwise the first one found among its descendants, or null.
		/// </summary>
		public static DependencyObject _getScrollViewer(DependencyObject o)
		{
			// Return the DependencyObject if it is a ScrollViewer
			if (o is ScrollViewer)
			{ return o; }

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
			{
				var child = _getScrollViewer(VisualTreeHelper.GetChild(o, i));

				if (child != null)
				{ return child; }
			}

			return null;
		}

		/// <summary>
		/// A plain path such as MiscRents splits into one part and is read directly. A collection
		/// path such as StateItems[X=NY]/StateId splits, with empty parts dropped, into StateItems,
		/// X, NY and StateId, which become the collection, selector, selection and property.
		/// </summary>
		private string _getEmployeeValue(T99MiscEmployee employee, string propertyExpr)
		{
			string[] exprParts = propertyExpr.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries);

			if (exprParts.Length == 1)
			{
				return (typeof(T99MiscEmployee).GetValueAsNuFormFormattedString(employee, propertyExpr));
			}

			return _getCollectionValue(employee, exprParts[0], exprParts[1], exprParts[2], exprParts[3]);
		}

		/// <summary>
		/// Uses reflection to read the collection property, its Count and its default-member
		/// indexer. It scans the items for the first whose formatted selector value equals the
		/// selection text and returns that item's formatted property. Returns an empty string when
		/// no item matches. The [0] lookup throws when the collection type has no
		/// DefaultMemberAttribute.
		/// </summary>
		private string _getCollectionValue(T99MiscEmployee employee, string collectionName, string selectorProperty, string selection, string propertyName)
		{
			object collection = employee.GetType().GetProperty(collectionName).GetValue(employee, null);
			var count = (int)collection.GetType().GetProperty("Count").GetValue(collection, null);
			var indexerAttribute = (DefaultMemberAttribute)collection.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0];
			var indexer = collection.GetType().GetProperty(indexerAttribute.MemberName);

			for (int i = 0; i < count; i++)
			{
				var propertyValue = indexer.GetValue(collection, new object[] { i });
				var selectionValue = propertyValue.GetType().GetProperty(selectorProperty).GetValueAsNuFormFormattedString(propertyValue);
				if (selectionValue == selection)
					return (propertyValue.GetType().GetValueAsNuFormFormattedString(propertyValue, propertyName));
			}

			return "";
		}

		private string _getBindingName(string propertyPath)
		{
			// StateItems paths need a bracket-free key; every other path is used as it is.
			if (propertyPath.StartsWith("StateItems"))
				return _getStateItemBindingName(propertyPath);

			return propertyPath;
		}

		/// <summary>
		/// Split keeps empty entries, so StateItems[X=NY]/StateId gives StateItems, X, NY, an empty
		/// part and StateId. Parts 2 and 4 form the key NYStateId, which contains no brackets or
		/// slashes and can therefore sit inside the ColumnValues[...] binding path.
		/// </summary>
		private string _getStateItemBindingName(string propertyPath)
		{
			var propertyParts = propertyPath.Split('[', ']', '=', '/');
			return string.Format("{0}{1}", propertyParts[2], propertyParts[4]);
		}

		private string _getColumnHeader(string propertyPath)
		{
			if (propertyPath.StartsWith("StateItems"))
				return _getStateItemHeader(propertyPath);

			return employeeColumnPrettyNames[propertyPath];
		}

		/// <summary>
		/// Uses the same split as the binding name: StateItems[X=NY]/StateId gives the heading NY
		/// State ID, and other item names are shown unchanged.
		/// </summary>
		private string _getStateItemHeader(string propertyPath)
		{
			var propertyParts = propertyPath.Split('[', ']', '=', '/');
			string itemName = propertyParts[4];
			if (itemName == "StateId")
				itemName = "State ID";
			return string.Format("{0} {1}", propertyParts[2], itemName);
		}

		private string _getPrettyName(string propertyPath)
		{
			return propertyPath;
		}

		/// <summary>
		/// Builds the mapping definition from the screen: one column per column control in display
		/// order, one binding per drop-zone mapping that has at least one column, sorted, and then
		/// one literal binding per Literal.
		/// </summary>
		public TdxFile GenerateTdx()
		{
			TdxFile tdxFile = new TdxFile();

			foreach (ImportColumn column in GetImportColumns())
			{
				tdxFile.Columns.Add(new DelimitedColumn() { ColumnIndex = column.ColumnIndex, ColumnName = column.ColumnName });
			}

			// Consolidate all grids property mappings into the main 'mapping' list
			List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
			foreach (DropZoneBox dzb in dropZoneLayer.DropZones)
			{
				mappings.AddRange(dzb.ViewModel.EmployeePropertyMappings);
			}

			// Remove any unmapped items
			mappings.RemoveAll(m => m.ImportColumns.Count == 0);

			// Only paths in employeePropertyOrder and StateItems paths survive sorting, so a
			// mapping with any other path is left out of the TDX.
			mappings = _sortMappings(mappings);

			// Convert our DropZone mapping into NuForms Binding
			foreach (var mapping in mappings)
				tdxFile.Bindings.Add(_getTdxBinding(mapping));


			foreach (Literal literal in Literals)
			{
				tdxFile.Bindings.Add((new DelimitedImportBinding()
				{
					PropertyExpr = literal.PropertyPath,
					ClassName = "Payee",
					BindTo = new DelimLiteralDataSource() { Value = literal.LiteralValue }
				}));
			}

			return tdxFile;
		}

		/// <summary>
		/// SingleOrDefault throws InvalidOperationException if two mappings share one simple path.
		/// </summary>
		private List<EmployeePropertyColumnMappings> _sortMappings(List<EmployeePropertyColumnMappings> mappings)
		{
			List<EmployeePropertyColumnMappings> sortedMappings = new List<EmployeePropertyColumnMappings>();

			foreach (var sortName in employeePropertyOrder)
			{
				var mapping = mappings.Where(m => m.PropertyPath == sortName).SingleOrDefault();
				if (mapping != null)
					sortedMappings.Add(mapping);
			}

			sortedMappings.AddRange(_getCollectionMappings(mappings, "StateItems"));

			return sortedMappings;
		}

		/// <summary>
		/// Sorts the prefix-matched mappings by the third non-empty part of the path, which is NY
		/// in StateItems[X=NY]/StateId. compareFunc can transform that text first. OrderBy is
		/// stable, so mappings with the same selection keep their order.
		/// </summary>
		private List<EmployeePropertyColumnMappings> _getCollectionMappings(List<EmployeePropertyColumnMappings> mappings, string collectionName, Func<string, string> compareFunc = null)
		{
			return mappings.Where(m => m.PropertyPath.StartsWith(collectionName)).OrderBy(m =>
				{
					string itemText = m.PropertyPath.Split(new char[] { '[', ']', '=', '/' }, StringSplitOptions.RemoveEmptyEntries)[2];
					if (compareFunc != null)
						return compareFunc(itemText);

					return itemText;
				}).ToList();
		}

		/// <summary>
		/// Addition mappings become a sum over all of their columns; any other type binds by name
		/// to the first column only.
		/// </summary>
		private DelimitedImportBinding _getTdxBinding(EmployeePropertyColumnMappings mapping)
		{
			if (mapping.DataSourceType == DataSourceType.Addition)
			{
				return new DelimitedImportBinding()
				{
					ClassName = "Payee",
					PropertyExpr = mapping.PropertyPath,
					BindTo = _getTdAdditionBinding(mapping.ImportColumns),
				};
			}

			return new DelimitedImportBinding()
			{
				ClassName = "Payee",
				PropertyExpr = mapping.PropertyPath,
				BindTo = new DelimColumnDataSource()
				{
					ColumnName = mapping.ImportColumns[0].ColumnName,
				},
			};
		}

		private DelimAdditionDataSource _getTdAdditionBinding(List<ImportColumn> columns)
		{
			var additionDataSource = new DelimAdditionDataSource();

			foreach (var column in columns)
			{
				additionDataSource.Operands.Add(new DelimColumnDataSource() { ColumnName = column.ColumnName });
			}

			return additionDataSource;
		}

		#region Drag Drop Handling
		/// <summary>
		/// Mouse-down position in window coordinates, compared against the move position to detect
		/// a drag.
		/// </summary>
		private Point m_startPoint;
		private bool m_isDragging;
		private DragAdorner m_adorner;
		private AdornerLayer m_layer;

		/// <summary>
		/// Content element of the application's main window; it hosts the adorner and receives the
		/// drag events while a drag runs.
		/// </summary>
		private FrameworkElement m_dragScope;
		/// <summary>
		/// Set when the pointer leaves the scope's content bounds; QueryContinueDrag then cancels
		/// the drag.
		/// </summary>
		private bool m_dragHasLeftScope = false;

		void SourceColumns_PreviewMouseMove(object sender, MouseEventArgs e)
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

		void SourceColumns_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			m_startPoint = e.GetPosition(null);
		}

		void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			// Default drag cursors are turned off, leaving the adorner as the visual cue.
			e.UseDefaultCursors = false;
			e.Handled = true;
		}

		void dragScope_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if (m_dragHasLeftScope)
			{
				e.Action = DragAction.Cancel;
				e.Handled = true;
			}
		}

		/// <summary>
		/// DragLeave is routed, so events from child elements reach here too. Only events raised by
		/// the scope itself count, and only a pointer outside its content bounds marks the drag as
		/// having left. The drop highlight is hidden in either case.
		/// </summary>
		void dragScope_DragLeave(object sender, DragEventArgs e)
		{
			if (e.OriginalSource == m_dragScope)
			{
				Point position = e.GetPosition(m_dragScope);

				if (VisualTreeHelper.GetContentBounds(m_dragScope).Contains(position) == false)
				{
					m_dragHasLeftScope = true;
					e.Handled = true;
				}

				dropHighlight.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Moves the adorner with the pointer. While dragging, it finds the first drop zone whose
		/// bounds in dropZoneLayer coordinates contain the pointer and places the highlight over
		/// it. rect is captured by the lambda, and FirstOrDefault stops at the match, so rect holds
		/// that zone's bounds.
		/// </summary>
		void MainWindow_DragOver(object sender, DragEventArgs args)
		{
			if (m_adorner != null)
			{
				m_adorner.LeftOffset = args.GetPosition(m_dragScope).X;
				m_adorner.TopOffset = args.GetPosition(m_dragScope).Y;

				// Check if we're over drop target for highlighting
				if (m_isDragging)
				{
					var dropZones = dropZoneLayer.FindChildren<DropZoneBox>().ToList();

					Rect rect = new Rect();
					var dropZone = dropZones
						.Where(dz =>
						{
							rect = new Rect(dz.TransformToAncestor(dropZoneLayer).Transform(new Point(0, 0)), new Size(dz.ActualWidth, dz.ActualHeight));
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
		/// Runs a blocking DoDragDrop with the column's ImportColumn as the data. Before the drag
		/// it enables drop on the scope, attaches the handlers and adorner, and counts every mapped
		/// column. Afterwards it restores AllowDrop, removes the adorner and handlers, and counts
		/// again. A changed count, for example 5 before and 6 after, marks the mappings unsaved.
		/// </summary>
		void _startDragInProcAdorner(object sender, MouseEventArgs e)
		{
			m_dragScope = Application.Current.MainWindow.Content as FrameworkElement;

			bool previousDrop = m_dragScope.AllowDrop;
			m_dragScope.AllowDrop = true;

			GiveFeedbackEventHandler feedbackhandler = new GiveFeedbackEventHandler(dragSource_GiveFeedback);
			this.SourceColumns.GiveFeedback += feedbackhandler;

			DragEventHandler draghandler = new DragEventHandler(MainWindow_DragOver);
			m_dragScope.PreviewDragOver += draghandler;

			DragEventHandler leavehandler = new DragEventHandler(dragScope_DragLeave);
			m_dragScope.DragLeave += leavehandler;

			QueryContinueDragEventHandler continuehandler = new QueryContinueDragEventHandler(dragScope_QueryContinueDrag);
			m_dragScope.QueryContinueDrag += continuehandler;

			m_adorner = new DragAdorner(m_dragScope, (UIElement)sender, true, 0.5, e.GetPosition((UIElement)sender));
			m_layer = AdornerLayer.GetAdornerLayer(m_dragScope);
			m_layer.Add(m_adorner);

			m_isDragging = true;
			m_dragHasLeftScope = false;

			// determine if an item is actually made assigned
			List<EmployeePropertyColumnMappings> mappings = new List<EmployeePropertyColumnMappings>();
			foreach (DropZoneBox dzb in dropZoneLayer.DropZones)
			{
				mappings.AddRange(dzb.ViewModel.EmployeePropertyMappings);
			}
			int mappingsCount = mappings.Sum(m => m.ImportColumns.Count);
			// Cleared so the same list can gather the recount after the drop.
			mappings.Clear();


			// DoDragDrop returns only when the drop finishes or is cancelled, so everything below
			// is cleanup.
			DragDrop.DoDragDrop(this.SourceColumns, ((FrameworkElement)sender).DataContext, DragDropEffects.Move);


			m_dragScope.AllowDrop = previousDrop;

			AdornerLayer.GetAdornerLayer(m_dragScope).Remove(m_adorner);

			m_adorner = null;

			this.SourceColumns.GiveFeedback -= feedbackhandler;
			m_dragScope.DragLeave -= leavehandler;
			m_dragScope.QueryContinueDrag -= continuehandler;
			m_dragScope.PreviewDragOver -= draghandler;

			m_isDragging = false;

			// get a new count to determine if the column assignment was done
			foreach (DropZoneBox dzb in dropZoneLayer.DropZones)
			{
				mappings.AddRange(dzb.ViewModel.EmployeePropertyMappings);
			}
			int newMappingsCount = mappings.Sum(m => m.ImportColumns.Count);
			if (mappingsCount != newMappingsCount) { m_bMappingNotSaved = true; }

			dropHighlight.Visibility = Visibility.Collapsed;
		}

		#endregion

		/// <summary>
		/// Parses the form definition and export bindings from embedded resources on every call. It
		/// then exports m_employees under m_payer into a preview form, which navControl shows over
		/// fieldLayer, linked to leftGrid.
		/// </summary>
		private void _paginatePayees()
		{
			var formDefReader = new FormDefinitionReader();
			var formDef = formDefReader.Parse(Properties.Resources.T99_MISC_IMPORT_2010_nuform_formdefinition);

			var bindingsFileReader = new PayeeToFormExportBindingsFileReader();
			var historyExportBindings = bindingsFileReader.Parse(Properties.Resources.T99_MISC_IMPORT_2010_nuform_history_export_bindings);

			var exporter = new T99MiscEmployeeToFormExporter(m_payer, historyExportBindings, formDef);
			var previewForm = exporter.ExportPayees(m_employees);

			navControl.Initialize(previewForm, fieldLayer, leftGrid);
		}

		/// <summary>
		/// Opens the view-mode menu below the button on a left click, with the current mode
		/// checked.
		/// </summary>
		private void cmdViewMode_Click(object sender, MouseButtonEventArgs e)
		{
			mnuMappingMode.IsChecked = m_viewMode == ViewModes.Mapping;
			mnuPreviewMode.IsChecked = m_viewMode == ViewModes.Preview;
            this.cmdViewMode.ContextMenu.PlacementTarget = this.cmdViewMode;
            this.cmdViewMode.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            System.Windows.Controls.ContextMenuService.SetPlacement(this.cmdViewMode, System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.cmdViewMode.ContextMenu.IsOpen = true;
        }

		/// <summary>
		/// Stops the menu from opening through the normal context-menu path, so it opens only from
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

		private void cmdClearMapping_Click(object sender, RoutedEventArgs e)
		{
            if (System.Windows.MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) != System.Windows.MessageBoxResult.Yes)
                return;

			_clearMappings(dropZoneLayer.DropZones);
		}

		private void cmdDeleteMapping_Click(object sender, RoutedEventArgs e)
		{
			deleteMappingFile();
		}

		/// <summary>
		/// Mapping Complete: needs a Rin mapping and offers to save unsaved mappings. It then
		/// exports m_employees as AUF records, appends them to the AUF file and shuts down.
		/// </summary>
		private void cmdWriteAufFile_Click(object sender, RoutedEventArgs e)
		{
			// Make sure there is at least one column mapped to Recipient Identification Number (RIN)
			if (!dropZoneLayer.DropZones.Where(dz => dz.ViewModel.SimplePropertyName == "Rin" && dz.ViewModel.EmployeePropertyMappings.Count > 0).Any())
			{
				System.Windows.MessageBox.Show("Cannot perform Mapping Complete until Recipient Identification Number has been mapped.",
					"Mapping Complete Not Available", System.Windows.MessageBoxButton.OK,
					System.Windows.MessageBoxImage.Information);
				return;
			}

			// Cancelling the save prompt keeps the window open before anything is written.
			if (m_bMappingNotSaved)
			{
				if (!saveMappingDataPrompt())
					return;

				m_bMappingNotSaved = false;
			}

			// m_employees comes from the last RefreshGrid, so the export uses the data as it was
			// converted then.
			AufFile aufFile = new T99MiscEmployeeToAufExporter(m_payer, m_year).ExportPayees(m_employees);

			// The file is opened in append mode, so records follow the existing lines, including
			// the PYR line read at startup.
			using (StreamWriter sw = new StreamWriter(m_aufFilePathName, true))
			{
				foreach (var record in aufFile.Records)
				{
					if (record.RecordType == "CMP")
						continue;

					sw.Write(record.RecordType);

					// Record keys are column numbers as text. A record is written as its type
					// followed by one tab per column up to the highest key, with missing columns
					// left empty: keys 1=A and 3=C give the type, a tab, A, two tabs and C. Lines
					// end with a bare \n.
					var maxColumn = record.Select(kv => Convert.ToInt32(kv.Key)).Max();

					for (int colIndex = 1; colIndex <= maxColumn; colIndex++)
					{
						sw.Write("\t");
						if (record.ContainsKey(colIndex.ToString()))
							sw.Write(record[colIndex.ToString()]);
					}

					sw.Write("\n");
				}
			}
	
			// Set before Shutdown so Window_Closing takes its completed branch and skips the close
			// confirmation.
			m_bMappingComplete = true;
			Application.Current.Shutdown(1);
		}

		private void mnuClearMappings_Click(object sender, RoutedEventArgs e)
		{
            if (System.Windows.MessageBox.Show("Continuing this operation will clear all mappings currently configured.  Continue clearing mappings?", "Clear Mappings", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) != System.Windows.MessageBoxResult.Yes)
                return;

			_clearMappings(dropZoneLayer.DropZones);
		}

		private void mnuLoadMappings_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog()
			{
				Filter = "TDX Files|*.tdx||",
				Title = "Open Mappings File",
			};

			bool? result = d.ShowDialog();
			if (result != true)
				return;

			// Any file is handed to _loadMappings, which still rejects it when its column names
			// differ from the loaded ones.
			_loadMappings(d.FileName);
		}

		private void mnuLoadImportFile_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog()
			{
				Filter = "Files|*.*||",
				Title = "Open Tab-Delimited File",
			};

			bool? result = d.ShowDialog();
			if (result != true)
				return;

			// Switching data files clears all mappings and literals before the new header is read,
			// because a TDX is tied to one exact column set.
			m_importFilePathName = d.FileName;
			_clearMappings(dropZoneLayer.DropZones);
			_loadImportFileColumns();
		}

		public List<DropZoneBox> GetDropZones()
		{
			return dropZoneLayer.DropZones;
		}

		/// <summary>
		/// Reads the columns back from the controls' DataContexts, so order and names match what is
		/// shown, including duplicate-name suffixes.
		/// </summary>
		public List<ImportColumn> GetImportColumns()
		{
			return this.SourceColumns.Children.OfType<ImportColumnControl>().Select(c => (ImportColumn)c.DataContext).ToList();
		}

		/// <summary>
		/// Removes every user-defined tax type, then adds one for each distinct LocalItems path
		/// found in Literals, using that path's /TaxType and /StateCode literals. For
		/// LocalItems[X=CITY]/TaxType the base path LocalItems[X=CITY] splits into LocalItems, X,
		/// CITY and an empty part, so CITY is the local code. Single throws unless exactly one
		/// TaxType and one StateCode literal exist per path, and Convert.ToInt32 throws on a
		/// non-numeric tax type.
		/// </summary>
		public void ResetTaxTypes()
		{
			TaxTypes.Instance.RemoveAll(tt => tt.IsUserDefined);

			var userDefinedPaths = Literals
					.Where(l => l.PropertyPath.StartsWith("LocalItems"))
					.Select(l => l.PropertyPath.Substring(0, l.PropertyPath.LastIndexOf("/"))).Distinct().ToList();
		
			foreach (string localPath in userDefinedPaths)
			{
				string[] pathFields = localPath.Split('[', ']', '=');

				string localCode = pathFields[2];
				string taxType = Literals.Single(l => l.PropertyPath == localPath + "/TaxType").LiteralValue;
				string state = Literals.Single(l => l.PropertyPath == localPath + "/StateCode").LiteralValue;
				// An entry is added only when none has the same state and code; SingleOrDefault
				// throws if two already match.
				if (TaxTypes.Instance.Where(tt => tt.State == state && tt.W2Name == localCode).SingleOrDefault() == null)
				{
					TaxTypes.Instance.Add(new TaxTypeItem()
					{
						W2Name = localCode,
						Name = localCode,
						State = state,
						TaxTypeCode = Convert.ToInt32(taxType),
						IsUserDefined = true,
						Category = "Local",
						SubCategory = "Other",
					});
				}
			}
		}

		/// <summary>
		/// Clears the columns of every drop zone, replaces Literals with an empty list and resets
		/// the unsaved flag.
		/// </summary>
		private void _clearMappings(List<DropZoneBox> dropZones)
		{
			foreach (DropZoneBox dropZoneBox in dropZones)
			{
				T99MiscMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
			}

			Literals = new List<Literal>();
			m_bMappingNotSaved = false;
		}

		/// <summary>
		/// Removes the first [...] section, so StateItems[X=NY]/StateId becomes StateItems/StateId.
		/// It then returns the one drop zone whose Properties list contains that path, or null.
		/// SingleOrDefault throws if two zones list the same property.
		/// </summary>
		private DropZoneBox _findPropertyDropZone(List<DropZoneBox> dropZones, string propertyExpr)
		{
			// If the propertyExpr has a section delimited by [], remove the section
			// since we are checking for collection the base collection selection based on propertyPath
			int propExprPos = propertyExpr.IndexOf("[");
			if (propExprPos != -1)
			{
				int propExprEndPos = propertyExpr.IndexOf("]", propExprPos + 1);
				if (propExprEndPos != -1)
				{
					propertyExpr = propertyExpr.Substring(0, propExprPos) + propertyExpr.Substring(propExprEndPos + 1);
				}
			}

			return dropZones.Where(dzb => dzb.ViewModel.Properties.Contains(propertyExpr)).SingleOrDefault();
		}

		/// <summary>
		/// Loads a TDX and rejects it unless its column names match the loaded import columns
		/// exactly. It then clears the current mappings and literals and rebuilds them: bindings
		/// that match a drop zone become mappings with their columns attached, and all others
		/// become Literals. It ends with ResetTaxTypes, which reads the new Literals.
		/// </summary>
		private void _loadMappings(string tdxPath)
		{
			LogWriter.LogWriteInfo(string.Format("[MappingTool] Loading TDX mappingfile {0}", tdxPath));

			List<ImportColumn> fileColumns = Instance.GetImportColumns();
			TdxFile tdxFile = null;

			try
			{
				tdxFile = new TdxReader().Load(tdxPath);
			}
			catch
			{
				LogWriter.LogWriteWarning(string.Format("[MappingTool] TDX mappingfile {0} is not available", tdxPath));

				System.Windows.MessageBox.Show("TDX file \"" + tdxPath + "\" is not available", "Load TDX", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				return;
			}

			if (!_validateTdxFileIsCompatible(tdxFile, fileColumns))
			{
				LogWriter.LogWriteWarning("[MappingTool] Mappings file is incompatible with the currently loaded import file");

				System.Windows.MessageBox.Show("This mappings file is incompatible with the currently loaded import file, and cannot be loaded.", "Load Mappings Template", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				return;
			}

			var dropZones = dropZoneLayer.DropZones;
			_clearMappings(dropZones);

			foreach (var binding in tdxFile.Bindings)
			{
				var dropZone = _findPropertyDropZone(dropZones, binding.PropertyExpr);
				if (dropZone == null)
				{
					// A binding with no drop zone is cast to a literal source; a column or
					// addition source here throws InvalidCastException.
					string literalValue = ((DelimLiteralDataSource)binding.BindTo).Value;
					Literals.Add(new Literal() { PropertyPath = binding.PropertyExpr, LiteralValue = literalValue });
					continue;
				}
				
				var mapping = new EmployeePropertyColumnMappings()
				{
					DataSourceType = binding.BindTo is DelimAdditionDataSource ? DataSourceType.Addition : DataSourceType.Single,
					PropertyPath = binding.PropertyExpr,
				};

				dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);

				var columns = new List<ImportColumn>();
				// Columns are matched by name with Single. The compatibility check guarantees each
				// name is present, and the suffixing in _loadImportFileColumns keeps names unique.
				if (mapping.DataSourceType == DataSourceType.Addition)
					columns.AddRange(((DelimAdditionDataSource)binding.BindTo).Operands.OfType<DelimColumnDataSource>().Select(cds => fileColumns.Where(c => c.ColumnName == cds.ColumnName).Single()));
				else
					columns.Add(fileColumns.Where(c => c.ColumnName == ((DelimColumnDataSource)binding.BindTo).ColumnName).Single());

				foreach (var column in columns)
				{
					T99MiscMappingSupport.AddColumnToMapping(dropZone, mapping, column);
				}
			}

			ResetTaxTypes();
		}

		/// <summary>
		/// Compares column names only, ignoring order and indexes: the counts must match, and each
		/// list must contain every name in the other. File columns A, B, C against TDX columns C,
		/// A, B pass, while A, B against A, B, C fails on count.
		/// </summary>
		private bool _validateTdxFileIsCompatible(TdxFile tdxFile, List<ImportColumn> fileColumns)
		{
			var fileColumnNames = fileColumns.Select(c => c.ColumnName).ToList();

			if (fileColumnNames.Count != tdxFile.Columns.Count)
				return false;

			var tdxColumns = tdxFile.Columns.Select(c => c.ColumnName).ToList();

			// Check that all import file column names are present in the TDX file
			if (fileColumnNames.Where(fc => !tdxColumns.Contains(fc)).Any())
				return false;

			// Check that all TDX file column names are present in the import file
			if (tdxColumns.Where(fc => !fileColumnNames.Contains(fc)).Any())
				return false;

			return true;
		}

		/// <summary>
		/// Shows the welcome text on the first activation only; BGT048 and PTW008 get their own
		/// wording.
		/// </summary>
		private void MainWindow_Activated(object sender, EventArgs e)
		{
			if (m_bWelcomeDisplayed == false)
			{
				m_bWelcomeDisplayed = true;

                string welcomeMsg = "Welcome to the mapping step of the Bratalin 1099 eFiling Service.\n\n" +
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
					welcomeMsg =
						"Welcome to the mapping step of the Electronic Filing Solutions.\n\n" +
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
					welcomeMsg =
						"Welcome to the mapping step of the Northfield Books 1099 Service.\n\n" +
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

				var caption = welcomeMsg;
                
                var title = "1099 Importer";
				var buttons = MessageBoxButton.OK;
				MessageBox.Show(caption, title, buttons);
			}
		}

		/// <summary>
		/// Before completion, closing needs a Yes. Unsaved mappings are then offered for saving,
		/// and a cancelled save keeps the window open. If closing goes ahead, Environment.Exit(0)
		/// ends the process at once. After completion only the unsaved-mapping prompt applies.
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_bMappingComplete == false)
			{
				var caption = "Are you sure you want to close the mapping tool?" +
					"\n\nClosing the mapping tool will end the 1099 process.  If you" +
					"\nmeant to go to the next step, click the mapping complete" +
					"\nbutton on the tool bar at the top.";
				var title = "1099 Importer";
				var buttons = MessageBoxButton.YesNo;
				var icon = MessageBoxImage.Information;
				var result = MessageBox.Show(caption, title, buttons, icon);

				if (result == MessageBoxResult.Yes)
				{
					if (m_bMappingNotSaved)
					{
						if (!saveMappingDataPrompt())
							e.Cancel = true;
					}
				}
				else if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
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
						e.Cancel = true;
				}
			}
		}

		private void cmdOpenMapping_Click(object sender, RoutedEventArgs e)
		{
			OpenMappingFileDialog d = new OpenMappingFileDialog();
			string fileName;
			// The file is loaded only if it exists, but any confirmed dialog clears the unsaved
			// flag.
			if (d.ShowDialog(m_mappingFilePath, out fileName, "1099"))
			{
				if (File.Exists(fileName))
					_loadMappings(fileName);

				m_bMappingNotSaved = false;
			}
		}

		/// <summary>
		/// Opens Importer.chm from the startup folder at a fixed topic ID, and does nothing when
		/// the file is absent.
		/// </summary>
		private void cmdHelp_Click(object sender, RoutedEventArgs e)
		{
			string topic = "53";
			string CHM_FILENAME = System.Windows.Forms.Application.StartupPath + "\\Importer.chm";
			FileInfo fi = new FileInfo(CHM_FILENAME);
			if (fi.Exists)
			{
				System.Windows.Forms.Help.ShowHelp(null, CHM_FILENAME, System.Windows.Forms.HelpNavigator.TopicId, topic);
			}
		}

		/// <summary>
		/// Until the user resizes, the width follows the content: the nav panel plus the drop-zone
		/// layer plus 50.
		/// </summary>
		private void Window_LayoutUpdated(object sender, EventArgs e)
		{
			if (m_bSizeChanged == false)
				this.Width = pnlNavHost.ActualWidth + dropZoneLayer.ActualWidth + 50;
		}

		/// <summary>
		/// Size changes before the welcome box, including those caused by the automatic width, are
		/// not counted as user resizes.
		/// </summary>
		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (m_bWelcomeDisplayed == true)
				m_bSizeChanged = true;
		}
	}
}
