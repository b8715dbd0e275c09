using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;

    /// <summary>
    /// the base of expressions that react to window events
    /// </summary>
    [Serializable]
    public abstract class WindowExpression : Expression
    {
        #region Constructor

        /// <summary>
        /// creates a new window expression
        /// </summary>
        protected WindowExpression()
        {
            // The backing dictionary and identifier list are made here so the WindowExpressions
            // getter can compare their counts without a null check.
            WindowExpressions = new Dictionary<WindowEventKey, HashSet<Expression>>();
            WindowIdentifiers = new List<WindowIdentifier>();
        }
        #endregion

        /// <summary>
        /// the List of windows that this expression gets evaluated on.
        /// </summary>
        public virtual List<WindowIdentifier> WindowIdentifiers { get; set; }

        /// <summary>
        /// the name of the type of event args that this expression is triggered by
        /// </summary>
        protected virtual string WindowEventArgsName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// validates that the event description is the expected type
        /// </summary>
        protected virtual void ValidateEventArgs<T>(EventArgs args)
        { }

        /// <summary>
        /// returns true if this expression applies to the given window
        /// </summary>
        /// <param name="window">the window in question</param>
        /// <returns>true if this expression applies to the window</returns>
        protected bool AppliesToWindow(WindowIdentifier window)
        {
            // With no identifiers listed, the expression applies only to WindowIdentifier.Empty,
            // not to every window.
            return WindowIdentifiers.Count > 0
                ? WindowIdentifiers.Contains(window)
                : window == WindowIdentifier.Empty;
        }

        /// <summary>
        /// add a window expression event key for each window in WindowIdentifiers
        /// </summary>
        protected override void AddWindowExpressionKeys()
        {
            foreach (WindowIdentifier id in WindowIdentifiers)
            {
                // One key per listed window, each paired with this expression's event args type.
                AddWindowExpressionKey(new WindowEventKey(id, WindowEventArgsType));
            }
        }

        /// <summary>
        /// the dictionary of window expressions that are keyed by WindowEventKeys
        /// </summary>
        [XmlIgnore]
        internal override Dictionary<WindowEventKey, HashSet<Expression>> WindowExpressions
        {
            get
            {
                // Keys are rebuilt lazily whenever the cached key count differs from the
                // identifier count, so windows added after construction still get keys on the next
                // read.
                if (m_windowExpressions.Count != WindowIdentifiers.Count)
                {
                    AddWindowExpressionKeys();
                }
                return m_windowExpressions;
            }
        }

        /// <summary>
        /// type of argument that triggers this expression
        /// </summary>
        protected abstract Type WindowEventArgsType { get; }
    }
}
