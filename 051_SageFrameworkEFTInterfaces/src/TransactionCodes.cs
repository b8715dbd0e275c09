namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// Explicit hex values 0x00 to 0x0F. Keep them fixed, since the numbers may be stored or
    /// compared.
    /// </summary>
    public enum TransactionCodes
    {
        Default = 0x00,                             // Undefined transaction
        Sale = 0x01,
        PreAuthorization = 0x02,                    // Authorize an amount used to reserve an account balance
        /// <summary>
        /// Completes an earlier PreAuthorization and uses the PriorTransaction keys.
        /// </summary>
        PriorAuthorizationSale = 0x03,
        Force = 0x04,
        Void = 0x05,
        Credit = 0x06,
        /// <summary>
        /// A refund with no prior transaction reference, unlike Credit.
        /// </summary>
        CreditWithoutReference = 0x07,
        /// <summary>
        /// Codes from 0x08 onward manage account data or queries instead of moving money.
        /// </summary>
        StoreAccountData = 0x08,
        EncryptAccountData = 0x09,                  // Secure Account Data
        UpdateEncryption = 0x0A,
        TransactionStatusQuery = 0x0B,
        AccountDataServiceCheck = 0x0C,
        DeleteAccountData = 0x0D,
        CreateMerchantAccount = 0x0E,
        AccountCapabilitiesQuery = 0x0F,

        // Names the EFT client, its acquirer and the program use for the codes above (one code,
        // several names), and the codes that have no number above.
        Unknown = Default,
        Authorization = PreAuthorization,
        Authorize = PreAuthorization,
        AuthorizationVerification = PreAuthorization,
        PostAuthorization = PriorAuthorizationSale,
        Completion = PriorAuthorizationSale,
        Charge = Sale,
        ForceAuthorization = Force,
        Reversal = Void,
        VoidCredit = Void,
        UnlinkedRefund = CreditWithoutReference,
        VaultInsert = StoreAccountData,
        StoreAccountDataReferenceOnly = StoreAccountData,
        CreateAccountDataReference = EncryptAccountData,
        EncrpytAccountData = EncryptAccountData,
        VaultUpdate = UpdateEncryption,
        Query = TransactionStatusQuery,
        ServiceCheck = AccountDataServiceCheck,
        VaultDelete = DeleteAccountData,
        AddMerchantAccount = CreateMerchantAccount,
        AccountCapabilityQuery = AccountCapabilitiesQuery,
        QueryAccountCapabilities = AccountCapabilitiesQuery,
        AccountQueryCapabilities = AccountCapabilitiesQuery,
        GetAccountCapabilities = AccountCapabilitiesQuery,
        // A merchant account is validated by asking the acquirer for its capabilities.
        ValidateMerchantAccount = AccountCapabilitiesQuery,
        Refund = 0x10,
        Debit = 0x11,
        UpdateTransaction = 0x12,
        InstallSageExchange = 0x13,
        Authorize_CapturePreviouslyAuthorized = 0x14,
    }
}
