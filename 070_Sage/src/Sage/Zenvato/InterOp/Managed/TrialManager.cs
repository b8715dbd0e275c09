/*
 * Static wrappers that read the trial's remaining prompt delays, uses and days, open the trial
 * dialog, and reset the use count. Each result comes straight from the matching native call.
 */
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InterOp.Managed
{
	public class TrialManager
	{
		#region Methods

		public static uint GetRemainingPromptDelayCount()
		{
			return Module1.CallGetRemainingPromptDelayCount();
		}

		public static uint GetRemainingUseCount()
		{
			return Module1.CallGetRemainingUseCount();
		}

		public static int GetRemainingTrialDays()
		{
			return Module1.CallGetRemainingTrialDays();
		}

		public static void LaunchTrialDialog()
		{
			Module1.CallLaunchTrialDialog();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool ResetUseCount([MarshalAs(UnmanagedType.U1)] bool bGlobalOnly)
		{
			return Module1.CallResetTrialUseCount(bGlobalOnly);
		}


        #endregion
	}
}
