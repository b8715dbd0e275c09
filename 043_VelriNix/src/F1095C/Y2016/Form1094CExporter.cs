/*
 * Builds a filing form by filling two fixed pages and then one repeating page entry per ALE
 * member, all through one shared export context whose form is returned. The view model carries the
 * company and the member currently being written.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2016
{
    public static class Form1094CExporter
    {
        public class ViewModel
        {
            public dynamic Company { get; set; }
            public dynamic CurrentAleMember { get; set; }
        }

        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            var vm = new ViewModel
            {
                Company = company
            };

            var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            FormExporter.FillPage(vm, context, formPageNames[0], 1, () => true);

            Logger.Log("Adding page 2...");
            FormExporter.FillPage(vm, context, formPageNames[1], 2, () => true);

            Logger.Log("Iterating ALE members...");
            // With no ALE members, only the first two pages are filled and formPageNames[2] is
            // never read.
            for (var aleMemberIndex = 0; aleMemberIndex < company.AleMembers.Count; aleMemberIndex++)
            {
                // Set before each fill because FillPage receives this same view model.
                vm.CurrentAleMember = company.AleMembers[aleMemberIndex];

                Logger.Log("Processing ALE member {0}...", aleMemberIndex + 1);
                // The lambda is true at indexes 0, 30, 60…, and the last argument counts 1 to 30
                // within each group; index 31 gives false and 2.
                FormExporter.FillPage(vm, context, formPageNames[2], 3, () => (aleMemberIndex % 30) == 0, aleMemberIndex % 30 + 1);
            }

            Logger.Log("Form generation complete.");
            return context.Form;
        }
    }
}
