using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095C.Y2017
{
    public static class _1095_C_FORM_FormExporter
	{
		//***************************
		// Object Model
		//***************************
		public class ViewModel
		{
			public object Company { get; set; }
			public object CurrentEmployee { get; set; }
			public object CurrentCoveredIndividual { get; set; }
			public string SsnMask { get; set; }
			public string SsnMask2 { get; set; }
		}

		//***************************************************************************
		// Main Code
		//***************************************************************************
		public static FormExporter.FormDocument GenerateForm(
			List<FormExportConfig> configs
			, FilingFormType			 formType
			, string					 truncChar1
			, string					 truncChar2
			, bool isFedSubmitted
			, bool isEmpSubmitted
			, List<string>				 formPageNames
			, List<FormExportHandler>	 handlers
			, object						company
			, Action<int, int>			 progressRptFunc
		)
		{
			Logger.Log("Generating form...");
			var vm = new ViewModel { Company = company };

			var exportContext = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

			Logger.Log("Iterating employees...");
			for (int i = 0; i < ((dynamic)company).Employees.Count; i++)
			{
				// Progress is reported as 1-based employee number out of the total.
				if (progressRptFunc != null)
					progressRptFunc(i + 1, ((dynamic)company).Employees.Count);

				// create the page for the employee
				vm.CurrentEmployee = ((dynamic)company).Employees[i];

				// START EMPLOYEE PAGE 1
				Logger.Log("Processing employee {0}...", i + 1);
				Logger.Log("Adding page 1...");
				vm.CurrentCoveredIndividual = null;
				// Each employee always gets a new first page and fills row 0, even with no covered
				// individuals.
				FormExporter.FillPage(vm, exportContext, formPageNames[0], 1, () => true, 0, i + 1);

				// COVERED INDIVIDUALS
				var cis = ((JArray)((dynamic)vm.CurrentEmployee).CoveredIndividuals ?? new JArray()).ToList<dynamic>();
				// Deleted dependents are dropped before counting, so they take no row and never
				// force a continuation page.
				cis = cis.Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();
				if (cis.Count > 0)
				{
					// The first page holds 6 covered-individual rows on the Federal copy and 18 otherwise.
					// Further rows go to page 2 of formPageNames, which must then have two
					// entries.
					var c1Max = formType == FilingFormType.Federal ? 6 : 18;
					var cMax  = formType == FilingFormType.Federal ? 12 : 18;

					Logger.Log("Iterating covered individuals...");
					for (int j = 0; j < cis.Count; j++)
					{
						Logger.Log("Processing covered individual {0}...", j + 1);
						vm.CurrentCoveredIndividual = cis[j];
						if (j < c1Max)
						{
							// Rows that fit on page 1 are added to the employee's existing page,
							// because the callback returns false. Row j + 1 is used since row 0 is
							// the employee's own part.
							FormExporter.FillPage(vm, exportContext, formPageNames[0], 1, () => false, j + 1, i + 1);
						}
						else
						{
							// Rows past the first page go onto continuation pages of cMax rows
							// each, and a new page starts when mod is 0. For the Federal copy, j = 6 gives
							// mod 0 (new page, row 7), j = 17 gives mod 11 (row 18), and j = 18
							// starts another page at row 7.
							var mod = (j - c1Max) % cMax;
							FormExporter.FillPage(vm, exportContext, formPageNames[1], 2, () => mod == 0, mod + c1Max + 1, i + 1);
						}
					}
				}
				else { Logger.Log("Covered individual collection does not exist."); }
			}
			Logger.Log("Form generation complete.");

			return exportContext.Form;
		}
    }
}
