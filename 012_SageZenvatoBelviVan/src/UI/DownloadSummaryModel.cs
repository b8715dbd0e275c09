/*
 * Runs one sync pass against the remote service and reports its outcome. DownloadTransactions
 * reads a registry flag that can force full syncs and picks the as-of dates, either from
 * CustomAsOfDate or from the saved preferences. It then runs either the download-and-process steps
 * for each entity or, in record-sync mode, the two-way SyncRecordUpload path. New completion dates
 * are saved to the preferences only when the steps they cover succeed, and ResetDates runs
 * afterwards so the next call starts from reloaded dates. The static PostStatus overloads turn
 * statuses and exceptions into DownloadStatusEventArgs and raise the shared static event.
 */
using System;
using System.Net;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.Sync;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.DALRONO.RALNONO.Framework.Common;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace Sage.Zenvato.BelviVan.UI
{
	public class DownloadSummaryModel
	{
		#region Constants

		/// <summary>
		/// Registry value read under the product Options key; when it converts to true, every sync
		/// step in the run gets ForceFullSync set.
		/// </summary>
		const string FORCE_FULL_DOWNLOAD_KEYNAME = "BelviVanForceFullDownload";

		#endregion

		#region Attributes

		/// <summary>
		/// Backing field for BelviVanSysPrefs; it stays null until the property is first read.
		/// </summary>
		private BelviVanSystemPreferences m_belviVanSysPrefs = null;

		#endregion
		
		#region Events

		/// <summary>
		/// Static, so a subscriber hears statuses posted by any instance and by any of the static
		/// PostStatus overloads.
		/// </summary>
		public static event EventHandler<DownloadStatusEventArgs> PostDownloadStatusEvent;

		#endregion

		#region Properties

		/// <summary>
		/// One preferences object per model, created on first read; the same instance supplies the
		/// saved dates before a run and receives the new dates before Save is called.
		/// </summary>
		protected BelviVanSystemPreferences BelviVanSysPrefs
		{
			get 
			{
				if (m_belviVanSysPrefs == null)
				{
					m_belviVanSysPrefs = new BelviVanSystemPreferences();
				}

				return m_belviVanSysPrefs; 
			}
			set { m_belviVanSysPrefs = value; }
		}

		/// <summary>
		/// When true, DownloadTransactions takes the SyncRecordUpload path, and ResetDates loads
		/// LastSyncDate from the last completed upload instead of the last completed download.
		/// </summary>
		public bool ExecForRecordSyncOnly { get; set; }

		/// The date the sync was last ran.
		///   This date is used for uploading.
		public DateTime? LastSyncDate
        {
            get;
            set;
        }

		/// Optionally used as a date to download by (regardless of the LastSyncDates).
		///   If not set, the use the LastSync Dates.
		public DateTime? CustomAsOfDate
		{
			get;
			set;
		}

        /// <summary>
        /// Read only on the record-sync path, where it decides whether the customer step runs.
        /// </summary>
        public bool SyncCustomers { get; set; }

        /// <summary>
        /// Read only on the record-sync path, where it decides whether the price-type, product and
        /// service steps run.
        /// </summary>
        public bool SyncInventory { get; set; }

		#endregion

		#region Set up & Tear Down methods

		/// <summary>
		/// The mode is set before ResetDates because ResetDates uses it to choose which saved date
		/// becomes LastSyncDate.
		/// </summary>
		public DownloadSummaryModel(bool bExecForRecordSyncOnly = false)
		{
			this.ExecForRecordSyncOnly = bExecForRecordSyncOnly;
			ResetDates();
		}

		#endregion

		#region Public Methods

		public bool DownloadTransactions(object sender, BelviVanOAuth oauth)
		{
			// If the key or the value is missing, forceFullDownload stays false; GetValue's
			// default of false covers the missing value.
			string productKeyPath = FlavorManager.GetProductRegKey() + "Options";
			bool forceFullDownload = false;
			using (RegistryKey sbProdKey = Registry.LocalMachine.OpenSubKey(productKeyPath))
			{
				if (sbProdKey != null)
				{
					forceFullDownload = Convert.ToBoolean(sbProdKey.GetValue(FORCE_FULL_DOWNLOAD_KEYNAME, false));
					sbProdKey.Close();
				}
			}

            bool success = true;
			// IDConverter's mapping credentials and cache are static settings for the whole run;
			// the finally block turns caching off again even when a step throws.
			IDConverter.OAuthForMapping = oauth;
            IDConverter.EnableCaching = true;
			try
			{
				DateTime? lastCompletedCustomerDate, lastSuccessfulDate, lastCompletedProductDate, lastCompletedServiceDate;

				// A custom date overrides all four dates, so every entity syncs from the same
				// point. Otherwise invoices and receipts use LastSyncDate, and customers, products
				// and services each use their own saved date.
				if (this.CustomAsOfDate != null)
				{
					lastCompletedCustomerDate = lastCompletedProductDate = lastCompletedServiceDate = lastSuccessfulDate = this.CustomAsOfDate;
				}
				else
				{
					lastSuccessfulDate = this.LastSyncDate;
					lastCompletedCustomerDate = this.BelviVanSysPrefs.LastCompletedCustomerDownload;
					lastCompletedProductDate = this.BelviVanSysPrefs.LastCompletedProductDownload;
					lastCompletedServiceDate = this.BelviVanSysPrefs.LastCompletedServiceDownload;
				}

				// Captured before any step runs and later saved as the completion date, so the
				// next run's window starts at or before the moment this run began.
				DateTime downloadStarted = DateTime.UtcNow;

				if (this.ExecForRecordSyncOnly)
				{
					success = this.SyncRecordUpload(oauth, lastSuccessfulDate, lastCompletedCustomerDate, lastCompletedProductDate, lastCompletedServiceDate, downloadStarted, forceFullDownload);
				}
				else
				{
					// The compound &= on bools does not short-circuit, so every later entity still
					// runs after a failure. Example: if customers return false and the other four
					// return true, success ends false and no date is saved.
					success = new SyncCustomer(oauth)
					{
						DownloadAsOfDate = lastCompletedCustomerDate,
						ForceFullSync = forceFullDownload
					}.DownloadAndProcessAll();

					success &= new SyncProduct(oauth)
					{
						DownloadAsOfDate = lastCompletedProductDate,
						ForceFullSync = forceFullDownload
					}.DownloadAndProcessAll();

					success &= new SyncService(oauth)
					{
						DownloadAsOfDate = lastCompletedServiceDate,
						ForceFullSync = forceFullDownload
					}.DownloadAndProcessAll();

					success &= new SyncInvoices(oauth)
					{
						DownloadAsOfDate = lastSuccessfulDate,
                        ForceFullSync = forceFullDownload
					}.DownloadAndProcessAll();

					success &= new SyncReceipts(oauth)
					{
						DownloadAsOfDate = lastSuccessfulDate,
						ForceFullSync = forceFullDownload
					}.DownloadAndProcessAll();

					// All four dates move together, so any failed step leaves every saved date
					// unchanged and the next run repeats the same window.
					if (success)
					{
						BelviVanSysPrefs.LastCompletedDownload = downloadStarted;
						BelviVanSysPrefs.LastCompletedCustomerDownload = downloadStarted;
						BelviVanSysPrefs.LastCompletedProductDownload = downloadStarted;
						BelviVanSysPrefs.LastCompletedServiceDownload = downloadStarted;
						BelviVanSysPrefs.Save();
					}
				}
			}
			finally
			{
				// Clears CustomAsOfDate and reloads LastSyncDate from the preferences, which now
				// hold any newly saved date; this also runs when a step throws.
				ResetDates();
                IDConverter.EnableCaching = false;
			}

			return success;
		}

		/// <summary>
		/// The reset argument feeds ForceFullSync. Each Synchronize reports its own completion date
		/// through its out parameter, and those dates, not startedDate, become the saved per-entity
		/// dates; startedDate becomes LastCompletedUpload only when both groups succeed.
		/// </summary>
		private bool SyncRecordUpload(BelviVanOAuth oauth, DateTime? processAsOfDate, DateTime? customerDownloadDate, DateTime? productDownloadDate, DateTime? serviceDownloadDate, DateTime startedDate, bool reset)
		{
			// Both start true, so a group skipped by its flag does not fail the run.
			bool customerResult = true;
			bool productResult = true;

			// Placeholders for the out arguments; Synchronize supplies the real values.
			DateTime lastCompletedCustomerDate = DateTime.MinValue;
            DateTime lastCompletedProductDate = DateTime.MinValue;
            DateTime lastCompletedServiceDate = DateTime.MinValue;

			if (this.SyncCustomers) 
			{
				customerResult = new SyncCustomer(oauth) 
				{ 
					UploadAsOfDate = processAsOfDate,
					DownloadAsOfDate = customerDownloadDate,
					ForceFullSync = reset
				}
				.Synchronize(out lastCompletedCustomerDate);

				// The new date is set on the preferences object in memory; it is persisted only by
				// the Save below, which needs both groups to succeed.
				if (customerResult)
				{
					BelviVanSysPrefs.LastCompletedCustomerDownload = lastCompletedCustomerDate;
				}
			}

			if (this.SyncInventory)
			{
				// Product price types are uploaded before products, and service price types before
				// services. Every result is folded in with &=, so each step runs even after an
				// earlier one fails.
				productResult = new SyncProductPriceTypes(oauth).UploadAll();

				SyncProduct syncProduct = new SyncProduct(oauth)
				{
					UploadAsOfDate = processAsOfDate,
					DownloadAsOfDate = productDownloadDate,
					ForceFullSync = reset
				};
				productResult &= syncProduct.Synchronize(out lastCompletedProductDate);

				SyncServicePriceTypes syncServicePriceTypes = new SyncServicePriceTypes(oauth);
                productResult &= syncServicePriceTypes.UploadAll();

                SyncService syncService = new SyncService(oauth)
                {
					UploadAsOfDate = processAsOfDate,
					DownloadAsOfDate = serviceDownloadDate,
					ForceFullSync = reset
				};
				// The service sync reuses the data fetched by the product sync, so it must run
				// after syncProduct.Synchronize.
				syncService.UnfilteredMostRecentData = syncProduct.UnfilteredMostRecentData;
				productResult &= syncService.Synchronize(out lastCompletedServiceDate);

				if (productResult)
				{
					BelviVanSysPrefs.LastCompletedProductDownload = lastCompletedProductDate;
					BelviVanSysPrefs.LastCompletedServiceDownload = lastCompletedServiceDate;
				}
			}

			// Example: customers succeed and SyncInventory is false, so productResult stays true,
			// success is true, and the upload date is saved.
			bool success = (customerResult && productResult);

			if (success)
			{
                BelviVanSysPrefs.LastCompletedUpload = startedDate;
				BelviVanSysPrefs.Save();
			}

			return success;
		}

		private void ResetDates()
		{
			CustomAsOfDate = null;

			// The chosen date becomes the invoice and receipt as-of date on the download path, or
			// the upload as-of date on the record-sync path.
			if (ExecForRecordSyncOnly)
			{
                LastSyncDate = BelviVanSysPrefs.LastCompletedUpload;
			}
			else
			{
				LastSyncDate = BelviVanSysPrefs.LastCompletedDownload;
			}
		}

		#endregion
		
		#region Events handling

		protected static void OnPostDownloadStatusEvent(object sender, DownloadStatusEventArgs args)
		{
			// With no subscribers the status is simply dropped.
			if (PostDownloadStatusEvent != null)
			{
				PostDownloadStatusEvent(sender, args);
			}
		}

		public static void PostStatus(object sender, BelviVanDownloadStatus status, string entityName, Exception exceptionArg = null)
		{
			// The status object builds the message from the entity name; an empty result means the
			// overload below posts nothing.
			PostStatus(sender, status.StatusType, status.ErrorType, status.TranslateStatus(entityName), exceptionArg);
		}

		/// <summary>
		/// Post Download Status
		/// </summary>
		public static void PostStatus(object sender, BelviVanDownloadStatusType statusType, BelviVanDownloadErrorType errorType, string customMessage, Exception exceptionArg = null)
		{
			// A null or empty message drops the status, so no event is raised.
			if (!string.IsNullOrEmpty(customMessage))
			{
				DownloadStatusEventArgs downloadStatusEventArgs = new DownloadStatusEventArgs();
				// Create a new object for only the needed data object
				downloadStatusEventArgs.Message = new BelviVanDownloadStatusMessage(customMessage);
				downloadStatusEventArgs.StatusType = statusType;
				downloadStatusEventArgs.ErrorType = errorType;
				downloadStatusEventArgs.ExceptionArg = exceptionArg;
				OnPostDownloadStatusEvent(sender, downloadStatusEventArgs);
			}
		} 

		public static void PostStatus(object sender, Exception ex, string entityName)
		{
			// Dispatches on the exception's runtime type; an exception matching more than one
			// branch is handled by the first match.
			if (ex is BelviVanException)
			{
				BelviVanException sex = (BelviVanException)ex;
				PostStatus(sender, sex.Status, entityName);
			}
            else if (ex is Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException)
            {
                PostTypedStatus(sender, (Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException)ex, entityName);
            }
            else if (ex is Sage.Zenvato.Domain.Exceptions.ValidationException)
            {
                PostTypedStatus(sender, (Sage.Zenvato.Domain.Exceptions.ValidationException)ex, entityName);
            }
            else if (ex is BelviVanAccountException)
            {
                PostTypedStatus(sender, (BelviVanAccountException)ex, entityName);
            }
            else if (ex is BelviVanSalesTaxException)
            {
                PostTypedStatus(sender, (BelviVanSalesTaxException)ex, entityName);
            }
            else if (ex is WebException)
            {
                PostTypedStatus(sender, (WebException)ex, entityName);
            }
            else if (ex is BelviVanAccountUploadMatchingException)
            {
                BelviVanAccountUploadMatchingException ax = (BelviVanAccountUploadMatchingException)ex;
                // An account with an empty ID is reported with the generic unexpected-error text
                // instead.
                string accountName = string.IsNullOrEmpty(ax.Account.ID)
                    ? ResourceManager.Instance.GetString("BelviVan.UnexpectedError")
                    : ax.Account.ID;
                PostStatus(sender,
                    BelviVanDownloadStatusType.Error,
                    BelviVanDownloadErrorType.AccountUploadMatchingError,
                    string.Format(
                        ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.AccountUploadMatchingError"),
                        accountName),
                    ax);
            }
			else
			{
				// Unrecognised exceptions are logged in full with ToString, while the user-facing
				// status carries only the entity name and ex.Message.
				ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan,
					string.Format("Exception uploading/downloading {0}:\n {1}", entityName, ex.ToString()));
				string customMessage = string.Format(
					ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.UnknownError"),
					entityName,
					ex.Message);
				PostStatus(sender, BelviVanDownloadStatusType.Error, BelviVanDownloadErrorType.UnknownError, customMessage);
			}
		}

        private static void PostTypedStatus(object sender, BelviVanAccountException ex, string entityName)
        {
            string accountDisplayName = string.Empty;

            // A missing account, or one with an empty display name, is reported with the generic
            // unexpected-error text.
            if (ex.S1Account == null || string.IsNullOrEmpty(ex.S1Account.DisplayName))
            {
                accountDisplayName = ResourceManager.Instance.GetString("BelviVan.UnexpectedError", false);
            }
            else
            {
                accountDisplayName = ex.S1Account.DisplayName;
            }
            PostStatus(sender,
                BelviVanDownloadStatusType.Error,
                BelviVanDownloadErrorType.MapAccountError,
                string.Format(ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.MapAccountError"), accountDisplayName),
                ex);
        }

        private static void PostTypedStatus(object sender, BelviVanSalesTaxException ex, string entityName)
        {
            string taxDisplayName = string.Empty;

            // An empty tax name is replaced by the generic unexpected-error text.
            if (string.IsNullOrEmpty(ex.TaxName))
            {
                taxDisplayName = ResourceManager.Instance.GetString("BelviVan.UnexpectedError", false);
            }
            else
            {
                taxDisplayName = ex.TaxName;
            }
            PostStatus(sender,
                BelviVanDownloadStatusType.Error,
                BelviVanDownloadErrorType.MapSalesTaxError,
                string.Format(
					ResourceManager.Instance.GetString(ex.Upload ? "BelviVan.DownloadSummary.Status.MapSalesTaxError.Upload" : 
															  "BelviVan.DownloadSummary.Status.MapSalesTaxError.Download"),
					taxDisplayName),
                ex);
        }

		private static void PostTypedStatus(object sender, WebException ex, string entityName)
		{
			string displayMessage = string.Empty;

			// Try to get a special message from the Json data in WebException
			try
			{
				// The JSON detail is parsed only when HelpLink converts to 422. A null HelpLink
				// converts to 0 and skips it; a non-numeric one throws, and the catch falls back
				// to the default message.
				if (Convert.ToInt32(ex.HelpLink) == 422)
				{
					// Truncate the "'...'" to get the error message in the format of
					// 'message':'message text', 'source':'source text'
					JObject jsonObject = JObject.Parse(ex.Message.Substring(1, ex.Message.Length - 2));

					// If either token is absent, the ToString calls below throw, and the catch
					// leaves displayMessage empty so the default text is used.
					JToken token = jsonObject.SelectToken("$message");
					JToken source = jsonObject.SelectToken("$source");
					
					displayMessage = 
						string.Format(ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Unauthorized"),
									  ex.Source, source.ToString(), token.ToString());
				}
			}
			catch
			{
				// Just use the default message if anything fails above
			}

			// Fall back for normal messages
			if (string.IsNullOrEmpty(displayMessage))
			{
				// Covers every case where the 422 branch did not produce text.
				displayMessage = ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Default");
			}

			// Log the entire message
			ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan,
				string.Format("WebException for {0}:\n {1}", ex.Source, ex.ToString()));

			// Unlike the other typed overloads, this one posts the status without attaching the
			// exception.
			PostStatus(sender, BelviVanDownloadStatusType.Error, BelviVanDownloadErrorType.WebExceptionError, displayMessage);
		}

        private static void PostTypedStatus(object sender,
			Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException ex, string entityName)
        {
            // One status is posted for each problem that has an error and no warning; all other
            // problems are dropped.
            foreach (Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem problem in ex.ProblemList)
            {
                if ((!problem.HadAWarning) && (problem.HadAnError))
                {
                    PostStatus(sender,
                        BelviVanDownloadStatusType.Error,
                        BelviVanDownloadErrorType.ValidationError,
                        string.Format(ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.ValidationError"),
                            entityName,
                            problem.PropertyName,
                            problem.Message),
                        null);
                }
            }
        }

        private static void PostTypedStatus(object sender,
			Sage.Zenvato.Domain.Exceptions.ValidationException ex, string entityName)
        {
            foreach (Sage.Zenvato.Domain.ValidationProblem problem in ex.ProblemList)
            {
				// Only Error severity produces a status; Warning and any other severity are
				// ignored.
				if (problem.Severity != Sage.Zenvato.Domain.ProblemSeverity.Warning)
				{
					if (problem.Severity == Sage.Zenvato.Domain.ProblemSeverity.Error)
					{
						PostStatus(sender,
							BelviVanDownloadStatusType.Error,
							BelviVanDownloadErrorType.ValidationError,
							string.Format(ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.ValidationError"),
								entityName,
								problem.PropertyName,
								problem.Message),
							null);
					}
				}
            }
        }
		#endregion
	}
}
