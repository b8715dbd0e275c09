/*
 * Drives the export of a list of payees into a single result. The constructor sorts bindings by
 * class name into payer bindings (class Payer) and payee bindings (class Entity). It also appends
 * the caller's resolvers after a built-in formatted-property resolver. ExportPayees calls
 * PrepareForExport once to create the shared state and result, ExportPayee once per payee in list
 * order, and then FinishExport.
 */
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees
{
    public abstract class PayeeExporterBase<T1, T2, T3, T4, T5>
        where T1:IPayee
        where T2:IPropertyExportBindingDefinition<T3>
    {
        protected Payer Payer { get; set; }
        protected List<T2> PayerBindings { get; set; }
        protected List<T2> PayeeBindings { get; set; }
        protected List<IValueResolver<Entity, string>> PropertyResolvers = new List<IValueResolver<Entity, string>>()
        {
            new FormattedPropertyResolver<Entity>()
        };

        public PayeeExporterBase(Payer payer, List<T2> bindings, List<IValueResolver<Entity, string>> propertyResolvers)
        {
            this.Payer = payer;
            // Bindings that name any other class fall into neither list.
            PayerBindings = bindings.Where(b => b.ClassName == typeof(Payer).Name).ToList();
            PayeeBindings = bindings.Where(b => b.ClassName == typeof(Entity).Name).ToList();
            PropertyResolvers.AddRange(propertyResolvers);
        }

        public T5 ExportPayees(List<T1> dataSource)
        {
            T4 exportData;
            T5 result;

            PrepareForExport(out exportData, out result);

            foreach (T1 payee in dataSource)
            {
                ExportPayee(payee, exportData, result);
            }

            FinishExport(result);

            return result;
        }

        protected abstract void PrepareForExport(out T4 exportData, out T5 result);
        protected abstract void ExportPayee(T1 payee, T4 exportData, T5 result);

        protected abstract void FinishExport(T5 result);
    }
}
