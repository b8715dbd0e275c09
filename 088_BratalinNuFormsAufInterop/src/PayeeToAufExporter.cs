using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees;

namespace Bratalin.NuForms.AufInterop
{
    // Binds properties of an entity to values in an AUF using passed in entity mappings
    public abstract class PayeeToAufExporter<T> : PayeeExporterBase<T, PayeeToAufExportBinding, string, PayeeToAufExportData, AufFile> where T : IPayee
    {

        // Filing year
        public int FilingYear { get; set; }
        
        /// <summary>
        /// The year is kept here, and FilingYearCalculator also takes the same year.
        /// </summary>
        public PayeeToAufExporter(Payer payer, List<PayeeToAufExportBinding> bindings, List<IValueResolver<Entity, string>> propertyResolvers, int filingYear)
            : base(payer, bindings, propertyResolvers)
        {
            // This stores the year only. The resolvers that use it got it when they were built.
            this.FilingYear = filingYear;
        }



    }
}
