/*
 * Produces the notice document as a single page filled once from the company alone. It does no
 * per-employee or covered-individual iteration.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2016
{
    public static class _1095_C_NOTICE_FormExporter
    {
        public class ViewModel
        {
            public dynamic Company { get; set; }
        }

        public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2,
                                                             bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers,
                                                             dynamic company, Action<int, int> progressRptFunc)
        {
            Logger.Log("Generating form...");
            ViewModel VM = new ViewModel { Company = company };
            // Empty strings are passed for both truncation characters, so the caller's
            // `truncChar1` and `truncChar2` are ignored here.
            var exportContext = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

            Logger.Log("Adding page 1...");
            // Slot 0 and employee number 0 are passed because no employee is involved, and the
            // predicate always returns true.
            FormExporter.FillPage(VM, exportContext, formPageNames[0], 1, () => true, 0, 0);

            Logger.Log("Form generation complete.");
            return exportContext.Form;
        }
    }
}
