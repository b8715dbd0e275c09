/*
 * Turns a data source tree into a string for one DelimitedLine: columns are looked up by name,
 * literals are returned as they stand, and additions are summed as decimals by calling GetValue on
 * each operand.
 */
using System;

using Bratalin.NuForms.Interfaces.Payees;


namespace Bratalin.NuForms.DelimitedImporter
{
    public class DelimitedValueResolver : IValueResolver<DelimitedLine, IDelimDataSource>
    {
        public string ResolverName
        {
            get
            {                
                return "";
            }
        }

        #region IValueResolver Members

        /// <summary>
		/// Gets a delimited line's value for a particular data source</summary>
        /// <param name="dataSource">Delimited line holding the payee data</param>
        /// <param name="sourceExpr"></param>
		/// <returns>string value</returns>
        public string GetValue(DelimitedLine dataSource, IDelimDataSource sourceExpr)
        {
            // Dispatches on the concrete source type; any other type, including null, gives an
            // empty string.
            if (sourceExpr is DelimAdditionDataSource)
            {
                return _getAdditionDataValue(dataSource, (DelimAdditionDataSource)sourceExpr);
            }
            else if (sourceExpr is DelimColumnDataSource)
            {
                return _getColumnDataValue(dataSource, (DelimColumnDataSource)sourceExpr);
            }
            else if (sourceExpr is DelimLiteralDataSource)
            {
                return ((DelimLiteralDataSource)sourceExpr).Value;
            }

            return "";
        }

        /// <summary>
        /// A nested addition is resolved to its decimal string, then cleaned and parsed again like
        /// any other operand.
        /// </summary>
        private string _getAdditionDataValue(DelimitedLine DelimitedLine, DelimAdditionDataSource mappingInfo)
        {
            decimal retVal = 0;
            try
            {
                foreach (IDelimDataSource operand in mappingInfo.Operands)
                {
                    string dataValue = GetValue(DelimitedLine, operand);

                    if (dataValue != "")
                    {
                        // strip things like $,_ and whitespace
                        dataValue = System.Text.RegularExpressions.Regex.Replace(dataValue, @"[^0-9/./\-/(/)]+?", "");
                        // The cleanup above keeps only digits, '.', '-', '(', ')' and '/', so
                        // $1,234.50 becomes 1234.50; a value wrapped in parentheses, e.g.
                        // ($12.00), is turned into -12.00.
                        if (dataValue.Length > 0 && dataValue[0].Equals('('))
                        {
                            if (dataValue[dataValue.Length - 1].Equals(')'))
                            {
                                dataValue = System.Text.RegularExpressions.Regex.Replace(dataValue, @"[^0-9/./-]+?", "");
                                dataValue = "-" + dataValue;
                            }
                        }
                        try
                        {
                            // Parsing uses the current culture; an operand that still fails to
                            // parse adds nothing, while any other exception leaves the loop and
                            // returns the sum so far.
                            retVal = retVal + Convert.ToDecimal(dataValue);
                        }
                        catch (FormatException) { }
                    }
                }
            }
            catch { }

            return retVal.ToString();
        }

        private string _getColumnDataValue(DelimitedLine DelimitedLine, DelimColumnDataSource mappingInfo)
        {
            string strValue = "";
            try
            {
                // A missing column or null name is caught and yields an empty string, which an
                // addition then skips.
                strValue = DelimitedLine[mappingInfo.ColumnName];
            }
            catch { }
            return strValue;
        }
        #endregion

    }
}
