/*
 * Pages through a form one page at a time in a field layer, keeps a list view's selected row on
 * the row whose Rin matches the page, and searches pages by recipient first name, last name and
 * Rin. Initialize must be called first, as every handler uses the form it stores. All movement
 * funnels through _gotoPage, which sets the page number, binding, button states, page box and list
 * selection in one step. Search results are kept until a search box changes, so repeated Go clicks
 * walk through the matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99EConsentNavigationControl.xaml
    /// </summary>
    public partial class T99EConsentNavigationControl : UserControl
    {
        Bratalin.NuForms.Form m_form;
        T99EConsent_FieldLayer m_fieldLayer;
        System.Windows.Controls.ListView m_listView;

        /// <summary>
        /// One-based number of the shown page; 0 until a page is shown, which SelectedTin treats as
        /// none.
        /// </summary>
        int m_currentPageNumber;
        /// <summary>
        /// Ascending page numbers matching the last search.
        /// </summary>
        List<int> m_searchResults;
        /// <summary>
        /// Raised by text changes in any search box so Go recomputes the matches.
        /// </summary>
        bool m_queryChanged;
        /// <summary>
        /// Index in m_searchResults of the match Go shows next.
        /// </summary>
        int m_queryIndex;

        public T99EConsentNavigationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An empty form clears the layer's binding and leaves the page number at 0.
        /// </summary>
        public void Initialize(Bratalin.NuForms.Form form, T99EConsent_FieldLayer fieldLayer, System.Windows.Controls.ListView listView)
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

        /// <summary>
        /// On a one-page form all four buttons are disabled; Back and Next depend on this to stay
        /// in 1..count.
        /// </summary>
        private void _enableInterface()
        {
            cmdBack.IsEnabled = m_currentPageNumber > 1;
            cmdFirst.IsEnabled = m_currentPageNumber > 1;
            cmdLast.IsEnabled = (m_currentPageNumber < m_form.FormPages.Count);
            cmdNext.IsEnabled = (m_currentPageNumber < m_form.FormPages.Count);
        }

        private void cmdFirst_Click(object sender, RoutedEventArgs e)
        {
            _gotoPage(1);
        }

        /// <summary>
        /// Expects pageNumber in 1..FormPages.Count, since the zero-based page list is indexed with
        /// pageNumber - 1.
        /// </summary>
        private void _gotoPage(int pageNumber)
        {
            m_currentPageNumber = pageNumber;
            m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];

            _enableInterface();

            txtPageNumber.Text = m_currentPageNumber.ToString();

            // Must come after m_currentPageNumber is set, because SelectedTin reads it; First
            // requires a row with the page's Rin.
            m_listView.SelectedItem = m_listView.Items.OfType<T99EConsentGridRow>().Where(r => r.ColumnValues["Rin"] == SelectedTin).First();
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
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                e.Handled = true;
                // With no pages there is no page to clamp to, and the current page stays 0.
                if (m_form.FormPages.Count == 0)
                    return;
                try
                {
                    m_currentPageNumber = int.Parse(txtPageNumber.Text);
                }
                catch
                {
                }
                // Clamps into range: with 5 pages "9" becomes 5, "-2" becomes 1, and text that
                // fails to parse such as "abc" keeps the prior page.
                m_currentPageNumber = Math.Max(1, Math.Min(m_currentPageNumber, m_form.FormPages.Count));
                _gotoPage(m_currentPageNumber);
            }
        }

        /// <summary>
        /// Assigning a Rin shows the first page carrying it; an unmatched value changes nothing.
        /// </summary>
        public string SelectedTin
        {
            get
            {
                if (m_currentPageNumber == 0)
                {
                    return "";
                }
                else
                {
                    return m_form.FormPages[m_currentPageNumber - 1].FormFields["Rin"].Value;
                }
            }
            set
            {
                Bratalin.NuForms.FormPage formPage = m_form.FormPages.Where(fp => fp.FormFields["Rin"].Value == value).FirstOrDefault();
                if (formPage != null)
                {
                    _gotoPage(formPage.PageNumber);
                }
            }
        }

        private void cmdGo_Click(object sender, RoutedEventArgs e)
        {
            // Trimming and lowercasing make the match ignore case and outer spaces.
            string firstName = txtFirstName.Text.Trim().ToLower();
            string lastName = txtLastName.Text.Trim().ToLower();
            string tin = txtTin.Text.Trim().ToLower();

            if (firstName == "" && lastName == "" && tin == "")
            {
                MessageBox.Show("Search criteria must be entered in order to search", "Recipient Search", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // When the criteria are unchanged, the cached matches and position carry over, so
            // another click advances to the next match.
            if (m_queryChanged)
            {
                // Each non-empty criterion removes pages whose field does not contain it, so
                // criteria are ANDed; last name "son" keeps "Dawson".
                List<Bratalin.NuForms.FormPage> queryResult = m_form.FormPages.ToList();

                if (firstName != "")
                {
                    queryResult.RemoveAll(p => !p.FormFields["RecptFirstName"].Value.ToLower().Contains(firstName));
                }

                if (lastName != "")
                {
                    queryResult.RemoveAll(p => !p.FormFields["RecptLastName"].Value.ToLower().Contains(lastName));
                }

                if (tin != "")
                {
                    queryResult.RemoveAll(p => !p.FormFields["Rin"].Value.ToLower().Contains(tin));
                }

                m_searchResults = queryResult.Select(p => p.PageNumber).OrderBy(p => p).ToList();
                m_queryChanged = false;
                m_queryIndex = 0;
            }

            if (m_searchResults.Count == 0)
            {
                MessageBox.Show("The search returned no results", "Recipient Search", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Wraps to the start after the last match, so [3, 7] shows 3, 7, 3 on repeated clicks.
            if (m_queryIndex >= m_searchResults.Count)
            {
                m_queryIndex = 0;
            }

            _gotoPage(m_searchResults[m_queryIndex]);
            m_queryIndex++;
        }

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
        /// Enter in the first-name box triggers the Go search; setting Handled keeps the key from
        /// being processed further.
        /// </summary>
        private void txtFirstName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                e.Handled = true;
                cmdGo_Click(sender, e);
            }
        }
    }
}
