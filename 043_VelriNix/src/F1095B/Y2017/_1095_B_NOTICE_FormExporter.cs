/*
 * Builds a one-page notice for the whole company: it wraps the company in a view model, creates an
 * export context from the configs and handlers, fills the first named page once, and returns the
 * context's form.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095B.Y2017 {
	public static class _1095_B_NOTICE_FormExporter {
        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc) {
            Logger.Log("Generating form...");

            var args = new ViewModel();
            args.Company = company;
            var ctxt = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            // Only page 1 is filled, once, with zero for both record and employee index, since no
            // employee or covered-individual loop runs here.
            FormExporter.FillPage(args, ctxt, formPageNames[0], 1, () => true, 0, 0);

            Logger.Log("Form generation complete.");

            return ctxt.Form;
        }

        public class ViewModel {
            public dynamic Company { get; set; }
        }
    }
}
