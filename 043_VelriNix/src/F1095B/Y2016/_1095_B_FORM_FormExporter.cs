/*
 * Builds one company's form document by walking its employees in order and filling pages through a
 * shared FormExporter context. One ViewModel is reused: Company stays fixed, while CurrentEmployee
 * and CurrentCoveredIndividual are swapped before each FillPage call. Each employee gets a page-1
 * fill with no individual, then one fill per non-deleted covered individual, spread over page 1
 * and repeating page-2 blocks sized by form type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095B.Y2016 {
    /// <summary>
    /// This exporter creates forms in a document, if the need arises, to use for internal testing or user download.
    /// </summary>
    public static class _1095_B_FORM_FormExporter {

        /// <summary>
        /// The same instance is passed to every FillPage call, so each fill sees whatever it holds
        /// at that moment.
        /// </summary>
        public class ViewModel {
            public dynamic Company { get; set; }
            public dynamic CurrentEmployee { get; set; }
            public dynamic CurrentCoveredIndividual { get; set; }
            public string SsnMask { get; set; }
            public string SsnMask2 { get; set; }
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
            ViewModel viewModel = new ViewModel {
                Company = company,
            };

            FormExporter.ExportContext context = FormExporter.CreateExportContext(
                configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            Logger.Log("Iterating employees...");

            for (int employeeIndex = 0; employeeIndex < company.Employees.Count; employeeIndex++) {
                // Progress is 1-based against the employee count, e.g. 1 of 3 for the first
                // employee, and is sent only when a callback is given.
                if (progressRptFunc != null) {
                    progressRptFunc(employeeIndex + 1, company.Employees.Count);
                }

                viewModel.CurrentEmployee = company.Employees[employeeIndex];

                Logger.Log("Processing employee {0}...", employeeIndex + 1);

                Logger.Log("Adding page 1...");
                // Clears the individual left from the previous employee before this employee's
                // first page is filled and the list is built.
                viewModel.CurrentCoveredIndividual = null;
                // Employee-level fill: predicate true and individual index 0.
                FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, employeeIndex + 1);

                // A null CoveredIndividuals becomes an empty JArray, and Deleted entries are
                // dropped, so indexes below count only the remaining individuals.
                var cis = ((IEnumerable<dynamic>)((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray())).ToList().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();

                if (cis.Count > 0) {
                    // Federal forms fit 6 individuals on page 1 and 12 on each further page; other
                    // types use 18 for both.
                    int numForFirstPage = formType == FilingFormType.Federal ? 6 : 18;
                    int numPerOtherPages = formType == FilingFormType.Federal ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");

                    for (int ciIndex = 0; ciIndex < cis.Count; ciIndex++) {
                        Logger.Log("Processing covered individual {0}...", ciIndex + 1);
                        viewModel.CurrentCoveredIndividual = cis[ciIndex];

                        if (ciIndex < numForFirstPage) {
                            FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => false, ciIndex + 1, employeeIndex + 1);
                        } else {
                            // Federal example: ciIndex 6 gives mod 0 and slot 7 with the predicate
                            // true, ciIndex 17 gives mod 11 and slot 18, and ciIndex 18 wraps to
                            // mod 0 and slot 7 again, so the predicate is true only for the first
                            // individual of each page-2 block.
                            var mod = (ciIndex - numForFirstPage) % numPerOtherPages;
                            FormExporter.FillPage(viewModel, context, formPageNames[1], 2, () => mod == 0, mod + numForFirstPage + 1, employeeIndex + 1);
                        }
                    }

                } else {
                    Logger.Log("Covered individual collection does not exist.");
                }
            }

            Logger.Log("Form generation complete.");

            return context.Form;
        }

    }
}
