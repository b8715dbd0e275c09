/*
 * Builds the Managed_PDF_Info work item for one PDF job from static option fields the caller fills
 * in. The company is chosen in one of three ways: complete direct arguments are returned as they
 * are, a given server and database are logged into, or the company list is searched by name and
 * each match is logged into. Next, matching journal headers are counted with SQL, and the loaded
 * invoice or credit memo list is walked to pick the N-th usable entry. Finally the template and
 * output file name are filled in. Most failures are reported by setting the GUID to the text of
 * Guid.Empty.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.NativeAccessInit;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace PDFGen
{
    public class UnitTestHelpers
    {
        private const int ATTACH_PARENT_PROCESS = -1;


        #region AttachConsole
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);
        #endregion

        /// <summary>
        /// DoMulti assigns only sCompanyName, s_Flavor, s_JrnlExType and sFormTemplate. The
        /// remaining fields keep their empty defaults unless they are assigned before the call.
        /// </summary>
        public static string sFormTemplate          = string.Empty;
        public static string sFormFileName          = string.Empty;

        public static string sServer                = string.Empty;
        public static string sDB_Name               = string.Empty;
        public static string sCompanyPath           = string.Empty;
        public static string sInvGUID               = string.Empty;
        public static string sCompanyName           = string.Empty;
        public static string s_Flavor               = string.Empty;
        public static string s_JrnlExType           = string.Empty;

        static bool b_LoopThroughCompany            = true;

        /// <summary>
        /// Counts headers of journal key 3 whose JournalEx is 8 or 10. The type 8 search uses the
        /// total as an upper bound for the requested position.
        /// </summary>
        private static long GetRecordCountINV(DbOperationContext dbContext)
        {
            IDbCommand cmd = dbContext.CreateCommand();
            cmd.CommandText = @"SELECT COUNT(*) From ""JrnlHdr"" WHERE ""JrnlKey_Journal"" = 3 AND (""JournalEx"" = 8 OR ""JournalEx"" = 10)";
            return Convert.ToInt64(cmd.ExecuteScalar());
        }
        /// <summary>
        /// The same count for JournalEx 9, which bounds the credit memo search.
        /// </summary>
        private static long GetRecordCountCM(DbOperationContext dbContext)
        {
            IDbCommand cmd = dbContext.CreateCommand();
            cmd.CommandText = @"SELECT COUNT(*) From ""JrnlHdr"" WHERE ""JrnlKey_Journal"" = 3 AND (""JournalEx"" = 9)";
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Returns the user data folder, or an empty string when reading it throws. The caller
        /// treats an empty result as a failed path query.
        /// </summary>
        public static string PDF_PathHelper()
        {
            string pdfPath = string.Empty;
            try
            {
                // Acquire path from UserDataPath
                pdfPath = ZenvatoPaths.UserDataPath;

            }
            catch (Exception)
            {
                Debug.Assert(false, "Failed to initialize PDF file location");
            }
            return pdfPath;
        }



        /// <summary>
        /// matching_FilterNextInvoice is the 1-based position of the journal to return among usable
        /// entries. For example, 2 picks the second entry that has both a reference and a GUID.
        /// </summary>
        public static Managed_PDF_Info UnitTest_SimulateSageNetworkService(int matching_FilterNextInvoice)
        {
            Managed_PDF_Info new_item_info = new Managed_PDF_Info();

            // Get the path of a company we can find
            string s_CompanyToSearchFor = "Bellwether Garden Supply";

            if ((sCompanyName != string.Empty) && s_Flavor != string.Empty)
                s_CompanyToSearchFor = sCompanyName;

           

            // Complete direct arguments bypass all lookup, template mapping and output naming. The
            // item goes back exactly as given.
            if ((sInvGUID != string.Empty) && sCompanyPath != string.Empty && sFormTemplate != string.Empty && sFormFileName != string.Empty)
            {
                new_item_info.s_JrnlHDR_GUID = sInvGUID;
                new_item_info.s_CompanyPath = sCompanyPath;
                new_item_info.s_FormTemplateFileName = sFormTemplate;
                new_item_info.s_Output_PDF_FileName = sFormFileName;

                b_LoopThroughCompany = false;
                return new_item_info;
            }

            // A server, database and path together skip the company search. The item then carries
            // only the path, so the server, name, version and flavor stay unset on it.
            if ((sServer != string.Empty) && (sDB_Name != string.Empty) && (sCompanyPath != string.Empty))
            {

                // Logs in and is never disposed.
                CompanyLogin myLogin = new CompanyLogin(sServer, sDB_Name, sCompanyPath);
                new_item_info.s_CompanyPath = sCompanyPath;

            }
            else
            {
            // Get a list of available databases
            List<DatabaseInfo> s_Databaselist = CompanyLogin.GetCompanyList();

                // With a flavor set, the loop stops at the first match whose flavor code equals
                // it. Otherwise it runs to the end, and the item describes the last match.
                foreach (DatabaseInfo dbinfo in s_Databaselist)
                {


                    if (dbinfo.CompanyName == s_CompanyToSearchFor)
                    {
                        // Logs in to each matching company in turn and exits the process if a
                        // login fails. The last login performed stays active for the invoice queries.
                        CompanyLogin myLogin = new CompanyLogin(dbinfo.DbName, dbinfo.DbPath);
                        new_item_info.s_Server = dbinfo.ServerName;
                        new_item_info.s_CompanyName = dbinfo.CompanyName;
                        new_item_info.s_CompanyPath = dbinfo.DbPath;
                        new_item_info.s_Version = dbinfo.Version;
                        new_item_info.s_Flavor = dbinfo.FlavorCode;

                        if (s_Flavor != string.Empty && dbinfo.FlavorCode == s_Flavor)
                            break;

                    }
                }
            }

            // Returns before any journal lookup when no path was found. The GUID is not set on
            // this return.
            if (new_item_info.s_CompanyPath == string.Empty)
                return new_item_info;


            // Get the GUID of an invoice we can find in that list
            Guid first_invoice_GUID = Guid.Empty;
            string s_OutPath = string.Empty;
            string s_Ref = string.Empty;
            bool convert_success; int theValue;
            // TryParse leaves theValue at 0 when the text is not a number, so both searches are
            // skipped and the template step sees 0. Any number other than 8 or 9 also skips both
            // searches.
            convert_success = Int32.TryParse(s_JrnlExType, out theValue);
            if (convert_success)
            {
                if (theValue == 8)
                {
                    try
                    {
                        SalesInvoiceList s_InvoiceList = new SalesInvoiceList(false, false);
                        s_InvoiceList.LoadAll();


                        using (DbOperationContext dbContext = SalesInvoiceDLO.Instance.GetDbOperationContext(true))
                        {

                            // Zero matching headers ends the search at once, with the empty GUID.
                            long Total_Count = GetRecordCountINV(dbContext);

                            if (Total_Count > 0)
                            {
                                int count = 0;
                                foreach (SalesInvoice item in s_InvoiceList)
                                {
                                    if (item.JournalKey.Journal == JournalType.SalesJournal)
                                    {
                                        // An entry counts only if its type is NotApplicable,
                                        // ProForma or Order and it has a reference and a non-empty
                                        // GUID. first_invoice_GUID still holds the last inspected
                                        // entry even when that entry does not count.
                                        if (item.JournalEx == JournalExType.NotApplicable || item.JournalEx == JournalExType.SalesInvoiceProForma || item.JournalEx == JournalExType.SalesInvoiceOrder)
                                        {
                                            first_invoice_GUID = item.JournalGUID;
                                            s_Ref = item.Reference;
                                            if (s_Ref.Length > 0 && first_invoice_GUID != Guid.Empty)
                                            {
                                                count++;
                                                // Example: position 3 with usable entries A, B and C
                                                // returns C's GUID. With a Total_Count of 2, the
                                                // check below fails the item as soon as the first
                                                // usable entry does not match.
                                                if (count == matching_FilterNextInvoice) // we found the invoice number we wanted
                                                {
                                                    new_item_info.JournalExType = 8;
                                                    Console.WriteLine("Found Invoice - Reference Number: {0} - GUID: {1} - Time Found:  {2}. \n", s_Ref, first_invoice_GUID, DateTime.Now);
                                                    break;
                                                }
                                                else
                                                {
                                                    // Stops early only when the position is beyond the
                                                    // SQL count. If the list simply runs out, the
                                                    // check after the loop reports the failure.
                                                    if (matching_FilterNextInvoice > Total_Count)
                                                    {
                                                        new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString();
                                                        return new_item_info;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (count < matching_FilterNextInvoice)
                                {
                                    new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString();
                                    return new_item_info;
                                }
                            }
                            else
                            {
                                new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString();
                                return new_item_info;
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        // An exception is only asserted in debug builds. Execution then continues
                        // to the template step with whatever GUID had been found by then.
                        Debug.Assert(false, ex.Message);
                    }
                }
                else
                {
                    if (theValue == 9)
                    {
                        try
                        {
                            CustomerCreditMemoList s_InvoiceList = new CustomerCreditMemoList(false, false);
                            s_InvoiceList.LoadAll();


                            using (DbOperationContext dbContext = CustomerCreditMemoDLO.Instance.GetDbOperationContext(true))
                            {

                                long Total_Count = GetRecordCountCM(dbContext);

                                if (Total_Count > 0)
                                {
                                    int count = 0;
                                    foreach (CustomerCreditMemo item in s_InvoiceList)
                                    {
                                        // Mirrors the invoice branch, but counts only
                                        // SalesDebitOrCreditMemo entries of the sales journal.
                                        if (item.JournalKey.Journal == JournalType.SalesJournal && item.JournalEx == JournalExType.SalesDebitOrCreditMemo)
                                        {
                                            first_invoice_GUID = item.JournalGUID;
                                            s_Ref = item.Reference;
                                            if (s_Ref.Length > 0 && first_invoice_GUID != Guid.Empty)
                                            {
                                                count++;
                                                if (count == matching_FilterNextInvoice) // we found the invoice number we wanted
                                                {
                                                    Console.WriteLine("Found Credit Memo - Reference Number: {0} - GUID: {1} - Time Found:  {2}. \n", s_Ref, first_invoice_GUID, DateTime.Now);
                                                    new_item_info.JournalExType = 9;
                                                    break;
                                                }
                                                else
                                                {
                                                    if (matching_FilterNextInvoice > Total_Count)
                                                    {
                                                        new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString();
                                                        return new_item_info;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (count < matching_FilterNextInvoice)
                                    {
                                        new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString();
                                        return new_item_info;
                                    }
                                }
                                else
                                {
                                    new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString();
                                    return new_item_info;
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            Debug.Assert(false, ex.Message);
                        }
                    }
                }
            }

            string s_UsedTemplate;


            // The name is swapped only when the type is 9 and the template is still INV01031.FRM,
            // which becomes CCM01031.FRM. Any other name is kept. The swap changes the static
            // field, so later calls see the new name.
            if (sFormTemplate != string.Empty)
            {
                if (theValue == 9)
                {
                    if (sFormTemplate == ("INV01031.FRM"))
                    {
                        sFormTemplate = ("CCM01031.FRM");
                    }
                }
                s_UsedTemplate = sFormTemplate;
                Console.WriteLine("Using Form Template: {0} - For JournalTypeEx: {1} - Time Found:  {2}. \n", sFormTemplate,s_JrnlExType, DateTime.Now);

            }

            else
            {
                // An empty template fails the whole item, even after a login has already been
                // made.
                new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString();
                return new_item_info;
            }

            // Choose where we put it
            try
            {
                string Output_PDF_FileName;

                // A given file name is used exactly as typed, but a one-character name fails the
                // Length > 1 test and counts as missing. Otherwise the name is the GUID followed
                // by .PDF, placed in the user data folder.
                if ((sFormFileName != string.Empty) && sFormFileName.Length > 1)
                {
                    Output_PDF_FileName = sFormFileName;
                }
                else
                {
                    Output_PDF_FileName = string.Format("{0}.PDF", first_invoice_GUID);

                    string s_OutputDirectory = PDF_PathHelper();

                    if ((s_OutputDirectory.Length < 1) || (s_OutputDirectory == string.Empty))
                    {
                        Console.WriteLine("************************************************************ \n");
                        Console.WriteLine("Path Query Failed - Do you have access to this Users folder? \n");
                        Console.WriteLine("************************************************************ \n");
                        new_item_info.s_JrnlHDR_GUID = Guid.Empty.ToString(); // use this as a return failure code.
                        return new_item_info;
                    }
                    Output_PDF_FileName = Path.Combine(s_OutputDirectory, Output_PDF_FileName);
                    s_OutPath = Output_PDF_FileName;
                }

                Console.WriteLine("Using Output Filename: {0} - For GUID: {1} - Time Found:  {2}. \n", Output_PDF_FileName, first_invoice_GUID, DateTime.Now);

                // Populate the information
                new_item_info.s_Output_PDF_FileName = Output_PDF_FileName; //Describe the location for the PDF to be generated
                // Overwrites the GUID and sets JournalExType again from the parsed number, which
                // matches the 8 or 9 set during the search.
                new_item_info.s_JrnlHDR_GUID = first_invoice_GUID.ToString();
                new_item_info.s_FormTemplateFileName = s_UsedTemplate; // Which form do we want to use
                new_item_info.JournalExType = theValue;
            }
            catch (Exception ex)
            {
                // If this block throws, the output name, GUID and template may not yet be set on
                // the item that is returned.
                Debug.Assert(false, ex.Message);
            }

            return new_item_info;
        }

    }
}
