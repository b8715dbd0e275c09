/*
 * Two enums: a pass or fail status and a severity scale from None to Exception.
 */
namespace Sage.Sync.Meldevik.DataTypes
{
    public enum ResultStatus
    {
        Success = 0,
        Fail = 1
    }

    public enum ResultSeverity
    {
        None = 0,
        Warning = 1,
        Error = 2,
        Exception = 3,
    }
}
