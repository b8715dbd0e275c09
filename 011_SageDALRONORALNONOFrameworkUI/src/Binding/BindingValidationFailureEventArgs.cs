/*
 * Carries the control binding that failed validation, together with the ValidationProblem
 * describing the failure, to handlers of the binding agent's ValidationFailure event; both are set
 * once by the constructor and are read-only.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
    public class BindingValidationFailureEventArgs
    {
        private ControlBinding m_binding;
        private ValidationProblem m_validation;

        public BindingValidationFailureEventArgs(ControlBinding binding, ValidationProblem validation)
        {
            m_binding = binding;
            m_validation = validation;
        }

        public ControlBinding Binding
        {
            get { return m_binding; }
        }

        public ValidationProblem Validation
        {
            get { return m_validation; }
        }
    }
}
