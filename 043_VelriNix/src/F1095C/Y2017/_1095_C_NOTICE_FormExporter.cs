/*
 * Builds a one-page notice document. It wraps the company in a ViewModel, creates an export
 * context, fills the first page named in formPageNames once, and returns the context's Form.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2017
{
    public static class _1095_C_NOTICE_FormExporter
	{
		//***************************
		// Object Model
		//***************************
		public class ViewModel
		{
			public object Company { get; set; }
		}

		//***************************************************************************
		// Main Code
		//***************************************************************************
		public static FormExporter.FormDocument GenerateForm(
			List<FormExportConfig> configs
			, FilingFormType       formType
			, string               truncChar1
			, string               truncChar2
			, bool isFedSubmitted
			, bool isEmpSubmitted
			, List<string>         formPageNames
			, List<FormExportHandler>  handlers
			, object               company
			, Action<int, int>     progressRptFunc
		)
		{
			Logger.Log("Generating form...");
			var vm = new ViewModel { Company = company };

			var exportContext = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

			Logger.Log("Adding page 1...");
			// formPageNames needs at least one entry, or the List indexer throws. The arguments
			// match those the 1095-C form exporter uses to start an employee's first page, except
			// that the employee number is 0 because the notice has no per-employee page.
			FormExporter.FillPage(vm, exportContext, formPageNames[0], 1, () => true, 0, 0);

			Logger.Log("Form generation complete.");

			return exportContext.Form;
		}
    }
}
