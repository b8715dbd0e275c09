/*
 * Builds the notice as a single page filled from a view model that carries only the company, with
 * no per-employee loop.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2021
{
    public static class _1095_C_NOTICE_FormExporter
    {
        public class ViewModel
        {
            public dynamic Company { get; set; }
        }
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2,
            bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            var viewModel = new ViewModel();
            viewModel.Company = company;

            // Empty strings are passed in place of truncChar1 and truncChar2.
            var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            // Add page 1
            Logger.Log("Adding page 1...");
            // Page 1 is filled once with a true predicate and zero for both the slot and employee
            // numbers.
            FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, 0);

            Logger.Log("Form generation complete.");
            return context.Form;
        }
    }
}
