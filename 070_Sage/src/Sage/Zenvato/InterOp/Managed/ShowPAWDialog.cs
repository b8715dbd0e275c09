/*
 * Disposable type with no state: Dispose() calls the empty Dispose(bool) and then suppresses
 * finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InterOp.Managed
{
	public class ShowPAWDialog : IDisposable
	{
		#region Constructors

		public ShowPAWDialog()
		{
		}

		#endregion

		#region Destructor

		private void OnDestruct()
		{
		}

		#endregion

		#region Dispose

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}
		

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion



	}
}
