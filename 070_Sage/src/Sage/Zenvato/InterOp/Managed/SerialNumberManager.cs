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
			return Module1.CallIsProductActivated() == 1;
		}

		public static string FormatSerialNumber(string unformattedSerialNumber)
		{
			// One extra character is reserved beyond the maximum decorated length, leaving room
			// for a terminator.
			StringBuilder cSResult = new StringBuilder(Module1.GetMaximumDecoratedSerialNumberLengthInterop() + 1);
			// ToString on a null argument throws NullReferenceException before reaching native
			// code.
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
			return Module1.CallIsVersionRegistered((WelvivioProductTypeCode)productTypeCode);
		}

		public static string GetSerialWithHighestFlavorAndSeatCount(string[] serialNumbersLines)
		{
			StringBuilder cSResult = new StringBuilder(Module1.GetMaximumDecoratedSerialNumberLengthInterop() + 1);
			// A null array throws NullReferenceException on Length; the same capacity is passed so
			// native code knows the buffer size.
			Module1.GetSerialWithHighestFlavorAndSeatCountInterop(serialNumbersLines, serialNumbersLines.Length, cSResult, Module1.GetMaximumDecoratedSerialNumberLengthInterop() + 1);
			string serialNumber = cSResult.ToString();
			return serialNumber;
		}

		#endregion
		#endregion

	}
}
