using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// Prints a one-page checklist: a rounded header table followed by three numbered steps, or
    /// only two when the user is registered for tax updates, in which case the tax calculation step
    /// is left out.
    /// </summary>
    class NextStepsPrintDocument : PrintDocument
    {
        /// <summary>
        /// These drawing resources are static but are created at the start of every page print and
        /// disposed in its finally block, so they can only be used while OnPrintPage is running.
        /// </summary>
        private static Font BOLD_FONT;
        private static Font NORMAL_FONT;
        private static Font NORMAL_UNDERLINE_FONT;
        private static Pen headerPen;
        private static Brush headerBrush;

        /// <summary>
        /// Decides both which steps are printed and how they are numbered: 1-2 when true, 1-3 when
        /// false.
        /// </summary>
        private bool m_isRegisteredForTaxUpdate;

        public NextStepsPrintDocument(bool isRegisteredForTaxUpdate)
        {
            m_isRegisteredForTaxUpdate = isRegisteredForTaxUpdate;
        }

        /// <summary>
        /// Initialize static fields
        /// This is done via a method because it is used to manage the lifecycle of these resources
        /// </summary>
        private void InitializeStaticResources()
        {
            // Step text measured with these 8 pt fonts drives every x and y advance, so changing a
            // size moves all the later lines on the page.
            BOLD_FONT = new Font(@"Tahoma", 8, FontStyle.Bold, GraphicsUnit.Point);
            NORMAL_FONT = new Font(@"Tahoma", 8, FontStyle.Regular, GraphicsUnit.Point);
            NORMAL_UNDERLINE_FONT = new Font(@"Tahoma", 8, FontStyle.Underline, GraphicsUnit.Point);

            headerBrush = new SolidBrush(Color.FromArgb(173, 173, 173));
            headerPen = new Pen(headerBrush);
        }

        /// <summary>
        /// Dispose of static fields
        /// This is done via a method because it is used to manage the lifecycle of these resources
        /// </summary>
        private void DisposeStaticResources()
        {
            // These objects must already have been created by InitializeStaticResources; if any of
            // them is null, this call throws from inside the finally block.
            BOLD_FONT.Dispose();
            NORMAL_FONT.Dispose();
            NORMAL_UNDERLINE_FONT.Dispose();
            headerPen.Dispose();
            headerBrush.Dispose();
        }

        /// <summary>
        /// OnBeginPrintHanlder
        /// </summary>
        /// <param name="ev">PrintEventArgs</param>
        protected override void OnBeginPrint(PrintEventArgs ev)
        {
            base.OnBeginPrint(ev);

            // The print dialog is shown here, inside BeginPrint, so that cancelling it sets
            // ev.Cancel and stops the job before any page is rendered.
            PrintDialog printDlg = new PrintDialog();
            
            try
            {
                DocumentName = "Payroll Setup Wizard - Next Steps";
                printDlg.Document = this;
                // Any result other than OK, including Cancel, aborts printing.
                if (printDlg.ShowDialog() != DialogResult.OK)
                {
                    ev.Cancel = true;
                }
                // The dialog is only disposed on the success path; if ShowDialog throws, the catch
                // shows the message and the dialog is left to finalization.
                printDlg.Dispose();
            }
            catch (Exception e)
            {
                // Errors are shown to the user and not rethrown, so if the dialog fails the print
                // job still goes ahead.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
        
        /// <summary>
        /// Prints the next steps page.
        /// </summary>
        /// <param name="ev">PrintPageEventArgs</param>
        protected override void OnPrintPage(PrintPageEventArgs ev)
        {
            // The resources are created on every page, and they are disposed in the finally block
            // below, so each page starts and ends with a fresh set.
            base.OnPrintPage(ev);

            // Initialize the static resources
            InitializeStaticResources();

            try
            {
                // All positions are in page units measured from the top-left of the margin bounds,
                // and every later step is laid out relative to leftEdge.
                int leftEdge = ev.MarginBounds.Left;
                int topEdge = ev.MarginBounds.Top;

                int xPos = leftEdge;
                int yPos = topEdge;

                TextSection header = new TextSection(BOLD_FONT, "Next Steps");
                DrawTextSection(header, ev, xPos, ref yPos);
                // This leaves a gap of two bold-line heights below the heading before the intro
                // sentence.
                yPos += BOLD_FONT.Height * 2;

                
                TextSection titleSection = new TextSection(NORMAL_FONT, "Continue setting up payroll information by following these steps.");
                DrawTextSection(titleSection, ev, xPos, ref yPos);
                yPos += BOLD_FONT.Height;

                // DrawTable moves xPos 8 units right and yPos down one 12 pt line height, so the
                // steps below start indented inside the table border.
                DrawTable(ev, ref xPos, ref yPos);

                // The step numbering passed as the last argument has to match the branch: the
                // tax-calculation step is numbered 1 only when it is shown.
                if (m_isRegisteredForTaxUpdate)
                {
                    yPos += BOLD_FONT.Height * 2;
                    DrawGLAccountStep(ev, xPos, ref yPos, leftEdge, 1);

                    yPos += BOLD_FONT.Height * 2;
                    DrawEmployeeInformationStep(ev, xPos, ref yPos, leftEdge, 2);
                }
                else
                {
                    yPos += BOLD_FONT.Height * 2;
                    DrawTaxCalculationStep(ev, xPos, ref yPos, leftEdge, 1);

                    yPos += BOLD_FONT.Height * 2;
                    DrawGLAccountStep(ev, xPos, ref yPos, leftEdge, 2);

                    yPos += BOLD_FONT.Height * 2;
                    DrawEmployeeInformationStep(ev, xPos, ref yPos, leftEdge, 3);
                }
            }
            catch (Exception e)
            {
                // Drawing errors are swallowed after a message box; the page is still emitted with
                // whatever had already been drawn.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            finally
            {
                // Dispose of the static resources
                DisposeStaticResources();
            }
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, int xPos, int yPos)
        {
            DrawTextSection(textSection, ev, xPos, yPos, Brushes.Black);
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, int xPos, int yPos, Brush brush)
        {
            // This is the base overload; the others only measure the string and advance the
            // caller's x and/or y by its rounded size.
            ev.Graphics.DrawString(textSection.Text, textSection.Font, brush, xPos, yPos);
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        /// <param name="textSection">Text to be displayed.</param>
        /// <param name="ev">PrintPageEventArgs object.</param>
        /// <param name="xPos">The ref x value to print the text.</param>
        /// <param name="yPos">The y value to print the text.</param>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, ref int xPos, int yPos)
        {
            DrawTextSection(textSection, ev, ref xPos, yPos, Brushes.Black);
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        /// <param name="textSection">Text to be displayed.</param>
        /// <param name="ev">PrintPageEventArgs object.</param>
        /// <param name="xPos">The ref x value to print the text.</param>
        /// <param name="yPos">The y value to print the text.</param>
        /// <param name="brush">The text brush.</param>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, ref int xPos, int yPos, Brush brush)
        {
            SizeF textSize = ev.Graphics.MeasureString(textSection.Text, textSection.Font);
            DrawTextSection(textSection, ev, xPos, yPos, brush);
            // Convert.ToInt32 rounds to the nearest value (banker's rounding on .5), so a run of
            // segments can drift a unit or so from the true text width.
            xPos += Convert.ToInt32(textSize.Width);
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        /// <param name="textSection">Text to be displayed.</param>
        /// <param name="ev">PrintPageEventArgs object.</param>
        /// <param name="xPos">The x value to print the text.</param>
        /// <param name="yPos">The ref y value to print the text.</param>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, int xPos, ref int yPos)
        {
            DrawTextSection(textSection, ev, xPos, ref yPos, Brushes.Black);
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        /// <param name="textSection">Text to be displayed.</param>
        /// <param name="ev">PrintPageEventArgs object.</param>
        /// <param name="xPos">The x value to print the text.</param>
        /// <param name="yPos">The ref y value to print the text.</param>
        /// <param name="brush">The text brush.</param>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, int xPos, ref int yPos, Brush brush)
        {
            SizeF textSize = ev.Graphics.MeasureString(textSection.Text, textSection.Font);
            DrawTextSection(textSection, ev, xPos, yPos, brush);
            // Advancing y by the measured height is what moves the caller to the next line after a
            // line-ending segment.
            yPos += Convert.ToInt32(textSize.Height);
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        /// <param name="textSection">Text to be displayed.</param>
        /// <param name="ev">PrintPageEventArgs object.</param>
        /// <param name="xPos">The ref x value to print the text.</param>
        /// <param name="yPos">The ref y value to print the text.</param>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, ref int xPos, ref int yPos)
        {
            DrawTextSection(textSection, ev, ref xPos, ref yPos, Brushes.Black);
        }

        /// <summary>
        /// Draws the passed in text section starting at the passed in position.
        /// </summary>
        /// <param name="textSection">Text to be displayed.</param>
        /// <param name="ev">PrintPageEventArgs object.</param>
        /// <param name="xPos">The ref x value to print the text.</param>
        /// <param name="yPos">The ref y value to print the text.</param>
        /// <param name="brush">The text brush.</param>
        private void DrawTextSection(TextSection textSection, PrintPageEventArgs ev, ref int xPos, ref int yPos, Brush brush)
        {
            SizeF textSize = ev.Graphics.MeasureString(textSection.Text, textSection.Font);
            DrawTextSection(textSection, ev, xPos, yPos, brush);
            // Both coordinates are advanced, which is used for the last segment of a row so that y
            // moves to the next line; the caller then resets x.
            xPos += Convert.ToInt32(textSize.Width);
            yPos += Convert.ToInt32(textSize.Height);
        }

        /// <summary>
        /// Draws the header table at the specified x and y positions.  Shifts x and y values.
        /// </summary>
        /// <param name="ev">PrintPageEventArgs object.</param>
        /// <param name="x">The ref x value for drawing the table.</param>
        /// <param name="y">The ref y value for drawing the table.</param>
        private void DrawTable(PrintPageEventArgs ev, ref int x, ref int y)
        {
            // This font is used only for its line height, which sets the header band height and
            // the table height (16 of these lines); it is disposed at the end of the method.
            Font headerFont = new Font(@"Tahoma", 12);

            GraphicsPath headerPath = new GraphicsPath();

            // Despite its name, this is the absolute right edge of the table: 525 units past the
            // starting x.
            int width = x + 525;

            headerPath.StartFigure();
            // The figure starts at the bottom-left of the header band and goes up, through a 12x12
            // arc for the top-left corner, across the top, through the top-right arc and down;
            // CloseFigure then adds the bottom edge.
            headerPath.AddLine(x, y + headerFont.Height, x, y + 6);
            headerPath.AddArc(x, y, 12, 12, 180, 90);
            headerPath.AddLine(x + 6, y, width - 6, y);
            headerPath.AddArc(width - 12, y, 12, 12, 270, 90);
            headerPath.AddLine(width, y + 6, width, y + headerFont.Height);
            headerPath.CloseFigure();

            ev.Graphics.DrawPath(Pens.Silver, headerPath);
            ev.Graphics.FillPath(Brushes.Silver, headerPath);

            // These are the left, bottom and right borders of the table body, running from below
            // the header to 16 header-font lines below the table's top.
            ev.Graphics.DrawLine(Pens.Silver, x, y + headerFont.Height, x, y + headerFont.Height * 16);
            ev.Graphics.DrawLine(Pens.Silver, x, y + headerFont.Height * 16, width, y + headerFont.Height * 16);
            ev.Graphics.DrawLine(Pens.Silver, width, y + headerFont.Height * 16, width, y + headerFont.Height);

            DrawTextSection(new TextSection(BOLD_FONT, "Next Steps:"), ev, x + 8, y + 4, Brushes.White);
            // The offset of 300 matches the leftMargin + 300 column used by the step methods, so
            // the heading sits above the "go to" column only while the table starts at the left
            // margin.
            DrawTextSection(new TextSection(BOLD_FONT, "To open this screen, go to:"), ev, x + 300, y + 4, Brushes.White);

            // The ref updates let the caller place the steps 8 units inside the border and
            // directly below the header band.
            x += 8;
            y += headerFont.Height;

            headerFont.Dispose();
        }

        /// <summary>
        /// Draws the Tax calculation formula description.
        /// </summary>
        /// <param name="ev">PrintPageEventArgs.</param>
        /// <param name="x">The x position with which to start drawing.</param>
        /// <param name="y">The y position with which to start drawing.</param>
        /// <param name="leftMargin">The left margin of the page.</param>
        /// <param name="cardinal">The cardinal of the step.</param>
        private void DrawTaxCalculationStep(PrintPageEventArgs ev, int x, ref int y, int leftMargin, int cardinal)
        {
            // tabX indents the description lines 16 units past the step title; it stays fixed
            // while x is advanced by each segment.
            int tabX = x + 16;

            DrawTextSection(new TextSection(BOLD_FONT, string.Format("{0}. Set up tax calculations", cardinal)), ev, x, ref y);
            x = tabX;

            DrawTextSection(new TextSection(NORMAL_FONT, "Use the "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_UNDERLINE_FONT, "Payroll Formulas "), ev, ref x, y, Brushes.Blue);
            DrawTextSection(new TextSection(NORMAL_FONT, "screen to create"), ev, ref x, y);

            // The right-hand navigation column is positioned absolutely from the page margin
            // rather than from x, so that it lines up across all the steps.
            x = leftMargin + 300;
            DrawTextSection(new TextSection(BOLD_FONT, "Employees & Payroll "), ev, ref x, y);
            // Only the last segment of each right-column row advances y; the left-column text on
            // the same row is drawn at the unchanged y first.
            DrawTextSection(new TextSection(NORMAL_FONT, "Navigation Center"), ev, ref x, ref y);

            x = tabX;

            DrawTextSection(new TextSection(NORMAL_FONT, "the calculation for each tax you collect or"), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(NORMAL_FONT, "> click "), ev, ref x, y);
            DrawTextSection(new TextSection(BOLD_FONT, "Payroll Formulas "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_FONT, "button"), ev, ref x, ref y);

            x = tabX;

            DrawTextSection(new TextSection(NORMAL_FONT, "pay and to review formulas for each benefit."), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(NORMAL_FONT, "> select "), ev, ref x, y);
            DrawTextSection(new TextSection(BOLD_FONT, "Set Up Formulas Manually"), ev, ref x, ref y);
        }

        /// <summary>
        /// Draws the GL Account description.
        /// </summary>
        /// <param name="ev">PrintPageEventArgs.</param>
        /// <param name="x">The x position with which to start drawing.</param>
        /// <param name="y">The y position with which to start drawing.</param>
        /// <param name="leftMargin">The left margin of the page.</param>
        /// <param name="cardinal">The cardinal of the step.</param>
        private void DrawGLAccountStep(PrintPageEventArgs ev, int x, ref int y, int leftMargin, int cardinal)
        {
            int tabX = x + 16;

            DrawTextSection(new TextSection(BOLD_FONT, string.Format("{0}. Change GL accounts by tax (optional)", cardinal)), ev, x, ref y);
            x = tabX;

            DrawTextSection(new TextSection(NORMAL_FONT, "After setting up calculations for each tax,"), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(BOLD_FONT, "Employees & Payroll "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_FONT, "Navigation Center"), ev, ref x, ref y);

            x = tabX;

            DrawTextSection(new TextSection(NORMAL_FONT, "you can use the "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_UNDERLINE_FONT, "Employee Defaults "), ev, ref x, y, Brushes.Blue);
            DrawTextSection(new TextSection(NORMAL_FONT, "screen to"), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(NORMAL_FONT, "> click "), ev, ref x, y);
            DrawTextSection(new TextSection(BOLD_FONT, "Employees "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_FONT, "button"), ev, ref x, ref y);

            x = tabX;

            DrawTextSection(new TextSection(NORMAL_FONT, "change the GL account for individual taxes."), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(NORMAL_FONT, "> select "), ev, ref x, y);
            DrawTextSection(new TextSection(BOLD_FONT, "Set Up Employee Defaults"), ev, ref x, ref y);
        }

        /// <summary>
        /// Draws the Employee Inormation description.
        /// </summary>
        /// <param name="ev">PrintPageEventArgs.</param>
        /// <param name="x">The x position with which to start drawing.</param>
        /// <param name="y">The y position with which to start drawing.</param>
        /// <param name="leftMargin">The left margin of the page.</param>
        /// <param name="cardinal">The cardinal of the step.</param>
        private void DrawEmployeeInformationStep(PrintPageEventArgs ev, int x, ref int y, int leftMargin, int cardinal)
        {
            int tabX = x + 16;

            DrawTextSection(new TextSection(BOLD_FONT, string.Format("{0}. Enter employee information", cardinal)), ev, x, ref y);
            x = tabX;
            
            DrawTextSection(new TextSection(NORMAL_FONT, "Use the "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_UNDERLINE_FONT, "Maintain Employees "), ev, ref x, y, Brushes.Blue);
            DrawTextSection(new TextSection(NORMAL_FONT, "screen to enter"), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(BOLD_FONT, "Employees & Payroll "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_FONT, "Navigation Center"), ev, ref x, ref y);
            
            x = tabX;
            DrawTextSection(new TextSection(NORMAL_FONT, "your employee information. This includes"), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(NORMAL_FONT, "> click "), ev, ref x, y);
            DrawTextSection(new TextSection(BOLD_FONT, "Employees "), ev, ref x, y);
            DrawTextSection(new TextSection(NORMAL_FONT, "button"), ev, ref x, ref y);
            
            x = tabX;

            DrawTextSection(new TextSection(NORMAL_FONT, "name, address, withholding information"), ev, ref x, y);

            x = leftMargin + 300;
            DrawTextSection(new TextSection(NORMAL_FONT, "> select "), ev, ref x, y);
            DrawTextSection(new TextSection(BOLD_FONT, "View and Edit Employees"), ev, ref x, ref y);
            
            x = tabX;

            // This final line does not advance y, so the caller's next gap is measured from the
            // top of this line.
            DrawTextSection(new TextSection(NORMAL_FONT, "and elected benefits."), ev, ref x, y);
        }

        /// <summary>
        /// Internal class that contains Font and Text members
        /// </summary>
        private class TextSection
        {
            /// <summary>
            /// The Font for the text
            /// </summary>
            public Font Font;

            /// <summary>
            /// The text
            /// </summary>
            public string Text;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="font">Font</param>
            /// <param name="text">Text</param>
            public TextSection(Font font, string text)
            {
                Text = text;
                Font = font;
            }
        }
    }
}
