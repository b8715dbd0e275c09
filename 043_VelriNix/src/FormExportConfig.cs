/*
 * One export row mapping a page field to a source property and an optional translate function.
 */
using System;

namespace VelriNix {
	public class FormExportConfig {
		public Int32 PageIndex { get; set; }
		public String FieldName { get; set; }
		public String SourceObject { get; set; }
		public String SourceProperty { get; set; }
		public String TranslateFunctionName { get; set; }
	}
}
