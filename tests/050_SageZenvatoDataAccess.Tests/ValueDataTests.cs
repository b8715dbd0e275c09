using System.Collections.Generic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Xunit;

public class ValueDataTests
{
    // A vendor's 1099 set read from its stored 16-bit value: clearing one type keeps the others, the high
    // byte included.
    [Fact]
    public void ClearingOne1099TypeKeepsTheOthers()
    {
        SetOf1099sData set = new SetOf1099sData((ushort)0x0102);
        set[TypeOf1099.Interest] = false;
        Assert.Equal((ushort)0x0100, set.Bits);
    }

    // Amounts past the int range can be put in a hash set and found again.
    [Fact]
    public void LargeTransactionAmountsHash()
    {
        HashSet<TransactionAmountData> set = new HashSet<TransactionAmountData> { new TransactionAmountData(3000000000m, 0m, 3000000000m) };
        Assert.Contains(new TransactionAmountData(3000000000m, 0m, 3000000000m), set);
    }

    // A package whose tracking number is null can be put in a hash set and found again.
    [Fact]
    public void PackageWithoutTrackingNumberHashes()
    {
        HashSet<UPSPackageData> set = new HashSet<UPSPackageData> { new UPSPackageData { TrackingNumber = null } };
        Assert.Contains(new UPSPackageData { TrackingNumber = null }, set);
    }
}
