using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Sage.Zenvato.DorveNix
{
    /// <summary>
    /// Loads assemblies by simple name from one fixed folder, ignoring version.
    /// </summary>
    public class AssemblyLoader
    {
        private string m_assemblyPath = string.Empty;

        public string AssemblyPath
        {
            get { return m_assemblyPath; }
        }

        // Constructor.
        public AssemblyLoader(string assemblyPath)
        {
            m_assemblyPath = assemblyPath;
        }


        // Handles assembly load event, and loads the assembly.
        public Assembly LoadAssemblies(AssemblyName args)
        {
            Assembly myAssembly = null;
            // Everything before the first comma is the simple name; a name with no comma, or one
            // starting with a comma, gives -1 or 0 and nothing is loaded.
            int ivStringIndex = args.Name.IndexOf(',');

            try
            {
                // Only name, any version is assumed to be found.
                if (ivStringIndex > 0)
                {
                    // Version, culture and key token are dropped, so any file of that name in the
                    // folder is accepted whatever its version.
                    string assemblyName = args.Name.Substring(0, ivStringIndex) + ".dll";
                    string fullpath = m_assemblyPath;
                    List<string> searchpaths = new List<string>();

                    //    search path of the startup object
                    searchpaths.Add(Path.Combine(fullpath, assemblyName));

                    foreach (string searchpath in searchpaths)
                    {
                        //    If the file exists, load it.
                        if (File.Exists(searchpath))
                        {
                            // LoadFrom loads into the load-from context, so the folder's
                            // dependencies can resolve from there too.
                            myAssembly = Assembly.LoadFrom(searchpath);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Null when no file matched or loading threw; all exceptions are swallowed so the
            // caller never sees a load failure.
            return myAssembly;
        }


        // Handles assembly resolve event and loads the assembly.
        public Assembly ResolveHandler(object sender, ResolveEventArgs args)
        {
            Assembly myAssembly = null;
            // Same lookup as LoadAssemblies, run for the AppDomain resolve event.
            int ivStringIndex = args.Name.IndexOf(',');

            try
            {
                // Only name, any version is assumed to be found.
                if (ivStringIndex > 0)
                {
                    string assemblyName = args.Name.Substring(0, ivStringIndex) + ".dll";
                    string fullpath = m_assemblyPath;
                    List<string> searchpaths = new List<string>();

                    //    search path of the startup object
                    searchpaths.Add(Path.Combine(fullpath, assemblyName));

                    foreach (string searchpath in searchpaths)
                    {

                        //    If the file exists, load it.
                        if (File.Exists(searchpath))
                        {
                            myAssembly = Assembly.LoadFrom(searchpath);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Returning null lets the runtime raise its normal load failure.
            return myAssembly;
        }

        // Handles fires an event when a assembly is load handler
        public void LoadHandler(object sender, AssemblyLoadEventArgs args)
        {
        }

        // Handles Exception.
        public void ExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // The cast throws if something other than an Exception was thrown, since
            // ExceptionObject is typed as object.
            Exception e = (Exception)args.ExceptionObject;
            ShowErrorMessage(e);
        }


        private void ShowErrorMessage( Exception e)
        {
        }
    }
}
