/*
 * Supplies the texts and length limit for a dialog that captures a replacement or copied ID, plus
 * a factory that picks the matching strategy subclass for each CaptureIDType. It also defines a
 * small immutable holder pairing a control with a screen point.
 */
using System;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.UI.Maintenance.Customer;
using Sage.Zenvato.UI.Maintenance.Employee;
using Sage.Zenvato.UI.Maintenance.Job;
using Sage.Zenvato.UI.Maintenance.Phase;
using Sage.Zenvato.UI.Maintenance.Vendor;
using Sage.Zenvato.UI.Maintenance.CostCode;
using Sage.Zenvato.UI.Maintenance.Account;

namespace Sage.Zenvato.UI.Maintenance
{
	/// <summary>
	/// Subclasses change the dialog by assigning the protected fields below; the public properties
	/// only read them, so callers cannot alter a strategy.
	/// </summary>
	public class BaseCaptureIDStrategy
	{
		public String Title { get { return m_title; } }
		public String CurrentIDLabelText { get { return m_currentIDLabelText; } }
		public String NewIDLabelText { get { return m_newIDLabelText; } }
		public int NewIDMaxLength { get { return m_newIDMaxLength; } }
		public int HelpTopic { get { return m_helpTopic; } }
		public bool RemoveCommas { get { return m_removeCommas; } }

		static public BaseCaptureIDStrategy CreateForType(CaptureIDType type)
		{			
			// CaptureIDType.None yields null, so callers must check for it; any value with no case
			// here, such as an integer cast to the enum, reaches the ArgumentException.
			switch (type) 
			{
				case CaptureIDType.None:
					return null;
				case CaptureIDType.Customer:
					return new ChangeCustomerIDStrategy();
				case CaptureIDType.Copy_Customer:
					return new CopyCustomerIDStrategy();
				case CaptureIDType.Job:
					return new ChangeJobIDStrategy();
				case CaptureIDType.WIP_Phase:
					return new ChangePhaseIDStrategy();
				case CaptureIDType.WIP_Cost_Code:
					return new ChangeCostCodeIDStrategy();
				case CaptureIDType.Employee:
					return new ChangeEmployeeIDStrategy();
				case CaptureIDType.Vendor:
					return new ChangeVendorIDStrategy();
				case CaptureIDType.Copy_Vendor:
					return new CopyVendorIDStrategy();
				case CaptureIDType.Account:
					return new ChangeAccountIDStrategy();
			}
			throw new ArgumentException("Invalid type provided to CreateForType(ChangeIDType) method.");
		}

		#region Protected Data

		/// <summary>
		/// These defaults apply to every subclass that does not reassign them, for example a
		/// 20-character limit and help topic 1.
		/// </summary>
		protected String m_title = "Change ID";
		protected String m_currentIDLabelText = "Current ID:";
		protected String m_newIDLabelText = "Enter New ID:";
		protected int m_newIDMaxLength = 20;
		protected int m_helpTopic = 1;
		/// <summary>
		/// Off by default; a subclass must set it to true to report that commas should be removed.
		/// </summary>
		protected bool m_removeCommas = false;
		#endregion
	}

	/// <summary>
	/// The simple class is used to store location details of a ref. control from which
	/// the advisor icon click happened.
	/// </summary>
	public class AdvisorIconLocationReference
	{
		/// <summary>
		/// Both values are fixed here because the setters are private; the Point is copied, while
		/// the Control is kept as a shared reference.
		/// </summary>
		public AdvisorIconLocationReference(System.Windows.Forms.Control refControl, System.Drawing.Point refControlAbsoluteLocation)
		{
			RefControl = refControl;
			RefControlAbsoluteLocation = refControlAbsoluteLocation;
		}

		public System.Windows.Forms.Control RefControl
		{
			get;
			private set;
		}

		/// <summary>
		/// Absolute Screen Location
		/// </summary>
		public System.Drawing.Point RefControlAbsoluteLocation
		{
			get;
			private set;
		}
	}
}
