/*
 * Builds a filled form from a company object by rendering three page templates in order through
 * one export context and a shared view model. The first template is filled once, the second once
 * per state ALE member info entry (or once with no entry when that list is null or empty), and the
 * third once per ALE member. Before each fill, the current item is set on the view model, so
 * FillPage reads the company and the current row from the same object.
 */
namespace VelriNix.F1095C.Y2020
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using static FormExporter;

    public static class _1094_C_FORM_FormExporter
    {
        public static FormDocument GenerateForm(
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

            var vm = new ViewModel()
            {
                Company = company
            };

            var exportContext =
                CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            // Page 1 is filled once, with a predicate that is always true and an index of 0.
            FillPage(vm, exportContext, formPageNames[0], 1, () => true, 0, 0);

            Logger.Log("Adding page 2...");
            if ((bool)(company.StateAleMemberInfos != null))
            {
                int statealeMemberIndex;
                for (statealeMemberIndex = 0; (bool)(statealeMemberIndex < company.StateAleMemberInfos.Count); statealeMemberIndex++)
                {
                    vm.CurrentStateAleInfo = company.StateAleMemberInfos[statealeMemberIndex];
                    Logger.Log("Processing State ALE member {0}...", statealeMemberIndex + 1);
                    // The lambda reads statealeMemberIndex, which is declared outside the loop, so
                    // it sees the value current when it runs. It is true only for the first entry,
                    // and the index passed is 1-based.
                    FillPage(vm, exportContext, formPageNames[1], 2, () => (statealeMemberIndex == 0), statealeMemberIndex + 1, 0);
                }

                if ((bool)(company.StateAleMemberInfos.Count == 0))
                {
                    // An empty list still gets one page-2 fill with index 0, the same as the null
                    // branch.
                    FillPage(vm, exportContext, formPageNames[1], 2, () => true, 0, 0);
                }
            }
            else
            {
                FillPage(vm, exportContext, formPageNames[1], 2, () => true, 0, 0);
            }

            Logger.Log("Iterating ALE members...");
            {
                int aleMemberIndex;
                for (aleMemberIndex = 0; (bool)(aleMemberIndex < company.AleMembers.Count); aleMemberIndex++)
                {
                    vm.CurrentAleMember = company.AleMembers[aleMemberIndex];
                    Logger.Log("Processing ALE member {0}...", aleMemberIndex + 1);
                    // Members are grouped 30 to a page. Index 0 gives row 1 with a true predicate,
                    // index 29 gives row 30, index 30 gives row 1 and true again, and index 31
                    // gives row 2.
                    FillPage(vm, exportContext, formPageNames[2], 3, () => (aleMemberIndex % 30 == 0), aleMemberIndex % 30 + 1, 0);
                }

            }

            Logger.Log("Form generation complete.");
            return exportContext.Form;
        }

        public class ViewModel
        {
            public dynamic Company { get; set; }
            public dynamic CurrentAleMember { get; set; }
            public dynamic CurrentStateAleInfo { get; set; }
        }
    }
}
