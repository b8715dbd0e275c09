using System;

namespace MelmeNex.Rules
{
    /// <summary>
    /// Constant Expression
    /// </summary>
    [Serializable]
    public class ConstantExpression : Expression
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ConstantExpression() 
            : base() 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value"></param>
        public ConstantExpression(object value) 
            : base() 
        {
            this.Value = value;
            // A null constant reports object as its type. The parameterless constructor leaves
            // ValueType null, and setting Value later does not update it.
            this.m_valueType = value == null ? typeof(object) : value.GetType();
        }
        #endregion

        #region Expression Overrides

        /// <summary>
        /// Version
        /// </summary>
        public override uint Version { get; set; }

        /// <summary>
        /// The value of this constant
        /// </summary>
        public Object Value { get; set; }

        internal override Object Evaluate(BaseRuleEventArg args)
        {
            Object val = this.Value;
            OnEvaluated(val, null);
            return val;
        }

        private System.Type m_valueType;

        /// <summary>
        /// The value type of this expression, as set from the constant's value.
        /// </summary>
        internal override Type ValueType
        {
            get { return m_valueType;}
        }
        #endregion
    }
}
