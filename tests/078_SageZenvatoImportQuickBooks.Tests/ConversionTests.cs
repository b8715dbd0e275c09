using System;
using System.Data;
using System.IO;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.Zenvato.Import.QuickBooks.BusinessLogic;
using Xunit;

namespace ImportQuickBooks
{
    [Collection("ConversionCompany")]
    public class ConversionTests
    {
        // A source company as the user picks it: the company file and, beside it, one file of
        // records per entity.
        private static string SourceCompany(params (string entity, string records)[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), "zv078-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Sage.Zenvato.Import.QuickBooksConversionLogFile.LogFilePath = dir;
            string company = Path.Combine(dir, "Acme.qbw");
            File.WriteAllText(company, "<QuickBooksCompany Version=\"2012\" />");
            // Each conversion starts from clean adapters, as the wizard's model sets them up.
            new QuickBooksConversionModel().ResetStaticObjects();
            foreach (var (entity, records) in files)
                File.WriteAllText(Path.Combine(dir, "Acme." + entity + ".xml"), "<Data>" + records + "</Data>");
            return company;
        }

        private static void Convert(ZenvatoEntityAdapter adapter, QuickBooksAdapter source)
        {
            DataSet main = null;
            var extra = new System.Collections.Generic.List<DataTable>();
            foreach (QuickBooksEntities entity in adapter.Dependencies)
            {
                DataSet data = source.GetEntityAdapter(entity).RetrieveRecords(true);
                if (main == null) main = data; else extra.Add(data.Tables[0]);
            }
            adapter.ImportRecords(main, extra.ToArray());
        }

