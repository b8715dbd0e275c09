using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common.Filter;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.Advisor
{
	/// <summary>
	/// AdvisorHistoryModel
	/// List of messages previously displayed to a user.  
	/// This list can be kept per user along with a bookmarked flag.
	/// </summary>
	public static class AdvisorHistoryModel
	{

		/// <summary>
		/// This method is provided to query a list of advice messages previously displayed to the current user.  
		/// This list is maintained per user.  A list will be returned sorted by the DateModified field in desc order.
		/// </summary>
		/// <returns></returns>
		public static AdviceMessageHistoryList RequestAdviceMessageHistoryListByCurrentUser()
		{
			AdviceMessageHistoryList ADHistoryList = new AdviceMessageHistoryList();
			// With no default database, returns an empty list without querying.
			if (CompanyContext.Instance.DbOperationContextFactory.DefaultDatabase == null)
				return ADHistoryList;

			PropertyFilterGroup historyListFilter = new PropertyFilterGroup();
			historyListFilter.Combination = PropertyFilterGroup.CombinationOperator.And;
			// Only rows belonging to the current user are loaded.
			historyListFilter.Operands.Add(new PropertyFilter(AdviceMessageHistoryProperty.UserGuid,
				PropertyFilter.ComparisonOperator.EqualTo, CompanyContext.Instance.CurrentUser.Guid));
			
            // Bookmarked rows come first, then rows in newest-modified order. The order of these
            // two adds sets that priority.
            historyListFilter.SortOrders.Add(new PropertySortOrder(AdviceMessageHistoryProperty.IsBookmarked, PropertySortDirection.Descending));
            historyListFilter.SortOrders.Add(new PropertySortOrder(AdviceMessageHistoryProperty.Timestamp, PropertySortDirection.Descending));
			ADHistoryList.LoadAll(historyListFilter);
			
			return ADHistoryList;
		}

		/// <summary>
		/// This method is provided to delete a single bookmarked advice message history item for the specified AdvisorHistoryID
		/// </summary>
		/// <param name="MessageID">Message GUID</param>
		public static bool DeleteBookmarkedMessage(Guid MessageID)
		{
			bool result = true;

			// Build the history filter
			PropertyFilterGroup historyListFilter = new PropertyFilterGroup();
			historyListFilter.Combination = PropertyFilterGroup.CombinationOperator.And;
			// Only the current user's bookmarked rows with this message id are removed; other users'
			// rows and unbookmarked rows stay.
			historyListFilter.Operands.Add(new PropertyFilter(AdviceMessageHistoryProperty.UserGuid,
				PropertyFilter.ComparisonOperator.EqualTo, CompanyContext.Instance.CurrentUser.Guid));
			historyListFilter.Operands.Add(new PropertyFilter(AdviceMessageHistoryProperty.IsBookmarked,
				PropertyFilter.ComparisonOperator.EqualTo, true));
			historyListFilter.Operands.Add(new PropertyFilter(AdviceMessageHistoryProperty.MessageGuid,
				PropertyFilter.ComparisonOperator.EqualTo, MessageID));

			// Get the History messages
			AdviceMessageHistoryList historyList = new AdviceMessageHistoryList();
			historyList.Load(historyListFilter);

			// Load sits outside the try, so a load failure propagates. Only failures while marking
			// or saving turn into false.
			try
			{
				historyList.MarkAsDeleted();
				historyList.Save();
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Strip off disallowed character for Windows filename
		/// </summary>
		/// <param name="windowName"></param>
		/// <returns></returns>
		public static string GenerateWindowsIdentiferFromName(string windowName)
		{
			// Null or empty input returns null, not an empty string.
			string windowIdentifier = null;
			// There are a number of characters that are not valid in a file path
			// after filtering out this characters try taking windowless
			// Open Reports have duplicates, there can parsed off with a ':'
			if (!string.IsNullOrEmpty(windowName))
			{
				// Trimming happens before filtering and cutting. For example, " Sales/Invoice:2 "
				// gives "SalesInvoice", while "Report A :2" keeps its trailing space as "Report A
				// ".
				char[] toFilter = new[] { '/', '\\', '\'', '<', '>' }; // special chars for url or FileName
				windowIdentifier = windowName.Trim();
				int indexer;

				for (int i = 0; i < toFilter.Length; i++)
				{
					windowIdentifier = windowIdentifier.Replace(toFilter[i].ToString(), "");
				}

				indexer = windowIdentifier.IndexOf(":");
				// A leading ':' (index 0) is kept. For example, ":x" stays ":x".
				if (indexer > 0)
				{
					windowIdentifier = windowIdentifier.Remove(indexer);
				}
			}
			return windowIdentifier;
		}

		public static string[] AllWindowsWithHistory()
		{
			AdviceMessageHistoryList historyList = RequestAdviceMessageHistoryListByCurrentUser();
			List<string> allWindows = AddToWindowsWithMessageCollection( historyList);
			
			return allWindows.ToArray();
		}

		private static List<string> AddToWindowsWithMessageCollection(AdviceMessageHistoryList historyList)
		{
			List<string> allWindows = new List<string>();
			// Set up the converter
			UTF8Encoding utf8 = new UTF8Encoding();
			
			// Each payload is Base64-encoded UTF-8 XML. A null or non-Base64 payload throws and
			// aborts the whole listing.
			foreach (AdviceMessageHistory item in historyList)
			{
				// Convert the payload
				byte[] payloadbytes = System.Convert.FromBase64String(item.DisplayActionPayload);
				string payloadDecoded = utf8.GetString(payloadbytes);
				
				string window = GetWindowNameFromPayload(payloadDecoded);
				
				// Duplicate and empty names are skipped. First-seen order is kept, which follows
				// the bookmark and date sort.
				if (!string.IsNullOrEmpty(window) && !allWindows.Contains(window))
				{
					
					allWindows.Add(window);
					
				}
			}
			
			return allWindows;
		}

		private static string GetWindowNameFromPayload(string payload )
		{
			string windowName = string.Empty;

			if (!string.IsNullOrEmpty(payload ))
			{
				using (XmlReader xmlData = XmlReader.Create(new StringReader(payload)))
				{
					// Only the first HostWindowId element is used. With no such element the result
					// is empty, and malformed XML throws.
					if (xmlData.ReadToFollowing("HostWindowId"))
					{
						windowName = xmlData.ReadString();
					}
				}
			}
			return windowName;
		}



		private static void CompanyOpened(object sender, EventArgs e)
		{
			OnDataChangedAsync();
		}

		public delegate void DataChangedEventHandler();
		public static event DataChangedEventHandler DataChangedAsync;
		private static void OnDataChangedAsync()
		{
			DataChangedEventHandler handler = DataChangedAsync;
			if (handler != null)
			{
				// The delegate's BeginInvoke runs the handler on the thread pool without waiting.
				// It needs a single target, so each subscriber is started on its own. No
				// EndInvoke is called, so handler exceptions are not seen here.
				foreach (DataChangedEventHandler target in handler.GetInvocationList())
					target.BeginInvoke(null, null);
			}
		}

		/// <summary>
		/// The subscription is made on first use of this class. CompanyOpened events raised before
		/// then are not received.
		/// </summary>
		static AdvisorHistoryModel()
		{
			CompanyContext.Instance.CompanyOpened += new Sage.Zenvato.BusinessLogic.CompanyOpenedEventHandler(CompanyOpened);
		}
	}
}
