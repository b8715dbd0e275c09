/*
 * Describes an address verification result as flags: low bits tell which of address and zip
 * matched or could not be compared, and higher bits flag error, unsupported or retry.
 */
using System;

namespace Sage.Framework.EFT.Interfaces
{
    [FlagsAttribute]
    public enum AVSResultCodes
    {
        None = 0x0000,
        AddressMatch = 0x0001,
        Zip9Match = 0x0002,
        Zip5Match = 0x0004,
        AddressAndZip9Match = AddressMatch | Zip9Match,
        AddressAndZip5Match = AddressMatch | Zip5Match,
        NoMatch = 0x0008,
        PartialMatch = 0x0010,
        AddressCompareUnavailable = 0x0100,
        ZipCompareUnavailable = 0x0200,
        Error = 0x10000,
        NotSupported = 0x20000,
        Retry = 0x40000,
        // The acquirer's letter codes (address, 5-digit zip, 9-digit zip), kept apart from the
        // match bits above.
        YYY = 0x100000,
        /// <summary>
        /// The letter codes count up in one field rather than taking a bit each, so YNY | YYY gives
        /// 0x300000, which is ANY, and HasFlag(YYY) is true for ANY.
        /// </summary>
        YNY = 0x200000,
        ANY = 0x300000,
        NYZ = 0x400000,
        YYZ = 0x500000,
        NNN = 0x600000,
        UUU = 0x700000,
        RRR = 0x800000,
        ERR = 0x900000,
        SNU = 0xA00000,
    }
}
