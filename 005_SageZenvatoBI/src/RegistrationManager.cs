/*
 * Manages the product's licence state by loading a per-product RegistrationData record from a
 * RegistrationFile and deciding from its stored activation code whether the install is registered
 * or in a timed trial. Seat counts, feature lists and feature checks on the registered side all
 * come from ParseRegistrationCode, which checks a code against a comma-separated serial list, the
 * product flavor and the release year. CheckForNagAndRegistration is the gate before a process
 * starts: it tries auto-registration, shows splash, registration and thank-you dialogs, saves the
 * record, then hands off to the component installer and report updater. Saving detects concurrent
 * writers through LastRegistered and throws DBConcurrencyException so callers reload and save
 * again.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Utility;
using Sage.Zenvato.Domain;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BI.UI;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.BI
{
	/// <summary>
	/// Each instance holds its own in-memory copy of the record; nothing is shared between
	/// instances except the file, so a fresh instance is needed to see another instance's saved
	/// changes.
	/// </summary>
	public class RegistrationManager
	{
		/// <summary>
		/// Both constructors run LoadLicenseData, so m_registrationData is set before any property
		/// is read, or the constructor throws.
		/// </summary>
		public RegistrationManager()
		{
			m_availableSerialNumbers = IntegratorHelper.GetSerialNumbers();
			LoadLicenseData();
		}

		/// <summary>
		/// Lets a caller supply the comma-separated serial list directly; if it is empty while a
		/// code is stored, ParseRegistrationCode throws out of every property that parses the code.
		/// </summary>
		public RegistrationManager(string availableSerialNumbers)
		{
			m_availableSerialNumbers = availableSerialNumbers;
			LoadLicenseData();
		}

		/// <summary>
		/// Set by LoadLicenseData when no record exists for the product, a repository folder exists
		/// and no report-selector launch was recorded, and cleared only by ResetTrial.
		/// </summary>
		public bool LicenseTamperingDetected
		{
			get
			{
				return m_registrationData.MarkedAsTampered;
			}
		}

		public bool IsRegistered
		{
			get
			{
				// Unless one of these two flavor features is enabled, a stored code is ignored and
				// the install always counts as unregistered, that is, as a trial.
				if (!FlavorManager.FeatureEnabled("Evdavia Registration") && 
					!FlavorManager.FeatureEnabled("Multiple Flavors"))
					return false;

				int licensedUsers = 0;
				EvdaviaFeatures licensedFeatures = EvdaviaFeatures.None;

				// A code that parses but carries zero seats still counts as unregistered.
				return ParseRegistrationCode(
					m_availableSerialNumbers,
					m_registrationData.RegistrationCode,
					out licensedUsers, out licensedFeatures)
					&& (licensedUsers > 0);
			}
		}

		public string RegistrationCode
		{
			get
			{
				return m_registrationData.RegistrationCode;
			}
		}

		public DateTime FirstRegisteredDate
		{
			get
			{
				return m_registrationData.FirstRegistered;
			}
		}

		public bool IsTrialInitialized
		{
			get
			{
				// Requires a record already on disk, so a new in-memory record whose FirstUse was
				// just set to today still reads as not initialized until it is saved; a record
				// flagged as tampered keeps FirstUse at MinValue and also reads false.
				return LicenseDataExists && m_registrationData.FirstUse != DateTime.MinValue;
			}
		}

		public bool IsTrial
		{
			get
			{
				return !IsRegistered;
			}
		}

		public bool IsExpiredTrial
		{
			get
			{
				bool expired = false;

				if (IsTrial)
				{
					// Expiry depends only on the remaining day count reaching zero; a registered
					// install is never expired.
					expired = (TrialDaysRemaining == 0);
				}

				return expired;
			}
		}

		public int TrialDaysRemaining
		{
			get
			{
				int daysRemaining = 0;

				if (IsTrial)
				{
					TimeSpan daysSinceSelected = DateTime.Today - m_registrationData.FirstUse;
					// Example: FirstUse ten days ago gives 60 - 10 = 50. Math.Abs makes a FirstUse
					// in the future also use days up, so three days ahead gives 57. FirstUse left
					// at MinValue yields a huge span, and the result is clamped to 0 below.
					daysRemaining = RegistrationManager.MaxTrialDays - Convert.ToInt32(Math.Floor(Math.Abs(daysSinceSelected.TotalDays)));
					if (daysRemaining < 0)
						daysRemaining = 0;
				}

				return daysRemaining;
			}
		}

		public int LicenseCount
		{
			get
			{
				int seatCount = 0;

				if (IsTrial)
				{
					if (IsExpiredTrial)
					{
						seatCount = 0;
					}
					else
					{
						// Trial seats are capped at s_MaxTrialLicenses: an allowed user count of 3
						// gives 3, while 10 gives 5.
						seatCount = Math.Min(s_MaxTrialLicenses, FlavorManager.GetAllowedUserCount(ZenvatoConfiguration.Instance.SerialNumber));
					}
				}
				else
				{
					EvdaviaFeatures features = EvdaviaFeatures.None;
					// The return value is ignored; a code that fails to parse leaves seatCount at
					// 0 because ParseRegistrationCode resets its out values first.
					ParseRegistrationCode(m_availableSerialNumbers, this.RegistrationCode, out seatCount, out features);
				}

				return seatCount;
			}
		}

		public static bool LicenseDataExists
		{
			get
			{
				// Opens the file on every read and tests only whether a record keyed by the
				// current product ID exists.
				using (RegistrationFile registrationFile = new RegistrationFile(false))
				{
					return registrationFile.ContainsKey(FlavorManager.GetProductID());
				}
			}
		}

		public string FeatureList
		{
			get
			{
				EvdaviaFeatures features = EvdaviaFeatures.None;
				int seatCount = 0;

				if (!IsTrial)
				{
					ParseRegistrationCode(m_availableSerialNumbers, this.RegistrationCode, out seatCount, out features);
				}

				StringBuilder featureList = new StringBuilder();

				// Each enum value is tested as a whole mask against the licensed set; values with
				// no description, such as None, are skipped, so a trial yields an empty string and
				// a registered code yields comma-separated descriptions.
				foreach (EvdaviaFeatures feature in Enum.GetValues(typeof(EvdaviaFeatures)))
				{
					if (((int)feature & (int)features) == (int)feature)
					{
						string featureDescription = TranslateEvdaviaFeaturesEnum(feature);
						if (string.IsNullOrEmpty(featureDescription))
							continue;

						if (featureList.Length > 0)
							featureList.Append(",");
						featureList.Append(featureDescription);
					}
				}

				return featureList.ToString();
			}
		}

		public void Register(string code)
		{
			string serialNumber = ZenvatoConfiguration.Instance.SerialNumber;
			// The code must parse against the single configured serial number, not the full list
			// held in m_availableSerialNumbers; codes that fail are dropped without any message.
			if (isValidRegistration(serialNumber, code))
			{
				// A trial-reset code restarts the trial and is never stored as the registration
				// code.
				if (EvdaviaActivationCode.IsActivationCodeTrialReset(code))
				{
					ResetTrial();
				}
				else
				{
                    if (FlavorManager.FeatureEnabled("Evdavia Registration") ||
                        FlavorManager.FeatureEnabled("Multiple Flavors"))
                    {
                        // SaveLicenseData can throw DBConcurrencyException or
                        // InvalidDataException, and Register does not catch either.
                        m_registrationData.RegistrationCode = code;
                        SaveLicenseData();
                    }
				}
			}
		}

		public bool IsFeatureLicensed(EvdaviaFeatures feature)
		{
			bool enabled = false;

			// A zero mask always counts as licensed, so a process that maps to no feature passes
			// this check even on an expired trial.
			if (feature == 0)
			{
				enabled = true;
			}
			else if (IsTrial)
			{
				// An expired trial licenses nothing; an active trial gets s_TrialFeatures, which
				// leaves out AdminTool.
				if (!IsExpiredTrial)
					enabled = (((int)s_TrialFeatures & (int)feature) == (int)feature);
			}
			else
			{
				EvdaviaFeatures features = EvdaviaFeatures.None;
				int seatCount = 0;
				ParseRegistrationCode(m_availableSerialNumbers, this.RegistrationCode, out seatCount, out features);
				// Every bit of the requested mask must be licensed; asking for two features at
				// once fails if either one is missing.
				enabled = (((int)features & (int)feature) == (int)feature);
			}
			return enabled;
		}

		public bool IsSecurityManagerLicensed()
		{
			return this.IsFeatureLicensed(EvdaviaFeatures.SecurityManager);
		}

		public bool IsConnectorAvailable()
		{
			return this.IsFeatureLicensed(EvdaviaFeatures.AdminTool);
		}

		/// <summary>
		/// Returns true when no code is stored. An invalid code is cleared only in memory and is
		/// written out by the next SaveLicenseData.
		/// </summary>
		private bool ValidateExistingCode()
		{
			bool registrationOK = true;
			if (!String.IsNullOrEmpty(m_registrationData.RegistrationCode))
			{
				registrationOK = this.IsRegistered;
				if (!registrationOK)
				{
					m_registrationData.RegistrationCode = String.Empty;
				}
			}
			return registrationOK;
		}

		/// <summary>
		/// Builds a flat "label,value,label,value" string for the tech sheet. enabledFeatures is
		/// filled only when a record exists and the code is valid. If loading fails, pairs already
		/// added are kept and one error pair is appended.
		/// </summary>
		public static void GetEvdaviaSupportInfo(ref string RegistrationInfo, ref string enabledFeatures)
		{
			enabledFeatures = String.Empty;
			StringBuilder flavorData = new StringBuilder();
			try
			{
				// Read before the manager is built; LoadLicenseData never writes the file, so this
				// reflects what is on disk.
				bool flavorDataExists = LicenseDataExists;
				RegistrationManager manager = new RegistrationManager();

				AddDataPair(flavorData,
						Properties.Resources.TechSheet_Activated_Label,
						(manager.IsTrial ? Properties.Resources.TechSheet_No : Properties.Resources.TechSheet_Yes));

				bool isRegistered = manager.IsRegistered;

				if (!isRegistered)
				{
					AddDataPair(flavorData,
							Properties.Resources.TechSheet_Remaining_Label,
							manager.TrialDaysRemaining.ToString());
				}

				int seatCount;
				EvdaviaFeatures features;

				if (flavorDataExists)
				{
					if (isRegistered)
					{
						AddDataPair(flavorData,
							Properties.Resources.TechSheet_Activation_Code_Label,
							manager.RegistrationCode);

						seatCount = 0;
						features = EvdaviaFeatures.None;
						ParseRegistrationCode(manager.m_availableSerialNumbers, manager.RegistrationCode, out seatCount, out features);

						AddDataPair(flavorData,
							Properties.Resources.TechSheet_LicenseCount_Label,
							seatCount.ToString());
						enabledFeatures = manager.FeatureList;
					}
				}

				AddDataPair(flavorData,
						Properties.Resources.TechSheet_Repository_Label,
						Directory.Exists(IntegratorHelper.CurrentRepositoryPath) ? Properties.Resources.TechSheet_Yes
						: Properties.Resources.TechSheet_No);

				// Without a stored record the in-memory FirstUse would be today, so the
				// placeholder date is reported instead.
				AddDataPair(flavorData,
					Properties.Resources.TechSheet_FirstUse_Lable,
					flavorDataExists ? manager.m_registrationData.FirstUse : DateTime.MinValue);

				AddDataPair(flavorData,
						Properties.Resources.TechSheet_FirstRegistered_Lable,
						manager.FirstRegisteredDate);

				AddDataPair(flavorData,
						Properties.Resources.TechSheet_LastUse_Lable,
						manager.m_registrationData.LastUse);

				AddDataPair(flavorData,
						Properties.Resources.TechSheet_LastRegistered_Lable,
						manager.m_registrationData.LastRegistered);
			}
			catch (FileNotFoundException)
			{
				// A missing file gets its own message; every other failure falls through to the
				// generic read-error pair below.
				AddDataPair(flavorData, Properties.Resources.TechSheet_Error_Label, Properties.Resources.TechSheet_LicenseMissing_Error);
			}
			catch
			{
				AddDataPair(flavorData, Properties.Resources.TechSheet_Error_Label, Properties.Resources.TechSheet_LicenseRead_Error);
			}

			RegistrationInfo = flavorData.ToString();
		}

		/// <summary>
		/// Each of these static getters builds a new manager, so every call rereads the
		/// registration file.
		/// </summary>
		public static string GetEvdaviaActivated()
		{
			RegistrationManager manager = new RegistrationManager();

			if (!manager.IsTrial)
			{
				return Properties.Resources.TechSheet_Yes;
			}
			else
			{
				return Properties.Resources.TechSheet_No;
			}
		}

		public static string GetEvdaviaFirstUse()
		{
			RegistrationManager manager = new RegistrationManager();

			// Same rule as the tech sheet: an unsaved record's FirstUse would wrongly show today.
			if (LicenseDataExists)
			{
				return FormatDateString(manager.m_registrationData.FirstUse);
			}
			else
			{
				return Properties.Resources.TechSheet_MinDate_Value;
			}
		}

		public static string GetEvdaviaFirstRegistered()
		{
			RegistrationManager manager = new RegistrationManager();
			return FormatDateString(manager.FirstRegisteredDate);
		}

		public static string GetEvdaviaLastUse()
		{
			RegistrationManager manager = new RegistrationManager();
			return FormatDateString(manager.m_registrationData.LastUse);
		}

		public static string GetEvdaviaLastRegistered()
		{
			RegistrationManager manager = new RegistrationManager();
			return FormatDateString(manager.m_registrationData.LastRegistered);
		}

		public static string GetEvdaviaUserLicenses()
		{
			RegistrationManager manager = new RegistrationManager();
			return manager.LicenseCount.ToString();
		}

		public static string GetEvdaviaFeatures()
		{
			RegistrationManager manager = new RegistrationManager();
			return manager.FeatureList;
		}

		public static bool CheckForNagAndRegistration(string reportID)
		{
            // Report launches request no process type and never force the dialog.
            return CheckForNagAndRegistration(Launcher.ProcessTypes.None, false, reportID, 0);
		}
		
		/// <summary>
		/// Returns true only when the dialog was not cancelled, the install is registered or its
		/// trial has not expired, and the component installer succeeds. On the "Trial Version"
		/// flavor no licence checks run and allowProcess stays false, so the call always returns
		/// false after the splash screen.
		/// </summary>
		public static bool CheckForNagAndRegistration(Launcher.ProcessTypes requestedProcess, bool forceDialog = false, string reportID = null, int orginatingCommand = 0)
		{
			bool allowProcess = false;

			if (FlavorManager.FeatureEnabled("Trial Version"))
			{
				// Trial version does not prompt user for registration or track renewal information.
				TrialSplashScreen.LaunchDialog(true, false);
			}
			else
			{
				EvdaviaFeatures featureRequested = Launcher.ProcessTypeToFeature(requestedProcess);

				if (!ValidateExcelInstall())
					return false;

				// This builds and saves its own manager, so rm must be created after it to see any
				// code it stored.
				CheckForAutoRegistration();

				DialogResult result = DialogResult.Ignore;
				RegistrationManager rm = new RegistrationManager();

				// The registration dialog is offered only once the trial was already initialized,
				// or when forceDialog is set on first use after the splash screen is accepted.
				bool showRegistrationDialog = rm.IsTrialInitialized;
				
				if (!rm.IsTrialInitialized)
				{
					DialogResult splashResult = TrialSplashScreen.LaunchDialog(rm.IsTrialInitialized, rm.IsRegistered);

					// Leaving the first-use splash with anything but Yes aborts before any record
					// is saved, so the trial clock does not start.
					if (splashResult != DialogResult.Yes)
						return false;

					if (forceDialog)
						showRegistrationDialog = true;
				}

				if (!rm.ValidateExistingCode())
				{
					ZenvatoMessageBox.Show(
						IntegratorHelper.GetActiveWindow(),
						-1,
						Properties.Resources.Registration_ExistingCodeInvalid,
						MessageBoxIcon.Information);
				}
				else 
				{
					if (rm.IsTrial && rm.LicenseTamperingDetected)
					{
						ZenvatoMessageBox.Show(
							IntegratorHelper.GetActiveWindow(),
							-1,
							Properties.Resources.Registration_AutoExpire,
							MessageBoxIcon.Information);
					}
				}
				
				bool showEvdaviaRegistrationDialog = false;
				int initialLicenseCount = 0;
				EvdaviaFeatures initialFeatures = EvdaviaFeatures.None;

				// Captures seats and features before the dialog can change rm's code;
				// LaunchThankYouMessage compares against these.
				RegistrationManager.ParseRegistrationCode(rm.m_availableSerialNumbers, rm.RegistrationCode, out initialLicenseCount, out initialFeatures);

                if (forceDialog || !rm.IsFeatureLicensed(featureRequested))
					showEvdaviaRegistrationDialog = true;
				else if (rm.IsTrial)
				{
					if (rm.IsExpiredTrial)
						showEvdaviaRegistrationDialog = true;
					else
					{
						// Example: with 20 trial days left the nag reappears after 5 days; with 15
						// or fewer it reappears daily.
						if (Math.Abs((DateTime.Today - rm.LastNagScreenShown).TotalDays) >= rm.NagInterval)
							showEvdaviaRegistrationDialog = true;
					}
				}

				if (showEvdaviaRegistrationDialog)
				{
					if (showRegistrationDialog)
					{
						using (RegistrationDialog registrationDialog = new RegistrationDialog(ref rm, featureRequested, forceDialog))
						{
							result = registrationDialog.ShowDialog(IntegratorHelper.GetActiveWindow());
						}
					}
				}
				
				// On any result other than OK the record is saved to record LastUse, a new
				// FirstUse or a cleared code. After a DBConcurrencyException the record is
				// reloaded and saved once more; a second conflict propagates to the caller.
				if (result != DialogResult.OK)
				{
					try
					{
						rm.SaveLicenseData();
					}
					catch (DBConcurrencyException)
					{
						rm.LoadLicenseData();
						rm.SaveLicenseData();
					}
				}
				else
				{
					rm.LaunchThankYouMessage(initialLicenseCount, initialFeatures);
				}

				// Ignore, the default when no dialog is shown, counts as proceeding; only Cancel
				// blocks outright.
				allowProcess = ((result != DialogResult.Cancel) && (rm.IsRegistered || !rm.IsExpiredTrial));
			}

			if (allowProcess)
			{
				// A licensed process can still be blocked here if installation or upgrade fails.
				allowProcess = EvdaviaComponentInstaller.Instance.InstallOrUpgrade(requestedProcess, reportID, orginatingCommand);

				if (allowProcess)
				{
					// Make sure we have the latest reports
					ReportUpdater.UpdateStandardReports();
				}
			}

			return allowProcess;
		}

		/// <summary>
		/// Queries the entitlement service only for unregistered installs; an invalid returned code
		/// is ignored silently by Register.
		/// </summary>
		public static void CheckForAutoRegistration()
		{
			RegistrationManager rm = new RegistrationManager();

			// If we are already registered then skip the auto registration.
			if (!rm.IsRegistered)
			{
				string activationCode = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.Services.Entitlement.GetEvdaviaRegistration();

				if (!String.IsNullOrEmpty(activationCode))
				{
					rm.Register(activationCode);
				}
			}
		}

		/// <summary>
		/// Number of days between nag screens, switching to the faster rate near the end of the
		/// trial.
		/// </summary>
		private int NagInterval
		{
			get
			{
				if (this.TrialDaysRemaining <= RegistrationManager.s_FastNagDaysRemaining)
					return RegistrationManager.s_FastNagInterval;
				else
					return RegistrationManager.s_SlowNagInterval;
			}
		}

		/// <summary>
		/// Loads the stored record and validates it, or creates a new one for the current product
		/// ID. A new record is never written here; it reaches the file only when SaveLicenseData
		/// runs. The catch rethrows unchanged.
		/// </summary>
		private void LoadLicenseData()
		{
			try
			{
				using (RegistrationFile registrationFile = new RegistrationFile())
				{
					if (!registrationFile.ContainsKey(FlavorManager.GetProductID()))
					{
						m_registrationData = new RegistrationData(FlavorManager.GetProductID());

						if (m_registrationData.FirstUse == DateTime.MinValue)
						{
							if (!registrationFile.ReportSelectorLaunched &&
							    Directory.Exists(IntegratorHelper.CurrentRepositoryPath))
							{
								// This entry does not exist in the registration file, yet a repository
								// exists and no Launched entry was recorded in the registration file,
								// so we are completely out of Evdavia trial time.

								m_registrationData.MarkedAsTampered = true;
							}
							else
							{
								// The trial clock starts today, but only in memory until the
								// record is saved.
								m_registrationData.FirstUse = DateTime.Today;
							}
						}
					}
					else
					{
						m_registrationData = registrationFile[FlavorManager.GetProductID()];
						m_registrationData.Validate();
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Stamps LastUse, then writes the record using optimistic concurrency on LastRegistered. A
		/// changed code is validated against the full serial list, FirstRegistered is set once and
		/// LastRegistered is set to now, and the report-selector launch marker is removed before
		/// saving.
		/// </summary>
		private void SaveLicenseData()
		{
			try
			{
				m_registrationData.LastUse = DateTime.Today;

				using (RegistrationFile registrationFile = new RegistrationFile(true))
				{
					if (registrationFile.ContainsKey(m_registrationData.Flavor))
					{
						RegistrationData data = registrationFile[m_registrationData.Flavor];

						if (m_registrationData.LastRegistered != data.LastRegistered)
						{
							// The file has changed on us, so initialize current object from the registration file.
							m_registrationData = data;

							// Throw the exception so we can try again
							throw new DBConcurrencyException();
						}
						else
						{
							// Only a changed code needs checking; clearing the code still updates
							// LastRegistered, which makes other holders of the old record hit the
							// concurrency check.
							if (m_registrationData.RegistrationCode != data.RegistrationCode)
							{
								if (!String.IsNullOrEmpty(m_registrationData.RegistrationCode))
								{
									if (!isValidRegistration(m_availableSerialNumbers, m_registrationData.RegistrationCode))
									{
										throw new InvalidDataException("Invalid Registration Code");
									}

									if (m_registrationData.FirstRegistered == DateTime.MinValue)
										m_registrationData.FirstRegistered = DateTime.Today;
								}

								m_registrationData.LastRegistered = DateTime.Now;
							}
						}
					}
					else
					{
						// First save of this product's record: a stored code is validated and
						// timestamped the same way as a changed one.
						if (!String.IsNullOrEmpty(m_registrationData.RegistrationCode))
						{
							if (!isValidRegistration(m_availableSerialNumbers, m_registrationData.RegistrationCode))
							{
								throw new InvalidDataException("Invalid Registration Code");
							}

							if (m_registrationData.FirstRegistered == DateTime.MinValue)
								m_registrationData.FirstRegistered = DateTime.Today;

							m_registrationData.LastRegistered = DateTime.Now;
						}
					}

					// Once the product record exists, LoadLicenseData no longer consults this
					// marker, so it is dropped here.
					registrationFile.RemoveReportSelectorLaunch();
					registrationFile.Update(m_registrationData);
					registrationFile.Save();
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// When a code replaces an earlier valid one, the message lists each feature whose state
		/// changed and the seat difference. Example: 3 seats rising to 5 with Scheduler newly set
		/// gives an added Scheduler line and "- Added 2 user license(s)". Otherwise it lists all
		/// licensed features and the seat count. Nothing is shown if the code does not parse, or if
		/// nothing changed.
		/// </summary>
		private void LaunchThankYouMessage(int initialLicenseCount, EvdaviaFeatures initialFeatures)
		{
			string registrationCode = m_registrationData.RegistrationCode;
			EvdaviaFeatures featureSet;
			int finalLicenseCount;
			StringBuilder addedFeatures = new StringBuilder();
						
			if (ParseRegistrationCode(m_availableSerialNumbers, registrationCode, out finalLicenseCount, out featureSet))
			{

				if (initialLicenseCount > 0)
				{
					foreach (EvdaviaFeatures feature in Enum.GetValues(typeof(EvdaviaFeatures)))
					{
						bool wasEnabled = ((int)feature & (int)initialFeatures) == (int)feature;
						bool isEnabled = ((int)feature & (int)featureSet) == (int)feature;

						if (wasEnabled != isEnabled)
						{
							string featureDescription = TranslateEvdaviaFeaturesEnum(feature);

							if (!string.IsNullOrEmpty(featureDescription))
							{
								if (isEnabled)
									addedFeatures.AppendLine(String.Format("- Added {0}", featureDescription));
								else
									addedFeatures.AppendLine(String.Format("- Removed {0}", featureDescription));
							}
						}
					}

					int diffLicenseCount = finalLicenseCount - initialLicenseCount;
					if (diffLicenseCount > 0)
						addedFeatures.AppendLine(String.Format("- Added {0} user license(s)", Math.Abs(diffLicenseCount).ToString()));
					else if (diffLicenseCount < 0)
						addedFeatures.AppendLine(String.Format("- Removed {0} user license(s)", Math.Abs(diffLicenseCount).ToString()));

					if (addedFeatures.Length > 0)
					{
						string dialogMessage = String.Format(
								ResourceManager.Instance.GetString("RegistrationManager.LaunchUpgradeThankYouMessage"),
								addedFeatures.ToString());
						
						ZenvatoMessageBox.Show(
								IntegratorHelper.GetActiveWindow(),
								17889, //Trial Reset and Upgrade Thank you.
								dialogMessage,
								ResourceManager.Instance.GetString("ZenvatoBusinessIntelligence.Title"),
								MessageBoxExButtons.OK,
								MessageBoxIcon.Information);
					}
				}
				else
				{
					foreach (EvdaviaFeatures feature in Enum.GetValues(typeof(EvdaviaFeatures)))
					{
						if (((int)feature & (int)featureSet) == (int)feature)
						{
							string featureDescription = TranslateEvdaviaFeaturesEnum(feature);

							if (!string.IsNullOrEmpty(featureDescription))
								addedFeatures.AppendLine(String.Format("- {0}", featureDescription));
						}
					}

					if (finalLicenseCount > 0)
					{
						string dialogMessage = String.Format(
								ResourceManager.Instance.GetString("RegistrationManager.LaunchThankYouMessage"),
								finalLicenseCount.ToString(), addedFeatures.ToString());

						ZenvatoMessageBox.Show(
								IntegratorHelper.GetActiveWindow(),
								17889, //Trial Reset and Upgrade Thank you.
								dialogMessage,
								ResourceManager.Instance.GetString("ZenvatoBusinessIntelligence.Title"),
								MessageBoxExButtons.OK,
								MessageBoxIcon.Information);
					}
				}
			}
		}

		/// <summary>
		/// Maps single feature flags to resource strings; None, combined masks and unlisted values
		/// map to an empty string, which callers skip.
		/// </summary>
		private static string TranslateEvdaviaFeaturesEnum(EvdaviaFeatures feature)
		{
			EvdaviaFeatures returnFeature = feature;
			switch (returnFeature)
			{
			case EvdaviaFeatures.AdminTool:
				return ResourceManager.Instance.GetString("ZenvatoBusinessIntelligence.EvdaviaFeatures.Connector");
			case EvdaviaFeatures.Genie:
				return ResourceManager.Instance.GetString("ZenvatoBusinessIntelligence.EvdaviaFeatures.FinancialStatementGenie");
			case EvdaviaFeatures.ImportExport:
				return ResourceManager.Instance.GetString("ZenvatoBusinessIntelligence.EvdaviaFeatures.ImportReports");
			case EvdaviaFeatures.Scheduler:
				return ResourceManager.Instance.GetString("ZenvatoBusinessIntelligence.EvdaviaFeatures.Scheduler");
			case EvdaviaFeatures.SecurityManager:
				return ResourceManager.Instance.GetString("ZenvatoBusinessIntelligence.EvdaviaFeatures.SecurityManager");
			default:
				return String.Empty;
			}
		}

		/// <summary>
		/// Applies only while in trial, and only once: a TrialReset date already set throws
		/// ConstraintException. It restarts every trial date at today, clears the code and the
		/// tamper flag, and saves.
		/// </summary>
		private void ResetTrial()
		{
			if (IsTrial)
			{
				if (m_registrationData.TrialReset != DateTime.MinValue)
				{
					throw new ConstraintException(Properties.Resources.Error_CanResetTrialOnlyOnce);
				}

				m_registrationData.TrialReset = DateTime.Today;
				m_registrationData.FirstUse = m_registrationData.TrialReset;
				m_registrationData.LastUse = m_registrationData.TrialReset;
				m_registrationData.LastNagScreenShown = m_registrationData.TrialReset;
				m_registrationData.RegistrationCode = String.Empty;
				m_registrationData.MarkedAsTampered = false;

				SaveLicenseData();
			}
		}

		private static bool isValidRegistration(string availableSerialNumbers, string code)
		{
			int licensedUsers;
			EvdaviaFeatures licensedFeatures;

			return ParseRegistrationCode(availableSerialNumbers, code, out licensedUsers, out licensedFeatures);
		}

		private static void AddDataPair(StringBuilder data, string label, string value)
		{
			if (data.Length > 0)
				data.Append(",");
			// Joins with commas and no escaping, so the result alternates labels and values, for
			// example "A,Yes,B,12".
			data.AppendFormat("{0},{1}", label, value);
		}

		private static void AddDataPair(StringBuilder data, string label, DateTime value)
		{
			if (data.Length > 0)
				data.Append(",");
			data.AppendFormat("{0},{1}", label, FormatDateString(value));
		}

		/// <summary>
		/// MinValue and MaxValue mark unset dates and are shown as resource placeholders rather
		/// than formatted dates.
		/// </summary>
		private static string FormatDateString(DateTime value)
		{
			if (value == DateTime.MinValue)
				return Properties.Resources.TechSheet_MinDate_Value;
			if (value == DateTime.MaxValue)
				return Properties.Resources.TechSheet_MaxDate_Value;

			return DateTimeExtensions.PEPDateToString(value);
		}

		/// <summary>
		/// Changes only the in-memory record; the value is persisted by the next SaveLicenseData.
		/// </summary>
		internal DateTime LastNagScreenShown
		{
			get
			{
				return m_registrationData.LastNagScreenShown;
			}
			set
			{
				m_registrationData.LastNagScreenShown = value;
			}
		}

		/// <summary>
		/// An empty code returns false without looking at the serials, while a missing serial list
		/// throws outside the try and reaches the caller. Any other failure becomes false, with the
		/// out values left at 0 and None.
		/// </summary>
		internal static bool ParseRegistrationCode(string availableSerialNumbers, string code, out int licenseCount, out EvdaviaFeatures featureSet)
		{
			bool result = false;

			licenseCount = 0;
			featureSet = EvdaviaFeatures.None;

			if (String.IsNullOrEmpty(code))
				return result;

			if (String.IsNullOrEmpty(availableSerialNumbers))
				throw new Exception("Missing Serial numbers");

			try
			{
				// Validate the code against each of the company serial numbers...
				bool validActivationCode = false;
				// Split on ',' only; spaces around serial numbers are not trimmed, and the first
				// serial that validates the code wins.
				string[] snList = availableSerialNumbers.Split(',');
				foreach (string sn in snList)
				{
					validActivationCode = EvdaviaActivationCode.ValidateEvdaviaActivationCodeWithSerialNumber(sn, code);
					if (validActivationCode)
						break;
				}
				if (!validActivationCode)
					throw new Exception("Can't match Serial number");

				// Now we have the correct sn for the activation code, decompress the code and validate flavor/version
				EvdaviaActivationCode acode = new EvdaviaActivationCode(code);

				if (acode.GetFlavor() != (int)FlavorManager.GetProductType())
					throw new Exception("Wrong Flavor");

				// The release the code must carry is the first four characters of this version
				// string, 2018.
				string currentVersion = "2018.0.00.0052".Substring(0, 4);
				if (acode.GetRelease() != int.Parse(currentVersion))
					throw new Exception("Wrong Year");

				licenseCount = acode.GetSeatCount();
				featureSet = (EvdaviaFeatures)acode.GetFeatures();
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Returns false and warns the user when the Excel version cannot be read or is below the
		/// minimum supported.
		/// </summary>
		internal static bool ValidateExcelInstall()
		{
			int excelVersion = 0;

			bool validVersion = ThirdPartySoftware.GetExcelVersion(out excelVersion) && (excelVersion >= Constants.MinimalSupportedExcelVersion);

			if (!validVersion)
			{
				ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Properties.Resources.Error_Excel_Missing, MessageBoxIcon.Warning);
			}

			return validVersion;
		}

		private RegistrationData m_registrationData;
		private string m_availableSerialNumbers = string.Empty;
		/// <summary>
		/// Upper bound on trial seats, applied in LicenseCount.
		/// </summary>
		private static readonly int s_MaxTrialLicenses = 5;
		public static readonly int MaxTrialDays = 60;
		/// <summary>
		/// Within the last 15 trial days the nag interval drops from 5 days to 1.
		/// </summary>
		private static readonly int s_FastNagDaysRemaining = 15;
		private static readonly int s_SlowNagInterval = 5;
		private static readonly int s_FastNagInterval = 1;
		/// <summary>
		/// Features open to an unexpired trial; AdminTool is absent, so IsConnectorAvailable is
		/// false during a trial.
		/// </summary>
		private static EvdaviaFeatures s_TrialFeatures = 
			EvdaviaFeatures.ImportExport |
			EvdaviaFeatures.Scheduler |
			EvdaviaFeatures.Genie |
			EvdaviaFeatures.SecurityManager;
	}
}
