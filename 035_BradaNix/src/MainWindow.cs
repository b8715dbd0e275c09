/*
 * Hosts the main form of a diagnostic tool: a grid of tests loaded once from TestRepository, next
 * to a read-only rich-text log that receives test output and errors. The full list is cached in
 * m_allTests, and TestList is the copy currently bound to the grid; loading, clearing and
 * filtering each replace TestList and rebind the grid to the new list. Running tests first
 * prepares the selected rows in turn, stopping at the first failed preparation, then executes them
 * one at a time on the UI thread, writing through a ResultLogger that wraps WriteToLog. Cell
 * clicks, tooltips and the hand cursor all look up rows by indexing TestList with the grid's row
 * index, so the grid must stay bound to TestList. During load a license dialog is shown, and the
 * window closes unless it returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using DiagnosticTest;

namespace BradaNix
{
	/// <summary>
	/// The main window of the diagnostic tool.
	/// </summary>
	public class MainWindow : Form
	{
		/// <summary>
		/// Grid column indices, matching the order the designer adds the columns: Selected 0,
		/// TestName 1, Category 2, Releases 3, Version 4, Options 5, Status 6. Reordering the
		/// designer columns would break the click handling, the initial sort and the cursor check.
		/// </summary>
		const int SELECTION_COLUMN = 0;
		const int CATEGORY_COLUMN = 2;
		const int OPTIONS_COLUMN = 5;

		/// <summary>
		/// Cache of every test, filled on the first read of AllTestList and reused afterwards by
		/// LoadList and FilterList.
		/// </summary>
		List<GridBindingRow> m_allTests;
		IContainer components;

		private DataGridView testGrid;
		private Button clearFilterButton;
		private Button executeButton;
		private RichTextBox resultLog;
		private Label label1;
		private Button filterButton;
		private ToolTip testDescription;
		private Button clipboardButton;
		private ContextMenuStrip resultLogContext;
		private ToolStripMenuItem cut;
		private ToolStripMenuItem copy;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem selectAll;
		private ToolStripMenuItem undo;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem paste;
		private Label label2;
		private LinkLabel selectAllLabel;
		private LinkLabel selectNoneLabel;
		private Label label3;
		private Button clearResultsButton;
		private Button aboutButton;
		private Button helpButton;
		private DataGridViewCheckBoxColumn Selected;
		private DataGridViewTextBoxColumn TestName;
		private DataGridViewTextBoxColumn Category;
		private DataGridViewTextBoxColumn Releases;
		private DataGridViewTextBoxColumn Version;
		private DataGridViewTextBoxColumn Options;
		private DataGridViewTextBoxColumn Status;

		/// <summary>
		/// Default constructor for the MainWindow class.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
			testGrid.AutoGenerateColumns = false;	// We want to control the columns in the form designer.
			// The designer sets TabStop to true on both links; these lines override that so
			// keyboard tabbing skips them.
			selectAllLabel.TabStop = false;
			selectNoneLabel.TabStop = false;
			// Binds an empty list so TestList is non-null before OnLoad fills it.
			ClearList();
			clearFilterButton.Visible = false;
			filterButton.Visible = false;
		}

		/// <summary>
		/// Gets a fully loaded list unfiltered of all tests.
		/// </summary>
		List<GridBindingRow> AllTestList
		{
			get
			{
				// Filled only once; if the TestRepository constructor throws, m_allTests stays
				// null and the next read tries again.
				if (m_allTests == null)
				{
					try
					{
						// Load the entire test list.
						TestRepository testLibrary = new TestRepository();
						// Assigned before the loop, so an exception partway through enumeration
						// leaves the rows added so far in the cache.
						m_allTests = new List<GridBindingRow>();
						foreach (DiagnosticTest.IDiagnosticTest test in testLibrary.DiagnosticTests)
						{
							GridBindingRow gridRow = new GridBindingRow(test);
							m_allTests.Add(gridRow);
						}
					}
					catch (Exception ex)
					{
						// Load failures go to the result log rather than propagating to the
						// caller.
						WriteToLog("Failed to load test library due to exception:");
						WriteException(ex);
					}
				}

				// Return the list.
				return m_allTests;
			}
		}

		/// <summary>
		/// The bound list of tests to be displayed and and potentially executed.
		/// </summary>
		SortableBindingList<GridBindingRow> TestList { get; set; }

		private SplitContainer splitContainer;

		/// <summary>
		/// Initializes the form on load.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// The list is loaded and sorted by Category before base.OnLoad raises the Load event,
			// so the grid is populated when the license dialog appears.
			LoadList();
			DataGridViewColumn categoryColumn = this.testGrid.Columns[CATEGORY_COLUMN];
			this.testGrid.Sort(categoryColumn, ListSortDirection.Ascending);
			base.OnLoad(e);
			using (EulaDialog eulaDialog = new EulaDialog())
			{
				// Any result other than OK, including closing the dialog, closes the main window.
				if (eulaDialog.ShowDialog() != DialogResult.OK)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// Handles click on the "Load" button.
		/// </summary>
		/// <param name="sender">Button sending click</param>
		/// <param name="e">Click event.</param>
		private void loadButton_Click(object sender, EventArgs e)
		{
			LoadList();
		}

		/// <summary>
		/// Handles click on the "Execute" button.
		/// </summary>
		/// <param name="sender">Button sending click</param>
		/// <param name="e">Click event.</param>
		private void executeButton_Click(object sender, EventArgs e)
		{
			ExecuteList();
		}

		/// <summary>
		/// Handles click on the test grid.
		/// </summary>
		/// <param name="sender">Grid sending click</param>
		/// <param name="e">Cell related events.</param>
		private void testList_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// A row index of -1 is the header row, which has no bound item.
			if (e.RowIndex >= 0)
			{
				switch (e.ColumnIndex)
				{
				case SELECTION_COLUMN:
					// EditMode is EditProgrammatically, so the checkbox cell does not toggle
					// itself; the bound Selected property is flipped here and the edit committed
					// so the grid shows the new value.
					GridBindingRow row = TestList[e.RowIndex];
					row.Selected = !row.Selected;
					testGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
					EnableExecuteButtonOnSelections();
					break;
				case OPTIONS_COLUMN:
					// Delegates to the row to show its options for a click on an Options cell.
					TestList[e.RowIndex].ShowOptions();
					break;
				}
			}
		}

		/// <summary>
		/// Handles sorting via clicks on the grid's headers.
		/// </summary>
		/// <param name="sender">Header clicked on.</param>
		/// <param name="e">Mouse related events.</param>
		private void testGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Only header clicks carry row index -1; other cells are ignored.
			if (e.RowIndex == -1)
			{
				SortOrder currentSortingOrder = this.testGrid.SortOrder;
				DataGridViewColumn column = this.testGrid.Columns[e.ColumnIndex];
				// Options is NotSortable in the designer, so clicking its header does nothing.
				if (column.SortMode == DataGridViewColumnSortMode.Automatic)
				{
					ListSortDirection desiredSortDirection = ListSortDirection.Ascending;
					// Maps the grid's current SortOrder to a ListSortDirection; with no sort yet
					// (None) it uses Ascending.
					switch (currentSortingOrder)
					{
					case SortOrder.Ascending:
						desiredSortDirection = ListSortDirection.Ascending;
						break;
					case SortOrder.Descending:
						desiredSortDirection = ListSortDirection.Descending;
						break;
					default:
					case SortOrder.None:
						desiredSortDirection = ListSortDirection.Ascending;
						break;
					}
					this.testGrid.Sort(column, desiredSortDirection);
				}
			}
		}

		/// <summary>
		/// Supplies tooltip for cell when needed at mouse hover.
		/// </summary>
		/// <param name="sender">Grid sending supply request.</param>
		/// <param name="e">Specifics of tooltip needed and to supply to it.</param>
		private void testList_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			// Header cells keep the column's own ToolTipText; data cells show the test's
			// Description.
			if (e.RowIndex >= 0)
			{
				GridBindingRow gridRow = TestList[e.RowIndex];
				e.ToolTipText = gridRow.Description;
			}
		}

		/// <summary>
		/// Handles click on the filter button.
		/// </summary>
		/// <param name="sender">Button sending click</param>
		/// <param name="e">Click event.</param>
		private void filter_Click(object sender, EventArgs e)
		{
			FilterList();
		}

		/// <summary>
		/// Handles click on the put to clipboard button.
		/// </summary>
		/// <param name="sender">Button sending click</param>
		/// <param name="e">Click event.</param>
		private void clipboard_Click(object sender, EventArgs e)
		{
			string resultText = this.resultLog.Text;
			// WriteToLog ends each line with a bare newline, so converting to CR LF gives Windows
			// line breaks when pasted elsewhere.
			Clipboard.SetData(DataFormats.Text, resultText.Replace("\n", "\r\n"));
		}

		/// <summary>
		/// Handles cut on result log via context-click and menu item.
		/// </summary>
		/// <param name="sender">Menu item sending click.</param>
		/// <param name="e">Click event.</param>
		private void cut_Click(object sender, EventArgs e)
		{
			// Select gives the log focus first so the clipboard operation acts on the log.
			this.resultLog.Select();
			this.resultLog.Cut();
		}

		/// <summary>
		/// Handles copy on result log via context-click and menu item.
		/// </summary>
		/// <param name="sender">Menu item sending click.</param>
		/// <param name="e">Click event.</param>
		private void copy_Click(object sender, EventArgs e)
		{
			this.resultLog.Select();
			this.resultLog.Copy();
		}

		/// <summary>
		/// Handles select all on result log via context-click and menu item.
		/// </summary>
		/// <param name="sender">Menu item sending click.</param>
		/// <param name="e">Click event.</param>
		private void selectAll_Click(object sender, EventArgs e)
		{
			this.resultLog.Select();
			this.resultLog.SelectAll();
		}

		/// <summary>
		/// Handles selecting all tests in the test list via link.
		/// </summary>
		/// <param name="sender">Link sending selection.</param>
		/// <param name="e">Click event.</param>
		private void selectAllLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SetAllTestSelection(true);
		}

		/// <summary>
		/// Handles deselecting all tests in the test list via link.
		/// </summary>
		/// <param name="sender">Link sending deselection.</param>
		/// <param name="e">Click event.</param>
		private void selectNoneLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SetAllTestSelection(false);
		}

		/// <summary>
		/// Handles clearing of results log via button.
		/// </summary>
		/// <param name="sender">Button sending click.</param>
		/// <param name="e">Click event.</param>
		private void clear_Click(object sender, EventArgs e)
		{
			this.resultLog.Clear();
		}

		/// <summary>
		/// Handles request for help via button.
		/// </summary>
		/// <param name="sender">Button sending click.</param>
		/// <param name="e">Click event.</param>
		private void helpButton_Click(object sender, EventArgs e)
		{
			string path = AppDomain.CurrentDomain.BaseDirectory;
			// The help file is looked up next to the executable, not in the current working
			// directory.
			Help.ShowHelp(this.helpButton, Path.Combine(path, "SELSAVELHelp.chm"));
		}

		/// <summary>
		/// Handles request for about box via button.
		/// </summary>
		/// <param name="sender">Button sending click.</param>
		/// <param name="e">Click event.</param>
		private void aboutButton_Click(object sender, EventArgs e)
		{
			using (AboutBox aboutBox = new AboutBox())
			{
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

				// The about box's current text acts as a format template: it is read, filled with
				// product name and file version via string.Format, then written back.
				string testsLibraryVersion = aboutBox.TestsLibraryVersion;
				try
				{
					// Locating the test library can throw; the about box then shows a failure
					// message instead and the details are logged.
					FileVersionInfo testFileVersionInfo = FileVersionInfo.GetVersionInfo(TestRepository.TestsLibraryAssembly.Location);
					testsLibraryVersion = string.Format(testsLibraryVersion, testFileVersionInfo.ProductName, testFileVersionInfo.FileVersion);
				}
				catch (Exception ex)
				{
					testsLibraryVersion = "Failed to load test library!";
					WriteToLog("Failed to load test library due to exception:");
					WriteException(ex);
				}

				string mainVersion = aboutBox.MainVersion;
				string copyrightText = aboutBox.CopyrightText;
				aboutBox.MainVersion = string.Format(mainVersion, versionInfo.ProductName, versionInfo.FileVersion);
				aboutBox.TestsLibraryVersion = testsLibraryVersion;
				aboutBox.CopyrightText = string.Format(copyrightText, versionInfo.LegalCopyright);

				aboutBox.ShowDialog();
			}
		}

		/// <summary>
		/// Handles position of mouse movement to change cursor when over test grid.
		/// </summary>
		/// <param name="sender">Test grid mouse is moving over.</param>
		/// <param name="e">Movement related events.</param>
		private void testGrid_MouseMove(object sender, MouseEventArgs e)
		{
			// HitTest maps mouse coordinates to a grid cell; the row index is used only when Type
			// is Cell, so it is a valid data row.
			DataGridView.HitTestInfo hitInfo = this.testGrid.HitTest(e.X, e.Y);
			// The hand cursor appears only over Options cells whose test actually has options,
			// matching what a click there does.
			if (hitInfo.Type == DataGridViewHitTestType.Cell && hitInfo.ColumnIndex == OPTIONS_COLUMN && this.TestList[hitInfo.RowIndex].HasOptions)
			{
				Cursor.Current = Cursors.Hand;
			}
			else
			{
				Cursor.Current = Cursors.Arrow;
			}
		}

		/// <summary>
		/// Sets selection for all tests.
		/// </summary>
		/// <param name="selection">True to select, false to unselect.</param>
		void SetAllTestSelection(bool selection)
		{
			// Sets the flag on the bound row objects directly; Refresh then repaints the grid so
			// every checkbox reflects the change.
			foreach (GridBindingRow test in this.TestList)
			{
				test.Selected = selection;
			}
			this.EnableExecuteButtonOnSelections();
			this.testGrid.Refresh();
		}

		/// <summary>
		/// Enables or disables the execute button based on if any tests are selected.
		/// </summary>
		void EnableExecuteButtonOnSelections()
		{
			// True when at least one row in the current TestList is selected; an empty list leaves
			// the button disabled.
			this.executeButton.Enabled = this.TestList.FirstOrDefault(x => x.Selected) != null;
		}

		/// <summary>
		/// Clears the test selection list.
		/// </summary>
		private void ClearList()
		{
			// Create a shell test list to populate.
			this.TestList = new SortableBindingList<GridBindingRow> ();

			// Show the list in data grid.
			this.testGrid.DataSource = this.TestList;
		}

		/// <summary>
		/// Loads the test selection list.
		/// </summary>
		private void LoadList()
		{
			// Start with the full test list.
			this.TestList = new SortableBindingList<GridBindingRow>(AllTestList);

			// Show the list in data grid.
			this.testGrid.DataSource = this.TestList;
		}

		/// <summary>
		/// Executes the selected tests in the selection list.
		/// </summary>
		private void ExecuteList()
		{
			// Disable execution while it is running.
			executeButton.Enabled = false;
			try
			{
				// Add a spacer.
				WriteToLog("");
				WriteToLog("Test Execution Started: " + DateTime.Now.ToString() + " ");
				DiagnosticTest.ResultLogger resultLogger = new ResultLogger(WriteToLog);
				// A deferred query, so each foreach below re-reads the Selected flags of the
				// current TestList.
				IEnumerable<GridBindingRow> selectedTests = this.TestList.Where(t => t.Selected);

				// Execute Prepare needed to get needed choices and inputs.
				foreach (GridBindingRow selectedTest in selectedTests)
				{
					// Every selected test is prepared before any test runs; a false result logs
					// the failure and returns without executing anything, and the finally block
					// still re-enables the button.
					if (!selectedTest.PrepareToExecute(resultLogger))
					{
						WriteToLog(selectedTest.Name + " preparation failed.");
						return;
					}
				}

				// Execute each of the selected diagnostics.
				foreach (GridBindingRow selectedTest in selectedTests)
				{
					// Spacer before each diagnostic.
					WriteToLog("------------------------------------------------------------------------------------------");
					WriteToLog("*** " + selectedTest.Name + " ***");
					// Running is set around each execution and the grid refreshed so the Status
					// column can show progress during the synchronous run.
					selectedTest.Running = true;
					this.testGrid.Refresh();
					// Per-test exceptions are logged and the loop continues with the next test.
					try
					{
						selectedTest.Execute(resultLogger);
					}
					catch (Exception ex)
					{
						WriteToLog(string.Format("Exception while executing test {0}:", selectedTest.Name));
						WriteException(ex);
					}
					selectedTest.Running = false;
					this.testGrid.Refresh();
				}

				// Add a spacer at the end of the results.
				WriteToLog("");
				WriteToLog("------------------------------------------------------------------------------------------");
				WriteToLog("");
				WriteToLog("Test Execution Complete: " + DateTime.Now.ToString());
				WriteToLog("");
				WriteToLog("******************************************************************************************");
				WriteToLog("");
			}
			catch (Exception ex)
			{
				// Anything thrown outside a single test's execution, such as a failing
				// preparation, is reported in a message box instead of the log.
				MessageBox.Show(string.Format("Exception while loading grid: {0}\n Stacktrace: {1}", ex.Message, ex.StackTrace));
			}
			finally
			{
				// Re-enabled on every exit path, whether or not any test is still selected.
				executeButton.Enabled = true;
			}
		}

		/// <summary>
		/// Modifies the currently loaded list of tests to filter out based on filter dialog.
		/// </summary>
		private void FilterList()
		{
			// Dialog choices are built from the full list, so every value across all tests is
			// offered.
			FilterDialog filterDialog = new FilterDialog();

			SortedList<string, string> categories = new SortedList<string,string> ();
			SortedList<string, string> releases = new SortedList<string, string> ();
			SortedList<string, string> products = new SortedList<string, string> ();
			SortedList<string, string> operatingSystems = new SortedList<string, string> ();

			// Get all the choices and fill the filter dialog.
			LoadList();
			// LoadList first resets TestList to every test, so each filter starts from the
			// unfiltered list rather than from a previous filter's result.
			foreach (GridBindingRow test in this.TestList)
			{
				// Category is a single string, so it is wrapped in a one-element array to reuse
				// the same helper.
				AddEnumerationToSortedList(new string[] { test.Category }, categories);
				AddEnumerationToSortedList(test.Releases, releases);
				AddEnumerationToSortedList(test.Products, products);
				AddEnumerationToSortedList(test.OperatingSystems, operatingSystems);
			}
			filterDialog.SetCategories(categories.Values);
			filterDialog.SetReleases(releases.Values);
			filterDialog.SetProducts(products.Values);
			filterDialog.SetOperatingSystems(operatingSystems.Values);

			// Supply filter dialog and show it.
			if (filterDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Filter for each of the categories supplied.
				FilterUsingCategories(filterDialog.includeCategories);
				// The four filters run in sequence, each narrowing the previous result, so
				// dimensions combine with AND while values within one dimension combine with OR.
				// Example: categories {A} and releases {R1} keep only tests in category A that
				// list R1 among their releases.
				FilterUsingReleases(filterDialog.includeReleases);
				FilterUsingProducts(filterDialog.includeProducts);
				FilterUsingOperatingSystems(filterDialog.includeOperatingSystems);

				// Fill the test grid with these results.
				this.testGrid.Refresh();
			}
		}

		/// <summary>
		/// Writes a string to the log window.
		/// </summary>
		/// <param name="line">String to write.</param>
		private void WriteToLog(string line)
		{
			// Each line is appended with a bare newline, then the caret is scrolled into view so
			// the latest line stays visible.
			this.resultLog.AppendText(line);
			this.resultLog.AppendText("\n");
			this.resultLog.ScrollToCaret();
			// Refresh repaints right away, since tests run synchronously on the UI thread and the
			// log would otherwise not update until the run ends.
			this.resultLog.Refresh();
		}

		/// <summary>
		/// Writes an exception to the log window.
		/// </summary>
		/// <param name="ex"></param>
		protected void WriteException(Exception ex)
		{
			// Recurses through the InnerException chain, logging message and stack trace for each
			// level under an inner-exception marker.
			WriteToLog("Exception: " + ex.Message);
			WriteToLog(ex.StackTrace);
			if (ex.InnerException != null)
			{
				WriteToLog("--- Inner Exception:");
				WriteException(ex.InnerException);
			}
		}

		/// <summary>
		/// Gets all possible values of an enumeration and adds them to a sorted list.
		/// </summary>
		/// <param name="enumerable">Enumeration to get all possible values of.</param>
		/// <param name="list">List to add unique possible values.</param>
		void AddEnumerationToSortedList(IEnumerable<string> enumerable, SortedList<string, string> list)
		{
			// The sorted list is keyed by the value itself, which removes duplicates and orders
			// values by key. Example: inputs B, A, B leave Values A, B.
			foreach (string strValue in enumerable)
			{
				if (!list.ContainsKey(strValue))
				{
					list.Add(strValue, strValue);
				}
			}
		}

		/// <summary>
		/// Filters the current test list using categories to include.
		/// </summary>
		/// <param name="categories">List of categories to include tests for.</param>
		void FilterUsingCategories(IList<string> categories)
		{
			// An empty selection means no restriction on this dimension, so TestList and the grid
			// are left as they are.
			if (categories.Count > 0)
			{
				// Walk all the list and search for matches.
				SortableBindingList<GridBindingRow> filteredList = new SortableBindingList<GridBindingRow>();
				foreach (GridBindingRow gridItem in this.TestList)
				{
					if (categories.Contains(gridItem.Category))
					{
						filteredList.Add(gridItem);
					}
				}
				// The filtered list replaces TestList and is rebound so grid row indices keep
				// matching TestList indices.
				this.TestList = filteredList;
				this.testGrid.DataSource = filteredList;
			}
		}

		/// <summary>
		/// Filters the current test list using releases to include.
		/// </summary>
		/// <param name="releases">List of releases to include tests for.</param>
		void FilterUsingReleases(IList<string> releases)
		{
			if (releases.Count > 0)
			{
				// Walk all the list and search for matches.
				SortableBindingList<GridBindingRow> filteredList = new SortableBindingList<GridBindingRow>();
				foreach (GridBindingRow gridItem in this.TestList)
				{
					// The break stops at the first matching release, so a test with several
					// selected releases is added only once.
					foreach (string gridItemRelease in gridItem.Releases)
					{
						if (releases.Contains(gridItemRelease))
						{
							filteredList.Add(gridItem);
							break;
						}
					}
				}
				this.TestList = filteredList;
				this.testGrid.DataSource = filteredList;
			}
		}

		/// <summary>
		/// Filters the current test list using products to include.
		/// </summary>
		/// <param name="products">List of products to include test for.</param>
		void FilterUsingProducts(IList<string> products)
		{
			if (products.Count > 0)
			{
				// Walk all the list and search for matches.
				SortableBindingList<GridBindingRow> filteredList = new SortableBindingList<GridBindingRow>();
				foreach (GridBindingRow gridItem in this.TestList)
				{
					// The break stops at the first matching product, so a test is added at most
					// once.
					foreach (string gridItemProduct in gridItem.Products)
					{
						if (products.Contains(gridItemProduct))
						{
							filteredList.Add(gridItem);
							break;
						}
					}
				}
				this.TestList = filteredList;
				this.testGrid.DataSource = filteredList;
			}
		}

		/// <summary>
		/// Filters the current test list using operating systems to include.
		/// </summary>
		/// <param name="operatingSystems">List of operating systems to include test for.</param>
		void FilterUsingOperatingSystems(IList<string> operatingSystems)
		{
			if (operatingSystems.Count > 0)
			{
				// Walk all the list and search for matches.
				SortableBindingList<GridBindingRow> filteredList = new SortableBindingList<GridBindingRow>();
				foreach (GridBindingRow gridItem in this.TestList)
				{
					// The break stops at the first matching operating system, so a test is added
					// at most once.
					foreach (string gridItemOperatingSystem in gridItem.OperatingSystems)
					{
						if (operatingSystems.Contains(gridItemOperatingSystem))
						{
							filteredList.Add(gridItem);
							break;
						}
					}
				}
				this.TestList = filteredList;
				this.testGrid.DataSource = filteredList;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components holds the context menu and tooltip created in InitializeComponent; they
			// are disposed only on an explicit Dispose call, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWindow));
            this.testGrid = new DataGridView();
            this.Selected = new DataGridViewCheckBoxColumn();
            this.TestName = new DataGridViewTextBoxColumn();
            this.Category = new DataGridViewTextBoxColumn();
            this.Releases = new DataGridViewTextBoxColumn();
            this.Version = new DataGridViewTextBoxColumn();
            this.Options = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.clearFilterButton = new Button();
            this.executeButton = new Button();
            this.resultLog = new RichTextBox();
            this.resultLogContext = new ContextMenuStrip(this.components);
            this.undo = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.cut = new ToolStripMenuItem();
            this.copy = new ToolStripMenuItem();
            this.paste = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.selectAll = new ToolStripMenuItem();
            this.label1 = new Label();
            this.filterButton = new Button();
            this.testDescription = new ToolTip(this.components);
            this.clipboardButton = new Button();
            this.label2 = new Label();
            this.selectAllLabel = new LinkLabel();
            this.selectNoneLabel = new LinkLabel();
            this.label3 = new Label();
            this.clearResultsButton = new Button();
            this.aboutButton = new Button();
            this.helpButton = new Button();
            this.splitContainer = new SplitContainer();
            ((ISupportInitialize)(this.testGrid)).BeginInit();
            this.resultLogContext.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // testGrid
            // 
            this.testGrid.AllowUserToAddRows = false;
            this.testGrid.AllowUserToDeleteRows = false;
            this.testGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.LightCyan;
            this.testGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.testGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.testGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.testGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.testGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.testGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.Selected,
            this.TestName,
            this.Category,
            this.Releases,
            this.Version,
            this.Options,
            this.Status});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.testGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.testGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.testGrid.Location = new Point(15, 29);
            this.testGrid.MultiSelect = false;
            this.testGrid.Name = "testGrid";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.testGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.testGrid.RowHeadersVisible = false;
            this.testGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.testGrid.Size = new Size(655, 240);
            this.testGrid.StandardTab = true;
            this.testGrid.TabIndex = 6;
            this.testGrid.CellContentClick += new DataGridViewCellEventHandler(this.testList_CellContentClick);
            this.testGrid.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.testList_CellToolTipTextNeeded);
            this.testGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.testGrid_ColumnHeaderMouseClick);
            this.testGrid.MouseMove += new MouseEventHandler(this.testGrid_MouseMove);
            // 
            // Selected
            // 
            this.Selected.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Selected.DataPropertyName = "Selected";
            this.Selected.FillWeight = 40F;
            this.Selected.HeaderText = "Run";
            this.Selected.Name = "Selected";
            this.Selected.ToolTipText = "Select test to be executed";
            this.Selected.Width = 40;
            // 
            // TestName
            // 
            this.TestName.DataPropertyName = "Name";
            this.TestName.FillWeight = 84.25532F;
            this.TestName.HeaderText = "Name";
            this.TestName.Name = "TestName";
            this.TestName.ReadOnly = true;
            this.TestName.ToolTipText = "Name of test";
            // 
            // Category
            // 
            this.Category.DataPropertyName = "Category";
            this.Category.FillWeight = 72.21885F;
            this.Category.HeaderText = "Category";
            this.Category.Name = "Category";
            this.Category.ReadOnly = true;
            this.Category.ToolTipText = "Category of test";
            // 
            // Releases
            // 
            this.Releases.DataPropertyName = "DisplayReleases";
            this.Releases.FillWeight = 75F;
            this.Releases.HeaderText = "Supported Releases";
            this.Releases.Name = "Releases";
            this.Releases.ReadOnly = true;
            this.Releases.ToolTipText = "Supported releases for test";
            // 
            // Version
            // 
            this.Version.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Version.DataPropertyName = "Version";
            this.Version.FillWeight = 60F;
            this.Version.HeaderText = "Version";
            this.Version.Name = "Version";
            this.Version.ReadOnly = true;
            this.Version.ToolTipText = "Version of test";
            this.Version.Width = 67;
            // 
            // Options
            // 
            this.Options.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Options.DataPropertyName = "Options";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = Color.Blue;
            this.Options.DefaultCellStyle = dataGridViewCellStyle5;
            this.Options.FillWeight = 70F;
            this.Options.HeaderText = "Options";
            this.Options.Name = "Options";
            this.Options.ReadOnly = true;
            this.Options.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Options.Width = 49;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Status.DataPropertyName = "Status";
            this.Status.FillWeight = 36.10942F;
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.ToolTipText = "Execution status of test";
            this.Status.Width = 80;
            // 
            // clearFilterButton
            // 
            this.clearFilterButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.clearFilterButton.Location = new Point(128, 274);
            this.clearFilterButton.Name = "clearFilterButton";
            this.clearFilterButton.Size = new Size(75, 23);
            this.clearFilterButton.TabIndex = 3;
            this.clearFilterButton.TabStop = false;
            this.clearFilterButton.Text = "Clear Filter";
            this.clearFilterButton.UseVisualStyleBackColor = true;
            this.clearFilterButton.Click += new EventHandler(this.loadButton_Click);
            // 
            // executeButton
            // 
            this.executeButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.executeButton.Location = new Point(13, 274);
            this.executeButton.Name = "executeButton";
            this.executeButton.Size = new Size(109, 23);
            this.executeButton.TabIndex = 0;
            this.executeButton.Text = "Run Selected Tests";
            this.executeButton.UseVisualStyleBackColor = true;
            this.executeButton.Click += new EventHandler(this.executeButton_Click);
            // 
            // resultLog
            // 
            this.resultLog.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.resultLog.ContextMenuStrip = this.resultLogContext;
            this.resultLog.DetectUrls = false;
            this.resultLog.Location = new Point(13, 27);
            this.resultLog.Name = "resultLog";
            this.resultLog.ReadOnly = true;
            this.resultLog.Size = new Size(655, 225);
            this.resultLog.TabIndex = 1;
            this.resultLog.Text = "";
            // 
            // resultLogContext
            // 
            this.resultLogContext.Items.AddRange(new ToolStripItem[] {
            this.undo,
            this.toolStripSeparator2,
            this.cut,
            this.copy,
            this.paste,
            this.toolStripSeparator1,
            this.selectAll});
            this.resultLogContext.Name = "resultLogContext";
            this.resultLogContext.Size = new Size(123, 126);
            // 
            // undo
            // 
            this.undo.Enabled = false;
            this.undo.Name = "undo";
            this.undo.Size = new Size(122, 22);
            this.undo.Text = "Undo";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(119, 6);
            // 
            // cut
            // 
            this.cut.Enabled = false;
            this.cut.Name = "cut";
            this.cut.Size = new Size(122, 22);
            this.cut.Text = "Cut";
            this.cut.Click += new EventHandler(this.cut_Click);
            // 
            // copy
            // 
            this.copy.Name = "copy";
            this.copy.Size = new Size(122, 22);
            this.copy.Text = "Copy";
            this.copy.Click += new EventHandler(this.copy_Click);
            // 
            // paste
            // 
            this.paste.Enabled = false;
            this.paste.Name = "paste";
            this.paste.Size = new Size(122, 22);
            this.paste.Text = "Paste";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(119, 6);
            // 
            // selectAll
            // 
            this.selectAll.Name = "selectAll";
            this.selectAll.Size = new Size(122, 22);
            this.selectAll.Text = "Select All";
            this.selectAll.Click += new EventHandler(this.selectAll_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(10, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(61, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Result Log:";
            // 
            // filterButton
            // 
            this.filterButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.filterButton.Location = new Point(209, 274);
            this.filterButton.Name = "filterButton";
            this.filterButton.Size = new Size(75, 23);
            this.filterButton.TabIndex = 4;
            this.filterButton.TabStop = false;
            this.filterButton.Text = "Specify Filter";
            this.filterButton.UseVisualStyleBackColor = true;
            this.filterButton.Click += new EventHandler(this.filter_Click);
            // 
            // testDescription
            // 
            this.testDescription.AutomaticDelay = 300;
            this.testDescription.ToolTipIcon = ToolTipIcon.Info;
            // 
            // clipboardButton
            // 
            this.clipboardButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.clipboardButton.Location = new Point(13, 258);
            this.clipboardButton.Name = "clipboardButton";
            this.clipboardButton.Size = new Size(109, 23);
            this.clipboardButton.TabIndex = 2;
            this.clipboardButton.Text = "Copy to Clipboard";
            this.clipboardButton.UseVisualStyleBackColor = true;
            this.clipboardButton.Click += new EventHandler(this.clipboard_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 11);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0, 13);
            this.label2.TabIndex = 9;
            // 
            // selectAllLabel
            // 
            this.selectAllLabel.AutoSize = true;
            this.selectAllLabel.BackColor = Color.Transparent;
            this.selectAllLabel.Location = new Point(61, 13);
            this.selectAllLabel.Name = "selectAllLabel";
            this.selectAllLabel.Size = new Size(21, 13);
            this.selectAllLabel.TabIndex = 4;
            this.selectAllLabel.TabStop = true;
            this.selectAllLabel.Text = "All,";
            this.selectAllLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.selectAllLabel_LinkClicked);
            // 
            // selectNoneLabel
            // 
            this.selectNoneLabel.AutoSize = true;
            this.selectNoneLabel.BackColor = Color.Transparent;
            this.selectNoneLabel.Location = new Point(79, 13);
            this.selectNoneLabel.Name = "selectNoneLabel";
            this.selectNoneLabel.Size = new Size(33, 13);
            this.selectNoneLabel.TabIndex = 5;
            this.selectNoneLabel.TabStop = true;
            this.selectNoneLabel.Text = "None";
            this.selectNoneLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.selectNoneLabel_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(12, 13);
            this.label3.Name = "label3";
            this.label3.Size = new Size(43, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Select: ";
            // 
            // clearResultsButton
            // 
            this.clearResultsButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.clearResultsButton.Location = new Point(128, 258);
            this.clearResultsButton.Name = "clearResultsButton";
            this.clearResultsButton.Size = new Size(75, 23);
            this.clearResultsButton.TabIndex = 3;
            this.clearResultsButton.Text = "Clear";
            this.clearResultsButton.UseVisualStyleBackColor = true;
            this.clearResultsButton.Click += new EventHandler(this.clear_Click);
            // 
            // aboutButton
            // 
            this.aboutButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.aboutButton.Location = new Point(593, 258);
            this.aboutButton.Name = "aboutButton";
            this.aboutButton.Size = new Size(75, 23);
            this.aboutButton.TabIndex = 8;
            this.aboutButton.TabStop = false;
            this.aboutButton.Text = "About";
            this.aboutButton.UseVisualStyleBackColor = true;
            this.aboutButton.Click += new EventHandler(this.aboutButton_Click);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.helpButton.Location = new Point(511, 258);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new Size(75, 23);
            this.helpButton.TabIndex = 7;
            this.helpButton.TabStop = false;
            this.helpButton.Text = "Help";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new EventHandler(this.helpButton_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = Color.Transparent;
            this.splitContainer.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.FixedPanel = FixedPanel.Panel1;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.MinimumSize = new Size(300, 200);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.label3);
            this.splitContainer.Panel1.Controls.Add(this.selectAllLabel);
            this.splitContainer.Panel1.Controls.Add(this.selectNoneLabel);
            this.splitContainer.Panel1.Controls.Add(this.filterButton);
            this.splitContainer.Panel1.Controls.Add(this.testGrid);
            this.splitContainer.Panel1.Controls.Add(this.clearFilterButton);
            this.splitContainer.Panel1.Controls.Add(this.executeButton);
            this.splitContainer.Panel1MinSize = 140;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.label1);
            this.splitContainer.Panel2.Controls.Add(this.aboutButton);
            this.splitContainer.Panel2.Controls.Add(this.helpButton);
            this.splitContainer.Panel2.Controls.Add(this.clipboardButton);
            this.splitContainer.Panel2.Controls.Add(this.clearResultsButton);
            this.splitContainer.Panel2.Controls.Add(this.resultLog);
            this.splitContainer.Panel2MinSize = 50;
            this.splitContainer.Size = new Size(684, 614);
            this.splitContainer.SplitterDistance = 307;
            this.splitContainer.TabIndex = 15;
            this.splitContainer.TabStop = false;
            // 
            // MainWindow
            // 
            this.AcceptButton = this.executeButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(684, 614);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.label2);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(400, 350);
            this.Name = "MainWindow";
            this.Text = "Contoso Advisor Diagnostic Tool";
            ((ISupportInitialize)(this.testGrid)).EndInit();
            this.resultLogContext.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
