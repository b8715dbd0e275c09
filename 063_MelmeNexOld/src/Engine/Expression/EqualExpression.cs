using System;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;


namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Equal Expression, represents the Equal relational expression.
    /// b = (left == right)
    /// </summary>
    [Serializable]
    public class EqualExpression : BinaryExpression
    {
        private const uint SCHEMA_VERSION = 2;

        #region ctor
        //Default constructor for serialization
        public EqualExpression() : base() { }

        public EqualExpression(Expression left, Expression right) : this()
        {
            Left = left;
            Right = right; 
        }
        #endregion

        #region Properties

        public override uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(Version);
            }
        }

        internal override Type ValueType
        {
            get { return ms_valueType; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Equality is tested on string forms, so values of different types with the same text are
        /// equal.
        /// </summary>
        internal override object Evaluate(BaseWindowEventArgs args)
        {
            bool result = false;

            // A virtual root that is not being evaluated as root returns its temporal result
            // without evaluating operands or logging usage.
            if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
            {
                // Relational expressions that are roots of a temporally constrained assertion are only virtual roots.
                // When the virtual root is the child of a logical operator, it may be asked to Evaluate multiple times.
                // Therefore, we need to ensure it does not check+log the time constraints.  We only want to check the
                // time constraint when the logical operator asks us to evaluate for real (indicated by IsEvaluatingAsRoot
                // being true).  We *do* still need to be able to return our best guess for real-time feedback purposes
                // when the real-time operator tree is queried for evaluation.  This allows us to evaluate when the property
                // is queried without logging the event or updating the items added to the EventLog.  We also want to make
                // this value we return as best guess not internally cached so when logical operators pull on this information
                // multiple times before the actual round robin for a specific update, they are able to see real-time feedback.
                result = TestTemporalConstraints();
            }
            else
            {
                bool evaluationResult = false;

                object leftValue = Left.Evaluate(args);
                object rightValue = Right.Evaluate(args);

                // Null on either side gives false, even when both are null.
                if (leftValue != null && rightValue != null)
                {
                    // For example the int 5 and the string "5" both render as "5" and are equal.
                    evaluationResult = (leftValue.ToString() == rightValue.ToString());
                }

                // With a temporal constraint, only a true comparison is logged and counted toward
                // the threshold.
                if (HasTemporalConstraints)
                {
                    // If there is temporal constraint evaluate expression
                    if (evaluationResult)
                    {
                        LogUsage();
                        result = TestTemporalConstraints();
                    }
                }
                else
                {
                    result = evaluationResult;
                }
            }

            OnEvaluated(result, args);

            return result;
        }
        #endregion

        #region Data
        static EqualExpression()
        {
            ms_valueType = typeof(bool);
        }

        private static Type ms_valueType;
        #endregion
    }
}
