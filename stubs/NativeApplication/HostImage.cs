// Part of the native application stand-in: the native code of the host image calls the managed
// hand-offs of its own image (071's Module1, in PAWLegacy.dll) directly; the stand-in, being managed
// code outside that image, binds to them by name when it calls them, and hands strings over as the
// native side does, as zero-terminated ANSI strings that it owns.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PAWLegacy
{
    internal static class HostImage
    {
        internal const string AssemblyName = "PAWLegacy";

        private static Type s_module;

        private static Type Module
        {
            get
            {
                if (s_module == null)
                    s_module = Assembly.Load(AssemblyName).GetType("Module1", true);
                return s_module;
            }
        }

        /// <summary>
        /// Calls the hand-off named; string arguments go over as native strings that live until the
        /// call returns. An exception of the hand-off reaches the caller as itself.
        /// </summary>
        internal static unsafe object Call(string name, params object[] args)
        {
            MethodInfo method = Module.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (method == null)
                throw new MissingMethodException("Module1", name);
            List<IntPtr> strings = new List<IntPtr>();
            try
            {
                object[] native = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] is string s)
                    {
                        IntPtr p = Marshal.StringToHGlobalAnsi(s);
                        strings.Add(p);
                        native[i] = p;
                    }
                    else
                        native[i] = args[i];
                }
                return method.Invoke(null, native);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfoThrow(e.InnerException);
                throw;
            }
            finally
            {
                foreach (IntPtr p in strings)
                    Marshal.FreeHGlobal(p);
            }
        }

        private static void ExceptionDispatchInfoThrow(Exception e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
        }
    }
}
