using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees;

namespace Bratalin.NuForms.AufInterop
{
    // Calculates the Filing Year from the filing year passed in
    public class FilingYearCalculator : IValueResolver<Entity, string>
    {
        // Filing year configured for this calculator (passed in to constructor)
        public int FilingYear { get; set; }

        // Constructor to pass in filing year
        public FilingYearCalculator(int filingYear) 
        {
            // The year is fixed when the exporter is built, and every entity gets the same value.
            this.FilingYear = filingYear;
        }

        // Resolvername
        public string ResolverName { get { return "FILINGYEAR"; } }

        // Get the value
        public string GetValue(Entity dataSource, string expr)
        {
            // The value is the first of January of the filing year, so 2010 gives "01/01/2010".
            // The expression is ignored.
            return "01/01/" + this.FilingYear.ToString();
        }
    }
}
