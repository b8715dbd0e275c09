using System;
using MelmeNex.Core;
using MelmeNex.Shared.Logging;


namespace MelmeNex.Rules
{
    /// <summary> 
    /// Create the UIElement portion of a UIElementInvoked expression type.
    /// The UI element needs the name of the element and a boolean that is
    /// referenced when evaluating the "Link".
    /// </summary>
    [Serializable]
    public class UIElementInvokedExpression : WindowExpression
    {
        /// <summary>
        /// The static type fields are reassigned by every constructor, so all instances share these
        /// same values.
        /// </summary>
        public UIElementInvokedExpression()
        {
            ms_valueType     = typeof(Boolean);
            ms_eventArgsType = typeof(UIElementInvokedEventArgs);
            m_value          = false;
        }


        #region Overrides

        public override uint Version { get; set; }

        /// <summary>
        /// With temporal constraints the result is recomputed from the event window on every
        /// evaluation. Without them it stays true from the last invoke until ResetTransientStates.
        /// </summary>
        internal override object Evaluate(BaseRuleEventArg args)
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
            get { return ms_valueType; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reset the expression's internal bool if this object needs to
        /// be evaluated in a temporal manner.
        /// </summary>
        internal override void ResetTransientStates()
        {
            // Clears the latched "invoked" flag so that a later evaluation does not see an earlier
            // click.
            m_value = false;
        }
        
        /// <summary>
        /// When a UIElement Invoked Event occurs, it notifys of the event;
        /// sets the internal bool and evaluates the root expression.
        /// </summary>
        /// <param name="key">Key of the window event</param>
        /// <param name="e">EventArg from a Invoked event</param>
        internal override void ApplyUpdate(WindowEventKey key, EventArgs e)
        {
            // Set before validation, so if ValidateEventArgs throws, the flag is still left true.
            m_value = true;

            ValidateEventArgs<UIElementInvokedEventArgs>(e);

            LogUsage();

            UIElementInvokedEventArgs args = e as UIElementInvokedEventArgs;
            // The cast yields null when e is not UIElementInvokedEventArgs; EvaluateRoot then
            // receives null.
            EvaluateRoot(args);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get the name of the expected eventArgs for a UIElementInvoked UIElement.
        /// </summary>
        protected override string WindowEventArgsName 
        { 
            get { return "UIElementInvokedEventArgs"; } 
        }

        /// <summary>
        /// Get the Type of the expected eventArgs for a UIElementInvoked UIElement.
        /// </summary>
        protected override Type WindowEventArgsType 
        {
            get { return ms_eventArgsType; }
        }
        #endregion

        #region Fields
        /// <summary> The result of evaluating this relational statement; set true when the invoked event is applied. </summary>
        private     bool    m_value;

        /// <summary> the evaluated type of this expression </summary>
        private static Type ms_valueType;

        private static Type ms_eventArgsType;
        #endregion
    }
}
