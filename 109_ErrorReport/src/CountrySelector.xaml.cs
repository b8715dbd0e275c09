/*
 * Dialog that reads a tab-separated forms table from Forms.txt and lets the user choose a filing
 * type, a federal or state form list, a form and an AUF file, then returns those choices as a
 * dictionary. The constructor loads the table once. FormsToDisplay filters the table by state code
 * into the form combo. The combo's selection handler sets FormName and FormDescription, which
 * getResults later reads along with the combo and path texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace ErrorReport
{
    /// <summary>
    /// One row of Forms.txt, filled by LoadFormsTxt from tab-separated columns in the order the
    /// properties are declared.
    /// </summary>
    internal class FileData
    {
        public string FormName { get; set; }
        public string DisplayName { get; set; }
        public string State { get; set; }
        public string FormType { get; set; }
        public string ModifyDate { get; set; }
        public string PaymentForm { get; set; }
        public string ReportPeriod { get; set; }
        public string DataBreakout { get; set; }
        public string Description {  get; set; }
    }
    /// <summary>
    /// CountrySelector.xaml 的交互逻辑
    /// </summary>
    public partial class CountrySelector : System.Windows.Window
    {

        /// <summary>
        /// Returns the keys FilingType, Country, FormName and AUF. FormName comes from the
        /// dependency property that the form-selection handler last set, not from a control.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> getResults()
        {
            Dictionary<string, string> results  = new Dictionary<string,string>();
            results["FilingType"] = cmbFilingType.Text;
            results["Country"] = cmbCountry.Text;
            results["FormName"] = this.FormName;
            results["AUF"] = AufPath.Text;           
            return results;
        }

        public string FormDescription
        {
            get { return (string)GetValue(FormDescriptionProperty); }
            set { SetValue(FormDescriptionProperty, value); }
        }
        /// <summary>
        /// Defaults to an empty string until a form is selected.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FormDescriptionProperty =
            System.Windows.DependencyProperty.Register("FormDescription", typeof(string), typeof(CountrySelector), new System.Windows.PropertyMetadata(""));
        public string FormName
        {
            get { return (string)GetValue(FormNameProperty); }
            set { SetValue(FormNameProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty FormNameProperty =
            System.Windows.DependencyProperty.Register("FormName", typeof(string), typeof(CountrySelector), new System.Windows.PropertyMetadata(""));
        /// <summary>
        /// The whole parsed table, kept for the lifetime of the dialog and searched by every list
        /// and selection method.
        /// </summary>
        private System.Collections.Generic.List<FileData> FormsTxt = new List<FileData>();
        private System.Collections.ObjectModel.ObservableCollection<string> DisplayList = new System.Collections.ObjectModel.ObservableCollection<string>();
        private System.Collections.ObjectModel.ObservableCollection<string> States = new System.Collections.ObjectModel.ObservableCollection<string>();
        private System.Collections.ObjectModel.ObservableCollection<string> eins = new System.Collections.ObjectModel.ObservableCollection<string>();
        /// <summary>
        /// Supplies the initial form name and the initial AUF path used by the constructor.
        /// </summary>
        private FilePathsFunction FilePath = new FilePathsFunction();
        public CountrySelector()
        {
            // The table is loaded before InitializeComponent, so it is already filled if the
            // markup raises selection events while the controls are created.
            LoadFormsTxt();
            InitializeComponent();
            // Lets markup bindings reach FormDescription and FormName on this window.
            this.DataContext = this;
            string form = FilePath.FormName();
            // Builds the distinct state codes other than FE, in the order they first appear in the
            // file. The state list stays disabled until the state option is checked.
            States = new System.Collections.ObjectModel.ObservableCollection<string>(FormsTxt.Where(f => f.State != "FE").Select(f => f.State).Distinct());
            StateList.ItemsSource = States;
            StateList.IsEnabled = false;
            // An empty initial form name shows the federal (FE) list.
            if (form == "")
            {
                FormsToDisplay("FE");
            }
            else
            {
                // The saved form name is matched to the first row with that name. With no match
                // the federal list is shown instead.
                FileData f = FormsTxt.FirstOrDefault(d => d.FormName == form);
                if (f == null)
                {
                    FormsToDisplay("FE");
                }
                else
                {
                    FormsToDisplay(f.State);
                    // Selecting by display name replaces the first-item selection that
                    // FormsToDisplay made.
                    FormSelection.SelectedItem = f.DisplayName;
                }
            }
            AufPath.Text = FilePath.AufFile();
        }

        private void BtnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (cmbFilingType.Text != "")
            {
                // Setting DialogResult closes the dialog. It is true only when a filing type has
                // been entered.
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
        }

        private void btnSelect_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "AUF File| *.Auf";
            openFileDialog.Title = "Select AUF File";
            bool? result = openFileDialog.ShowDialog();
            bool dialogSuccessful = true;
            // ShowDialog returns a nullable bool, and only true updates the path. Cancelling keeps
            // the current AUF path.
            if (result == dialogSuccessful)
            {
                AufPath.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Reads Forms.txt from the current working directory. Each line must have at least nine
        /// tab-separated fields, and any fields after the ninth are ignored.
        /// </summary>
        private void LoadFormsTxt()
        {
            FormsTxt.Clear();
            foreach (string line in File.ReadLines("Forms.txt"))
            {
                FileData data = new FileData();
                string[] parts = line.Split('\t');
                data.FormName = parts[0];
                data.DisplayName = parts[1];
                data.State = parts[2];
                data.FormType = parts[3];
                data.ModifyDate = parts[4];
                data.PaymentForm = parts[5];
                data.ReportPeriod = parts[6];
                data.DataBreakout = parts[7];
                data.Description = parts[8];
                FormsTxt.Add(data);
            }
        }

        /// <summary>
        /// Shows the display names of the rows with the given state code, sorted alphabetically,
        /// and selects the first one. For example, names B and A show as A, B with A selected,
        /// which raises the form selection handler. When no rows match, the list is empty and
        /// nothing is selected.
        /// </summary>
        private void FormsToDisplay(string State)
        {
            DisplayList = new System.Collections.ObjectModel.ObservableCollection<string>(FormsTxt.Where(f => f.State == State).OrderBy(f => f.DisplayName).Select(f => f.DisplayName));
            FormSelection.ItemsSource = DisplayList;
            FormSelection.SelectedIndex = 0;
        }

        /// <summary>
        /// Enables the state list. If no state is selected yet, it selects the first state instead
        /// of refreshing the form list.
        /// </summary>
        private void StateIsChecked_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            StateList.IsEnabled = true;
            string SelectedState = StateList.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(SelectedState))
            {
                StateList.SelectedIndex = 0;
            }
            else FormsToDisplay(SelectedState);
        }

        private void FedIsChecked_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Does nothing until initialization has finished, so a Checked event raised during
            // InitializeComponent does not reach the lists.
            if (!IsInitialized) return;
            StateList.IsEnabled = false;
            FormsToDisplay("FE");
        }

        private void FormSelection_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Null occurs when the list is empty or the selection is cleared, and the previous
            // description and name are then kept.
            if (FormSelection.SelectedItem != null)
            {
                string DisplayName = FormSelection.SelectedItem.ToString();
                // Looks up the row by display name, so display names are expected to be unique
                // across the table.
                FileData f = FormsTxt.SingleOrDefault(t => t.DisplayName == DisplayName);
                this.FormDescription = f.Description;
                FormName = f.FormName;
            }
        }

        private void CmbFilingType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Assumes the combo's items are ComboBoxItem objects with string content. "New"
            // enables the AUF, federal/state and form rows and disables the country row, and any
            // other choice does the reverse.
            if ((((sender as ComboBox).SelectedItem as ComboBoxItem).Content as string) == "New")
            {
                rowAufSelection.IsEnabled = true;
                rowFedState.IsEnabled = true;
                rowFormSelection.IsEnabled = true;
                rowCountry.IsEnabled = false;
            }
            else
            {
                rowAufSelection.IsEnabled = false; 
                rowFedState.IsEnabled = false;
                rowFormSelection.IsEnabled=false;
                rowCountry.IsEnabled=true;
            }
        }
    }
}
