/*
 * Builds one form document for a company by walking its employees in order and filling pages
 * through FormExporter against a shared view model. For each employee a first page is filled, and
 * then each non-deleted covered individual goes into a numbered slot. Once the first page's slots
 * are used up, covered individuals move to the second page template. The view model's current
 * employee and covered individual are set before each FillPage call, so the order of those steps
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095B.Y2021
{
    /// <summary>
    /// Exports the 1095 B Form
    /// </summary>
    public static class _1095_B_FORM_FormExporter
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

            // One export context is created up front and used by every FillPage call for every
            // employee; its Form is what the method returns.
            var exportContext = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            Logger.Log("Iterating employees...");

            //loop employees
            for (int empIdx = 0; empIdx < company.Employees.Count; empIdx++)
            {
                //give progress
                if (progressRptFunc != null) progressRptFunc(empIdx + 1, company.Employees.Count);

                //set current employee
                viewModel.CurrentEmployee = company.Employees[empIdx];

                Logger.Log("Processing employee {0}...", empIdx + 1);
                // The covered individual is cleared before page 1 so the employee page does not
                // see the previous employee's last individual. Deleted covered individuals are
                // then filtered out, and a null collection becomes an empty list.
                Logger.Log("Adding page 1...");

                //no current covered individual
                viewModel.CurrentCoveredIndividual = null;

                //page 1
                FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => true, 0, empIdx + 1);

                //covered individuals
                var coveredIndividuals = ((IEnumerable<dynamic>)((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray())).ToList().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();

                //page 2..
                if (coveredIndividuals.Count > 0)
                {
                    // A federal filing fits 6 individuals on the first page and 12 on each later
                    // page. Other filings fit 18 on both.
                    int covIndFirstPageTot = (formType == FilingFormType.Federal) ? 6 : 18;
                    int covIndNextPageTot = (formType == FilingFormType.Federal) ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");

                    for (int idx = 0; idx < coveredIndividuals.Count; idx++)
                    {
                        Logger.Log("Processing covered individual {0}...", idx + 1);

                        //set current covered individual
                        viewModel.CurrentCoveredIndividual = coveredIndividuals[idx];

                        // Individuals within the first page's capacity are filled on page 1 with a
                        // false flag, in slots idx + 1.
                        if (idx < covIndFirstPageTot)
                        {
                            FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => false, idx + 1, empIdx + 1);
                        }
                        else
                        {
                            // Federal example: idx 6 gives mod 0, so the flag is true and the slot
                            // is 7. idx 17 gives mod 11 and slot 18. idx 18 wraps to mod 0, so the
                            // flag is true again with slot 7.
                            int mod = (idx - covIndFirstPageTot) % covIndNextPageTot;
                            FormExporter.FillPage(viewModel, exportContext, formPageNames[1], 2, () => mod == 0, mod + covIndFirstPageTot + 1, empIdx + 1);
                        }
                    }
                }
                else
                {
                    // Reached when the collection is null or empty, or when every entry is marked
                    // deleted.
                    Logger.Log("Covered individual collection does not exist.");
                }
            }

            Logger.Log("Form generation complete.");

            // With zero employees, no pages are filled before the form is returned.
            return exportContext.Form;
        }

        /// <summary>
        /// The Core Data Model
        /// </summary>
        public class ViewModel
        {
            public dynamic Company { get; set; }

            /// <summary>
            /// CurrentEmployee and CurrentCoveredIndividual are overwritten on each loop pass by
            /// GenerateForm.
            /// </summary>
            public dynamic CurrentEmployee { get; set; }

            public dynamic CurrentCoveredIndividual { get; set; }

            public string SsnMask { get; set; }

            public string SsnMask2 { get; set; }
        }
    }
}
