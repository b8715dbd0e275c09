using System;
using System.Reflection;

namespace DiagnosticTest {
    public abstract class DiagnosticTestBase {
        #region Properties
        /// <summary>
        /// Defaults to no options, so SetOptions is not expected to be called unless a derived test
        /// overrides this.
        /// </summary>
        public virtual bool HasOptions => false;
        /// <summary>
        /// Must be set before any Write helper runs, since the helpers invoke it directly and a
        /// null logger throws.
        /// </summary>
        public ResultLogger Logger { get; set; }
        #endregion // Properties

        #region Helpers

        /// <summary>
        /// Emits a blank line by logging an empty string.
        /// </summary>
        protected void WriteLine() {
            this.WriteLine("");
        }

        protected void WriteLine(string line) {
            Logger(line);
        }

        /// <summary>
        /// Writes the message, then the stack trace, then recurses into each inner exception, so a
        /// chain of three exceptions yields three message and trace pairs.
        /// </summary>
        protected void WriteException(Exception ex) {
            WriteFormatLine("Exception: {0} ", ex.Message);
            WriteLine(ex.StackTrace);
            if (ex.InnerException != null) {
                WriteLine("--- Inner Exception:");
                WriteException(ex.InnerException);
            }
        }

        /// <summary>
        /// Braces in format must match args or string.Format throws before anything is logged.
        /// </summary>
        protected void WriteFormatLine(string format, params object[] args) {
            WriteLine(string.Format(format, args));
        }

        #endregion // Helpers

        #region Methods

        /// <summary>
        /// Prompt user for test options. HasOptions should be set to true for this to actually be called.
        /// </summary>
        public virtual void SetOptions() { }

        /// <summary>
        /// Prepare the test for execution before Execute method is called.
        /// If this returns false the Execute method is not called.
        /// There is not necessarily a corresponding Cleanup method, as no resources
        /// will likely be allocated before this method is called.  This method is used
        /// to ensure the environment the test is attempting to diagnose or fix is
        /// in a state where the test can be run.  ie Reading required settings, or ensuring they
        /// are in a expected state to begin the test.
        /// </summary>
        /// <returns>Returns true if test can be executed, false otherwise.</returns>
        public virtual bool PrepareToExecute() { return true; }

        /// <summary>
        /// Get the assembly that contains the DiagnosticTestBase class.
        /// </summary>
        public static Assembly GetAssembly() {
            // Lets a host locate the assembly holding the base type, for example to scan it for
            // tests.
            return Assembly.GetAssembly(typeof(DiagnosticTestBase));
        }
        #endregion

    }
}