        // The chart of accounts, the customers, the vendors, an invoice and its receipt of the source company are
        // read and end up in the company's database.
        [Fact]
        public void SourceListsEndUpInTheCompany()
        {
            string company = SourceCompany(
                ("ChartOfAccount",
                    "<ChartOfAccount><Key>1</Key><AccountNumber>1000</AccountNumber><Name>Checking</Name><AccountType>Bank</AccountType><Inactive>F</Inactive></ChartOfAccount>" +
                    "<ChartOfAccount><Key>2</Key><AccountNumber>1100</AccountNumber><Name>Accounts Receivable</Name><AccountType>AcctRec</AccountType><Inactive>F</Inactive></ChartOfAccount>" +
                    "<ChartOfAccount><Key>4</Key><AccountNumber>2000</AccountNumber><Name>Accounts Payable</Name><AccountType>AcctPay</AccountType><Inactive>F</Inactive></ChartOfAccount>" +
                    "<ChartOfAccount><Key>5</Key><AccountNumber>3900</AccountNumber><Name>Retained Earnings</Name><AccountType>Equity</AccountType><SpecialAccount>RetEarnings</SpecialAccount><Inactive>F</Inactive></ChartOfAccount>" +
                    "<ChartOfAccount><Key>3</Key><AccountNumber>4000</AccountNumber><Name>Landscaping Income</Name><AccountType>Income</AccountType><Inactive>F</Inactive></ChartOfAccount>"),
                ("CustomerJob",
                    "<CustomerJob><Key>7</Key><Name>Pinewood</Name><CompanyName>Pinewood Estates</CompanyName><Parent>0</Parent><NestLevel>0</NestLevel>" +
                    "<Balance>0</Balance><CreditLimit>0</CreditLimit><CustomerType>0</CustomerType><JobType>0</JobType><JobStart>2012-01-01T00:00:00</JobStart><JobProjectedEnd>2012-01-01T00:00:00</JobProjectedEnd><JobActualEnd>2012-01-01T00:00:00</JobActualEnd><SalesRepKey>0</SalesRepKey>" +
                    "<TaxItem>0</TaxItem><Terms>0</Terms><BillAddress1>4 Pine Rd</BillAddress1><BillCity>Atlanta</BillCity><BillState>GA</BillState>" +
                    "<BillPostalCode>30301</BillPostalCode><InActive>F</InActive></CustomerJob>"),
                ("Invoices", "<TranDocs><Key>100</Key><TransactionType>Invoice</TransactionType><Date>2026-12-05T00:00:00</Date><DocumentNumber>1001</DocumentNumber><DocumentNumber2></DocumentNumber2><Memo></Memo><DocumentMessage></DocumentMessage><CustomerMessage>0</CustomerMessage><FirstLink>0</FirstLink><FirstTransaction>1000</FirstTransaction><SalesRepKey>0</SalesRepKey><ShipDate>2026-12-05T00:00:00</ShipDate><ShipmentMethod>0</ShipmentMethod><Terms>0</Terms><Address1>4 Pine Rd</Address1><Address2></Address2><Address3></Address3><Address4></Address4><Address5></Address5><City>Atlanta</City><State>GA</State><PostalCode>30301</PostalCode><CompanyAddress1></CompanyAddress1><CompanyAddress2></CompanyAddress2><CompanyAddress3></CompanyAddress3><CompanyAddress4></CompanyAddress4><CompanyAddress5></CompanyAddress5><CompanyCity></CompanyCity><CompanyState></CompanyState><CompanyPostalCode></CompanyPostalCode></TranDocs><TranLines><Key>1000</Key><Document>100</Document><Line>0</Line><TransactionType>Invoice</TransactionType><Date>2026-12-05T00:00:00</Date><DocumentMain>T</DocumentMain><DocumentNumber>1001</DocumentNumber><Due>2026-12-31T00:00:00</Due><Entity>7</Entity><EntityType>CustJob</EntityType><Account>2</Account><AccountType>AcctRec</AccountType><AccountAsset>0</AccountAsset><AccountCOGS>0</AccountCOGS><DebitCOGS>0</DebitCOGS><Amount>250</Amount><Item>0</Item><ItemType></ItemType><ItemCount>0</ItemCount><UnitPrice>0</UnitPrice><InvoicedCount>0</InvoicedCount><ReceivedCount>0</ReceivedCount><IsClosed>F</IsClosed><Memo>Spring planting</Memo><NextTransaction>1001</NextTransaction><PaymentMethod>0</PaymentMethod><SalesTaxKey>0</SalesTaxKey></TranLines><TranLines><Key>1001</Key><Document>100</Document><Line>1</Line><TransactionType>Invoice</TransactionType><Date>2026-12-05T00:00:00</Date><DocumentMain>F</DocumentMain><DocumentNumber>1001</DocumentNumber><Due>2026-12-31T00:00:00</Due><Entity>7</Entity><EntityType>CustJob</EntityType><Account>3</Account><AccountType>Income</AccountType><AccountAsset>0</AccountAsset><AccountCOGS>0</AccountCOGS><DebitCOGS>0</DebitCOGS><Amount>-250</Amount><Item>0</Item><ItemType></ItemType><ItemCount>0</ItemCount><UnitPrice>0</UnitPrice><InvoicedCount>0</InvoicedCount><ReceivedCount>0</ReceivedCount><IsClosed>F</IsClosed><Memo>Spring planting</Memo><NextTransaction>0</NextTransaction><PaymentMethod>0</PaymentMethod><SalesTaxKey>0</SalesTaxKey></TranLines>"),
                ("ReceiptsAgainstInvoices", "<TranDocs><Key>200</Key><TransactionType>Payment</TransactionType><Date>2026-12-20T00:00:00</Date><DocumentNumber>R-77</DocumentNumber><DocumentNumber2></DocumentNumber2><Memo></Memo><DocumentMessage></DocumentMessage><CustomerMessage>0</CustomerMessage><FirstLink>0</FirstLink><FirstTransaction>2000</FirstTransaction><SalesRepKey>0</SalesRepKey><ShipDate>2026-12-20T00:00:00</ShipDate><ShipmentMethod>0</ShipmentMethod><Terms>0</Terms><Address1></Address1><Address2></Address2><Address3></Address3><Address4></Address4><Address5></Address5><City></City><State></State><PostalCode></PostalCode><CompanyAddress1></CompanyAddress1><CompanyAddress2></CompanyAddress2><CompanyAddress3></CompanyAddress3><CompanyAddress4></CompanyAddress4><CompanyAddress5></CompanyAddress5><CompanyCity></CompanyCity><CompanyState></CompanyState><CompanyPostalCode></CompanyPostalCode></TranDocs><TranLines><Key>2000</Key><Document>200</Document><Line>0</Line><TransactionType>Payment</TransactionType><Date>2026-12-20T00:00:00</Date><DocumentMain>T</DocumentMain><DocumentNumber>R-77</DocumentNumber><Due>2026-12-20T00:00:00</Due><Entity>7</Entity><EntityType>CustJob</EntityType><Account>1</Account><AccountType>Bank</AccountType><AccountAsset>0</AccountAsset><AccountCOGS>0</AccountCOGS><DebitCOGS>0</DebitCOGS><Amount>250</Amount><Item>0</Item><ItemType></ItemType><ItemCount>0</ItemCount><UnitPrice>0</UnitPrice><InvoicedCount>0</InvoicedCount><ReceivedCount>0</ReceivedCount><IsClosed>F</IsClosed><Memo></Memo><NextTransaction>0</NextTransaction><PaymentMethod>0</PaymentMethod><SalesTaxKey>0</SalesTaxKey></TranLines><TranLinks><Key>1</Key><TransactionType>Payment</TransactionType><DocumentFrom>200</DocumentFrom><LineFrom>0</LineFrom><TransactionTypeTo>CustInvc</TransactionTypeTo><DocumentTo>100</DocumentTo><LineTo>0</LineTo><Amount>250</Amount><Balance>0</Balance><Date>2026-12-20T00:00:00</Date></TranLinks>"),
                ("Vendor",
                    "<Vendor><Key>1</Key><Name>Greenleaf</Name><CompanyName>Greenleaf Nursery</CompanyName><Address1>12 Elm St</Address1>" +
                    "<City>Norcross</City><State>GA</State><PostalCode>30092</PostalCode><CreditLimit>0</CreditLimit><Inactive>F</Inactive><Terms>0</Terms><VendorType>0</VendorType></Vendor>"));
            var source = new QuickBooksAdapter(company);
            // The fiscal year chosen on the wizard's periods page: the company's first open year.
            QuickBooksConversionParameters.Instance.TransactionCheckDate = new DateTime(2026, 1, 1);
            // The lists kept on the wizard's review page.
            QuickBooksConversionParameters.Instance.SelectedLists = new System.Collections.ArrayList { "Customers", "Vendors" };

            Convert(new ChartofAccountsAdapter(), source);
            Convert(new CustomerJobAdapter(), source);
            Convert(new VendorAdapter(), source);
            Convert(new InvoicesAdapter(), source);
            Convert(new ReceiptsInvoicesAdapter(), source);

            Assert.Equal(250m, ConversionCompany.Scalar("SELECT mainamount FROM jrnlhdr WHERE reference = '1001' AND module = 'R'"));
            Assert.Equal(250m, ConversionCompany.Scalar("SELECT mainamount FROM jrnlhdr WHERE reference = 'R-77' AND module = 'R'"));
            Assert.Equal("Landscaping Income", ConversionCompany.Scalar("SELECT accountdescription FROM chart WHERE accountid = '4000'"));
            Assert.Equal("Pinewood Estates", ConversionCompany.Scalar("SELECT customer_bill_name FROM customers WHERE customerid = 'Pinewood'"));
            Assert.Equal("Greenleaf Nursery", ConversionCompany.Scalar("SELECT name FROM vendors WHERE vendorid = 'Greenleaf'"));
        }

