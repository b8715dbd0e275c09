/*
 * Reads the reply to a vault request, with BaseXpath set to the VaultResponse node. It fills the
 * response dictionary with the record's reference, last four digits, expiry and account kind. A
 * successful reply without a GUID becomes a DataError. Otherwise success yields Success with
 * "Deleted" for a delete, or StoredIndicator with "Stored" for any other code. On that path it
 * reads TransactionCode from the request values, so the caller must supply it.
 */
using System;
using System.Collections.Generic;
using clSedApi;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    internal class TORDALORVaultResponseDocument : TORDALORResponseDocument
    {
        #region Constructors

        public TORDALORVaultResponseDocument(IModuleResponse mr)
            : base(mr)
        {
        }

        #endregion
        #region Properties

        protected override string BaseXpath
        {
            get { return "/Response_v1/VaultResponse/"; }
        }

        #endregion
        #region Methods Invoked by FastTap

        public override void MarshalToResponseValues(Dictionary<String, Object> requestValues, Dictionary<String, Object> responseValues)
        {
            ResultCodes resultCode = ResultCode;
            if (resultCode == ResultCodes.Success)
            {
                responseValues["TransactionID"] = TransactionID;
                string accountDataReference = SafeGetValue("GUID", "");
                if (!string.IsNullOrEmpty(accountDataReference))
                {
                    // Needs requestValues to hold TransactionCode as a value unboxable to
                    // TransactionCodes; a missing key throws.
                    if ((TransactionCodes) requestValues["TransactionCode"] == TransactionCodes.VaultDelete)
                    {
                        responseValues["ResultCode"] = ResultCodes.Success; 
                        responseValues["Message"] = "Deleted";
                    }
                    else
                    {
                        responseValues["ResultCode"] = ResultCodes.StoredIndicator;
                        responseValues["Message"] = "Stored";
                    }
                    responseValues["AccountDataReference"] = accountDataReference;
                    responseValues["MaskedPrimaryAccountNumber"] = SafeGetValue("Last4", "");
                    // Expected as MMYY. "0927" gives month 9 and year 2000 + 27; adding one month
                    // to the first and stepping back a day stores day 30, the month's last day.
                    // Fewer than four characters, non-digits or a month outside 1 to 12 throw.
                    String expDate = SafeGetValue("ExpirationDate", "");
                    if (!string.IsNullOrEmpty(expDate))
                    {
                        int expMonth = Convert.ToInt32(expDate.Substring(0, 2));
                        int expYear = Convert.ToInt32(expDate.Substring(2, 2)) + 2000;
                        DateTime actualExpDate = new DateTime(expYear, expMonth, 1);
                        responseValues["ExpirationDate"] = actualExpDate.AddMonths(1).AddDays(-1);
                    }
                    else
                    {
                        // new DateTime() is DateTime.MinValue and stands for an absent expiry.
                        responseValues["ExpirationDate"] = new DateTime();
                    }

                    var paymentTypeId = SafeGetValue("PaymentTypeID", string.Empty);
                    // Only "C", in any case, sets IsACHAccount to true. An empty or different
                    // PaymentTypeID gives false.
                    if (!string.IsNullOrEmpty(paymentTypeId) && paymentTypeId.Equals("C", StringComparison.OrdinalIgnoreCase))
                    {
                        responseValues["IsACHAccount"] = true;
                    }
                    else
                    {
                        responseValues["IsACHAccount"] = false;
                    }
                }
                else
                {
                    // The early return keeps RawResultCode at "911911" instead of letting the
                    // final line replace it with Code.
                    responseValues["ResultCode"] = ResultCodes.DataError;
                    responseValues["Message"] = "The vault record was not stored"; 	
                    responseValues["RawResultCode"] = "911911";
                    return;
                }
            }
            else
            {
                // On failure, the reply's own result code and message pass through unchanged.
                responseValues["ResultCode"] = resultCode;
                responseValues["Message"] = Message;
            }
            // Reached on every path except the missing-GUID case above.
            responseValues["RawResultCode"] = Code;
        }
        #endregion
    }
}
