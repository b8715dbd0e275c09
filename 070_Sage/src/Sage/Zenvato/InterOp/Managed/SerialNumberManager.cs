/*
 * Static wrappers over native licensing calls for serial numbers, activation and product type.
 * Each input string is either passed directly or copied into a native string by Module1.NewString.
 * A FreeString call in a finally block releases each such copy, even when the native call throws.
 * Output strings come back either in a StringBuilder sized from the maximum decorated serial
 * length, or through GetCustomerIDSerialNumber, which reads the customer id and the serial number
 * together.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sage.Zenvato.InterOp.Managed
{

	public class SerialNumberManager
	{
		#region Methods

		#region Serialization Utility Methods

		public static int GetMaximumDecoratedSerialNumberLength()
		{
			return Module1.GetMaximumDecoratedSerialNumberLengthInterop();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsProductActivated()
		{
			// Only a native result of exactly 1 counts as activated. Any other value, zero or not,
			// gives false.
			return Module1.CallIsProductActivated() == 1;
		}

		public static string FormatSerialNumber(string unformattedSerialNumber)
		{
			// The capacity is one more than the longest decorated serial. For example, a maximum
			// of 30 gives a capacity of 31.
			StringBuilder cSResult = new StringBuilder(Module1.GetMaximumDecoratedSerialNumberLengthInterop() + 1);
			// unformattedSerialNumber must not be null, because calling ToString on null throws
			// NullReferenceException before the native call.
			Module1.FormatSerialNumberInterop(unformattedSerialNumber.ToString(), cSResult);
			string serialNumber = cSResult.ToString();
			return serialNumber;
		}

		#endregion

		#region Serialization Environment Methods

		public static int GetNumberOfEnvironmentVersions()
		{
			return Module1.CallGetNumberOfEnvironmentVersions();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsProductOnlineTrial()
		{
			return Module1.CallIsProductOnlineTrial();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsTrialSerialNumber(string serial)
		{
			return Module1.IsTrialSerialNumberInterop(serial);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsTrialSubscriptionSerialNumber(string serial)
		{
			return Module1.IsTrialSubscriptionSerialNumberInterop(serial);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsVersionRegistered(int productTypeCode)
		{
			// The int is cast to the native product type code. The value that
			// GetProductTypeFromSerialNumber returns can be passed straight back in.
			return Module1.CallIsVersionRegistered((WelvivioProductTypeCode)productTypeCode);
		}

		public static string GetSerialWithHighestFlavorAndSeatCount(string[] serialNumbersLines)
		{
			StringBuilder cSResult = new StringBuilder(Module1.GetMaximumDecoratedSerialNumberLengthInterop() + 1);
			// The array and its length are passed together, so serialNumbersLines must not be
			// null. The buffer size is passed again as the native limit.
			Module1.GetSerialWithHighestFlavorAndSeatCountInterop(serialNumbersLines, serialNumbersLines.Length, cSResult, Module1.GetMaximumDecoratedSerialNumberLengthInterop() + 1);
			string serialNumber = cSResult.ToString();
			return serialNumber;
		}

		public static unsafe string GetCurrentSerialNumber()
		{
			string customerId;
			string serialNumber;
			// Both values come from one native call. This method keeps only the serial number.
			GetCustomerIDSerialNumber(out customerId, out serialNumber);
			return serialNumber;
		}

		public static unsafe string GetCustomerID()
		{
			string customerId;
			string serialNumber;
			// The same combined call as GetCurrentSerialNumber. This method keeps only the
			// customer id.
			GetCustomerIDSerialNumber(out customerId, out serialNumber);
			return customerId;
		}

		public static unsafe void SetCurrentSerialNumber(string serialNumber)
		{
			// The copy is made before the try block, so the finally block frees only a copy that
			// exists.
			ATL.fg* serial = Module1.NewString(serialNumber);
			try
			{
				Module1.CallSetCurrentSerialNumber(serial);
			}
			finally
			{
				Module1.FreeString(serial);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool IsSerialNumberValid(string serialNumber)
		{
			ATL.fg* serial = Module1.NewString(serialNumber);
			try
			{
				return Module1.CallIsSerialNumberValid(serial);
			}
			finally
			{
				Module1.FreeString(serial);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool IsPreReleaseSerialNumber(string serialNumber)
		{
			ATL.fg* serial = Module1.NewString(serialNumber);
			try
			{
				return Module1.CallIsPreReleaseSerialNumber(serial);
			}
			finally
			{
				Module1.FreeString(serial);
			}
		}

		public static unsafe int GetSalesChannelFromSerialNumber(string serialNumber)
		{
			ATL.fg* serial = Module1.NewString(serialNumber);
			try
			{
				return Module1.CallGetSalesChannelFromSerialNumber(serial);
			}
			finally
			{
				Module1.FreeString(serial);
			}
		}

		/// <summary>The product type code (FlavorManager.WelvivioProductTypeCode values).</summary>
		public static unsafe int GetProductTypeFromSerialNumber(string serialNumber)
		{
			ATL.fg* serial = Module1.NewString(serialNumber);
			try
			{
				// The native product type enum is returned as its int value.
				return (int)Module1.CallGetProductTypeFromSerialNumber(serial);
			}
			finally
			{
				Module1.FreeString(serial);
			}
		}

		/// <summary>
		/// Checks serial number, activation code and customer id with the host's licence store;
		/// the result is the store's error code (0 when valid).
		/// </summary>
		public static unsafe int ValidateActivationInfo(string serialNumber, string activationCode, string customerID, [MarshalAs(UnmanagedType.U1)] bool allowSerialNumberOnly)
		{
			ATL.fg* serial = Module1.NewString(serialNumber);
			ATL.fg* code = Module1.NewString(activationCode);
			ATL.fg* customer = Module1.NewString(customerID);
			try
			{
				return (int)Module1.CallValidateRegistrationInfo(serial, code, customer, allowSerialNumberOnly);
			}
			finally
			{
				// The copies are freed in the reverse order of creation.
				Module1.FreeString(customer);
				Module1.FreeString(code);
				Module1.FreeString(serial);
			}
		}

		/// <summary>
		/// Stores the activation in the host's licence store, which checks it first; the result is
		/// the store's error code (0 when stored).
		/// </summary>
		public static unsafe int StoreActivation(string serialNumber, string activationCode, string customerID, string recommenderID, [MarshalAs(UnmanagedType.U1)] bool storeAdditionalVersion)
		{
			ATL.fg* serial = Module1.NewString(serialNumber);
			ATL.fg* code = Module1.NewString(activationCode);
			ATL.fg* customer = Module1.NewString(customerID);
			ATL.fg* recommender = Module1.NewString(recommenderID);
			try
			{
				return (int)Module1.CallStoreRegistrationInfo(serial, code, customer, recommender, storeAdditionalVersion);
			}
			finally
			{
				// The four copies are released in the reverse order of their creation.
				Module1.FreeString(recommender);
				Module1.FreeString(customer);
				Module1.FreeString(code);
				Module1.FreeString(serial);
			}
		}

		#endregion
		#endregion

		/// <summary>
		/// Fills both out parameters from one native call. Two empty native strings are created,
		/// filled by GetCustomerIDSerialNumberInterop, converted to managed strings and then freed,
		/// even when the native call throws.
		/// </summary>
		private static unsafe void GetCustomerIDSerialNumber(out string customerId, out string serialNumber)
		{
			ATL.fg* customer = Module1.NewString();
			ATL.fg* serial = Module1.NewString();
			try
			{
				Module1.GetCustomerIDSerialNumberInterop(customer, serial);
				customerId = Module1.ToManagedString(customer);
				serialNumber = Module1.ToManagedString(serial);
			}
			finally
			{
				Module1.FreeString(serial);
				Module1.FreeString(customer);
			}
		}
	}
}
