/*
 * Loads native DLLs one at a time with LoadLibrary and unloads each again with FreeLibrary, so the
 * files are read from disk without staying loaded. For the library named PAWLegacy.DLL it also
 * looks up an exported C++ member function by its decorated name and calls it through the
 * WarnStartPAWLegacy delegate before unloading.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.ObnoNia
{
    class Unmanaged
    {
        //-----------------------------------------------------------
        // Function Prototypes
        //-----------------------------------------------------------
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary 
            (string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeLibrary 
            (IntPtr hModule);

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(
            IntPtr hModule, string procName);

        //-----------------------------------------------------------
        // LoadFiles 
        //-----------------------------------------------------------
        internal static void LoadFiles( string[] fileList )
        {
            try
            {
		        for(int ix=0;ix<fileList.Length;ix++)
		        {
			        try
			        {
				        string fileName   =   fileList[ix];
                        //-----------------------------------------------------------
                        //  Load DLL
                        //-----------------------------------------------------------
                        IntPtr moduleHndl = LoadLibrary(fileName);

                        // This is an exact, case-sensitive comparison, so the name must match the
                        // spelling in the list WarmStart passes.
                        if(fileName == "PAWLegacy.DLL")
                        {
                            //--------------------------------------------------------
                            // Make the prototype that matches the one in PAWLegacy
                            //--------------------------------------------------------
                            //LRESULT CWelvivioApp::WarmStartDummyForPreFetcher() 
                            //--------------------------------------------------------
                            IntPtr moduleFuncPtr =  GetProcAddress(moduleHndl,"?WarmStartDummyForPreFetcher@CWelvivioApp@PAWLegacy@@AAEXXZ");
                            // GetDelegateForFunctionPointer wraps the raw export address so it can
                            // be called like a method; the delegate takes no arguments and returns
                            // an int.
                            WarnStartPAWLegacy  warmStartPAWLegacy = (WarnStartPAWLegacy)Marshal.GetDelegateForFunctionPointer(moduleFuncPtr,typeof(WarnStartPAWLegacy));
                            warmStartPAWLegacy( );
                        }

                        //-----------------------------------------------------------
                        //  Release resources
                        //-----------------------------------------------------------
                        FreeLibrary(moduleHndl);
				        Logger.LogWriteLine(fileName + " loaded");
			        }
			        catch(Exception e)
			        {
                        // Any failure in the lookup or the call lands here, so one bad file is
                        // logged by its message and the loop moves on to the next.
                        Logger.LogWriteLine(e.Message);
			        }
		        }
	        }
            catch(Exception e)
            {
                Logger.LogWriteLine(e.Message);
            }
        }
    }
}
