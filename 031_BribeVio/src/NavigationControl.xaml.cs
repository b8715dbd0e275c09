/*
 * Shows a form one page at a time by setting the field layer's DataContext to the current page,
 * and keeps the list view row whose Tin matches that page selected and in view. Initialize must
 * run first; it stores the form, field layer and list view and opens page 1 if there are any
 * pages. Every move, from the buttons, the page box, SelectedTin or the search, goes through
 * _gotoPage, which updates the 1-based current page, the button states, the page box and the list
 * selection. The employee search keeps a cached, sorted list of matching page numbers and a cursor
 * into it, and each Go shows the next hit. Editing any search box marks that cache stale.
 */
using Bratalin.NuForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for NavigationControl.xaml
    /// </summary>
	public partial class NavigationControl : UserControl
    {
        Bratalin.NuForms.Form m_form;
        W2_FieldLayer m_fieldLayer;
        ListView m_listView;
        /// <summary>
        /// 1-based number of the page shown; 0 means no page has been shown yet, which SelectedTin
        /// and the Enter handler check for.
        /// </summary>
        int m_currentPageNumber;
        /// <summary>
        /// Page numbers from the last search, in ascending order; rebuilt only when m_queryChanged
        /// is set.
        /// </summary>
        List<int> m_searchResults;
        bool m_queryChanged;
        /// <summary>
        /// Position in m_searchResults of the next hit to show; wraps back to 0 after the last one.
        /// </summary>
        int m_queryIndex;

        #region Constructor and Initializer

        public NavigationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Navigation and search read m_form, so this must run before them. With no pages the field
        /// layer is cleared and m_currentPageNumber stays 0.
        /// </summary>
        public void Initialize(Form form, W2_FieldLayer fieldLayer, ListView listView)
        {
            m_form = form;
            m_fieldLayer = fieldLayer;
            m_listView = listView;
            lblPageCount.Text = m_form.FormPages.Count.ToString();

            if (m_form.FormPages.Count > 0)
            {
                _gotoPage(1);
            }
            else
            {
                m_fieldLayer.DataContext = null;
            }
        }

        #endregion

        #region Enable Interface

        private void _enableInterface()
        {
		    // Back and First are enabled only past page 1, Next and Last only before the last
		    // page; e.g. on page 5 of 5, Next and Last are off.
		    cmdBack.IsEnabled = m_currentPageNumber > 1;
		    cmdFirst.IsEnabled = m_currentPageNumber > 1;

		    cmdLast.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
		    cmdNext.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
        }

        #endregion

        #region Navigation Methods

        private void cmdFirst_Click(object sender, RoutedEventArgs e)
        {
            _gotoPage(1);
        }

        private void _gotoPage(int pageNumber)
        {
            m_currentPageNumber = pageNumber;
            // FormPages is 0-based while page numbers are 1-based, hence the minus one.
            m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];

            _enableInterface();

		    txtPageNumber.Text = m_currentPageNumber.ToString();
		    
            // Picks the list row whose Tin column equals the shown page's SSN value, so the list
            // follows the page.
            m_listView.SelectedItem = m_listView.Items.OfType<GridRow>().Where(r => r.ColumnValues["Tin"] == SelectedTin).First();
            m_listView.ScrollIntoView(m_listView.SelectedItem);
        }

        private void cmdBack_Click(object sender, RoutedEventArgs e)
        {
            _gotoPage(m_currentPageNumber - 1);
        }

        private void cmdNext_Click(object sender, RoutedEventArgs e)
        {
            _gotoPage(m_currentPageNumber + 1);
        }

        private void cmdLast_Click(object sender, RoutedEventArgs e)
        {
            _gotoPage(m_form.FormPages.Count);
        }

        private void txtPageNumber_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return || e.Key == Key.Enter)
            {
                // Marking Enter as handled keeps the text box from processing the key itself.
                e.Handled = true;
                // Input that fails to parse or is out of range leaves m_currentPageNumber
                // unchanged, so the page is redisplayed and the box text reset; e.g. typing 9 with
                // 5 pages puts the old number back.
                try
                {
                    int pageNumber = int.Parse(txtPageNumber.Text);
                    if (pageNumber >= 1 && pageNumber <= m_form.FormPages.Count)
                    {
                        m_currentPageNumber = pageNumber;
                    }
                }
                catch
                {
                }
                // 0 means no page has ever been shown, so there is nothing to redisplay.
                if (m_currentPageNumber > 0)
                {
                    _gotoPage(m_currentPageNumber);
                }
            }
        }

        #endregion

        #region Employee Search

        /// <summary>
        /// Reads the SSN field of the shown page, or an empty string before any page is shown;
        /// setting it jumps to the first page whose SSN equals the value.
        /// </summary>
        public string SelectedTin
        {
            get
            {
                if(m_currentPageNumber == 0)
                {
                    return "";
                }

                return m_form.FormPages[m_currentPageNumber - 1].FormFields["SSN"].Value;
            }

            set
            {
                FormPage page = m_form.FormPages.Where(fp=>fp.FormFields["SSN"].Value == value).FirstOrDefault();
                _gotoPage(page.PageNumber);
            }
        }

        private void cmdGo_Click(object sender, RoutedEventArgs e)
        {
            // Terms are trimmed and lowered, making the matching below case-insensitive substring
            // matching.
            string firstName = txtFirstName.Text.Trim().ToLower();
            string lastName = txtLastName.Text.Trim().ToLower();
            string tin = txtTin.Text.Trim().ToLower();
            
            if(firstName == "" && lastName == "" && tin == "")
            {
                MessageBox.Show(
                    "Search criteria must be entered in order to search", 
                    "Employee Search", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Asterisk);
                return;
            }

            // If the query has changed since the last search, select all the possible results
            if(m_queryChanged)
            {
                // Starts from every page and removes those failing each non-empty criterion, so
                // the criteria combine; e.g. first name "an" plus TIN "12" keeps only pages
                // matching both.
                List<FormPage> pages = m_form.FormPages.ToList();
                if(firstName != "")
                {
                    pages.RemoveAll(p => !p.FormFields["ENameF"].Value.ToLower().Contains(firstName));
                }

                if(lastName != "")
                {
                    pages.RemoveAll(p => !p.FormFields["ENameL"].Value.ToLower().Contains(lastName));
                }

                if(tin != "")
                {
                    pages.RemoveAll(p => !p.FormFields["SSN"].Value.ToLower().Contains(tin));
                }

                // The cursor resets so the first Go after a change shows the lowest matching page.
                m_searchResults = pages.Select(p => p.PageNumber).OrderBy(p=>p).ToList();
                m_queryChanged = false;
                m_queryIndex = 0;
            }

            if(m_searchResults.Count == 0)
            {
                MessageBox.Show(
                    "The search returned no results", 
                    "Employee Search", 
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
                return;
            }

            // With hits 3 and 7, repeated Go presses show 3, 7, 3, and so on.
            if(m_queryIndex >= m_searchResults.Count)
            {
                m_queryIndex = 0;
            }

            _gotoPage(m_searchResults[m_queryIndex]);

            // Advanced after navigating so the next Go shows the following hit.
            m_queryIndex++;
        }

        #endregion

        /// <summary>
        /// Any edit to a criterion makes the next Go recompute the results.
        /// </summary>
        private void txtFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_queryChanged = true;
        }

        private void txtLastName_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_queryChanged = true;
        }

        private void txtTin_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_queryChanged = true;
        }

        /// <summary>
        /// Enter here runs the search as if Go were clicked.
        /// </summary>
        private void txtFirstName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return || e.Key == Key.Enter)
            {
                e.Handled = true;
                cmdGo_Click(sender, e);
            }
        }
    }
}
