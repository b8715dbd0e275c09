/*
 * Builds the per-employee form document for a company by walking each employee and filling pages
 * through `FormExporter.FillPage`. All calls share one `ViewModel`, which is mutated before each
 * fill, so the current employee and covered individual must be set before the page that reads
 * them. For each employee, page 1 is filled once with no covered individual. Then each non-deleted
 * covered individual is filled: the first 6 (Federal) or 18 (other types) go on page 1, and the
 * rest go on the second page template in groups of 12 or 18. A single export context collects
 * every page, and its `Form` is returned.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.F1095C.Y2016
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
                                                             bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers,
                                                             dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            ViewModel VM = new ViewModel { Company = company };
            var exportContext = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            Logger.Log("Iterating employees...");
            for (int i = 0; i < company.Employees.Count; i++)
            {
                // Progress is 1-based and reported before the employee is processed, so the last
                // call is (Count, Count).
                progressRptFunc?.Invoke(i + 1, company.Employees.Count);
                VM.CurrentEmployee = company.Employees[i];

                Logger.Log("Processing employee {0}...", i + 1);
                Logger.Log("Adding page 1...");
                // Cleared so this employee's page 1 fill cannot see the previous employee's last
                // covered individual.
                VM.CurrentCoveredIndividual = null;
                // Slot 0 stands for the employee's own data rather than a covered-individual row,
                // and the last argument is the 1-based employee number.
                FormExporter.FillPage(VM, exportContext, formPageNames[0], 1, () => true, 0, i + 1);

                // >> Covered Individuals pages
                var coveredIndividuals = ((IEnumerable<dynamic>)((JArray)VM.CurrentEmployee.CoveredIndividuals ?? new JArray())).ToList().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();
                // The count excludes deleted entries, and a null collection counts as empty, so an
                // employee with only deleted individuals gets just the page 1 fill above.
                if (coveredIndividuals.Count > 0)
                {
                    // These are slot capacities: how many individuals fit on page 1 and how many
                    // fit on each later page.
                    int page1CIHolder = formType == FilingFormType.Federal ? 6 : 18;
                    int page2NumOfCIs = formType == FilingFormType.Federal ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");
                    for (int c = 0; c < coveredIndividuals.Count; c++)
                    {
                        Logger.Log("Processing covered individual {0}...", c + 1);
                        VM.CurrentCoveredIndividual = coveredIndividuals[c];

                        if (c < page1CIHolder)   // Page 1
                        {
                            // Individual c is filled into 1-based slot c+1 on page 1, with a
                            // predicate that always returns false.
                            FormExporter.FillPage(VM, exportContext, formPageNames[0], 1, () => false, c + 1, i + 1);
                            continue;
                        }

                        // Page 2 +
                        var nthItem = (c - page1CIHolder) % page2NumOfCIs;
                        // Example for Federal: c=6 gives nthItem 0 and slot 7, and the predicate
                        // is true. c=7 gives slot 8. c=18 gives (12 % 12)=0 again, starting the
                        // next page-2 group. Page-2 slots therefore always run from 7 to 18.
                        FormExporter.FillPage(VM, exportContext, formPageNames[1], 2, () => nthItem == 0, nthItem + page1CIHolder + 1, i + 1);
                    }
                }
                else
                    Logger.Log("Covered individual collection does not exist.");
            }

            Logger.Log("Form generation complete.");
            return exportContext.Form;
        }
    }
}
