/*
 * Shows one form page at a time in a field layer and keeps the matching "Rin" row selected and
 * scrolled into view in a list view. Initialize stores the form, field layer and list view and
 * must be called before any other member. Every move funnels through _gotoPage, which updates the
 * current page number, the field layer's DataContext, the button states and the page text box. A
 * search narrows the pages by first name, last name and "Rin", and each further click advances to
 * the next hit.
 */
#nullable disable
using Bratalin.NuForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BribeVio
{
	public partial class T99NecNavigationControl : UserControl
	{
		Form m_form;
		T99Nec_FieldLayer m_fieldLayer;
		ListView m_listView;
		/// <summary>
		/// Current page, counted from 1; stays 0 until a page is shown.
		/// </summary>
		int m_currentPageNumber;

		/// <summary>
		/// Matching page numbers, sorted ascending.
		/// </summary>
		List<int> m_searchResults;
		bool m_queryChanged;
		/// <summary>
		/// Next position to show in m_searchResults.
		/// </summary>
		int m_queryIndex;

		public T99NecNavigationControl()
		{
			InitializeComponent();
		}

		public void Initialize(Form form, T99Nec_FieldLayer fieldLayer, ListView listView)
		{
			m_form = form;
			m_fieldLayer = fieldLayer;
			m_listView = listView;

			lblPageCount.Text = m_form.FormPages.Count.ToString();

			// An empty form leaves m_currentPageNumber at 0 and the field layer unbound.
			if (m_form.FormPages.Count > 0)
				_gotoPage(1);
			else
				m_fieldLayer.DataContext = null;
		}

		void _enableInterface()
		{
			cmdBack.IsEnabled = m_currentPageNumber > 1;
			cmdFirst.IsEnabled = m_currentPageNumber > 1;
			// On the last page Next and Last are disabled, so Next never asks for page Count + 1.
			cmdLast.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
			cmdNext.IsEnabled = m_currentPageNumber < m_form.FormPages.Count;
		}

		void cmdFirst_Click(object sender, RoutedEventArgs e) { _gotoPage(1); }

		void _gotoPage(int pageNumber)
		{
			m_currentPageNumber = pageNumber;
			m_fieldLayer.DataContext = m_form.FormPages[m_currentPageNumber - 1];

			_enableInterface();

			txtPageNumber.Text = m_currentPageNumber.ToString();

			// First() requires the list to hold a row with the same "Rin" as the page.
			m_listView.SelectedItem = m_listView.Items.OfType<T99NecGridRow>().Where(r => r.ColumnValues["Rin"] == SelectedTin).First();
			m_listView.ScrollIntoView(m_listView.SelectedItem);
		}

		void cmdBack_Click(object sender, RoutedEventArgs e) { _gotoPage(m_currentPageNumber - 1); }

		void cmdNext_Click(object sender, RoutedEventArgs e) { _gotoPage(m_currentPageNumber + 1); }

		void cmdLast_Click(object sender, RoutedEventArgs e) { _gotoPage(m_form.FormPages.Count); }

		void txtPageNumber_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter || e.Key == Key.Return)
			{
				e.Handled = true;

				try
				{
					// Non-numeric text is swallowed by the catch; either way the current page is
					// re-shown, which restores its number in the text box.
					int pageNumber = int.Parse(txtPageNumber.Text);
					if (pageNumber >= 1 && pageNumber <= m_form.FormPages.Count)
						m_currentPageNumber = pageNumber;
				}
				catch { }

				if (m_currentPageNumber > 0)
					_gotoPage(m_currentPageNumber);
			}
		}

		public string SelectedTin
		{
			// Returns an empty string while no page is shown.
			get { return (m_currentPageNumber == 0) ? "" : m_form.FormPages[m_currentPageNumber - 1].FormFields["Rin"].Value; }
			set
			{
				// A value with no matching page leaves page null.
				FormPage page = m_form.FormPages.Where(fp => fp.FormFields["Rin"].Value == value).FirstOrDefault();
				_gotoPage(page.PageNumber);
			}
		}

		void cmdGo_Click(object sender, RoutedEventArgs e)
		{
			string firstName = txtFirstName.Text.Trim().ToLower();
			string lastName = txtLastName.Text.Trim().ToLower();
			string tin = txtTin.Text.Trim().ToLower();

			if (firstName == "" && lastName == "" && tin == "")
			{
				MessageBox.Show("Search criteria must be entered in order to search", "Recipient Search", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return;
			}

			// Only a changed query refilters; otherwise the stored matches are reused.
			if (m_queryChanged)
			{
				List<FormPage> pages = m_form.FormPages.ToList();

				if (firstName != "")
				{
					// Each filled criterion removes pages whose field, lowercased, does not
					// contain it.
					pages.RemoveAll(p => !p.FormFields["RecptFirstName"].Value.ToLower().Contains(firstName));
				}

				if (lastName != "")
				{
					pages.RemoveAll(p => !p.FormFields["RecptLastName"].Value.ToLower().Contains(lastName));
				}

				if (tin != "")
				{
					pages.RemoveAll(p => !p.FormFields["Rin"].Value.ToLower().Contains(tin));
				}

				m_searchResults = pages.Select(p => p.PageNumber).OrderBy(p => p).ToList();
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
				// Past the last match the index wraps to 0, so with 2 matches a third click shows
				// the first again.
				if (m_queryIndex >= m_searchResults.Count)
					m_queryIndex = 0;

				_gotoPage(m_searchResults[m_queryIndex]);
				m_queryIndex++;
			}
		}

		/// <summary>
		/// Marks the stored results stale so the next Go refilters.
		/// </summary>
		void txtFirstName_TextChanged(object sender, TextChangedEventArgs e) { m_queryChanged = true; }
		void txtLastName_TextChanged(object sender, TextChangedEventArgs e) { m_queryChanged = true; }
		void txtTin_TextChanged(object sender, TextChangedEventArgs e) { m_queryChanged = true; }
		/// <summary>
		/// Enter here triggers cmdGo_Click instead of reaching the text box.
		/// </summary>
		void txtFirstName_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter || e.Key == Key.Return)
			{
				e.Handled = true;
				cmdGo_Click(sender, e);
			}
		}
	}
}
