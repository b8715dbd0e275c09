/*
 * Payer entity that holds company identity and address strings. Bindings whose class name is Payer
 * read from it, and their values go on every exported page.
 */
namespace Bratalin.NuForms.Payees
{
    public class Payer : Entity, Bratalin.NuForms.Interfaces.Payees.IPayer
    {
        public string CompanyEin { get; set; }
        public string CompanyName { get; set; }
        public string CompanyAddress1 { get; set; }
        public string CompanyAddress2 { get; set; }
        public string CompanyCity { get; set; }
        public string CompanyState { get; set; }
        public string CompanyZip { get; set; }
        public string CompanyZipExt { get; set; }
    }
}
