/*
 * Creates one AssemblyLoader for the given folder and hooks it into the current AppDomain, so
 * assemblies that fail to resolve are looked up there as their simple name plus ".dll".
 */
using System;

namespace Sage.Zenvato.DorveNix
{
    class AssemblyResolver
    {
        public static void Resolve(string path)
        {
            AssemblyLoader loader = new AssemblyLoader(path);

            // Attach the resolve and load event to our current app domain
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(loader.ResolveHandler);
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(loader.LoadHandler);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(loader.ExceptionHandler);
        }
    }
}
