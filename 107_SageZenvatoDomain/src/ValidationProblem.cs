namespace Sage.Zenvato.Domain
{
    using Sage.Zenvato.Domain.Entities;
    using FrameworkDataTypes = Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// A problem that was found during validation of an entity
    /// </summary>
    public abstract class ValidationProblem : System.IComparable<ValidationProblem>
    {
        #region Private Fields
        /// <summary>
        /// Stores a reference to the EntityObject that raised this problem
        /// </summary>
        private ValidatingComponent m_parent = null;

        /// <summary>
        /// Problem Severity.
        /// </summary>
        private ProblemSeverity m_severity;

        /// <summary>
        /// The wrapped framework validation problem.
        /// </summary>
        private FrameworkDataTypes.ValidationProblem m_wrappedValidationProblem;

        /// <summary>
        /// Message associated with the problem
        /// </summary>
        private string m_message = string.Empty;

        /// <summary>
        /// Stores the Entity Object Property that this problem is associated with
        /// </summary>
        private string m_propertyName = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationProblem"/> class.
        /// </summary>
        internal ValidationProblem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationProblem"/> class.
        /// </summary>
        /// <param name="parent">The reference to the entity object that logged the problem</param>
        /// <param name="wrappedValidationProblem">The problem.</param>
        internal ValidationProblem(ValidatingComponent parent, FrameworkDataTypes.ValidationProblem wrappedValidationProblem)
        {
            this.m_parent = parent;

            // Any framework result other than Warning is treated as an Error.
            if (wrappedValidationProblem.Result == FrameworkDataTypes.ValidationResult.Warning)
            {
                this.m_severity = ProblemSeverity.Warning;
            }
            else
            {
                this.m_severity = ProblemSeverity.Error;
            }

            // parent must not be null here; the framework property name is mapped to this layer's
            // property name.
            string propertyName = parent.GetPropertyFromWrappedProperty(wrappedValidationProblem.PropertyName);
            // A null mapped name becomes an empty string so PropertyName is never null from this
            // constructor.
            this.m_propertyName = string.IsNullOrEmpty(propertyName) ? string.Empty : propertyName;
            this.m_message = wrappedValidationProblem.Message;

            this.m_wrappedValidationProblem = wrappedValidationProblem;
        }

        /// <summary> Initializes a new instance of the <see cref="Sage.Zenvato.Domain.ValidationProblem" /> class.
        /// Creates a problem based on a DataCollection error</summary>
        /// <param name="severity">The severity of the problem</param>
        /// <param name="propertyName">The property to which the problem was raised</param>
        /// <param name="msg">The text of the problem description</param>
        internal ValidationProblem(
            ProblemSeverity severity,
            string propertyName,
            string msg)
        {
            this.m_severity = severity;
            // Unlike the wrapping constructor, a null property name is kept as null here.
            this.m_propertyName = propertyName;
            this.m_message = msg;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The message associated with the problem
        /// </summary>
        /// <value>problem message</value>
        public string Message
        {
            get
            {
                return this.m_message;
            }

            internal set
            {
                this.m_message = value;
            }
        }

        /// <summary>
        /// The Entity Object Property that this problem is associated with
        /// </summary>
        /// <value>The entity object Property of the problem</value>
        public string PropertyName
        {
            get
            {
                return this.m_propertyName;
            }

            internal set
            {
                this.m_propertyName = value;
            }
        }

        /// <summary>
        /// The severity of the problem <seealso cref="Sage.Zenvato.Domain.ProblemSeverity"/>
        /// </summary>
        /// <value>The probelm severity</value>
        public ProblemSeverity Severity
        {
            get
            {
                return this.m_severity;
            }

            internal set
            {
                this.m_severity = value;
            }
        }
        #endregion

        #region internal properties
        /// <summary>
        /// Wrapped Problem.
        /// </summary>
        /// <value>The problem.</value>
        internal Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem WrappedProblem
        {
            get
            {
                return this.m_wrappedValidationProblem;
            }
        }
        #endregion

        #region Ienumerable
        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>The compare value</returns>
        int System.IComparable<ValidationProblem>.CompareTo(ValidationProblem other)
        {
            // Errors map to 0 and everything else to 2^32 (0x100000000), so errors sort before
            // warnings; equal severities compare as 0, giving no order inside a severity.
            long thisValue = this.Severity == ProblemSeverity.Error ? 0 : 0x100000000;
            // other must not be null; a null argument throws here.
            long otherValue = other.Severity == ProblemSeverity.Error ? 0 : 0x100000000;
            if (thisValue == otherValue)
            {
                return 0;
            }

            // After the equality check this difference is never zero, so only -2^32 reaches this
            // branch.
            if (thisValue - otherValue <= 0)
            {
                return -1;
            }

            return 1;
        }
        #endregion
    }
}
