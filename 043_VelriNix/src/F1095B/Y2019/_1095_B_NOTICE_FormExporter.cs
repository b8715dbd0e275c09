/*
 * Builds a single-page notice for a company by filling the first page template once from a
 * ViewModel that holds only the company, with no per-employee iteration.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace VelriNix.F1095B.Y2019
{
    public static class _1095_B_NOTICE_FormExporter
    {
        public class ViewModel
        {
            public dynamic Company { get; set; }
        }

        //for Form 1095-B only - notice asking for ssn
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            var _1095B_1 = new ViewModel();
            _1095B_1.Company = company;
            // Passes empty strings for both truncation characters in place of the caller's
            // truncChar arguments.
            FormExporter.ExportContext exportContext = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            // One fill of formPageNames[0] as page 1, with row and employee indexes both 0, so
            // formPageNames needs at least one entry.
            FormExporter.FillPage(_1095B_1, exportContext, formPageNames[0], 1, () => { return true; }, 0, 0);

            Logger.Log("Form generation complete.");

            return exportContext.Form;
        }

    }
}
