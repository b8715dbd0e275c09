using System;
using System.Linq;
using System.Windows.Forms;

// Finds a designer control by its Name and clicks buttons the way a user does.
static class Ui
{
    public static T Find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true).Single();
    }

    /// <summary>Runs the form modally; act runs once the form is shown.</summary>
    public static DialogResult ShowModal(Form form, Action act)
    {
        form.Shown += (s, e) => form.BeginInvoke(act);
        return form.ShowDialog();
    }
}
