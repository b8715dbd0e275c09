using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Xunit;

namespace Sage.DALRONO.RALNONO.Framework.Common.Tests
{
    public class KeyedDataListTests
    {
        class Row : IKeyedData<KeyInfo<int, string>>
        {
            public Row(int id, string code) { Key = new KeyInfo<int, string>(id, code); }
            public KeyInfo<int, string> Key { get; }
        }

        static KeyInfo<int, string> K(int id, string code) => new KeyInfo<int, string>(id, code);

        [Fact]
        public void KeysFollowTheirItemsThroughSortRemoveAndReplace()
        {
            var list = new KeyedDataList<KeyInfo<int, string>, Row>();
            Row r3 = new Row(3, "c"), r1 = new Row(1, "a"), r2 = new Row(2, "b");
            list.Add(r3); list.Add(r1); list.Add(r2);
            Assert.Equal(1, list.IndexOfKey(K(1, "a")));
            Assert.Equal(-1, list.IndexOfKey(K(1, "b")));

            var byId = new ComparisonWrapper<Row>((x, y) => x.Key.Key.CompareTo(y.Key.Key));
            list.Sort(byId);
            Assert.Equal(new[] { 1, 2, 3 }, list.Select(r => r.Key.Key));
            Assert.Equal(0, list.IndexOfKey(K(1, "a")));
            Assert.Same(r3, list.GetItemByKey(K(3, "c")));
            Assert.Equal(1, list.BinarySearch(new Row(2, "x"), byId));
            Assert.Equal(~3, list.BinarySearch(new Row(9, "x"), byId));

            list.RemoveByKey(K(1, "a"));
            Assert.False(list.ContainsKey(K(1, "a")));
            Assert.Equal(0, list.IndexOfKey(K(2, "b")));
            Assert.Equal(1, list.IndexOfKey(K(3, "c")));

            var newer = new Row(2, "b");
            list.SetItem(newer);
            Assert.Equal(2, list.Count);
            Assert.Same(newer, list[K(2, "b")]);
            Assert.ThrowsAny<ArgumentException>(() => list.Add(new Row(3, "c")));
            Assert.Throws<ArgumentException>(() => list[K(5, "e")] = newer);
        }

        [Fact]
        public void KeysStayOnTheirItemsAfterRangeRemovalAndRejectedDuplicates()
        {
            var list = new KeyedDataList<KeyInfo<int, string>, Row>();
            for (int i = 0; i < 6; i++)
                list.Add(new Row(i, "r" + i));

            list.RemoveRange(1, 3);
            Assert.Equal(new[] { 0, 4, 5 }, list.Select(r => r.Key.Key));
            Assert.Equal(1, list.IndexOfKey(K(4, "r4")));
            Assert.Equal(2, list.IndexOfKey(K(5, "r5")));

            Assert.ThrowsAny<ArgumentException>(() => list.Insert(1, new Row(5, "r5")));
            Assert.Equal(3, list.Count);
            Assert.Equal(1, list.IndexOfKey(K(4, "r4")));
            Assert.Equal(2, list.IndexOfKey(K(5, "r5")));

            Assert.ThrowsAny<ArgumentException>(() => list[0] = new Row(4, "r4"));
            Assert.Equal(0, list.IndexOfKey(K(0, "r0")));
            Assert.Equal(1, list.IndexOfKey(K(4, "r4")));
        }

        [Fact]
        public void RangesThatAreOnlyEnumerableAreAddedAndInserted()
        {
            var list = new KeyedDataList<KeyInfo<int, string>, Row>();
            list.AddRange(new HashSet<Row> { new Row(1, "a") });
            list.AddRange(Enumerable.Range(2, 2).Select(i => new Row(i, "b")));
            list.InsertRange(0, Enumerable.Range(7, 1).Select(i => new Row(i, "c")));

            Assert.Equal(new[] { 7, 1, 2, 3 }, list.Select(r => r.Key.Key));
            Assert.Equal(3, list.IndexOfKey(K(3, "b")));
        }
    }

    public class BasicListSortTests
    {
        public class Item
        {
            public Item(string name) { Name = name; }
            public string Name { get; }
        }

        class Items : Sage.DALRONO.RALNONO.Framework.Common.Collections.BasicList<Item> { }

        [Fact]
        public void SortsByPropertyOrderAndByWeakComparerOnANonGenericSubclass()
        {
            var list = new Items { new Item("b"), new Item("c"), new Item("a") };
            PropertyDescriptor name = TypeDescriptor.GetProperties(typeof(Item))["Name"];

            list.Sort(new List<KeyValuePair<PropertyDescriptor, PropertySortDirection>>
                { new KeyValuePair<PropertyDescriptor, PropertySortDirection>(name, PropertySortDirection.Descending) });
            Assert.Equal(new[] { "c", "b", "a" }, list.Select(i => i.Name));
            Assert.True(list.IsSorted);

            list.Sort(new NameComparer());
            Assert.Equal(new[] { "a", "b", "c" }, list.Select(i => i.Name));
        }

        class NameComparer : IComparer
        {
            public int Compare(object x, object y) => string.CompareOrdinal(((Item)x).Name, ((Item)y).Name);
        }
    }

