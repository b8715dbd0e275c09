using System;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Expression to represent constant value.
    /// </summary>
    [Serializable]
    public class ConstantExpression : Expression
    {
        /// <summary>
        /// Deserialization rejects any version other than this one.
        /// </summary>
        private const uint SCHEMA_VERSION = 2;

        /// <summary>
        /// Type of the value represented in this constant expression.
        /// </summary>
        private Type m_valueType;

        /// <summary>
        /// Default constructor for serialization.
        /// </summary>
        public ConstantExpression() : base()
        {        }

        /// <summary>
        /// Constructor for this expression.
        /// </summary>
        public ConstantExpression(object value) : base()
        {
            Value = value;
            // A null value records object as its type, so ValueType is never null for instances
            // built with this constructor.
            m_valueType = (value == null) ? typeof(object) : value.GetType();
        }

        #region Properties

        /// <summary>
        /// Current version of this class.
        /// </summary>
        public override uint Version
        {
            get
            {
                return SCHEMA_VERSION;
            }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(Version);
            }
        }

        /// <summary>
        /// Value of this constant expression.
        /// </summary>
        public object Value { get; set; }
        #endregion

        #region Overrides

        internal override object Evaluate(BaseWindowEventArgs args)
        {
            object value = Value;
            // Constants pass null rather than the incoming args to OnEvaluated.
            OnEvaluated(value, null);
            return value;
        }

        internal override Type ValueType
        {
            get { return m_valueType; }
        }

        #endregion
    }
}
