/*
 * Abstract base for expressions driven by window events. Each targeted WindowIdentifier is paired
 * with the subclass's event-args type to form a WindowEventKey, and those keys fill the
 * WindowExpressions map. Whenever the map's size stops matching the identifier count, the keys are
 * added again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.Engine.Expression 
{
    [Serializable()]
    public abstract class WindowExpression : Expression 
    {
        #region Protected Members 
        protected WindowExpression()
        {
            this.WindowExpressions = new Dictionary<WindowEventKey, HashSet<Expression>>();
            this.WindowIdentifiers = new List<WindowIdentifier>();
        }

        protected abstract Type WindowEventArgsType { get; }
        #endregion

        #region Public Members 
        public virtual List<WindowIdentifier> WindowIdentifiers { get; set; }
        
        #endregion

        #region Protected Methods

        /// <summary>
        /// Subclasses override this; reading it on a subclass that does not throws
        /// NotImplementedException.
        /// </summary>
        protected virtual string WindowEventArgsName
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        
        protected virtual void ValidateEventArgs<T>(EventArgs args)
        {
        }

        protected virtual void OnWindowChanged()
        {
            AddWindowExpressionKeys();
            ResetTransientStates();
        }

        /// <summary>
        /// An empty identifier list means the expression targets all windows, and in that case only
        /// WindowIdentifier.Empty matches.
        /// </summary>
        protected bool AppliesToWindow(WindowIdentifier window)
        {
            // Expression is either targeted at a specific window, or at all windows

            return WindowIdentifiers.Count > 0 ?
                WindowIdentifiers.Contains(window) :
                window == WindowIdentifier.Empty;
        }

        protected override void AddWindowExpressionKeys()
        {
            foreach (WindowIdentifier window in WindowIdentifiers)
            {
                AddWindowExpressionKey(new WindowEventKey(window, this.WindowEventArgsType));
            }
        }
        #endregion

        #region Public Methods 
        [System.Xml.Serialization.XmlIgnore()]
        internal override Dictionary<WindowEventKey, HashSet<Expression>> WindowExpressions
        {

            get
            {
                // Comparing the counts catches identifiers assigned after construction, for
                // example a list of two windows set later while the map is still empty.
                if (m_windowExpressions.Count != this.WindowIdentifiers.Count)
                {
                    AddWindowExpressionKeys();
                }

                return m_windowExpressions;
            }
        }
        #endregion
    }
}
