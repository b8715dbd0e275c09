/*
 * Rule expression that becomes true when a watched window receives focus. ApplyUpdate sets the
 * flag, checks the event data, logs usage and evaluates the root, and Evaluate reports the flag to
 * OnEvaluated and returns it. When temporal constraints exist, their test result replaces the flag
 * during Evaluate, and ResetTransientStates clears it to false.
 */
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelmeNex.Old.Engine.Expression
{
    [Serializable]
    public class FocusExpression : WindowExpression
    {
        private const UInt32 SCHEMA_VERSION = 2;
        private static Type ms_valueType;
        private static Type ms_eventArgsType;
        private bool m_value;

        static FocusExpression()
        {
            ms_valueType = typeof(bool);
            ms_eventArgsType = typeof(FocusWindowEventArgs);
        }
        public FocusExpression() { }
        public FocusExpression(List<WindowIdentifier> windows)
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

        public override UInt32 Version
        {
            get { return SCHEMA_VERSION; }
            // The setter only validates: version 2 passes silently, any other value throws, and
            // the getter keeps returning the constant.
            set
            {
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        internal override Type ValueType
        {
            get { return ms_valueType; }
        }

        internal override void ResetTransientStates()
        {
            m_value = false;
        }

        internal override void ApplyUpdate(WindowEventKey key, EventArgs e)
        {
            m_value = true;

            ValidateEventArgs<FocusWindowEventArgs>(e);

            LogUsage();

            // The root is evaluated last, after the flag is set, so its evaluation sees this
            // expression as true.
            EvaluateRoot(e as BaseWindowEventArgs);
        }
        protected override string WindowEventArgsName
        {
            get { return "FocusWindowEventArgs"; }
        }

        protected override Type WindowEventArgsType
        {
            get { return ms_eventArgsType; }
        }
    }

}
