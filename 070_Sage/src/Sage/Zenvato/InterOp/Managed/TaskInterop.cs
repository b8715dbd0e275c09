/*
 * Static factory calls that create native quote and sales proposal views and return the native
 * pointers as IntPtr. The constructor is private, so code outside the class cannot create an
 * instance; Dispose only calls the empty Dispose(bool).
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InterOp.Managed
{

	public class TaskInterop : IDisposable
	{
		#region Constructors

		private TaskInterop()
		{
		}
		#endregion

		#region Destructor

		private void OnDestruct()
		{
		}


		#endregion

		#region Task Methods

		public unsafe static IntPtr CreateQuoteView(IntPtr jrnlStartupData)
		{
			// The caller's IntPtr is unwrapped to a raw pointer for the native call.
			void* ret = Module1.CallCreateQuoteView(jrnlStartupData.ToPointer());
			return (IntPtr)ret;
		}

		public unsafe static IntPtr CreateSalesProposalView()
		{
			void* ret = Module1.CallCreateSalesProposalView();
			return (IntPtr)ret;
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
