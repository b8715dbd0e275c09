using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using MelmeNex.Core;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
  /// <summary>
  /// A root expression which specifically looks for a value change event from a window identifeir
  /// </summary>
  [Serializable]
  public class ControlValueChangedExpression : WindowExpression, IVariableSource
  {
    bool m_value;

    private static Type ms_valueType;
    private static Type ms_eventArgsType;

    object m_currentValue = null;

    static ControlValueChangedExpression()
    {
      ms_valueType = typeof(bool);
      ms_eventArgsType = typeof(ValueChangedEventArgs);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ControlValueChangedExpression()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="windows"></param>
    public ControlValueChangedExpression(List<WindowIdentifier> windows)
    {
      WindowIdentifiers = windows;
    }

    /// <summary>
    /// The version of the expression when it was authored.
    /// </summary>
    public override uint Version
    {
      get; set;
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
        // As in the grid case, without temporal constraints the flag set by ApplyUpdate is
        // returned as is.
        m_value = TestTemporalConstraints();
      }

      OnEvaluated(m_value, args);
      return m_value;
    }

    internal override Type ValueType
    {
      get { return ms_valueType; }
    }

    internal override void ResetTransientStates()
    {
      // Unlike the grid expression, the base reset is not called here; only the flag is cleared.
      m_value = false;
    }

    internal override void ApplyUpdate(WindowEventKey key, System.EventArgs e)
    {
      // The flag is set before validation and before any exception below, so it stays true even if
      // selecting the variable value throws.
      m_value = true;
      ValidateEventArgs<ValueChangedEventArgs>(e);
      LogUsage();
      ValueChangedEventArgs args = e as ValueChangedEventArgs;
      // An empty VariableContent means the control gives no value through the event args, so the
      // value comes from the SAM one default instead.
      if (string.IsNullOrEmpty(VariableContent) == false)
      {
        switch (VariableContent)
        {
          case "OldValue":
            m_currentValue = args.PreValue;
            break;
          case "CurrentValue":
            m_currentValue = args.CurrentValue;
            break;
          case "OldIndex":
            m_currentValue = args.PreIndex;
            break;
          case "CurrentIndex":
            m_currentValue = args.CurrentIndex;
            break;
          default:
            AdvisorTraceSource.Instance.TraceWarning(String.Format("VariableContent is specified but does not match an expected value for ControlValueChanged expression {0}", Key));
            // An unrecognised content name throws rather than storing a guessed value; the match
            // is case sensitive.
            throw new InvalidOperationException("The variable value can not be selected from the value provided."); 
        }
        // A null here means the control does not fill the chosen field, for example a control that
        // gives no index.
        if (m_currentValue == null)
        {
          AdvisorTraceSource.Instance.TraceWarning(String.Format("VariableContent is specified but does not seem to be supported by this control for ControlValueChanged expression {0}", Key));
          throw new InvalidOperationException("The variable value can not be selected from the value provided because this control does not support this variable content.");
        }
      }
      else
      {
        m_currentValue = GetSAMOneArgumentValue(args);
      }
      SetVariable();
      // SetVariable runs before the root is evaluated so conditions read the new value.
      EvaluateRoot(args);
    }

    /// <summary>
    /// Reads the given SAM one timing arguments to retrieve the current value
    /// based on the value provided.
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private object GetSAMOneArgumentValue(ValueChangedEventArgs args)
    {
      object value;

      //SAM 1.0 notifies us of changes only when the has been some sort of change...
      //BUT it does not tell us the VALUE taht was changed.  Here we look to see if
      //the default value has been uniquely set by the sam control
      if (args.SAMOneDefault != null)
      {
        value = args.SAMOneDefault;
      }
      else
      {
        // With no default there is no value to store, so the update fails instead of storing null.
        throw new NotImplementedException("The default value was not provided for a SAM 1.0 control value provider.");
      }

      return value;
    }

    /// <summary>
    /// The window event args name
    /// </summary>
    protected override string WindowEventArgsName
    {
      get { return "ValueChangedEventArgs"; }
    }

    /// <summary>
    /// The window event args type
    /// </summary>
    protected override Type WindowEventArgsType
    {
      get { return ms_eventArgsType; }
    }

    /// <summary>
    /// Variable content
    /// </summary>
    public string VariableContent { get; set; }

    /// <summary>
    /// Variable name.
    /// </summary>
    public string VariableName { get; set; }

    /// <summary>
    /// As of V72 we support variable names that are calculated by an expression. A ControlValueChange variable
    /// will not be based on an expression, so we always return false.
    /// </summary>
    public bool VariableNamesDynamicallyGenerated
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Sets the variable content for this expression.
    /// </summary>
    protected void SetVariable()
    {
      var var = new RuleVariable();
      var.Value = m_currentValue;
      var.VariableType = RuleVariableType.Control;
      // A missing name logs a warning only; evaluation of the root still goes ahead.
      if (string.IsNullOrEmpty(VariableName))
      {
        AdvisorTraceSource.Instance.TraceWarning(String.Format("VariableName is not specified for ControlValueChanged expression {0}", Key));
      }
      else
      {
        Root.EvaluationContext.Variables[VariableName] = var;
      }
    }
  }

}
