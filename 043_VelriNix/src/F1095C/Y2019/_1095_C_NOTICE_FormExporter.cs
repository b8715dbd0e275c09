/*
 * Builds a one-page notice for a whole company. It creates an export context, wraps the company in
 * a view model that holds only Company, fills the first named page once, and returns the context's
 * form.
 */
using System.Collections.Generic;

// Do not change this namespace
namespace VelriNix.F1095C.Y2019
{
	public static class _1095_C_NOTICE_FormExporter
	{
		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, System.Action<int, int> progressRptFunc)
		{
			Logger.Log("Generating form...");

			var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

			var vm = new ViewModel();
			vm.Company = company;

			// Page 1
			Logger.Log("Adding page 1...");
			// Row and employee numbers are both 0, because no employee or row is being filled.
			FormExporter.FillPage(vm, context, formPageNames[0], 1, () => true, 0, 0);

			Logger.Log("Form generation complete.");
			return context.Form;
		}

		public class ViewModel
		{
			public dynamic Company { get; set; }
		}
	}
}
