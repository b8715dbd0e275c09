/*
 * Holds the integer type codes that mark a downloaded payload as a mandatory or an optional
 * rebase.
 */
namespace Sage.Collaboration.Common
{
    public static class PayloadDownloadInfoTypeCodes
    {
        public const int SageDriveMandatoryRebasePayloadType = 3;
        public const int SageDriveOptionalRebasePayloadType = 4;
    }
}
