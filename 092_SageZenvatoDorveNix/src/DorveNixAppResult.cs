/*
 * Outcome codes whose integer values, with Successful as 0, become the process exit code.
 */
namespace Sage.Zenvato.DorveNix
{
    public enum DorveNixAppResult
    {
        Successful,
        ErrorMissingCommandLineArguments,
        ErrorInvalidCommandLineArguments,
        ErrorApplicationFailure,
        RemoteProcessExec,
        ApplyPervasiveKey,
    }
}