    public class MergeTests
    {
        [Fact]
        public void OnlyAFieldChangedOnOneSideMerges()
        {
            // Unchanged here, changed on disk: take the stored value.
            Assert.Equal(MergeAction.PullValue, MergeHelper.Merge(false, 5, 7, 5));
            // Changed here and on disk: conflict.
            Assert.Equal(MergeAction.Fail, MergeHelper.Merge(true, 5, 7, 6));
            // Changed here only: keep ours.
            Assert.Equal(MergeAction.None, MergeHelper.Merge(true, 5, 5, 6));
            // A caller that forbids merging turns a pull into a failure.
            Assert.Equal(MergeAction.Fail, MergeHelper.Merge(false, 5, 7, 5, true));
            Assert.Equal(MergeAction.ReplaceCurrentValue, MergeHelper.Merge(false, "a", "b", "a", false));
            Assert.Equal(MergeAction.Conflict, MergeHelper.Merge(true, 1, 2, 3, false));
        }
    }

    public class LogFileTests
    {
        [Fact]
        public void OnlyEnabledCategoriesAtTheCurrentLevelReachTheDailyFile()
        {
            string home = Path.Combine(Path.GetTempPath(), "logtest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            try
            {
                var log = new ZenvatoLogFile(typeof(LogFileTests));
                log.Activate();
                log.LoggingState = true;
                log.CurrentLoggingLevel = LogFile.LoggingLevel.Low;
                log.DisplayCategories = "Data Access, sql";

                log.Error(LogFile.LogCategory.DataAccess, "kept");
                log.Info(LogFile.LogCategory.DataAccess, "below level");
                log.Error(LogFile.LogCategory.Cache, "category off");
                log.Error(LogFile.LogCategory.SQL, "same as Sql");
                log.DoNotDisplayCategories = "DATAACCESS";
                log.Error(LogFile.LogCategory.DataAccess, "switched off");
                Assert.False(log.WillLogError(LogFile.LogCategory.DataAccess));
                Assert.True(log.WillLogError(LogFile.LogCategory.Sql));

                string file = Directory.GetFiles(home, "* ZenvatoLogFile.log", SearchOption.AllDirectories).Single();
                string[] lines = File.ReadAllLines(file);
                Assert.Equal("Date,Time,Type,Assembly,Source,Description", lines[0]);
                Assert.Equal(3, lines.Length);
                Assert.Contains("\"kept\"", lines[1]);
                Assert.Contains("\"same as Sql\"", lines[2]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                Directory.Delete(home, true);
            }
        }
    }

    public class TableAndProfileTests
    {
        [Fact]
        public void AnonymousRowsBecomeATableWithOneColumnPerProperty()
        {
            var rows = new[] { new { CustomerID = "C1", Amount = 10.5m, Selected = false, Note = (string)null } };
            DataTable table = rows.CopyToDataTableAnonymous();

            Assert.Equal(new[] { "CustomerID", "Amount", "Selected", "Note" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(decimal), table.Columns["Amount"].DataType);
            Assert.Equal("C1", table.Rows[0]["CustomerID"]);
            Assert.Equal(10.5m, table.Rows[0]["Amount"]);
            Assert.Equal(DBNull.Value, table.Rows[0]["Note"]);
            Assert.Equal(DataRowState.Unchanged, table.Rows[0].RowState);
        }

        [Fact]
        public void ProfileValuesAreWrittenReadAndRemovedBySectionAndKey()
        {
            string ini = Path.GetTempFileName();
            try
            {
                File.WriteAllText(ini, "[Lib]\r\n; comment\r\nDataPath = \"C:\\Data\" \r\n");
                Assert.NotEqual(0, Win32.WritePrivateProfileString("Install", "Version", "2026", ini));
                Win32.WritePrivateProfileString("LIB", "LocalDataPath", "D:\\Local", ini);

                var sb = new StringBuilder(255);
                Assert.Equal(7, Win32.GetPrivateProfileString("lib", "datapath", "", sb, 255, ini));
                Assert.Equal("C:\\Data", sb.ToString());
                Win32.GetPrivateProfileString("Lib", "Missing", "fallback  ", sb, 255, ini);
                Assert.Equal("fallback", sb.ToString());
                Win32.GetPrivateProfileString("Lib", "LocalDataPath", "", sb, 4, ini);
                Assert.Equal("D:\\", sb.ToString());
                Assert.Equal(2026, Win32.GetPrivateProfileInt("Install", "Version", 0, ini));
                Assert.Equal(-1, Win32.GetPrivateProfileInt("Install", "Nothing", -1, ini));

                Win32.WritePrivateProfileString("Lib", "DataPath", null, ini);
                Win32.WritePrivateProfileString("Install", null, null, ini);
                Assert.Equal(0, Win32.GetPrivateProfileString("Install", null, "", sb, 255, ini));
                Assert.True(Win32.GetPrivateProfileString("Lib", null, "", sb, 255, ini) > 0);
                Assert.Equal("LocalDataPath", sb.ToString());
            }
            finally
            {
                File.Delete(ini);
            }
        }
    }
}
