/*
 * Boolean window expression for named signals. When a WindowSignalEventArgs update passes
 * SignalFilter, it sets its flag, stores any payload in the root context under VariableName, and
 * triggers root evaluation. ValueOfExpression can later read that variable by the same name. The
 * flag stays set until ResetTransientStates clears it, and Evaluate may replace it with the
 * temporal-constraint result.
 */
using System;
using System.Collections.Generic;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    [Serializable()]
    public class WindowSignalExpression : WindowExpression, IVariableSource
    {
        private const uint SCHEMA_VERSION = 2;

        public WindowSignalExpression()
        {
        }

        /// <summary>
        /// Sets the targeted windows and the filter in one step; the list is assigned directly, not
        /// copied.
        /// </summary>
        public WindowSignalExpression(List<WindowIdentifier> windows, Filter signalFilter)
        {
            this.WindowIdentifiers = windows;
            this.SignalFilter = signalFilter;
        }

        public Filter SignalFilter { get; set; }

        internal override void ApplyUpdate(WindowEventKey key, EventArgs args)
        {
            ValidateEventArgs<WindowSignalEventArgs>(args);
            WindowSignalEventArgs evtArgs = args as WindowSignalEventArgs;

            // A signal that the filter rejects leaves the flag, the variables and the root
            // untouched.
            if (SignalFilter.ApplyFilter(evtArgs.SignalID))
            {
                m_value = true;
                LogUsage();

                // The variable is written before EvaluateRoot so expressions under the root can
                // read the payload in the same pass.
                if (evtArgs.Payload != null)
                {
                    SetVariable(evtArgs.Payload);
                }

                EvaluateRoot(evtArgs);
            }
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
            m_value = false;
        }

        protected override string WindowEventArgsName
        { 
            get 
            {
                return "WindowSignalEventArgs"; 
            }
        }

        protected override Type WindowEventArgsType 
        { 
            get 
            {
                return ms_eventArgsType; 
            }
        }
        
        internal override Type ValueType
        {
            get
            {
                return ms_valueType;
            }
        }

        public override uint Version
        {
            get
            {
                return SCHEMA_VERSION;
            }
            set
            {
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(Version);
                }
            }
        }

        /// <summary>
        /// The value is stored with type Unknown, so ValueOfExpression's FieldIndex and FieldName
        /// lookups return null for it; only the whole value can be read.
        /// </summary>
        protected void SetVariable(object value)
        {
            RuleVariable ruleVar = new RuleVariable();
            ruleVar.Value = value;
            ruleVar.VariableType = RuleVariableType.Unknown;
            
            if (string.IsNullOrEmpty(VariableName))
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("VariableName is not specified for WindowSignalExpression {0}", this.Key));
            }
            else
            {
                // The latest payload overwrites any existing variable with the same name.
                Root.EvaluationContext.Variables[VariableName] = ruleVar;
            }
        }

        public string VariableName { get; set; } 
        
        /// <summary>
        /// The type fields are set once, before any instance is created or any static member is
        /// used.
        /// </summary>
        static WindowSignalExpression()
        {
            ms_valueType = Expression.ms_boolType;
            ms_eventArgsType = typeof(WindowSignalEventArgs);
        }

        private static Type ms_valueType;

        private static Type ms_eventArgsType;

        private bool m_value;
    }
}
