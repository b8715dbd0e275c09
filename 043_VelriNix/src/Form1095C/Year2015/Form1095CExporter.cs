/*
 * Builds one form document covering every employee of a company, whose data arrives as dynamic
 * JSON. A single export context is created first and shared by every fill, so each FillPage call
 * adds to the same form, which is returned at the end. For each employee, the view model's current
 * employee is set and page 1 is filled for that employee. Then each non-deleted covered individual
 * is placed on page 1 or on repeated page 2 layouts. The optional progress callback receives the
 * 1-based employee number and the total before each employee.
 */
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.Form1095C.Year2015
{
    public static class Form1095CExporter
    {
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType,
            string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames,
            List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");

            ViewModel viewModel = new ViewModel() { Company = company };
            FormExporter.ExportContext exportContext = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            Logger.Log("Iterating employees...");
            int index = 0;
            while (index < company.Employees.Count)
            {
                progressRptFunc?.Invoke(index + 1, company.Employees.Count);

                viewModel.CurrentEmployee = company.Employees[index];

                Logger.Log("Processing employee {0}...", index + 1);
                Logger.Log("Adding page 1...");

                // Cleared so the first-page fill below never sees the previous employee's covered
                // individual.
                viewModel.CurrentCoveredIndividual = null;
                FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => true, 0, index + 1);
 
                // A null CoveredIndividuals becomes an empty array, and rows with AcdStatus
                // Deleted are dropped, so an employee whose individuals are all deleted takes the
                // else branch.
                List<dynamic> coveredIndividuals = ((JArray)viewModel.CurrentEmployee.CoveredIndividuals ?? new JArray())
                    .ToList<dynamic>().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();

                if (coveredIndividuals.Count > 0)
                {
                    // Federal forms hold 6 individuals on page 1 and 12 on each page 2, while
                    // other form types hold 18 on both.
                    int limit1 = formType == FilingFormType.Federal ? 6 : 18;
                    int limit2 = formType == FilingFormType.Federal ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");

                    for (int i = 0; i < coveredIndividuals.Count; i++)
                    {
                        Logger.Log("Processing covered individual {0}...", i + 1);
                        viewModel.CurrentCoveredIndividual = coveredIndividuals[i];

                        if (i < limit1)
                        {
                            FormExporter.FillPage(viewModel, exportContext, formPageNames[0], 1, () => false, i + 1, index + 1);
                        }
                        else
                        {
                            // mod is the row within a page 2, and the predicate is true only for
                            // the first row of each group; for federal, i=6 gives mod 0 and row 7,
                            // i=17 gives row 18, and i=18 starts again at row 7.
                            var mod = (i - limit1) % limit2;
                            FormExporter.FillPage(viewModel, exportContext, formPageNames[1], 2, () => mod == 0, mod + limit1 + 1, index + 1);
                        }
                    }
                }
                else
                {
                    Logger.Log("Covered individual collection does not exist.");
                }

                index++;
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
