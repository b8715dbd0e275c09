/*
 * Carries the control binding that passed validation to handlers of the binding agent's
 * ValidationSuccess event; the binding is set once by the constructor.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
    public class BindingValidationSuccessEventArgs
    {
        private ControlBinding m_binding;

        public BindingValidationSuccessEventArgs(ControlBinding binding)
        {
            m_binding = binding;
        }

        public ControlBinding Binding
        {
            get { return m_binding; }
        }
    }
}
