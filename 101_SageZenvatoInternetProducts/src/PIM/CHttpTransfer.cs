/*
 * Sends a string payload as an HTTP request and returns the response body as a string, raising
 * upload and download progress events along the way. HttpMethod and HttpHeaders can be set before
 * HttpOpen; they are buffered in fields and applied when HttpOpen creates the request, and after
 * that they go straight onto the request. HttpSend writes the payload and reads the reply in
 * chunks of bufferSize characters, then clears m_request on success or failure, so every send
 * needs a new HttpOpen. Connected reports whether an opened request is still waiting to be sent.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;

namespace Sage.Zenvato.InternetProducts.PIM
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IHttpTransfer))]
	[ProgId("InternetProducts25.HttpTransfer")]
	[Guid("B420D3A4-5F62-4C2B-A67D-5E4222912553")]
	public class CHttpTransfer : IHttpTransfer
	{
		/// <summary>
		/// Chunk size in characters for both directions; a 25-character payload is written as 10,
		/// 10 and 5, and HttpUploadData reports 10, 20 and 25.
		/// </summary>
		const int bufferSize = 10;

		public CHttpTransfer()
		{
			
		}

		#region code which raises public events (ie. manages IPPS events)

		public event IntDelegate HttpUploadStart;
		public event IntDelegate HttpUploadData;
		public event VoidDelegate HttpUploadComplete;
		public event LongDelegate HttpDownloadStart;
		public event IntDelegate HttpDownloadData;
		public event VoidDelegate HttpDownloadComplete;
		

		protected void OnHttpUploadStart(int lTotalBytesToSend)
		{
			IntDelegate del = HttpUploadStart;
			if(del != null)
				del(lTotalBytesToSend);
		}


		protected void OnHttpUploadData(int lTotalBytesSent)
		{
			IntDelegate del = HttpUploadData;
			if(del != null)				
				del(lTotalBytesSent); 
		}

		protected void OnHttpUploadComplete()
		{
			VoidDelegate del = HttpUploadComplete;
			if(del != null)
				del();
		}

		protected void OnHttpDownloadStart(long lTotalBytesExpected)
		{
			LongDelegate del = HttpDownloadStart;
			if(del != null)
				del(lTotalBytesExpected);
		}

		protected void OnHttpDownloadData(int lTotalBytesReceived)
		{
			IntDelegate del = HttpDownloadData;
			if(del != null)
				del(lTotalBytesReceived);
		}

		protected void OnHttpDownloadComplete()
		{
			VoidDelegate del = HttpDownloadComplete;
			if(del != null)
				del();
		}

		#endregion

		#region IHttpTransport interface 
		
		public void HttpHeaders(string HeaderName, string Value)
		{
			// Before HttpOpen the header is buffered; Set replaces any earlier value stored under
			// the same name.
			if(m_request == null)
			{
				if(m_Headers == null)
					m_Headers = new WebHeaderCollection();
				m_Headers.Set(HeaderName, Value);
			}
			else
				SetRequestHeader(HeaderName, Value);
		}

		public void HttpOpen(string url)
		{
			// Nulls out any old values, starts a new session.
			m_request = WebRequest.Create(url) as HttpWebRequest;
			if (m_request == null)
			{
				// WebRequest.Create returns a different request type for schemes such as file or
				// ftp, so the cast yields null for them.
				throw new ArgumentException("Not an HTTP URL", nameof(url));
			}

			// Connection is with a database, this will serve us well.
			m_request.SendChunked = true;

			// Needed for a php file.
			m_request.ContentType = "application/x-www-form-urlencoded";
			// The default content type is set first, so a buffered Content-Type header applied
			// below overrides it.
			if(m_HttpMethod != null)
			{
				m_request.Method = m_HttpMethod;
				// The buffered method is used once; the next HttpOpen falls back to
				// HttpWebRequest's default GET unless HttpMethod is set again.
				m_HttpMethod = null;
			}
			if(m_Headers != null)
			{
				// Set the header values now.
				for(int x = 0; x < m_Headers.Keys.Count; x++)
					SetRequestHeader(m_Headers.Keys[x], m_Headers.Get(m_Headers.Keys[x]));
				m_Headers.Clear();
				m_Headers = null; // hide it.
			}
		}

		/// <summary>
		/// Headers that cannot go through the header collection are set through their properties.
		/// </summary>
		private void SetRequestHeader(string name, string value)
		{
			// The name is matched case-insensitively; these headers are exposed through
			// HttpWebRequest properties, and Headers.Set throws for them.
			switch(name.ToLowerInvariant())
			{
				case "content-type": m_request.ContentType = value; break;
				case "user-agent": m_request.UserAgent = value; break;
				case "accept": m_request.Accept = value; break;
				case "referer": m_request.Referer = value; break;
				default: m_request.Headers.Set(name, value); break;
			}
		}

		public object HttpSend(object payload)
		{			
			StringBuilder sbDown = new StringBuilder();
			try
			{				
				#region code to send 

				StringBuilder sbUp = new StringBuilder(payload.ToString());				
				using (Stream outputStream = m_request.GetRequestStream())
				{
					OnHttpUploadStart(sbUp.Length);
					int lTotalSend = 0;
					while (sbUp.Length > 0)
					{
						int lBuffer = Math.Min(sbUp.Length, bufferSize);
						// Encoding.ASCII gives one byte per character, so lTotalSend counts both
						// characters and bytes; characters outside ASCII are sent as '?'.
						byte[] writeData = Encoding.ASCII.GetBytes(sbUp.ToString(0, lBuffer));
						sbUp.Remove(0, lBuffer);
                        outputStream.Write(writeData, 0, writeData.Length);
						lTotalSend += lBuffer;
						OnHttpUploadData(lTotalSend);
					}                    
				}
				OnHttpUploadComplete();
				#endregion

				 #region code to get the reseponse stream 

				using (WebResponse response = m_request.GetResponse())
				{
					using (Stream inputStream = response.GetResponseStream())
					{					
						// ContentLength is -1 when the response carries no length, and that value
						// is passed on to HttpDownloadStart unchanged.
						OnHttpDownloadStart(response.ContentLength);
						Encoding decode = System.Text.Encoding.ASCII;
						StreamReader myStreamReader = new StreamReader(inputStream, decode);
						char[] ch = new Char[bufferSize];
						int lTotal = 0;

						int nBytesRead = myStreamReader.Read(ch, 0, bufferSize);
						while (nBytesRead > 0)
						{
							lTotal += nBytesRead;
							// The running total is a character count taken from the ASCII reader,
							// so it matches the bytes received.
							OnHttpDownloadData(lTotal);
							String str = new String(ch, 0, nBytesRead);
							sbDown.Append(str);
							nBytesRead = myStreamReader.Read(ch, 0, bufferSize);
						}
						OnHttpDownloadComplete();
					}
				}

				#endregion
			}
			catch (WebException)
			{
				throw;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// Clearing the request makes Connected false, sends HttpMethod and HttpHeaders
				// back to buffering, and means a second HttpSend needs another HttpOpen.
				m_request = null;
			}

			return sbDown.ToString();
		}

		public bool Connected
		{
			get{ return m_request != null; }
		}

		public string HttpMethod
		{
			get
			{
				if(m_request != null)
					return m_request.Method;
				return m_HttpMethod;
			}
			set
			{
				if(m_request != null)
					m_request.Method = value;
				else
					m_HttpMethod = value;
			}
		}

		public void Cancel()
		{
			// Aborting makes a pending GetRequestStream or GetResponse call in HttpSend throw a
			// WebException.
			if(m_request != null)
				m_request.Abort();
		}

		#endregion
	
		#region Fields

		private HttpWebRequest m_request;
		private WebHeaderCollection m_Headers;
		private string m_HttpMethod;

		#endregion

	}
}
