using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// Do not change this namespace
namespace VelriNix.F1095C.Y2019
{
	public static class _1095_C_FORM_FormExporter
	{
		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
		{
			Logger.Log("Generating form...");

			var vm = new ViewModel { Company = company };
			var context = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

			Logger.Log("Iterating employees...");
			for (var i = 0; i < company.Employees.Count; i++)
			{
				// Progress is reported before each employee is processed, counting from 1.
				progressRptFunc?.Invoke(i + 1, company.Employees.Count);
				vm.CurrentEmployee = company.Employees[i];
				Logger.Log("Processing employee {0}...", i + 1);

				// Page 1 - Employee part (common for all forms)
				// ***************************************************
				Logger.Log("Adding page 1...");
				vm.CurrentCoveredIndividual = null;
				// Row 0 with a true predicate starts the employee's first page; covered rows later
				// fill into it with false.
				FormExporter.FillPage(vm, context, formPageNames[0], 1, () => true, 0, i + 1);

				// Subpage 1 - Covered Individuals
				// ******************************
				// Deleted covered individuals are dropped before counting, so they take no row and
				// never cause a continuation page.
				var coveredIndividuals = ((JArray)vm.CurrentEmployee.CoveredIndividuals ?? new JArray()).ToList<object>().Where((dynamic ci) => ci.AcdStatus != AcdStatus.Deleted).ToList();
				if (coveredIndividuals.Count > 0)
				{
					// The Federal copy fits 6 rows on page 1 and 12 on each further page; other types use
					// 18 on both.
					var numberOfRowsOnPage1 = (formType == FilingFormType.Federal) ? 6 : 18;
					var numberOfRowsOnPage2 = (formType == FilingFormType.Federal) ? 12 : 18;

					Logger.Log("Iterating covered individuals...");
					for (var j = 0; j < coveredIndividuals.Count; j++)
					{
						Logger.Log("Processing covered individual {0}...", j + 1);
						vm.CurrentCoveredIndividual = coveredIndividuals[j];
						if (j < numberOfRowsOnPage1)
							// Page 1 - Covered individual rows
							// *****************************
							FormExporter.FillPage(vm, context, formPageNames[0], 1, () => false, j + 1, i + 1);
						else
						{
							// Rows past page 1 wrap every numberOfRowsOnPage2; e.g. the Federal copy with
							// j = 18 gives (18 - 6) % 12 = 0, starting a new page at row 7.
							var modulo = (j - numberOfRowsOnPage1) % numberOfRowsOnPage2;

							// Continuation page - a new page starts whenever the row index wraps around
							// *************************************************************************
							FormExporter.FillPage(vm, context, formPageNames[1], 2, () => modulo == 0, modulo + numberOfRowsOnPage1 + 1, i + 1);
						}
					}
				}
				else
					Logger.Log("Covered individual collection does not exist.");
			}

			Logger.Log("Form generation complete.");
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
