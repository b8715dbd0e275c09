using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The business entities' factories of an open company, one property per factory named as its class
    /// (ContextBase.GetInitializingFactory finds a factory by that name). The domain layer creates and
    /// loads the entities it wraps through these.
    /// </summary>
    public sealed class CompanyFactoryGroup : ContextBase.FactoryGroupBase
    {
        public CompanyFactoryGroup(CompanyContext owner) : base(owner) { }

        private T GetOrAdd<T>(Func<CompanyContext, T> make)
        {
            AssertOpenContext();
            object factory;
            if (!FactoryList.TryGetValue(typeof(T), out factory))
            {
                factory = make((CompanyContext)OwningContext);
                FactoryList[typeof(T)] = factory;
            }
            return (T)factory;
        }

        public APIApplicationAccessFactory APIApplicationAccessFactory { get { return GetOrAdd(c => new APIApplicationAccessFactory(c)); } }

        public LogonSessionFactory LogonSessionFactory { get { return GetOrAdd(c => new LogonSessionFactory(c)); } }

        public AccountFactory AccountFactory { get { return GetOrAdd(c => new AccountFactory(c)); } }

        public AddressFactory AddressFactory { get { return GetOrAdd(c => new AddressFactory(c)); } }

        public BudgetFactory BudgetFactory { get { return GetOrAdd(c => new BudgetFactory(c)); } }

        public CashDisbursementFactory CashDisbursementFactory { get { return GetOrAdd(c => new CashDisbursementFactory(c)); } }

        public CashDisbursementDetailFactory CashDisbursementDetailFactory { get { return GetOrAdd(c => new CashDisbursementDetailFactory(c)); } }

        public CashReceiptFactory CashReceiptFactory { get { return GetOrAdd(c => new CashReceiptFactory(c)); } }

        public CashReceiptDetailFactory CashReceiptDetailFactory { get { return GetOrAdd(c => new CashReceiptDetailFactory(c)); } }

        public ContactFactory ContactFactory { get { return GetOrAdd(c => new ContactFactory(c)); } }

        public CustomerFactory CustomerFactory { get { return GetOrAdd(c => new CustomerFactory(c)); } }

        public CustomerCreditMemoFactory CustomerCreditMemoFactory { get { return GetOrAdd(c => new CustomerCreditMemoFactory(c)); } }

        public CustomerCreditMemoDetailFactory CustomerCreditMemoDetailFactory { get { return GetOrAdd(c => new CustomerCreditMemoDetailFactory(c)); } }

        public EmployeeFactory EmployeeFactory { get { return GetOrAdd(c => new EmployeeFactory(c)); } }

        public GJEntryFactory GJEntryFactory { get { return GetOrAdd(c => new GJEntryFactory(c)); } }

        public GJEntryDetailFactory GJEntryDetailFactory { get { return GetOrAdd(c => new GJEntryDetailFactory(c)); } }

        public InventoryItemFactory InventoryItemFactory { get { return GetOrAdd(c => new InventoryItemFactory(c)); } }

        public JobFactory JobFactory { get { return GetOrAdd(c => new JobFactory(c)); } }

        public ProposalFactory ProposalFactory { get { return GetOrAdd(c => new ProposalFactory(c)); } }

        public ProposalDetailFactory ProposalDetailFactory { get { return GetOrAdd(c => new ProposalDetailFactory(c)); } }

        public PurchaseInvoiceFactory PurchaseInvoiceFactory { get { return GetOrAdd(c => new PurchaseInvoiceFactory(c)); } }

        public PurchaseInvoiceDetailFactory PurchaseInvoiceDetailFactory { get { return GetOrAdd(c => new PurchaseInvoiceDetailFactory(c)); } }

        public PurchaseOrderFactory PurchaseOrderFactory { get { return GetOrAdd(c => new PurchaseOrderFactory(c)); } }

        public PurchaseOrderDetailFactory PurchaseOrderDetailFactory { get { return GetOrAdd(c => new PurchaseOrderDetailFactory(c)); } }

        public QuoteFactory QuoteFactory { get { return GetOrAdd(c => new QuoteFactory(c)); } }

        public QuoteDetailFactory QuoteDetailFactory { get { return GetOrAdd(c => new QuoteDetailFactory(c)); } }

        public SalesInvoiceFactory SalesInvoiceFactory { get { return GetOrAdd(c => new SalesInvoiceFactory(c)); } }

        public SalesInvoiceDetailFactory SalesInvoiceDetailFactory { get { return GetOrAdd(c => new SalesInvoiceDetailFactory(c)); } }

        public SalesOrderFactory SalesOrderFactory { get { return GetOrAdd(c => new SalesOrderFactory(c)); } }

        public SalesOrderDetailFactory SalesOrderDetailFactory { get { return GetOrAdd(c => new SalesOrderDetailFactory(c)); } }

        public SalesTaxAuthorityFactory SalesTaxAuthorityFactory { get { return GetOrAdd(c => new SalesTaxAuthorityFactory(c)); } }

        public SalesTaxCodeFactory SalesTaxCodeFactory { get { return GetOrAdd(c => new SalesTaxCodeFactory(c)); } }

        public UnitMeasureFactory UnitMeasureFactory { get { return GetOrAdd(c => new UnitMeasureFactory(c)); } }

        public VendorFactory VendorFactory { get { return GetOrAdd(c => new VendorFactory(c)); } }

        public VendorCreditMemoFactory VendorCreditMemoFactory { get { return GetOrAdd(c => new VendorCreditMemoFactory(c)); } }

        public VendorCreditMemoDetailFactory VendorCreditMemoDetailFactory { get { return GetOrAdd(c => new VendorCreditMemoDetailFactory(c)); } }
    }

    /// <summary>Creates Account entities: new ones with their defaults, or over stored data or a key.</summary>
    public class AccountFactory : FactoryBase, IInitializingFactory<Account>
    {
        internal AccountFactory(CompanyContext owningContext) : base(owningContext) { }

        public Account Create()
        {
            AssertOpenContext();
            Account entity = new Account();
            entity.LoadDefaults();
            return entity;
        }

        public Account Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is AccountDHO)
                return new Account((AccountDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Account((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Address entities: new ones with their defaults, or over stored data or a key.</summary>
    public class AddressFactory : FactoryBase, IInitializingFactory<Address>
    {
        internal AddressFactory(CompanyContext owningContext) : base(owningContext) { }

        public Address Create()
        {
            AssertOpenContext();
            Address entity = new Address();
            entity.LoadDefaults();
            return entity;
        }

        public Address Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is AddressDHO)
                return new Address((AddressDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Address((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Budget entities: new ones with their defaults, or over stored data or a key.</summary>
    public class BudgetFactory : FactoryBase, IInitializingFactory<Budget>
    {
        internal BudgetFactory(CompanyContext owningContext) : base(owningContext) { }

        public Budget Create()
        {
            AssertOpenContext();
            Budget entity = new Budget();
            entity.LoadDefaults();
            return entity;
        }

        public Budget Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is BudgetDHO)
                return new Budget((BudgetDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Budget((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates CashDisbursement entities: new ones with their defaults, or over stored data or a key.</summary>
    public class CashDisbursementFactory : FactoryBase, IInitializingFactory<CashDisbursement>
    {
        internal CashDisbursementFactory(CompanyContext owningContext) : base(owningContext) { }

        public CashDisbursement Create()
        {
            AssertOpenContext();
            CashDisbursement entity = new CashDisbursement();
            entity.LoadDefaults();
            return entity;
        }

        public CashDisbursement Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is CashDisbursementDHO)
                return new CashDisbursement((CashDisbursementDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new CashDisbursement((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates CashDisbursementDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class CashDisbursementDetailFactory : FactoryBase, IInitializingFactory<CashDisbursementDetail>
    {
        internal CashDisbursementDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public CashDisbursementDetail Create()
        {
            AssertOpenContext();
            CashDisbursementDetail entity = new CashDisbursementDetail();
            entity.LoadDefaults();
            return entity;
        }

        public CashDisbursementDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is CashDisbursementDetailDHO)
                return new CashDisbursementDetail((CashDisbursementDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new CashDisbursementDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates CashReceipt entities: new ones with their defaults, or over stored data or a key.</summary>
    public class CashReceiptFactory : FactoryBase, IInitializingFactory<CashReceipt>
    {
        internal CashReceiptFactory(CompanyContext owningContext) : base(owningContext) { }

        public CashReceipt Create()
        {
            AssertOpenContext();
            CashReceipt entity = new CashReceipt();
            entity.LoadDefaults();
            return entity;
        }

        public CashReceipt Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is CashReceiptDHO)
                return new CashReceipt((CashReceiptDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new CashReceipt((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates CashReceiptDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class CashReceiptDetailFactory : FactoryBase, IInitializingFactory<CashReceiptDetail>
    {
        internal CashReceiptDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public CashReceiptDetail Create()
        {
            AssertOpenContext();
            CashReceiptDetail entity = new CashReceiptDetail();
            entity.LoadDefaults();
            return entity;
        }

        public CashReceiptDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is CashReceiptDetailDHO)
                return new CashReceiptDetail((CashReceiptDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new CashReceiptDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Contact entities: new ones with their defaults, or over stored data or a key.</summary>
    public class ContactFactory : FactoryBase, IInitializingFactory<Contact>
    {
        internal ContactFactory(CompanyContext owningContext) : base(owningContext) { }

        public Contact Create()
        {
            AssertOpenContext();
            Contact entity = new Contact();
            entity.LoadDefaults();
            return entity;
        }

        public Contact Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is ContactDHO)
                return new Contact((ContactDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Contact((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Customer entities: new ones with their defaults, or over stored data or a key.</summary>
    public class CustomerFactory : FactoryBase, IInitializingFactory<Customer>
    {
        internal CustomerFactory(CompanyContext owningContext) : base(owningContext) { }

        public Customer Create()
        {
            AssertOpenContext();
            Customer entity = new Customer();
            entity.LoadDefaults();
            return entity;
        }

        public Customer Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is CustomerDHO)
                return new Customer((CustomerDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Customer((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates CustomerCreditMemo entities: new ones with their defaults, or over stored data or a key.</summary>
    public class CustomerCreditMemoFactory : FactoryBase, IInitializingFactory<CustomerCreditMemo>
    {
        internal CustomerCreditMemoFactory(CompanyContext owningContext) : base(owningContext) { }

        public CustomerCreditMemo Create()
        {
            AssertOpenContext();
            CustomerCreditMemo entity = new CustomerCreditMemo();
            entity.LoadDefaults();
            return entity;
        }

        public CustomerCreditMemo Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is CustomerCreditMemoDHO)
                return new CustomerCreditMemo((CustomerCreditMemoDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new CustomerCreditMemo((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates CustomerCreditMemoDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class CustomerCreditMemoDetailFactory : FactoryBase, IInitializingFactory<CustomerCreditMemoDetail>
    {
        internal CustomerCreditMemoDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public CustomerCreditMemoDetail Create()
        {
            AssertOpenContext();
            CustomerCreditMemoDetail entity = new CustomerCreditMemoDetail();
            entity.LoadDefaults();
            return entity;
        }

        public CustomerCreditMemoDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is CustomerCreditMemoDetailDHO)
                return new CustomerCreditMemoDetail((CustomerCreditMemoDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new CustomerCreditMemoDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Employee entities: new ones with their defaults, or over stored data or a key.</summary>
    public class EmployeeFactory : FactoryBase, IInitializingFactory<Employee>
    {
        internal EmployeeFactory(CompanyContext owningContext) : base(owningContext) { }

        public Employee Create()
        {
            AssertOpenContext();
            Employee entity = new Employee();
            entity.LoadDefaults();
            return entity;
        }

        public Employee Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is EmployeeDHO)
                return new Employee((EmployeeDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Employee((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates GJEntry entities: new ones with their defaults, or over stored data or a key.</summary>
    public class GJEntryFactory : FactoryBase, IInitializingFactory<GJEntry>
    {
        internal GJEntryFactory(CompanyContext owningContext) : base(owningContext) { }

        public GJEntry Create()
        {
            AssertOpenContext();
            GJEntry entity = new GJEntry();
            entity.LoadDefaults();
            return entity;
        }

        public GJEntry Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is GJEntryDHO)
                return new GJEntry((GJEntryDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new GJEntry((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates GJEntryDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class GJEntryDetailFactory : FactoryBase, IInitializingFactory<GJEntryDetail>
    {
        internal GJEntryDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public GJEntryDetail Create()
        {
            AssertOpenContext();
            GJEntryDetail entity = new GJEntryDetail();
            entity.LoadDefaults();
            return entity;
        }

        public GJEntryDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is GJEntryDetailDHO)
                return new GJEntryDetail((GJEntryDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new GJEntryDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates InventoryItem entities: new ones with their defaults, or over stored data or a key.</summary>
    public class InventoryItemFactory : FactoryBase, IInitializingFactory<InventoryItem>
    {
        internal InventoryItemFactory(CompanyContext owningContext) : base(owningContext) { }

        public InventoryItem Create()
        {
            AssertOpenContext();
            InventoryItem entity = new InventoryItem();
            entity.LoadDefaults();
            return entity;
        }

        public InventoryItem Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is InventoryItemDHO)
                return new InventoryItem((InventoryItemDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new InventoryItem((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Job entities: new ones with their defaults, or over stored data or a key.</summary>
    public class JobFactory : FactoryBase, IInitializingFactory<Job>
    {
        internal JobFactory(CompanyContext owningContext) : base(owningContext) { }

        public Job Create()
        {
            AssertOpenContext();
            Job entity = new Job();
            entity.LoadDefaults();
            return entity;
        }

        public Job Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is JobDHO)
                return new Job((JobDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Job((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Proposal entities: new ones with their defaults, or over stored data or a key.</summary>
    public class ProposalFactory : FactoryBase, IInitializingFactory<Proposal>
    {
        internal ProposalFactory(CompanyContext owningContext) : base(owningContext) { }

        public Proposal Create()
        {
            AssertOpenContext();
            Proposal entity = new Proposal();
            entity.LoadDefaults();
            return entity;
        }

        public Proposal Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is ProposalDHO)
                return new Proposal((ProposalDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Proposal((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates ProposalDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class ProposalDetailFactory : FactoryBase, IInitializingFactory<ProposalDetail>
    {
        internal ProposalDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public ProposalDetail Create()
        {
            AssertOpenContext();
            ProposalDetail entity = new ProposalDetail();
            entity.LoadDefaults();
            return entity;
        }

        public ProposalDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is ProposalDetailDHO)
                return new ProposalDetail((ProposalDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new ProposalDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates PurchaseInvoice entities: new ones with their defaults, or over stored data or a key.</summary>
    public class PurchaseInvoiceFactory : FactoryBase, IInitializingFactory<PurchaseInvoice>
    {
        internal PurchaseInvoiceFactory(CompanyContext owningContext) : base(owningContext) { }

        public PurchaseInvoice Create()
        {
            AssertOpenContext();
            PurchaseInvoice entity = new PurchaseInvoice();
            entity.LoadDefaults();
            return entity;
        }

        public PurchaseInvoice Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is PurchaseInvoiceDHO)
                return new PurchaseInvoice((PurchaseInvoiceDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new PurchaseInvoice((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates PurchaseInvoiceDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class PurchaseInvoiceDetailFactory : FactoryBase, IInitializingFactory<PurchaseInvoiceDetail>
    {
        internal PurchaseInvoiceDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public PurchaseInvoiceDetail Create()
        {
            AssertOpenContext();
            PurchaseInvoiceDetail entity = new PurchaseInvoiceDetail();
            entity.LoadDefaults();
            return entity;
        }

        public PurchaseInvoiceDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is PurchaseInvoiceDetailDHO)
                return new PurchaseInvoiceDetail((PurchaseInvoiceDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new PurchaseInvoiceDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates PurchaseOrder entities: new ones with their defaults, or over stored data or a key.</summary>
    public class PurchaseOrderFactory : FactoryBase, IInitializingFactory<PurchaseOrder>
    {
        internal PurchaseOrderFactory(CompanyContext owningContext) : base(owningContext) { }

        public PurchaseOrder Create()
        {
            AssertOpenContext();
            PurchaseOrder entity = new PurchaseOrder();
            entity.LoadDefaults();
            return entity;
        }

        public PurchaseOrder Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is PurchaseOrderDHO)
                return new PurchaseOrder((PurchaseOrderDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new PurchaseOrder((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates PurchaseOrderDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class PurchaseOrderDetailFactory : FactoryBase, IInitializingFactory<PurchaseOrderDetail>
    {
        internal PurchaseOrderDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public PurchaseOrderDetail Create()
        {
            AssertOpenContext();
            PurchaseOrderDetail entity = new PurchaseOrderDetail();
            entity.LoadDefaults();
            return entity;
        }

        public PurchaseOrderDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is PurchaseOrderDetailDHO)
                return new PurchaseOrderDetail((PurchaseOrderDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new PurchaseOrderDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Quote entities: new ones with their defaults, or over stored data or a key.</summary>
    public class QuoteFactory : FactoryBase, IInitializingFactory<Quote>
    {
        internal QuoteFactory(CompanyContext owningContext) : base(owningContext) { }

        public Quote Create()
        {
            AssertOpenContext();
            Quote entity = new Quote();
            entity.LoadDefaults();
            return entity;
        }

        public Quote Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is QuoteDHO)
                return new Quote((QuoteDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Quote((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates QuoteDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class QuoteDetailFactory : FactoryBase, IInitializingFactory<QuoteDetail>
    {
        internal QuoteDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public QuoteDetail Create()
        {
            AssertOpenContext();
            QuoteDetail entity = new QuoteDetail();
            entity.LoadDefaults();
            return entity;
        }

        public QuoteDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is QuoteDetailDHO)
                return new QuoteDetail((QuoteDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new QuoteDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates SalesInvoice entities: new ones with their defaults, or over stored data or a key.</summary>
    public class SalesInvoiceFactory : FactoryBase, IInitializingFactory<SalesInvoice>
    {
        internal SalesInvoiceFactory(CompanyContext owningContext) : base(owningContext) { }

        public SalesInvoice Create()
        {
            AssertOpenContext();
            SalesInvoice entity = new SalesInvoice();
            entity.LoadDefaults();
            return entity;
        }

        public SalesInvoice Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is SalesInvoiceDHO)
                return new SalesInvoice((SalesInvoiceDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new SalesInvoice((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates SalesInvoiceDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class SalesInvoiceDetailFactory : FactoryBase, IInitializingFactory<SalesInvoiceDetail>
    {
        internal SalesInvoiceDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public SalesInvoiceDetail Create()
        {
            AssertOpenContext();
            SalesInvoiceDetail entity = new SalesInvoiceDetail();
            entity.LoadDefaults();
            return entity;
        }

        public SalesInvoiceDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is SalesInvoiceDetailDHO)
                return new SalesInvoiceDetail((SalesInvoiceDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new SalesInvoiceDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates SalesOrder entities: new ones with their defaults, or over stored data or a key.</summary>
    public class SalesOrderFactory : FactoryBase, IInitializingFactory<SalesOrder>
    {
        internal SalesOrderFactory(CompanyContext owningContext) : base(owningContext) { }

        public SalesOrder Create()
        {
            AssertOpenContext();
            SalesOrder entity = new SalesOrder();
            entity.LoadDefaults();
            return entity;
        }

        public SalesOrder Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is SalesOrderDHO)
                return new SalesOrder((SalesOrderDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new SalesOrder((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates SalesOrderDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class SalesOrderDetailFactory : FactoryBase, IInitializingFactory<SalesOrderDetail>
    {
        internal SalesOrderDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public SalesOrderDetail Create()
        {
            AssertOpenContext();
            SalesOrderDetail entity = new SalesOrderDetail();
            entity.LoadDefaults();
            return entity;
        }

        public SalesOrderDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is SalesOrderDetailDHO)
                return new SalesOrderDetail((SalesOrderDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new SalesOrderDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates SalesTaxAuthority entities: new ones with their defaults, or over stored data or a key.</summary>
    public class SalesTaxAuthorityFactory : FactoryBase, IInitializingFactory<SalesTaxAuthority>
    {
        internal SalesTaxAuthorityFactory(CompanyContext owningContext) : base(owningContext) { }

        public SalesTaxAuthority Create()
        {
            AssertOpenContext();
            SalesTaxAuthority entity = new SalesTaxAuthority();
            entity.LoadDefaults();
            return entity;
        }

        public SalesTaxAuthority Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is SalesTaxAuthorityDHO)
                return new SalesTaxAuthority((SalesTaxAuthorityDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new SalesTaxAuthority((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates SalesTaxCode entities: new ones with their defaults, or over stored data or a key.</summary>
    public class SalesTaxCodeFactory : FactoryBase, IInitializingFactory<SalesTaxCode>
    {
        internal SalesTaxCodeFactory(CompanyContext owningContext) : base(owningContext) { }

        public SalesTaxCode Create()
        {
            AssertOpenContext();
            SalesTaxCode entity = new SalesTaxCode();
            entity.LoadDefaults();
            return entity;
        }

        public SalesTaxCode Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is SalesTaxCodeDHO)
                return new SalesTaxCode((SalesTaxCodeDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new SalesTaxCode((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates UnitMeasure entities: new ones with their defaults, or over stored data or a key.</summary>
    public class UnitMeasureFactory : FactoryBase, IInitializingFactory<UnitMeasure>
    {
        internal UnitMeasureFactory(CompanyContext owningContext) : base(owningContext) { }

        public UnitMeasure Create()
        {
            AssertOpenContext();
            UnitMeasure entity = new UnitMeasure();
            entity.LoadDefaults();
            return entity;
        }

        public UnitMeasure Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is UnitMeasureDHO)
                return new UnitMeasure((UnitMeasureDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new UnitMeasure((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates Vendor entities: new ones with their defaults, or over stored data or a key.</summary>
    public class VendorFactory : FactoryBase, IInitializingFactory<Vendor>
    {
        internal VendorFactory(CompanyContext owningContext) : base(owningContext) { }

        public Vendor Create()
        {
            AssertOpenContext();
            Vendor entity = new Vendor();
            entity.LoadDefaults();
            return entity;
        }

        public Vendor Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is VendorDHO)
                return new Vendor((VendorDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new Vendor((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates VendorCreditMemo entities: new ones with their defaults, or over stored data or a key.</summary>
    public class VendorCreditMemoFactory : FactoryBase, IInitializingFactory<VendorCreditMemo>
    {
        internal VendorCreditMemoFactory(CompanyContext owningContext) : base(owningContext) { }

        public VendorCreditMemo Create()
        {
            AssertOpenContext();
            VendorCreditMemo entity = new VendorCreditMemo();
            entity.LoadDefaults();
            return entity;
        }

        public VendorCreditMemo Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is VendorCreditMemoDHO)
                return new VendorCreditMemo((VendorCreditMemoDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new VendorCreditMemo((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates VendorCreditMemoDetail entities: new ones with their defaults, or over stored data or a key.</summary>
    public class VendorCreditMemoDetailFactory : FactoryBase, IInitializingFactory<VendorCreditMemoDetail>
    {
        internal VendorCreditMemoDetailFactory(CompanyContext owningContext) : base(owningContext) { }

        public VendorCreditMemoDetail Create()
        {
            AssertOpenContext();
            VendorCreditMemoDetail entity = new VendorCreditMemoDetail();
            entity.LoadDefaults();
            return entity;
        }

        public VendorCreditMemoDetail Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is VendorCreditMemoDetailDHO)
                return new VendorCreditMemoDetail((VendorCreditMemoDetailDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new VendorCreditMemoDetail((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }
    /// <summary>Creates API application access records: new ones, or over stored data or a key.</summary>
    public class APIApplicationAccessFactory : FactoryBase, IInitializingFactory<APIApplicationAccess>
    {
        internal APIApplicationAccessFactory(CompanyContext owningContext) : base(owningContext) { }

        public APIApplicationAccess Create()
        {
            AssertOpenContext();
            APIApplicationAccess entity = new APIApplicationAccess();
            entity.LoadDefaults();
            return entity;
        }

        public APIApplicationAccess Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is APIApplicationAccessDHO)
                return new APIApplicationAccess((APIApplicationAccessDHO)initializingData);
            if (initializingData is KeyInfoBase)
                return new APIApplicationAccess((KeyInfoBase)initializingData);
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

    /// <summary>Creates logon session records: new ones, or loads one by its key.</summary>
    public class LogonSessionFactory : FactoryBase, IInitializingFactory<LogonSession>
    {
        internal LogonSessionFactory(CompanyContext owningContext) : base(owningContext) { }

        public LogonSession Create()
        {
            AssertOpenContext();
            return new LogonSession();
        }

        public LogonSession Create(object initializingData)
        {
            AssertOpenContext();
            if (initializingData is LogonSessionDHO)
                return new LogonSession(null, null, (LogonSessionDHO)initializingData);
            if (initializingData is KeyInfoBase)
            {
                LogonSession session = new LogonSession();
                session.Load((KeyInfoBase)initializingData);
                return session;
            }
            throw new ArgumentException("Invalid value supplied for argument", "initializingData");
        }
    }

}
