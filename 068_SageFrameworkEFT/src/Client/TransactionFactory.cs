using System;
using System.Collections.Generic;

using Sage.Framework.EFT;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
    /// <summary>
    /// Chooses a transaction handler from the request's TransactionCode. Most handlers are found by
    /// configured name, and a few are built directly.
    /// </summary>
    public class TransactionFactory
    {
        /// <summary>
        /// Factory method to return an instance of the IEFTTransactionHandler interface.
        /// </summary>
        /// <param name="rr">RequestResponse object containing transaction related information.</param>
        /// <returns>An instance of the IEFTTransactionHandler interface.</returns>
        public static IEFTTransactionHandler CreateTransactionExecutor(IEFTRequestResponse rr)
        {
            // The request must hold TransactionCode, and for Debit, Sale and Authorization also
            // AccountDataAcquisitionMode. A missing key throws KeyNotFoundException.
            TransactionCodes code = (TransactionCodes)rr.RequestValues["TransactionCode"];
            switch (code)
            {
                case TransactionCodes.Debit:
                case TransactionCodes.Sale:
                case TransactionCodes.Authorization:
                    AccountDataAcquisitionModes acquisitionMode = (AccountDataAcquisitionModes)rr.RequestValues["AccountDataAcquisitionMode"];
                    // Swipe, with or without manual backup, goes to the Manual handler, because
                    // that handler covers card capture either way. MSRWithManualBackup is the
                    // same value as Manual, so Manual goes there too.
                    if (acquisitionMode == AccountDataAcquisitionModes.MSR 
                        || acquisitionMode == AccountDataAcquisitionModes.MSRWithManualBackup)
                    {
                        return CreateTransactionHandler("EFTClient.Transaction.Manual");
                    }
                    else if (acquisitionMode == AccountDataAcquisitionModes.StoredAccountData)
                    {
                        return CreateTransactionHandler("EFTClient.Transaction.ManualWithAccountDataReference");
                    }
                    else if (acquisitionMode == AccountDataAcquisitionModes.None)
                    {
                        return CreateTransactionHandler("EFTClient.Transaction.ManualNoPrompt");
                    }
                    // An acquisition mode not matched above falls through to
                    // return null here. Callers must handle a null handler.
                    break;
                case TransactionCodes.PriorAuthorizationSale:
                    return CreateTransactionHandler("EFTClient.Transaction.PriorAuthorizationSale");
                case TransactionCodes.Void:
                    return CreateTransactionHandler("EFTClient.Transaction.Void");
                case TransactionCodes.Credit:
                    return CreateTransactionHandler("EFTClient.Transaction.Credit");
                case TransactionCodes.Refund:
                    return CreateTransactionHandler("EFTClient.Transaction.Refund");
                case TransactionCodes.StoreAccountData:
                    return CreateTransactionHandler("EFTClient.Transaction.StoreAccountData");
                case TransactionCodes.EncryptAccountData:
                    return CreateTransactionHandler("EFTClient.Transaction.EncryptAccountData");
                case TransactionCodes.ServiceCheck:
                    // These handlers are created directly in code, so they are not affected by the
                    // component configuration.
                    return new StoredAccountDataServiceCheck();
                case TransactionCodes.DeleteAccountData:
                    return new DeleteAccountDataTransaction();
                case TransactionCodes.CreateMerchantAccount:
                    return new CreateMerchantAccountTransaction();
                case TransactionCodes.AccountQueryCapabilities:
                    return new AccountCapabilitiesQuery();
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Factory method for instatiating transaction handlers by name.
        /// </summary>
        /// <param name="handlerName">The name of the transaction handler to create.</param>
        /// <returns>An instance of the IEFTTransactionHandler interface.</returns>
        public static IEFTTransactionHandler CreateTransactionHandler(string handlerName)
        {
            ComponentConfiguration config = new ComponentConfiguration();
            // Each handler name maps to two configuration keys. For example,
            // EFTClient.Transaction.Void reads EFTClient.Transaction.Void.Assembly and
            // EFTClient.Transaction.Void.Type.
            string assembly = config.GetValue(handlerName + ".Assembly");
            string type = config.GetValue(handlerName + ".Type");
            // When no assembly is configured, the result is null rather than an exception. Only
            // the assembly value is checked for null before use.
            if (assembly != null)
            {
                return (IEFTTransactionHandler)InterfaceFactory.CreateInterface(assembly, type, "IEFTTransactionHandler");
            }
            return null;
        }
    }
}
