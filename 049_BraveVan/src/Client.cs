/*
 * Builds logon and signup addresses for a web portal and wraps a remote contact-upload and account
 * service reached by HTTP POST. The upload and account methods check their inputs locally, set the
 * shared test/production flag that picks the endpoints, then build a Hashtable of coded parameters
 * for DoHttpPOST. DoHttpPOST turns that table into a comma-separated text body with EncodeParms,
 * posts it, and parses the reply back into a Hashtable with DecodeParms, whose R1, R2 and R5
 * entries the callers read. The flag, the server file name, DataSource and the last R1/R5 replies
 * live in instance fields, so one instance carries them from one batch call to the next.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;

namespace BraveVan
{
    public class Client
    {
        /// <summary>
        /// Shared environment switch read by strServer and DatabridgeURL; every public method that
        /// takes IsTest overwrites it, and it stays in effect for later calls on the same instance.
        /// </summary>
        private bool bIsTest = false;
        /// <summary>
        /// Sent as the ref query value in every logon and signup address.
        /// </summary>
        private string RefID = "YOUR_REF_ID";
        private const string strServer_TEST = "https://www.portal-demo.example/";
        private const string strServer_PROD = "https://www.portal.example/";
        /// <summary>
        /// Portal base address, ending in a slash so page names can be appended directly.
        /// </summary>
        private string strServer
        {
            get
            {
                if (bIsTest)
                    return strServer_TEST;
                else
                    return strServer_PROD;
            }
        }

        private const string DatabridgeURL_PROD = "https://www.upload-service.example/CytarixDBridge.ashx";
        private const string DatabridgeURL_TEST = "https://www.upload-test.example/CytarixDBridge.ashx";
        private string DatabridgeURL
        {
            get
            {
                // The upload address comes from the host's setting when it gives one.
                string configured = System.Configuration.ConfigurationManager.AppSettings["BraveVan.DatabridgeURL"];
                if (!string.IsNullOrEmpty(configured))
                    return configured;
                // With no non-empty host setting, the address follows bIsTest, that is, the last
                // IsTest passed to a public method.
                if (bIsTest)
                    return DatabridgeURL_TEST;
                else
                    return DatabridgeURL_PROD;
            }
        }

        /// <summary>
        /// Server-side upload file name, set from the CREATEFILE reply or from the FileName a
        /// caller passes, and reused as the target of ADD2FILE.
        /// </summary>
        private string m_DatabridgeFileName = "";
        /// <summary>
        /// Sent as S6 with each upload batch; only the longer UploadContacts overload sets it, so
        /// the shorter one sends whatever the last call stored (empty at first).
        /// </summary>
        private string DataSource = "";

        public string DatabridgeFileName
        {
            get
            { return m_DatabridgeFileName; }

            set
            { }
        }

        /// <summary>
        /// Builds the portal logon address: base server plus page and ref, then acc, uid and target
        /// only when they survived the checks. An argument over 32 characters, or an account or
        /// user ID with characters ValidateString rejects, is dropped rather than reported. A null
        /// argument throws at its Length check. Values are appended as given, without URL encoding.
        /// </summary>
        public string GetLogonURL(bool IsTest,
                                        string AccountName,
                                        string UserID,
                                        string Target)
        {
            StringBuilder Logon;

            if (AccountName.Length > 32 || !ValidateString(AccountName, true))
            {
                AccountName = "";
            }

            if (UserID.Length > 32 || !ValidateString(UserID, true))
            {
                UserID = "";
            }

            // Target is only length-checked, not passed through ValidateString.
            if (Target.Length > 32)
            {
                Target = "";
            }

            // Must be set before strServer is read on the next line, since that property picks the
            // base address from it.
            bIsTest = IsTest;
            Logon = new StringBuilder(strServer);
            Logon.AppendFormat("CytarixMyDormerel.aspx?ref={0}", RefID);

            if (!string.IsNullOrEmpty(AccountName))
            {
                Logon.AppendFormat("&acc={0}", AccountName);
            }

            if (!string.IsNullOrEmpty(UserID))
            {
                Logon.AppendFormat("&uid={0}", UserID);
            }

            if (!string.IsNullOrEmpty(Target))
            {
                Logon.AppendFormat("&target={0}", Target);
            }

            return Logon.ToString();
        }

        /// <summary>
        /// Same base address and ref value as GetLogonURL but with no optional parameters; it also
        /// leaves bIsTest set for later calls.
        /// </summary>
        public string GetSignupURL(bool IsTest)
        {
            bIsTest = IsTest;
            StringBuilder Signup = new StringBuilder(strServer);
            Signup.AppendFormat("CytarixSimpleSignup.aspx?ref={0}", RefID);
            return Signup.ToString();
        }

        /// <summary>
        /// Stores DataSource in the instance field, which Send_AddToFileName sends as S6, and then
        /// runs the shorter overload.
        /// </summary>
        public string UploadContacts(bool IsTest,
                                        string AccountName,
                                        string UserID,
                                        string EmailAddress,
                                        string GroupName,
                                        string DataSource,
                                        string FileName,
                                        int TotalContacts,
                                        int TotalContactsInBatch,
                                        int TotalContactsSoFar,
                                        string XmlString)
        {
            this.DataSource = DataSource;
            return UploadContacts(IsTest, AccountName, UserID, EmailAddress, GroupName, FileName, TotalContacts,
                TotalContactsInBatch, TotalContactsSoFar, XmlString);
        }

        /// <summary>
        /// Sends one batch of contacts and returns the server's R1 reply, or a string starting with
        /// "ERROR" when a local check, the network call or parsing fails. With an empty FileName it
        /// first asks the server to create a new file; the name ends up in DatabridgeFileName, and
        /// passing that name on later calls adds their batches to the same file.
        /// </summary>
        public string UploadContacts(bool IsTest,
                                        string AccountName,
                                        string UserID,
                                        string EmailAddress,
                                        string GroupName,
                                        string FileName,
                                        int TotalContacts,
                                        int TotalContactsInBatch,
                                        int TotalContactsSoFar,
                                        string XmlString)
        {
            string ReturnVal;

            try
            {
                // Count rules: the total and the batch size must be at least 1, and the
                // rows-so-far count must lie from 0 up to the total, e.g. total 250 with 300 so
                // far is rejected.
                if (TotalContacts < 1)
                {
                    return "ERROR, Invalid Contact Total.";
                }

                if (TotalContactsInBatch < 1)
                {
                    return "ERROR, Invalid Contact Batch Total";
                }

                if (TotalContactsSoFar > TotalContacts || TotalContactsSoFar < 0)
                {
                    return "ERROR, Invalid Contact Count";
                }

                if (GroupName.Length > 50 || !ValidateString(GroupName, true))
                {
                    return "ERROR, Invalid Group Name";
                }

                if (UserID.Length > 32 || !ValidateString(UserID, true))
                {
                    return "ERROR Invalid User ID.";
                }

                if (AccountName.Length > 32 || !ValidateString(AccountName, true))
                {
                    return "ERROR Invalid Account Name.";
                }

                // The length test runs before the empty test, so a null address throws here and
                // the catch below turns it into "ERROR, " plus the exception message.
                if (EmailAddress.Length > 50)
                {
                    return "ERROR Invalid Email Address.";
                }

                if (string.IsNullOrEmpty(EmailAddress))
                {
                    return "ERROR, Invalid Email Address.";
                }

                bIsTest = IsTest;
                // Only an empty FileName starts a new server file; any other value is taken as an
                // existing file name without contacting the server first.
                if (FileName == "")
                {
                    m_DatabridgeFileName = Send_GetFileName(AccountName, UserID, EmailAddress);

                    if (m_DatabridgeFileName == "" || m_DatabridgeFileName == null)
                    {
                        return "ERROR, Could not create upload file.";
                    }
                }
                else
                {
                    if (FileName != "")
                        m_DatabridgeFileName = FileName;
                }

                // The server file name from the field is the one used here, whether it came from
                // CREATEFILE or from the caller.
                ReturnVal = Send_AddToFileName(AccountName, UserID, EmailAddress, m_DatabridgeFileName, GroupName, TotalContacts,
                TotalContactsInBatch, TotalContactsSoFar, XmlString);

                XmlString = "";  //release memory for big string - just in case user doesn't let error out of this function

                return ReturnVal;
            }
            catch (Exception exp)
            {
                // Exceptions from the helpers, including network failures and XML problems, come
                // back as error strings instead of propagating.
                return "ERROR, " + exp.Message;
            }
        }

        /// <summary>
        /// Overwrites XMLPath with a three-element AccountInfo document; the values are
        /// concatenated into the markup as given. Any exception, such as a bad path or IO failure,
        /// yields false.
        /// </summary>
        public bool WriteAccountToFile(string AccountName, string UserID, string EmailAddress, string XMLPath)
        {
            try
            {
                File.WriteAllText(XMLPath, "<AccountInfo><AccountName>" + AccountName + "</AccountName><UserID>" + UserID +
                    "</UserID><EmailAddress>" +
                                       EmailAddress + "</EmailAddress></AccountInfo>");

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the server to create an upload file and returns the R2 value of the reply. The
        /// field is only updated when R1 does not start with "error" in any letter case, but R2 is
        /// returned either way, so the caller's empty-name check depends on what the server put in
        /// R2. A reply without R1 or R2 throws a NullReferenceException.
        /// </summary>
        private string Send_GetFileName(string AccountName,
                                        string UserID,
                                        string EmailAddress)
        {
            Hashtable Parms = new Hashtable();
            Parms.Add("S1", "CREATEFILE");          //command
            Parms.Add("S2", AccountName);           //account name
            Parms.Add("S18", EmailAddress);         //account email address
            Parms.Add("S10", UserID);               //user id
            Parms.Add("S17", "1.0.0");              // api version

            Parms.Add("EP_FormatID", "CytarixComp");    //parm to inform
            //server which result format parser to use.

            Hashtable Result = new Hashtable();
            try
            {
                Result = DoHttpPOST(DatabridgeURL, Parms);
            }
            catch (Exception ex)
            {
                // Only the message of the inner exception is kept in the new exception.
                throw new Exception("Cannot get new file name from server. " + ex.Message.ToString());
            }

            if (!Result["R1"].ToString().ToLower().StartsWith("error"))
                m_DatabridgeFileName = Result["R2"].ToString();

            // Kept in the public field so callers can see the server's status after the call.
            R1Result = Result["R1"].ToString();

            return Result["R2"].ToString();
        }

        /// <summary>
        /// Turns the batch XML into a header-plus-rows string matrix and posts it with ADD2FILE,
        /// returning the reply's R1 value. It throws on unreadable XML, a wrong contact count or a
        /// contact missing a field.
        /// </summary>
        private string Send_AddToFileName(string AccountName,
                                            string UserID,
                                            string EmailAddress,
                                            string FileName,
                                            string GroupName,
                                            int TotalRows,
                                            int TotalInBatch,
                                            int RowsSoFar,
                                            string XmlString)
        {
            // One header row plus one row per contact, 31 columns each; a batch of 100 gives a 101
            // by 31 matrix.
            string[,] CSVFile = new string[TotalInBatch + 1, 31];  //need column for Dataservice linkup that is not used

            //Databridge pieces
            #region Make CSV Matrix
            CSVFile[0, 0] = "Email Address";
            CSVFile[0, 1] = "First Name";
            CSVFile[0, 2] = "Last Name";
            CSVFile[0, 3] = "Title";
            CSVFile[0, 4] = "Company";
            CSVFile[0, 5] = "Address 1";
            CSVFile[0, 6] = "Address 2";
            CSVFile[0, 7] = "Address 3";
            CSVFile[0, 8] = "City";
            CSVFile[0, 9] = "State";
            CSVFile[0, 10] = "Country";
            CSVFile[0, 11] = "Zip Code";
            CSVFile[0, 12] = "Phone";
            CSVFile[0, 13] = "Fax";
            CSVFile[0, 14] = "Web Site";
            CSVFile[0, 15] = "Category";
            CSVFile[0, 16] = "Salutation";
            CSVFile[0, 17] = "Opt-Out";
            CSVFile[0, 18] = "Assigned For Send As";
            CSVFile[0, 19] = "Date Added";
            CSVFile[0, 20] = "Custom 1";
            CSVFile[0, 21] = "Custom 2";
            CSVFile[0, 22] = "Custom 3";
            CSVFile[0, 23] = "Custom 4";
            CSVFile[0, 24] = "Custom 5";
            CSVFile[0, 25] = "Custom 6";
            CSVFile[0, 26] = "Custom 7";
            CSVFile[0, 27] = "Custom 8";
            CSVFile[0, 28] = "Custom 9";
            CSVFile[0, 29] = "Custom 10";
            CSVFile[0, 30] = "Source";

            int i = 1;
            XmlDocument xDoc;
            XmlNodeList xNodeList;
            Exception thisException;
            try
            {
                xDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities.
                xDoc.XmlResolver = null;
                try
                {
                    xDoc.LoadXml(XmlString);
                }
                catch
                {
                    throw new Exception("Could not load XML.");
                }

                // Only Contact elements directly under a Results root element are read.
                xNodeList = xDoc.SelectNodes("Results/Contact");

                if (xNodeList == null || xNodeList.Count == 0)
                    throw new Exception("No contact records found or invalid XML format.");

                // The XML must hold exactly TotalInBatch contacts, so every matrix row is filled
                // and none is left over.
                if (xNodeList.Count != TotalInBatch)
                    throw new Exception("Contact record count does not match batch count.");

                foreach (XmlNode xNode in xNodeList)
                {
                    // Each named child must exist; a missing one gives a null element and a
                    // NullReferenceException, which the catch below rethrows as a plain Exception.
                    CSVFile[i, 0] = xNode["EmailAddress"].InnerText;
                    CSVFile[i, 1] = xNode["FirstName"].InnerText;
                    CSVFile[i, 2] = xNode["LastName"].InnerText;
                    CSVFile[i, 3] = xNode["Title"].InnerText;
                    CSVFile[i, 4] = xNode["CompanyName"].InnerText;
                    CSVFile[i, 5] = xNode["Address1"].InnerText;
                    CSVFile[i, 6] = xNode["Address2"].InnerText;
                    CSVFile[i, 7] = xNode["Address3"].InnerText;
                    CSVFile[i, 8] = xNode["City"].InnerText;
                    CSVFile[i, 9] = xNode["State"].InnerText;
                    CSVFile[i, 10] = xNode["Country"].InnerText;
                    CSVFile[i, 11] = xNode["Zip"].InnerText;
                    CSVFile[i, 12] = xNode["Phone"].InnerText;
                    CSVFile[i, 13] = xNode["Fax"].InnerText;
                    CSVFile[i, 14] = xNode["Website"].InnerText;
                    CSVFile[i, 15] = xNode["Category"].InnerText;
                    CSVFile[i, 16] = xNode["Salutation"].InnerText;
                    // Columns 17 to 30 are not read from the XML; they get fixed values so no cell
                    // is null.
                    CSVFile[i, 17] = "no";   //always not opt out on load
                    CSVFile[i, 18] = "";
                    CSVFile[i, 19] = "";
                    CSVFile[i, 20] = "";
                    CSVFile[i, 21] = "";
                    CSVFile[i, 22] = "";
                    CSVFile[i, 23] = "";
                    CSVFile[i, 24] = "";
                    CSVFile[i, 25] = "";
                    CSVFile[i, 26] = "";
                    CSVFile[i, 27] = "";
                    CSVFile[i, 28] = "";
                    CSVFile[i, 29] = "";
                    CSVFile[i, 30] = "";

                    i++;
                }

                xDoc = new XmlDocument();
                XmlString = "";  //release memory for big string; just in case App didn't let error out of scope
            }

            catch (Exception Exp)
            {
                thisException = Exp;
                // Rethrows with the message only, so the original exception type and stack trace
                // are not carried on.
                throw new Exception(Exp.Message);
            }
            #endregion

            // A blank or whitespace-only group name is sent as "Upload".
            if (GroupName.Trim() == "")
                GroupName = "Upload";

            // The S14_CSV key ends in _CSV, so EncodeParms writes its matrix as CSV rows instead
            // of a plain string.
            Hashtable Parms = new Hashtable();
            Parms.Add("S1", "ADD2FILE");
            Parms.Add("S2", AccountName);         //account name
            Parms.Add("S18", EmailAddress);       //account email address
            Parms.Add("S6", DataSource);
            Parms.Add("S10", UserID);             //user id
            Parms.Add("S11", GroupName);          //need this
            Parms.Add("S12", FileName);           // file name
            Parms.Add("S13", TotalRows.ToString()); // Total Rows
            Parms.Add("S14", RowsSoFar.ToString()); // Rows So Far

            //Databridge Insert
            Parms.Add("S14_CSV", CSVFile);
            Parms.Add("S15", FileName);           //Datasource filename
            Parms.Add("S17", "1.0.0");            // api version

            Parms.Add("EP_FormatID", "CytarixComp");  //parm to inform
            //server which result format parser to use.

            Hashtable Result = new Hashtable();
            try
            {
                Result = DoHttpPOST(DatabridgeURL, Parms);
            }
            catch (Exception ex)
            {
                throw new Exception("Could not send contact data to server. " + ex.Message.ToString());
            }

            // A reply without R1 throws here, which UploadContacts reports as an error string.
            R1Result = Result["R1"].ToString();

            return Result["R1"].ToString();
        }

        /// <summary>
        /// True when the server call does not return a string starting with "error" in any letter
        /// case. An empty email address gives false without a call; a returned account ID in R5
        /// counts as success.
        /// </summary>
        public bool IsAccount(bool IsTest,
                                string AccountName,
                                string UserID,
                                string EmailAddress)
        {
            bIsTest = IsTest;
            if (string.IsNullOrEmpty(EmailAddress))
            {
                return false;
            }
            else
            {
                if (ValidateAccount(AccountName, UserID, EmailAddress).ToLower().StartsWith("error"))
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Checks lengths and characters locally, then sends ISACCOUNT. Returns R5 (an account ID)
        /// when the reply has a non-empty R5, otherwise R1; local failures and exceptions come back
        /// as "ERROR" strings.
        /// </summary>
        private string ValidateAccount(string AccountName, string UserID, string EmailAddress)
        {
            if (AccountName.Length > 32 || !ValidateString(AccountName, true))
            {
                return "ERROR Invalid Account Name.";
            }

            if (UserID.Length > 32 || !ValidateString(UserID, true))
            {
                return "ERROR Invalid User ID.";
            }

            if (EmailAddress.Length > 50)
            {
                return "ERROR Invalid Email Address";
            }

            Hashtable Parms = new Hashtable();
            Parms.Add("S1", "ISACCOUNT");        //command
            Parms.Add("S2", AccountName);        //account name
            Parms.Add("S18", EmailAddress);      //account email address
            Parms.Add("S6", "CytarixComp");          //Datasource = CytarixComp
            Parms.Add("S10", UserID);            //user id
            Parms.Add("S12", "1.0.0");           // api version

            Hashtable Result = new Hashtable();

            try
            {
                Result = DoHttpPOST(DatabridgeURL, Parms);
                if (Result != null)
                {
                    R1Result = Result["R1"].ToString();

                    // R5Result is only updated when the reply has R5, so otherwise it keeps the
                    // value from an earlier call.
                    if (Result["R5"] != null)
                        R5Result = Result["R5"].ToString();

                    if (Result["R5"] != null && Result["R5"].ToString() != "")  //AccountID
                        return Result["R5"].ToString();

                    if (Result["R1"].ToString().ToLower().StartsWith("error"))
                        return Result["R1"].ToString();
                    else
                        return Result["R1"].ToString();
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                return "ERROR, " + ex.Message;
            }
        }

        /// <summary>
        /// Public copy of the last encoded request body.
        /// </summary>
        public string CmdString = "";

        /// <summary>
        /// Posts the encoded parameters as UTF-8 with a 30-second timeout, reads the whole reply as
        /// text and decodes it. Network or HTTP errors are not caught here; each caller wraps or
        /// reports them.
        /// </summary>
        private Hashtable DoHttpPOST(string URL, Hashtable Parms)
        {
            HttpWebRequest Web;
            Web = (HttpWebRequest)HttpWebRequest.Create(URL);

            Web.Timeout = 30000;  // 30 seconds

            Web.Method = "POST";
            CmdString = EncodeParms(Parms);
            byte[] PostData = Encoding.UTF8.GetBytes(EncodeParms(Parms));
            // Must be set before GetRequestStream, because the length cannot change once the body
            // stream is open.
            Web.ContentLength = PostData.Length;

            Stream RqStream = Web.GetRequestStream();
            RqStream.Write(PostData, 0, PostData.Length);
            RqStream.Close();

            HttpWebResponse WebResp = (HttpWebResponse)Web.GetResponse();
            RqStream = WebResp.GetResponseStream();
            StreamReader Sr = new StreamReader(RqStream);
            string Reply = Sr.ReadToEnd();
            WebResp.Close();    // frees the connection for the next batch
            return DecodeParms(Reply);
        }

        /// <summary>
        /// Parses the reply format written by EncodeParms into a Hashtable. A plain field is
        /// "Name=value," with commas in the value doubled; a field whose name ends in _CSV holds a
        /// row count, a CRLF, CSV lines and a trailing comma, and becomes a string[,].
        /// </summary>
        private Hashtable DecodeParms(string Parms)
        {
            Hashtable Results = new Hashtable();

            for (int i = 0; i < Parms.Length; )
            {
                int Equals = Parms.IndexOf('=', i);
                // No '=' left means no more fields; any trailing text is ignored.
                if (Equals < 0)
                    break;

                string Field = Parms.Substring(i, Equals - i);
                Equals++;
                i = Equals;

                // The name is everything from the current position up to the '=', so names cannot
                // contain '='.
                if (Field.EndsWith("_CSV"))
                {
                    i = Parms.IndexOf('\r', i);
                    if (i < 0)
                        break;

                    // The count sent excludes the header, so one is added; "S14_CSV=2\r\n" gives
                    // Rows = 3, header plus two data rows.
                    int Rows = int.Parse(Parms.Substring(Equals, i - Equals)) + 1;

                    // Skips the \r\n after the count so i points at the first CSV line.
                    i += 2;

                    ArrayList Cols = new ArrayList();
                    string[,] CSV = null;

                    StringBuilder Val = new StringBuilder();
                    for (int r = 0; r < Rows; r++)
                    {
                        // Cr marks where the current line ends and NextCr where the following line
                        // ends, so a row can run on past one line break.
                        int Cr = Parms.IndexOf("\r\n", i);
                        int NextCr = Parms.IndexOf("\r\n", Cr + 2);      // is there another \r\n?
                        bool Quoted = false;
                        int QuoteCount = 0;
                        bool Done = false;

                        while (!Done)
                        {
                            // Once the header has fixed the width, a line break reached before the
                            // row has width - 1 finished cells is stepped over, joining the next
                            // line onto the current cell; the CR and LF themselves are not added
                            // to the value.
                            while (i == Cr && CSV != null && Cols.Count < CSV.GetLength(1) - 1)
                            {
                                Cr = NextCr;
                                NextCr = Parms.IndexOf("\r\n", Cr + 2);
                                i += 2;
                            }

                            bool More = true;
                            // When only the last cell is still open, following lines that hold no
                            // comma are joined onto it as well; the loop stops at a line that has
                            // one.
                            while (i == Cr && CSV != null && NextCr >= 0 && CSV.GetLength(1) > 1 && More)
                            {
                                // See if next field has something
                                int Field2 = Parms.IndexOf(",", Cr + 2);
                                if (Field2 > NextCr || Field2 < 0)
                                {
                                    // No more fields in this line
                                    Cr = NextCr;
                                    NextCr = Parms.IndexOf("\r\n", Cr + 2);
                                    i += 2;
                                }
                                else
                                {
                                    More = false;
                                }
                            }

                            // A row break or an unquoted comma finishes the current cell; a comma
                            // inside quotes is kept as text.
                            if (i == Cr || (Parms[i] == ',' && !Quoted))
                            {
                                Cols.Add(Val.ToString());
                                Val.Length = 0;

                                if (i == Cr)
                                {
                                    // End of row
                                    if (CSV == null)
                                        CSV = new string[Rows, Cols.Count];
                                    else if (Cols.Count != CSV.GetLength(1))
                                        throw new ApplicationException("All rows must have the same number of columns");

                                    for (int c = 0; c < Cols.Count; c++)
                                    {
                                        CSV[r, c] = (string)Cols[c];
                                    }
                                    Cols.Clear();
                                    Done = true;
                                }
                                else
                                {
                                    QuoteCount++;
                                }
                            }
                            else
                            {
                                // Quotes are dropped from the value; inside a quoted cell a
                                // doubled quote adds one quote, so "a""b" becomes a"b.
                                if (Parms[i] == '"')
                                {
                                    if (Quoted)
                                    {
                                        if (i + 1 < Cr && Parms[i + 1] == '"')
                                        {
                                            // Embedded quote
                                            i++;
                                            Val.Append('"');
                                        }
                                        else
                                        {
                                            // Ending quote
                                            Quoted = false;
                                        }
                                    }
                                    else
                                    {
                                        // Starting quote
                                        Quoted = true;
                                    }
                                }
                                else
                                    Val.Append(Parms[i]);
                            }
                            i++;
                        }

                        // Moves past the \r\n that ended the row; after the last row i lands on
                        // the trailing comma, which the i++ at the end of the outer loop skips.
                        i = Cr + 2;
                    }
                    Results[Field] = CSV;
                }
                else
                {
                    // Plain value: finds the first single comma after the value, stepping over
                    // doubled commas. For "R1=a,,b,R2=x," the scan stops at the comma after b, and
                    // the value "a,,b" becomes "a,b".
                    bool NotDone = true;
                    do
                    {
                        if (NotDone)
                            NotDone = false;
                        else
                            i += 2;

                        i = Parms.IndexOf(',', i);
                    } while (i >= 0 && i + 1 < Parms.Length && Parms[i + 1] == ',');
                    // A value with no closing comma ends the parse, and that field is not stored.
                    if (i < 0)
                        break;
                    Results[Field] = Parms.Substring(Equals, i - Equals).Replace(",,", ",");
                }
                // Steps past the closing comma to the start of the next field name.
                i++;
            }
            return Results;
        }

        /// <summary>
        /// Writes every entry as Key=value followed by a comma, in the Hashtable's own order, which
        /// the decoder does not depend on since it reads by name. Keys must be strings; a _CSV key
        /// needs a string[,] and every other key a string value, otherwise it throws.
        /// </summary>
        private string EncodeParms(Hashtable Parms)
        {
            StringBuilder S = new StringBuilder();
            foreach (DictionaryEntry DE in Parms)
            {
                if (!(DE.Key is string))
                    throw new ApplicationException("Keys must be strings.");

                string Key = (string)DE.Key;
                if (Key.EndsWith("_CSV"))
                {
                    if (!(DE.Value is string[,]))
                        throw new ApplicationException("Keys that end in _CSV must have string[,] values.");

                    string[,] CSV = (string[,])DE.Value;

                    int Rows = CSV.GetLength(0);
                    int Cols = CSV.GetLength(1);

                    // Row 0 is taken as the header, so even an upload with no data needs one row.
                    if (Rows < 1)
                        throw new ApplicationException("CSV data must have a header row even if there is no data.");

                    // Probably faster to send the file as plain text instead of Hastables
                    S.Append(Key);
                    S.Append('=');
                    S.Append(CSV.GetLength(0) - 1);     // # of rows excludes the Column Header
                    S.Append("\r\n");
                    for (int r = 0; r < Rows; r++)
                    {
                        for (int c = 0; c < Cols; c++)
                        {
                            S.Append(CSVQuote(CSV[r, c]));
                            if (c < Cols - 1)
                                S.Append(',');
                        }
                        S.Append("\r\n");
                    }
                    // The comma after the last CSV line closes the field, the same way a comma
                    // ends a plain value.
                    S.Append(',');
                }
                else
                {
                    if (DE.Value is string)
                    {
                        S.Append(Key);
                        S.Append('=');
                        // Doubling each comma lets the decoder tell a comma in the value from the
                        // one that ends the field, e.g. "a,b" is sent as "a,,b,".
                        S.Append(((string)DE.Value).Replace(",", ",,"));
                        S.Append(',');
                    }
                    else
                        throw new ApplicationException("Values must be strings (unles the Key ends in _CSV).");
                }
            }
            return S.ToString();
        }

        private string EncryptPassword(string Psw)
        {
            string encPsw = "";
            int i = 0;
            while (i < Psw.Length)
            {
                byte Ch = System.Convert.ToByte(Psw[i++]);
                Ch -= 28;
                string Tmp = System.Convert.ToString(Ch);
                if (Tmp.Length < 2)
                    Tmp = "0" + Tmp;
                encPsw = encPsw + Tmp;
            }
            return encPsw;
        }

        /// <summary>
        /// Returns the cell as CSV text: null becomes empty, each quote is doubled, and a cell with
        /// a comma or quote is wrapped in quotes, e.g. Smith, Jr becomes "Smith, Jr" and 5"x7
        /// becomes "5""x7".
        /// </summary>
        private string CSVQuote(string Field)
        {
            if (Field == null)
                return string.Empty;

            bool Wrap = false;
            for (int i = 0; i < Field.Length; i++)
            {
                if (Field[i] == ',')
                    Wrap = true;
                if (Field[i] == '"')
                {
                    // The inserted quote now sits at i, so i++ moves onto the original quote and
                    // the loop's own i++ moves past it, keeping it from being doubled again.
                    Field = Field.Insert(i, "\"");
                    i++;
                    Wrap = true;
                }
            }

            if (Wrap)
                Field = "\"" + Field + "\"";

            return Field;
        }

        /// <summary>
        /// Status from the most recent reply that had R1.
        /// </summary>
        public string R1Result = "";
        /// <summary>
        /// Account ID from the most recent ISACCOUNT reply that had R5.
        /// </summary>
        public string R5Result = "";

        //returns T:AllowBlank OR If not ToValidate is not blank; F:If ToValidate has invalid chars;
        // T:If ToValidate is blank and AllowBlank and there are no invalid chars
        private bool ValidateString(String ToValidate, bool AllowBlank)
        {
            // Null is treated like an empty string, so it passes whenever AllowBlank is true.
            if (ToValidate == null)
                ToValidate = "";

            // Whitespace-only input counts as blank, so "   " passes when blanks are allowed even
            // though it holds no visible characters.
            if (ToValidate.Trim() == "" && AllowBlank == false)
            {
                return false;
            }

            if (ToValidate.Trim() == "" && AllowBlank == true)
            {
                return true;
            }

            // Matches a run of one or more characters outside the allowed set anywhere in the
            // string. A string passes when it holds no such characters.
            Regex Reg = new Regex(@"[^\p{L}\p{N}\p{Zs}:/*#'!._@,?()\\-]+");

            // Any single disallowed character fails the whole string, e.g. "Sales-West" passes but
            // "Sales;West" fails on the semicolon.
            if (Reg.IsMatch(ToValidate) == false)
            {
                return true;
            }

            return false;
        }
    }



}
