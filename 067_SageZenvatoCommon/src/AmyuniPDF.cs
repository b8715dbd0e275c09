using System;
using System.Drawing.Printing;

using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Used to control Amyuni PDF printing options to force it to output PDF's to a given file name
	/// instead of the one it uses by default, which is overwritten each time a new print job is generated.
	/// </summary>
	public class AmyuniPDF
	{
		/// <summary>
		/// These values are combined as bits and passed to the driver as a short, so each value
		/// must be a distinct power of two.
		/// </summary>
		[Flags]
		public enum OptionFlags : short
		{
			None = 0,
			NoPrompt = 1,
			UseFileName = 2,
			Concatenate = 4,
			DisableCompression = 8,
			EmbedFonts = 16
		};

		private const string DEFAULT_PDF_DRIVER_NAME = "Sage 50 E-mail Writer v3";
		public static string PrinterName { get { return DEFAULT_PDF_DRIVER_NAME; } }

		/// <summary>
		/// Sets default PDF print driver name file options
		/// </summary>
		/// <param name="fileName"></param>
		public static void SetDefaultFileNameOptions(string fileName)
		{
			// No prompt combined with a given file name makes output go straight to fileName.
			SetFileNameOptions(fileName, OptionFlags.NoPrompt | OptionFlags.UseFileName);
		}
		
		/// <summary>
		/// Sets the PDF print driver name file options
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="flags"></param>
		public static void SetFileNameOptions(string fileName, OptionFlags flags)
		{
			GeneralInterop.AmyuniDriverFileOptions(fileName, (short)flags);
		}

		public static void StartPrinting(string fileName)
		{
			AmyuniPDF.SetDefaultFileNameOptions(fileName);
		}

		public static void EndPrinting()
		{
			// A null name with no flags sets the driver's file options back after a job that used
			// a fixed file name.
			AmyuniPDF.SetFileNameOptions(null, OptionFlags.None);
		}
	}
}
