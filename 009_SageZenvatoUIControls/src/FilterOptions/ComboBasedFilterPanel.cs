/*
 * Intermediate base for filter panels whose values are picked by index from a list. ValueChanged
 * snapshots the filter values before and after storing a new index through SetFieldIndex, then
 * fires FilterValueChanged. InitializePanel adds LoadSelectionList after the base initialization,
 * and static helpers select or clear an item in a ZenvatoComboBoxEx, using -1 for no selection.
 */
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	#region ComboBasedFilterPanel
	[System.ComponentModel.ToolboxItem(false)]
	public class ComboBasedFilterPanel : BaseFilterPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
    
		/// <summary>
		/// The operation does not change, so both argument sets carry the current operator; the
		/// Original set is read before SetFieldIndex stores the new index and the New set after it,
		/// letting handlers compare the two.
		/// </summary>
		protected virtual void ValueChanged(int field, int value)
		{
			FilterChangedArguments args = new FilterChangedArguments();
			args.OriginalOperation = SelectedOperation;
			args.NewOperation = SelectedOperation;

			GetValuesFromOperation(args, FilterChangedArguments.ArgumentSet.Original);
			SetFieldIndex(field, value);
			GetValuesFromOperation(args, FilterChangedArguments.ArgumentSet.New);

			FireValueChanged(args);
		}

		#region Public Methods
		protected override void InitializePanel()
		{
			base.InitializePanel();
			LoadSelectionList();
		}
		/// <summary>
		/// Out-of-range values become NoneSelectedIndex: with 3 items, 2 selects the third item,
		/// while 3 or -5 clear the selection, as does an explicit -1.
		/// </summary>
		public static void SetDropDownListSelection(ZenvatoComboBoxEx comboBox, int value)
		{
			int selectedItem = NoneSelectedIndex;

			if (value < comboBox.Items.Count && value >= NoneSelectedIndex)
			{
				selectedItem = value;
			}

			if (selectedItem != NoneSelectedIndex)
			{
				comboBox.SelectedIndex = selectedItem;
				return;
			}
			ClearDropDownListSelection(comboBox);
		}
		public static void ClearDropDownListSelection(ZenvatoComboBoxEx comboBox)
		{
			// The style is switched to DropDown while the index is set to -1 and the text emptied,
			// and DropDownList is restored afterwards.
			comboBox.DropDownStyle = ComboBoxStyle.DropDown;

			comboBox.SelectedIndex = NoneSelectedIndex;
			comboBox.Text = string.Empty;

			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		#region Properties
		/// <summary>
		/// Base stubs report no selection and ignore writes; derived panels override them.
		/// </summary>
		public virtual int FromIndex
		{
			get
			{
				return NoneSelectedIndex;
			}
			set
			{
			}
		}
		public virtual int ToIndex
		{
			get
			{
				return NoneSelectedIndex;
			}
			set
			{
			}
		}
		#endregion Properties
		#endregion Public Methods
    
		#region Methods to be Overridden
		protected virtual void SetFieldIndex(int field, int value)
		{
		}


		protected virtual void LoadSelectionList()
		{
		}
		#endregion Methods to be Overridden

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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

		/// <summary>
		/// Index meaning no item is selected, matching the -1 that WinForms list controls use for
		/// SelectedIndex.
		/// </summary>
		public const int NoneSelectedIndex = -1;
	}
	#endregion ComboBasedFilterPanel
}
