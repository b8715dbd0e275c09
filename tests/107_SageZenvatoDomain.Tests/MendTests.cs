using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Xunit;
using BLL = Sage.Zenvato.BusinessLogic;

namespace Domain
{
    // The cases of the mended faults, with the company and helpers of the part's tests.
    public partial class DomainTests
    {
        // Saved items are loaded again and links are cleared with null before they were ever
        // read; the cleared links are stored.
        [Fact]
        public void LinksClearedBeforeReadingAreStored()
        {
            ServiceItem service = m_context.Factories.ServiceItemFactory.Create();
            service.ID = "MOWING";
            service.Description = "Lawn mowing";
            service.SalesAccountReference = NewAccount("40100", Sage.Zenvato.DataTypes.AccountType.Income);
            service.COGSAccountReference = NewAccount("50100", Sage.Zenvato.DataTypes.AccountType.CostSales);
            service.Save();
            ServiceItem loadedService = m_context.Factories.ServiceItemFactory.Load(service.Key);
            loadedService.COGSAccountReference = null;
            loadedService.Save();
            Assert.True(m_context.Factories.ServiceItemFactory.Load(service.Key).COGSAccountReference.IsEmpty);

            Vendor vendor = m_context.Factories.VendorFactory.Create();
            vendor.ID = "LABORV";
            vendor.Name = "Labor Vendor";
            vendor.Save();
            LaborItem labor = m_context.Factories.LaborItemFactory.Create();
            labor.ID = "LABOR";
            labor.Description = "Garden labor";
            labor.SalesAccountReference = NewAccount("40110", Sage.Zenvato.DataTypes.AccountType.Income);
            labor.COGSAccountReference = NewAccount("50110", Sage.Zenvato.DataTypes.AccountType.CostSales);
            labor.VendorReference = vendor.Key;
            labor.Save();
            LaborItem loadedLabor = m_context.Factories.LaborItemFactory.Load(labor.Key);
            loadedLabor.VendorReference = null;
            loadedLabor.COGSAccountReference = null;
            loadedLabor.Save();
            LaborItem reloadedLabor = m_context.Factories.LaborItemFactory.Load(labor.Key);
            Assert.True(reloadedLabor.VendorReference.IsEmpty);
            Assert.True(reloadedLabor.COGSAccountReference.IsEmpty);

            ChargeItem charge = m_context.Factories.ChargeItemFactory.Create();
            charge.ID = "DELIVCHG";
            charge.Description = "Delivery charge";
            charge.SalesAccountReference = NewAccount("40190", Sage.Zenvato.DataTypes.AccountType.Income);
            charge.Save();
            ChargeItem loadedCharge = m_context.Factories.ChargeItemFactory.Load(charge.Key);
            loadedCharge.SalesAccountReference = null;
            Assert.True(loadedCharge.SalesAccountReference.IsEmpty);
        }

        // Items and receipt lines are listed by the sales tax type that their property shows.
        [Fact]
        public void ItemsAndLinesAreFilteredByTheTaxTypeTheyShow()
        {
            ServiceItem item = m_context.Factories.ServiceItemFactory.Create();
            item.ID = "PRUNING";
            item.Description = "Pruning";
            item.SalesAccountReference = NewAccount("40200", Sage.Zenvato.DataTypes.AccountType.Income);
            item.SalesTaxType = 2;
            item.Save();
            var items = m_context.Factories.ServiceItemFactory.List();
            items.Load(TaxTypeFilter("ServiceItem.SalesTaxType"));
            Assert.Equal("PRUNING", Assert.Single(items).ID);

            Customer customer = m_context.Factories.CustomerFactory.Create();
            customer.ID = "TAXTYPE";
            customer.Name = "Tax Type Landscaping";
            customer.Save();
            CashReceipt receipt = m_context.Factories.CashReceiptFactory.Create();
            receipt.CustomerReference = customer.Key;
            receipt.Date = DateTime.Today;
            receipt.ReferenceNumber = "RCPT-T1";
            receipt.AccountReference = NewAccount("10800", Sage.Zenvato.DataTypes.AccountType.Cash);
            ReceiptSalesLine line = receipt.AddReceiptSalesLine();
            line.AccountReference = NewAccount("40800", Sage.Zenvato.DataTypes.AccountType.Income);
            line.Description = "Mulch";
            line.Amount = 25m;
            line.SalesTaxType = 2;
            receipt.Save();
            var lines = m_context.Factories.ReceiptSalesLineFactory.List();
            lines.Load(TaxTypeFilter("ReceiptSalesLine.SalesTaxType"));
            Assert.Equal("Mulch", lines.Single().Description);
        }

        private static LoadModifiers TaxTypeFilter(string property)
        {
            var modifiers = new LoadModifiers();
            modifiers.Filters = FilterExpression.Equal(FilterExpression.Property(property), FilterExpression.Constant(2));
            return modifiers;
        }

