/*
 * Declares a COM dispatch-only event interface with two methods, each called by dispatch id, plus
 * a delegate whose signature matches SyncSteps.
 */
namespace Interop.TalneTro
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Dispinterface _ISyncDriverEvents 
	/// Guid: 3AA1EA94-9380-457D-8EB4-940D636ACD2F
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport, Guid("3AA1EA94-9380-457D-8EB4-940D636ACD2F")]
	public interface _ISyncDriverEvents
	{
		/// <summary>
		/// Dispatch id 1 passes a step number, a sync type and a status string marshaled as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void UpdateStatus([In] int lngCurStep,[In] int lngSyncType,[In, MarshalAs(UnmanagedType.BStr)] string strStatus);
		
		/// <summary>
		/// Dispatch id 2 passes a single step count.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void SyncSteps([In] int lngSteps); 
	}

	/// <summary>
	/// Hidden from COM, this delegate takes the same single int as SyncSteps.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ISyncDriverEvents_SyncStepsEventHandler([In] int lngSteps);
}
