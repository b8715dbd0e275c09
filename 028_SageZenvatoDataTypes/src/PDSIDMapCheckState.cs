/*
 * Upload states for a check's mapping, stored as short.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PDSIDMapCheckState : short
    {
        NoValidState,
        UploadedMetaData,
        RetrievedS3BucketURL,
        UploadedPDF,
        UploadedAllData,
        NeedsDeleteCleanup,
        NeedsVoidedCleanup,
        NeedsModificationCleanup,

        /// <summary>
        /// Is 8, the count of the states above it, not a state itself.
        /// </summary>
        NumberOfCheckStates,
    }
}