        // A vendor record the mapping rejects (its credit limit is missing) is left out and the
        // rejection is written to the conversion log; the vendors after it still convert.
        [Fact]
        public void RejectedVendorIsReportedInTheLog()
        {
            string company = SourceCompany(("Vendor",
                "<Vendor><Key>1</Key><Name>Broken</Name><CompanyName>Broken Pots</CompanyName><Inactive>F</Inactive><Terms>0</Terms><VendorType>0</VendorType></Vendor>" +
                "<Vendor><Key>2</Key><Name>Stonework</Name><CompanyName>Stonework Supply</CompanyName><CreditLimit>0</CreditLimit><Inactive>F</Inactive><Terms>0</Terms><VendorType>0</VendorType></Vendor>"));

            Convert(new VendorAdapter(), new QuickBooksAdapter(company));

            Assert.Equal(0L, ConversionCompany.Scalar("SELECT COUNT(*) FROM vendors WHERE vendorid = 'Broken'"));
            Assert.Equal("Stonework Supply", ConversionCompany.Scalar("SELECT name FROM vendors WHERE vendorid = 'Stonework'"));
            string log = File.ReadAllText(Path.Combine(Path.GetDirectoryName(company), "IntuitConversion.log"));
            Assert.Contains("Conversion.QuickBooks.Vendor.SingleVendor.LogErrorText", log);
        }

        // A chart of accounts without an expense account; the prefix keeps each test's account numbers
        // apart in the shared company.
        private static string Accounts(string prefix)
        {
            return
                "<ChartOfAccount><Key>1</Key><AccountNumber>" + prefix + "1000</AccountNumber><Name>Checking</Name><AccountType>Bank</AccountType><Inactive>F</Inactive></ChartOfAccount>" +
                "<ChartOfAccount><Key>2</Key><AccountNumber>" + prefix + "1100</AccountNumber><Name>Accounts Receivable</Name><AccountType>AcctRec</AccountType><Inactive>F</Inactive></ChartOfAccount>" +
                "<ChartOfAccount><Key>4</Key><AccountNumber>" + prefix + "2000</AccountNumber><Name>Accounts Payable</Name><AccountType>AcctPay</AccountType><Inactive>F</Inactive></ChartOfAccount>" +
                "<ChartOfAccount><Key>5</Key><AccountNumber>" + prefix + "3900</AccountNumber><Name>Retained Earnings</Name><AccountType>Equity</AccountType><SpecialAccount>RetEarnings</SpecialAccount><Inactive>F</Inactive></ChartOfAccount>" +
                "<ChartOfAccount><Key>3</Key><AccountNumber>" + prefix + "4000</AccountNumber><Name>Landscaping Income</Name><AccountType>Income</AccountType><Inactive>F</Inactive></ChartOfAccount>";
        }

