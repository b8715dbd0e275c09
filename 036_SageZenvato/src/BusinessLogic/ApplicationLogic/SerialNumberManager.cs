using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
	/// <summary>
	/// Validates serial numbers, activation codes and user information.
	/// </summary>
	public class SerialNumberManager : ISerialNumberManager
	{
		/// <summary>
		/// Different types of errors that might be encountered. 
		/// This enum needs to match sbxerrors.h - make sure to keep them both updated.
		/// </summary>
		public enum ErrorType
		{
			/// <summary>
			/// There was no problem, the activation passed the simpleactivate test.
			/// </summary>
			enNoError = 0,
			/// <summary>
			/// If the user name is somehow invalid (null or too long, etc), we'll return this error to
			/// notify the app that the user name is invalid.
			/// </summary>
			enInvalidUsername,
			/// <summary>
			/// Returns this error if there is already a user in the environment with the same user name.
			/// </summary>
			enUsernameExists,
			/// <summary>
			/// This error is returned if there are more users in the environment then are allowed by
			/// the activation code.
			/// </summary>
			enUserLimitReached,
			/// <summary>
			/// Will typically be returned if IsLoggedIn.
			/// </summary>
			enAlreadyLoggedIn,
			/// <summary>
			/// Invalid serial numbers should always return this error - make sure that you check + validate all serial numbers
			/// before passing them to the varying functions in this class.
			/// </summary>
			enInvalidSerialNumber,
			/// <summary>
			/// A serial number has to be at least the minimum length.
			/// </summary>
			enEmptySerialNumber,
			/// <summary>
			/// Returned only by IsLoggedIn if a database error occured while trying to determine the user logged in.
			/// </summary>
			enDatabaseError,
			/// <summary>
			/// A customer ID has to be at least the minimum customer ID length.
			/// </summary>
			enInvalidCustomerID,
			/// <summary>
			/// Make sure that a customer ID is at least the minimum customer ID length
			/// before passing it to the varying functions in this class.
			/// </summary>
			enEmptyCustomerID,
			/// <summary>
			/// A registration number has to be at least the minimum registration number length.
			/// </summary>
			enInvalidRegistrationNumber,
			/// <summary>
			/// Make sure that a registration number is at least the minimum registration number
			/// length before passing it to the varying functions in this class.
			/// </summary>
			enEmptyRegistrationNumber,
			/// <summary>
			/// The activation code for this serial number is forcing this error. It's not clear
			/// what this means, or why we care right now.
			/// </summary>
			enRegKeyError,
			/// <summary>
			/// There are already the maximum number of users that this activation code allows for. The user 
			/// is trying to load the 'too-many'th user.
			/// </summary>
			enMaxLicensesCountReached,
			/// <summary>
			/// A function parameter is telling us to tell the caller that an abort has been received.
			/// </summary>
			enAbortRegistration,
			/// <summary>
			/// The serial number has never been activated in this environment.
			/// </summary>
			enSerialNumberNotFound,
			/// <summary>
			/// There are already the maximum number of serial numbers stored in this environment.
			/// </summary>
			enEnvironmentFull,
			/// <summary>
			/// There was an error writing to the registry.
			/// </summary>
			enRegistryError,

			/// <summary>
			/// The current flavor doesn't match the flavor of the most recently stored serial number.
			/// </summary>
			enRemoteFlavorChangeDetected,
			/// <summary>
			/// Unknown error occured while trying to validate
			/// </summary>
			enUnknownError
		}

		private const int ACTIVATION_CODE_LENGTH = 9;

		private static SerialNumberManager m_Instance;
		/// <summary>
		/// The constructor is private, so Instance is the only way to get one. EnsureThreadSafe
		/// therefore lives on this one shared object, and setting it for one thread changes it for
		/// every caller.
		/// </summary>
		public static SerialNumberManager Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new SerialNumberManager();
				}
				return m_Instance;
			}
		}

		public string CustomerID
		{
			get
			{
				string strCustomerId = string.Empty;
				// When EnsureThreadSafe is set, the interop read happens inside an InteropWrapper
				// scope built from CompanyContext.Instance.CompanyDataPath. The value is read
				// before the wrapper is disposed. Only this branch depends on the company context.
				if (EnsureThreadSafe)
				{
					using (new InteropWrapper<IInteropCaller>("PAWPosting.dll", "PAWPosting.InteropCaller", CompanyContext.Instance.CompanyDataPath))
					{
						strCustomerId = Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetCustomerID();
					}
				}
				else
				{
					strCustomerId = Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetCustomerID();
				}
				return strCustomerId;
			}
		}

		public string CurrentSerialNumber
		{
			get
			{
				string strSerialNumber = string.Empty;
				// Uses the same wrapper pattern as CustomerID. Keep the interop call inside the
				// using block, or it runs outside the wrapper scope.
				if (EnsureThreadSafe)
				{
					using (new InteropWrapper<IInteropCaller>("PAWPosting.dll", "PAWPosting.InteropCaller", CompanyContext.Instance.CompanyDataPath))
					{
						strSerialNumber = Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetCurrentSerialNumber();
					}
				}
				else
				{
					strSerialNumber = Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetCurrentSerialNumber();
				}
				return strSerialNumber;
			}
		}

		public bool IsProductActivated
		{
			// Unlike CustomerID and CurrentSerialNumber, this property ignores EnsureThreadSafe.
			// The same is true of every method below: each calls interop directly on the caller's
			// thread.
			get { return Sage.Zenvato.InterOp.Managed.SerialNumberManager.IsProductActivated(); }
		}

		// ==============================
		// METHODS
		// ==============================
		#region Methods
		/// <summary>
		/// Clean and format a customer entered serial number - for example, replace 0's with O's and feed
		/// the result into this function to ensure that the serial number is a valid length/format.
		/// Only unformatted serial numbers are valid.
		/// </summary>
		/// <param name="unformattedSerialNumber">Unformatted serial number</param>
		/// <returns>Formatted serial number, or null if the serial number is invalid.</returns>
		/// <remarks>This function will make sure that the passed in serial number has the right number of characters and
		/// that they match the valid serial number character set. If the serial number fails validation, null will be returned.
		/// This is useful when the user is typing in a serial number from a box and you want to have the system show the number
		/// correctly; make sure that you check against null always before trying to use the serial number to ensure that you have
		/// a valid one.</remarks>
		public string FormatSerialNumber(string unformattedSerialNumber)
		{
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.FormatSerialNumber(unformattedSerialNumber);
		}

		/// <summary>
		/// Return the maximum length of a decorated serial number (ex: PVT-PTW-0023-4562-4562) for this build
		/// </summary>
		/// <returns></returns>
		public int GetMaximumDecoratedSerialNumberLength()
		{
			// This value is per build. CleanAndFormattedSerialNumber uses it as the cut-off before
			// formatting.
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetMaximumDecoratedSerialNumberLength();
		}

		/// <summary>
		/// Validate a serial number/activation code/customer id triplet and return an error code if it is not valid.
		/// </summary>
		/// <param name="serialNumber">Formatted serial number</param>
		/// <param name="activationCode">Formatted activation code</param>
		/// <param name="customerID">Unformatted customer ID</param>
		/// <param name="allowSerialNumberOnly">If <b>True</b> then empty values for either activation code or customer id will be valid (useful for registration)</param>
		/// <returns>The result of the valid check</returns>
		/// <remarks>This function will check a serial number against an activation code and a customer ID to see if the triplet is valid.
		/// This function only really needs to be called while the user is activating - at all other times the user will have a 'stored' serial number
		/// that you can expect to be formatted.</remarks>
		public ErrorType ValidateActivationInfo(string serialNumber, string activationCode, string customerID, bool allowSerialNumberOnly)
		{
			// The cast relies on the interop integer codes matching ErrorType's order, starting
			// from enNoError = 0. Inserting or reordering a member shifts every later code.
			return (ErrorType) Sage.Zenvato.InterOp.Managed.SerialNumberManager.ValidateActivationInfo(serialNumber, activationCode, customerID, allowSerialNumberOnly);
		}

		/// <summary>
		/// Format and store a serial number/activation code/customer id triplet into the database
		/// </summary>
		/// <param name="serialNumber">Formatted serial number</param>
		/// <param name="activationCode">Formatted activation code</param>
		/// <param name="customerID">Unformatted customer ID</param>
		/// <param name="recommenderID">Sponsor ID so we can send notice to the sponsor of a successful activation</param>
		/// <param name="storeAdditionalVersion"></param>
		/// <returns>If the serial number was validated and added successfully</returns>
		/// <remarks>This function is used after StoreActivation to make the currently 'initialized' serial number the
		/// 'current' one. The current serial number is the one that is used to determine what version the user is
		/// activating and whether or not they have display/access rights to features/programs in welvivio.
		/// 
		/// The optional 'recommender id' field will have the user's registered
		/// sponsor id after activation. This is intended to
		/// 1. Provide information in the trove record in regards to who sold the product.
		/// 2. So we can identify who has been referred to the product, so we can award points.</remarks>
		public ErrorType StoreActivation(string serialNumber, string activationCode, string customerID, string recommenderID, bool storeAdditionalVersion)
		{

			// Same cast rule as ValidateActivationInfo. recommenderID and storeAdditionalVersion
			// are passed through unchanged.
			return (ErrorType) Sage.Zenvato.InterOp.Managed.SerialNumberManager.StoreActivation(serialNumber, activationCode, customerID, recommenderID, storeAdditionalVersion);

		}

		/// <summary>
		/// Count and return the number of environment versions (ex: PCO, PCP, PVT) we have serial numbers for that are valid.
		/// </summary>
		/// <returns></returns>
		public int GetNumberOfEnvironmentVersions()
		{
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetNumberOfEnvironmentVersions();
		}

		/// <summary>
		/// Determine if a given serial number is valid.
		/// </summary>
		/// <param name="serialNumber">Serial number to check for validity</param>
		/// <returns>If the serial number is valid</returns>
		/// <remarks>You can use this software to validate a serial number after it's been formatted - if it's deemed
		/// valid then this method returns true.</remarks>
		public bool IsSerialNumberValid(string serialNumber)
		{
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.IsSerialNumberValid(serialNumber);
		}

		/// <summary>
		/// Asks about the installed product, whereas the next two methods test a given serial
		/// number.
		/// </summary>
		public bool IsProductOnlineTrial()
		{
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.IsProductOnlineTrial();
		}

		public bool IsTrialSerialNumber(string serialNumber)
		{
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.IsTrialSerialNumber(serialNumber);
		}

        public bool IsTrialSubscriptionSerialNumber(string serialNumber)
        {
            return Sage.Zenvato.InterOp.Managed.SerialNumberManager.IsTrialSubscriptionSerialNumber(serialNumber);
        }

        public bool IsEducationSerialNumber(string serialNumber)
		{
			// Decided only from the flavor short name carried in the serial number. No activation
			// state is consulted.
			return FlavorManager.IsEducationFlavor(FlavorManager.GetFlavorShortNameFromSerialNumber(serialNumber));
		}


		/// <summary>
		/// Returns the activation status for the given product type code
		/// </summary>
		public bool IsVersionRegistered(FlavorManager.WelvivioProductTypeCode productTypeCode)
		{
			// WelvivioProductTypeCode values are passed to interop as plain ints, so they must keep
			// the numbers interop expects.
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.IsVersionRegistered((int)productTypeCode);
		}

		/// <summary>
		/// Cleans up (ex: replaces O with 0) and formats an all upper-case, all numbers serial number.
		/// </summary>
		/// <param name="rawSerialNumber">A raw serial number.</param>
		/// <returns>The cleaned, formatted serial number, or null if the serial number is invalid.</returns>
		/// <remarks>Calls FormatSerialNumber after cleaning up the serial number.</remarks>
		public string CleanAndFormattedSerialNumber(string rawSerialNumber)
		{
			// A null argument throws here. Every letter O becomes zero, including any O in a
			// prefix. For example, "pvt-ptw-oo23" becomes "PVT-PTW-0023".
			string enteredSerialNumber = rawSerialNumber.ToUpper().Replace("O", "0");
			// Input longer than the decorated maximum is cut, not rejected. With a limit of 22, a
			// 25-character entry keeps its first 22 characters before formatting.
			string serialNumberToCheck = enteredSerialNumber.Substring(0, Math.Min(enteredSerialNumber.Length, GetMaximumDecoratedSerialNumberLength()));
			return FormatSerialNumber(serialNumberToCheck);
		}

		/// <summary>
		/// Determine the product type code from the input serial number
		/// </summary>
		/// <param name="serialNumber">Serial number to determine product type code from</param>
		/// <returns>Product type code</returns>
		public FlavorManager.WelvivioProductTypeCode GetProductTypeFromSerialNumber(string serialNumber)
		{
			// The returned int is cast to WelvivioProductTypeCode without a range check.
			return (FlavorManager.WelvivioProductTypeCode)Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetProductTypeFromSerialNumber(serialNumber);
		}

		/// <summary>
		/// Determine whether or not a given serial number is a pre-release serial number (ex: PVT)
		/// </summary>
		/// <param name="serialNumber">Serial number to check for validity</param>
		/// <returns>If the serial number is a pre-release serial number</returns>
		public bool IsPreReleaseSerialNumber(string serialNumber)
		{
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.IsPreReleaseSerialNumber(serialNumber);
		}

		/// <summary>
		/// Zenvato distributed product via various channels (retail, oem, upgrade disonkte, crossgrade, etc). 
		/// This function determine which channel was the serial number distibuted throught.
		/// </summary>
		/// <param name="serialNumber">Serial number to determine sales channel from</param>
		/// <returns>Enumeration value of sales channel</returns>
		public int GetSalesChannelFromSerialNumber(string serialNumber)
		{
			// Returns the raw channel number, not an enum, so callers must map it themselves.
			return Sage.Zenvato.InterOp.Managed.SerialNumberManager.GetSalesChannelFromSerialNumber(serialNumber);
		}

		/// <summary>
		/// Set the current serial number to something else without this data manager knowing about it.
		/// This is primarily used by our install and future upgrade code to avoid dependence on the InitializeActivationInfo call
		/// This function will throw an Exception if could not find a serial number matching the one that was given
		/// Note: the requirement that this function throw was found when using as a string binding outside the data manager
		/// </summary>
		/// <param name="serialNumber"></param>
		public void SetCurrentSerialNumber(string serialNumber)
		{
			Sage.Zenvato.InterOp.Managed.SerialNumberManager.SetCurrentSerialNumber(serialNumber);
		}

		#endregion

		/// <summary>
		/// If set to True, ensures that any call to interop communicates with a worker thread to avoid HW Eproblems. 
		/// Set to True for all UI threads. Make sure that the setting is False for non UI threads.
		/// </summary>
		public bool EnsureThreadSafe { get; set; }

		private SerialNumberManager()
		{
		}
	}
}
