using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MelmeNex.Rules;
using MelmeNex.Core;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
    [Serializable]
    public class WindowSignalExpression : WindowExpression, IVariableSource
    {

        #region Constructor/Destructor

        /// <summary>
        /// The value type and the expected event args type are shared by every instance and set
        /// once before any use.
        /// </summary>
        static WindowSignalExpression()
        {
            ms_valueType = ms_boolType;
            ms_eventArgsType = typeof(WindowSignalEventArgs);
        }

        public WindowSignalExpression()
        {
        }

        public WindowSignalExpression(List<WindowIdentifier> windows, Filter signalFilter)
        {
            WindowIdentifiers = windows;
            SignalFilter = signalFilter;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the filter for Window Signals.
        ///   Filter is Keys or Common Descriptors for Window Signals
        /// </summary>
        public Filter SignalFilter { get; set; }

        #endregion
        /// <summary>
        /// Method, called when our event is received. Applies filters if any.
        /// </summary>
        internal override void ApplyUpdate(WindowEventKey key, EventArgs args)
        {
            // Validation runs before the "as" cast, so the cast cannot produce null unless
            // validation allows other types.
            ValidateEventArgs<WindowSignalEventArgs>(args);
            WindowSignalEventArgs wsea = args as WindowSignalEventArgs;
            // A null SignalFilter throws here; instances built with the parameterless constructor
            // need SignalFilter assigned before events arrive.
            if (SignalFilter.ApplyFilter(wsea.SignalID))
            {
                // The value becomes true only here and stays true until ResetTransientStates runs.
                m_value = true;
                LogUsage();

                // If a payload was passed in, set the variable. 
                if (wsea.Payload != null)
                {
                    SetVariable(wsea.Payload);
                }
                // The root is evaluated only when the signal passes the filter; other signals
                // change nothing.
                EvaluateRoot(wsea);
            }

        }

        /// <summary>
        /// Executes the window event signal by testing the temporal constraints on the event and 
        /// returning the resulting boolean value
        /// </summary>
        /// <param name="args">rule event args that triggered the evaluation of this event</param>
        /// <returns>true if the event can fire if the window is activated, false otherwise</returns>
        internal override object Evaluate(BaseRuleEventArg args)
        {
            if (HasTemporalConstraints)
            {
                // Temporal constraints can turn a received signal back to false; without
                // constraints, the last received value is returned.
                m_value = TestTemporalConstraints();
            }

            OnEvaluated(m_value, args);
            return m_value;
        }

        /// <summary>
        /// Resets value to false
        /// </summary>
        internal override void ResetTransientStates()
        {
            m_value = false;
        }

        /// <summary>
        /// Value for window event signal comes back as a boolean
        /// </summary>
        internal override Type ValueType
        {
            get
            {
                return ms_valueType;
            }
        }

        /// <summary>
        /// The value for window event signal is exposed to sub nodes
        /// via a call to the current event args that's been persisted
        /// in the moment
        /// </summary>
        protected override Type WindowEventArgsType
        {
            get
            {
                return ms_eventArgsType;
            }
        }

        /// <summary>
        /// Expected EventArgs in the current moment
        /// </summary>
        protected override string WindowEventArgsName
        {
            get
            {
                return "WindowSignalEventArgs";
            }
        }

        public override uint Version { get; set; }

        protected void SetVariable(object value)
        {
            RuleVariable rv = new RuleVariable();
            rv.Value = value;
            rv.VariableType = RuleVariableType.General;
            // Without a variable name the payload is dropped with a warning and the rule still
            // evaluates.
            if (string.IsNullOrEmpty(VariableName) )
            {
                AdvisorTraceSource.Instance.TraceWarning(string.Format("VariableName is not specified for WindowSignalExpression {0}", Key));
                return;
            }
            // This overwrites any earlier variable of the same name in the root's evaluation
            // context.
            Root.EvaluationContext.Variables[VariableName] = rv;
        }
        public string VariableName { get; set; }

        public bool VariableNamesDynamicallyGenerated { get { return false; } }

        #region Members
        private bool m_value;

        static private Type ms_valueType;
        static private Type ms_eventArgsType;

        #endregion

    }
}
