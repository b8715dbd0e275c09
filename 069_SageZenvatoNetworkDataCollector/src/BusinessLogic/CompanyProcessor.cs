/*
 * Runs data collection for companies found through an SDK session that is opened in the
 * constructor and ended in Dispose. GetCompanyList narrows the session's companies to those under
 * the local data path with a matching schema version. Syncing one company and deleting its local
 * data both look the company up in that list, then pass an action to the private ProcessCompany,
 * which screens the company and has OpenCompanyAndProcess open it, check that it is eligible and
 * run the action. The shared TokenSource is checked between sync stages, so Cancel takes effect at
 * the next stage boundary.
 */
using Sage.Zenvato.Domain;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Network.Common.DataTypes;
using Sage.Zenvato.Network.Common.Helpers;
using Sage.Zenvato.Network.DataCollector.Extensions;
using Sage.Zenvato.Network.DataCollector.Helpers;
using SageConnectorSDK.NetStandard20.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
	public class CompanyProcessor : IDisposable
	{
		const string API_TOKEN = "YOUR_API_APPLICATION_KEY";
		/// <summary>
		/// Folder name of the company being opened, set in OpenCompanyAndProcess and returned to
		/// the token storage by the RequestCurrentCompanyPath handler.
		/// </summary>
		string m_currentCompanyFolder;
		ZenvatoSession m_SDKSession;
		SageNetworkGlobalModel m_globalModel;

		/// <summary>
		/// Shared by every sync stage; Dispose sets it to null, so no processing or Cancel call may
		/// follow Dispose.
		/// </summary>
		public DbCancellationTokenSource TokenSource { get; private set; }

		/// <summary>
		/// The session begun here stays open until Dispose ends it.
		/// </summary>
		public CompanyProcessor()
		{
			m_SDKSession = new ZenvatoSession();
			m_SDKSession.Begin(API_TOKEN);
			m_globalModel = new SageNetworkGlobalModel();
			TokenSource = new DbCancellationTokenSource();
		}

		public void Dispose()
		{
			// Cancel comes first so a running stage sees the request before the source is
			// disposed.
			Cancel();
			TokenSource?.Dispose();
			TokenSource = null;
			m_globalModel = null;
			m_SDKSession.End();
		}

		public void Cancel()
		{
			TokenSource.Cancel();
		}

		/// <summary>
		/// Matches by building a NetworkCompanyIdentifier from each listed company's Guid and Path
		/// and comparing with Equals; exceptions from the lookup or the sync go to
		/// ExceptionHelper.ExceptionHandler. When the network is unavailable nothing happens, and
		/// an unknown company is only logged.
		/// </summary>
		public void ProcessCompany(NetworkCompanyIdentifier identifier)
		{
			ExceptionHelper.ExceptionHandler(() =>
			{
				if (m_SDKSession.IsSageNetworkAvailable())
				{
					CompanyIdentifier result = GetCompanyList().Find(p =>
						identifier.Equals(new NetworkCompanyIdentifier()
						{
							Id = p.Guid,
							UniversalIdentifier = new Uri(p.Path)
						}));

					if (result != null)
					{
						this.ProcessCompany(result, () =>
						{
							PerformNetworkTasks(identifier.FullSync);
						});
					}
					else
					{
						SageNetworkLogFile.Instance.Error($"SyncNow could not find company {identifier}");
					}
				}
			});
		}

		/// <summary>
		/// Each listed company is queued for a non-full sync; a path that is not an absolute URI,
		/// or a failing service call, is logged and skipped so the remaining companies are still
		/// queued.
		/// </summary>
		public void QueueAllCompanies()
		{
			if (m_SDKSession.IsSageNetworkAvailable())
			{
				foreach (var comp in GetCompanyList())
				{
					if (!Uri.TryCreate(comp.Path, UriKind.Absolute, out var companyUri))
					{
						SageNetworkLogFile.Instance.Error($"QueueAllCompanies could not queue company {comp.Guid} because path '{comp.Path}' is not a valid absolute Uri.");
						continue;
					}

					try
					{
						ServiceCallHelper.SyncNow(comp.Guid, companyUri, fullSync: false);
					}
					catch (Exception ex)
					{
						SageNetworkLogFile.Instance.Error($"QueueAllCompanies failed to queue company {comp.Guid}: {ex}");
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Uses the same lookup as the single-company sync but without the exception wrapper; the
		/// deletion runs inside the opened company with the flag true, whereas a full sync passes
		/// false.
		/// </summary>
		public void DeleteLocalDataForCompany(NetworkCompanyIdentifier identifier)
		{
			if (m_SDKSession.IsSageNetworkAvailable())
			{
				CompanyIdentifier result = GetCompanyList().Find(p => 
					identifier.Equals(new NetworkCompanyIdentifier()
					{
						Id = p.Guid,
						UniversalIdentifier = new Uri(p.Path)
					}));

				if (result != null)
				{
					this.ProcessCompany(result, () =>
					{
						CompanyExtensions.DeleteSageNetworkData(Company.Instance, true);
					});
				}
				else
				{
					SageNetworkLogFile.Instance.Error($"DeleteLocalDataForCompany could not find company {identifier}");
				}
			}
		}

		/// <summary>
		/// Groups the .frm files in the form folder by name prefix, ignoring case: for example
		/// "inv01.frm" goes under INV, "CCM2.frm" under CCM, and "PO1.frm" is dropped. If the
		/// folder is missing, an empty map is sent.
		/// </summary>
		public void UpdateServerFormsList()
		{
			var path = ZenvatoPaths.FormPath;
			var filter = "*.frm";
			var includedPrefixes = new List<string> { "INV", "CCM" };

			var perPrefix = new Dictionary<string, List<string>>();
			if (Directory.Exists(path))
			{
				// Initialize lists for each prefix
				foreach (var prefix in includedPrefixes)
				{
					perPrefix[prefix] = new List<string>();
				}

				foreach (var file in Directory.GetFiles(path, filter))
				{
					var fileName = Path.GetFileName(file);
					foreach (var prefix in includedPrefixes)
					{
						if (fileName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
						{
							perPrefix[prefix].Add(fileName);
							// A file is listed only under the first prefix it matches.
							break;
						}
					}
				}
			}

			var formsToUpload = new Dictionary<string, string[]>();
			foreach (var prefix in perPrefix.Keys)
			{
				formsToUpload.Add(prefix, perPrefix[prefix].ToArray());
			}

			ServiceCallHelper.SetServerForms(formsToUpload);
		}

		/// <summary>
		/// Stages run in a fixed order: an optional wipe for a full sync, cleanup, status update,
		/// attachments, accounting data, then upload. A failing stage clears fullSyncOk, but later
		/// stages still run.
		/// </summary>
		void PerformNetworkTasks(bool fullSync)
		{
			bool fullSyncOk = true;

			if (fullSync)
			{
				CompanyExtensions.DeleteSageNetworkData(Company.Instance, false);
			}

			SageNetworkLogFile.Instance.Debug("Cleaning up Old Data");
			CompanyExtensions.DeleteIncompleteSyncsData(Company.Instance);
			TaskDataManager.DeleteAllTempFiles();

			SageNetworkLogFile.Instance.Debug("Updating Statuses from Server");
			// This stage runs even when cancellation has already been requested.
			if (!CompanyExtensions.UpdateSyncStatuses(Company.Instance))
			{
				fullSyncOk = false;
				SageNetworkSyncLogFile.LogSyncError("There were errors updating the sync statuses from the server.");
			}

			if (!TokenSource.IsCancellationRequested)
			{
				if (!CompanyExtensions.ExtractAttachments(Company.Instance, TokenSource.Token))
				{
					fullSyncOk = false;
					SageNetworkSyncLogFile.LogSyncError("There were errors extracting the attachments.");
				}
			}

			if (!TokenSource.IsCancellationRequested)
			{
				SageNetworkLogFile.Instance.Debug("Extracting Data");
				if (!CompanyExtensions.ExtractAccountingData(Company.Instance, TokenSource.Token))
				{
					fullSyncOk = false;
					SageNetworkSyncLogFile.LogSyncError("There were errors extracting the accounting data.");
				}
			}

			if (!TokenSource.IsCancellationRequested)
			{
				SageNetworkLogFile.Instance.Debug("Uploading Package");
				if (!CompanyExtensions.UploadPackages(Company.Instance, TokenSource))
				{
					fullSyncOk = false;
					SageNetworkSyncLogFile.LogSyncError("There were errors uploading the sync packages to the server.");
				}
			}

			// After a cancel, the preferences and the sync log file are left untouched.
			if (!TokenSource.IsCancellationRequested)
			{
				SageNetworkSystemPreferences systemPrefs = new SageNetworkSystemPreferences();

				systemPrefs.LastTimeSync = DateTime.Now;
				// FullComplete is stored only when every stage succeeded; otherwise NotInProgress
				// is stored.
				if (fullSyncOk)
				{
					systemPrefs.LastStateSync = SyncStatus.FullComplete.ToString();
				}
				else
				{
					systemPrefs.LastStateSync = SyncStatus.NotInProgress.ToString();
				}
				systemPrefs.Save();

				SageNetworkSyncLogFile.UpdateLogFile();
			}
		}

		/// <summary>
		/// Returns true only when the company passes the version and sample checks and
		/// OpenCompanyAndProcess reports it eligible; any exception is logged and gives false.
		/// </summary>
		bool ProcessCompany(CompanyIdentifier identifier, Action companyAction)
		{
			bool result = false;
			try
			{
				if (!IsVersionCompatible(identifier))
				{
					SageNetworkLogFile.Instance.Warning("Company has not been upgraded to a version supported by Sage Network.  skipping " + identifier.Path);
				}
				else if (IsSampleCompany(identifier))
				{
					SageNetworkLogFile.Instance.Debug("Skipping sample company in " + identifier.Path);
				}
				else if (!OpenCompanyAndProcess(identifier, companyAction))
				{
					SageNetworkLogFile.Instance.Warning("Skipping unsupported company in " + identifier.Path);
				}
				else
				{
					SageNetworkLogFile.Instance.Debug("Processed company in " + identifier.Path);
					result = true;
				}
			}
			catch (Exception ex)
			{
				SageNetworkLogFile.Instance.Exception(string.Format("Exception thrown while processing {0}\n{1}", identifier.Path, ex));
			}
			return result;
		}

		bool IsVersionCompatible(CompanyIdentifier databaseInfo)
		{
			return databaseInfo.SchemaVersion == FlavorManager.DatabaseSchemaVersion;
		}

		bool IsSampleCompany(CompanyIdentifier databaseInfo)
		{
			// Matching is a case-insensitive substring test, so "C:\Data\Sample\Co1" counts as a
			// sample company.
			return databaseInfo.Path.ToLower().Contains("\\sample\\");
		}

		/// <summary>
		/// Returns true once the company is found eligible, even when a pending cancel skipped the
		/// action. The handler is attached before Open and removed in finally, so the folder name
		/// is available while the company is opened and processed.
		/// </summary>
		bool OpenCompanyAndProcess(CompanyIdentifier identifier, Action companyAction)
		{
			bool processed = false;

			SageNetworkLogFile.Instance.Debug("Logging in to Company in folder " + identifier.Path);

			if (m_SDKSession.RequestAccess(identifier) != AuthorizationResult.Authorized)
			{
				SageNetworkLogFile.Instance.Error("API does not have access permission in company.  skipping " + identifier.Path);
			}
			else
			{
				Company company = null;
				try
				{
					// We want the company folder name to use as the company name in CloudID (via the RequestCurrentCompanyPath event)
					var trimmedFolderPath = identifier.Path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
					// For "C:\Data\Co1\" the trim gives "C:\Data\Co1", and GetFileName then yields
					// "Co1"; with the trailing separator left on it would return an empty name.
					m_currentCompanyFolder = Path.GetFileName(trimmedFolderPath);
					SharedOAuthRefreshTokenStorage.RequestCurrentCompanyPath += SharedOAuthRefreshTokenStorage_RequestCurrentCompanyPath;

					// API Open
					company = m_SDKSession.Open(identifier);

					if (company != null)
					{
						// A closed company leaves processed false and is not closed again in
						// finally.
						if (company.IsClosed)
						{
							// do nothing, we will just return false later.
						}
						else if (Company.Instance.IsArchivedCoOrExpired)
						{
							SageNetworkLogFile.Instance.Warning("Unable to use an archive company, a read only company, or expired subscription.  skipping " + identifier.Path);
						}
						else if (!Company.Instance.UsingSageNetwork())
						{
							SageNetworkLogFile.Instance.Warning("This company is not enabled for Sage Connect.  skipping " + identifier.Path);
						}
						else if (!SageNetworkModel.IsOnboardingLocation)
						{
							string messageContent;
							if (Company.Instance.IsSageDriveInUse)
							{
								messageContent = "This RDA company was not connected to Sage Connect in this location.  skipping ";
							}
							else
							{
								messageContent = "This company was not connected to Sage Connect in this location.  skipping ";
							}
							SageNetworkLogFile.Instance.Warning(messageContent + identifier.Path);
						}
						else
						{
							processed = true;

							if (!TokenSource.IsCancellationRequested)
							{
								companyAction();
							}
						}
					}
				}
				finally
				{
					SharedOAuthRefreshTokenStorage.RequestCurrentCompanyPath -= SharedOAuthRefreshTokenStorage_RequestCurrentCompanyPath;
					if (company != null)
					{
						// Only a company that is still open is closed, whether the action
						// completed or threw.
						if (!company.IsClosed)
						{
							m_SDKSession.Close(company);
						}
					}
				}
			}

			return processed;
		}

		private void SharedOAuthRefreshTokenStorage_RequestCurrentCompanyPath(object sender, RequestEventArgs<string> e)
		{
			e.Value = m_currentCompanyFolder;
		}

		List<CompanyIdentifier> GetCompanyList()
		{
			// Both paths are lowercased before the substring test, so the filter ignores case.
			// Every company that callers receive has already passed IsVersionCompatible.
			List<CompanyIdentifier> companies = m_SDKSession.CompanyList().ToList();

			string dataPath = Path.GetFullPath(ZenvatoPaths.LocalDataPath).ToLower();
			companies.RemoveAll(p => !p.Path.ToLower().Contains(dataPath) || !IsVersionCompatible(p));
			return companies;
		}
	}
}
