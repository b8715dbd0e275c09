/*
 * Data source holding a fixed Value, returned unchanged by the resolver and by ToString.
 */
namespace Bratalin.NuForms.DelimitedImporter
{
    public class DelimLiteralDataSource : IDelimDataSource
	{
		public string Value { get; set; }


        public override string ToString()
        {            
            return Value;
        }        
    }
}
