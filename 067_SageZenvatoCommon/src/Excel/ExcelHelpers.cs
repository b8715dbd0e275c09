using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Sage.Zenvato.Common.Excel
{
    /// <summary>
    /// Converts grid positions to spreadsheet A1-style addresses inside formula text.
    /// </summary>
    public class ExcelHelpers
    {
        /// <summary>
        /// Zero-based in both arguments. For example, (0,0) gives "A1", (4,27) gives "AB5", and
        /// column 701 gives "ZZ". Columns 0 to 701 take one or two letters. Negative input is not
        /// checked.
        /// </summary>
        public static string GetExcelCellAddrZeroBased(int row, int column)
        {
            StringBuilder ret = new StringBuilder();

            // NOTE: Since this is valid only for ApplyFormula we are restricting
            //       columns to reach AA which gives us the biggest column address
            //       "URL:http://office.microsoft.com/en-us/excel-help/specifications-and-limits-HP005199291.aspx"

            if (column >= 26)
            {
                // First letter for columns 26 and up. Column 27 gives 27/26 = 1, which maps to
                // 'A'.
                ret.Append((char)((65 + (column / 26) - 1)));
            }

            // Last letter. Column 27 gives 27 % 26 = 1, which maps to 'B'.
            ret.Append((char)((column % 26) + 65));

            // Excel row addresses start at 1, not 0
            ret.Append(row + 1);

            // Return the actual string
            return ret.ToString();
        }

        // Formula addresses are stored using format "row, col". Excel uses 'A', 'B', etc.
        static public string EncodeGridCellAddress(int row, int column)
        {
            // Example: (2,5) gives "<<2,5>>". Only non-negative numbers are matched by the
            // decoder.
            return string.Format("<<{0},{1}>>", row, column);
        }

        // Processes "fixed-up" formulas containing encoded cell addresses, decodes addresses
        // then replaces with Excel column+row addresses.
        // This is the counterpart to EncodeGridCellAddress().
        static public string ReplaceGridCellAddrWithExcelCellAddr(string formula, int dispRow, int dispColumn)
        {
            // Find all the grid cell addresses embedded in the string
            Regex cellAddrRegEx = new Regex(@"\<\<([0-9]+),([0-9]+)\>\>");

            // Initial match
            string result = formula;
            // The search restarts from the start each time, which works because every replacement
            // removes all "<<" markers of that text. Replace swaps every identical marker at once,
            // so repeats cost one pass. Example: "<<0,1>>+<<2,0>>" with dispRow 3 and dispColumn 1
            // gives "C4+B6".
            Match normCellMatch = cellAddrRegEx.Match(result);

            while (normCellMatch.Success)
            {
                // Get grid cell address from formula
                int zeroBasedItemRow = int.Parse(normCellMatch.Result("$1"));
                // Digit runs too long for an int make int.Parse throw OverflowException.
                int zeroBasedItemCol = int.Parse(normCellMatch.Result("$2"));

                // Convert to Excel address
                string excelCellAddr = GetExcelCellAddrZeroBased(
                    zeroBasedItemRow + dispRow, zeroBasedItemCol + dispColumn);

                // Replace grid address with Excel address
                result = result.Replace(normCellMatch.Value, excelCellAddr);

                // Next match
                normCellMatch = cellAddrRegEx.Match(result);
            }

            // Returns the formula unchanged when it has no markers. A null formula throws.
            return result;
        }
    }
}
