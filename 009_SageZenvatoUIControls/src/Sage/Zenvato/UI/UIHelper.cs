using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// provides common helper methods for the UI
    /// </summary>
    public class UIHelper
    {
        /// <summary>
        /// Disposes a of the form resources on an individual form basis
        /// </summary>
        /// <remarks>
        /// This must be used instead of calling form.Dispose() because memory leaks occur when form.Dispose()
        /// is called on certain Operating systems.  This has replaced the default .NET behavior of calling dispose for the forms.
        /// </remarks>
        /// <param name="theForm">a reference to the form to dispose icon resources against</param>
        public static void DisposeForm(Form theForm)
        {
            // A null form is ignored here, whereas DisposeFormIcons itself expects a non-null
            // form.
            if (theForm != null)
            {
                DisposeFormIcons(theForm);
            }
        }


        /// <summary>
        /// desposes the Icon resources used by a form
        /// </summary>
        /// <param name="theForm">a reference to the form to dispose icon resources against</param>
        public static void DisposeFormIcons(Form theForm)
        {
            // Reaches Form's private smallIcon field by reflection. If the field is not found,
            // that step is skipped and only the Icon property is disposed.
            FieldInfo sms = typeof(Form).GetField("smallIcon", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (sms != null)
            {
                Icon smsicon = (Icon)sms.GetValue(theForm);
                if (smsicon != null)
                {
                    smsicon.Dispose();
                    // Clearing the field after disposal keeps the form from holding on to a
                    // disposed icon.
                    sms.SetValue(theForm, null);
                }
            }
            theForm.Icon.Dispose();
        }

        /// <summary>
        /// Calls the provided delegate with a wait cursor so the user has visual feedback that something is still going on.
        /// </summary>
        /// <param name="action">Delegate to be run with a wait cursor.</param>
        /// <returns>The result of the delegate.</returns>
        public static T CallWithWaitCursor<T>(Func<T> action)
        {
            var currentCursor = Cursor.Current;
            // The previous cursor is restored in finally even when the delegate throws, and the
            // exception still propagates.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                return action();
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// Calls the provided delegate with a wait cursor so the user has visual feedback that something is still going on.
        /// </summary>
        /// <param name="action">Delegate to be run with a wait cursor.</param>
        public static void CallWithWaitCursor(Action action)
        {
            var currentCursor = Cursor.Current;
            // Same restore-in-finally rule as the generic overload.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                action();
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }
    }
}
