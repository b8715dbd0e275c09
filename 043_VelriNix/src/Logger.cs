/*
 * A static logging front that forwards every call to a pluggable ILoggerImplementation set through
 * Implementation. When Implementation is null, calls do nothing. Any exception from the
 * implementation is caught and dropped, so a logging call never throws to its caller. Log and
 * LogForce read the calling class name from the stack before they forward.
 */
using System.Diagnostics;

namespace VelriNix
{
    public static class Logger
    {
        public interface ILoggerImplementation
        {
            void LogWithClassName(string className, string text, bool force, params object[] args);
            void Error(string text, System.Exception e, bool force, params object[] args);
            void ErrorWithClassName(string className, string text, System.Exception e, bool force, params object[] args);
        }
        public static ILoggerImplementation Implementation { get; set; }

        public static void Log(string text, params object[] args)
        {
            log(text, false, args);
        }

        static void log(string text, bool force, object[] args)
        {
            string className = "";
            try
            {
                // Frame 0 is log, frame 1 is Log or LogForce, and frame 2 is their caller. The
                // name is only right when this is reached through exactly one of those wrappers.
                // If the lookup fails, className stays "".
                className = (new StackTrace()).GetFrame(2).GetMethod().DeclaringType.Name;
            }
            catch { }

            try { Implementation?.LogWithClassName(className, text, force, args); } catch { }
        }

        public static void LogWithClassName(string className, string text, params object[] args)
        {
            try { Implementation?.LogWithClassName(className, text, false, args); } catch { }
        }

        public static void LogWithClassNameForce(string className, string text, params object[] args)
        {
            try { Implementation?.LogWithClassName(className, text, true, args); } catch { }
        }

        public static void LogForce(string text, params object[] args)
        {
            log(text, true, args);
        }

        public static void Error(string text, System.Exception e, bool force, params object[] args)
        {
            try { Implementation?.Error(text, e, force, args); } catch { }
        }

        public static void ErrorWithClassName(string className, string text, System.Exception e, bool force, params object[] args)
        {
            try { Implementation?.ErrorWithClassName(className, text, e, force, args); } catch { }
        }
    }
}
