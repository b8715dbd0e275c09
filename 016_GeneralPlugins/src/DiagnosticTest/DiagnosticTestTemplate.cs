using System;
using System.Collections.Generic;

namespace DiagnosticTest
{
    /// <summary>
    /// Starting point for a new check: fill in the strings and put the work in Execute. The base
    /// class supplies the output helpers and the cached INI lists, which PrepareToExecute clears
    /// before every run.
    /// </summary>
    class DiagnosticTestTemplate : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        #region IDiagnosticTest Members

        /// <summary>
        /// Name of the Test
        /// </summary>
        public string Name
        {
            get { return "<name of your test here>"; }
        }

        /// <summary>
        /// Description of the test
        /// </summary>
        public string Description
        {
            get { return "<description of your test here>"; }
        }

        /// <summary>
        /// Test category
        /// </summary>
        public string Category
        {
            get { return "<category of your test here>"; }
        }

        /// <summary>
        /// Versions of Zenvato on which the test can run
        /// </summary>
        public IEnumerable<string> Releases
        {
            get { return StandardReleases; }
        }

        /// <summary>
        /// Zenvato Products on which the test can run
        /// </summary>
        public IEnumerable<string> Products
        {
            // Returning an empty list matches what the existing tests return.
            get { return new List<string>() { }; }
        }

        /// <summary>
        /// Versions of OperatingSystem on which the test can run
        /// </summary>
        public IEnumerable<string> OperatingSystems
        {
            get { return StandardOperatingSystems; }
        }

        /// <summary>
        /// Version of this test
        /// </summary>
        public string Version
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// Execute the run test returns true if no problems were found
        /// </summary>
        /// <returns>bool - true if success</returns>
        public bool Execute()
        {
            // If the test require the use of the ini files effecetd by the access permissions

            // Write('some text :'); Writes the text but without a line Feed 
            // WriteLine('');        Writes a line feed 

            return true;
        }
        #endregion

    }

}
