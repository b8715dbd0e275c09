/*
 * Builds a form document from a dynamic company object in three stages. The first page name is
 * filled once. The second is filled once per state ALE member entry, or once alone when that list
 * is null or empty. The third is filled once per ALE member. Every fill shares one export context
 * and one view model, whose current-item properties are set before each fill, and the context's
 * form is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.F1095C.Y2021
{
    public static class _1094_C_FORM_FormExporter
    {
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted,
            bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            var vm = new ViewModel { Company = company };
            var ctx = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            // page 1
            Logger.Log("Adding page 1...");
            // formPageNames must hold at least two names, and a third whenever company.AleMembers
            // is non-empty.
            FormExporter.FillPage(vm, ctx, formPageNames[0], 1, () => true, 0, 0);

            // page 2
            Logger.Log("Adding page 2...");
            if (company.StateAleMemberInfos != null)
            {
                int statealeMemberIndex = 0;
                while (statealeMemberIndex < company.StateAleMemberInfos.Count)
                {
                    var info = company.StateAleMemberInfos[statealeMemberIndex];
                    vm.CurrentStateAleInfo = info;

                    Logger.Log("Processing State ALE member {0}...", statealeMemberIndex + 1);

                    FormExporter.FillPage(vm, ctx, formPageNames[1], 2,
                        () => statealeMemberIndex == 0,
                        statealeMemberIndex + 1, 0);

                    statealeMemberIndex++;
                }

                // An empty list skips the loop, so this still fills the second page name once, as
                // the null case does.
                if (company.StateAleMemberInfos.Count == 0)
                {
                    FormExporter.FillPage(vm, ctx, formPageNames[1], 2, () => true, 0, 0);
                }
            }
            else
            {
                FormExporter.FillPage(vm, ctx, formPageNames[1], 2, () => true, 0, 0);
            }

            // page 3-many
            Logger.Log("Iterating ALE members...");
            {
                int aleMemberIndex = 0;
                // AleMembers is read without a null check, so it must be set.
                while (aleMemberIndex < company.AleMembers.Count)
                {
                    var member = company.AleMembers[aleMemberIndex];

                    vm.CurrentAleMember = member;

                    Logger.Log("Processing ALE member {0}...", aleMemberIndex + 1);

                    // The predicate is true at indices 0, 30, 60 and so on, and the fourth
                    // argument runs 1 to 30 and repeats, e.g. index 31 gives 31 % 30 + 1 = 2.
                    FormExporter.FillPage(vm, ctx, formPageNames[2], 3,
                        () => aleMemberIndex % 30 == 0,
                        (aleMemberIndex % 30) + 1, 0);

                    aleMemberIndex++;
                }
            }

            Logger.Log("Form generation complete.");

            return ctx.Form;
        }

        /// <summary>
        /// The current-item properties keep whatever value was set for the last item processed.
        /// </summary>
        public class ViewModel
        {
            public dynamic Company { get; set; }
            public dynamic CurrentAleMember { get; set; }
            public dynamic CurrentStateAleInfo { get; set; }
        }
    }
}
