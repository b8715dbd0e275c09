using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RichTextBoxPrinting
{
    /// <summary>
    /// Renders RichTextBox content through EM_FORMATRANGE, so the control's own layout engine
    /// formats the text for the page or bitmap.
    /// </summary>
    public class RichTextBoxPrinter
    {
        [DllImport("USER32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

        //Convert the unit used by the .NET framework (1/100 inch) 
        //and the unit used by Win32 API calls (twips 1/1440 inch)
        private const double anInch = 14.4;


        [StructLayout(LayoutKind.Sequential)]
        private struct CHARRANGE
        {
            public int cpMin;         //First character of range (0 for start of doc)
            public int cpMax;           //Last character of range (-1 for end of doc)
        }


        [StructLayout(LayoutKind.Sequential)]
        private struct FORMATRANGE
        {
            public IntPtr hdc;           //Actual DC to draw on
            public IntPtr hdcTarget;      //Target DC for determining text formatting
            public RECT rc;            //Region of the DC to draw to (in twips)
            public RECT rcPage;        //Region of whole DC (page size) (in twips)
            public CHARRANGE chrg;          //Range of text to draw (see earlier declaration)
        }


        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private const int WM_USER = 0x0400;
        private const int EM_FORMATRANGE = WM_USER + 57;

        /// <summary>
        /// To print to a printer
        /// </summary>
        /// <param name="control">The RichTextBox you want to print</param>
        /// <param name="charFrom">First index from which you want to start the printing</param>
        /// <param name="charTo">Last index until where you want to stop printing</param>
        /// <param name="e">Pass the e as you got in printPage event</param>
        /// <returns>Last vsible Character index</returns>
        public static int Print(
                    RichTextBox control, int charFrom,
                    int charTo, PrintPageEventArgs e)
        {
            // Margins arrive in hundredths of an inch. Multiplying by 14.4 gives twips, so a
            // margin of 100 (one inch) becomes 1440.
            RECT rectToPrint;
            rectToPrint.Top =
                 (int)(e.MarginBounds.Top * anInch);
            rectToPrint.Bottom =
                 (int)(e.MarginBounds.Bottom * anInch);
            rectToPrint.Left =
                 (int)(e.MarginBounds.Left * anInch);
            rectToPrint.Right =
                 (int)(e.MarginBounds.Right * anInch);

            RECT rectPage;
            rectPage.Top = (int)(e.PageBounds.Top * anInch);
            rectPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
            rectPage.Left = (int)(e.PageBounds.Left * anInch);
            rectPage.Right = (int)(e.PageBounds.Right * anInch);

            // The HDC is borrowed from the Graphics, so e.Graphics must not be drawn on until
            // ReleaseHdc below.
            IntPtr hdc = e.Graphics.GetHdc();

            FORMATRANGE fmtRange;
            // A cpMax of -1 would mean end of text; the image overload passes Text.Length instead.
            fmtRange.chrg.cpMax = charTo; //Indicate character from to character to 
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;                    //Use the same DC for measuring and rendering
            fmtRange.hdcTarget = hdc;              //Point at printer hDC
            fmtRange.rc = rectToPrint;             //Indicate the area on page to print
            fmtRange.rcPage = rectPage;            //Indicate size of page

            IntPtr res = IntPtr.Zero;

            IntPtr wparam = IntPtr.Zero;
            // A nonzero wParam makes the control draw. Zero would only measure the text that fits.
            wparam = new IntPtr(1);

            IntPtr lParam = IntPtr.Zero;
            // SendMessage takes a raw pointer, so the struct is copied to unmanaged memory. The
            // call is synchronous, so the copy is freed right after it.
            lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lParam, false);

            res = SendMessage(control.Handle, EM_FORMATRANGE, wparam, lParam);

            Marshal.FreeCoTaskMem(lParam);

            //Release the device context handle obtained by a previous call
            e.Graphics.ReleaseHdc(hdc);

            // The result is the index one past the last character that fit. A PrintPage handler
            // can pass it back as charFrom for the next page and set HasMorePages while it is
            // below the text length.
            return res.ToInt32();
        }

        /// <summary>
        /// To print to an Image
        /// </summary>
        /// <param name="control">The RichTextBox you wnat to print</param>
        /// <param name="width">Width of the region you want to print</param>
        /// <param name="height">Height of the region you want to print</param>
        /// <returns>An Image</returns>
        public static Image Print(RichTextBox control, int width, int height)
        {
            // Width and height are pixels here. They become hundredths of an inch before the print
            // arguments are built, so 960 px at 96 dpi gives 1000.
            Image img = new Bitmap(width, height);

            using (Graphics gr = Graphics.FromImage(img))
            {
                width = (int)(width * 100 / img.HorizontalResolution);
                height = (int)(height * 100 / img.VerticalResolution);
                Rectangle marginBounds = new Rectangle(0, 0, width, height);
                Rectangle pageBounds = new Rectangle(0, 0, width, height);
                PrintPageEventArgs pargs = new PrintPageEventArgs(gr, marginBounds, pageBounds, null);
                // Only one rectangle's worth of text is drawn, and the returned end index is not
                // used.
                RichTextBoxPrinter.Print(control, 0, control.Text.Length, pargs);
            }

            return img;

        }
    }
}
