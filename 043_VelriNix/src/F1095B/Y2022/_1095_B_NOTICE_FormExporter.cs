/*
 * Builds a one-page notice by creating an export context from the configs and handlers, then
 * filling page 1 once from a model that holds only the company.
 */
using System;
using System.Collections.Generic;
using VelriNix;
using iTextSharp.text.pdf;

namespace VelriNix.F1095B.Y2022
{
	public static class _1095_B_NOTICE_FormExporter
	{
		public class ViewModel
		{
			public dynamic Company { get; set; }
		}
		
		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs,
			FilingFormType formType, string truncChar1, string truncChar2,
			bool isFedSubmitted, bool isEmpSubmitted,
			List<string> formPageNames, List<FormExportHandler> handlers, 
			dynamic company, Action<int, int> progressRptFunc)
		{
			Logger.Log("Generating form...");

			var model = new ViewModel
			{
				Company = company
			};
			var exportCtx = FormExporter.CreateExportContext(configs, handlers, "", "",
				isFedSubmitted, isEmpSubmitted);

			Logger.Log("Adding page 1...");
			// The predicate returns true to start a new page, and both indices are 0 because the
			// notice is not tied to any employee or covered individual.
			FormExporter.FillPage(model, 
				exportCtx, 
				formPageNames[0], 1,
				() => true, 0, 0);
			
			Logger.Log("Form generation complete.");

			return exportCtx.Form;
		}
	}
}
