using System;
using System.Windows.Forms;

namespace BradaNix
{
	static class Program
	{
		/// <summary>
		/// Opens the diagnostic tool's main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new MainWindow());
		}
	}
}