        // An entry whose rows were read is loaded with another saved entry; its rows are then the
        // other entry's.
        [Fact]
        public void RowsFollowTheEntryLoadedAfterThem()
        {
            EntityReference<Account> cash = NewAccount("10500", Sage.Zenvato.DataTypes.AccountType.Cash);
            EntityReference<Account> expense = NewAccount("60500", Sage.Zenvato.DataTypes.AccountType.Expense);
            GeneralJournalEntry first = NewEntry("GJ-1", cash, expense, 10m, 20m);
            GeneralJournalEntry second = NewEntry("GJ-2", cash, expense, 5m, 6m, 7m);

            GeneralJournalEntry entry = m_context.Factories.GeneralJournalEntryFactory.Load(first.Key);
            Assert.Equal(4, entry.Rows.Count);
            entry.Load(second.Key);
            Assert.Equal(6, entry.Rows.Count);
        }

        private GeneralJournalEntry NewEntry(string reference, EntityReference<Account> cash, EntityReference<Account> expense, params decimal[] amounts)
        {
            GeneralJournalEntry entry = m_context.Factories.GeneralJournalEntryFactory.Create();
            entry.Date = DateTime.Today;
            entry.ReferenceNumber = reference;
            foreach (decimal amount in amounts)
            {
                GeneralJournalEntryDetail debit = entry.AddGeneralJournalEntryDetail();
                debit.AccountReference = expense;
                debit.Amount = amount;
                GeneralJournalEntryDetail credit = entry.AddGeneralJournalEntryDetail();
                credit.AccountReference = cash;
                credit.Amount = -amount;
            }
            entry.Save();
            return entry;
        }

