/*
 * Numbers the message help topics passed to IEFTHelp.ShowMessageHelp; ids start at 19600, and each
 * member without a value takes the previous value plus one.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public enum EFTMessageHelpIds : int
    {
        ST_CreditCardAuth_1st = 19600,
        /// <summary>
        /// Shares 19600 with ST_CreditCardAuth_1st, so ToString on 19600 may return either name.
        /// </summary>
        IDS_CCI_DECLINED_ERR= ST_CreditCardAuth_1st,
        /// <summary>
        /// Adding or removing a member without a value here renumbers every member after it, up to
        /// the next explicit value.
        /// </summary>
        IDS_CCI_NUMBERINVALID_ERR,
        IDS_CCI_EXPIREDATE_ERR,
        IDS_CCI_PHONEAUTH_ERR,
        IDS_CCI_MERCHACCOUNT_ERR,
        /// <summary>
        /// Set explicitly, which leaves 19605 without a name; the members after it run from 19607
        /// to 19614.
        /// </summary>
        IDS_CCI_REQUIREDFIELD_ERR = 19606,
        IDS_CCI_PRERECEIPTDATE_ERR,
        IDS_CCI_POSTRECEIPTDATE_ERR,
        IDS_CCI_NETWORK_ERR,
        IDS_CCI_NEED2SAVED_ERR,
        IDS_CCI_DELAUTHORIZED_ERR,
        IDS_CCI_ZEROBAL_ERR,
        IDS_CCI_AUTH_INPROGRESS,
        IDS_CCI_PAYMENT_APPROVED,
        /// <summary>
        /// Skips 19615, and counting resumes from 19616, so IDS_CCI_NOT_APPROVED_ERR works out to
        /// 19653.
        /// </summary>
        IDS_CCI_INUSE_ERR = 19616,
        IDS_CCI_UNKNOWN_ERR,
        IDS_CCI_NEEDID_ERR,
        IDS_CCI_CONNECTION_ERR,
        IDS_CCI_ZIPCODE_ERR,
        IDS_CCI_NOCCISETUP_ERR,
        IDS_CCI_NOIE5_ONSAVE,
        IDS_CCI_NOPROXYINFO_ERR,
        IDS_CCI_NEGBAL_ERR,
        IDS_CCI_ENCRYPT_ERR,
        IDS_CCI_CARDHOLDER_NAME_ERR,
        IDS_CCI_AMOUNTDIFFERENCE_ERR,
        IDS_CCI_INVALIDORMISSINGVN_PREAUTHORIZE,
        IDS_CCI_INVALIDVN_POSTAUTHORIZE_ERR,
        IDS_CCI_MISSINGVN_POSTAUTHORIZE_ERR,
        IDS_CCI_NOSAVERIGHTS,
        IDS_CCIT_LONGCHECKNUMBER,
        IDS_CCIT_MERCHACCOUNT_ERR,
        IDS_CCIT_AUTH_INPROGRESS,
        IDS_CCIT_DECLINED_ERR,
        IDS_CCIT_NEED2SAVED_ERR,
        IDS_CCIT_DELAUTHORIZED_ERR,
        IDS_CCIT_EMAIL_ERR,
        IDS_CCIT_UNKNOWN_ERR,
        IDS_CCIT_ROUTING_NUMBER_ERR,
        IDS_CCIT_LONG_EMAIL_ERR,
        IDS_CCIT_TOO_LARGE_TRANSACTION,
        IDS_CCI_TOO_LARGE_TRANSACTION,
        IDS_CCIT_NOCCISETUP_ERR,
        IDS_CCIT_NEGATIVE,
        IDS_CCI_BADCOUNTRY,
        IDS_CCI_PAYMENT_DECLINED,
        IDS_CCI_PRINT_RECEIPT,
        IDS_CREDITCARD_RECEIPT,
        IDS_CCI_REACTIVATION_ERR,
        IDS_CCI_AVSCODE_BAD_ADDRESS_ERR,
        IDS_CCI_AVSCODE_SYSTEM_ERR,
        IDS_CCI_NOT_APPROVED_ERR,
        /// <summary>
        /// Skips 19654; the last three members follow at 19656 to 19658.
        /// </summary>
        IDS_CCI_SALE_FAILED = 19655,
        IDS_CCI_VOID_FAILED,
        IDS_CCI_UNKNOWN_ERR_VERUS,
        IDS_CCI_CONNECTION_IDEASCOPE_ERR
    }
}
