/*
 * Pages through a form one page at a time and searches it by recipient, binding each page to a
 * field layer and selecting the matching list row. Initialize has to run first, because every
 * handler uses the form, layer and list it keeps. Every move ends in _gotoPage, whether it starts
 * from the buttons, a typed page number, the SelectedTin setter or a search hit. Search hits are
 * cached and shown one per Go press until a criteria box changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Bratalin.NuForms;

namespace BribeVio
{
   /// <summary>
   /// Interaction logic for T99KNavigationControl.xaml
   /// </summary>
   public partial class T99KNavigationControl : UserControl
   {
      #region Private Members
      Form m_form;
      T99K_FieldLayer m_fieldLayer;
      ListView m_listView;
      /// <summary>
      /// One-based number of the page on display; it remains 0 until a page is shown, which the
      /// SelectedTin getter and the page-number box rely on.
      /// </summary>
      int m_currentPageNumber;

      /// Contains the search results as a list of page numbers within the form
      List<int> m_searchResults;

      /// True if the search criteria have changed since the last search
      bool m_queryChanged;

      /// Current index of the search results being displayed
      int m_queryIndex;
      #endregion
      #region Constructor
      public T99KNavigationControl()
      {
         InitializeComponent();
      }
      #endregion
      #region Public Members
      public void Initialize(Form form, T99K_FieldLayer fieldLayer, ListView listView)
      {
         m_form = form;
         m_fieldLayer = fieldLayer;
         m_listView = listView;
         // Displays the page count; for an empty form the page number stays 0 and the layer is
         // unbound instead of navigating.
         lblPageCount.Text = m_form.FormPages.Count.ToString();
         if (m_form.FormPages.Count > 0)
            _gotoPage(1);
         else
            m_fieldLayer.DataContext = null;
      }
      private void _enableInterface()
      {
         // Edge buttons are disabled so Back and Next cannot leave the range 1..Count.
         cmdBack.IsEnabled = m_currentPageNumber > 1;
         cmdFirst.IsEnabled = m_currentPageNumber > 1;
         cmdLast.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
         cmdNext.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
      }
      private void cmdFirst_Click(object sender, RoutedEventArgs e)
      {
         _gotoPage(1);
      }
      private void _gotoPage(int pageNumber)
      {
         m_currentPageNumber = pageNumber;
         // Page numbers are one-based but FormPages is zero-based, so page 4 binds FormPages[3].
         m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];
         _enableInterface();
         txtPageNumber.Text = m_currentPageNumber.ToString();
         // SelectedTin depends on m_currentPageNumber, so this step must follow the assignment
         // above; it selects the first row whose Rin column matches the page's Rin.
         m_listView.SelectedItem = m_listView.Items.OfType<T99KGridRow>().Where(r => r.ColumnValues["Rin"] == this.SelectedTin).First();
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
         if (e.Key == Key.Return || e.Key == Key.Enter)
         {
            e.Handled = true;
            try
            {
               // Text that is not a number, or a number out of range, leaves m_currentPageNumber
               // as it was, and the empty catch swallows parse errors. For example, with 4 pages
               // and page 3 shown, typing 0 reloads page 3 and puts 3 back in the box.
               int pageNumber = int.Parse(txtPageNumber.Text);
               if (pageNumber >= 1 && pageNumber <= m_form.FormPages.Count)
                  m_currentPageNumber = pageNumber;
            }
            catch
            {
            }
            if (m_currentPageNumber > 0)
               _gotoPage(m_currentPageNumber);
         }
      }
      public string SelectedTin
      {
         get
         {
            // Before any page is shown this returns an empty string instead of indexing the page
            // list.
            if (m_currentPageNumber == 0)
               return "";
            return m_form.FormPages[m_currentPageNumber - 1].FormFields["Rin"].Value;
         }
         set
         {
            // Finds the first page whose Rin equals the value exactly, case included, and goes to
            // it.
            FormPage page = m_form.FormPages.Where(fp => fp.FormFields["Rin"].Value == value).FirstOrDefault();
            _gotoPage(page.PageNumber);
         }
      }

      private void cmdGo_Click(object sender, RoutedEventArgs e)
      {
         string firstName = this.txtFirstName.Text.Trim().ToLower();
         string lastName = this.txtLastName.Text.Trim().ToLower();
         string tin = this.txtTin.Text.Trim().ToLower();

         // Validate search criteria
         if (firstName == "" && lastName == "" && tin == "")
         {
            MessageBox.Show("Search criteria must be entered in order to search", "Recipient Search", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            return;
         }

         // Perform the search if it has changed
         if (m_queryChanged)
         {
            // Clone the list of form pages
            List<FormPage> pages = m_form.FormPages.ToList();

            // Filter the list using the search criteria entered
            if (firstName != "")
               pages.RemoveAll(p => !p.FormFields["RecptFirstName"].Value.ToLower().Contains(firstName));
            // Every non-empty criterion narrows the list further, and matching is by substring, so
            // "son" keeps "Hudson".
            if (lastName != "")
               pages.RemoveAll(p => !p.FormFields["RecptLastName"].Value.ToLower().Contains(lastName));
            if (tin != "")
               pages.RemoveAll(p => !p.FormFields["Rin"].Value.ToLower().Contains(tin));

            // Project the list into just the page numbers and order them
            m_searchResults = pages.Select(p => p.PageNumber).OrderBy(p => p).ToList();
            // A fresh result set starts at its first hit, and clearing the flag lets later Go
            // presses reuse it.
            m_queryIndex = 0;
            m_queryChanged = false;
         }
         // If the search did not return any results, inform the user and exit
         if (m_searchResults.Count == 0)
         {
            MessageBox.Show("The search returned no results", "Recipient Search", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            return;
         }

         // Display the current search query result
         if (m_queryIndex >= m_searchResults.Count)
            m_queryIndex = 0;
         // Presses cycle through the hits: with results [2, 9] they show 2, then 9, then the index
         // reaches 2, wraps to 0 and shows 2 again.
         _gotoPage(m_searchResults[m_queryIndex]);

         // Increment the query index for the next result
         m_queryIndex++;
      }

      private void txtFirstName_TextChanged(object sender, TextChangedEventArgs e)
      {
         // Mark the search criteria as changed
         m_queryChanged = true;
      }
      #endregion

      private void txtLastName_TextChanged(object sender, TextChangedEventArgs e)
      {
         // A change in any criteria box makes the next Go press rebuild the results.
         m_queryChanged = true;
      }

      private void txtTin_TextChanged(object sender, TextChangedEventArgs e)
      {
         m_queryChanged = true;
      }

      private void txtFirstName_PreviewKeyDown(object sender, KeyEventArgs e)
      {
         if (e.Key == Key.Return || e.Key == Key.Enter)
         {
            e.Handled = true;
            // Enter in this box runs the same search as the Go button.
            this.cmdGo_Click(sender, e);
         }
      }
   }
}
