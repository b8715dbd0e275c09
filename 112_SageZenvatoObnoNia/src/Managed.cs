/*
 * Forces .NET assemblies into memory, either by file name from the executable's folder or by
 * constructing one object from a library so the runtime loads it. A static constructor hooks
 * AssemblyResolve before any of these run, so references the runtime cannot find are retried from
 * a GenericAdvisor subfolder of the install folder. Every failure is logged and swallowed so that
 * later loads still run.
 */
using System;
using System.Reflection;
using System.IO;

namespace Sage.Zenvato.ObnoNia
{
    class Managed
    {
		enum ProgramPathSubFolders
		{
			StartingPoint,
			GenericAdvisor,
			NoMoreSubFolders
		};
		
		static Managed()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}
		
        internal static void LoadAssemblies(string[] fileList)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                string dir = fileInfo.DirectoryName;
                for(int ix=0;ix<fileList.Length;ix++)
                {
                    try
                    {
                        Assembly assembly = Assembly.LoadFile(dir + @"\" + fileList[ix]);
                        // GetTypes forces every type in the file to be resolved; if one cannot be,
                        // it throws, and only this file is logged as failed.
                        assembly.GetTypes();           //Cause something to be loaded in memory
                        Logger.LogWriteLine(assembly.FullName);
                    }
                    catch(Exception e)
                    {
                        Logger.LogWriteLine(dir + @"\" + fileList[ix]);
                        Logger.LogWriteLine(e.ToString());
                    }
                }
            }
            catch(Exception e)
            {
                Logger.LogWriteLine(e.ToString());
            }
        }

        internal static void WinForm()
        {
            // The object is discarded at once; constructing it is only the means of loading its
            // library, and the same holds for the two methods below.
            new System.Windows.Forms.Form();
            Logger.LogWriteLine("Done Forms");
        }

        internal static void Farpoint()
        {
            new FarPoint.Win.Spread.SpreadView();
            Logger.LogWriteLine("Done Farpoint");
        }

        internal static void Pervasive()
        {
            new Pervasive.Data.SqlClient.PsqlConnection();
            Logger.LogWriteLine("Done Actian Zen");
        }

		private static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
		{
			Assembly assemblyResolved = null;
			try
			{
				// Example: a request for "Foo, Culture=neutral, PublicKeyToken=null" becomes the
				// file name "Foo.dll".
				string assemblyNameResolved = new AssemblyName(args.Name).Name + ".dll";
				
				string assemblyPathResolved = string.Empty;
				
				// Check whether this file exists in a sub-folder of the program installation folder
				string programInstallFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				
				// Check each subfolder
				for (ProgramPathSubFolders programPathSubFolder = ProgramPathSubFolders.GenericAdvisor; programPathSubFolder < ProgramPathSubFolders.NoMoreSubFolders; ++programPathSubFolder)
				{
					// The loop starts after StartingPoint and stops before NoMoreSubFolders, so
					// GenericAdvisor is the only folder tried, giving
					// installFolder\GenericAdvisor\Foo.dll.
					assemblyPathResolved = Path.Combine(programInstallFolder, programPathSubFolder.ToString(), assemblyNameResolved);
					Logger.LogWriteLine("Attempting to resolve " + assemblyNameResolved + ", looking in " + assemblyPathResolved + "...");
					if (System.IO.File.Exists(assemblyPathResolved) == true)
					{
						break;
					}
				}		
				// If no file was found, the last tried path is loaded anyway. That throws, the
				// catch logs it, and null is returned, so the name stays unresolved.
				assemblyResolved = Assembly.LoadFile(assemblyPathResolved);
			}
			catch(Exception e)
			{
				Logger.LogWriteLine(e.ToString());
			}
			return assemblyResolved;
		}
	}
}
