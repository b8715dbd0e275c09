/*
 * Date editor contract: a parsed text box over DateTime, with separate display and edit picker
 * formats.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public interface ISageDateEdit : ISageParsedTextBox<System.DateTime>
    {
		System.Windows.Forms.DateTimePickerFormat DisplayDateFormat { get; set; }
		System.Windows.Forms.DateTimePickerFormat EditDateFormat { get; set; }
		System.DateTime? MinDate { get; set; }
		System.DateTime? MaxDate { get; set; }
    }
}
