/*
 * Serialises a TdxFile to a TDX XML file in the shape TdxReader reads: a tdx root carrying the
 * form name, a headers element with one header per column, and a payee element with one property
 * per binding. Each binding's source becomes a column, literal or addition element, and additions
 * are written recursively through OperandElement. The document is built fully in memory and only
 * written to path by the final Save.
 */
using System.Linq;
using System.Xml.Linq;

using Bratalin.NuForms.Interfaces;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees;


namespace Bratalin.NuForms.DelimitedImporter
{
    public class TdxWriter
    {
        public void Save(TdxFile tdxFile, string formName, string path)
        {
            XDocument tdxDoc = new XDocument(
                new XElement("tdx",
                    new XAttribute("formname", formName)
            ));

            XElement headersElement = new XElement("headers");
            tdxDoc.Root.Add(headersElement);
            // Headers are written in list order with their ColumnIndex; TdxReader sorts them by
            // that index again on load.
            foreach (DelimitedColumn dataColumn in tdxFile.Columns)
            {
				var headerElement = new XElement("header",
					new XAttribute("index", dataColumn.ColumnIndex),
					new XAttribute("name", dataColumn.ColumnName)
				);

				headersElement.Add(headerElement);
			}

            XElement payeeElement = new XElement("payee");
            tdxDoc.Root.Add(payeeElement);            
            foreach (DelimitedImportBinding importBinding in tdxFile.Bindings)
            {
                // XAttribute rejects a null value, so a null property name, column name or literal
                // value makes Save throw before anything is written.
                XElement propertyElement = new XElement("property", 
                    new XAttribute("name", importBinding.PropertyExpr));
                payeeElement.Add(propertyElement);

                // A BindTo of any other type, or null, leaves the property element empty, which
                // TdxReader cannot load back because it binds the first child source.
                if (importBinding.BindTo is DelimAdditionDataSource)
                {
                    XElement additionElement = new XElement("addition");
                    propertyElement.Add(additionElement);

                    // Every operand is written, including literals and nested sums.
                    foreach (var dataSource in ((DelimAdditionDataSource)importBinding.BindTo).Operands)
                    {
                        additionElement.Add(OperandElement(dataSource));
                    }
                }
				else if (importBinding.BindTo is DelimColumnDataSource)
				{
					var columnElement = new XElement("column",
						new XAttribute("name", ((DelimColumnDataSource)importBinding.BindTo).ColumnName));
					propertyElement.Add(columnElement);
				}
                else if (importBinding.BindTo is DelimLiteralDataSource)
                {
                    var literalElement = new XElement("literal",
                        new XAttribute("value", ((DelimLiteralDataSource)importBinding.BindTo).Value));
                    propertyElement.Add(literalElement);
                }
            }
            
            tdxDoc.Save(path);
        }

        /// <summary>
        /// Maps one operand to its element, recursing into nested additions; any other type returns
        /// null, which XContainer.Add ignores, so that operand is left out.
        /// </summary>
        private static XElement OperandElement(object dataSource)
        {
            if (dataSource is DelimAdditionDataSource)
            {
                XElement additionElement = new XElement("addition");
                foreach (var operand in ((DelimAdditionDataSource)dataSource).Operands)
                {
                    additionElement.Add(OperandElement(operand));
                }
                return additionElement;
            }
            if (dataSource is DelimColumnDataSource)
            {
                return new XElement("column",
                    new XAttribute("name", ((DelimColumnDataSource)dataSource).ColumnName));
            }
            if (dataSource is DelimLiteralDataSource)
            {
                return new XElement("literal",
                    new XAttribute("value", ((DelimLiteralDataSource)dataSource).Value));
            }
            return null;
        }
    }

    /// <summary>
    /// Element and attribute names of the TDX format, matching the literal strings TdxReader and
    /// TdxWriter write and read.
    /// </summary>
    public static class TdxConstants
    {
		public const string ROOT = "tdx";
		public const string FORMNAME = "formname";

        public const string PAYEE = "payee";
        public const string HEADERS = "headers";

        public const string HEADER = "header";
        public const string HEADER_INDEX = "index";
        public const string HEADER_NAME = "name";

        public const string PROPERTY = "property";
        public const string PROPERTY_NAME = "name";

		public const string COLUMN = "column";
		public const string COLUMN_NAME = "name";

        public const string ADDITION = "addition";
        public const string LITERAL = "literal";
        public const string VALUE = "value";
	}
}
