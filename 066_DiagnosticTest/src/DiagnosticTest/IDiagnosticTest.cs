using System;
using System.Collections.Generic;

namespace DiagnosticTest {
    /// <summary>
    /// Contract for a pluggable check: describe itself, optionally take options, verify it can run,
    /// then run and report through Logger.
    /// </summary>
    public interface IDiagnosticTest {

        #region Properties

        /// <summary>
        /// Name must be unique within the Diagnostic list.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns a description of the diagnostic test.
        /// </summary>
        string Description {
            // Text shown to the user describing what the check diagnoses.
            get;
        }

        /// <summary>
        /// Returns the category of the diagnostic test.
        /// </summary>
        string Category {
            get;
        }

        /// <summary>
        /// Returns the releases that the test applies to.
        /// </summary>
        IEnumerable<string> Releases {
            // Sequences are returned as-is; the interface places no rule on empty or duplicate
            // entries.
            get;
        }

        /// <summary>
        /// Returns the products that the test applies to.
        /// </summary>
        IEnumerable<string> Products {
            get;
        }

        /// <summary>
        /// Returns the operating systems that the test applies to.
        /// </summary>
        IEnumerable<string> OperatingSystems {
            // Applicability lists are metadata only; nothing here filters on them.
            get;
        }

        /// <summary>
        /// Version must be of form 'nn.nn.nn' where each 'nn' is 2 digits of a number.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Returns true indicating this test has configurable options.
        /// </summary>
        bool HasOptions { get; }

        /// <summary>
        /// Sets a logger that will be used by child test classes to log ouput.
        /// </summary>
        ResultLogger Logger { get; set; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Prompt user for test options. HasOptions should be set to true for this to actually be called.
        /// </summary>
        void SetOptions();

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
        bool PrepareToExecute();

        /// <summary>
        /// Execute the Diagnostic Test
        /// </summary>
        /// <returns>True if successful</returns>
        bool Execute();
        #endregion

    }
}
