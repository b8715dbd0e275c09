/*
 * Steps through the pages of a form on a T99R field layer and keeps a list of T99RGridRow items
 * selected on the matching row. Initialize stores the form, layer and list, and every handler
 * relies on them afterward. _gotoPage is the only place the page changes: it binds the page as the
 * layer's data context, refreshes the buttons and the page box, then selects the row whose "Rin"
 * column equals the page's "Rin" field. A case-insensitive search over first name, last name and
 * Rin caches its matching pages and cycles through them on repeated clicks.
 */
using System.Linq;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using System.Windows.Controls.Primitives;
using Bratalin.NuForms;
using System.Windows;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99RNavigationControl.xaml
    /// </summary>
    public partial class T99RNavigationControl : System.Windows.Controls.UserControl
    {
        public T99RNavigationControl()
        {
            InitializeComponent();
        }

        #region Initialize
        /// <summary>
        /// Assigned only by Initialize; the navigation, page-box and search handlers all read
        /// FormPages from it.
        /// </summary>
        private Bratalin.NuForms.Form m_form;
        private T99R_FieldLayer m_fieldLayer;
        private System.Windows.Controls.ListView m_listView;

        /// <summary>
        /// Writes the page count to its label and shows page 1; a form with no pages leaves the
        /// layer unbound and the page number at 0.
        /// </summary>
        public void Initialize(Bratalin.NuForms.Form form, T99R_FieldLayer fieldLayer, System.Windows.Controls.ListView listView)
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

        #region helper methods
        /// <summary>
        /// With 4 pages: on page 1 only Next and Last are enabled, on page 4 only Back and First,
        /// and on pages 2 and 3 all four.
        /// </summary>
        private void _enableInterface()
        {
            this.cmdBack.IsEnabled = m_currentPageNumber > 1;
            this.cmdFirst.IsEnabled = m_currentPageNumber > 1;
            this.cmdLast.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
            this.cmdNext.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;

        }

        private void cmdFirst_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _gotoPage(1);
        }
        /// <summary>
        /// One-based page currently on screen; 0 until the first page is shown.
        /// </summary>
        private int m_currentPageNumber;

        /// <summary>
        /// Valid input is 1 to FormPages.Count, because the index used is pageNumber - 1.
        /// </summary>
        private void _gotoPage(int pageNumber)
        {
            m_currentPageNumber = pageNumber;
            m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];
            _enableInterface();
            txtPageNumber.Text = m_currentPageNumber.ToString();

            // Must run after m_currentPageNumber is set, since SelectedTin reads it; the first row
            // with an equal "Rin" column becomes selected and is scrolled into view.
            m_listView.SelectedItem = m_listView.Items.OfType<T99RGridRow>().Where(r => r.ColumnValues["Rin"] == this.SelectedTin).First();
            m_listView.ScrollIntoView(m_listView.SelectedItem);
        }

        private void cmdBack_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _gotoPage(m_currentPageNumber - 1);
        }

        private void cmdNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _gotoPage(m_currentPageNumber + 1);
        }

        private void cmdLast_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _gotoPage(m_form.FormPages.Count);
        }

        /// <summary>
        /// Enter takes the typed number only if it parses and lies within the page range; otherwise
        /// the current page is shown again, which resets the box to its number.
        /// </summary>
        private void txtPageNumber_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Enter)
            {
                // Marks the key as handled, so Enter is not processed further.
                e.Handled = true;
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
                // Skips navigation when no page has been shown, where the number is still 0.
                if (m_currentPageNumber > 0)
                {
                    _gotoPage(m_currentPageNumber);
                }
            }
        }


        /// <summary>
        /// Reads the "Rin" field of the page on screen, or an empty string before any page is
        /// shown; assigning a value shows the first page whose "Rin" field equals it exactly.
        /// </summary>
        public string SelectedTin
        {
            get
            {
                if (m_currentPageNumber == 0)
                {
                    return "";
                }
                return m_form.FormPages[m_currentPageNumber - 1].FormFields["Rin"].Value;
            }
            set
            {
                Bratalin.NuForms.FormPage page = m_form.FormPages.Where(fp => fp.FormFields["Rin"].Value == value).FirstOrDefault();
                _gotoPage(page.PageNumber);
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Page numbers of the last query, in ascending order; m_queryIndex points at the next one
        /// to show.
        /// </summary>
        private System.Collections.Generic.List<int> m_searchResults;
        private bool m_queryChanged;
        private int m_queryIndex;
        /// <summary>
        /// Criteria are trimmed and lowercased; each non-empty one keeps only pages whose field
        /// contains it, so all the given criteria must match.
        /// </summary>
        private void cmdGo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string firstName = this.txtFirstName.Text.Trim().ToLower();
            string lastName = this.txtLastName.Text.Trim().ToLower();
            string tin = this.txtTin.Text.Trim().ToLower();

            if (firstName == "" && lastName == "" && tin == "")
            {
                System.Windows.MessageBox.Show("Search criteria must be entered in order to search", "Recipient Search", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }

            // The page list is filtered again only when a criterion changed; a repeated click with
            // the same text advances to the next match.
            if (m_queryChanged)
            {
                var list = m_form.FormPages.ToList();

                if (firstName != "")
                {
                    list.RemoveAll(p => !p.FormFields["RecptFirstName"].Value.ToLower().Contains(firstName));
                }
                if (lastName != "")
                {
                    list.RemoveAll(p => !p.FormFields["RecptLastName"].Value.ToLower().Contains(lastName));
                }
                if (tin != "")
                {
                    list.RemoveAll(p => !p.FormFields["Rin"].Value.ToLower().Contains(tin));
                }

                m_searchResults = (from p in list
                                   select p.PageNumber).OrderBy(p => p).ToList();
                m_queryChanged = false;
                m_queryIndex = 0;
            }

            if (m_searchResults.Count == 0)
            {
                System.Windows.MessageBox.Show("The search returned no results", "Recipient Search", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }

            // Cycles: matches [1, 7] show page 1, then 7, then 1 again.
            if (m_queryIndex >= m_searchResults.Count)
            {
                m_queryIndex = 0;
            }
            _gotoPage(m_searchResults[m_queryIndex]);
            m_queryIndex++;
        }

        /// <summary>
        /// Any edit in a criterion box forces the next search to rebuild its matches.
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
        /// Pressing Enter in the first-name box behaves like clicking Go.
        /// </summary>
        private void txtFirstName_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                cmdGo_Click(sender, e);
            }
        }
        #endregion
    }
}
