using System;
using System.Collections.Generic;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;

    /// <summary>
    /// the base class for all expression types that deal with Row and Column ids
    /// </summary>
    [Serializable]
    public class BaseGridExpression : WindowExpression
    {
        /// <summary>
        /// These statics are shared with every derived class that does not hide them; a derived
        /// static constructor that assigns them changes the value seen by BaseGridExpression too.
        /// </summary>
        protected static Type ms_valueType;
        protected static Type ms_eventArgsType;
        protected object m_value = null;
        protected List<object> m_currentRowData = null;
        protected List<string> m_columnHeadings = null;

        static BaseGridExpression()
        {
            ms_valueType = typeof(object);
            ms_eventArgsType = typeof(GridEventArgs);
        }
        #region Constructors

        /// <summary>
        /// constructs a new BaseGridExpression
        /// </summary>
        public BaseGridExpression()
        {
            m_currentRowData = new List<object>();
            m_columnHeadings = new List<string>();
        }
        #endregion
        /// <summary>
        /// the column name that this expressions is restricted to.
        /// may be null or empty to indicate it applies to all columns
        /// </summary>
        public string ColumnName
        { get; set; }

        /// <summary>
        /// sets up the collections to hold the grid values. will not be
        /// available to the expression if the grid context is incomplete.
        /// </summary>
        /// <param name="args">The grid event args that were the source of the rule</param>
        protected void PopulateGridValues(GridEventArgs args)
        {
            if (ValidateGridEventArgs(args))
            {
                m_currentRowData.Clear();
                m_columnHeadings.Clear();
                // Only the first row is kept; any further rows in args.data are ignored.
                m_currentRowData.AddRange(args.data[0]);
                m_columnHeadings.AddRange(args.columnHeadings);
            }
        }

        /// <summary>
        /// resets the state of the expression. must reevaluate the grid event if
        /// you want the grid API variables to be accessible
        /// </summary>
        protected void ClearGridValues()
        {
            m_currentRowData.Clear();
            m_columnHeadings.Clear();
        }

        /// <summary>
        /// validates the event args
        /// </summary>
        /// <param name="args">the BaseGridEventArgs to validate</param>
        /// <returns>whether the results were valid</returns>
        private bool ValidateGridEventArgs(GridEventArgs args)
        {
            bool valid = true;
            // An event with no rows leaves the previous row data and headings in place rather than
            // clearing them.
            if (args.data.Count < 1)
            {
                valid = false;
            }
            else if (string.IsNullOrEmpty(args.currentColumn))
            {
                // When no current column is named, each heading must line up with a cell of the
                // first row; a count mismatch rejects the event. With a current column set, the
                // lengths are not compared.
                if (args.columnHeadings.Length != args.data[0].Length)
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// the core evaluation logic for the expression
        /// </summary>
        /// <param name="args">the event that initiated the rule check</param>
        /// <returns>the result of the expression</returns>
        internal override object Evaluate(BaseRuleEventArg args)
        {
            // Only derived grid expressions can be evaluated; this base always throws.
            throw new System.InvalidOperationException("BaseGridExpression should not be directly implemented.  Please use one of the derived expressions.");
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
        /// called when the root element in the CallStack is evaluated
        /// </summary>
        internal override void ResetTransientStates()
        {
            // Clearing here means grid values are available only between ApplyUpdate and the next
            // root reset.
            ClearGridValues();
        }

        /// <summary>
        /// used to handle activity related to window events
        /// </summary>
        /// <param name="key">the event key from the dispatch center</param>
        /// <param name="e">the event args</param>
        internal override void ApplyUpdate(WindowEventKey key, EventArgs e)
        {
            // Values are copied from the event before the root is evaluated, so sub-expressions
            // read this event's row during that evaluation.
            ValidateEventArgs<GridEventArgs>(e);
            LogUsage();
            GridEventArgs gridArgs = e as GridEventArgs;
            PopulateGridValues(gridArgs);
            EvaluateRoot(gridArgs);
        }

        protected override string WindowEventArgsName
        {
            get { return "GridEventArgs"; }
        }

        protected override Type WindowEventArgsType
        {
            get { return ms_eventArgsType; }
        }
    }
}
