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
        // Members the callers in 008, 012, 036, 077 use; their values follow the highest above.
        BankPayeeData = 17,
        Bizinfo = 18,
        Descriptions = 19,
        IntegratedPaymentsService = 20,
        PriteBexProductTypePreference = 21,
        SageNetworkProductTypePreference = 22,
        TORDALORPreferences = 23,
        User = 24,
        enSPC_AIDC = 25,
        // Members the callers in 097 use; their values follow the highest above.
        RemoteUpdate = 26,
    };
}
