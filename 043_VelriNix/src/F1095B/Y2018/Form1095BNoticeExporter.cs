/*
 * Exports a one-page notice for a company: the view model carries only the company, and a single
 * FillPage call fills page 1 without any employee or covered-individual loop.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using System.Windows;

using Newtonsoft.Json.Linq;


namespace VelriNix.F1095B.Y2018
{
	public static class Form1095BNoticeExporter
	{
		public class ViewModel
		{
			public dynamic Company { get; set; }
		}

		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs, FilingFormType formType,
			string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted,
			List<string> formPageNames, List<FormExportHandler> handlers, dynamic company, Action<int, int> progressRptFunc)
		{
			Logger.Log("Generating form...");
			var viewModel = new ViewModel
			{
				Company = company,
			};

			// Truncation characters are passed as empty strings here instead of the
			// caller-supplied values.
			var context = FormExporter.CreateExportContext(configs, handlers, "", "", isFedSubmitted, isEmpSubmitted);

			Logger.Log("Adding page 1...");
			// Slot and employee index are both 0, since no employee loop runs here.
			FormExporter.FillPage(viewModel, context, formPageNames[0], 1, () => true, 0, 0);

			Logger.Log("Form generation complete.");
			return context.Form;
		}
	}
}
