/*
 * Produces a single-page notice for a company: the company is wrapped in a ViewModel, an export
 * context is built, the first named page is filled once, and the context's Form is returned.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095B.Y2015
{
    public static class Notice1095BFormExporter
    {
        public static FormExporter.FormDocument GenerateForm(
            List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted,
            List<string> formPageNames,
            List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            var viewModel = new ViewModel
            {
                Company = company
            };
            var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);
            Logger.Log("Adding page 1...");
            // Only one fill happens, so the predicate is true and both trailing row and employee
            // arguments are 0.
            FormExporter.FillPage(viewModel, context,
                formPageNames[0], 1, () => true, 0, 0);
            Logger.Log("Form generation complete.");
            return context.Form;
        }

        public class ViewModel
        {
            public dynamic Company
            {
                get;
                set;
            }
        }
    }
}
