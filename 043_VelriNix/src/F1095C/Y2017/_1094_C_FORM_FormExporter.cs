/*
 * Fills a 1094-C form document. One view model holding the company and one export context are
 * shared by every FormExporter.FillPage call: two fixed pages come first, then the third page
 * template is filled once per ALE member, with that member set as current. After all fills, the
 * context's Form is returned.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2017
{
	public static class _1094_C_FORM_FormExporter
	{
		public class ViewModel
		{
			public dynamic Company { get; set; }
			public dynamic CurrentAleMember { get; set; }
		}

		/// <summary>
		/// Generates a 1094-C form using the provided parameters and returns the filled form document.
		/// </summary>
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
			Action<int, int> progressRptFunc = null
			)
		{
			Logger.Log("Generating form...");
			var vm = new ViewModel() { Company = company };
			var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

			Logger.Log("Adding page 1...");
			// formPageNames must hold at least three entries, because indices 0 to 2 are read.
			FormExporter.FillPage(vm, context, formPageNames[0], 1, () => true, 0, 0);

			Logger.Log("Adding page 2...");
			FormExporter.FillPage(vm, context, formPageNames[1], 2, () => true, 0, 0);

			Logger.Log("Iterating ALE members...");
			for (int aleMemberIndex = 0; aleMemberIndex < company.AleMembers.Count; aleMemberIndex++)
			{
				// The same view model instance is reused on each pass, so the member is set before
				// FillPage reads it.
				vm.CurrentAleMember = company.AleMembers[aleMemberIndex];
				Logger.Log("Processing ALE member {0}...", aleMemberIndex + 1);                        
				// The slot value runs 1 to 30 and wraps. Index 31 gives 31 % 30 + 1 = 2, and the
				// predicate is false. Index 30 gives slot 1, and the predicate is true.
				FormExporter.FillPage(vm, context, formPageNames[2], 3, () => aleMemberIndex % 30 == 0, aleMemberIndex % 30 + 1, 0);
			}

			Logger.Log("Form generation complete.");
			return context.Form;
		}
	}
}
