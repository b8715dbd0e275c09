/*
 * Distinguishes the captured document kinds, with Unknown as the zero default.
 */
namespace Sage.Zenvato.AIDocCapture
{
    public enum DocumentType
    {
        Unknown = 0,
        Invoice = 1,
        CreditMemo = 2
    }
}
