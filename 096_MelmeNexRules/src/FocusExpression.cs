/*
 * Tracks whether a focus window event has arrived and reports it as a boolean. ApplyUpdate sets
 * the stored flag, checks that the event arguments are FocusWindowEventArgs, logs usage and starts
 * evaluation from the root. Evaluate then returns the flag, or the result of the temporal
 * constraints when any exist. ResetTransientStates clears the flag for the next event.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
    [Serializable]
    public class FocusExpression : WindowExpression
    {
        static FocusExpression()
        {
            ms_valueType = typeof(bool);
            ms_eventArgsType = typeof(FocusWindowEventArgs);
        }

        public FocusExpression() : base() {}
        public FocusExpression(List<WindowIdentifier> windows)
        {
            this.WindowIdentifiers = windows;
        }

        #region Expression Overrides

        internal override object Evaluate(BaseRuleEventArg args)
        {
            if (this.HasTemporalConstraints)
            {
                // Current window event is active, evaluate associated temporal constraints
                m_value = this.TestTemporalConstraints();
            }

            this.OnEvaluated(m_value, args);
            return m_value;
        }

        public override uint Version { get; set; }

        #endregion Expression Overrides

        #region AdvisorExpression Overrides
        internal override Type ValueType
        {
            get
            {
                return ms_valueType;
            }
        }

        internal override void ResetTransientStates()
        {
            m_value = false;
        }

        internal override void ApplyUpdate(WindowEventKey key, EventArgs e)
        {
            m_value = true; // Current window event is active, mark indicator in case no temporal constraints
            this.ValidateEventArgs<FocusWindowEventArgs>(e);

            this.LogUsage();
            // e is passed on as BaseRuleEventArg, which is null when e is of another type.
            this.EvaluateRoot(e as BaseRuleEventArg);
        }
        #endregion AdvisorExpression Overrides

        #region WindowExpression Overrides
        protected override string WindowEventArgsName
        {
            get
            {
                return "FocusWindowEventArgs";
            }
        }

        protected override Type WindowEventArgsType
        {
            get
            {
                return ms_eventArgsType;
            }
        }
        #endregion #region WindowExpression Overrides

        private static Type ms_valueType;
        private static Type ms_eventArgsType;


        /// <summary>
        /// Stays false until ApplyUpdate runs, and goes back to false on ResetTransientStates.
        /// </summary>
        private bool m_value;
    }
}
