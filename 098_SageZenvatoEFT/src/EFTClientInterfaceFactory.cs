/*
 * Creates the EFT client object by loading a payment assembly at run time and instantiating a
 * class from it by reflection. CreateEFTClient takes the assembly file name and class name from
 * the executable's appSettings, falling back to built-in defaults, and passes them to
 * CreateInterface. CreateInterface loads the assembly from the folder holding the running
 * assembly. It returns an instance of the first matching type that implements the named interface.
 * It returns null when loading fails, after showing the error in a message box, or when no type
 * matches.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Configuration;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Zenvato.EFT
{
    internal class EFTClientInterfaceFactory
    {
        /// <summary>
        /// Each key, EFT_Subsystem_Assembly and EFT_Subsystem_ClassName, overrides its default
        /// independently. If CreateInterface returns null, the cast also yields null, so callers
        /// receive null rather than an exception.
        /// </summary>
        public static IEFTClientRequestResponse CreateEFTClient()
        {
            string assemblyName = "Sage.Framework.SPSEFT.dll";
            string typeName = "Sage.Framework.EFT.Client.EFTClient";

            // ConfigurationUserLevel.None reads the application-level config file of the
            // executable, not per-user settings.
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(
                ConfigurationUserLevel.None);
            KeyValueConfigurationElement configSetting;
            configSetting = configuration.AppSettings.Settings["EFT_Subsystem_Assembly"];
            if (configSetting != null)
            {
                assemblyName = configSetting.Value;
            }
            configSetting = configuration.AppSettings.Settings["EFT_Subsystem_ClassName"];
            if (configSetting != null)
            {
                typeName = configSetting.Value;
            }

            return (IEFTClientRequestResponse)CreateInterface(assemblyName, typeName, "IEFTClientRequestResponse");
        }


        /// <summary>
        /// Passes null constructor arguments, so Activator.CreateInstance uses the parameterless
        /// constructor.
        /// </summary>
        public static object CreateInterface(string assemblyName, string typeName, string interfaceName)
        {
            return CreateInterface(assemblyName, typeName, interfaceName, null);
        }


        public static object CreateInterface(string assemblyName, string typeName, string interfaceName,
                                            object[] constructorParameters)
        {

            Assembly asm = null;
            object interfaceObject = null;

            try
            {
                    FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName);

                    // The path is built from the directory of the executing assembly's manifest
                    // module, so the DLL must sit beside that module rather than on the probing
                    // path or working directory.
                    asm = Assembly.LoadFrom(fi.DirectoryName + @"\" + assemblyName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Sage 50 Accounting");
                return null;
            }

            Type[] types = asm.GetTypes();
            foreach (Type t in types)
            {
                // An empty or null typeName matches every type, so the first type implementing the
                // interface wins. Otherwise the name is compared as Namespace + "." + Name; a type
                // with no namespace becomes ".Name".
                if ((string.IsNullOrEmpty(typeName) == true) ||
                    (string.Format("{0}.{1}",
                            t.Namespace,
                            t.Name)
                        == typeName))
                {
                    // GetInterface looks the interface up by name, so a same-named interface from
                    // another assembly also matches.
                    if (t.GetInterface(interfaceName) != null)
                    {
                        try
                        {
                            // The first type created without an InvalidCastException ends the loop
                            // via the break below; other exceptions from construction propagate to
                            // the caller.
                            interfaceObject = Activator.CreateInstance(t, constructorParameters);
                        }
                        catch (InvalidCastException)
                        {
                            //assume that the type we are trying to create is not meant
                            //for cross-language interop so gracefully go to the next type
                            continue;
                        }
                        break;
                    }
                }
            }

            return interfaceObject;
        }
    }
}
