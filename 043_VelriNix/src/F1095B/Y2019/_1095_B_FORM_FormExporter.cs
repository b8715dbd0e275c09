/*
 * Builds a Form 1095-B document for each employee of a dynamic company object by filling page
 * templates repeatedly through FormExporter. One ViewModel is changed in place to point at the
 * current employee and covered individual, and each FillPage call reads it, so each assignment
 * must come before the fill that uses it. Each employee first gets an employee-level fill of the
 * first template. Then each covered individual not marked deleted gets one fill, moving onto the
 * second template once the first page's slots are used. The export context gathers every fill, and
 * its Form is returned after all employees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095B.Y2019
{
    public static class _1095_B_FORM_FormExporter
    {
        /// <summary>
        /// Shared state read by FillPage; Company is set once at construction, and the
        /// current-record properties are overwritten as the loops advance.
        /// </summary>
        public class ViewModel
        {
            public dynamic Company { get; set; }
            public dynamic CurrentEmployee { get; set; }
            public dynamic CurrentCoveredIndividual { get; set; }
            public string SsnMask { get; set; }
            public string SsnMask2 { get; set; }
        }

        //for Form 1095-B only - existing Form 1095-B
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            ViewModel _1095B_1 = new ViewModel() { Company = company };
            // Created once, so the fills for all employees land in the same exportContext.Form,
            // which is returned at the end.
            FormExporter.ExportContext exportContext = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            //Emp cycle---------------------------------------------------
            Logger.Log("Iterating employees...");
            for (int empIdx = 0; empIdx < company.Employees.Count; empIdx++)
            {
                // Reports a 1-based position before the employee is processed, e.g. 1 of 3 for the
                // first of three employees.
                progressRptFunc?.Invoke(empIdx + 1, company.Employees.Count);
                _1095B_1.CurrentEmployee = company.Employees[empIdx];
                Logger.Log("Processing employee {0}...", empIdx+1);

                Logger.Log("Adding page 1...");
                // Cleared so the employee fill below and an employee with no covered individuals
                // never see the previous employee's person.
                _1095B_1.CurrentCoveredIndividual = null;
                // Employee-level fill of the first template with row index 0 and a predicate
                // returning true; covered-individual rows start at index 1.
                FormExporter.FillPage(_1095B_1, exportContext, formPageNames[0], 1, () => { return true; }, 0, empIdx+1);

                //CoveredIndividual cycle--------------------------------
                List<dynamic> coveredIndividuals = ((JArray)_1095B_1.CurrentEmployee.CoveredIndividuals ?? new JArray()).ToList<dynamic>().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();

                // The list built above treats a missing CoveredIndividuals collection as empty and
                // drops records marked Deleted, so the count and row numbers cover only the
                // remaining people.
                if (coveredIndividuals.Count > 0)
                {
                    // Federal forms take 6 individuals on page 1 and 12 per continuation page;
                    // other form types use 18 for both.
                    int firstPageMax = formType == FilingFormType.Federal ? 6 : 18;
                    int maxPerPage = formType == FilingFormType.Federal ? 12 : 18;
                    Logger.Log("Iterating covered individuals...");
                    for (int ciIdx = 0; ciIdx < coveredIndividuals.Count; ciIdx++)
                    {
                        Logger.Log("Processing covered individual {0}...", ciIdx+1);
                        
                        _1095B_1.CurrentCoveredIndividual = coveredIndividuals[ciIdx];

                        if (ciIdx < firstPageMax)
                        {
                            FormExporter.FillPage(_1095B_1, exportContext, formPageNames[0], 1, () => { return false; }, ciIdx + 1, empIdx+1);
                        }
                        else
                        {
                            // Position within the current continuation block: for federal, ciIdx 6
                            // gives 0 and row 7, ciIdx 7 gives 1 and row 8, and ciIdx 18 wraps
                            // back to 0 and row 7. The predicate is therefore true at the start of
                            // each block of maxPerPage, and the row passed runs from
                            // firstPageMax+1 to firstPageMax+maxPerPage.
                            int pageCoveredIndivIdx = (ciIdx - firstPageMax) % maxPerPage;
                            FormExporter.FillPage(_1095B_1, exportContext, formPageNames[1], 2, () => { return (pageCoveredIndivIdx == 0); }, pageCoveredIndivIdx + firstPageMax + 1, empIdx+1);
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

    }
}
