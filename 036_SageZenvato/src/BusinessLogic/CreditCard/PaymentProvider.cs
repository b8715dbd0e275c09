namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    /// <summary>
    /// Who processes the company's card payments (kept as a number in the payment system
    /// preferences; 0, none chosen, when the preference is missing).
    /// </summary>
    public enum PaymentProvider
    {
        None = 0,
        TORDALOR = 1,
        PaymentCloud = 2,
        Paya = 3,
        SagePaymentSolution = 4,
        StripeSFAC = 5,
        // The names other parts use for the same values.
        NotSelected = None,
        Unknown = None,
        Tordalor = TORDALOR,
        Provider = PaymentCloud,
    }

    /// <summary>Which cloud invoicing screens the company is shown.</summary>
    public enum CloudInvoicingView
    {
        None,
        Full,
        Obsolete,
        Setup,
        SelectServiceProvider,
        ManageServiceProvider,
    }
}
