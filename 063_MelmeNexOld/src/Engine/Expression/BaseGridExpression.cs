using System;
using System.Collections.Generic;

using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Represent all expressions that have to deal with grids.
    /// </summary>
    [Serializable]
    public class BaseGridExpression : WindowExpression
    {
        private const uint SCHEMA_VERSION = 2;

        #region ctor
        /// <summary>
        /// Value type object and grid event args are shared by all derived grid expressions through
        /// these static fields.
        /// </summary>
        static BaseGridExpression()
        {
            ms_valueType = typeof(object);
            ms_eventArgsType = typeof(GridEventArgs);
        }

        /// <summary>
        /// Constructor for Expression.
        /// </summary>
        public BaseGridExpression() : base() 
        {
            m_currentRowData = new List<object>();
            m_columnHeadings = new List<string>();
        }
        #endregion

        #region Properties

        public string ColumnName
        {
            get;
            set;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Update the results.
        /// </summary>
        protected void PopulateGridValues(GridEventArgs args)
        {
            // Invalid args leave the previous row and headings in place rather than clearing them.
            if (ValidateGridEventArgs(args))
            {
                m_currentRowData.Clear();
                m_columnHeadings.Clear();
                // Only the first row of the update is kept.
                m_currentRowData.AddRange(args.data[0]);
                m_columnHeadings.AddRange(args.columnHeadings);

            }
        }

        /// <summary>
        /// Clear the original values.  This is called when we get the discard command.
        /// </summary>
        protected void ClearGridValues()
        {
            m_currentRowData.Clear();
            m_columnHeadings.Clear();
        }

        /// <summary>
        /// Validate the arguments 
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool ValidateGridEventArgs(GridEventArgs args)
        {
            bool isValid = true;

            // An update without rows is rejected.
            if (args.data.Count < 1)
            {
                isValid = false;
            }
            // If this was caused by a specific column, the column and value should equal...
            else if (string.IsNullOrEmpty(args.currentColumn))
            {
                if (args.columnHeadings.Length != args.data[0].Length)
                {
                    isValid = false;
                }
            }
            
            return isValid;
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Derived grid expressions must override this; this base always throws.
        /// </summary>
        internal override object Evaluate(BaseWindowEventArgs args)
        {
            throw new InvalidOperationException("BaseGridExpression should not be directly implemented.  Please use one of the derived expressions.");
        }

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

        internal override Type ValueType
        {
            get { return ms_valueType; }
        }

        /// <summary>
        /// Handles the discard message, allowing us to revert any temporary state changes we've made during
        /// Evaluations.
        /// </summary>
        internal override void ResetTransientStates()
        {
            ClearGridValues();
        }

        internal override void ApplyUpdate(WindowEventKey key, EventArgs e)
        {
            // Validation comes first so LogUsage is never recorded for arguments of the wrong
            // type.
            ValidateEventArgs<GridEventArgs>(e);

            // If this expression can evaluate, log that we can so it can
            // participate in temporal count.
            LogUsage();

            GridEventArgs args = e as GridEventArgs;
            // The row must be stored before EvaluateRoot so derived expressions read the new
            // values.
            PopulateGridValues(args);
            EvaluateRoot(args);
        }

        protected override string WindowEventArgsName
        {
            get { return "GridEventArgs"; }
        }

        protected override Type WindowEventArgsType
        {
            get { return ms_eventArgsType; }
        }

        #endregion

        #region Data
        protected static Type ms_valueType;
        protected static Type ms_eventArgsType;
        // Used to cache the grid values.
        protected object m_value;
        // Used to save the updated row information
        protected List<object> m_currentRowData;
        // Used to save the updated header information.
        protected List<string> m_columnHeadings;
        #endregion
    }
}
