// The C++/CLI runtime classes of this image live in CrtImplementationDetails; Module1 names them bare
// (System.Exception stays the Exception that Module1 means).
global using ModuleLoadException = CrtImplementationDetails.ModuleLoadException;
global using ModuleLoadExceptionHandlerException = CrtImplementationDetails.ModuleLoadExceptionHandlerException;
global using ModuleUninitializer = CrtImplementationDetails.ModuleUninitializer;
global using ThisModule = CrtImplementationDetails.ThisModule;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using ATL;
using std;

/// <summary>
/// The rest of the image's globals: the library name of its own native code, the native functions
/// and data that Module1 uses under decompiler short names but does not declare, and the managed
/// C++/CLI runtime pieces that Module1 calls.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The native half of the PAWPosting mixed-mode image (posting engine, record files, CRT, ATL/MFC).
	/// Every import that had no library of its own names this one.
	/// </summary>
	internal const string NativeImage = "PAWPosting.Native";

	// ---- Static data of the image ----

	/// <summary>The PeachMin singleton that GetPeachMin hands out and ReleasePeachMin frees.</summary>
	internal unsafe static CPeachMin* thePeachMin;

	/// <summary>Whether database change callbacks are delivered (SetCallbacksOn/Off).</summary>
	internal static bool callbacksEnabled;

	/// <summary>The per-process on-exit list (_atexit_m), held encoded like the app-domain one.</summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_m;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_m;

	[FixedAddressValueType]
	internal static uint __exit_list_size;

	// Default-domain start-up state of the C++/CLI runtime.
	internal static int defaultDomainCount;
	internal static bool defaultDomainInitializedNative;
	internal static bool defaultDomainInitializedNativeFromCctor;
	internal static bool defaultDomainInitializedPerProcess;
	internal static bool defaultDomainEntered;

	/// <summary>The native start-up state and the DllMain reason in progress (none).</summary>
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	// ---- Native template members and runtime functions of the image ----

	/// <summary>deque&lt;DBCallbackInfo&gt;: construct, copy, move, destroy, tidy, take contents, push, pop.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern fg* ConstructDeque(fg* self);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern fg* ConstructDeque(fg* self, fg* other);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern fg* MoveConstructDeque(fg* self, fg* other);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void DestroyDeque(fg* self);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void TidyDeque(fg* self);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void TakeDequeContents(fg* self, fg* right);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void PushBackCallbackInfo(fg* self, DBCallbackInfo* value);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void EmplaceBackCallbackInfo(fg* self, DBCallbackInfo* value);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void PopBackCallbackInfo(fg* self);

	/// <summary>Dereference of the deque's const iterator and of its plain iterator.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern DBCallbackInfo* DereferenceConstIterator(em* self);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern DBCallbackInfo* DereferenceDequeValue(ig* self);

	/// <summary>Checks the pointer range and gives back its unwrapped start.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal unsafe static extern DBCallbackInfo** GetUnwrappedRange(DBCallbackInfo** first, DBCallbackInfo** last);

	/// <summary>DBCallbackInfoList: copy and move assignment, nesting count down and up.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern DBCallbackInfoList* AssignCallbackInfoList(DBCallbackInfoList* self, DBCallbackInfoList* other);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern DBCallbackInfoList* MoveAssignCallbackInfoList(DBCallbackInfoList* self, DBCallbackInfoList* other);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void DecrementCallbackNesting(DBCallbackInfoList* self);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void IncrementCallbackNesting(DBCallbackInfoList* self);

	/// <summary>The native steps of DBCallback.Refresh before and after the nesting drops and callbacks are re-enabled.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void BeginRefresh(DBCallback* self);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void ApplyRefresh(DBCallback* self);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void EndRefresh(DBCallback* self);

	/// <summary>CNotificationManager: register a callback for a file id and key, and unregister it.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void RegisterNotification(CNotificationManager* self, int id, ushort key);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void UnregisterNotification(CNotificationManager* self, int id);

	/// <summary>The native amount's default constructor.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern eo* InitAmount(eo* self);

	/// <summary>std::_Throw_bad_array_new_length: an element count whose byte size overflows.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void ThrowBadArrayNewLength();

	/// <summary>Builds the ATL string manager's static instance (CAtlStringMgrStaticInitializer).</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void InitStaticStringManager();

	/// <summary>Exit function registered for the ATL managed class-factory release object.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void ReleaseManagedClassFactories();

	/// <summary>OLE DB property-set and property-id-set copies, and the CComPtr copies of a connection.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void InternalCopyPropSet(CDBPropSet* self, CDBPropSet* propset);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void InternalCopyPropIdSet(CDBPropIDSet* self, CDBPropIDSet* propidset);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern pp* CopySourcePtr(pp* self, pp* other);

	[DllImport(NativeImage, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern pk* CopySessionPtr(pk* self, pk* other);

	/// <summary>Vector destructor: runs destructor on count elements of size bytes from the end.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.StdCall)]
	internal unsafe static extern void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor);

	/// <summary>Whether the image has per-process and native initializers (its native init tables).</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool HasPerProcess();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool HasNative();

	/// <summary>Native start and end of the image in the default domain, and the start-up sequence.</summary>
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void InitializeDefaultDomain();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void UninitializeDefaultDomain();

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	internal unsafe static extern void InitializeLanguageSupport(LanguageSupport* self);

	// ---- Managed C++/CLI runtime pieces ----

	/// <summary>Registers func on the per-process on-exit list.</summary>
	internal unsafe static int _atexit_m(delegate*<void> func)
	{
		fixed (uint* size = &__exit_list_size)
		fixed (delegate*<void>** end = &__onexitend_m)
		fixed (delegate*<void>** begin = &__onexitbegin_m)
		{
			return _atexit_helper(func, size, end, begin);
		}
	}

	/// <summary>Runs the per-process on-exit list, last registered first, and frees it.</summary>
	internal unsafe static void _exit_callback()
	{
		fixed (delegate*<void>** end = &__onexitend_m)
		fixed (delegate*<void>** begin = &__onexitbegin_m)
		{
			RunOnExitList(begin, end);
		}
	}

	/// <summary>Runs the app-domain on-exit list, last registered first, and frees it.</summary>
	internal unsafe static void _app_exit_callback()
	{
		fixed (delegate*<void>** end = &__onexitend_app_domain)
		fixed (delegate*<void>** begin = &__onexitbegin_app_domain)
		{
			RunOnExitList(begin, end);
		}
	}

	private unsafe static void RunOnExitList(delegate*<void>** begin, delegate*<void>** end)
	{
		if (*begin == null)
		{
			return;
		}
		delegate*<void>* first = (delegate*<void>*)DecodePointer(*begin);
		delegate*<void>* last = (delegate*<void>*)DecodePointer(*end);
		if (first != null && first != (delegate*<void>*)(-1))
		{
			while (--last >= first)
			{
				if (*last != null)
				{
					delegate*<void> func = *last;
					*last = null;
					func();
				}
			}
			Marshal.FreeHGlobal(new IntPtr(first));
		}
		*begin = null;
		*end = null;
	}

	/// <summary>The lock object behind lockHandle: set (allocating the handle once), get, free.</summary>
	internal unsafe static void SetLockHandleTarget(object value)
	{
		ValueType handle = GetLockObjectHandle();
		if (handle == null)
		{
			lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
		}
		else
		{
			GCHandle h = (GCHandle)handle;
			h.Target = value;
		}
	}

	internal static object GetLockObject()
	{
		ValueType handle = GetLockObjectHandle();
		return handle == null ? null : ((GCHandle)handle).Target;
	}

	internal unsafe static void FreeLockHandle()
	{
		ValueType handle = GetLockObjectHandle();
		if (handle != null)
		{
			((GCHandle)handle).Free();
			lockHandle = null;
		}
	}
}

/// <summary>State of the native CRT start-up.</summary>
internal enum __scrt_native_startup_state
{
	__scrt_uninitialized,
	__scrt_initializing,
	__scrt_initialized
}

namespace CrtImplementationDetails
{
	/// <summary>The type whose module is this image (GetThisModuleHandle).</summary>
	internal sealed class ThisModule
	{
	}

	/// <summary>
	/// Handlers to run when the app domain unloads or the process exits, last added first.
	/// </summary>
	internal class ModuleUninitializer : Stack
	{
		private static readonly object @lock = new object();

		internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private ModuleUninitializer()
		{
			EventHandler handler = SingletonDomainUnload;
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		internal void AddHandler(EventHandler handler)
		{
			lock (@lock)
			{
				Push(handler);
			}
		}

		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			lock (@lock)
			{
				while (Count > 0)
				{
					((EventHandler)Pop())(source, arguments);
				}
			}
		}
	}
}
