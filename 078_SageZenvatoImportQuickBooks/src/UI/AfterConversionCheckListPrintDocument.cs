using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
	/// <summary>
	/// Prints the checklist built in the constructor, one page per OnPrintPage call. Position and
	/// section index are kept in fields so each page picks up where the previous one stopped.
	/// </summary>
	class AfterConversionCheckListPrintDocument : PrintDocument
	{

		/// <summary>
		/// Class used to display lines of text on a printed page.
		/// </summary>
		class TextSection
		{
			/// <summary>
			/// Decides the indentation and whether the next section shares this one's line. It is
			/// null when the two-argument constructor is used, so such a section matches none of
			/// the type checks in OnPrintPage.
			/// </summary>
			public string sectionType;
			public Font Font;
			public string Text;

			public TextSection(Font font, string text)
			{
				Text = text;
				Font = font;
			}

			public TextSection(string sectionType, Font font, string text)
				: this(font, text)
			{
				this.sectionType = sectionType;
			}
		}

		/// <summary>
		/// Starts at 1 and is reset by OnBeginPrint when the dialog is confirmed, so the first page
		/// of each print run gets the image and numbering restarts for each run.
		/// </summary>
		private int m_pageNum = 1;
		private int m_xPos;
		private int m_yPos;
		/// <summary>
		/// Index of the next section to draw. OnBeginPrint resets it to 0 only when the dialog is
		/// confirmed.
		/// </summary>
		private int m_sectionNum;		
		/// <summary>
		/// Twice the page-number font height, taken off the bottom of the printable area.
		/// DrawPageNumber uses the lower half of it.
		/// </summary>
		private int m_pageNumHeight;
		/// <summary>
		/// Width of a measured tab in the text font. Levels 1, 2 and 3 indent by one, two and three
		/// of these.
		/// </summary>
		private int m_xTabSize;

		private Font m_titleFont = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Point);
		private Font m_textFont = new Font("Tahoma", 10, FontStyle.Regular, GraphicsUnit.Point);
		private Font m_pageNumFont = new Font("Tahoma", 8, FontStyle.Bold, GraphicsUnit.Point);
				
		/// <summary>
		/// Order matters: each number marker ("ListItemNdx*", "Note") must come directly before its
		/// item text, because they are drawn on the same line.
		/// </summary>
		private List<TextSection> printData = new List<TextSection>(24);

		private Image m_zenvatoImage = null;
		private string m_sCompanyName = null;
		private bool m_bPrintPayrollInfo = true;

		
		public AfterConversionCheckListPrintDocument(string sCompanyName, bool bPrintPayrollInfo, Image image)
		{
			m_sCompanyName = sCompanyName;
			m_bPrintPayrollInfo = bPrintPayrollInfo;
			m_zenvatoImage = image;
			// Built once here, so the company name and payroll choice can't be changed after
			// construction.
			CreateTextToPrint(m_bPrintPayrollInfo);
		}

		/// <summary>
		/// Overridden to set some general page printing parameters before printing.
		/// </summary>
		/// <param name="ev">EventArgs used to cancel printing when the user closes the print dialog.</param>
		protected override void OnBeginPrint(PrintEventArgs ev)
		{
			base.OnBeginPrint(ev);

			PrintDialog printDialog = new PrintDialog();
			try
			{
				DocumentName = "After Conversion Checklist";
				printDialog.Document = this;

				if (printDialog.ShowDialog() == DialogResult.OK)
				{
					m_sectionNum = 0;
					m_pageNum = 1;
					m_xPos = 0;
				}
				else
				{
					// Cancelling stops the print job before any page is requested.
					ev.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}



		/// <summary>
		/// Overridden so we can print the page.
		/// </summary>
		/// <param name="ev">PrintPageEventArgs contains the graphics (canvas) to draw on.</param>
		protected override void OnPrintPage(PrintPageEventArgs ev)
		{
			base.OnPrintPage(ev);

			try
			{
				// Measured each page because the printer's Graphics may differ from the screen's.
				SizeF spaceSize = ev.Graphics.MeasureString("\t", m_textFont);
				m_xTabSize = (int)spaceSize.Width;

				m_pageNumHeight = 2 * (int)m_pageNumFont.GetHeight(ev.Graphics);

				m_yPos = 0;

				// Draw the image at the top of the first page.
				if (m_pageNum == 1)
				{
					m_xPos = 0;
					// The image is drawn unscaled, so its pixel size decides how much space it
					// takes. The title then starts 5 units to the right of it.
					ev.Graphics.DrawImageUnscaled(m_zenvatoImage, ev.MarginBounds.Left, ev.MarginBounds.Top);
					m_xPos = m_zenvatoImage.Width + 5;
					// Centres the first line of the title vertically against the image. For
					// example, an image 60 high and a line 16 high give a y offset of 22.
					m_yPos = (m_zenvatoImage.Height - (int)printData[0].Font.GetHeight(ev.Graphics)) / 2;
				}

				bool bMoreSectionsOnPage = true;

				do
				{
					int _xPos = m_xPos;
					int _yPos = m_yPos;

					// A marker is only drawn if both it and the item after it fit. Both are
					// measured with bPrint false first, so a number never ends up stranded at the
					// bottom of a page.
					if (printData[m_sectionNum].sectionType == "ListItemNdx1" ||
						printData[m_sectionNum].sectionType == "ListItemNdx2" ||
						printData[m_sectionNum].sectionType == "ListItemNdx3" ||
						printData[m_sectionNum].sectionType == "Note")
					{
						int xPosHotAdd = _xPos;
						int yPosHotAdd = _yPos;

						bMoreSectionsOnPage = DrawTextSection(printData[m_sectionNum], ev, ref xPosHotAdd, ref yPosHotAdd, false);

						if (bMoreSectionsOnPage)
						{
							// Restores the marker's y so the item is measured on the same line, to
							// the right of the marker.
							yPosHotAdd = _yPos;
							int nextSectionNndx = m_sectionNum + 1;
							if (nextSectionNndx < printData.Count)
								bMoreSectionsOnPage = DrawTextSection(printData[nextSectionNndx], ev, ref xPosHotAdd, ref yPosHotAdd, false);
						}

					}

					if (bMoreSectionsOnPage)
						bMoreSectionsOnPage = DrawTextSection(printData[m_sectionNum++], ev, ref _xPos, ref _yPos, true);

					if (bMoreSectionsOnPage && m_sectionNum < printData.Count)
					{
						// Sets the x start for the next section from its type. Untyped sections
						// continue from where this one ended.
						if (printData[m_sectionNum].sectionType == "InfoText")
							m_xPos = 0; // reset the x-position back to the left margin for the Info paragraph.
						else if (printData[m_sectionNum].sectionType == "ListItemNdx1")
							m_xPos = m_xTabSize;
						else if (printData[m_sectionNum].sectionType == "ListItemNdx2")
							m_xPos = (2 * m_xTabSize);
						else if (printData[m_sectionNum].sectionType == "ListItemNdx3")
							m_xPos = (3 * m_xTabSize);
						else
							m_xPos = _xPos;		// For all other level of text

						// Item text ("ListItem1" to "ListItem3") keeps m_yPos, so it goes on the
						// same line as its marker. Every other type moves down to the y this
						// section ended at.
						if (printData[m_sectionNum].sectionType != "ListItem1" &&
							printData[m_sectionNum].sectionType != "ListItem2" &&
							printData[m_sectionNum].sectionType != "ListItem3")
						{
							m_yPos = _yPos;
						}

					}

				} while (bMoreSectionsOnPage && m_sectionNum < printData.Count);

				// Draw the page numbers at the bottom of the current page.
				DrawPageNumber(ev, m_pageNum++);

				// Tell the UI thread whether there are more pages to print.
				ev.HasMorePages = (m_sectionNum) < printData.Count;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Draw the text on the page.
		/// </summary>
		/// <param name="textSection">Text section to draw.</param>
		/// <param name="ev">EventArgs holds the graphics (canvas) to draw on.</param>
		private bool DrawTextSection(TextSection textSection, PrintPageEventArgs ev, ref int xPos, ref int yPos, bool bPrint)
		{
			bool bPrinted = true;

			int charactersFitted = 0;
			int linesFilled = 0;

			// Define the rectangle where the text will be written, relative to the upper-left corner
			// of the page and taking into account the offsets from the actual page's left edge and top edge.
			RectangleF rect = new RectangleF((ev.MarginBounds.Left + xPos),
											 (ev.MarginBounds.Top + yPos),
											 (ev.MarginBounds.Width - xPos),
											 (ev.MarginBounds.Height - yPos - m_pageNumHeight));

			// Define the size of the graphics area where the text will be written.
			// The height is trimmed so the page number for this page can be specified,
			// and taking into account the height available on the page from the current y-position
			// to the page number position as it might have been trimmed if printDocument.OnPrintPage()
			// was called more than once.
			SizeF constraintSize = new SizeF(rect.Width,
											 (ev.MarginBounds.Height - m_pageNumHeight));

			// The "layout area" for the text where the height is the entire height of the page so
			// the text can be measured to see how much content the graphics "window" can display.
			SizeF layoutAreaSize = new SizeF(rect.Width, rect.Height);

			// Measure the actual size of the amount of text.
			SizeF actualTextRectSize = ev.Graphics.MeasureString(textSection.Text,
																textSection.Font,
																constraintSize,
																new StringFormat(),
																out charactersFitted,
																out linesFilled);

			// If the amount of text will all fit, draw it. Otherwise, return
			if (actualTextRectSize.Height <= layoutAreaSize.Height)
			{
				// Draw the text.
				if(bPrint)
					ev.Graphics.DrawString(textSection.Text, textSection.Font, Brushes.Black, rect);
				// Update the y-position that we are printing to so the next time this method is called, it picks up from there.
				yPos += ((linesFilled * (int)textSection.Font.GetHeight(ev.Graphics)) + 2);
				// Only one-line text (such as a "1.    " marker) moves x right. Multi-line text
				// leaves x where it was.
				if (linesFilled == 1)
					xPos += ((int)ev.Graphics.MeasureString(textSection.Text, textSection.Font).Width);
			}
			else
			{
				// Not enough room to print any more text on this page so return.
				bPrinted = false;
			}

			return bPrinted;
		}

		/// <summary>
		/// Draws a page number on the page.
		/// </summary>
		/// <param name="ev">PrintPageEventArgs contains boundary information for the page margins.</param>
		/// <param name="pgNum">Current page number.</param>
		private void DrawPageNumber(PrintPageEventArgs ev, int pgNum)
		{
			string text = "- " + pgNum.ToString() + " -";
			// Define the area for the text to be printed, which is at the bottom center of the page.
			RectangleF rectPageNum = new RectangleF(0, ev.MarginBounds.Top + ev.MarginBounds.Height - (m_pageNumHeight/2), ev.PageBounds.Width, m_pageNumHeight/2);
			// Define the settings so the text is at the bottom center of the page.
			StringFormat strFormat = new StringFormat();
			strFormat.LineAlignment = StringAlignment.Center;
			strFormat.Alignment = StringAlignment.Center;
			// Draw the text.
			ev.Graphics.DrawString(text, m_pageNumFont, Brushes.Black, rectPageNum, strFormat);			
		}

		/// <summary>
		/// Constructs the text to be printed.
		/// </summary>
		/// <param name="bPrintPayrollInfo">Whether the payroll section is added.</param>
		private void CreateTextToPrint(bool bPrintPayrollInfo)
		{
			// Clear the existing text that was being printed.
			printData.Clear();

			// Create a list of strings to print.
			printData.Add(new TextSection("PageTitle", m_titleFont, "After Conversion Checklist for " + m_sCompanyName + "\n\n"));
			// The text ends with "\n\n", which adds blank lines, so the next section's y leaves a
			// gap.
			printData.Add(new TextSection("InfoText", m_textFont, "Before you begin using LedgerWorks, we recommend that you print and complete the After Conversion Checklist. The checklist lists steps that you should complete to help ensure a successful transition to LedgerWorks.\n\n"));

			printData.Add(new TextSection("ListItemNdx1", m_textFont, "1.    "));					
			printData.Add(new TextSection("ListItem1", m_textFont, "Review the conversion log. The conversion log reports what could not be converted to LedgerWorks.\n\n"));

			printData.Add(new TextSection("ListItemNdx1", m_textFont, "2.    "));
			printData.Add(new TextSection("ListItem1", m_textFont, "Verify all account balances and lists. Print financial statements, aging statements, and lists to ensure that balances and basic list data, such as names and phone numbers are converted correctly.\n\n"));

			printData.Add(new TextSection("Note", new Font(m_textFont, FontStyle.Bold), "Note: "));
			printData.Add(new TextSection("ListItem1", m_textFont, "In QuickBooks, Undeposited Funds Accounts are listed as Other Current Assets. However, in LedgerWorks this account will be converted as a Cash account. Any amounts that were in the Undeposited Funds Account in QuickBooks will be listed in the Cash account section of the Balance Sheet. \n\n"));

			printData.Add(new TextSection("ListItemNdx1", m_textFont, "3.    "));
			printData.Add(new TextSection("ListItem1", m_textFont, "Complete the LedgerWorks Setup Guide. The Setup Guide walks you through setting up your company, including default information and beginning balances.\t\n\n"));
			// Has no section type, so it starts at the x where the previous section ended and on
			// its own line.
			printData.Add(new TextSection(m_textFont, "The Setup Guide will appear immediately after you start your company in LedgerWorks.\n\n"));

			printData.Add(new TextSection("ListItemNdx1", m_textFont, "4.    "));
			printData.Add(new TextSection("ListItem1", m_textFont, "Reconcile all bank accounts. Bank reconciliation information is not converted to LedgerWorks. All checks, deposits, bank credits, and debits that were cleared in QuickBooks come over as uncleared transactions. You will need to manually reconcile your bank accounts in LedgerWorks. Follow these steps to reconcile your bank account.\n"));

			printData.Add(new TextSection("ListItemNdx2", m_textFont, "a.    "));
			printData.Add(new TextSection("ListItem2", m_textFont, "In QuickBooks, modify and print the Check Detail and Deposit Detail reports.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "1.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "From the Reports menu, select Banking and then Check Detail.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "2.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Click the Modify Report button. For Report and Date Range, change the Date to All. In Columns, select Clr so that cleared checks will display on the report. Then, click OK.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "3.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Print the report so that you can reconcile the accounts in LedgerWorks.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "4.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Repeat steps 1-3 for the Deposit Detail Report.\n"));

			printData.Add(new TextSection("ListItemNdx2", m_textFont, "b.    "));
			printData.Add(new TextSection("ListItem2", m_textFont, "Now, follow these steps to reconcile bank accounts in LedgerWorks.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "1.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "From the Tasks menu, select Account Reconciliation.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "2.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Select an account to reconcile from the list. (You need to only reconcile Cash Accounts, usually Savings and Checking.)\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "3.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "For the Statement Date, select the last date of the month before the day you converted to LedgerWorks. For example if you converted on June 20, 2007, you would select May 31, 2007 as the Statement Date.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "4.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Using the Check and Deposit Detail reports, mark all of the checks and deposits that have cleared, by selecting the check box in the Status column.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "5.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Finally, enter the Unreconciled Difference amount that displays at the bottom of the screen into the Statement Ending Balance field. This entry will ensure that future account reconciliation reports are accurate.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "6.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Click OK to save.\n"));

			printData.Add(new TextSection("ListItemNdx3", m_textFont, "7.    "));
			printData.Add(new TextSection("ListItem3", m_textFont, "Repeat these steps for each bank account that you have. We also recommend that you reconcile Undeposited Funds Account so that your Account Reconciliation Reports will be accurate.\n\n"));

			printData.Add(new TextSection("ListItemNdx1", m_textFont, "5.    "));
			printData.Add(new TextSection("ListItem1", m_textFont, "Review all invoices before printing. Markup amounts from QuickBooks are converted as line items on invoices in LedgerWorks. As a result, they will appear on invoices that you print for your customers.\n\n\n"));


			// The payroll heading uses "InfoText" so its x resets to the left margin.
			if (bPrintPayrollInfo)
			{
				printData.Add(new TextSection("InfoText", new Font(m_titleFont, FontStyle.Bold),
											  "<<<Payroll Information>>>" + "\n\n"));
				printData.Add(new TextSection("ListItemNdx1", m_textFont, "1.    "));
				printData.Add(new TextSection("ListItem1", m_textFont, "If you processed payroll in QuickBooks, your financial statement in LedgerWorks may be incorrect because payroll information cannot be converted. To correct this, you may need to make journal entries to the trial balance in LedgerWorks.\n\n"));

				printData.Add(new TextSection("ListItemNdx1", m_textFont, "2.    "));
				printData.Add(new TextSection("ListItem1", m_textFont, "Review and verify all employee federal allowances, before running payroll. During the conversion, all federal allowances are set to 99, which means no federal taxes will be withheld. For each employee enter the appropriate allowances. Follow the steps below to update federal allowances for your employees:\n"));

				printData.Add(new TextSection("ListItemNdx2", m_textFont, "1.    "));
				printData.Add(new TextSection("ListItem2", m_textFont, "From the Maintain menu, select Employees/Sales Reps.\n"));

				printData.Add(new TextSection("ListItemNdx2", m_textFont, "2.    "));
				printData.Add(new TextSection("ListItem2", m_textFont, "In the Employee ID field, click the drop-down to select an employee.\n"));

				printData.Add(new TextSection("ListItemNdx2", m_textFont, "3.    "));
				printData.Add(new TextSection("ListItem2", m_textFont, "Select the Withholding Info tab. Find the Federal Allowance field, and enter the apropriate allowance. The Federal Allowance field is usually in the first row."));
			}
		}
	}
}
