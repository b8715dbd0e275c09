using System.Collections.Generic;
using System.Data;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Xunit;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess.Tests
{
    public class EntityDLOTests
    {
        static CustomerDHO Row(int id, string name, decimal balance) { return new CustomerDHO { Id = id, Name = name, Balance = balance, IsAdded = true }; }

        [Fact]
        public void RowIsSavedLoadedChangedAndDeletedInATransaction()
        {
            CustomerTable.Create();
            var dlo = new CustomerDLO();
            using (DbOperationContext op = dlo.GetDbOperationContext(true))
            {
                op.BeginTransaction();
                EntityDHO added = Row(7, "Bell Garden", 12.5m);
                dlo.Save(ref added, op);
                op.Commit();

                var loaded = (CustomerDHO)dlo.Load(new KeyInfo<int>(7), op);
                Assert.Equal("Bell Garden", loaded.Name);
                Assert.Equal(12.5m, loaded.Balance);
                Assert.True(loaded.IsUnchanged);

                op.BeginTransaction();
                loaded.Name = "Bell Garden Supply";
                loaded.IsModified = true;
                EntityDHO changed = loaded;
                dlo.Save(ref changed, op);
                op.Commit();
                var reloaded = (CustomerDHO)dlo.Load(new KeyInfo<int>(7), op);
                Assert.Equal("Bell Garden Supply", reloaded.Name);
                Assert.Equal(2u, ((IntRevision)reloaded.Revision).RevisionNumber);

                // A save from the old image finds its revision gone.
                var stale = Assert.Throws<ConcurrencyException>(() => dlo.Save(ref changed, op));
                Assert.IsType<StaleRecordException>(stale.InnerException);

                dlo.Delete(new KeyInfo<int>(7), op);
                EntityDHO none;
                Assert.False(dlo.TryLoad(new KeyInfo<int>(7), op, out none));
                Assert.Throws<RecordNotFoundException>(() => dlo.Load(new KeyInfo<int>(7), op));
            }
        }

        [Fact]
        public void RolledBackSaveLeavesNoRowAndMissingRowIsNotFound()
        {
            CustomerTable.Create();
            var dlo = new CustomerDLO();
            using (DbOperationContext op = dlo.GetDbOperationContext(useSecondaryConnection: true))
            {
                Assert.True(op.IsOpen);
                op.BeginTransaction();
                EntityDHO row = Row(1, "Alder", 1m);
                dlo.Save(ref row, op);
                Assert.True(dlo.DoesEntityExist(new KeyInfo<int>(1), op));
                op.Rollback();
                Assert.False(dlo.DoesAnyExist(op));

                // Updating a row that was never stored is reported as not found, not as stale.
                var missing = Row(2, "Birch", 2m);
                missing.IsAdded = false;
                EntityDHO update = missing;
                var error = Assert.Throws<ConcurrencyException>(() => dlo.Save(ref update, op));
                Assert.IsType<RecordNotFoundException>(error.InnerException);
            }
        }

        [Fact]
        public void RangeLoadsKeysSortedAndDeletesSeveralKeys()
        {
            CustomerTable.Create();
            var dlo = new CustomerDLO();
            using (DbOperationContext op = dlo.GetDbOperationContext(true))
            {
                foreach (var r in new[] { Row(3, "Cedar", 30m), Row(1, "Alder", 10m), Row(2, "Birch", 20m) })
                {
                    EntityDHO d = r;
                    dlo.Save(ref d, op);
                }

                var two = dlo.LoadRange(new[] { new KeyInfo<int>(3), new KeyInfo<int>(1) }, op).Cast<CustomerDHO>();
                Assert.Equal(new[] { 1, 3 }, two.Select(r => r.Id).OrderBy(i => i));

                var byName = new EntitySortOrder();
                byName.SortOrders.Add(new PropertySortOrder(CustomerProperty.Name, PropertySortDirection.Descending));
                var all = dlo.LoadAll(byName, op).Cast<CustomerDHO>().Select(r => r.Name);
                Assert.Equal(new[] { "Cedar", "Birch", "Alder" }, all);

                dlo.DeleteKeys(new[] { new KeyInfo<int>(1), new KeyInfo<int>(3) }, op);
                Assert.Equal(new[] { "Birch" }, dlo.LoadAll((EntitySortOrder)null, op).Cast<CustomerDHO>().Select(r => r.Name));
            }
        }

        [Fact]
        public void NextAndPreviousKeysFollowEverySortColumn()
        {
            CustomerTable.Create();
            var dlo = new CustomerDLO();
            using (DbOperationContext op = dlo.GetDbOperationContext(true))
            {
                foreach (var r in new[] { Row(1, "Alder", 1m), Row(2, "Alder", 2m), Row(3, "Birch", 3m) })
                {
                    EntityDHO d = r;
                    dlo.Save(ref d, op);
                }

                // Sorted by name, then by number: Alder 1, Alder 2, Birch 3.
                var byNameThenId = new EntityFilter();
                byNameThenId.SortOrders.Add(new PropertySortOrder(CustomerProperty.Name, PropertySortDirection.Ascending));
                byNameThenId.SortOrders.Add(new PropertySortOrder(CustomerProperty.CustomerId, PropertySortDirection.Ascending));
                bool isLast, isFirst;
                Assert.Equal(new KeyInfo<int>(2), dlo.GetNextKey(Row(1, "Alder", 1m), out isLast, byNameThenId, op));
                Assert.False(isLast);
                Assert.Equal(new KeyInfo<int>(3), dlo.GetNextKey(Row(2, "Alder", 2m), out isLast, byNameThenId, op));
                Assert.True(isLast);
                Assert.Equal(new KeyInfo<int>(2), dlo.GetPreviousKey(Row(3, "Birch", 3m), out isFirst, byNameThenId, op));
                Assert.False(isFirst);
            }
        }
    }
}
