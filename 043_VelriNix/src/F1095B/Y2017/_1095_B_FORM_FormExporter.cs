using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.F1095B.Y2017 {
    public static class _1095_B_FORM_FormExporter {     
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc) {
            Logger.Log("Generating form...");

            var args = new ViewModel() { Company = company };
            var ctxt = FormExporter.CreateExportContext(configs, handlers, truncChar1, truncChar2, isFedSubmitted, isEmpSubmitted);

            Logger.Log("Iterating employees...");

            // Progress is reported before each employee is processed, as (current 1-based index,
            // total).
            for(var i=0; i<company.Employees.Count; i++) {
                if(progressRptFunc != null) progressRptFunc(i + 1, company.Employees.Count);
                args.CurrentEmployee = company.Employees[i];

                Logger.Log("Processing employee {0}...", i + 1);
                Logger.Log("Adding page 1...");
                // This is cleared before page 1 is filled, so a previous employee's individual
                // never carries over into this one.
                args.CurrentCoveredIndividual = null;
                FormExporter.FillPage(args, ctxt, formPageNames[0], 1, () => true, 0, i + 1);

                // CoveredIndividuals must be a JArray, or the cast throws. Deleted records are
                // dropped before counting, so they take no slot on any page.
                var coveredIndividuals = ((JArray)args.CurrentEmployee.CoveredIndividuals ?? new JArray()).ToList<dynamic>().Where(ci => ci.AcdStatus != AcdStatus.Deleted).ToList();
                if(coveredIndividuals.Count > 0) {
                    // Page 1 holds 6 records for the Federal copy and 18 for other form types.
                    // Continuation pages hold 12 and 18 respectively.
                    var maxRecordsPerPage = formType == FilingFormType.Federal ? 6 : 18;
                    var maxCoveredIndividualWithoutEmpRecord = formType == FilingFormType.Federal ? 12 : 18;

                    Logger.Log("Iterating covered individuals...");

                    for (var j = 0; j < coveredIndividuals.Count; j++) {
                        Logger.Log("Processing covered individual {0}...", j + 1);
                        args.CurrentCoveredIndividual = coveredIndividuals[j];
                        if (j < maxRecordsPerPage)
                            FormExporter.FillPage(args, ctxt, formPageNames[0], 1, () => false, j + 1, i + 1);
                        else {
                            // Continuation pages hold a fixed number of records each, counted past
                            // the page-1 capacity. Example for the Federal copy: j=6 gives mod 0
                            // (first slot of a new page 2), j=17 gives mod 11 (slot 18), and j=18
                            // wraps to mod 0 again.
                            var mod = (j - maxRecordsPerPage) % maxCoveredIndividualWithoutEmpRecord;

                            // The predicate is true only for the first record of each continuation
                            // page. The record index then runs from maxRecordsPerPage+1 upward (7
                            // to 18 for the Federal copy).
                            FormExporter.FillPage(args, ctxt, formPageNames[1], 2, () => mod == 0, mod + maxRecordsPerPage + 1, i + 1);
                        }
                    }
                } else
                    Logger.Log("Covered individual collection does not exist.");
            }

            Logger.Log("Form generation complete.");

            return ctxt.Form;
        }

        public class ViewModel {
            public dynamic Company { get; set; }
            public dynamic CurrentEmployee { get; set; }
            public dynamic CurrentCoveredIndividual { get; set; }

            public string SsnMask { get; set; }
            public string SsnMask2 { get; set; }
        }
    }
}
