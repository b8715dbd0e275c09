/*
 * Builds a form document by filling pages in order through one shared export context and one view
 * model. Page 1 is filled once. Page 2 is filled once, or once per state ALE member info entry.
 * Page 3 is filled once per ALE member. The view model's current-member property is set before
 * each fill. formPageNames must hold at least three entries.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2019
{
	public static class _1094_C_FORM_FormExporter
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

			// Each loop below overwrites the current-member properties, so each FillPage call sees
			// only the member set just before it.
			var vm = new ViewModel() { Company = company };
			FormExporter.ExportContext ctx = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

			// Add first page

			Logger.Log("Adding page 1...");

			FormExporter.FillPage(
				vm,
				ctx,
				formPageNames[0],
				1,
				() => true);

			//// Then add second page group -- called just once if no StateAle members

			Logger.Log("Adding page 2...");

			// When the list is null or empty, page 2 is filled once and CurrentStateAleInfo stays
			// unset.
			if (company.StateAleMemberInfos == null || company.StateAleMemberInfos.Count == 0)
			{
				FormExporter.FillPage(
					vm,
					ctx,
					formPageNames[1],
					2,
					() => true);
			}
			else
			{
				for (int statealeMemberIndex = 0; statealeMemberIndex < company.StateAleMemberInfos .Count; statealeMemberIndex++)
				{
					vm.CurrentStateAleInfo = company.StateAleMemberInfos[statealeMemberIndex];

					Logger.Log("Processing State ALE member {0}...", statealeMemberIndex + 1);

					FormExporter.FillPage(
						vm,
						ctx,
						formPageNames[1],
						2,
						() => statealeMemberIndex == 0,
						statealeMemberIndex + 1, 0);
				}
			}

			//// Then add third page group

			Logger.Log("Iterating ALE members...");

			for (int aleMemberIndex = 0; aleMemberIndex < company.AleMembers.Count; aleMemberIndex++)
			{
				vm.CurrentAleMember = company.AleMembers[aleMemberIndex];

				Logger.Log("Processing ALE member {0}...", aleMemberIndex + 1);

				// The lambda is true for indexes 0, 30 and 60, and the passed number cycles from 1
				// to 30; for example, index 31 passes 2.
				FormExporter.FillPage(
					vm,
					ctx,
					formPageNames[2],
					3,
					() => aleMemberIndex % 30 == 0,
					aleMemberIndex % 30 + 1, 0);
			}

			Logger.Log("Form generation complete.");

			return ctx.Form;
		}

		public class ViewModel
		{
			public dynamic Company { get; set; }
			public dynamic CurrentAleMember { get; set; }
			public dynamic CurrentStateAleInfo { get; set; }
		}
	}
}
