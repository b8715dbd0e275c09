using System;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
	{
	/// <summary>
	/// Progress Event arguments for QuickBookToZenvatoConverter
	/// </summary>
	public class ImportProgressEventArgs : EventArgs
		{

		private int m_resultCode;
		private Exception m_exception;

		private ImportStatus m_status;
		private String m_statusText;
		private int m_percentComplete;

		/// <summary>
		/// Gets or sets the text explaining the current import progress and status
		/// </summary>
		public string StatusText
			{
			get { return m_statusText; }
			set { m_statusText = value; }
			}

		/// <summary>
		/// Gets or sets the status of the import
		/// </summary>
		public ImportStatus Status
			{
			get { return m_status; }
			set { m_status = value; }
			}

		/// <summary>
		/// Gets or sets the progress in terms of percent complete
		/// </summary>
		public int PercentComplete
			{
			get { return m_percentComplete; }
			set { m_percentComplete = value; }
			}

		/// <summary>
		/// Gets the convert result code associated with the progress event
		/// <see cref="QuickBooksToZenvatoConverter"/>
		/// </summary>
		public int ResultCode
			{
			get { return m_resultCode; }
			internal set { m_resultCode = value; }
			}

		/// <summary>
		/// Exception that occurs during the import
		/// </summary>
		public Exception Exception
			{
			get { return m_exception; }
			set { m_exception = value; }
			}

		/// <summary>
		/// Gets the string representation of the import progress information.
		/// </summary>
		/// <returns>The string value representing the object.</returns>
		public override string ToString()
			{
			return String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ImportProgressEventArgs.StringRepresentationFormat"),
				this.StatusText, this.Status.ToString(), this.PercentComplete, this.ResultCode, this.Exception == null ? String.Empty : this.Exception.Message);
			}

		}//end of class
	}//end of namespace
