/*
 * Shows the pages of a form one at a time in a field layer and keeps a list view's selection on
 * the row whose "Tin" column matches the shown page's "Tin" field. Each route to a page (first,
 * back, next, last, a typed page number, the SelectedSsn setter and the search) goes through
 * _gotoPage, which sets the current page, the bound data, the button states, the page box and the
 * list selection. The search filters pages by first name, last name and Tin, then steps through
 * the matches one per Go click. Initialize must run before any other member.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Bratalin.NuForms;


namespace BribeVio
{
    public partial class T95EConsentNavigationControl : UserControl
    {
        private Form m_form = null;
        private T95EConsent_FieldLayer m_fieldLayer = null;
        private ListView m_listView = null;
        /// <summary>
        /// One-based number of the shown page; 0 means no page is shown, and SelectedSsn then
        /// returns "".
        /// </summary>
        private int m_currentPageNumber = 0;

        /// <summary>
        /// Sorted page numbers from the last search; rebuilt only when m_queryChanged is set.
        /// </summary>
        private List<int> m_searchResults;
        /// <summary>
        /// Set by the TextChanged handlers of all three search boxes, so the next Go rebuilds
        /// m_searchResults.
        /// </summary>
        private bool m_queryChanged;
        /// <summary>
        /// Index of the next match Go will show; a changed query starts it again at 0.
        /// </summary>
        private int m_queryIndex;

        public T95EConsentNavigationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With zero pages the current page stays 0, the field layer is cleared and the button
        /// states are not set here.
        /// </summary>
        public void Initialize(Form form, T95EConsent_FieldLayer fieldLayer, ListView listView)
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

        private void _enableInterface()
        {
            // For example, on page 1 of 3, First and Back are disabled and Next and Last are
            // enabled; this keeps the Back and Next handlers within 1..Count.
            cmdBack.IsEnabled = m_currentPageNumber > 1;
            cmdFirst.IsEnabled = m_currentPageNumber > 1;
            cmdLast.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
            cmdNext.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
        }


        private void cmdFirst_Click(object sender, RoutedEventArgs e)
        {
            _gotoPage(1);
        }

        /// <summary>
        /// Takes a one-based page number: page 3 binds FormPages[2]. The current page is stored
        /// before the list lookup because SelectedSsn reads it.
        /// </summary>
        private void _gotoPage(int pageNumber)
        {
            m_currentPageNumber = pageNumber;

            m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];
            _enableInterface();
            txtPageNumber.Text = m_currentPageNumber.ToString();

            // First throws if no row's "Tin" column equals the page's Tin.
            m_listView.SelectedItem = m_listView.Items.OfType<T95EConsentGridRow>().Where(r => r.ColumnValues["Tin"] == SelectedSsn).First();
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
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
                e.Handled = true;
                try
                {
                    // A non-numeric entry makes int.Parse throw, which is swallowed, and an
                    // out-of-range number is ignored. Either way the current page is shown again
                    // and the box is reset: typing 7 while on page 2 of 3 puts "2" back.
                    int pageNumber = int.Parse(txtPageNumber.Text);
                    if (pageNumber >= 1 && pageNumber <= m_form.FormPages.Count)
                    {
                        m_currentPageNumber = pageNumber;
                    }
                }
                catch
                {
                }

                // Skipped when no page is shown, since _gotoPage would then read FormPages[-1].
                if (m_currentPageNumber > 0)
                {
                    _gotoPage(m_currentPageNumber);
                }
            }
        }


        public string SelectedSsn
        {
            get
            {
                if (m_currentPageNumber == 0)
                {
                    return "";
                }
                else
                {
                    return m_form.FormPages[m_currentPageNumber - 1].FormFields["Tin"].Value;
                }
            }

            set
            {
                // Matches the Tin exactly; with no match the shown page stays unchanged.
                FormPage p = m_form.FormPages.Where(fp => fp.FormFields["Tin"].Value == value).FirstOrDefault();
                if (p != null)
                {
                    _gotoPage(p.PageNumber);
                }
            }
        }

        /// <summary>
        /// Criteria are trimmed and lowercased, and each non-empty one removes the pages whose
        /// field does not contain it, so a page must match all of them. With unchanged criteria,
        /// each click shows the next match and wraps around: for results [2, 5, 9], clicks show 2,
        /// 5, 9, then 2.
        /// </summary>
        private void cmdGo_Click(object sender, RoutedEventArgs e)
        {
            string firstName = txtFirstName.Text.Trim().ToLower();
            string lastName = txtLastName.Text.Trim().ToLower();
            string ssn = txtSsn.Text.Trim().ToLower();

            if ((firstName == "") && (lastName == "") && (ssn == ""))
            {
                MessageBox.Show("Search criteria must be entered in order to search", "Employee Search", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (m_queryChanged)
            {
                List<FormPage> qresults = m_form.FormPages.ToList();

                if (firstName != "")
                {
                    qresults.RemoveAll((FormPage p) => { return p.FormFields["FirstName"].Value.ToLower().Contains(firstName) == false; });
                }

                if (lastName != "")
                {
                    qresults.RemoveAll((FormPage p) => { return p.FormFields["LastName"].Value.ToLower().Contains(lastName) == false; });
                }

                if (ssn != "")
                {
                    qresults.RemoveAll((FormPage p) => { return p.FormFields["Tin"].Value.ToLower().Contains(ssn) == false; });
                }

                m_searchResults = qresults.Select((FormPage p) => { return p.PageNumber; }).OrderBy((int p) => p).ToList();
                m_queryIndex = 0;
                m_queryChanged = false;
            }

            if (m_searchResults.Count == 0)
            {
                MessageBox.Show("The search returned no results", "Employee Search", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Wraps to the first match after the last one has been shown.
            if (m_queryIndex >= m_searchResults.Count)
            {
                m_queryIndex = 0;
            }

            _gotoPage(m_searchResults[m_queryIndex]);

            // Incremented after navigating, so the index names the match the next click will show.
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

        private void txtSsn_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_queryChanged = true;
        }

        /// <summary>
        /// Pressing Return in the first-name box runs the same search as the Go button.
        /// </summary>
        private void txtFirstName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
                e.Handled = true;
                cmdGo_Click(sender, e);
            }
        }
    }
}
