using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	/// <summary>
	/// Base for panels whose values are typed into text boxes (or SDE/auto-fill boxes). The
	/// panel reports a value change when a box is left: the box's text from when it got the
	/// focus is the Original value, its current text the New one.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class TextBasedFilterPanel : BaseFilterPanel
	{
		protected readonly string GreaterThanRadioText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("FilterOptionPanel.GreaterThan", false);
		protected readonly string LessThanRadioText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("FilterOptionPanel.LessThan", false);
		protected readonly string MultipleRadioText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("FilterOptionPanel.Multiple", false);

		/// <summary>
		/// Reports the change of one box. Nothing is reported when the text is unchanged. The
		/// operator stays the same; the values are read from the panel (New) and, for the
		/// Original set, the changed box's old text is put back in the place its new text took.
		/// </summary>
		protected virtual void ValueChanged(int field, string oldValue, string newValue)
		{
			if ((oldValue ?? string.Empty) == (newValue ?? string.Empty))
			{
				return;
			}

			FilterChangedArguments args = new FilterChangedArguments();
			args.OriginalOperation = SelectedOperation;
			args.NewOperation = SelectedOperation;

			GetValuesFromOperation(args, FilterChangedArguments.ArgumentSet.New);
			GetValuesFromOperation(args, FilterChangedArguments.ArgumentSet.Original);

			// The field ids of a panel come in From/To pairs (even: first value, odd: second)
			// where both values hold the same text; otherwise the box is found by its text.
			bool inFirst = args.OriginalValue1 == newValue;
			bool inSecond = args.OriginalValue2 == newValue;
			if (inFirst && inSecond)
			{
				inFirst = (field % 2) == 0;
				inSecond = !inFirst;
			}
			if (inFirst)
			{
				args.OriginalValue1 = oldValue;
			}
			else if (inSecond)
			{
				args.OriginalValue2 = oldValue;
			}

			FireValueChanged(args);
		}

		private void InitializeComponent()
		{
			this.AutoScaleMode = AutoScaleMode.Font;
		}

		public TextBasedFilterPanel()
		{
			InitializeComponent();
		}
	}
}
