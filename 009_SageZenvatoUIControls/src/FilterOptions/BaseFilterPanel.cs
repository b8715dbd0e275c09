/*
 * Base WinForms user control for filter option panels: it holds the selected filter operator and
 * the panel kind, and raises events when the operator, a value or a help link changes. Derived
 * panels override the virtual property stubs and the hook methods. FilterOperatorChanged records
 * the old and new operator, refreshes the controls through UpdateControlState, then asks
 * GetValuesFromOperation to fill both argument sets before firing FilterOperationChanged.
 * Initialization through IInitializable.Initialize runs InitializePanel, which applies localized
 * text through the InitializeStringResources hook.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.DataTypes.FilterOptions;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	#region BaseFilterPanel
	[System.ComponentModel.ToolboxItem(false)]
	public class BaseFilterPanel : ZenvatoUserControl, IInitializable
	{
		public delegate void FilterChangedDelegate(FilterChangedArguments args);
		public delegate void HelpLinkClickedDelegate(int helpID);

		public event FilterChangedDelegate FilterOperationChanged;
		public event FilterChangedDelegate FilterValueChanged;
		public event HelpLinkClickedDelegate HelpLinkClicked;

		/// <summary>
		/// Localized prompt and label strings, read from the ResourceManager singleton each time an
		/// instance is constructed, for derived panels to place on their controls.
		/// </summary>
		protected readonly string FirstRecordPromptText = ResourceManager.Instance.GetString("FilterOptionPanel.FirstRecord", false);
		protected readonly string LastRecordPromptText = ResourceManager.Instance.GetString("FilterOptionPanel.LastRecord", false);
		protected readonly string FindContactPromptText = ResourceManager.Instance.GetString("FilterOptionPanel.FindContactPromptText", false);

		protected readonly string FindRadioText = ResourceManager.Instance.GetString("FilterOptionPanel.FindContact", false);
		protected readonly string FromLabelText = ResourceManager.Instance.GetString("FilterOptionPanel.From", false);
		protected readonly string ToLabelText = ResourceManager.Instance.GetString("FilterOptionPanel.To", false);
		protected readonly string AllRadioText = ResourceManager.Instance.GetString("FilterOptionPanel.All", false);
		protected readonly string RangeRadioText = ResourceManager.Instance.GetString("FilterOptionPanel.Range", false);
		protected readonly string EqualToRadioText = ResourceManager.Instance.GetString("FilterOptionPanel.EqualTo", false);
		protected readonly string WildcardRadioText = ResourceManager.Instance.GetString("FilterOptionPanel.Wildcards", false);
		protected readonly string WildcardHelpText = ResourceManager.Instance.GetString("FilterOptionPanel.WildcardHelp", false);
		protected readonly string FindContactHelpText = ResourceManager.Instance.GetString("FilterOptionPanel.FindContactHelp", false);

		/// <summary>
		/// Current operator; FilterOperatorChanged reads it as the original operation and only then
		/// overwrites it with the new one.
		/// </summary>
		protected eFilterOperator m_selectedOperation;
		/// <summary>
		/// Set by derived constructors to identify the panel kind, and exposed read-only through
		/// FilterPanelType.
		/// </summary>
		protected FilterPanelTypes m_panelType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public BaseFilterPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public FilterPanelTypes FilterPanelType
		{
			get { return m_panelType; }
		}

		#region Event Handlers
		/// <summary>
		/// Each Fire method raises its event only when a handler is attached, so firing with no
		/// subscribers does nothing.
		/// </summary>
		protected virtual void FireOperationChanged(FilterChangedArguments args)
		{
			if (FilterOperationChanged != null)
			{
				FilterOperationChanged(args);
			}
		}
		protected virtual void FireValueChanged(FilterChangedArguments args)
		{
			if (FilterValueChanged != null)
			{
				FilterValueChanged(args);
			}
		}
		protected virtual void FireHelpLinkClicked(int helpID)
		{
			if (HelpLinkClicked != null)
			{
				HelpLinkClicked(helpID);
			}
		}
		#endregion Event Handlers

		#region Protected Methods
		/// <summary>
		/// Order matters: the original operation is copied from m_selectedOperation before it is
		/// overwritten, and UpdateControlState runs before either argument set is filled. Both sets
		/// are filled by the same hook after that update, each keyed on its own operation, and only
		/// then are listeners notified.
		/// </summary>
		protected virtual void FilterOperatorChanged(eFilterOperator newOperation)
		{
			FilterChangedArguments args = new FilterChangedArguments();
			args.OriginalOperation = m_selectedOperation;
			args.NewOperation = newOperation;

			m_selectedOperation = newOperation;
			UpdateControlState();

			GetValuesFromOperation(args, FilterChangedArguments.ArgumentSet.Original);
			GetValuesFromOperation(args, FilterChangedArguments.ArgumentSet.New);

			FireOperationChanged(args);
		}
		protected virtual void InitializePanel()
		{
			InitializeStringResources();
		}

		#region Property Methods
		/// <summary>
		/// Base stubs: the getters return All or string.Empty and the setters ignore their input;
		/// derived panels override them to bind to their own controls.
		/// </summary>
		public virtual eFilterOperator SelectedOperation
		{
			get
			{
				return eFilterOperator.All;
			}
			set
			{
			}
		}
		public virtual string FromText
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}
		public virtual string ToText
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}
		#endregion Property Methods

		#region Methods to be Overridden
		/// <summary>
		/// Hooks that are empty here: GetValuesFromOperation fills one argument set,
		/// UpdateControlState syncs the controls with the operator, InitializeStringResources
		/// applies the localized text.
		/// </summary>
		protected virtual void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
		{
		}
		protected virtual void UpdateControlState()
		{
		} 
		protected virtual void InitializeStringResources()
		{
		} 
		#endregion Methods to be overridden
		#endregion Protected Methods

		#region IInitializable Members
		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IInitializable
		/// reference; it routes to the virtual InitializePanel so derived panels can extend it.
		/// </summary>
		void IInitializable.Initialize()
		{
			this.InitializePanel();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose call, not when called
			// with disposing false.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
		#endregion
		#endregion
	}
	#endregion BaseFilterPanel
}
