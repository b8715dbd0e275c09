/*
 * Builds a form document by filling pages for each employee of a dynamic company object, all
 * through FormExporter.FillPage on one shared export context. Each employee first gets a page-one
 * fill with no covered individual. It then gets one fill per non-deleted covered individual, which
 * moves to the second named page once page one's slots are used up. Progress is reported once per
 * employee, before that employee is processed.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.F1095C.Y2018
{
	public static class _1095_C_FORM_FormExporter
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

			var viewModel = new ViewModel() { Company = company };
			var context = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

			Logger.Log("Iterating employees...");

			int i = 0;

			while (i < company.Employees.Count)
			{
				if (progressRptFunc != null)
					progressRptFunc(i + 1, company.Employees.Count);

				viewModel.CurrentEmployee = company.Employees[i];

				Logger.Log("Processing employee {0}...", i + 1);
				Logger.Log("Adding page 1...");

				// Clears the individual left over from the previous employee before filling this
				// employee's page-one data.
				viewModel.CurrentCoveredIndividual = null;
				FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, i + 1);

				// A missing CoveredIndividuals is treated as an empty array, and entries whose
				// AcdStatus is Deleted are dropped, so they take no slot.
				var currIndivs = ((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray()).ToList<dynamic>().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();

				if (currIndivs.Count > 0)
				{
					// Federal forms fit 6 individuals on page one and 12 on each later page; any
					// other form type uses 18 for both.
					int rec1PageIndivs = formType == FilingFormType.Federal ? 6 : 18;
					int restPageIndivs = formType == FilingFormType.Federal ? 12 : 18;

					Logger.Log("Iterating covered individuals...");

					for (int j = 0; j < currIndivs.Count; j++)
					{
						Logger.Log("Processing covered individual {0}...", j + 1);

						viewModel.CurrentCoveredIndividual = currIndivs[j];

						if (j < rec1PageIndivs)
							FormExporter.FillPage(
								viewModel,
								context,
								formPageNames[0],
								1,
								() => false,
								j + 1,
								i + 1);
						else
						{
							// mod is the position within the current continuation page. For a
							// Federal form, j = 6 gives mod 0 and slot 7, so the predicate returns
							// true, while j = 19 gives (19 - 6) % 12 = 1 and slot 8.
							int mod = (j - rec1PageIndivs) % restPageIndivs;

							FormExporter.FillPage(
								viewModel,
								context,
								formPageNames[1],
								2,
								() => mod == 0,
								mod + rec1PageIndivs + 1,
								i + 1);
						}
					}
				}
				else
					Logger.Log("Covered individual collection does not exist.");

				i++;
			}

			Logger.Log("Form generation complete.");

			// Returns the document built up in the shared context across all employees.
			return context.Form;
		}

		public class ViewModel
		{
			public dynamic Company { get; set; }
			public dynamic CurrentEmployee { get; set; }
			public dynamic CurrentCoveredIndividual { get; set; }
			public string SsnMask { get; set; }
			public string SsnMask2 { get; set; }
		}
	}
}
