using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes.QueryEnums;
using Xunit;

[Collection("CompanyDatabase")]
public class QueryAndSessionTests
{
    private static void AddAccount(DbOperationContext db, string id, string description)
    {
        AccountDHO a = (AccountDHO)AccountDLO.Instance.CreateDHO();
        a.ID = id;
        a.Description = description;
        EntityDHO d = a;
        AccountDLO.Instance.Save(ref d, db);
    }

    // The accounts list view: the map's SQL with the user's filter and sort, run by the list-view executor.
    [Fact]
    public void AccountsListViewWithFilterAndSort()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            AddAccount(db, "LV-1200", "Receivables");
            AddAccount(db, "LV-1100", "Cash");
            AddAccount(db, "LV-4000", "Sales");

            AccountListViewMap map = new AccountListViewMap();
            RequiredMapperFields fields = new RequiredMapperFields();
            fields.Add(new RequiredMapField("AccountID"));
            fields.Add(new RequiredMapField("AccountDescription"));
            map.RequireFields = fields;
            ListViewQuerySettings settings = new ListViewQuerySettings();
            settings.Filters.Add(new ListViewQueryFilterSettings("C.AccountID", " LIKE 'LV-1%'"));
            settings.PrimarySort.FieldName = "AccountID";
            settings.PrimarySort.AscendingSort = true;
            settings.RuntimeData = 2u; // the current period, for the running-balance column

