/*
 * Builds a form document by walking every employee of a dynamic company object and filling pages
 * through the shared CreateExportContext and FillPage helpers. For each employee, page 1 is filled
 * once at slot 0 with no covered individual. Each non-deleted covered individual is then placed on
 * page 1 or on a continuation page. One mutable ViewModel is reused, so CurrentEmployee and
 * CurrentCoveredIndividual must be set before each FillPage call.
 */
using System;
using System.Linq;
using System.Windows;
using VelriNix.Prototypes;
using Newtonsoft.Json;
using System.Collections.Generic;
using static VelriNix.FormExporter;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095C.Y2020
{
    public static class _1095_C_FORM_FormExporter
    {
        public static FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            ViewModel viewModel = new ViewModel
            {
                Company = company
            };

            // The context collects every filled page, and its Form is what this method returns at
            // the end.
            var context = CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);
            
            Logger.Log("Iterating employees...");
            int employeeIndex = 0;
            while (employeeIndex < company.Employees.Count)
            {
                // Progress is reported 1-based, for example 1 of 3 for the first employee.
                progressRptFunc?.Invoke(employeeIndex + 1, company.Employees.Count);
                viewModel.CurrentEmployee = company.Employees[employeeIndex];
                Logger.Log("Processing employee {0}...", employeeIndex + 1);

                Logger.Log("Adding page 1...");
                // Clearing this stops the previous employee's last covered individual from leaking
                // into this employee's page 1 fill.
                viewModel.CurrentCoveredIndividual = null;
                FillPage(viewModel, context, formPageNames[0], 1, () => { return true; }, 0, employeeIndex + 1);
                
                // get list of individuals covered by this employee
                // Deleted covered individuals are filtered out before paging, so they take no slot
                // and do not count toward page breaks. The cast assumes CoveredIndividuals holds a
                // JArray.
                List<dynamic> coveredIndividuals = ((IEnumerable<dynamic>)((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray())).ToList().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();
                // This also runs the else branch when every covered individual was marked deleted.
                if (coveredIndividuals.Count > 0)
                {
                    // if the covered individuals OVERflow onto the second page, then figure out chunks
                    int maxOnFirstPage = (formType == FilingFormType.Federal) ? 0 : 18;
                    int maxPerNonFirstPage = (formType == FilingFormType.Federal) ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");
                    for (int id = 0; id < coveredIndividuals.Count; id++)
                    {
                        Logger.Log("Processing covered individual {0}...", id + 1);
                        viewModel.CurrentCoveredIndividual = coveredIndividuals[id];
                        if (id < maxOnFirstPage)
                        {
                            FillPage(viewModel, context, formPageNames[0], 1, () => { return false; }, id + 1, employeeIndex + 1);
                        }
                        else
                        {
                            // rem is the row within the current continuation page, and the
                            // predicate is true only on its first row. Federal trace: id 0 gives
                            // rem 0 and slot 1, id 13 gives rem 1 and slot 2, and id 12 gives rem
                            // 0 again. For non-federal, id 18 gives slot 19, so continuation slots
                            // run 19 to 36.
                            int rem = (id - maxOnFirstPage) % maxPerNonFirstPage;
                            FillPage(viewModel, context, formPageNames[1], 2, () => { return rem == 0; }, rem + maxOnFirstPage + 1, employeeIndex + 1);
                        }
                    }
                }
                else
                {
                    Logger.Log("Covered individual collection does not exist.");
                }
                employeeIndex++;
            }

            Logger.Log("Form generation complete.");
            return context.Form;
        }

        /// <summary>
        /// Passed to FillPage as the data source for each fill and changed in place between calls.
        /// </summary>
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
