/*
 * Builds a form document by filling two fixed pages once, then filling the third page name once
 * per ALE member, all through one shared export context. Each fill reads the same view model,
 * which is updated between calls.
 */
using System;
using System.Collections.Generic;

namespace VelriNix.F1095C.Y2018
{
  public static class Form1094CExporter
  {
    public class ViewModel
    {
      public dynamic Company { get; set; }
      public dynamic CurrentAleMember { get; set; }
    }

    public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted, List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
    {
      Logger.Log("Generating form...");

      var viewModel = new ViewModel { Company = company };
      var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

      Logger.Log("Adding page 1...");
      // formPageNames must hold at least three entries, since indexes 0, 1 and 2 are read.
      FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, 0);

      Logger.Log("Adding page 2...");
      FormExporter.FillPage(viewModel, context, formPageNames[1], 2, () => true, 0, 0);

      Logger.Log("Iterating ALE members...");
      for (int aleMemberIndex = 0;aleMemberIndex < company.AleMembers.Count;aleMemberIndex++)
      {
        // Set before the fill so that call sees this member.
        viewModel.CurrentAleMember = company.AleMembers[aleMemberIndex];

        Logger.Log("Processing ALE member {0}...", aleMemberIndex+1);
        // Index 0 and index 30 make the predicate true with value 1, and index 31 passes 2. So the
        // value cycles 1 to 30.
        FormExporter.FillPage(viewModel, context, formPageNames[2], 3, () => aleMemberIndex % 30 == 0, (aleMemberIndex % 30)+1, 0);
      }

      Logger.Log("Form generation complete.");
      return context.Form;
    }
  }
}