            DataTable rows = RunListView(map, settings, "Accounts");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("LV-1100", rows.Rows[0]["AccountID"]);
            Assert.Equal("Receivables", rows.Rows[1]["AccountDescription"]);
        }
    }

    // The executor runs on the program's thread pool and reports through DataUpdate.
    private static DataTable RunListView(ListViewBaseMapper map, ListViewQuerySettings settings, string table)
    {
        ListViewExecutor executor = new ListViewExecutor(ZenvatoThreadPool.ThreadPoolGroupIds.General, map);
        using (ManualResetEvent done = new ManualResetEvent(false))
        {
            executor.DataUpdate += (sender, e) => done.Set();
            executor.Execute(settings);
            Assert.True(done.WaitOne(20000));
        }
        return executor.TargetDataSet.Tables[table];
    }

    // The contractors' list with the "show inactive vendors" preference left off: the inactive one is not listed.
    [Fact]
    public void Vendor1099ListLeavesOutInactiveVendorsByDefault()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            foreach (string id in new[] { "C99-ACTIVE", "C99-GONE" })
            {
                VendorDHO v = (VendorDHO)VendorDLO.Instance.CreateDHO();
                v.ID = id;
                v.Description = id;
                v.Typeof1099 = TypeOf1099.Misc; // 2, shown as Independent Contractor
                v.IsInactive = id == "C99-GONE";
                EntityDHO d = v;
                VendorDLO.Instance.Save(ref d, db);
            }

            Vendor1099ListViewMap map = new Vendor1099ListViewMap();
            ListViewQuerySettings settings = new ListViewQuerySettings();
            settings.Filters.Add(new ListViewQueryFilterSettings("V.VendorID", " LIKE 'C99-%'"));
            settings.RuntimeData = "2026-12-31"; // the as-of date of the balances
            DataTable rows = RunListView(map, settings, "Vendor1099");
            Assert.Equal(new[] { "C99-ACTIVE" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["VendorID"]));
        }
    }

    // A case-insensitive equality filter finds the row whatever the case of the value typed.
    [Fact]
    public void CaseInsensitiveEqualityFilter()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            CustomerDHO c = (CustomerDHO)CustomerDLO.Instance.CreateDHO();
            c.ID = "KESSLER";
            c.Description = "Kessler Roofing";
            EntityDHO d = c;
            CustomerDLO.Instance.Save(ref d, db);

            StringPropertyFilter filter = new StringPropertyFilter();
            filter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            filter.CaseSensitive = false;
            filter.SetComparisonData(CustomerProperty.ID, "Kessler");
            Dictionary<Enum, string> columns = new Dictionary<Enum, string> { { CustomerProperty.ID, "CustomerID" } };
            string segment;
            List<IDbDataParameter> parameters;
            PropertyFilterHelper.ComposePropertyFilter(filter, out segment, out parameters, columns);
            using (IDbCommand cmd = db.CreateCommand("SELECT COUNT(*) FROM Customers WHERE " + segment))
            {
                foreach (IDbDataParameter p in parameters)
                    cmd.Parameters.Add(p);
                Assert.Equal(1L, Convert.ToInt64(cmd.ExecuteScalar()));
            }
        }
    }

    // An at-or-above filter on the customer ID keeps the IDs from the bound upwards.
    [Fact]
    public void GreaterThanOrEqualFilterKeepsRowsFromTheBound()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            foreach (string id in new[] { "GE-A", "GE-B", "GE-C" })
            {
                CustomerDHO c = (CustomerDHO)CustomerDLO.Instance.CreateDHO();
                c.ID = id;
                c.Description = id;
                EntityDHO d = c;
                CustomerDLO.Instance.Save(ref d, db);
            }

            string segment;
            List<IDbDataParameter> parameters;
            CustomerDLO.Instance.ComposePropertyFilter(new PropertyFilter(CustomerProperty.ID, PropertyFilter.ComparisonOperator.GreaterThanEqualTo, "GE-B"), out segment, out parameters);
            List<string> ids = new List<string>();
            using (IDbCommand cmd = db.CreateCommand("SELECT CustomerID FROM Customers WHERE CustomerID LIKE 'GE-%' AND " + segment + " ORDER BY CustomerID"))
            {
                foreach (IDbDataParameter p in parameters)
                    cmd.Parameters.Add(p);
                using (IDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        ids.Add(r.GetString(0).Trim());
            }
            Assert.Equal(new[] { "GE-B", "GE-C" }, ids);
        }
    }

    // A group holding an Or group, after an earlier clause, keeps the rows that match either operand.
    [Fact]
    public void NestedOrGroupAfterAnEarlierClause()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            foreach (string id in new[] { "NG-A", "NG-B", "NG-C" })
            {
                CustomerDHO c = (CustomerDHO)CustomerDLO.Instance.CreateDHO();
                c.ID = id;
                c.Description = id;
                EntityDHO d = c;
                CustomerDLO.Instance.Save(ref d, db);
            }

            PropertyFilterGroup either = new PropertyFilterGroup();
            either.Combination = PropertyFilterGroup.CombinationOperator.Or;
            either.Operands.Add(new PropertyFilter(CustomerProperty.ID, PropertyFilter.ComparisonOperator.EqualTo, "NG-A"));
            either.Operands.Add(new PropertyFilter(CustomerProperty.ID, PropertyFilter.ComparisonOperator.EqualTo, "NG-C"));
            PropertyFilterGroup filter = new PropertyFilterGroup();
            filter.Operands.Add(either);
            List<string> ids = new List<string>();
            using (IDbCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = "SELECT CustomerID FROM Customers WHERE CustomerID LIKE 'NG-%'" + CustomerDLO.Instance.ComposePropertyFilterGroup(cmd, filter, false) + " ORDER BY CustomerID";
                using (IDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        ids.Add(r.GetString(0).Trim());
            }
            Assert.Equal(new[] { "NG-A", "NG-C" }, ids);
        }
    }

    // A search on phone or fax with inactive vendors hidden finds each active vendor that has the number in either.
    [Fact]
    public void PhoneOrFaxSearchHidingInactiveVendors()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            foreach (string id in new[] { "PH-TEL", "PH-FAX", "PH-OLD" })
            {
                VendorDHO v = (VendorDHO)VendorDLO.Instance.CreateDHO();
                v.ID = id;
                v.Description = id;
                if (id == "PH-FAX")
                    v.FAXNumber = "555-0142";
                else
                    v.PhoneNumber = "555-0142";
                v.IsInactive = id == "PH-OLD";
                EntityDHO d = v;
                VendorDLO.Instance.Save(ref d, db);
            }
        }
        QuerySpecification settings = new QuerySpecification(new List<Enum> { VendorQueryProperty.ID });
        settings.HideInactive = true;
        settings.Filters.Combination = PropertyFilterGroup.CombinationOperator.Or;
        settings.Filters.Operands.Add(new PropertyFilter(VendorQueryProperty.PhoneNumber, PropertyFilter.ComparisonOperator.EqualTo, "555-0142"));
        settings.Filters.Operands.Add(new PropertyFilter(VendorQueryProperty.FAXNumber, PropertyFilter.ComparisonOperator.EqualTo, "555-0142"));
        DataTable rows = VendorDefaultQLO.Instance.Execute(settings).Tables[0];
        Assert.Equal(new[] { "PH-FAX", "PH-TEL" }, rows.Rows.Cast<DataRow>().Select(r => ((string)r[0]).Trim()).OrderBy(id => id));
    }

    private sealed class FlagExecutor : AsyncQueryExecutor
    {
        public bool Ran;
        public FlagExecutor() : base(ZenvatoThreadPool.ThreadPoolGroupIds.RuleRunning, new DataSet()) { }
        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            CheckForUserCancel();
            Ran = true;
        }
    }

    // A query canceled while it still waits in the pool's queue does not run.
    [Fact]
    public void CancelWhileQueuedStopsTheQuery()
    {
        ZenvatoThreadPool.ThreadPoolGroupIds group = ZenvatoThreadPool.ThreadPoolGroupIds.RuleRunning;
        using (ManualResetEvent release = new ManualResetEvent(false))
        using (ManualResetEvent done = new ManualResetEvent(false))
        {
            // Every worker the pool allows is kept busy, so the query stays queued.
            for (int i = 0; i < Environment.ProcessorCount * 2; i++)
            {
                ManualResetEvent started = new ManualResetEvent(false);
                ZenvatoThreadPool.Instance.Add(group, s => { started.Set(); release.WaitOne(); }, null);
                Assert.True(started.WaitOne(20000));
            }
            FlagExecutor executor = new FlagExecutor();
            executor.DataUpdate += (sender, e) => done.Set();
            executor.Execute(new ListViewQuerySettings());
            executor.Cancel();
            release.Set();
            Assert.True(done.WaitOne(20000));
            Assert.False(executor.Ran);
        }
    }

    private sealed class ItemSalesTotal : TotalCustomizationInfo
    {
        public ItemSalesTotal(PostStatusFilterType post) : base("Sales", TotalTypes.SalesTotal, ResultTypes.sumAndCount)
        {
            m_statusFilterTypes.m_postStatus = post;
        }
        public override FromToDateData DateRange { get { return new FromToDateData(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)); } }
        public override string DateDisplayString { get { return "2026"; } }
    }

    // An item's sales total limited to posted invoices counts the posted one only.
    [Fact]
    public void ItemSalesTotalOfPostedInvoicesOnly()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            foreach (int posted in new[] { 1, 0 })
            {
                foreach (string sql in new[] {
                    "INSERT INTO JrnlHdr (JournalEx, TransactionDate, TrxIsPosted, JournalGUID) VALUES (9, '2026-03-01', " + posted + ", ?)",
                    "INSERT INTO JrnlRow (PostOrder, RowType, ItemRecordNumber, Amount, RGUID) SELECT MAX(PostOrder), 0, 4711, " + (posted == 1 ? "-50" : "-7") + ", ? FROM JrnlHdr" })
                    using (IDbCommand cmd = db.CreateCommand(sql))
                    {
                        IDbDataParameter guid = cmd.CreateParameter();
                        guid.Value = Guid.NewGuid().ToByteArray();
                        cmd.Parameters.Add(guid);
                        cmd.ExecuteNonQuery();
                    }
            }
        }
        TotalsQuerySettings settings = new TotalsQuerySettings { RecordNumber = 4711, CustomizationSettings = new TotalCustomizationInfoCollection() };
        settings.CustomizationSettings.Add(new ItemSalesTotal(PostStatusFilterType.PostedOnly));
        InventoryTotalsExecutor executor = new InventoryTotalsExecutor(ZenvatoThreadPool.ThreadPoolGroupIds.General);
        using (ManualResetEvent done = new ManualResetEvent(false))
        {
            executor.DataUpdate += (sender, e) => done.Set();
            executor.Execute(settings);
            Assert.True(done.WaitOne(20000));
        }
        DataRow row = executor.TargetDataSet.Tables["Totals"].Rows[0];
        Assert.Equal(1L, Convert.ToInt64(row[InventoryTotalsColumns.NumOfTrans]));
        Assert.Equal(50m, Convert.ToDecimal(row[InventoryTotalsColumns.Amount]));
    }

    // With the company database out of reach, a totals query and a list view report Canceled, not a data update.
    [Fact]
    public void QueriesOutOfReachOfTheDatabaseReportCanceled()
    {
        DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(CompanyDatabase.Server, "zvdal_gone", CompanyDatabase.User, CompanyDatabase.Password));
        try
        {
            TotalsQuerySettings totals = new TotalsQuerySettings { RecordNumber = 4711, CustomizationSettings = new TotalCustomizationInfoCollection() };
            totals.CustomizationSettings.Add(new ItemSalesTotal(PostStatusFilterType.PostedOnly));
            Assert.Equal("Canceled", Outcome(new InventoryTotalsExecutor(ZenvatoThreadPool.ThreadPoolGroupIds.General), totals));
            Assert.Equal("Canceled", Outcome(new ListViewExecutor(ZenvatoThreadPool.ThreadPoolGroupIds.General, new AccountListViewMap()), new ListViewQuerySettings()));
        }
        finally
        {
            DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(CompanyDatabase.Server, CompanyDatabase.Company, CompanyDatabase.User, CompanyDatabase.Password));
        }
    }

    private static string Outcome(AsyncQueryExecutor executor, Sage.DALRONO.RALNONO.Framework.DataTypes.QuerySettings settings)
    {
        string outcome = null;
        using (ManualResetEvent done = new ManualResetEvent(false))
        {
            executor.DataUpdate += (sender, e) => { outcome = "DataUpdate"; done.Set(); };
            executor.Canceled += (sender, e) => { outcome = "Canceled"; done.Set(); };
            executor.Execute(settings);
            Assert.True(done.WaitOne(20000));
        }
        return outcome;
    }

    private sealed class UnconvertedInvoicesTotal : TotalCustomizationInfo
    {
        public UnconvertedInvoicesTotal() : base("Invoices", TotalTypes.Invoices, ResultTypes.sumAndCount)
        {
            m_statusFilterTypes.m_convertedStatus = ConvertedStatusFilterType.Unconverted;
        }
        public override FromToDateData DateRange { get { return new FromToDateData(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)); } }
        public override string DateDisplayString { get { return "2026"; } }
    }

    // A customer's invoice total limited to unconverted invoices counts the one not linked to another transaction.
    [Fact]
    public void CustomerTotalOfUnconvertedInvoicesOnly()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            foreach (int link in new[] { 0, 1 })
            {
                foreach (string sql in new[] {
                    "INSERT INTO JrnlHdr (JournalEx, CustVendID, TransactionDate, MainAmount, JournalGUID) VALUES (20, 4712, '2026-04-01', " + (link == 0 ? "30" : "8") + ", ?)",
                    "INSERT INTO JrnlRow (PostOrder, LinkToAnotherTrx, RGUID) SELECT MAX(PostOrder), " + link + ", ? FROM JrnlHdr" })
                    using (IDbCommand cmd = db.CreateCommand(sql))
                    {
                        IDbDataParameter guid = cmd.CreateParameter();
                        guid.Value = Guid.NewGuid().ToByteArray();
                        cmd.Parameters.Add(guid);
                        cmd.ExecuteNonQuery();
                    }
            }
        }
        TotalsQuerySettings settings = new TotalsQuerySettings { RecordNumber = 4712, CustomizationSettings = new TotalCustomizationInfoCollection() };
        settings.CustomizationSettings.Add(new UnconvertedInvoicesTotal());
        TotalsExecutor executor = new TotalsExecutor(ZenvatoThreadPool.ThreadPoolGroupIds.General);
        using (ManualResetEvent done = new ManualResetEvent(false))
        {
            executor.DataUpdate += (sender, e) => done.Set();
            executor.Execute(settings);
            Assert.True(done.WaitOne(20000));
        }
        DataRow row = executor.TargetDataSet.Tables["Totals"].Rows[0];
        Assert.Equal(1L, Convert.ToInt64(row[TotalsColumns.NumOfTrans]));
        Assert.Equal(30m, Convert.ToDecimal(row[TotalsColumns.Amount]));
    }

    // A seat: taken, counted, kept alive by the heartbeat, given back.
    [Fact]
    public void UserSeatHeartbeatAndSessionCount()
    {
        Assert.True(SessionManagerTimestamp.AcquireSessionEnv("AMORGAN", 2));
        Assert.Equal(1u, SessionManagerTimestamp.GetSessionCountEnv());
        SessionManagerTimestampEventArgs beat = new SessionManagerTimestampEventArgs();
        beat.LoginUser = "AMORGAN";
        beat.UpdateEnvironmentSession = true;
        SessionManagerTimestamp.UpdateSessionTimestamp(beat);
        Assert.Equal(1u, SessionManagerTimestamp.GetSessionCountEnv());
        SessionManagerTimestamp.ReleaseSessionEnv("AMORGAN");
        Assert.Equal(0u, SessionManagerTimestamp.GetSessionCountEnv());
    }

    // Cleaning up after abnormally ended sessions drops the stale session user and keeps an ordinary account whose
    // name merely begins with the same letters.
    [Fact]
    public void SessionUserCleanupKeepsOrdinaryAccounts()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            PervasiveDbManager.CreateDbUser(db, "DA_00042", "stale", null);
            PervasiveDbManager.CreateDbUser(db, "DAVIES", "keeper", null);
            try
            {
                PervasiveDbManager.CleanupDirectAccessDbUsers(db);
                Assert.False(PervasiveDbManager.DoesDbUserExist(db, "DA_00042"));
                Assert.True(PervasiveDbManager.DoesDbUserExist(db, "DAVIES"));
            }
            finally
            {
                PervasiveDbManager.DropDbUser(db, "DA_00042");
                PervasiveDbManager.DropDbUser(db, "DAVIES");
            }
        }
    }
}
