using System;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Tests;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Xunit;

namespace Sage.DALRONO.RALNONO.Framework.Tests
{
    /// <summary>A query of the Customer table as the program's query executors run one.</summary>
    sealed class CustomerBalanceQuery : QueryManager
    {
        sealed class Settings : QuerySettings { public decimal AtLeast; }

        sealed class Executor_ : QueryExecutor
        {
            public override DataSet Execute(QuerySettings settings, DbOperationContext op)
            {
                IDbCommand select = op.CreateCommand("SELECT Name FROM Customer WHERE Balance >= @AtLeast ORDER BY Name");
                select.Parameters.Add(DbManager.Instance.CreateParameter("@AtLeast", ((Settings)settings).AtLeast, DbType.Decimal));
                var result = new DataSet();
                op.FillDataAdapter(op.CreateDataAdapter(select), result);
                return result;
            }
        }

        public CustomerBalanceQuery(decimal atLeast) : base(new Settings { AtLeast = atLeast }) { }
        protected override QueryExecutor Executor { get { return new Executor_(); } }
        public override DataSet Execute()
        {
            using (DbOperationContext op = DbManager.Instance.GetOperationContext(true))
                return Execute(op);
        }
    }

    /// <summary>An order line with a calculated field and no validation attributes.</summary>
    public sealed class OrderLine : ValidatingComponent
    {
        decimal m_quantity;

        public decimal Quantity
        {
            get { return m_quantity; }
            set { PrePropertySet("Quantity", m_quantity, value); m_quantity = value; PostPropertySet("Quantity", value); }
        }

        [Sage.DALRONO.RALNONO.Framework.BusinessLogic.DataTypes.DependsOn("Quantity")]
        public decimal Amount { get { return m_quantity * 2.5m; } }

        public override object Clone() { return MemberwiseClone(); }
    }

