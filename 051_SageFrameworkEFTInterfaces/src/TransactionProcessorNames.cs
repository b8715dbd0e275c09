/*
 * Holds a processor name constant; being const, its text is compiled into each caller.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public class TransactionProcessorNames
    {
        public const string TORDALORProcessorName = "Verus";
    }
}
