namespace Sage.Zenvato.Domain
{
    using System;
    using Sage.Zenvato.Domain.Entities;
    using FrameworkDataTypes = Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// The event args for Validating
    /// </summary>
    public sealed class ValidatingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidatingEventArgs"/> class.
        /// </summary>
        /// <param name="targetObject">The CDO that initiated the action</param>
        /// <param name="problemList">The problems found with the entity</param>
        public ValidatingEventArgs(ValidatingComponent targetObject, ValidationProblemList problemList)
        {
            // Both values are stored as given; null is neither checked nor replaced.
            this.TargetObject = targetObject;
            // Handlers receive this same list instance, not a copy.
            this.ProblemList = problemList;
        }

        /// <summary>
        /// The CDO that initiated the action
        /// </summary>
        public ValidatingComponent TargetObject { get; private set; }

        /// <summary>
        /// The problems found with the entity
        /// </summary>
        public ValidationProblemList ProblemList { get; private set; }
    }
}