        private static string DepositLine(int key, int document, string main, int account, decimal amount, int next)
        {
            return "<TranLines><Key>" + key + "</Key><Document>" + document + "</Document><Line>0</Line><TransactionType>Deposit</TransactionType><Date>2026-12-10T00:00:00</Date><DocumentMain>" + main + "</DocumentMain><DocumentNumber></DocumentNumber><Due>2026-12-10T00:00:00</Due><Entity>0</Entity><EntityType></EntityType><Account>" + account + "</Account><AccountType>Bank</AccountType><AccountAsset>0</AccountAsset><AccountCOGS>0</AccountCOGS><DebitCOGS>0</DebitCOGS><Amount>" + amount + "</Amount><Item>0</Item><ItemType></ItemType><ItemCount>0</ItemCount><UnitPrice>0</UnitPrice><InvoicedCount>0</InvoicedCount><ReceivedCount>0</ReceivedCount><IsClosed>F</IsClosed><Memo></Memo><NextTransaction>" + next + "</NextTransaction><PaymentMethod>0</PaymentMethod><SalesTaxKey>0</SalesTaxKey></TranLines>";
        }

        private static string DepositDoc(int key, int first)
        {
            return "<TranDocs><Key>" + key + "</Key><TransactionType>Deposit</TransactionType><Date>2026-12-10T00:00:00</Date><DocumentNumber></DocumentNumber><DocumentNumber2></DocumentNumber2><Memo></Memo><DocumentMessage></DocumentMessage><CustomerMessage>0</CustomerMessage><FirstLink>0</FirstLink><FirstTransaction>" + first + "</FirstTransaction><SalesRepKey>0</SalesRepKey><ShipDate>2026-12-10T00:00:00</ShipDate><ShipmentMethod>0</ShipmentMethod><Terms>0</Terms><Address1></Address1><Address2></Address2><Address3></Address3><Address4></Address4><Address5></Address5><City></City><State></State><PostalCode></PostalCode><CompanyAddress1></CompanyAddress1><CompanyAddress2></CompanyAddress2><CompanyAddress3></CompanyAddress3><CompanyAddress4></CompanyAddress4><CompanyAddress5></CompanyAddress5><CompanyCity></CompanyCity><CompanyState></CompanyState><CompanyPostalCode></CompanyPostalCode></TranDocs>";
        }

        // A source company without an expense account: the defaults still take the income account as
        // the default sales account instead of stopping the conversion.
        [Fact]
        public void DefaultsWithoutAnExpenseAccountStillSetTheSalesAccount()
        {
            var source = new QuickBooksAdapter(SourceCompany(("ChartOfAccount", Accounts("7"))));
            Convert(new ChartofAccountsAdapter(), source);

            DefaultsAdapter.UpdateDefaults();

            Assert.Equal(System.Convert.ToInt64(ConversionCompany.Scalar("SELECT glacntnumber FROM chart WHERE accountid = '74000'")),
                (long)Sage.Zenvato.BusinessLogic.ARDefaults.Instance.DefaultSalesAccount);
        }

        // A deposit whose lines have no header line is left out; the deposit before it keeps only its
        // own lines.
        [Fact]
        public void DepositWithoutHeaderLineLeavesThePreviousDepositAlone()
        {
            var source = new QuickBooksAdapter(SourceCompany(
                ("ChartOfAccount", Accounts("8")),
                ("Deposits", DepositDoc(300, 3000) + DepositDoc(301, 3010) +
                    DepositLine(3000, 300, "T", 1, 100m, 3001) + DepositLine(3001, 300, "F", 3, -100m, 0) +
                    DepositLine(3010, 301, "F", 3, -40m, 0))));
            QuickBooksConversionParameters.Instance.TransactionCheckDate = new DateTime(2026, 1, 1);
            QuickBooksConversionParameters.Instance.SelectedLists = new System.Collections.ArrayList();
            Convert(new ChartofAccountsAdapter(), source);

            Convert(new DepositsAdapter(), source);

            Assert.Equal(1L, ConversionCompany.Scalar("SELECT COUNT(*) FROM jrnlhdr WHERE reference LIKE 'DEP%'"));
            Assert.Equal(2L, ConversionCompany.Scalar("SELECT COUNT(*) FROM jrnlrow r JOIN jrnlhdr h ON h.postorder = r.postorder WHERE h.reference LIKE 'DEP%'"));
        }
    }
}
