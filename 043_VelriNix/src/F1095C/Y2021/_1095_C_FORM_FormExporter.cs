/*
 * Builds the form pages for every employee of a company into one export context, whose document is
 * returned at the end. For each employee, page 1 is filled with no covered individual. The
 * employee's covered individuals that are not deleted are then given numbered slots, first on page
 * 1 and then on repeated continuation pages whose size depends on the filing type. The view model
 * is reused across the loop, so its current employee and covered individual are what each FillPage
 * call sees.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2021
{
    public static class _1095_C_FORM_FormExporter
    {
        public class ViewModel
        {
            public dynamic Company { get; set; }
            public dynamic CurrentEmployee { get; set; }
            public dynamic CurrentCoveredIndividual { get; set; }
            public string SsnMask { get; set; }
            public string SsnMask2 { get; set; }
        }
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2,
            bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            var viewModel = new ViewModel
            {
                Company = company
            };

            var context = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            Logger.Log("Iterating employees...");
            for (var i = 0; i < company.Employees.Count; ++i)
            {
                // Progress is reported 1-based before each employee is processed, e.g. 3 of 10 for
                // the third employee.
                progressRptFunc?.Invoke(i + 1, company.Employees.Count);

                viewModel.CurrentEmployee = company.Employees[i];

                // Add page 1
                Logger.Log("Processing employee {0}...", i + 1);
                Logger.Log("Adding page 1...");
                // Cleared so page 1 is not filled with the previous employee's last covered
                // individual.
                viewModel.CurrentCoveredIndividual = null;
                FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, i + 1);

                // Getting the list of the Covered Individuals that are not deleted
                // Entries marked deleted are dropped before slots are assigned, so they take no
                // place on any page.
                var coveredIndividuals = ((IEnumerable<dynamic>)((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray())).ToList().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();

                // Adding more pages for the remaining covered individuals
                if (coveredIndividuals.Count > 0)
                {
                    // The Federal copy puts no covered individuals on page 1 and 12 per continuation
                    // page; otherwise both hold 18.
                    var sizePage1 = formType == FilingFormType.Federal ? 0 : 18;
                    var sizePage2 = formType == FilingFormType.Federal ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");
                    for (var j = 0; j < coveredIndividuals.Count; ++j)
                    {
                        Logger.Log("Processing covered individual {0}...", j + 1);

                        viewModel.CurrentCoveredIndividual = coveredIndividuals[j];
                        if (j < sizePage1)
                        {
                            FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => false, j + 1, i + 1);
                        }
                        else
                        {
                            // With the Federal sizes (0 and 12), j=0 gives mod 0 and slot 1 with a
                            // true predicate, j=11 gives slot 12, and j=12 wraps to mod 0 and slot
                            // 1 again. Otherwise j=0..17 fill page 1 slots 1..18, and j=18 gives
                            // mod 0 and slot 19 on page 2.
                            var mod = (j - sizePage1) % sizePage2;
                            FormExporter.FillPage(viewModel, context, formPageNames[1], 2, () => mod == 0, mod + sizePage1 + 1, i + 1);
                        }
                    }
                }
                else
                {
                    // Reached both when the collection is null and when every entry is deleted.
                    Logger.Log("Covered individual collection does not exist.");
                }
            }

            Logger.Log("Form generation complete.");
            return context.Form;
        }
    }
}
