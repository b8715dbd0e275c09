using Newtonsoft.Json.Linq;
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Verbs
{
    /// <summary>Creates a customer from an object of the "customer" verb description.</summary>
    public class CreateCustomerVerb : EntityVerb<Customer>
    {
        public CreateCustomerVerb(IDataSyncAppService adapter)
            : base(adapter)
        {
        }

        protected override string VerbName
        {
            get { return "customer"; }
        }

        protected override void OnApplyVerb(VerbDataContext context, Company company, JObject json)
        {
            if (company == null)
                throw new System.ApplicationException(Properties.Resources.CouldNotOpenCompany);
            Customer customer = company.Factories.CustomerFactory.Create();
            SetEntityProperties(customer, json);
            customer.Save();
        }

        /// <summary>The JSON values go to the entity as given (the property's type converts them).</summary>
        protected override object GetValidatedPropertyValue(string propertyName, object value)
        {
            return value;
        }
    }
}
