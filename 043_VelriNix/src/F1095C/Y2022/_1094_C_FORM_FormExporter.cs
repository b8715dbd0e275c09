/*
 * Builds a form document through the shared FormExporter helpers. One export context is created,
 * and then pages are filled in a set order: page 1 once, page 2 once for each state ALE member
 * info, and page 3 once for each ALE member. A single ViewModel is reused for every fill, and its
 * current-record properties are swapped before each call.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace VelriNix.F1095C.Y2022
{
    public static class _1094_C_FORM_FormExporter
    {
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType,
            string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted,
            List<string> formPageNames, List<FormExportHandler> handlers, dynamic company,
            Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            ViewModel vm = new ViewModel()
            {
                Company = company,
            };

            FormExporter.ExportContext ctx = FormExporter.CreateExportContext(configs, handlers,
                "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            FormExporter.FillPage(vm, ctx, formPageNames[0], 1, () => true, 0, 0);

            Logger.Log("Adding page 2...");
            for (int statealeMemberIndex = 0; statealeMemberIndex < company.StateAleMemberInfos.Count; statealeMemberIndex++)
            {
                vm.CurrentStateAleInfo = company.StateAleMemberInfos[statealeMemberIndex];
                Logger.Log("Processing State ALE member {0}...", statealeMemberIndex + 1);
                // The predicate is true only for the first state entry, and the position is
                // 1-based, so index 2 passes 3.
                FormExporter.FillPage(vm, ctx, formPageNames[1], 2,
                    () => statealeMemberIndex == 0,
                    statealeMemberIndex + 1, 0);
            }

            // When there is no state info, page 2 is still filled once, with position 0.
            if (company.StateAleMemberInfos.Count == 0)
            {
                FormExporter.FillPage(vm, ctx, formPageNames[1], 2, () => true, 0, 0);
            }

            Logger.Log("Iterating ALE members...");

            for (int aleMemberIndex = 0; aleMemberIndex < company.AleMembers.Count; aleMemberIndex++)
            {
                vm.CurrentAleMember = company.AleMembers[aleMemberIndex];
                Logger.Log("Processing ALE member {0}...", aleMemberIndex + 1);
                // Positions cycle through 1 to 30, so index 0 and index 30 both get slot 1 and a
                // true predicate, and index 31 gets slot 2.
                FormExporter.FillPage(vm, ctx, formPageNames[2], 3,
                    () => aleMemberIndex % 30 == 0,
                    (aleMemberIndex % 30) + 1, 0);
            }

            Logger.Log("Form generation complete.");

            return ctx.Form;
        }

        /// <summary>
        /// Shared by every FillPage call; holds dynamic records whose members are resolved at run
        /// time.
        /// </summary>
        public class ViewModel
        {
            public dynamic Company { get; set; }
            public dynamic CurrentAleMember { get; set; }
            public dynamic CurrentStateAleInfo { get; set; }
        }
    }
}
