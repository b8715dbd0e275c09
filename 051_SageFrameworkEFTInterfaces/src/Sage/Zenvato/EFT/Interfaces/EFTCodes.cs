using F = Sage.Framework.EFT.Interfaces;

namespace Sage.Zenvato.EFT.Interfaces
{
    // The program's names for the EFT client's codes (Sage.Framework.EFT.Interfaces). Each member
    // has the client's number: the values pass between the program and the client boxed in the
    // request and response dictionaries, and are read back as either type.

    public enum TransactionCodes
    {
        StoreAccountDataReferenceOnly = F.TransactionCodes.StoreAccountDataReferenceOnly,
        DeleteAccountData = F.TransactionCodes.DeleteAccountData,
        GetAccountCapabilities = F.TransactionCodes.GetAccountCapabilities
    }

    public enum AccountDataAcquisitionModes
    {
        NamedReference = F.AccountDataAcquisitionModes.NamedReference,
        PrimaryAccountNumberAndExpirationDate = F.AccountDataAcquisitionModes.PrimaryAccountNumberAndExpirationDate
    }

    public enum ResultCodes
    {
        Approved = F.ResultCodes.Approved,
        AccountDataSaved = F.ResultCodes.AccountDataSaved,
        Declined = F.ResultCodes.Declined,
        Canceled = F.ResultCodes.Canceled,
        CommunicationError = F.ResultCodes.CommunicationError,
        Migrated = F.ResultCodes.Migrated
    }

    [System.Flags]
    public enum AccountCapabilities
    {
        ActiveAccount = F.AccountCapabilities.ActiveAccount,
        VaultStorageProcessor = F.AccountCapabilities.VaultStorageProcessor,
        CreditCardProcessor = F.AccountCapabilities.CreditCardProcessor
    }
}
