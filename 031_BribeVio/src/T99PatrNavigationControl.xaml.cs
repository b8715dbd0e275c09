/*
 * Lets the user page through the pages of a form, shown through a field layer, and keeps a list
 * view in step with the current page. Initialize must run first, because every handler reads the
 * form it stores. _gotoPage is the one path that changes the page: it sets the page number, makes
 * the page the field layer's data context, updates the buttons and page box, and selects the list
 * row whose "Rin" column matches the page. The search filters pages by name and Rin text, and
 * repeated clicks on Go step through the matches.
 */
using System.Linq;
using System.Windows.Controls;
using Forms=System.Windows.Forms;
using System.Windows.Controls.Primitives;
using Bratalin.NuForms;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99PatrNavigationControl.xaml
    /// </summary>
    public partial class T99PatrNavigationControl : System.Windows.Controls.UserControl
    {
        public T99PatrNavigationControl()
        {
            InitializeComponent();
        }

        #region Initialize
        /// <summary>
        /// Set only by Initialize; the navigation, page-box and search handlers all read its
        /// FormPages.
        /// </summary>
        private Bratalin.NuForms.Form m_form;
        private T99Patr_FieldLayer m_fieldLayer;
        private System.Windows.Controls.ListView m_listView;

        /// <summary>
        /// Shows the page count and opens page 1; with no pages the field layer gets a null data
        /// context and the current page number stays 0.
        /// </summary>
        public void Initialize(Bratalin.NuForms.Form form, T99Patr_FieldLayer fieldLayer, System.Windows.Controls.ListView listView)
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
        /// Back and First are enabled above page 1, Next and Last below the last page; with 5
        /// pages, page 1 enables only Next and Last, and page 5 only Back and First.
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
        /// One-based number of the page on screen; 0 means no page has been shown yet.
        /// </summary>
        private int m_currentPageNumber;

        /// <summary>
        /// pageNumber is one-based and must lie between 1 and FormPages.Count, so page 3 binds
        /// FormPages[2].
        /// </summary>
        private void _gotoPage(int pageNumber)
        {
            m_currentPageNumber = pageNumber;
            m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];
            _enableInterface();
            txtPageNumber.Text = m_currentPageNumber.ToString();

            // SelectedTin reads the page just set, so this must come after m_currentPageNumber is
            // assigned; the first row whose "Rin" column equals it is selected and scrolled into
            // view.
            m_listView.SelectedItem = m_listView.Items.OfType<T99PatrGridRow>().Where(r => r.ColumnValues["Rin"] == this.SelectedTin).First();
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
        /// On Enter, a number within range becomes the current page; text that fails to parse or is
        /// out of range keeps the old page, and re-showing it puts that page's number back in the
        /// box. With 10 pages, typing 12 re-shows the current page.
        /// </summary>
        private void txtPageNumber_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Enter)
            {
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
                // When no page has ever been shown the number is still 0, and _gotoPage would
                // index page -1.
                if (m_currentPageNumber > 0)
                {
                    _gotoPage(m_currentPageNumber);
                }
            }
        }


        /// <summary>
        /// Getter gives an empty string before any page is shown, otherwise the current page's
        /// "Rin" field; setter jumps to the first page whose "Rin" field equals the value exactly.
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
        /// Sorted page numbers that match the last query built; m_queryIndex is the position of the
        /// next one to show, and m_queryChanged tells cmdGo_Click to build the list again.
        /// </summary>
        private System.Collections.Generic.List<int> m_searchResults;
        private bool m_queryChanged;
        private int m_queryIndex;
        /// <summary>
        /// Each criterion is trimmed and lowercased, and each non-empty one removes the pages whose
        /// field does not contain it, so a page must match all of the given criteria.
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

            // The list is rebuilt only after a criterion box has changed; otherwise the click
            // moves on through the earlier matches.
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

            // Wraps around: with matches [2, 5, 9], successive clicks show pages 2, 5, 9 and then
            // 2 again.
            if (m_queryIndex >= m_searchResults.Count)
            {
                m_queryIndex = 0;
            }
            _gotoPage(m_searchResults[m_queryIndex]);
            m_queryIndex++;
        }
        
        /// <summary>
        /// Each edit to a criterion box makes the stored matches stale.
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
        /// Enter in the first-name box runs the same search as the Go button.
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
