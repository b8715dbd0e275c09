using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using MelmeNex.Core;
using MelmeNex.Shared.Logging;
using MelmeNex.Rules;

namespace MelmeNex.Rules
{
  /// <summary>
  /// A root expression that specifically look for cell value change event from a window identifier
  /// </summary>
  [Serializable]
  public class CellValueChangedExpression : BaseGridExpression, IVariableSource
  {
    // ms_valueType set in static ctor.
    static CellValueChangedExpression()
    {
      // The value type is shared through base-class statics, so this expression reports bool like
      // the other change expressions.
      ms_valueType = ms_boolType;
      ms_eventArgsType = typeof(CellValueChangedEventArgs);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public CellValueChangedExpression()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="windows"></param>
    public CellValueChangedExpression(List<WindowIdentifier> windows)
      : this()
    {
      WindowIdentifiers = windows;
    }

    /// <summary>
    /// Evalutes this expression. Evaluation of this expression causes the expression
    /// to return a boolean value. 
    /// </summary>
    /// <returns>Yields bool</returns>
    internal override object Evaluate(BaseRuleEventArg args)
    {
      //If we have temoral constraints, return the temporal value
      //If we don't set the value to false, return the value
      //In Temporal case, don't set it to false so that it gets it value
      //from the previous state
      if (HasTemporalConstraints)
      {
        // Without temporal constraints m_value is left as ApplyUpdate set it, so a change stays
        // true until ResetTransientStates clears it.
        m_value = TestTemporalConstraints();
      }

      OnEvaluated(m_value, args);
      return m_value;
    }

    /// <summary>
    /// Clears the flag after a pass so that a change event counts only for the evaluation it
    /// triggered.
    /// </summary>
    internal override void ResetTransientStates()
    {
      base.ResetTransientStates();
      m_value = false;
    }

    /// <summary>
    /// Determines if the value of the watched column has changed
    /// </summary>
    /// <param name="key"></param>
    /// <param name="e"></param>
    internal override void ApplyUpdate(WindowEventKey key, System.EventArgs e)
    {
      ValidateEventArgs<CellValueChangedEventArgs>(e);
      CellValueChangedEventArgs args = e as CellValueChangedEventArgs;
      // Only a change in the watched column matters; edits to other columns of the grid are
      // ignored and leave m_value untouched.
      if (ColumnName == (args.currentColumn))
      {
        m_value = true;
        // Grid values must be populated before SetVariable, which reads m_columnHeadings and
        // m_currentRowData.
        PopulateGridValues(args);
        SetVariable();
        LogUsage();
        // The root is evaluated last so that conditions reading the variable see this row's data.
        EvaluateRoot(args);
      }
    }

    protected void SetVariable()
    {
      Dictionary<string, Object> rowData = new Dictionary<string, object>();
      for (var i = 0; i < m_columnHeadings.Count; i++) 
      {          
        // Keys are lower-cased, so a heading "Amount" is stored as "amount", and two headings
        // differing only in case keep the later column's value.
        rowData[m_columnHeadings[i].ToLower()] = m_currentRowData[i];
      }

      RuleVariable var = new RuleVariable();
      var.Value = rowData;
      var.VariableType = RuleVariableType.Table;

      // A missing name only logs a warning; the expression still turns true and the root is still
      // evaluated.
      if(String.IsNullOrEmpty(VariableName))
      {
        AdvisorTraceSource.Instance.TraceWarning(String.Format("VariableName is not specified for CellValueChanged expression {0}", Key));
      }
      else
      {
        Root.EvaluationContext.Variables[VariableName] = var;
      }
    }

    #region Serialization Members

    /// <summary>
    /// Variable name.
    /// </summary>
    public string VariableName
    {
      get;
      set;
    }

    /// <summary>
    /// As of V72 we support variable names that are calculated by an expression. A CellValueChanged variable
    /// will not be based on an expression, so we always return false.
    /// </summary>
    public bool VariableNamesDynamicallyGenerated
    {
      get
      {
        // Always false because the variable name is fixed by VariableName and never computed.
        return false;
      }
    }

    #endregion
  }

}
