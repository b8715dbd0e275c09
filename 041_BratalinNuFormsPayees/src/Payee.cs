/*
 * Defines the shared payee record that the form-specific employee classes extend, plus a generic
 * resolver that turns a data object's property into a form-formatted string. The calculators in
 * the other folders read these properties by their string names through
 * GetValueAsNuFormFormattedString, so the compiler does not catch a property rename in those
 * calculators.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees
{
    public class Payee : Entity, IPayee
    {
        public int Id { get; set; }
        public string Tin { get; set; }
        public string Rin { get; set; }

        public bool IsAdded { get; set; }
        public bool IsCorrected { get; set; }
        public bool IsDeleted { get; set; }
        public string Tag { get; set; }

        //Name can be a 'person' or a 'company'
        public string CompanyName { get; set; }
        public string FirstName { get; set; }

        public string MiddleInitial { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// The T99R and T99Patr full-name calculators read Name as the second, company line, while
        /// the TinVerif one reads CompanyName instead.
        /// </summary>
        public string Name { get; set; }
        public string Suffix { get; set; }

        public string Address1 { get; set; }
        public string Address2 { get; set; }

        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string ZipExt { get; set; }


        public string RecptNumber { get; set; }

        public bool IsFatca { get; set; }

        public bool Is2ndTin { get; set; }
        public string ForeignState { get; set; }
        public string CountryZip { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }

        public string TinType { get; set; }

        public bool IsEW2 { get; set; }

        public bool IsE1099 { get; set; }

        public string EW2Email { get; set; }
        public string E1099Email { get; set; }

        public string GroupId { get; set; }

        public string DateOfBirth { get; set; }

    }

    /// <summary>
    /// Resolver with an empty ResolverName; GetValue hands the object's runtime type, not T, to the
    /// formatter along with the property expression.
    /// </summary>
    public class FormattedPropertyResolver<T> : IValueResolver<T, string> where T : IDataObject
    {
        public string ResolverName
        {
            get
            {
                return "";
            }
        }

        public string GetValue(T dataSource, string expr)
        {
            return dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, expr);
        }
    }
}
