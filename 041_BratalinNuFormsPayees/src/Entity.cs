/*
 * Empty entity base type; bindings naming class Entity select payee values.
 */
namespace Bratalin.NuForms.Payees
{
    public class Entity : Bratalin.NuForms.Interfaces.Payees.IEntity
    {
    }
}
