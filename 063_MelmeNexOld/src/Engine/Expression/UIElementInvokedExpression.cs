/*
 * Boolean window expression that becomes true when a UI element invocation update arrives for its
 * key, and then asks the root to re-evaluate. The flag stays true until ResetTransientStates
 * clears it. Evaluate may replace the flag with the temporal-constraint result before it raises
 * Evaluated.
 */
namespace MelmeNex.Old.Engine.Expression
{
    using System;

    using MelmeNex.Old.Interfaces;

    [Serializable]
    public class UIElementInvokedExpression : WindowExpression
    {
        private const uint SCHEMA_VERSION = 2;

        private bool m_value;

        private static Type ms_valueType;

        private static Type ms_eventArgsType;

        /// <summary>
        /// The constructor fills the shared static type fields, so ValueType and
        /// WindowEventArgsType return null until at least one instance has been built.
        /// </summary>
        public UIElementInvokedExpression()
        {
            ms_valueType = typeof(bool);
            ms_eventArgsType = typeof(UIElementInvokedEventArgs);
        }

        public override uint Version
        {
            get
            {
                return SCHEMA_VERSION;
            }
            set
            {
                // the following will one day let me maintain backward compatibility
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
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
            // The flag is set before the root evaluates, so that pass reads true from this
            // expression.
            m_value = true;

            ValidateEventArgs<UIElementInvokedEventArgs>(e);
            LogUsage();

            // pass the event arg to the root, since the data might not be available in
            // EvaluationContext
            UIElementInvokedEventArgs args = e as UIElementInvokedEventArgs;
            // The triggering args are passed on so the root can use data that may not be in its
            // EvaluationContext.
            EvaluateRoot(args);
        }

        protected override string WindowEventArgsName { get { return "UIElementInvokedEventArgs"; } }

        protected override Type WindowEventArgsType { get { return ms_eventArgsType; } }
    }
}
