/*
 * Holds the target of a server access check: the data path from the INI file, a computer name, or
 * an IP address. The target is stored as one string together with a CheckOn type. Setting
 * ServerNameOrIPAddress classifies the string, with an IP tried first, then a computer name, and
 * anything else falls back to the INI data path. ServerName and ServerIPAddress each return the
 * stored string only when the type matches, and otherwise return an empty string.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;

namespace DiagnosticTest
{
    public class ServerAccessOptions
    {
        public ServerAccessOptions()
        {
            // Calling Reset here means a new instance starts as an INI-file check with an empty
            // target.
            this.Reset();
        }

        public enum CheckOn
        {
            DataPathInIniFile,
            OtherComputerName,
            OtherComputerIP,

            // The names the Server Access test's options dialog uses.
            IniFileSpecifiedServer = DataPathInIniFile,
            ServerName = OtherComputerName,
            ServerIP = OtherComputerIP
        }

        public CheckOn CheckType
        {
            get
            {
                return _checkType;
            }
        }

        public string ServerName
        {
            get
            {
                if (CheckOn.OtherComputerName == CheckType)
                {
                    // For a UNC value such as "\\host\share", the Uri host "host" is returned, so
                    // callers get a bare computer name.
                    if (FileSystemUtilities.IsUncPath(_serverNameOrIPAddress))
                    {
                        Uri uri = new Uri(_serverNameOrIPAddress);
                        return uri.Host;
                    }
                    return _serverNameOrIPAddress;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string ServerIPAddress
        {
            get
            {
                if (CheckOn.OtherComputerIP == CheckType)
                {
                    return _serverNameOrIPAddress;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        internal string ServerNameOrIPAddress
        {
            get
            {
                return _serverNameOrIPAddress;
            }
            set
            {
                // The IP test runs first, so a string that would pass both tests is treated as an
                // IP. A string that passes neither, including an empty one, switches back to the
                // INI-file check but is still stored.
                if (IsValidIP(value))
                {
                    _checkType = CheckOn.OtherComputerIP;
                }
                else if (IsValidComputerName(value))
                {
                    _checkType = CheckOn.OtherComputerName;
                }
                else
                {
                    _checkType = CheckOn.DataPathInIniFile;
                }
                _serverNameOrIPAddress = value;
            }
        }

        public void Reset()
        {
            _checkType = CheckOn.DataPathInIniFile;
            _serverNameOrIPAddress = string.Empty;
        }

        public static bool IsValidIP(string addr)
        {
            IPAddress dummy;
            bool ret = false;
            if (String.IsNullOrEmpty(addr))
            {
                ret = false;
            }
            else
            {
                // create an instance of IPAddress for the specified address string (in
                // dotted-quad, or colon-hexadecimal notation).
                ret = IPAddress.TryParse(addr, out dummy);
            }
            return ret;
        }

        public static bool IsValidComputerName(string name)
        {
            bool ret = false;
            if (String.IsNullOrEmpty(name))
            {
                ret = false;
            }
            else
            { 
                // A UNC path counts as a valid name only when it parses as a Uri with a non-empty
                // host. A parse failure is written to Trace and yields false.
                ret = Win32.PathIsUNC(name);
                if (ret)
                {
                    try
                    {
                        Uri uri = new Uri(name);
                        ret = !String.IsNullOrEmpty(uri.DnsSafeHost);
                    }
                    catch (UriFormatException ex)
                    {
                        ret = false;
                        Trace.WriteLine(string.Format("Failed to parse \"{0}\" Uri. Exception details:", name));
                        Trace.WriteLine(ex.Message);
                    }
                }
                else
                {
                    // Any other string is checked as a DNS machine name by NetValidateName, where
                    // a return of 0 means the name is accepted.
                    ret = (Win32.NetValidateName(null,
                                                name,
                                                null,          
                                                null,       
                                                Win32.NetsetupNameType.NetSetupDnsMachine) == 0);
                }
            }
            return ret;
        }

        private CheckOn _checkType;
        private string _serverNameOrIPAddress;
    } // ServerAccessOptions
}
