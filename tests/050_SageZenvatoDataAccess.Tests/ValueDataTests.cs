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

}
