/*
 * Produces a one-page notice document. Its view model carries only the company. The export context
 * is created with empty strings in place of the given truncation characters. Page 1 is filled
 * once, with a row index and employee index of zero and a delegate that returns true.
 */
using System;
using System.Collections.Generic;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095C.Y2022
{
	public static class _1095_C_NOTICE_FormExporter
	{
		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs,FilingFormType formType,String truncChar1,String truncChar2,Boolean isFedSubmitted,Boolean isEmpSubmitted,List<String> formPageNames,List<FormExportHandler> handlers,dynamic company,Action<Int32,Int32> progressRptFunc)
		{
			Logger.Log("Generating form...");
			ViewModel vm = new ViewModel();
			vm.Company = company;
			FormExporter.ExportContext ctx = FormExporter.CreateExportContext(configs,handlers,"","",isFedSubmitted,isEmpSubmitted);
			Logger.Log("Adding page 1...");
			FormExporter.FillPage(vm,ctx,formPageNames[0],1,delegate {
				return true;
			},0,0);
			Logger.Log("Form generation complete.");
			return ctx.Form;
		}

		public class ViewModel
		{
			public dynamic Company {get;set;}
		}
	}
}
