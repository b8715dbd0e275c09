// The new advisor's bookmark animation, from MelmeNex.Old.UI.ShrinkingForm (002); Animate now tells
// whether the animation runs.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using MelmeNex.Shared;

namespace MelmeNex.Core
{
	/// <summary>
	/// Summary description for ShrinkingForm.
	/// </summary>
	public class ShrinkingForm : System.Windows.Forms.Form
	{
		public delegate GraphicsPath CreateDrawPath(int width, int height);

		/// <summary>
		/// The registered window message that asks the host window where its notification icon
		/// (the bookmark target) is; registered by the bubble service.
		/// </summary>
		public static uint Win32GetNotificationIconMessage;

		private const int GWLP_HWNDPARENT = -8;
		private const int SRCCOPY = 0x00CC0020;

		[StructLayout(LayoutKind.Sequential)]
		private struct RECT { public int Left; public int Top; public int Right; public int Bottom; public Point Location { get { return new Point(Left, Top); } } }

		[DllImport("user32.dll")]
		private static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

		[DllImport("user32.dll")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll")]
		private static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("gdi32.dll")]
		private static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);

		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjectSource, int nXSrc, int nYSrc, int dwRop);

		[DllImport("gdi32.dll")]
		private static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		private static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
		private const int INCREMENT_PER_FRAME = 30;
		private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
		private Image m_image;
		private IntPtr m_snapShotHWnd;
		private IntPtr m_destinationHWnd;

		private Point m_sourcePoint;
		private Point m_destinationPoint;
		private double	m_hypotenuseLength;
		private double	m_adjacentLength;
		private double	m_oppositeLength;
		private double	m_sine;
		private double	m_scaleFactor = 0.95f;
		public CreateDrawPath	m_createDrawPath;
		public ShrinkingForm(IntPtr snapshotHWnd)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_snapShotHWnd = snapshotHWnd;
		}
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.Parent = m_destinationHWnd;
				return cp;
			}
		}
		public void Animate(IntPtr hWnd, Rectangle bounds)
		{
			RECT rect;
			rect = new RECT();
			GetWindowRect(m_snapShotHWnd, ref rect);

			Image image = CaptureWindow(m_snapShotHWnd, bounds.Location.X, bounds.Location.Y, bounds.Width, bounds.Height);
			Animate(hWnd, image, rect.Location);
		}
		public bool Animate(IntPtr hWnd, Image animationImage, Point startingLocation)
		{
			m_destinationHWnd = hWnd;
			m_image = animationImage;
			timer1.Interval = INCREMENT_PER_FRAME;
			timer1.Tick += new EventHandler(timer1_Tick);
			this.BackgroundImage = m_image;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.TransparencyKey = Color.White;
			this.Size = m_image.Size;
			this.Location = startingLocation;
			RECT targetRect;
			targetRect = new RECT();
			this.GetTargetRect(ref targetRect);
			// The form is shown and the timer started only when the destination reports a non-zero
			// icon rectangle.
			if (targetRect.Bottom != 0 || targetRect.Right != 0)
			{
				base.Show();
				// This sets the owner window after the handle exists, because CreateParams reads
				// m_destinationHWnd when the handle is created.
				Win32Internal.SetWindowLongPtr(base.Handle, GWLP_HWNDPARENT, hWnd);
				timer1.Start();
				return true;
			}
			return false;
		}
		private void GetTargetRect(ref RECT rect)
		{
			IntPtr rectHandle = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(rect));
			System.Runtime.InteropServices.Marshal.StructureToPtr(rect, rectHandle, false);
			Win32Internal.SendMessage(m_destinationHWnd, Win32GetNotificationIconMessage, System.IntPtr.Zero, rectHandle);
			rect = (RECT)System.Runtime.InteropServices.Marshal.PtrToStructure(rectHandle, typeof(RECT));
		}
		private void timer1_Tick(object sender, EventArgs e)
		{
			// Each tick scales the current image by m_scaleFactor, never below 1 pixel per side,
			// so repeated thumbnails cannot reach a zero size.
			int newWidth = (int)((double)m_image.Width * m_scaleFactor) == 0 ? 1 : (int)((double)m_image.Width * m_scaleFactor); 
			int newHeight = (int)((double)m_image.Height * m_scaleFactor) == 0 ? 1 : (int)((double)m_image.Height * m_scaleFactor);

			m_image = m_image.GetThumbnailImage(newWidth, newHeight, null, System.IntPtr.Zero);
			this.BackgroundImage = m_image;

			this.Size = m_image.Size;
			// A zero hypotenuse marks the first tick; the path to the tray icon is measured once
			// here and then counted down by INCREMENT_PER_FRAME.
			if (m_hypotenuseLength == 0)
			{
				RECT targetRect;
				targetRect = new RECT();
				GetTargetRect(ref targetRect);
				// An all-zero rectangle means the destination window gave no icon position, so the
				// form closes without moving.
				if (targetRect.Bottom == 0 && targetRect.Right == 0)
				{
					timer1.Stop(); 
					this.Close();
					return;
				}
				m_sourcePoint = this.Location;
				// The form's top-left corner is steered to the bottom-right corner of the icon
				// rectangle.
				m_destinationPoint = new Point(targetRect.Right, targetRect.Bottom);
				m_adjacentLength = Math.Abs(m_sourcePoint.X - m_destinationPoint.X);
				m_oppositeLength = Math.Abs(m_sourcePoint.Y - m_destinationPoint.Y);
				m_hypotenuseLength = Math.Sqrt(Math.Pow(m_adjacentLength, 2) + Math.Pow(m_oppositeLength, 2));
				m_sine = m_oppositeLength / m_hypotenuseLength;
				if (m_hypotenuseLength > INCREMENT_PER_FRAME) 
				{
					// The scale is set so the image shrinks faster on short paths; for a 300-pixel
					// path there are 10 steps and a factor of 1 - 2/10 = 0.8.
					m_scaleFactor = 1 - 2 / (double)(m_hypotenuseLength / INCREMENT_PER_FRAME);
				}
				else
				{
					m_scaleFactor = 0.2;
				}
			}
			// The remaining distance is recomputed along the same line, keeping the fixed sine so
			// the form moves straight toward the icon.
			m_hypotenuseLength = m_hypotenuseLength - INCREMENT_PER_FRAME;
			m_oppositeLength = m_hypotenuseLength * m_sine;
			m_adjacentLength = Math.Sqrt(Math.Pow(m_hypotenuseLength, 2) -  Math.Pow(m_oppositeLength, 2));

			// The sign keeps the form on the source side of the destination while the remaining
			// legs shrink.
			int lengthIsNegative = 1;
			if (m_destinationPoint.X < m_sourcePoint.X)
			{
				lengthIsNegative = -1;
			}
			int newX = (int)(m_destinationPoint.X - (lengthIsNegative * m_adjacentLength));
			lengthIsNegative = 1;
			if (m_destinationPoint.Y < m_sourcePoint.Y)
			{
				lengthIsNegative = -1;
			}
			int newY = (int)(m_destinationPoint.Y - (lengthIsNegative * m_oppositeLength));
			this.Location = new Point(newX, newY);
			SetRegionData();
			this.Refresh();
			// The form closes once less than one step is left, so it never passes the destination.
			if (m_hypotenuseLength <= INCREMENT_PER_FRAME)
			{
				timer1.Stop(); 
				this.Close();
			}
		}
		protected void SetRegionData()
		{
			if (m_createDrawPath != null)
			{
				Region newRegion = new Region(m_createDrawPath(this.Width, this.Height));
				if (this.Region != null) 
					this.Region.MakeEmpty();
				this.Region = newRegion;
			}
		}

		public static System.Drawing.Bitmap CaptureWindow(IntPtr wndHWND, int x, int y, int width, int height)
		{
			
			IntPtr hdcFrom = GetDC(wndHWND);
			IntPtr hdcTo = CreateCompatibleDC(hdcFrom); 
			IntPtr hBitmap = CreateCompatibleBitmap(hdcFrom, width, height);
			Bitmap bitmap = null;
			try 
			{
				// When the bitmap cannot be created, null is returned and the caller receives no
				// image.
				if (hBitmap == IntPtr.Zero) 
				{ 
					ReleaseDC(wndHWND, hdcFrom); 
					DeleteDC(hdcTo); 
					return null; 
				} 
                IntPtr hOld = SelectObject(hdcTo, hBitmap);

                BitBlt(hdcTo, 0, 0, width, height, hdcFrom, x, y,
					SRCCOPY);

                SelectObject(hdcTo, hOld);
				bitmap = System.Drawing.Image.FromHbitmap(hBitmap);
			}
			finally
			{
				ReleaseDC(wndHWND, hdcFrom); 
				DeleteDC(hdcTo); 
				DeleteObject(hBitmap); 
			}
			return bitmap;
		} 
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// ShrinkingForm
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShrinkingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TransparencyKey = System.Drawing.Color.White;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
