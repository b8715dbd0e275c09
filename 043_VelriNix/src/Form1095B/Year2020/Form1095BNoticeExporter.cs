namespace VelriNix.Form1095B.Year2020
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides a custom form exporter for 1095 B notices.
    /// </summary>
    public static class Form1095BNoticeExporter
    {
        /// <summary>
        /// Generates a document for the specified 1095 B notice based upon the specified export configuration.
        /// </summary>
        /// <param name="configs">A list of <see cref="FormExportConfig"/> objects describing the export configuration.</param>
        /// <param name="formType">The <see cref="FilingFormType"/> value.</param>
        /// <param name="truncChar1">A single character indicating which character to truncate the first name field, if it goes past the right margin.</param>
        /// <param name="truncChar2">A single character indicating which character to truncate the last name field, if it goes past the right margin.</param>
        /// <param name="isFedSubmitted">Indicates whether the file for the export configuration has been submitted to the federal government.</param>
        /// <param name="isEmpSubmitted">Indicates whether the file for the export configuration has been submitted to the employees.</param>
        /// <param name="formPageNames">A list of form page names.</param>
        /// <param name="handlers">A list of <see cref="FormExportHandler"/> handlers.</param>
        /// <param name="company">The employer object.</param>
        /// <param name="progressRptFunc">A function which reports progress.</param>
        /// <returns>A <see cref="FormExporter.FormDocument"/> object.</returns>
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, object company, System.Action<int, int> progressRptFunc)
        {
            // formType, truncChar1, truncChar2 and progressRptFunc are accepted but unused here,
            // and progress is never reported.
            Logger.Log("Generating form...");

            var viewModel = new ViewModel
            {
                Company = company,
            };

            // Empty truncation characters are passed, so name truncation settings have no effect
            // on the notice.
            var exportContext = FormExporter.CreateExportContext(configs, handlers, string.Empty, string.Empty, isFedSubmitted, isEmpSubmitted);

            // Add page 1.
            Logger.Log("Adding page 1...");

            // The notice is one page for the employer: the predicate starts a new page, and both
            // indexes are 0 because no employee or covered individual is set.
            FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => { return true; }, 0, 0);

            Logger.Log("Form generation complete.");

            return exportContext.Form;
        }

        public class ViewModel
        {
            public dynamic Company { get; set; }
        }
    }
}
