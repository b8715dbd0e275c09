namespace Sage.Collaboration.Common
{
    public enum PayloadUploadReturn
    {
        Fail,
        Succeed,
        Succeed_Require_Rebase,
        /// <summary>
        /// Value 3 is skipped, so Lock_Failure is 4 and Out_Of_Sync is 5. Keep these numbers fixed.
        /// </summary>
        Lock_Failure = 4,
        Out_Of_Sync = 5,
        // Results the back office (097) and its upload thread use.
        SoftFail = 6,
        HardFail = 7,
        ResusableFailure = 8,
        WriteFailure = 9,
        Timeout = 10,
        UnknownLockLayers = 11,
        SoftFail_MasterRebaseOngoing = 12
    }
}
