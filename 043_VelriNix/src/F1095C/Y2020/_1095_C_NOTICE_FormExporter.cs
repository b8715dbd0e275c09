/*
 * Produces a single-page notice form: one FillPage call on the first page name, with only the
 * company in the view model, then returns the context's form. The truncation characters are passed
 * to the context as empty strings rather than taken from the parameters.
 */
using System;
using System.Windows;
using VelriNix.Prototypes;
using System.Collections.Generic;
using static VelriNix.FormExporter;

namespace VelriNix.F1095C.Y2020
{
    public static class _1095_C_NOTICE_FormExporter
    {
        public static FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            ViewModel viewModel = new ViewModel() { Company = company };
            var context = CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            // Slot 0 and employee index 0 are passed because the notice carries no per-employee or
            // per-individual rows.
            FillPage(viewModel, context, formPageNames[0], 1, () => { return true; }, 0, 0);

            Logger.Log("Form generation complete.");
            return context.Form;
        }

        public class ViewModel
        {
            public dynamic Company { get; set; }
        }
    }
}
