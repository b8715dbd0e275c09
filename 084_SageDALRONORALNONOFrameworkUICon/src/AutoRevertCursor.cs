using System;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Sets a temporary cursor and restores the prior one when disposed.
	/// </summary>
    public class AutoRevertCursor : IDisposable
    {
        // Watches for cursor changes and reverts them at the end of scope

        Cursor m_priorCursor;

        /// <summary>
        /// Constructor. Specify the temp cursor 
        /// </summary>
        /// <param name="tempCursor"></param>
        public AutoRevertCursor( Cursor tempCursor)
        {
            // Capture the current cursor before replacing it so Dispose can put it back; use this
            // in a using block so the restore happens even on exceptions.
            m_priorCursor = Cursor.Current;
            Cursor.Current = tempCursor;
        }
        #region IDisposable Members
        void IDisposable.Dispose()
        {
            // Restores the cursor seen at construction, so nested instances must be disposed in
            // reverse order.
            Cursor.Current = m_priorCursor;
        }
        #endregion

    }
}
