/*
 * Fills a multi-page form for every employee of a dynamic company object, with one FillPage call
 * for each employee header and one for each covered individual. A single ViewModel is shared by
 * all calls and changed before each one, so FillPage sees whichever employee and covered
 * individual were set last. The export context created at the start collects the pages, and its
 * Form is returned at the end. Covered individuals past the first page's capacity spill onto
 * repeated copies of the second page template.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.F1095B.Y2015
{
    public static class Form1095BFormExporter
    {
        public static FormExporter.FormDocument GenerateForm(
            List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted,
            List<string> formPageNames,
            List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            var viewModel = new ViewModel()
            {
                Company = company
            };
            var context = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);
            Logger.Log("Iterating employees...");
            int empIndex = 0;
            // Employees.Count is read from the dynamic object again on each pass. Progress is
            // reported 1-based before the employee is processed, e.g. (1, 40) for the first of 40.
            while (empIndex < company.Employees.Count)
            {
                if (progressRptFunc != null)
                    progressRptFunc(empIndex + 1, company.Employees.Count);
                var employee = viewModel.CurrentEmployee = company.Employees[empIndex];
                Logger.Log("Processing employee {0}...", empIndex + 1);
                Logger.Log("Adding page 1...");
                // Cleared so that this employee's header fill does not see the last covered
                // individual of the previous employee.
                viewModel.CurrentCoveredIndividual = null;
                FormExporter.FillPage(viewModel, context, formPageNames[0], 1,
                    () => true, 0, empIndex + 1);
                // A null collection becomes empty, and entries marked Deleted are dropped before
                // counting, so they take no row. The value must be a JArray or null for the cast
                // to succeed.
                var coveredInds = ((IEnumerable<dynamic>)(JArray)employee.CoveredIndividuals ?? Enumerable.Empty<dynamic>()).ToList()
                    .Where(ci => ci.AcdStatus != AcdStatus.Deleted)
                    .ToList();
                if (coveredInds.Count > 0)
                {
                    // Page 1 holds 6 covered individuals for the Federal copy and 18 otherwise; each
                    // continuation page holds 12 or 18.
                    var page1Max = formType == FilingFormType.Federal ? 6 : 18;
                    var page2Rep = formType == FilingFormType.Federal ? 12 : 18;
                    Logger.Log("Iterating covered individuals...");
                    for (int ciIndex = 0; ciIndex < coveredInds.Count; ++ciIndex)
                    {
                        Logger.Log("Processing covered individual {0}...", ciIndex + 1);
                        viewModel.CurrentCoveredIndividual = coveredInds[ciIndex];
                        // Individuals 0 to page1Max-1 fill rows 1 to page1Max of the first page
                        // with a predicate that returns false, e.g. rows 1 to 6 on the Federal
                        // copy.
                        if (ciIndex < page1Max)
                        {
                            FormExporter.FillPage(viewModel, context, formPageNames[0], 1,
                                () => false, ciIndex + 1, empIndex + 1);
                        }
                        else
                        {
                            // Position within the current continuation page; 0 marks the first row
                            // of a new page. With the Federal copy, individual 18 (ciIndex 18) gives
                            // (18-6)%12 = 0 and starts a second continuation page.
                            int ledIndicator = (ciIndex - page1Max) % page2Rep;
                            // Row numbers continue from page1Max instead of restarting: on the
                            // Federal copy, ciIndex 6 gives row 7 and ciIndex 17 gives row 18.
                            // formPageNames needs a second entry once any employee has more than
                            // page1Max individuals.
                            FormExporter.FillPage(viewModel, context, formPageNames[1], 2,
                                () => ledIndicator == 0, ledIndicator + page1Max + 1, empIndex + 1);
                        }
                    }
                }
                else
                {
                    Logger.Log("Covered individual collection does not exist.");
                }
                empIndex++;
            }
            Logger.Log("Form generation complete.");
            return context.Form;
        }

        public class ViewModel
        {
            public dynamic Company
            {
                get;
                set;
            }

            public dynamic CurrentEmployee
            {
                get;
                set;
            }

            public dynamic CurrentCoveredIndividual
            {
                get;
                set;
            }

            public string SsnMask
            {
                get;
                set;
            }

            public string SsnMask2
            {
                get;
                set;
            }
        }
    }
}
