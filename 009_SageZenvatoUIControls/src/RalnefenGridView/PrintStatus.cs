	/*
	 * Form with a centered message label and a Cancel button; the write-only Msg property sets the
	 * label text.
	 */
	using System;
	using System.Windows.Forms;
	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		public partial class PrintStatus : Form
		{
			public String Msg
			{
				set
				{
					mMsg.Text = value;
				}
			}
			public PrintStatus()
			{
				InitializeComponent();
			}
		}
	}
