/*
 * Reads the reply to a vault account request, with BaseXpath set to the VaultAccountResponse node.
 * Result code, raw code and message are copied whatever the outcome. Only on Success are the
 * transaction ID and the MerchantID and MerchantKey found in the reply's Merchant node added as
 * well.
 */
using System;
using System.Collections.Generic;
using clSedApi;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    internal class TORDALORVaultAccountResponseDocument : TORDALORResponseDocument
    {
        #region Constructors

        public TORDALORVaultAccountResponseDocument(IModuleResponse mr)
            : base(mr)
        {
        }

        #endregion

        #region Properties

        protected override string BaseXpath
        {
            get { return "/Response_v1/VaultAccountResponse/"; }
        }

        #endregion
        #region Methods Invoked by FastTap

        public override void MarshalToResponseValues(Dictionary<String, Object> requestValues, Dictionary<String, Object> responseValues)
        {
            // Read once into a local, so the stored value and the Success test use the same
            // result.
            ResultCodes resultCode = ResultCode;
            responseValues["ResultCode"] = resultCode;
            responseValues["RawResultCode"] = Code;
            responseValues["Message"] = Message;

            if (resultCode == ResultCodes.Success)
            {
                responseValues["TransactionID"] = TransactionID;
                // Relative to BaseXpath. The "" default applies when the reply lacks the node.
                responseValues["MerchantId"] = SafeGetValue("Merchant/MerchantID", "");
                responseValues["MerchantKey"] = SafeGetValue("Merchant/MerchantKey", "");
            }
        }
        #endregion
    }
}
