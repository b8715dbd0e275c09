using MelmeNex.Core;
using MelmeNex.ClientWindowProvider.ValueProviders;

namespace MelmeNex.ClientWindowProvider.PatternAdapters
{
    /// <summary>
    /// Turns a control's focus changes into value change events: the value is read through the
    /// value reader when the control gets focus and compared when it loses it.
    /// </summary>
    public abstract class BaseWin32PatternAdapter
    {
        protected BaseWin32PatternAdapter(WinMonitorBase owner, BaseControlValueReader valueReader)
        {
            OwningWinMonitor = owner;
            ValueRdr = valueReader;
        }

        protected internal WinMonitorBase OwningWinMonitor { get; private set; }

        protected internal BaseControlValueReader ValueRdr { get; private set; }

        protected internal virtual void HasFocus()
        {
        }

        protected internal virtual void LostOfFocus()
        {
        }

        /// <summary>
        /// Forgets the value read at focus, so the next focus takes a new one.
        /// </summary>
        protected internal virtual void LostOfFocusReset()
        {
        }
    }

    /// <summary>
    /// Text controls: reports the text before and after editing when it changed.
    /// </summary>
    internal class TextBoxPatternAdapter : BaseWin32PatternAdapter
    {
        private object m_initialValue;
        private bool m_hasInitial;

        public TextBoxPatternAdapter(WinMonitorBase owner, BaseControlValueReader valueReader)
            : base(owner, valueReader)
        {
        }

        protected internal override void HasFocus()
        {
            m_initialValue = ValueRdr != null ? ValueRdr.GetValue() : null;
            m_hasInitial = true;
        }

        protected internal override void LostOfFocus()
        {
            if (!m_hasInitial || ValueRdr == null)
                return;
            object current = ValueRdr.GetValue();
            if (!Equals(current, m_initialValue))
            {
                GeneralEventArgs args = new GeneralEventArgs(2);
                args[GeneralEventArgs.EventArg_OldValue] = m_initialValue;
                args[GeneralEventArgs.EventArg_CurrentValue] = current;
                OwningWinMonitor.OnValueChanged(MelmeNex.Core.MsgMonitorTypes.MsgEventTypes.ValueChanged, args);
            }
            m_initialValue = current;
        }

        protected internal override void LostOfFocusReset()
        {
            m_hasInitial = false;
            m_initialValue = null;
        }
    }

    /// <summary>
    /// Combo boxes: reports a change of the selected item (index and text).
    /// </summary>
    internal class ComboBoxPatternAdapter : SelectionPatternAdapter
    {
        public ComboBoxPatternAdapter(WinMonitorBase owner, BaseControlValueReader valueReader)
            : base(owner, valueReader)
        {
        }

        protected internal override void LostOfFocusReset()
        {
            InitialValue = null;
        }
    }

    /// <summary>
    /// Check boxes: reports a change of the check state (0 or 1).
    /// </summary>
    internal class CheckBoxPatternAdapter : BaseWin32PatternAdapter
    {
        private int? m_initialValue;

        public CheckBoxPatternAdapter(WinMonitorBase owner, BaseControlValueReader valueReader)
            : base(owner, valueReader)
        {
        }

        protected internal override void HasFocus()
        {
            m_initialValue = ValueRdr != null ? (int?)ValueRdr.GetValue() : null;
        }

        protected internal override void LostOfFocus()
        {
            if (m_initialValue == null)
                return;
            int current = (int)ValueRdr.GetValue();
            if (current != m_initialValue.Value)
            {
                GeneralEventArgs args = new GeneralEventArgs(4);
                args[GeneralEventArgs.EventArg_OldValue] = m_initialValue.Value;
                args[GeneralEventArgs.EventArg_CurrentValue] = current;
                args[GeneralEventArgs.EventArg_OldIndex] = m_initialValue.Value;
                args[GeneralEventArgs.EventArg_CurrentIndex] = current;
                OwningWinMonitor.OnValueChanged(MelmeNex.Core.MsgMonitorTypes.MsgEventTypes.ValueChanged, args);
            }
            m_initialValue = current;
        }

        protected internal override void LostOfFocusReset()
        {
            m_initialValue = null;
        }
    }
}