    /// <summary>Stands in for a collaboration service: keeps the transaction manager registered
    /// with it and answers every other call with its type's default; with Refused set, it answers
    /// yes to every yes/no call but that one.</summary>
    sealed class CollaborationSpy : RealProxy
    {
        public object Registered;
        public string Refused;
        public readonly System.Collections.Generic.List<string> Calls = new System.Collections.Generic.List<string>();
        public CollaborationSpy(Type service) : base(service) { }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Calls.Add(call.MethodName);
            if (call.MethodName == "SetTransactionManager") Registered = call.Args[0];
            Type type = ((MethodInfo)call.MethodBase).ReturnType;
            object answer = Refused != null && type == typeof(bool) ? call.MethodName != Refused : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
        }
    }

    public class FrameworkTests
    {
        static bool Exists(int id)
        {
            using (DbOperationContext op = DbManager.Instance.GetOperationContext(true))
                return new CustomerDLO().DoesEntityExist(new KeyInfo<int>(id), op);
        }

        [Fact]
        public void EntityIsSavedLoadedChangedAndDeleted()
        {
            CustomerTable.Create();
            var customer = new Customer { Id = 5, Name = "Alder Farm", Balance = 10m, RequiresATransaction = false };
            customer.Save();
            customer.AcceptChanges();   // no transaction of its own, so the caller accepts
            Assert.True(customer.IsUnchanged);
            customer.Name = "Alder Farms";
            customer.Save();            // an update at the accepted revision

            var loaded = new Customer { RequiresATransaction = false };
            loaded.Load(new KeyInfo<int>(5));
            Assert.Equal("Alder Farms", loaded.Name);
            loaded.Balance = 25.5m;
            Assert.True(loaded.IsModified);
            loaded.Save();

            var again = new Customer { RequiresATransaction = false };
            again.Load(new KeyInfo<int>(5));
            Assert.Equal(25.5m, again.Balance);
            again.Delete();
            Assert.False(Exists(5));
        }

        [Fact]
        public void TransactionRollsBackWhenItsWorkFails()
        {
            CustomerTable.Create();
            var failed = Assert.Throws<InvalidOperationException>(() =>
                TransactionManagerFactory.TransactionManager.DoTransaction(() =>
                {
                    new Customer { Id = 8, Name = "Birch Mill", Balance = 1m }.Save();
                    throw new InvalidOperationException("posting failed");
                }));
            Assert.Equal("posting failed", failed.Message);
            Assert.False(Exists(8));
        }

        [Fact]
        public void AManagerClosedAndDroppedLeavesTheRegisteredOneInPlace()
        {
            var backOffice = new CollaborationSpy(typeof(IBackOffice));
            CollaborationUtil.Instance.InitializeInstances((IBackOffice)backOffice.GetTransparentProxy(),
                (ICollaborationService)new CollaborationSpy(typeof(ICollaborationService)).GetTransparentProxy(),
                (ILoginService)new CollaborationSpy(typeof(ILoginService)).GetTransparentProxy());
            try
            {
                using (DbOperationContext op = DbManager.Instance.GetOperationContext(true))
                {
                    // A record lock's own manager, closed on unlock and dropped (Entity.Lock, Unlock).
                    var unlock = new System.Threading.Thread(() => TransactionManagerFactory.Instance.CreateTransactionManager().Close());
                    unlock.Start();
                    unlock.Join();
                    TransactionManager registered = TransactionManagerFactory.TransactionManagerWithExternalDbOperation(op);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Assert.Same(registered, backOffice.Registered);
                    registered.Close();
                }
            }
            finally
            {
                CollaborationUtil.Instance.InitializeInstances(null, null, null);
            }
        }

        [Fact]
        public void ATransactionWhoseUploadIsRefusedReportsNoCommit()
        {
            CollaborationUtil.Instance.InitializeInstances((IBackOffice)new CollaborationSpy(typeof(IBackOffice)) { Refused = "UploadCapturedChangeset" }.GetTransparentProxy(),
                (ICollaborationService)new CollaborationSpy(typeof(ICollaborationService)).GetTransparentProxy(),
                (ILoginService)new CollaborationSpy(typeof(ILoginService)) { Refused = "" }.GetTransparentProxy());
            try
            {
                Assert.False(TransactionManagerFactory.TransactionManager.DoTransaction(() => true));
            }
            finally
            {
                CollaborationUtil.Instance.InitializeInstances(null, null, null);
            }
        }

        [Fact]
        public void ATransactionWhoseDatabaseCannotBeOpenedGivesBackTheLock()
        {
            var backOffice = new CollaborationSpy(typeof(IBackOffice)) { Refused = "" };
            CollaborationUtil.Instance.InitializeInstances((IBackOffice)backOffice.GetTransparentProxy(),
                (ICollaborationService)new CollaborationSpy(typeof(ICollaborationService)).GetTransparentProxy(),
                (ILoginService)new CollaborationSpy(typeof(ILoginService)) { Refused = "" }.GetTransparentProxy());
            CustomerTable.Create();
            DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(CustomerTable.Server, "zv_007_missing", CustomerTable.User, CustomerTable.Password));
            try
            {
                Assert.ThrowsAny<Exception>(() => TransactionManagerFactory.TransactionManager.DoTransaction(() => true));
                Assert.Contains("ReleaseLock", backOffice.Calls);
            }
            finally
            {
                CollaborationUtil.Instance.InitializeInstances(null, null, null);
                CustomerTable.Create();
            }
        }

        [Fact]
        public void CommitAsksTheNativeHostWhetherTheCompanyIsReadOnly()
        {
            // The read-only check lives in the native host (Basics.dll); its stand-in answers that
            // the company is writable, so the entity's own transaction commits.
            CustomerTable.Create();
            var customer = new Customer { Id = 9, Name = "Cedar Hall" };
            customer.Save();
            Assert.True(Exists(9));
            Assert.True(customer.IsUnchanged);
        }

        [Fact]
        public void QueryManagerRunsItsQueryOnTheCallersContext()
        {
            CustomerTable.Create();
            foreach (var c in new[] { new Customer { Id = 1, Name = "Alder", Balance = 5m }, new Customer { Id = 2, Name = "Birch", Balance = 50m } })
            {
                c.RequiresATransaction = false;
                c.Save();
            }
            DataTable rows = new CustomerBalanceQuery(20m).Execute().Tables[0];
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal("Birch", rows.Rows[0]["Name"]);
        }

        [Fact]
        public void ValidationRejectsBadValuesBeforeTheyAreSet()
        {
            var customer = new Customer { Id = 1, Name = "Cedar" };
            Assert.Throws<ValidationException>(() => customer.Name = "A name far longer than twenty");
            Assert.Throws<ValidationException>(() => customer.Balance = 10001m);
            Assert.Equal("Cedar", customer.Name);
            Assert.Equal(0m, customer.Balance);
        }

        [Fact]
        public void ACalculatedFieldIsPostedOnceForEachChangeOfWhatItDependsOn()
        {
            var line = new OrderLine();
            var amounts = new System.Collections.Generic.List<decimal>();
            line.PropertyChanged += (s, e) => { if (e.PropertyName == "Amount") amounts.Add(line.Amount); };
            line.Quantity = 1m;
            line.Quantity = 2m;
            line.Quantity = 4m;
            Assert.Equal(new[] { 2.5m, 5m, 10m }, amounts);
        }
    }
}
