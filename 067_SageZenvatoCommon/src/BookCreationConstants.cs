namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Choices made when a new company's books are set up.
    /// </summary>
    public static class BookCreationConstants
    {
        /// <summary>The accounting method of the books (the wizards store it as this number).</summary>
        public enum AccountingMethods
        {
            AccrualBasis = 0,
            CashBasis = 1
        }
    }
}
