/*
 * Reads a price table from a binary file of 32-byte records and collects one vendor's prices into
 * a PriceStruct. Byte 0 of each record holds the vendor number and byte 1 the record kind; amounts
 * are four-byte values in hundredths. GetPrices scans the whole file, so a later record of the
 * same vendor and kind overwrites an earlier one. Kinds that are never found stay at 0.
 */
using System;
using System.IO;
using System.Text;

namespace VelriNix
{
    public class PricingEngine
    {
        public class PriceStruct
        {
            public decimal PerEmpCompleteStandard { get; set; }
            public decimal PerEmpCompleteElectronicOnly { get; set; }
            public decimal MinimumComplete { get; set; }
            public decimal PerEmpFederal { get; set; }
            public decimal MinimumFederal { get; set; }

            public decimal PdfCharge { get; set; }
            public decimal ShippingAndHandlingCharge { get; set; }
        }

        public PriceStruct GetPrices(string filename, string vendorCode)
        {
            var prices = new PriceStruct();

            // The vendor number is compared with a single byte, so only values 0–255 can ever
            // match a record.
            var vc = convertVendorCode(vendorCode);
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader reader = new BinaryReader(fileStream, new ASCIIEncoding()))
                {
                    while (true)
                    {
                        // ReadBytes returns an empty array at end of file, which ends the loop.
                        var line = reader.ReadBytes(32);

                        if (line.Length == 0)
                            break;

                        if (line[0] == vc)
                        {
                            if (line[1] == 16)       // PDF Charge
                            {
                                prices.PdfCharge = convertToDecimal(line, 4);
                            }
                            else if (line[1] == 17)       // Shipping and Handling
                            {
                                prices.ShippingAndHandlingCharge = convertToDecimal(line, 4);
                            }
                            else if (line[1] == 23)       // combined
                            {
                                prices.MinimumComplete = convertToDecimal(line, 4);
                                prices.PerEmpCompleteStandard = convertToDecimal(line, 8);
                                prices.PerEmpCompleteElectronicOnly = convertToDecimal(line, 20);
                            }
                            else if (line[1] == 24)       // federal
                            {
                                prices.MinimumFederal = convertToDecimal(line, 4);
                                prices.PerEmpFederal = convertToDecimal(line, 8);
                            }
                        }
                    }

                }
            }

            return prices;
        }

        /// <summary>
        /// Reads four bytes from offset as a little-endian integer by writing them as hex in
        /// reverse order, then divides by 100. Example: bytes 10 27 00 00 give "00002710", which is
        /// 10000, or 100.00. Convert.ToInt32 with base 16 treats the top bit as a sign, so
        /// "FFFFFFFF" gives -1, or -0.01.
        /// </summary>
        decimal convertToDecimal(byte[] line, int offset)
        {

            return (decimal)(Convert.ToInt32(string.Empty
                                            + hexChar(line[offset + 3])
                                            + hexChar(line[offset + 2])
                                            + hexChar(line[offset + 1])
                                            + hexChar(line[offset + 0])
                                            , 16)) / 100;
        }

        string hexChar(int value)
        {
            return value.ToString("X2");
        }

        /// <summary>
        /// Drops the first three characters and parses the rest; for example, "ABC012" gives 12.
        /// </summary>
        int convertVendorCode(string vendorCode)
        {
            return int.Parse(vendorCode.Substring(3));
        }
    }
}
