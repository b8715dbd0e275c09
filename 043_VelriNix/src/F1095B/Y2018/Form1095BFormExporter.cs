/*
 * Builds one export document for a company by filling page templates employee by employee: each
 * employee's first page, then one entry per non-deleted covered individual, moving to a second
 * page template once the first page's slots are used. One ViewModel instance is reused and
 * overwritten as the loops advance, so each FillPage call reads whichever employee and person is
 * current at that moment.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using System.Windows;

using Newtonsoft.Json.Linq;


namespace VelriNix.F1095B.Y2018
{
	public static class Form1095BFormExporter
	{
		public class ViewModel
		{
			public dynamic Company { get; set; }
			public dynamic CurrentEmployee { get; set; }
			public dynamic CurrentCoveredIndividual { get; set; }
			public string SsnMask { get; set; }
			public string SsnMask2 { get; set; }
		}

		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, 
			string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, 
			List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
		{
			Logger.Log("Generating form...");
			var viewModel = new ViewModel { Company = company };

			var context = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

			Logger.Log("Iterating employees...");
			for (var i = 0; (i < company.Employees.Count); i++)
			{
				// Progress is reported 1-based, before the employee is processed.
				if (progressRptFunc != null) progressRptFunc(i + 1, company.Employees.Count);

				viewModel.CurrentEmployee = company.Employees[i];

				Logger.Log("Processing employee {0}...", i + 1);

				Logger.Log("Adding page 1...");
				// Cleared so neither page 1 nor an employee without covered individuals sees the
				// previous employee's person in the view model.
				viewModel.CurrentCoveredIndividual = null;
				FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, i + 1);

				// A missing CoveredIndividuals array counts as empty, and deleted entries are
				// skipped so they take no slot.
				var ccis = (from cii in ((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray()).ToList<dynamic>()
							where cii.AcdStatus != AcdStatus.Deleted
							select cii).ToList();

				if (ccis.Count > 0)
				{
					// The first page holds 6 covered individuals on federal forms and 18
					// otherwise; each repeat of the second page template holds 12 or 18.
					var ccis1main = ((formType == FilingFormType.Federal) ? 6 : 18);
					var ccis2main = ((formType == FilingFormType.Federal) ? 12 : 18);

					Logger.Log("Iterating covered individuals...");
					for (var j = 0; (j < ccis.Count); j++)
					{
						Logger.Log("Processing covered individual {0}...", j + 1);

						viewModel.CurrentCoveredIndividual = ccis[j];

						if (j < ccis1main)
							FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => false, j + 1, i + 1);
						else
						{
							// Example, federal: j=6 gives mod 0 and slot 7 with the predicate
							// true; j=17 gives mod 11 and slot 18; j=18 wraps back to mod 0 and
							// slot 7.
							int mod = (j - ccis1main) % ccis2main;
							FormExporter.FillPage(viewModel, context, formPageNames[1], 2, () => (mod == 0), mod + ccis1main + 1, i + 1);
						}
					}
				}
				else
				{
					Logger.Log("Covered individual collection does not exist.");
				}
			}

			Logger.Log("Form generation complete.");
			return context.Form;
		}
	}
}
