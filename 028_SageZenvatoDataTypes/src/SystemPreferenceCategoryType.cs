namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Values come from position, so categories are added only at the end, and Unused holds number
    /// 5.
    /// </summary>
    public enum SystemPreferenceCategoryType
    {
        None,
        ILumen,
        PasswordOptions,
        ExternalDBUser,
        CheckPrinting,
        Unused,
        CashReceipts,
        TORDALOR,
        BelviVan,
        BankingCloud,
        PaymentCloud,
        TrackPaymentCloud,
        CloudOnboarding,
        Company,
        PriteBex,

        SageNetwork,

        AIDocCapture,
    };
}
