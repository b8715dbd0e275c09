using System;
using System.Collections;
using Xunit;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes.Tests
{
    public class KeyInfoTests
    {
        [Fact]
        public void CompositeKeysMatchColumnByColumnAndFindEachOtherInAMap()
        {
            var g = Guid.NewGuid();
            var a = new KeyInfo<int, string, Guid, short>(1, "A", g, 5);
            var b = new KeyInfo<int, string, Guid, short>(1, "A", g, 5);
            var c = new KeyInfo<int, string, Guid, short>(1, "A", Guid.Empty, 5);

            Assert.True(a == b);
            Assert.True(a.Equals((object)b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.True(a != c);
            Assert.False(a.Equals((object)null));
            Assert.False(a.Equals((object)new KeyInfo<int, string, Guid>(1, "A", g)));

            var map = new Hashtable { [a] = "row" };
            Assert.Equal("row", map[b]);
            Assert.Null(map[c]);

            KeyInfoBase key = a;
            Assert.Equal(4, key.NumberOfColumnsInKey);
            Assert.Equal("A", key.KeyValue(1));
            Assert.Equal(typeof(Guid), key.TypeOfKey(2));
            Assert.Throws<IndexOutOfRangeException>(() => key.KeyValue(4));
            Assert.Null(key.CustomKey);
            Assert.Equal("Key(7)", new KeyInfo<int>(7).ToString());
        }

        [Fact]
        public void OnlyAKeyWithAColumnOffItsDefaultCountsAsAssigned()
        {
            Assert.False(KeyInfo<Guid>.EmptyKey.HasBeenAssigned);
            Assert.False(new KeyInfo<string>().HasBeenAssigned);
            Assert.True(new KeyInfo<string>("x").HasBeenAssigned);
            Assert.False(new KeyInfo<int, int, int, int>().HasBeenAssigned);
            Assert.False(new KeyInfo<int, int, int, int, int>(0, 0, 0, 0, 0).HasBeenAssigned);
            Assert.True(new KeyInfo<int, int, int, int, int>(0, 0, 0, 0, 7).HasBeenAssigned);
            Assert.True(new KeyInfo<int, int, int, int>(0, 3, 0, 0).HasBeenAssigned);
        }
    }

    public class AmountTests
    {
        [Fact]
        public void MoneyIsKeptAtTwoPlacesRoundedHalfAwayFromZero()
        {
            decimal amount = new Currency(3m * 1.005m);
            Assert.Equal(3.02m, amount);

            Currency refund = -2.345m;
            Assert.Equal(-2.35m, (decimal)refund);
            Assert.Equal((-2.35m).ToString("0.00"), refund.ToString());

            Currency total = 0;
            total += 0.105m;
            total += 0.105m;
            Assert.Equal(0.22m, (decimal)total);

            var copy = (Currency)refund.Clone();
            Assert.Equal(refund, copy);
            Assert.NotSame(refund, copy);

            Assert.Equal(5m, (decimal)new Currency(4.995m) + 0m);
            Assert.Equal("0", FixedDecimal.BuildFormatString(0));
            Assert.Equal("0.0000", FixedDecimal.BuildFormatString(4));
        }
    }
}
