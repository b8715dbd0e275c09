/*
 * Lets the user page through a form's pages one at a time, showing the current page through the
 * field layer's DataContext and keeping the matching row selected in a list view. Initialize must
 * run first, because every handler reads the form, layer and list that it stores. Every move,
 * whether from First/Back/Next/Last, a typed page number, the SelectedTin setter or a search, goes
 * through _gotoPage, which updates the page number, the button states and the list selection
 * together. A search filters pages by the RecptFirstName, RecptLastName and Rin fields, and
 * repeated Go clicks step through the matches.
 */
using Bratalin.NuForms;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace BribeVio
{
  public partial class TinVerifNavigationControl
  {
    Form m_form;
    TinVerif_FieldLayer m_fieldLayer;
    /// <summary>
    /// The 1-based number of the page shown; it stays 0 while no page has been shown, for example
    /// when the form has no pages.
    /// </summary>
    int m_currentPageNumber;
    /// <summary>
    /// Page numbers that matched the last search, sorted ascending; m_queryIndex is the position of
    /// the next one Go will show.
    /// </summary>
    List<int> m_searchResults;
    /// <summary>
    /// Set by any edit to a search box, so the next Go builds a new result list instead of
    /// continuing through the old one.
    /// </summary>
    bool m_queryChanged;
    int m_queryIndex;
    ListView m_listView;
    public TinVerifNavigationControl()
    {
      InitializeComponent();
    }

    public void Initialize(Form form, TinVerif_FieldLayer fieldLayer, ListView listView)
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
        m_fieldLayer.DataContext = null;
    }

    private void _enableInterface()
    {
      // Example: on page 3 of 3, Next and Last are disabled and First and Back are enabled; with a
      // single page all four are disabled.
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
      // Page numbers count from 1, but FormPages is indexed from 0.
      m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];
      _enableInterface();

      txtPageNumber.Text = m_currentPageNumber.ToString();

      // SelectedTin reads the page that was just set, so the TinVerifGridRow whose Rin column
      // equals this page's Rin is selected and scrolled into view.
      m_listView.SelectedItem = (from r in (from i in m_listView.Items.OfType<TinVerifGridRow>() select i) where r.ColumnValues["Rin"] == SelectedTin select r).First();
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

        try
        {
          var pageNumber = int.Parse(txtPageNumber.Text);
          // Text that is not a number makes int.Parse throw into the empty catch; that case and an
          // out-of-range number leave the current page unchanged, so typing 0 on page 2 stays on
          // page 2.
          if (pageNumber >= 1 && pageNumber <= m_form.FormPages.Count)
            m_currentPageNumber = pageNumber;
        }
        catch
        {
        }

        // Showing the current page again also rewrites the box, so rejected input is replaced by
        // the real page number.
        if (m_currentPageNumber > 0)
          _gotoPage(m_currentPageNumber);
      }
    }

    public String SelectedTin
    {
      get
      {
        // Page 0 means no page has been shown, so an empty string is returned.
        if (m_currentPageNumber == 0)
          return "";
        else
          return m_form.FormPages[m_currentPageNumber - 1].FormFields["Rin"].Value;
      }
      set
      {
        // Moves to the first page whose Rin field equals the given value.
        var page = (from fp in m_form.FormPages where fp.FormFields["Rin"].Value == value select fp).FirstOrDefault();
        _gotoPage(page.PageNumber);
      }
    }

    private void cmdGo_Click(object sender, RoutedEventArgs e)
    {
      // The criteria are trimmed and lowercased, and the page fields are lowercased below, so
      // matching ignores case.
      var firstName = txtFirstName.Text.Trim().ToLower();
      var lastName = txtLastName.Text.Trim().ToLower();
      var tin = txtTin.Text.Trim().ToLower();

      if (firstName == "" && lastName == "" && tin == "")
      {
        MessageBox.Show("Search criteria must be entered in order to search", "Recipient Search", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        return;
      }

      if (m_queryChanged)
      {
        var pages = m_form.FormPages.ToList();

        // Each non-empty box removes the pages whose field does not contain its text, so the
        // filters combine and a page must match every box that was filled in.
        if (firstName != "")
          pages.RemoveAll(p => p.FormFields["RecptFirstName"].Value.ToLower().Contains(firstName) == false);

        if (lastName != "")
          pages.RemoveAll(p => p.FormFields["RecptLastName"].Value.ToLower().Contains(lastName) == false);

        if (tin != "")
          pages.RemoveAll(p => p.FormFields["Rin"].Value.ToLower().Contains(tin) == false);

        m_searchResults = (from p in pages select p.PageNumber).OrderBy(p => p).ToList();
        m_queryIndex = 0;
        m_queryChanged = false;
      }

      if (m_searchResults.Count == 0)
      {
        MessageBox.Show("The search returned no results", "Recipient Search", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        return;
      }
      else
      {
        // Repeated clicks walk through the results and wrap around: with results [4, 7], the
        // clicks show pages 4 and 7, then 4 again.
        if (m_queryIndex >= m_searchResults.Count)
          m_queryIndex = 0;

        _gotoPage(m_searchResults[m_queryIndex]);

        m_queryIndex++;
      }
    }

    private void txtFirstName_TextChanged(object sender, TextChangedEventArgs e)
    {
      // The next Go rebuilds the results and starts again at the first match.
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

    private void txtFirstName_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Enter || e.Key == Key.Return)
      {
        e.Handled = true;
        // Pressing Enter in the first-name box runs the same search as the Go button.
        cmdGo_Click(sender, e);
      }
    }
  }
}
