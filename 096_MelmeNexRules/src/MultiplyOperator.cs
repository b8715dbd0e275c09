using System;
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
	using MelmeNex.Core;

	/// <summary>
	/// application of the MULTIPLY binary expression operator
	/// </summary>
	[Serializable]
    public class MultiplyOperator : BinaryExpression
	{
        static MultiplyOperator()
        {
            // Multiply reports double, matching what Evaluate returns.
            ms_valueType = typeof(double);
        }

        /// <summary>
        /// default constructor needed for xml serialization
        /// </summary>
        public MultiplyOperator()
            : base()
        {
        }

        /// <summary>
        /// creates a multiply expression given 2 sub expressions
        /// </summary>
        /// <param name="left">the left sub expression</param>
        /// <param name="right">the right sub expression</param>
        public MultiplyOperator(Expression left, Expression right)
        {
            Left = left;
            Right = right;
        }

        public override uint Version { get; set; }

        /// <summary>
        /// used to determine if the expression is evaluating as a root or sub-expression
        /// </summary>
        internal override Type ValueType
        {
            get { return ms_valueType; }
        }

	    /// <summary>
		/// evaluation logic for a multiply operator
		/// </summary>
		/// <param name="args">the event which triggered this evaluation</param>
		/// <returns>the result of the evaluation</returns>
        internal override object Evaluate(BaseRuleEventArg args)
		{

            object leftvalue = Left.Evaluate(args);
            object rightvalue = Right.Evaluate(args);

            //set the result of the evaluation to a double
            //to avoid Type compatibility issues between numeric types
            //when the statement is evaluated.
            Double left = Convert.ToDouble(leftvalue);
            // Both sides become doubles, e.g. 3 × 2.5 gives 7.5; null converts to 0, and a
            // non-numeric string throws FormatException.
            Double right = Convert.ToDouble(rightvalue);

            double result = left * right;

            OnEvaluated(result, args);
            return result;
		}
        private static Type ms_valueType;
    }
}
