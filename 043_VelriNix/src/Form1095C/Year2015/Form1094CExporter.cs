/*
 * Builds a form document by filling named page templates through FormExporter, all sharing one
 * export context and one view model that holds the company. The first two pages are filled once.
 * The third template is then filled once per ALE member, with CurrentAleMember set before each
 * call. The form held by the context is returned.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.Form1095C.Year2015
{
    public static class Form1094CExporter
    {
        public class ViewModel
        {
            public dynamic Company { get; set; }
            public dynamic CurrentAleMember { get; set; }
        }

        public static FormExporter.FormDocument GenerateForm(
            List<FormExportConfig> configs,
            FilingFormType formType,
            string truncChar1, string truncChar2,
            bool isFedSubmitted, bool isEmpSubmitted,
            List<string> formPageNames,
            List<FormExportHandler> handlers,
            dynamic company,
            Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            var viewModel = new ViewModel() { Company = company };
            var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            // main section
            Logger.Log("Adding page 1...");
            // formPageNames needs at least three entries, or the list indexer throws. Both fixed
            // pages pass a condition that always returns true and zeros for the last two
            // arguments.
            FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, 0);
            
            Logger.Log("Adding page 2...");
            FormExporter.FillPage(viewModel, context, formPageNames[1], 2, () => true, 0, 0);

            // ale member section
            // Note: For each 30 ale members create a new page
            Logger.Log("Iterating ALE members...");
            for (int aleMemberIndex = 0; aleMemberIndex < company.AleMembers.Count; aleMemberIndex++)
            {
                viewModel.CurrentAleMember = company.AleMembers[aleMemberIndex];
                Logger.Log("Processing ALE member {0}...", aleMemberIndex + 1);
                // The condition is true only at indices 0, 30, 60 and so on, and the next argument
                // runs 1 to 30 within each group; index 31 gives false and 2.
                FormExporter.FillPage(viewModel, context, formPageNames[2], 3, () => aleMemberIndex % 30 == 0, aleMemberIndex % 30 + 1, 0);
            }

            Logger.Log("Form generation complete.");

            return context.Form;
        }
    }
}
