/*
 * Problem severity levels: Warning, the zero default, or Error.
 */
namespace Sage.Zenvato.Domain
{
    public enum ProblemSeverity
    {
        Warning,
        Error
    }
}
