/*
 * Builds the notice document for a company by filling a single first page once through
 * FormExporter, with no loop over employees or covered individuals.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095B.Y2021
{
    /// <summary>
    /// Exports the 1095 B Notice
    /// </summary>
    public static class _1095_B_NOTICE_FormExporter
    {
        /// <summary>
        /// Generates the form
        /// </summary>
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            var viewModel = new ViewModel()
            {
                Company = company,
            };

            // Empty strings are passed for both truncation arguments instead of the caller's
            // truncChar1 and truncChar2.
            var exportContext = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            // Page 1 is filled once with an always-true flag and zero for both the slot index and
            // the employee number.
            Logger.Log("Adding page 1...");

            //page 1
            FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => true, 0, 0);
            
            Logger.Log("Form generation complete.");

            return exportContext.Form;
        }

        /// <summary>
        /// The Core Data Model
        /// </summary>
        public class ViewModel
        {
            /// <summary>
            /// The company is the only data set on this view model.
            /// </summary>
            public dynamic Company { get; set; }
        }
    }
}
