namespace Sage.Zenvato.DorveNix
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataAccess;
    using Sage.Zenvato.Licensing;

    /// <summary>
    /// Reads the engine licence keys from the data server, turns them into a key state and into
    /// DataTables for display, and resolves data paths to server names.
    /// </summary>
    public class ActivationManager
    {
        /// <summary>
        /// Maps licence XML element names to column captions. Only the elements listed here appear
        /// in the summary grid.
        /// </summary>
        Dictionary<string, string> dictionaryFieldIDs;   // description

        public ActivationManager()
        {
            dictionaryFieldIDs = new Dictionary<string, string>();
            // Filled once per instance. Calling MappXMLFields again would throw on the duplicate
            // keys.
            MappXMLFields();
        }

        /// <summary>
        /// Null until ValidateDBKeyState finds valid licences. After that it keeps the last
        /// successful result.
        /// </summary>
        public List<XmlNodeList> LocalLicenseList
        {
            get;
            private set;
        }

        /// <summary>
        /// Raw licence XML from the last call to CheckDBKeyStateForOpen. It is set even when
        /// validation fails.
        /// </summary>
        public string PKY_Info
        {
            get;
            private set;
        }

        public void MappXMLFields()
        {
            dictionaryFieldIDs.Add("productCode", "Product");
            dictionaryFieldIDs.Add("productKey", "Product Key");
            dictionaryFieldIDs.Add("state", "State");
            dictionaryFieldIDs.Add("type", "License Type");
            dictionaryFieldIDs.Add("oemId", "Vendor");
            dictionaryFieldIDs.Add("userCount", "User Count");
            dictionaryFieldIDs.Add("timeStamp", "Expiration Date");

        }

        public PervasiveActivationKeyState CheckDBKeyStateForOpen()
        {

			// The server is resolved from the ini data path in the same way as in Activate_Click,
			// so checking and activating target the same server.
			Sage50IniInfo iniInfo = new Sage50IniInfo();
			string serverName = GetServerNameForPath(AddTrailingBackslash(iniInfo.DataPath));

			PervasiveActivationKeyState ret = PervasiveActivationKeyState.Error;

			// The session is disposed as soon as the licence XML is read. Validation works only on
			// the string.
			using (PervasiveDTISession PervasiveSession = new PervasiveDTISession())
			{
				PKY_Info = PervasiveSession.GetPervasiveLicenseInfo(serverName);

				ret = ValidateDBKeyState(PKY_Info);
			}
			return ret;
		}

        /// <summary>
        /// This function validates the key state for all found keys in the database server.
		/// A single key returns its own state.  With several keys, any active key returns active;
		/// otherwise the state held by most keys among:
		///		1. FailedValidation
		///		2. Expired
		///		3. Disabled
		/// or Error when no such state prevails.
        /// </summary>
        /// <returns>
        /// The key state.  License list is stored when keys were found.
        /// </returns>
        public PervasiveActivationKeyState ValidateDBKeyState(String PKY_Info)
        {
            try
            {
                XmlDocument doc = new XmlDocument();                // new document object
                doc.LoadXml(PKY_Info);                              // load document with xml string
                // GetElementsByTagName does not return null. A document with no product elements
                // still reaches GetPervasiveLicenses.
                XmlNodeList injectionNodeList = doc.DocumentElement.GetElementsByTagName("product");   // create license list
 
                if (injectionNodeList == null)
                    return PervasiveActivationKeyState.Error;

                List<XmlNodeList> validLicenseList = PervasiveDTISession.GetPervasiveLicenses(injectionNodeList);

                if (validLicenseList == null)
                    return PervasiveActivationKeyState.XML_NoKeyError;

                // The list is stored before the state is worked out, so the grids can show keys
                // even when the result is Error.
                LocalLicenseList = validLicenseList;                // transfer to local license list

                List<XmlNode> OEM_List = PervasiveDTISession.GetPervasiveOEMList(validLicenseList);

                if (OEM_List.Count > 0)
                {
                    int iState;
                                                                    // evaluate license state (0 being active and the desirable state!)
                    if (OEM_List.Count == 1)
                    {
                        // A single key maps directly to its state. Inactive (3) is reachable only
                        // on this path.
                        iState = Convert.ToInt32(OEM_List[0]["state"].InnerText);

                        if (iState == 0) return PervasiveActivationKeyState.Active;
                        if (iState == 1) return PervasiveActivationKeyState.Expired;
                        if (iState == 2) return PervasiveActivationKeyState.Disabled;
                        if (iState == 3) return PervasiveActivationKeyState.Inactive;
                        if (iState == 4) return PervasiveActivationKeyState.FailedValidation;

                        return PervasiveActivationKeyState.Error;
                    }
                        int FailedValidationCt = 0;
                        int ExpiredCt = 0;
                        int DisabledCt = 0;
                        // if any are active, all are active - business rule for Zenvato Accounting

                    foreach (XmlNode node in OEM_List)
					{
    					// Any key in state 0 makes the whole result Active, whatever the other
    					// keys hold.
    					if (Convert.ToInt32(node["state"].InnerText) == 0)
						{
							return PervasiveActivationKeyState.Active;
						}
					}
					// If more than one state in key table, use the highest priority.

					FailedValidationCt = 0;
					// The counters are decremented, so the most common state has the smallest
					// value. Example: two expired keys and one disabled key give Expired -2,
					// Disabled -1 and FailedValidation 0, which returns Expired.
					ExpiredCt = 0;
					DisabledCt = 0;
					
                    foreach (XmlNode node in OEM_List)
					{
    					if (Convert.ToInt32(node["state"].InnerText) == 4)
						--FailedValidationCt;
						
    					if (Convert.ToInt32(node["state"].InnerText) == 1)
						--ExpiredCt;
						
    					if (Convert.ToInt32(node["state"].InnerText) == 2)
						--DisabledCt;
					}
					
					// Each test needs a strict minimum. A tie, for example one expired and one
					// disabled key, falls through to Error. Keys in state 3 are not counted.
					if (FailedValidationCt < ExpiredCt && FailedValidationCt < DisabledCt)
					{
						return PervasiveActivationKeyState.FailedValidation;
					}
					if (ExpiredCt < FailedValidationCt && ExpiredCt < DisabledCt)
					{
						return PervasiveActivationKeyState.Expired;
					}
					if (DisabledCt < FailedValidationCt && DisabledCt < ExpiredCt)
					{
						return PervasiveActivationKeyState.Disabled;
					}
                }
            }
            catch (Exception)
            {
            }
            // Also reached when there are no OEM entries, on malformed XML, or when a state is not
            // numeric, because the catch swallows the exception.
            return PervasiveActivationKeyState.Error;
        }
                
        /// <summary>
        /// Converts xmlnodelist into DataTable for datagrid
        /// </summary>
        /// <param name="lxnl">
        /// list of xml node lists to convert
        /// </param>
        /// <returns>
        /// datatable with xml values
        /// </returns>
        public DataTable ConvertXmlNodeListToDataTableRaw(List<XmlNodeList> lxnl)
        {
            DataTable dt = new DataTable();                         // create new data table
            
            int iCnt = 0;
            
            // Columns come from the child elements of the first node only. Later nodes must have
            // at least as many children, or the row fill throws.
            foreach (XmlNode node in lxnl[0].Item(0).ChildNodes)    // create new column
            {
                iCnt++;

                DataColumn colFromXmlName = new DataColumn(node.Name, Type.GetType("System.String"));

                if (dt.Columns.Contains(node.Name))
                {
                    // A repeated element name gets its 1-based position as a suffix. For example,
                    // a second "state" element at position 5 becomes "state5".
                    dt.Columns.Add(colFromXmlName.ColumnName = colFromXmlName.ColumnName + iCnt.ToString());
                }
                else
                {
                    dt.Columns.Add(colFromXmlName);
                }
            }
            // iCol is taken from the first node. Extra child elements on later nodes are ignored.
            int iCol = dt.Columns.Count;

            foreach (XmlNodeList xnl in lxnl)                       // populate each row 
            {   
                for (int i = 0; i < xnl.Count; i++)
                {
                    DataRow row = dt.NewRow();

                    for (int k = 0; k < iCol; k++)
                    {
                        // Values are placed by position, so child order must match the first
                        // node's order.
                        row[k] = xnl.Item(i).ChildNodes[k].InnerText;
                    }

                    dt.Rows.Add(row);
                }
            }
            return dt;
        }
        
        /// <summary>
        /// Convers a Xml nodelist to a Datatable for datagrid binding
        /// </summary>
        /// <param name="lxnl">list of xml node lists to convert</param>
        /// <returns>data table with values</returns>
        public DataTable ConvertXmlNodeListToDataTableGUI(List<XmlNodeList> lxnl)
        {
            DataTable dt = new DataTable();                         // create new data table

            int iCnt = 0;       // count of columns to create
            // iFieldCnt counts every child element of the first node, mapped or not. The fill loop
            // uses it to walk children by index.
            int iFieldCnt = 0;      // count of fields that we map to descriptions

            foreach (XmlNode node in lxnl[0].Item(0).ChildNodes)    // create new column
            {
                if (dictionaryFieldIDs.ContainsKey(node.Name))
                {
                    iCnt++;
                    string sNodeName = "";
                    sNodeName = dictionaryFieldIDs[node.Name];      // assign friendly name
                         
                    DataColumn colFromXmlName = new DataColumn(sNodeName, Type.GetType("System.String"));

                    if (dt.Columns.Contains(sNodeName))
                    {
                        // A repeated caption gets a suffix with the count of mapped fields so far,
                        // for example "State3".
                        dt.Columns.Add(colFromXmlName.ColumnName = colFromXmlName.ColumnName + iCnt.ToString());
                    }
                    else
                    {
                        dt.Columns.Add(colFromXmlName);
                    }
                }
                iFieldCnt++;
            }

            foreach (XmlNodeList xnl in lxnl)                       // populate each row 
            {
                for (int i = 0; i < xnl.Count; i++)
                {
                    DataRow row = dt.NewRow();
                    // The column index advances only on mapped elements, which keeps values
                    // aligned with the columns created above.
                    int iColCnt = 0;

                    for (int k = 0; k < iFieldCnt; k++)
                    {
                        // Every node is assumed to have at least iFieldCnt children in the same
                        // order as the first node.
                        if (dictionaryFieldIDs.ContainsKey(xnl.Item(i).ChildNodes[k].Name))
                        {
                            if (xnl.Item(i).ChildNodes[k].Name == "timeStamp")      // format timestamp
                            {
                                // A timestamp of "0" is shown as n/a. Every other value is decoded
                                // as a day count.
                                if (xnl.Item(i).ChildNodes[k].InnerText == "0")     // unlimited
                                {
                                    string sVal = "n/a";
                                    row[iColCnt] = sVal;
                                }
                                else                                                // time stamp
                                {
                                    string sVal = DecodeTimeStamp(xnl.Item(i).ChildNodes[k].InnerText);
                                    row[iColCnt] = sVal;
                                }
                            }
                            else if (xnl.Item(i).ChildNodes[k].Name == "state")     // decode state
                            {
                                string sState = DecodePervasiveState(xnl.Item(i).ChildNodes[k].InnerText);
                                row[iColCnt] = sState;
                            }
                            else if (xnl.Item(i).ChildNodes[k].Name == "type")      // decode license type
                            {
                                string sType = DecodePervasiveLicenseType(xnl.Item(i).ChildNodes[k].InnerText);
                                row[iColCnt] = sType;
                            }
                            else if (xnl.Item(i).ChildNodes[k].Name == "productCode")   // decode product code
                            {
                                string sProduct = DecodePervasiveProductCode(xnl.Item(i).ChildNodes[k].InnerText);
                                row[iColCnt] = sProduct;
                            }
                            else
                            {
                                row[iColCnt] = xnl.Item(i).ChildNodes[k].InnerText; // default
                            }
                            iColCnt++;
                        }
                    }
                    
                    dt.Rows.Add(row);
                }
            }
            return dt;
        }


		/// <summary>
        /// Searches the database info dictionary to find the database name that has the 
        /// matching company directory (path).
        /// </summary>
        /// <param name="serverName">Server name.</param>
        /// <param name="companyPath">Company directory path.</param>
        /// <returns>Company name (database name) of the directory, if found.</returns>
        public static string GetDBNFromCompanyPath(string serverName, string companyPath)
		{
			Dictionary<string, DatabaseInfoDHO> companyDBInfo = DatabaseInfoDLO.LoadCompanyDBInfo(serverName);
			
			string companyDirectory = null;
			GetUniversalName(companyPath, ref companyDirectory);		// resolves a network path to its UNC path
			// Combining with an empty string returns the path unchanged. If GetUniversalName left
			// the path empty or null, the result stays empty or null.
			companyDirectory = Path.Combine(companyDirectory, "");
			companyDirectory = companyDirectory.ToLower();

			string companyName = null;
			foreach (DatabaseInfoDHO dbInfo in companyDBInfo.Values)
			{
				// The match is case-insensitive and the first match wins. The function returns
				// null when no database path matches.
				if (string.Compare(dbInfo.DbPath, companyDirectory, true) == 0)
				{
					companyName = dbInfo.DbName;
					break;
				}
			}	

			return companyName;
		}			
		
	    /// <summary>
		/// Returns the name of the machine or share for the given path.
		/// </summary>
		/// <param name="path">The path we want the server name for.</param>
		/// <returns>The name of the share or machine depending on the path, or an empty string.</returns>
		/// <remarks>This is an offline method and does not need a session.</remarks>
		/// <exclude/>
		public static string GetServerNameForPath(string path)
		{
			// Get the full path.
			// This shouldn't do anything but it's better to be safe.
			path = GetDirectoryFullPath(path);

			// This method needs a path.
			if (string.IsNullOrEmpty(path))
			{
				// No path. Use the network share path from the ini file.
				string networkPath = new IniFile(FlavorManager.GetIniFileName()).ReadValue("Install", "datapathUnc", string.Empty);
				// The share path is split on the separator with empty entries removed, so the
				// first segment of "\\srv\data" is "srv".
				char[] splitter = { Path.DirectorySeparatorChar };
				string serverName = string.Empty;
				string[] splitPath = networkPath.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
				if ((splitPath != null) && (splitPath.Length > 0))
				{
					serverName = splitPath[0];
				}
				return serverName;
			}
			
			// Get the drive type of this path.
			DriveType driveType = GetDriveTypeForPath(path);
			switch (driveType)
			{
					// If it's removable, a hard drive a dvd drive or a ram drive it's local meaning you don't need a server.
					// So we're just going to set the server name to the name of the local machine.
				case DriveType.Removable:
				case DriveType.Fixed:
				case DriveType.CDRom:
				case DriveType.Ram:
					// Local drive types map to this machine's name. Callers then treat the local
					// machine as the database server.
					return Environment.MachineName;
					
					// If it's a network share we have to trim the name to the server only.
				case DriveType.Network:
					Uri uri = new Uri(path);
					// Uri.Host is empty for a path on a mapped drive letter. The drive is resolved
					// to its UNC form to get the host.
					if (string.IsNullOrEmpty(uri.Host))
					{
						// The path was to the root directory of the network share. UNC paths are an exception.
						// Try to resolve the connection to get the Uri.
						string uncPath = string.Empty;
						if (UncResults.Success == GetUniversalName(path, ref uncPath))
						{
							uri = new Uri(uncPath);
						}
						else
						{
							// An unresolvable network path yields an empty server name rather than
							// an exception.
							return string.Empty;
						}
					}
					return uri.Host;
					
					// If we couldn't read the drive, or it doesn't have a root directory we can't use this path.
				case DriveType.Unknown:
				case DriveType.NoRootDirectory:
				default:
					return string.Empty;
			}
		}
		
		/// <summary>
		/// Gets the drive type or the drive the path is on.
		/// </summary>
		/// <param name="path">The path we want the drive type for.</param>
		/// <returns>The drive type for the path, or Unknown if something goes wrong.</returns>
		/// <exclude/>
		public static DriveType GetDriveTypeForPath(string path)
		{
			// Make sure we get a full directory path.
			path = GetDirectoryFullPath(path);

			// Test whether we have a path.
			if (string.IsNullOrEmpty(path))
			{
				// No path.
				return DriveType.Unknown;
			}

			// Test whether this path is actually a UNC path.
			if (IsUncPath(path))
			{
				// Test whether our directory exists.
				if (new DirectoryInfo(path).Exists)
				{
					// UNC paths are not reported as the network type because they are UNC paths.
					return DriveType.Network;
				}

				// The directory does not exist, so we can't have a drive type.
				return DriveType.Unknown;
			}
			
			// Get the drive of the path and see what the drive types are.
			// This is an offline operation so we can just build a new DriveInfo with the path to get the drive type for the path.
			DriveInfo info = new DriveInfo(path);			
			// DriveInfo uses only the root of the path, so any existing local directory reports
			// its drive's type.
			return info.DriveType;
		}

		/// <summary>
		/// Determines whether the path is a UNC path or not.
		/// </summary>
		/// <param name="path">The path to test.</param>
		/// <returns>True if the path is a UNC path, otherwise false.</returns>
		/// <exclude/>
		public static bool IsUncPath(string path)
		{
			return Win32.PathIsUNC(path);
		}
		
		/// <summary>
        /// Uses the WNetGetUniversalName Win32 method to get the disk-share path for a given network path.
		/// </summary>
		/// <param name="path">The path we want the UNC path for.</param>
        /// <param name="uncPath">The Universal Naming Convention path that corresponds to the given path.</param>
        /// <returns>The result of the translation.</returns>
        /// <remarks>This translates the given path using the Win32 method. Network shares that allow multiple connections at the same time will usually
        /// resolve to the shared network directory or the share name. Network shares that do not allow multiple connections will usually resolve to a
        /// share name that is meant for a specific user.
        /// Calling this method on a local path or a non-network drive will return the original path; a disconnected network drive returns an error.</remarks>
        /// <exclude/>
        public static UncResults GetUniversalName(string path, ref string uncPath)
		{
			const uint UNIVERSAL_NAME_INFO_LEVEL = 1;
			const uint ERROR_SUCCESS = 0;
			const uint ERROR_NOT_CONNECTED = 2250;

			uncPath = string.Empty;
			UncResults results;
			
			// This only works on network paths.
			DriveType driveType = GetDriveTypeForPath(path);
			if (driveType == DriveType.Network)
			{
				// Buffer size in bytes. WNetGetUniversalName may update it to report the size it
				// needs.
				uint maxPath = 1024;
				IntPtr buffer = Marshal.AllocCoTaskMem((int)maxPath);
				uint error = Win32.WNetGetUniversalName(path, UNIVERSAL_NAME_INFO_LEVEL, buffer, ref maxPath);
				if (error == ERROR_SUCCESS)
				{
					// The structure holds a pointer into the same buffer, so the string must be
					// copied out before the buffer is freed.
					UNIVERSAL_NAME_INFO uncInfo = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(buffer, typeof(UNIVERSAL_NAME_INFO));
					uncPath = uncInfo.lpUniversalName;
					
					// Make sure we got a valid string back.
					if (string.IsNullOrEmpty(uncPath))
					{
						results = UncResults.Empty;
					}
					else
					{
						results = UncResults.Success;
					}
				}
				else if (error == ERROR_NOT_CONNECTED)
				{
					results = UncResults.ConnectionError;
				}
				else
				{
					results = UncResults.OtherError;
				}
				
				Marshal.FreeCoTaskMem(buffer);
			}
			else
			{
				// Set to local. These arent local paths but if they don't resolve we'll just return the path back.
				results = UncResults.LocalPath;
				// Non-network paths, including Unknown ones, come back unchanged with the
				// LocalPath result.
				uncPath = path;
			}
			return results;
		}
		
		/// <summary>
        /// Returns the full path of a given directory. If the directory exists it returns the full path, otherwise it returns an empty string.
		/// This is mainly to test that a path is valid since some directory paths are actually file paths which will cause the full path to be empty.
		/// </summary>
		/// <param name="path">The directory path to get the full path.</param>
        /// <returns>The full path of the given directory or empty string if no path exists.</returns>
        /// <exclude/>
        public static string GetDirectoryFullPath(string path)
		{
			string directoryPath = string.Empty;
			
			try
			{
				// An invalid path, a null path, or a path to a file gives an empty string instead
				// of an exception.
				DirectoryInfo dirInfo = new DirectoryInfo(path);
				if (dirInfo.Exists)
				{
					directoryPath = dirInfo.FullName;
				}
			}
			catch (Exception)
			{
				// Just return an empty string so we know this directory is invalid.
			}
			
			return directoryPath;
		}
				
		/// <summary>
        /// Adds a backslash (\) char to the end of the path, if there isn't one already.
		/// </summary>
		/// <param name="path">The path to check and add to.</param>
        /// <returns>The path with the backslash added to the end of the path.</returns>
        /// <exclude/>
        public static string AddTrailingBackslash(string path)
		{
			string fullPackage = path;
			char lastCharacter = Path.DirectorySeparatorChar;
			// A null path throws here. An empty path becomes "\".
			if (fullPackage.EndsWith(lastCharacter.ToString()))
			{
				return path;
			}
			return path + Path.DirectorySeparatorChar.ToString();
		}
		
		public string DecodeTimeStamp(string strTimeStamp)
        {
            int tickDays;
            // Text that cannot be parsed leaves tickDays at 0, which decodes to the base date.
            int.TryParse(strTimeStamp, out tickDays);

            DateTime baseDate = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
            // Days are counted from 2000-01-01 UTC. For example, 366 gives 2001-01-01, because
            // 2000 is a leap year. The result uses the current culture's short date format.
            return baseDate.AddDays(tickDays).ToShortDateString();
        }

        public string DecodePervasiveState(string state)
        {
            // Text that is not numeric throws here. Unknown numbers return "Error".
            int iState = Convert.ToInt32(state);

            if (iState == 0) return "Active";
            if (iState == 1) return "Expired";
            if (iState == 2) return "Disabled";
            if (iState == 3) return "Inactive";
            if (iState == 4) return "Failed Validation";
            return "Error";

        }

        public string DecodePervasiveLicenseType(string type)
        {
            // Matched as exact strings, so "01" or values padded with spaces return "Other".
            if (type == "1") return "Permanent";
            if (type == "2") return "Temporary Issue date";
            if (type == "4") return "Temporary Install date";
            if (type == "7") return "User Count Increase";
            return "Other";
        }

        public string DecodePervasiveProductCode(string code)
        {


            // A code that is not numeric throws. Unlisted numeric codes return the generic name.
            int iCode = Convert.ToInt32(code);

            switch (iCode)
            {
                case 11:
                    return "Pervasive PSQL 8 Server";
                case 101:
                    return "Pervasive PSQL 8 Workgroup";
                case 300:
                    return "Pervasive PSQL 9 Server";
                case 301:
                    return "Pervasive PSQL 9 Workgroup";
                case 325:
                    return "Pervasive PSQL 10 Server";
                case 326:
                    return "Pervasive PSQL 10 Workgroup";
                case 425:
                    return "Pervasive PSQL 11 Server";
                case 426:
                    return "Pervasive PSQL 11 Workgroup";
                case 427:
                    return "Pervasive PSQL 11 VX Server";
                case 525:
                    return "Actian PSQL 12 Server";
                case 526:
                    return "Actian PSQL 12 Workgroup";
                case 527:
                    return "Actian PSQL 12 VX Server";
                case 625:
                    return "Actian PSQL 13 Server";
                case 626:
                    return "Actian PSQL 13 Workgroup";
                case 627:
                    return "Actian PSQL 13 VX Server";
                case 695:
                    return "Actian Zen 15 Server";
                case 696:
                    return "Actian Zen 15 Workgroup";
                case 697:
                    return "Actian Zen 15 VX Server";
                default:
                    return "Pervasive/Actian Other";
            }
        }
    }
}
