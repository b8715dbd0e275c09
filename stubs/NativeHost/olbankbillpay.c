/* Stands in for the native application's online banking and bill-pay library OLBankBillPay.DLL, only
 * PurgeAllRecordsForGLAccount(account) (029's SDKInteropCaller, which the collaboration back office
 * creates by name): it removes the records that the online banking module keeps for a GL account.
 * That module keeps its downloaded statements and bill-pay records in files of its own, which this
 * host does not have (the company's tables are those of 050's company.sql), so no account has any and
 * there is nothing to remove. Mono reaches it through the <dllentry> line of PAWPosting.dll.config. */

void PurgeAllRecordsForGLAccount(int account)
{
    (void)account;
}
