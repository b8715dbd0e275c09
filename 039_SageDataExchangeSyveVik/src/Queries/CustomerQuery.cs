using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    /// <summary>The company's customers, shaped by the "customer" schema description.</summary>
    public class CustomerQuery : EntityListQuery<CustomerList, Customer>
    {
        public CustomerQuery(IDataSyncAppService adapter)
            : base(adapter)
        {
        }

        protected override CustomerList GetList(Company company)
        {
            return company.Factories.CustomerFactory.List();
        }

        protected override ListReader<CustomerList, Customer> GetReader(CustomerList list, QueryDeltaState stateBefore)
        {
            return new CustomerReader(this, list, stateBefore);
        }

        protected override string OnGetName()
        {
            return "customer";
        }

        protected override string SchemaName
        {
            get { return "customer"; }
        }
    }

    public class CustomerReader : EntityListReader<CustomerList, Customer>
    {
        public CustomerReader(DescribedQuery owner, CustomerList list, QueryDeltaState stateBefore)
            : base(owner, list, stateBefore)
        {
        }
    }
}
