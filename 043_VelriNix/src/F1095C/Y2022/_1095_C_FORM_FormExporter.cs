/*
 * Builds the form document for a company one employee at a time. It fills page 1 once per
 * employee. It then places each covered individual that is not deleted into a row on page 1 or on
 * a continuation page. A shared ViewModel carries the company, the current employee and the
 * current covered individual for FillPage. The export context collects the output and is returned
 * as the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json.Linq;

namespace VelriNix.F1095C.Y2022
{
	public static class _1095_C_FORM_FormExporter
	{
		public static FormExporter.FormDocument GenerateForm(List<FormExportConfig> configs,FilingFormType formType,String truncChar1,String truncChar2,Boolean isFedSubmitted,Boolean isEmpSubmitted,List<String> formPageNames,List<FormExportHandler> handlers,dynamic company,Action<Int32,Int32> progressRptFunc)
		{
			Logger.Log("Generating form...");
			ViewModel vm = new ViewModel{Company = company};
			FormExporter.ExportContext ctx = FormExporter.CreateExportContext(configs,handlers,truncChar1,truncChar2,isFedSubmitted,isEmpSubmitted);
			Logger.Log("Iterating employees...");
			for(int n = 0; n < company.Employees.Count; n++) {
				if(progressRptFunc != null) progressRptFunc(n + 1,company.Employees.Count);
				vm.CurrentEmployee = company.Employees[n];
				Logger.Log("Processing employee {0}...",n + 1);
				Logger.Log("Adding page 1...");
				// Clears the previous employee's last covered individual before the employee's own
				// page 1 is filled.
				vm.CurrentCoveredIndividual = null;
				FormExporter.FillPage(vm,ctx,formPageNames[0],1,delegate {
					return true;
				},0,n + 1);
				// A null CoveredIndividuals becomes an empty JArray, so this yields an empty list
				// instead of throwing.
				List<dynamic> covIndList = (((IEnumerable)(JArray)vm.CurrentEmployee.CoveredIndividuals) ?? new JArray()).Cast<dynamic>().ToList().Where(delegate(dynamic ci) {
					return ci.AcdStatus != AcdStatus.Deleted;
				}).ToList();
				if(covIndList.Count > 0) {
					// For the Federal copy no rows go on page 1 and continuation pages hold 12 rows;
					// otherwise 18 on page 1 and 18 on each continuation page.
					Int32 numRowsPg1 = formType == FilingFormType.Federal ? 0 : 18;
					Int32 numRowsOtherPgs = formType == FilingFormType.Federal ? 12 : 18;
					Logger.Log("Iterating covered individuals...");
					for(Int32 m = 0; m < covIndList.Count; m++) {
						Logger.Log("Processing covered individual {0}...",m + 1);
						vm.CurrentCoveredIndividual = (covIndList[m]);
						if(m < numRowsPg1) FormExporter.FillPage(vm,ctx,formPageNames[0],1,delegate {
							return false;
						},m + 1,n + 1);
						else {
							// For non-Federal, m=20 gives (20-18)%18=2 and row 21. For Federal,
							// m=12 gives 12%12=0 and row 1, so the delegate returns true there, as
							// it does on every first row of a continuation page.
							Int32 coveredIndIndexOnAnyPageBeyond1 = (m - numRowsPg1) % numRowsOtherPgs;
							FormExporter.FillPage(vm,ctx,formPageNames[1],2,delegate {
								return (coveredIndIndexOnAnyPageBeyond1 == 0);
							},coveredIndIndexOnAnyPageBeyond1 + numRowsPg1 + 1,n + 1);
						}
					}
				} else Logger.Log("Covered individual collection does not exist.");
			}
			Logger.Log("Form generation complete.");
			return ctx.Form;
		}

		public class ViewModel
		{
			public dynamic Company {get;set;}
			public dynamic CurrentEmployee {get;set;}
			public dynamic CurrentCoveredIndividual {get;set;}
			public String SsnMask {get;set;}
			public String SsnMask2 {get;set;}
		}
	}
}
