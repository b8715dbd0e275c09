/*
 * Builds a notice document from the company object alone by filling the first named page once
 * through FormExporter.FillPage.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2018
{
	public static class _1095_C_NOTICE_FormExporter
	{
		public static FormExporter.FormDocument GenerateForm(
			List<FormExportConfig> configs,
			FilingFormType formType,
			string truncChar1,
			string truncChar2,
			bool isFedSubmitted,
			bool isEmpSubmitted,
			List<string> formPageNames,
			List<FormExportHandler> handlers,
			dynamic company,
			Action<int, int> progressRptFunc)
		{
			Logger.Log("Generating form...");

			var viewModel = new ViewModel();
			viewModel.Company = company;
			// The truncation characters passed in are ignored here; empty strings go to the
			// context instead.
			var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

			Logger.Log("Adding page 1...");

			// Both index arguments are 0 because the view model holds only the company and no
			// employee or individual.
			FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, 0);

			Logger.Log("Form generation complete.");

			return context.Form;
		}

		public class ViewModel
		{
			public dynamic Company { get; set; }
		}
	}
}
