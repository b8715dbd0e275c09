#pragma warning disable SA1122 // Use string.Empty for empty strings

namespace VelriNix.Form1095B.Year2020
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides a custom form exporter for 1095 B forms.
    /// </summary>
    public static class Form1095BFormExporter
    {
        /// <summary>
        /// Generates a document for the specified 1095 B form based upon the specified export configuration.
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
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, object company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            var viewModel = new ViewModel
            {
                Company = company,
            };

            var exportContext = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            Logger.Log("Iterating employees...");

            // Employees is read dynamically on each pass, so company must expose Employees with
            // Count and an indexer, or this fails at run time.
            for (int i = 0; i < ((dynamic)company).Employees.Count; i++)
            {
                // Progress is 1-based and reported before the employee is filled, e.g. (1, 40) for
                // the first of 40.
                progressRptFunc?.Invoke(i + 1, ((dynamic)company).Employees.Count);

                viewModel.CurrentEmployee = ((dynamic)company).Employees[i];

                Logger.Log("Processing employee {0}...", i + 1);

                // Add page 1.
                Logger.Log("Adding page 1...");

                // Cleared so nothing from the previous employee remains set while this employee's
                // page 1 is filled and list is built; if the list is empty it stays null.
                viewModel.CurrentCoveredIndividual = null;

                // Every employee gets page 1, even with no covered individuals; the predicate
                // returns true to start a fresh page, and index 0 fills employee-level fields.
                FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => { return true; }, 0, i + 1);

                // CoveredIndividuals must be a JArray; another type makes this cast throw.
                List<dynamic> coveredIndividuals = ((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray()).ToList<dynamic>();

                // Deleted individuals are dropped before counting, so they take no slot and never
                // force a continuation page.
                coveredIndividuals = coveredIndividuals.Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();

                if (coveredIndividuals.Count > 0)
                {
                    // Covered individuals that fit on page 1: 6 when formType is 0, otherwise 18.
                    // Continuation pages hold 12 or 18 respectively.
                    var pagesRequired = (int)formType == 0 ? 6 : 18;
                    var otherPgPagesRequired = (int)formType == 0 ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");

                    for (int j = 0; j < coveredIndividuals.Count; j++)
                    {
                        Logger.Log("Processing covered individual {0}...", j + 1);

                        viewModel.CurrentCoveredIndividual = coveredIndividuals[j];

                        // Add page 2/3.
                        if (j < pagesRequired)
                        {
                            // The predicate returns false, so this adds the individual to the page
                            // opened for this employee instead of starting a new one; the index is
                            // j + 1 because index 0 is the employee's own fill.
                            FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => { return false; }, (j + 1), i + 1);
                        }
                        else
                        {
                            int mod = (j - pagesRequired) % otherPgPagesRequired;

                            // Individuals past the first page's capacity go onto continuation
                            // pages; mod is the slot within the current continuation page, and the
                            // predicate is true only for the first slot (mod 0), so a new page
                            // starts there. With formType 0, j = 6 gives mod 0 and index 7, and j
                            // = 18 gives mod 0 again, opening a third page.
                            FormExporter.FillPage(viewModel, exportContext, formPageNames[1], 2, () => { return mod == 0; }, mod + pagesRequired + 1, i + 1);
                        }
                    }
                }
                else
                {
                    Logger.Log("Covered individual collection does not exist.");
                }
            }

            Logger.Log("Form generation complete.");

            return exportContext.Form;
        }

        public class ViewModel
        {
            public dynamic Company { get; set; }

            public dynamic CurrentEmployee { get; set; }

            public dynamic CurrentCoveredIndividual { get; set; }

            public string SsnMask { get; set; }

            public string SsnMask2 { get; set; }
        }
    }
}
