/*
 * Declares a COM interface for exchanging data by type string, alongside a table of string codes.
 * Each of the three methods reports success as a bool. Results come back through ref parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.Sync.PPS
{
    [Guid("EAAB5742-8777-4E8A-89A2-2FB001790340")]
    public interface IPPSSyncAdapter
    {
        /// <summary>
        /// The version is written into lVersion by reference, so the caller must pass an assigned
        /// int and read it only when the call returns true.
        /// </summary>
        [DispId(1)]  bool GetVersion(string strType, string strUserDefined, ref int lVersion);
        /// <summary>
        /// The data travels back through the ref string strData. The return value only signals
        /// success.
        /// </summary>
        [DispId(2)]  bool DataOut(string strType, string strCompanyId, string strUserDefined, ref string strData);
        /// <summary>
        /// Data goes in by value, and only the bool result reports back.
        /// </summary>
        [DispId(3)]  bool DataIn(string strType, string strCompanyId, string strUserDefined, string strData);
    }

    /// <summary>
    /// Not public, so these codes are internal to the assembly and invisible to COM clients, who
    /// must pass the literal strings.
    /// </summary>
    static class PPSConstants
    {
        public const string DD_PRENOTES = "-21012";
        public const string DD_PRENOTE_STATUS = "-21013";
        public const string DD_PAYCHECKS = "-21014";
        public const string DD_PAYCHECK_STATUS = "-21015";
        public const string DD_FEES = "-21016";
        public const string DD_FEES_IMPORT = "-21017";
        public const string DD_PIN_VERIFICATION = "-21018";
        public const string PAW_COMPANY_INFORMATION = "PAW_Company_Information";
        public const string PAW_COMPANY_PRENOTE_STATUS = "PAW_Company_PreNote_Info";
        public const string PAW_EMPLOYEE_INFORMATION = "PAW_Employee";
        public const string PAW_EMPLOYEE_PRENOTE_STATUS = "PAW_Employee_PreNote_Info";
        public const string PAW_PAYCHECKS = "PAW_Paycheck";
        public const string PPS_JOURNAL_ENTRIES = "-21006";
        public const string PPS_JOB_ALLOCATION = "-21011";
        public const string PPS_EMPLOYEE = "-21000";
        public const string PPS_GENERAL_LEDGER = "-21005";
        public const string DD_UPDATE_STATUS = "-21019";
        public const string DD_UPDATE_CLIENT_STATUS = "-21020";

    }
}