        // A saved receipt that paid an invoice in full within its discount period is edited; the
        // same payment still earns the invoice's discount.
        [Fact]
        public void SavedReceiptKeepsTheEarnedDiscount()
        {
            Customer customer = m_context.Factories.CustomerFactory.Create();
            customer.ID = "DISCOUNT";
            customer.Name = "Discount Nursery";
            customer.Save();
            EntityReference<Account> cash = NewAccount("10700", Sage.Zenvato.DataTypes.AccountType.Cash);
            EntityReference<Account> receivable = NewAccount("11700", Sage.Zenvato.DataTypes.AccountType.AccountsReceivable);
            EntityReference<Account> income = NewAccount("40700", Sage.Zenvato.DataTypes.AccountType.Income);

            SalesInvoice invoice = m_context.Factories.SalesInvoiceFactory.Create();
            invoice.CustomerReference = customer.Key;
            invoice.Date = DateTime.Today;
            invoice.ReferenceNumber = "INV-D1";
            invoice.AccountReference = receivable;
            SalesInvoiceSalesLine line = invoice.AddSalesInvoiceSalesLine();
            line.AccountReference = income;
            line.Description = "Plants";
            line.Amount = 100m;
            invoice.DiscountDate = DateTime.Today.AddDays(10);
            invoice.DiscountAmount = 2m;
            invoice.Save();

            CashReceipt receipt = m_context.Factories.CashReceiptFactory.Create();
            receipt.CustomerReference = customer.Key;
            receipt.Date = DateTime.Today;
            receipt.ReferenceNumber = "RCPT-D1";
            receipt.AccountReference = cash;
            ReceiptInvoiceLine paid = receipt.AddReceiptInvoiceLine(invoice);
            paid.DiscountAmount = paid.CalculateDiscountAmount(98m);
            paid.AmountPaid = 98m;
            receipt.Save();
            // The posting of the receipt leaves the invoice paid: 98 and the 2 discount.
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}",
                DomainCompany.Server, DomainCompany.Database, DomainCompany.DbUser, DomainCompany.DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("UPDATE jrnlhdr SET amountpaid = mainamount WHERE reference = @reference", c))
                {
                    cmd.Parameters.AddWithValue("reference", "INV-D1");
                    Assert.Equal(1, cmd.ExecuteNonQuery());
                }
            }

            CashReceipt saved = m_context.Factories.CashReceiptFactory.Load(receipt.Key);
            ReceiptInvoiceLine savedLine = saved.ApplyToInvoiceLines[0];
            Assert.Equal(2m, savedLine.CalculateDiscountAmount(98m));
        }

        // An empty detail line is made by type for each detail kind that the factory wraps, and a
        // transaction address whose stored lines are empty (null) takes its first values.
        [Fact]
        public void EmptyDetailsAndAddressesAreMadeAndFilled()
        {
            Assert.IsType<VendorCreditMemoDetail>(m_context.Factories.TransactionDetailFactory.Create(typeof(VendorCreditMemoDetail)));
            Assert.IsType<AdvanceCashDisbursementDetail>(m_context.Factories.TransactionDetailFactory.Create(typeof(AdvanceCashDisbursementDetail)));

            TransactionAddress address = m_context.Factories.TransactionAddressFactory.Create(
                new BLL.NameAndAddress(null, null, new Sage.Zenvato.DataAccess.NameAndAddressData("Shop", null, null, null, null, null, null)));
            address.Address1 = "12 Garden Row";
            address.City = "Ashford";
            Assert.Equal("12 Garden Row", address.Address1);
            Assert.Equal("Ashford", address.City);
        }

        // A filtered view over a list (as the transactions keep their line views): removing its
        // first item or clearing it leaves the items the filter left out in the source list.
        [Fact]
        public void FilteredViewChangesOnlyItsOwnItemsInTheSource()
        {
            EntityList<Customer> source = Construct(new[] { typeof(IPersistentListDataSource), typeof(IPersistentListDataSink) }, null, null);
            foreach (string id in new[] { "SUBA", "SUBB", "SUBC" })
            {
                Customer customer = m_context.Factories.CustomerFactory.Create();
                customer.ID = id;
                source.Add(customer);
            }

            EntityList<Customer> view = Construct(new[] { typeof(CompanyContext), typeof(IEntityList), typeof(Predicate<Customer>) },
                m_context, source, new Predicate<Customer>(c => c.ID != "SUBA"));
            Assert.Equal(new[] { "SUBB", "SUBC" }, view.Select(c => c.ID).ToArray());
            view.RemoveAt(0);
            Assert.Equal(new[] { "SUBA", "SUBC" }, source.Select(c => c.ID).ToArray());

            view.Clear();
            Assert.Equal(new[] { "SUBA" }, source.Select(c => c.ID).ToArray());
        }

        // A saved customer tells its Saved subscribers once per save.
        [Fact]
        public void SaveTellsSubscribersOnce()
        {
            Customer customer = m_context.Factories.CustomerFactory.Create();
            customer.ID = "ONESAVE";
            customer.Name = "One Save Gardens";
            int saves = 0;
            customer.Saved += (sender, e) => saves++;
            customer.Save();
            Assert.Equal(1, saves);
        }

        // A prepayment's lines are cleared; its tax row is kept and only the numbered lines go.
        [Fact]
        public void ClearingAPrepaymentKeepsItsOtherRows()
        {
            AdvanceCashReceipt prepayment = m_context.Factories.AdvanceCashReceiptFactory.Create();
            prepayment.AddAdvanceReceiptDetail().Amount = 10m;
            prepayment.AddAdvanceReceiptDetail().Amount = 20m;
            AdvanceCashReceiptDetail tax = prepayment.AddAdvanceReceiptDetail();
            tax.RowType = Sage.Zenvato.DataTypes.JrnlRowType.SalesTax;
            tax.Amount = 3m;
            prepayment.ClearDetails();
            Assert.Empty(prepayment.Rows);
            Assert.Contains(prepayment.AdvanceCashReceiptDetails, d => d.RowType == Sage.Zenvato.DataTypes.JrnlRowType.SalesTax && d.Amount == 3m);
        }

        // An invoice whose main row was read is loaded with another saved invoice; its main row
        // is then the other invoice's.
        [Fact]
        public void MainRowFollowsTheInvoiceLoadedAfterIt()
        {
            Customer customer = m_context.Factories.CustomerFactory.Create();
            customer.ID = "MAINROW";
            customer.Name = "Main Row Nursery";
            customer.Save();
            EntityReference<Account> receivable = NewAccount("11900", Sage.Zenvato.DataTypes.AccountType.AccountsReceivable);
            EntityReference<Account> income = NewAccount("40900", Sage.Zenvato.DataTypes.AccountType.Income);
            var invoices = new List<SalesInvoice>();
            foreach (decimal amount in new[] { 100m, 40m })
            {
                SalesInvoice invoice = m_context.Factories.SalesInvoiceFactory.Create();
                invoice.CustomerReference = customer.Key;
                invoice.Date = DateTime.Today;
                invoice.ReferenceNumber = "INV-M" + amount;
                invoice.AccountReference = receivable;
                SalesInvoiceSalesLine line = invoice.AddSalesInvoiceSalesLine();
                line.AccountReference = income;
                line.Amount = amount;
                invoice.Save();
                invoices.Add(invoice);
            }

            SalesInvoice loaded = m_context.Factories.SalesInvoiceFactory.Load(invoices[0].Key);
            Assert.Equal(-100m, loaded.MainRow.Amount);
            loaded.Load(invoices[1].Key);
            Assert.Equal(-40m, loaded.MainRow.Amount);
        }

        private static EntityList<Customer> Construct(Type[] parameterTypes, params object[] arguments)
        {
            ConstructorInfo ctor = typeof(EntityList<Customer>).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, parameterTypes, null);
            return (EntityList<Customer>)ctor.Invoke(arguments);
        }

        // Two different supplemental objects given at login give two different checksums.
        [Fact]
        public void SupplementalObjectsGiveTheirOwnChecksums()
        {
            ApplicationCredentials credentials = ApplicationCredentials.Collect(new ApplicationIdentifierData { ApplicationIdentifier = "Mend Test", ProductName = "Mend Test" });
            credentials.ApplySupplementalCredentials(new Dictionary<string, object> { { "SupplementalObject", "Partner North" } });
            string north = credentials.SupplementalChecksum;
            credentials.ApplySupplementalCredentials(new Dictionary<string, object> { { "SupplementalObject", "Partner South" } });
            Assert.NotEqual(north, credentials.SupplementalChecksum);
        }
    }
}
