/*
 * Lists the result codes shared by the collaboration calls, including alias names that reuse
 * earlier values.
 */
namespace Sage.Collaboration.Common
{
    public enum ReturnValue
    {
        /// <summary>
        /// Members are implicit from zero, so Success is 0, Retry is 2, NotFound is 19 and
        /// Forbidden is 20.
        /// </summary>
        Success,
        Failed,
        Retry,
        UnAuthorized,
        Exception,
        SyncStateOutOfDate,
        SyncStateInvalid,
        LockFailure,
        SharingEnded,
        UnableToIgnoreExpire,
        PausedByOther,
        NewVersionRequired,
        CannotConnect,
        DatasetVersionUpdateRequired,
        SLALockFailure,
        NonOwnerShareEnd,
        EndShareFailure,
        APIUnableToRebase,
        ReOpenCompanyRequired,
        NotFound,
        Forbidden,
        // Names 022 uses for the values above.
        ResultOK = Success,
        /// <summary>
        /// An alias has the same number as its target, so ToString may print either name. A switch
        /// also cannot have case labels for both, because their values are equal.
        /// </summary>
        RebaseRequired = Retry,
        ResultNotFound = NotFound,
        Unauthorized = UnAuthorized,
        HttpUnauthorized = UnAuthorized,
        NotUpToDate = SyncStateOutOfDate,
        InvalidSyncState = SyncStateInvalid,
        InvalidLock = LockFailure,
        /// <summary>
        /// OutOfSync and ScopedLockInUse are both 20, so neither can be told apart from Forbidden
        /// or from each other.
        /// </summary>
        OutOfSync = Forbidden,
        ScopedLockInUse = Forbidden,
        // Results 022 gives that the list above lacks.
        DatasetNotFound = 21,
        /// <summary>
        /// DatasetNotFound is set to 21, one past Forbidden, and each following member counts up
        /// from there, so this one is 22.
        /// </summary>
        DatasetSoftDeleted,
        ConfigurationError,
        AccountLoginRequired,
        HttpBadRequest,
        RebaseRequiredForOperation,
        // Results the back office (097) gives that the lists above lack.
        ReturnValue_UnableToConsumePayloads,
        /// <summary>
        /// Numbering continues without gaps: ReturnValue_UnableToConsumePayloads is 27, so this one
        /// is 28.
        /// </summary>
        ReturnValue_CurrentUserConflictCompanyInUse,
        ReturnValue_CurrentUserConflictSerializedLocks,
        ReturnValue_HaveCloudRebase,
        ReturnValue_CompanyNeedsToBeOpenedInS50,
        ReturnValue_UnknownError,
        ReturnValue_UserNotPartOfCollaboration,
        OpenCompanyWithLocalPurchasePricing,
        OpenCompanyWithClosedCollaboration,
        BadCompanySchemaVersion,
        CompanyRequiresS2SColab,
        /// <summary>
        /// As the last member, this is 38.
        /// </summary>
        DeviceCollaborationBackgroundTasksStopped
    }
}
