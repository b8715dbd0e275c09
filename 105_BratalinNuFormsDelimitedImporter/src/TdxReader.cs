/*
 * Builds a TdxFile from TDX XML, read either from a file path or from text. Header elements become
 * Columns sorted by their numeric index attribute, which matters because DelimitedDataReader maps
 * fields by list position. Each property element under the single payee element becomes a binding
 * whose source tree is built from its child elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Bratalin.NuForms.Interfaces;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees;


namespace Bratalin.NuForms.DelimitedImporter
{
    public class TdxReader
    {
        public TdxFile Load(string path)
        {
            XDocument tdxDoc = XDocument.Load(path);

            return _getTdxFile(tdxDoc);
            
        }

        public TdxFile Parse(string text)
        {
            XDocument tdxDoc = XDocument.Parse(text);

            return _getTdxFile(tdxDoc);            
        }

        private TdxFile _getTdxFile(XDocument tdxDoc)
        {
            var tdxFile = new TdxFile();

            // Each header needs an integer index and a name attribute; a missing attribute makes
            // .Value throw.
            foreach (var headerNode in tdxDoc.Descendants("header").OrderBy(d => Convert.ToInt32(d.Attribute("index").Value)).ToList())
            {
				tdxFile.Columns.Add(new DelimitedColumn()
				{
					ColumnIndex = Convert.ToInt32(headerNode.Attribute("index").Value),
					ColumnName = headerNode.Attribute("name").Value					
				});
			}

            // Single throws unless the document holds exactly one payee element.
            var payeeNode = tdxDoc.Descendants("payee").Single();

            foreach (var propertyNode in payeeNode.Descendants("property"))
            {
                // Only the first recognised child source is bound and any others are ignored; a
                // property with none makes the [0] index throw.
                var binding = new DelimitedImportBinding()
                {
                    ClassName = "Payee",
                    PropertyExpr = propertyNode.Attribute("name").Value,
                    BindTo = _getSources(propertyNode)[0],
                };

                tdxFile.Bindings.Add(binding);
            }   
        
            return tdxFile;
        }

        private List<IDelimDataSource> _getSources(XElement sourceContainerNode)
        {
            List<IDelimDataSource> sources = new List<IDelimDataSource>();

            foreach (var sourceNode in sourceContainerNode.Elements())
            {
                // Unrecognised element names are skipped, so they neither count as a source nor
                // fail the load.
                switch (sourceNode.Name.ToString())
                {
                    case "column":
                        sources.Add(_getColumnDataSource(sourceNode));
                        break;
                        
                    case "addition":
                        sources.Add(_getAdditionDataSource(sourceNode));                        
                        break;
                        
                    case "literal":                        
                            sources.Add(_getLiteralDataSource(sourceNode));                        
                        break;
                }
            }
            
            return sources;
        }

        /// <summary>
        /// Recurses through _getSources, so additions can nest to any depth; an addition with no
        /// recognised children gets an empty Operands list.
        /// </summary>
        private IDelimDataSource _getAdditionDataSource(XElement source)
        {
            return new DelimAdditionDataSource()
            {
                Operands = _getSources(source)
            };
        }

        private IDelimDataSource _getColumnDataSource(XElement source)
        {
            return new DelimColumnDataSource()
            {
                ColumnName = source.Attribute("name").Value,
            };
        }

        private IDelimDataSource _getLiteralDataSource(XElement source)
        {
            return new DelimLiteralDataSource()
            {
                Value = source.Attribute("value").Value,
            };
        }
    }
}
