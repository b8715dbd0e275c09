/*
 * Builds an XML history report from a form document and returns it as indented text. The
 * AtrxReport root gets an RptData section with one RptPage per form page, each holding one
 * RptField per field. A Form element listing each distinct page form name is then inserted ahead
 * of RptData.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using static VelriNix.FormExporter;

namespace VelriNix {
	public static class BratalinHistoryGenerator {
		public static String GenerateHistoryFile(FormDocument form) {
			XDocument historyDoc = new XDocument();
			XElement atrxReport = new XElement("AtrxReport");
			historyDoc.Add(atrxReport);

			XElement rptData = new XElement("RptData");
			atrxReport.Add(rptData);

			Int32 pageNum = 0;
			foreach (FormPage page in form.FormPages) {
				Logger.Log("Generating page {0} of {1}...", ++pageNum, form.FormPages.Count);
				XElement rptPage = new XElement("RptPage", new XAttribute("PageNum", pageNum), new XAttribute("FrmPage", page.FormName));
				rptData.Add(rptPage);

				foreach (FormField field in page.FormFields) {
					rptPage.Add(new XElement("RptField", new XAttribute("Name", field.Name), new XAttribute("ItemNum", field.EmpIndex), new XAttribute("Value", field.Value)));
				}
			}

			// Takes its name from the first page; AddFirst places Form before the RptData element
			// already in the root.
			XElement form1 = new XElement("Form", new XAttribute("Name", form.FormPages[0].FormName));
			atrxReport.AddFirst(form1);
			// Distinct keeps first-seen order, so pages named A, B, A yield FrmPage A then FrmPage
			// B.
			foreach (string formPageName in form.FormPages.Select(p => p.FormName).Distinct().ToList()) {
				form1.Add(new XElement("FrmPage", new XAttribute("Name", formPageName)));
			}

			XmlWriterSettings settings = new XmlWriterSettings() { Indent = true };
			StringBuilder xml = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(xml, settings)) {
				historyDoc.Save(writer);
			}

			return xml.ToString();
		}
	}
}
