/*
 * Rule expression that becomes true when a grid reports a value change in the column it watches,
 * and publishes the changed row to the rule's evaluation context as a dictionary variable.
 * ApplyUpdate sets the value, fills the grid values, stores the variable, logs usage and then asks
 * the root to evaluate, so the root sees the new row. Evaluate reports the stored value unless
 * temporal constraints replace it, and ResetTransientStates clears it back to false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Schema;
using System.Xml.Serialization;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    [Serializable]
    public class CellValueChangedExpression : BaseGridExpression, IVariableSource
    {
        private const UInt32 SCHEMA_VERSION = 2;

        static CellValueChangedExpression()
        {
            ms_valueType = ms_boolType;
            ms_eventArgsType = typeof(CellValueChangedEventArgs);
        }

        public CellValueChangedExpression() { }

        public CellValueChangedExpression(List<WindowIdentifier> windows)
            : this()
        {
            WindowIdentifiers = windows;
        }

        internal override object Evaluate(BaseWindowEventArgs args)
        {
            if (HasTemporalConstraints)
            {
                m_value = TestTemporalConstraints();
            }

            OnEvaluated(m_value, args);

            return m_value;
        }

        internal override void ResetTransientStates()
        {
            base.ResetTransientStates();
            m_value = false;
        }

        internal override void ApplyUpdate(WindowEventKey key, EventArgs e)
        {
            ValidateEventArgs<CellValueChangedEventArgs>(e);

            CellValueChangedEventArgs args = e as CellValueChangedEventArgs;

            // Uses plain string equality, so a change in any other column, or in a column whose
            // name differs only in case, leaves the expression untouched.
            if (this.ColumnName == args.currentColumn)
            {
                m_value = true;

                PopulateGridValues(args);

                SetVariable();

                LogUsage();

                EvaluateRoot(args);
            }
        }

        public string VariableName { get; set; }

        protected void SetVariable()
        {
            Dictionary<string, object> vars = new Dictionary<string, object>();
            // Keys are lower-cased headings paired by index with the row's cells. For example,
            // headings Name and Qty with row A, 3 give name mapped to A and qty mapped to 3.
            // Headings that are equal apart from case keep the last cell.
            for (int i = 0; i < m_columnHeadings.Count; i++)
            {
                vars[this.m_columnHeadings[i].ToLower()] = this.m_currentRowData[i];
            }

            RuleVariable item = new RuleVariable();
            item.Value = vars;
            item.VariableType = RuleVariableType.IDictionary;

            if (string.IsNullOrEmpty(this.VariableName))
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.WARNING, string.Format("VariableName is not specified for CellValueChanged expression {0}", Key));
                return;
            }
            this.Root.EvaluationContext.Variables[this.VariableName] = item;
        }
    }
}
