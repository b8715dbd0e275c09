/*
 * Lists the three binding kinds, Field, Calculation and Repeater, used for payee-to-form bindings.
 */
namespace Bratalin.NuForms.Payees
{
    public enum PayeeToFormBindingType
    {
        Field,
        Calculation,
        Repeater
    }
}
