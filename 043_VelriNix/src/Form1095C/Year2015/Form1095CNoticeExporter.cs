/*
 * Produces a single-page document for a whole company rather than one per employee. It creates an
 * export context with empty truncation characters, fills the first named page once from a view
 * model that carries only the company, and returns the context's form.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.Form1095C.Year2015
{
    public static class Form1095CNoticeExporter
    {
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType,
            string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames,
            List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            var viewModel = new ViewModel() { Company = company };
            var exportContext = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            // Both position arguments are zero, since this page is filled only once and not for a
            // particular employee or covered individual.
            FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => true, 0, 0);
            
            Logger.Log("Form generation complete.");

            return exportContext.Form;
        }

        public class ViewModel
        {
            public dynamic Company { get; set; }
        }
    }
}
