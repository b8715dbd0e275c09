/*
 * Loads a component assembly from the directory holding this framework's own module, then
 * instantiates the first type in it that implements a named interface, optionally limited to one
 * type name. The receipt, server and help factories use the three-argument form, which passes no
 * constructor arguments. A failed load is logged, shown in a message box and returned as null.
 */
using System;
using System.Reflection;
using System.IO;
using Sage.Framework.EFT;
using System.Windows.Forms;

namespace Sage.Framework.EFT
{
    class InterfaceFactory
    {
        public static Object CreateInterface(String assemblyName, String typeName, String interfaceName)
        {
            return CreateInterface(assemblyName, typeName, interfaceName, null);
        }

        /// <summary>
        /// typeName is compared with Namespace + "." + Name of each type. A nested type therefore
        /// compares only its own name after the namespace, and a type with no namespace compares as
        /// ".Name".
        /// </summary>
        public static Object CreateInterface(String assemblyName, String typeName, String interfaceName, Object[] constructorParameters)
        {
            Assembly assy = null;
            Object retObj = null;

            try
            {
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                Module module = assembly.ManifestModule;
                FileInfo fileInfo = new FileInfo(module.FullyQualifiedName);
                // The file name is resolved against this module's directory, not the working
                // directory.
                assy = Assembly.LoadFrom(fileInfo.DirectoryName + "\\" + assemblyName);
            }
            catch (Exception e)
            {
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Exception occurred while loading {0}, {1}, {2}", assemblyName, typeName, interfaceName);
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, e.Message);
                MessageBox.Show(e.Message, StringResources.Default_MessageBox_Caption);
                return null;
            }

            foreach (Type type in assy.GetTypes())
            {
                if (!String.IsNullOrEmpty(typeName))
                {
                    String t = String.Format("{0}.{1}", type.Namespace, type.Name);
                    if (t != typeName)
                        continue;
                }

                // The interface is matched by name. With an empty or null typeName, the first
                // implementing type found is used.
                if ((type.GetInterface(interfaceName)) != null)
                {
                    try
                    {
                        // Null constructorParameters selects the parameterless constructor. Only
                        // an InvalidCastException moves on to the next type; other exceptions
                        // propagate to the caller.
                        retObj = Activator.CreateInstance(type, constructorParameters);
                    }
                    catch (InvalidCastException e)
                    {
                        EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, e.Message);
                        continue;
                    }
                    break;
                }
            }

            // Null when no type matched.
            return retObj;
        }
    }
}
