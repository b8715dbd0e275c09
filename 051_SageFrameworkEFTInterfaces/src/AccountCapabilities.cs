using System;

namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// A bit-flag set with no zero member, so default(AccountCapabilities) formats as "0".
    /// </summary>
    [FlagsAttribute]
    public enum AccountCapabilities
    {
        Active = 0x0001,
        VaultStorage = 0x0002,
        CreditCard = 0x0004,
        // Names the acquirer, the client and the program use for the flags above.
        None = 0,
        ActiveAccount = Active,
        Value = Active,
        SupportsVault = VaultStorage,
        VaultStorageProcessor = VaultStorage,
        AcceptsCreditCard = CreditCard,
        CreditCardProcessor = CreditCard,
        Financial = CreditCard,
    }
}
