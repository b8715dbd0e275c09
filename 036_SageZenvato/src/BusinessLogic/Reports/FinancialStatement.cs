/*
 * Builds a request for one financial report from a FinancialID and a list of options, and opens
 * that report through ReportInterop with the options serialized as a FinancialSettings XML block.
 * Print does not open the report itself: it fetches the handler registered as
 * "Report.ExceptionHandler", attaches PrintInternal to that handler's OnCommand event and calls
 * Execute. PrintInternal calls ToXml at that point, so options must be set before Print runs.
 */
using System;
using System.Collections;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.BusinessLogic.Reports
{
	public class FinancialStatement: ReportBase
	{
		FinancialID m_FinancialID;
		/// <summary>
		/// Options are kept in insertion order, and SetOption keeps at most one entry for each
		/// kind.
		/// </summary>
		ArrayList m_OptionsToSet = new ArrayList();

		public FinancialStatement()
		{
		}

		public FinancialStatement(FinancialID id)
		{
			m_FinancialID = id;
		}

		public override void Print()
		{
			BaseBusinessOperationHandler handler = BusinessOperationHandlerFactory.Instance.GetBusinessOperationHandler("Report.ExceptionHandler");				
			handler.OnCommand += new BusinessCommandEventHandler(PrintInternal);
			handler.Execute();
		}

		private void PrintInternal(object param)
		{
			// The report name comes from the current m_FinancialID, so the ID must be set, through
			// the constructor or the ID property, before printing.
			ReportInterop.OpenReport(FinancialIdConv.IDToFinancialName(m_FinancialID), ReportInterop.ReportTypes.IndividualReport, ToXml());
		}

		/// <summary>
		/// When an option of this kind already exists, it is replaced in place with one holding
		/// optValue. Otherwise the new option is appended, so ToXml lists each option once.
		/// </summary>
		public void SetOption(FinancialOptionKind optKind, object optValue)
		{
			FinancialOption opt = this.GetOption(optKind);
			FinancialOption newOpt = new FinancialOption(optKind, optValue);
			if (opt == null)
			{
				m_OptionsToSet.Add(newOpt);
			}
			else
			{
				m_OptionsToSet[m_OptionsToSet.IndexOf(opt)] = newOpt;
			}
		}

		public FinancialOption GetOption(FinancialOptionKind optKind)
		{
			// This is a linear scan that returns the first entry whose Kind matches, or null when
			// the list holds no such kind.
			foreach (FinancialOption opt in m_OptionsToSet)
			{
				if (opt.Kind == optKind)
				{
					return opt;
				}
			}

			return null;
		}


		public string ToXml()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<FinancialSettings>" + System.Environment.NewLine);
			sb.Append("  <Options>" + System.Environment.NewLine);
			foreach (FinancialOption opt in m_OptionsToSet)
			{
				// Each option's own XML goes on its own line, indented four spaces. An empty list
				// still produces an empty Options element.
				sb.Append("    " + opt.ToXML() + System.Environment.NewLine);
			}
			sb.Append("  </Options>" + System.Environment.NewLine);
			sb.Append("</FinancialSettings>");

			return sb.ToString();
		}

		public FinancialID ID
		{
			get
			{
				return m_FinancialID;
			}
			set
			{
				m_FinancialID = value;
			}
		}
		public bool AvailableInSecurityScheme
		{
			get
			{
				// Both availability checks read the current ID, so changing ID changes what they
				// return.
				return ReportAvailability.AvailableInSecurityScheme(m_FinancialID);
			}
		}
		public bool AvailableInFlavor
		{
			get
			{
				return ReportAvailability.AvailableInFlavor(m_FinancialID);
			}
		}
	}
}
