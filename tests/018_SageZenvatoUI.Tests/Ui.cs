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

    /// <summary>Runs act once a window of type T that some code opens is up (in that window's loop).</summary>
    public static void WhenOpened<T>(Action<T> act) where T : Form
    {
        EventHandler idle = null;
        idle = (s, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null)
                return;
            Application.Idle -= idle;
            act(form);
        };
        Application.Idle += idle;
    }

    /// <summary>The text of Mono's message box (drawn by the box, not held by a control).</summary>
    public static string Said(Form box) => (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);

    /// <summary>Runs the form modally; act runs once the form is shown.</summary>
    public static DialogResult ShowModal(Form form, Action act)
    {
        form.Shown += (s, e) => form.BeginInvoke(act);
        return form.ShowDialog();
    }
}
