using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095B.Y2022
{
	/// <summary>
	/// Builds one document holding a first page per employee, followed by continuation pages for
	/// any covered individuals beyond those that fit on the first page.
	/// </summary>
	public static class _1095_B_FORM_FormExporter
	{
		public class ViewModel
		{
			public dynamic Company { get; set; }
			public dynamic CurrentEmployee { get; set; }
			public dynamic CurrentCoveredIndividual { get; set; }
			public string SsnMask { get; set; }
			public string SsnMask2 { get; set; }
		}
		
		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs,
			FilingFormType formType, string truncChar1, string truncChar2,
			bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames,
			List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
		{
			Logger.Log("Generating form...");

			var model = new ViewModel { Company = company };
			var exportCtx = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2,
				isFedSubmitted, isEmpSubmitted);

			// Generate each page iteratively.
			Logger.Log("Iterating employees...");
			var empIdx = 0;
			while (empIdx < company.Employees.Count)
			{
				if (progressRptFunc != null) progressRptFunc(empIdx + 1, company.Employees.Count);

				model.CurrentEmployee = company.Employees[empIdx];
				Logger.Log("Processing employee {0}...", empIdx + 1);

				// Page 1
				Logger.Log("Adding page 1...");
				model.CurrentCoveredIndividual = null;
				FormExporter.FillPage(model, 
					exportCtx, 
					formPageNames[0], 1,
					() => true, 0, empIdx + 1);

				// Covered individuals
				// Deleted covered individuals are dropped before counting, so they neither take a
				// slot nor trigger a continuation page.
				var cis = ((JArray) model.CurrentEmployee.CoveredIndividuals ?? new JArray()).ToList<dynamic>()
					.Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();
				if (cis.Count > 0)
				{
					// The Federal copy fits 6 on the first page and 12 per continuation page; other types
					// use 18 for both.
					var cisOnPage1 = formType == FilingFormType.Federal ? 6 : 18;
					var cisPerAdditionalPage = formType == FilingFormType.Federal ? 12 : 18;

					Logger.Log("Iterating covered individuals...");

					for (var ciIdx = 0; ciIdx < cis.Count; ciIdx++)
					{
						Logger.Log("Processing covered individual {0}...", ciIdx + 1);

						model.CurrentCoveredIndividual = cis[ciIdx];

						// The first slots reuse page 1 with a false predicate, filling rows on the
						// employee's existing first page instead of starting a new one.
						if (ciIdx < cisOnPage1)
						{
							FormExporter.FillPage(model,
								exportCtx,
								formPageNames[0], 1,
								() => false,
								ciIdx + 1,
								empIdx + 1);
							continue;
						}

						// Example for the Federal copy: index 18 gives (18-6)%12 = 0, so a new page 2
						// starts, and the slot passed is 7, the first continuation row.
						var modIdx = (ciIdx - cisOnPage1) % cisPerAdditionalPage;

						FormExporter.FillPage(model,
							exportCtx,
							formPageNames[1], 2,
							() => modIdx == 0,
							modIdx + cisOnPage1 + 1,
							empIdx + 1);
					}
				}
				else
					Logger.Log("Covered individual collection does not exist.");
				
				empIdx++;
			}
			Logger.Log("Form generation complete.");

			return exportCtx.Form;
		}
	}
}
