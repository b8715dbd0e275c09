/*
 * Presents a set of radio buttons as one control whose SelectedValue is the value tied to the
 * checked button. Subscribing to or unsubscribing from the group's CheckedChanged, Validating or
 * Click event is forwarded to every button added so far. The non-generic abstract base lets code
 * subscribe to these events without knowing the value type.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
    public abstract class RadioButtonGroupBase : Control
    {
        public abstract event EventHandler CheckedChanged;
        public abstract event System.ComponentModel.CancelEventHandler Validating;
        public abstract event EventHandler Click;
    }

    public class RadioButtonGroup<PROPERTY_TYPE> : RadioButtonGroupBase
    {
        /// <summary>
        /// The pairs are kept in insertion order, and the lookups in SelectedValue scan them in
        /// that order.
        /// </summary>
        private List<KeyValuePair<PROPERTY_TYPE, RadioButton>> m_buttons = new List<KeyValuePair<PROPERTY_TYPE, RadioButton>>();
        private PROPERTY_TYPE m_defaultValue;

        public RadioButtonGroup(PROPERTY_TYPE defaultValue)
        {
            m_defaultValue = defaultValue;
        }

        public PROPERTY_TYPE SelectedValue
        {
            get 
            {
                // Returns the key of the first checked button in insertion order. If no button is
                // checked, the default value is returned. For example, with buttons for 1 and 2,
                // default 0 and nothing checked, the result is 0.
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    if (m_buttons[i].Value.Checked)
                    {
                        return m_buttons[i].Key;
                    }
                }

                return m_defaultValue;
            }
            set
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    // Every button is written, not only the match. A value that matches no key
                    // unchecks all of them, so a later get returns the default. Keys are compared
                    // with the default equality comparer, so null and value types are handled.
                    m_buttons[i].Value.Checked = EqualityComparer<PROPERTY_TYPE>.Default.Equals(m_buttons[i].Key, value);
                }
            }
        }

        #region CheckedChanged

        public override event EventHandler CheckedChanged
        {
            add
            {
                // Only buttons already added receive the handler, so AddRadioButton must be called
                // for every button before anyone subscribes; a button added later gets no earlier
                // handlers.
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    m_buttons[i].Value.CheckedChanged += value;
                }
            }
            remove
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    m_buttons[i].Value.CheckedChanged -= value;
                }
            }
        }

        #endregion
        #region Validating

        public override event System.ComponentModel.CancelEventHandler Validating
        {
            add
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    m_buttons[i].Value.Validating += value;
                }
            }
            remove
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    m_buttons[i].Value.Validating -= value;
                }
            }
        }

        #endregion
        #region Click

        public override event EventHandler Click
        {
            add
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    m_buttons[i].Value.Click += value;
                }
            }
            remove
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    m_buttons[i].Value.Click -= value;
                }
            }
        }

        #endregion

        /// <summary>
        /// The button is recorded only; no event handlers are copied to it.
        /// </summary>
        public void AddRadioButton(RadioButton button, PROPERTY_TYPE associatedValue)
        {
            m_buttons.Add(new KeyValuePair<PROPERTY_TYPE, RadioButton>(associatedValue, button));
        }
    }
}
