/*
 * Base text box contract: prompt text with its style, alignment and color, plus the validation
 * mode and whether validation runs on key presses.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for ISageTextBox.
	/// </summary>
	public interface ISageTextBox
	{
        string PromptText { get; set;}

        PromptVisibilityStyle PromptStyle { get; set;}

        HorizontalAlignment PromptAlign { get; set;}

        Color PromptColor { get; set; }

        ValidationMode ControlValidationMode { get; set; }

        bool ValidateOnKeyPress { get; set; }
    }
}
