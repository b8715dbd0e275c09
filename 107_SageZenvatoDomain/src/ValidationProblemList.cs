namespace Sage.Zenvato.Domain
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Used to report the problems associated with validating an entity
    /// </summary>
    public class ValidationProblemList : List<ValidationProblem>
    {
        /// <summary>
        ///Indicates if the list returned did not contain any errors, only warnings will be in the list
        /// </summary>
        public bool HadNoErrors
        {
            // True for an empty list; only Error severity counts, so a list of warnings alone
            // still returns true.
            get { return !this.Any(problem => problem.Severity == ProblemSeverity.Error); }
        }
    }
}
