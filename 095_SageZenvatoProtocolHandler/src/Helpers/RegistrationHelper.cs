/*
 * Adds or removes the "privolia" URL scheme under HKEY_CLASSES_ROOT. Once registered, opening such
 * a link runs this executable with the link as its one quoted argument, which is what
 * ArgParser.ParseArg expects.
 */
using Microsoft.Win32;
using System;
using System.Reflection;

namespace Sage.Zenvato.ProtocolHandler.Helpers
{
    internal static class RegistrationHelper
    {
        private static readonly string protocolName = "privolia";
        private static string friendlyName = "Sage 50 Protocol Handler";
        private static string applicationPath = Assembly.GetExecutingAssembly().Location;

        public static void RegisterProtocolHandler()
        {
            try
            {
                //HKEY_CLASSES_ROOT\protocol-name
                using (RegistryKey protocolKey = Registry.ClassesRoot.CreateSubKey(protocolName))
                {
                    protocolKey.SetValue("", $"URL:{friendlyName}");
                    // The empty "URL Protocol" value is what marks this key as a URL scheme rather
                    // than a file type.
                    protocolKey.SetValue("URL Protocol", "");

                    // Set the DefaultIcon key to the application icon
                    using (RegistryKey iconKey = protocolKey.CreateSubKey("DefaultIcon"))
                    {
                        // Index 0 selects the first icon embedded in this executable.
                        iconKey.SetValue("", $"{applicationPath},0");
                    }

                    // Set the command that launches the application
                    using (RegistryKey commandKey = protocolKey.CreateSubKey(@"shell\open\command"))
                    {
                        // Quoting "%1" keeps the whole URL as one argument, satisfying the
                        // single-argument check in ArgParser.
                        commandKey.SetValue("", $"\"{applicationPath}\" \"%1\"");
                    }
                }
            }
            catch (Exception) { throw; }
        }

        public static void UnregisterProtocolHandler()
        {
            try
            {
                // Passing false makes unregistering succeed quietly when the scheme was never
                // registered.
                Registry.ClassesRoot.DeleteSubKeyTree(protocolName, false);
            }
            catch (Exception) { throw; }
        }
    }
}
