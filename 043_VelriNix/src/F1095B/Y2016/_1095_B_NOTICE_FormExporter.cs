/*
 * Builds a company's notice document as a single page-1 fill through the shared FormExporter
 * context, with no per-employee or per-individual iteration.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095B.Y2016 {
    /// <summary>
    /// This exporter creates forms in a document, if the need arises, to use for internal testing or user download.
    /// </summary>
    public static class _1095_B_NOTICE_FormExporter {

        public class ViewModel {
            public dynamic Company { get; set; }
        }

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
            Action<int, int> progressRptFunc) {

            Logger.Log("Generating form...");
            ViewModel viewModel = new ViewModel();
            viewModel.Company = company;

            // Empty strings go in the two truncation positions here instead of truncChar1 and
            // truncChar2.
            FormExporter.ExportContext context = FormExporter.CreateExportContext(
                configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            // The only fill: predicate true and zero for both index arguments, with a view model
            // that holds just the company.
            FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, 0);

            Logger.Log("Form generation complete.");

            return context.Form;
        }
    }
}
