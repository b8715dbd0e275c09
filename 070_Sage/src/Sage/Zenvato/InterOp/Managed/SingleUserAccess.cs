/*
 * Wraps a native single-user access object that locks one application area, optionally for a given
 * company path. The constructor allocates and constructs the native object. One of the Start
 * variants takes the lock, End releases it, and Dispose unlocks with the last stored path before
 * it destroys and frees the native object. Every call that passes the path first copies it to a
 * temporary ANSI string, which is freed straight afterwards. Separately, static methods count
 * nested exclusive company accesses per area in a shared Hashtable.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InterOp.Managed
{

	public partial class SingleUserAccess : IDisposable
	{
		#region Enum

		/// <summary>
		/// Values are cast directly to the native Areas enum in the constructor and in
		/// ExistingLockForArea.
		/// </summary>
		public enum Area
		{
			None = -1,
			Transaction,
			AlertEmails,
			InventoryItemDefaults,
			TaxInfoDat,
			/// <summary>
			/// This area has the value 4, the key under which the static exclusive access methods
			/// count their depth.
			/// </summary>
			CompanyData,
			SharedFileProtection,
			RptFilter,
			BillOfMaterials,
			MicrosoftWord,
			SerialNumbers,
			PayrollSetupWizard,
			CashFlow,
			SmartPostingStatus,
			PayrollGeneral,
			EmployeeMaintenance,
			PayrollEntry,
			DBNCreation,
			PEPMessageLog,
			PEPCompanyData,
			TransactionStatusSettings,
			JobDefaults,
			EnvironmentSession,
			CompanySession,
			CheckPrintingDefaults,
			LicenseActivation_EnvironmentSettings,
			BelviVanIntegration,
			BankingCloudIntegration,
			PaymentCloudIntegration,
			SageDriveConsumePayloads,
			CompanyTiering,
			PriteBexIntegration,
			SageNetworkIntegration,
			AIDocCaptureIntegration,
			/// <summary>
			/// This comes out as 33, the number of areas from Transaction to
			/// AIDocCaptureIntegration.
			/// </summary>
			NumAreas,

			// Names that callers in other parts use for the areas above.
			SageNetworkManager = SageNetworkIntegration,
			AccountingConnect = BelviVanIntegration,
			PriteBex = PriteBexIntegration,
			PriteBexSync = PriteBexIntegration,
			PrSetupWizard = PayrollSetupWizard,
			PayrollEmployeeMaintenance = EmployeeMaintenance,
			PayablesUpdateDocuments = AIDocCaptureIntegration,
			Invoicing = PaymentCloudIntegration,
			GENERAL_SAGEDRIVE_IDLE = SageDriveConsumePayloads,
			SmartPosting = SmartPostingStatus,
			Service = SmartPostingStatus,
			Sessions = EnvironmentSession,
			APISession = CompanySession,

			// Areas that callers use and that have no counterpart above, numbered on after NumAreas.
			CompanyAccess = NumAreas + 1,
			/// <summary>
			/// The extra areas run from CompanyAccess at 34 to PaymentDownloadArea at 39. 33 is
			/// left to NumAreas alone.
			/// </summary>
			Data = NumAreas + 2,
			Button = NumAreas + 3,
			EEAccPgr6 = NumAreas + 4,
			ReadWriteEntireDatabase = NumAreas + 5,
			PaymentDownloadArea = NumAreas + 6
		}
		#endregion

		#region Private member variables

		/// <summary>
		/// Owned by this instance. It is built in the constructor and destroyed and freed only in
		/// DoDispose.
		/// </summary>
		private unsafe CPAWSingleUserAccess* m_pSUA;
		/// <summary>
		/// The path from the last Start call. End and DoDispose reuse it so that the unlock names
		/// the same company as the lock.
		/// </summary>
		private string m_sCompanyPath;
		private SingleUserAccess.LockMode m_lockMode;
		private SingleUserAccess.Area m_lockArea;
		/// <summary>
		/// The result of the last Start call. End acts only while this is true.
		/// </summary>
		private bool m_hasLock;
		private bool m_disposed;
		/// <summary>
		/// Maps an area's int value to a boxed count of open exclusive accesses. It is created on
		/// first use through ExclusiveHash.
		/// </summary>
		private static Hashtable s_ExclusiveHash = null;
		/// <summary>
		/// Created on the first construction of any instance and shared by all instances.
		/// </summary>
		private static object s_LockObject = null;

		#endregion

		/// <summary>
		/// Cast directly to the native LockMode. The extra names are numbered after ReadOnlyAccess
		/// (1): none is 2, Normal 3 and IncludeDataAccess 4.
		/// </summary>
		public enum LockMode
		{
			ExclusiveAccess,
			ReadOnlyAccess,

			// Names that callers in other parts use: the two modes above, and three more.
			BlockUsers = ExclusiveAccess,
			Read = ReadOnlyAccess,
			none = 2,
			Normal = 3,
			IncludeDataAccess = 4
		}

		/// <summary>Kind of lock that StartExternal asks the host for.</summary>
		public enum LockType
		{
			/// <summary>
			/// The only value, passed to the host as the int 0.
			/// </summary>
			Unspecified
		}

		#region Constructors

		public unsafe SingleUserAccess(SingleUserAccess.Area area)
		{
			this.m_hasLock = false;
			this.m_lockArea = area;
			// Raw memory of 10 bytes is allocated first. The native object is then constructed
			// inside it.
			CPAWSingleUserAccess* ptr = (CPAWSingleUserAccess*)Module1.@new(10u);
			// Becomes true once construction has returned. If the constructor throws, the flag
			// stays false and the finally block frees the raw memory.
			bool flag = false;
			CPAWSingleUserAccess* ptr2;
			CPAWSingleUserAccess* ptr3;
			try
			{
				if (ptr != null)
				{
					ptr2 = Module1.ConstructSingleUserAccess(ptr, (CPAWSingleUserAccess.Areas)area);
					flag = true;
				}
				else
				{
					// A failed allocation leaves m_pSUA null, which End and DoDispose check for.
					ptr2 = null;
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					Module1.delete(ptr, 10u);
				}
			}
			ptr3 = ptr2;
			this.m_pSUA = ptr3;
			if (SingleUserAccess.s_LockObject == null)
			{
				SingleUserAccess.s_LockObject = new object();
			}
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Start(int nRetryMessageID, SingleUserAccess.LockMode suaLockMode)
		{
			// Passes no company path.
			return this.Start(nRetryMessageID, suaLockMode, null);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Start(int nRetryMessageID)
		{
			// Defaults to ExclusiveAccess with no company path.
			return this.Start(nRetryMessageID, SingleUserAccess.LockMode.ExclusiveAccess, null);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Start()
		{
			// Retry message 0, exclusive mode and no path.
			return this.Start(0, SingleUserAccess.LockMode.ExclusiveAccess, null);
		}

		/// <summary>
		/// Locks the area for the company at companyPath in the given mode. When the area is held
		/// elsewhere, the host shows the retry message nRetryMessageID (0 for its default).
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Start(int nRetryMessageID, SingleUserAccess.LockMode suaLockMode, string companyPath)
		{
			// The mode and path are stored before the lock attempt, so even a failed Start
			// replaces the values from an earlier call.
			this.m_lockMode = suaLockMode;
			this.m_sCompanyPath = companyPath;
			// A null companyPath becomes a null pointer, because StringToHGlobalAnsi returns
			// IntPtr.Zero for null and FreeHGlobal accepts IntPtr.Zero.
			sbyte* ptr = (sbyte*)(void*)Marshal.StringToHGlobalAnsi(companyPath);
			try
			{
				this.m_hasLock = Module1.LockArea(this.m_pSUA, nRetryMessageID, (CPAWSingleUserAccess.LockMode)suaLockMode, ptr, true);
			}
			finally
			{
				// The ANSI copy is freed whether or not the native call throws.
				Marshal.FreeHGlobal(new IntPtr(ptr));
			}
			GC.KeepAlive(this);
			return this.m_hasLock;
		}

		/// <summary>As Start, but the host shows no message; a held area just gives false.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool StartSilent(SingleUserAccess.LockMode suaLockMode, string companyPath)
		{
			this.m_lockMode = suaLockMode;
			this.m_sCompanyPath = companyPath;
			sbyte* ptr = (sbyte*)(void*)Marshal.StringToHGlobalAnsi(companyPath);
			try
			{
				// Unlike Start, this call passes neither a retry message nor the trailing flag.
				this.m_hasLock = Module1.TryLockArea(this.m_pSUA, (CPAWSingleUserAccess.LockMode)suaLockMode, ptr);
			}
			finally
			{
				Marshal.FreeHGlobal(new IntPtr(ptr));
			}
			GC.KeepAlive(this);
			return this.m_hasLock;
		}

		/// <summary>
		/// Locks the area for a process outside the program (backup): the host retries while other
		/// users hold it, with the lock type in place of a retry message.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool StartExternal(SingleUserAccess.LockType lockType, SingleUserAccess.LockMode suaLockMode, string companyPath)
		{
			this.m_lockMode = suaLockMode;
			this.m_sCompanyPath = companyPath;
			sbyte* ptr = (sbyte*)(void*)Marshal.StringToHGlobalAnsi(companyPath);
			try
			{
				// The lock type is passed as an int. Unspecified passes 0.
				this.m_hasLock = Module1.LockAreaWithRetry(this.m_pSUA, (int)lockType, (CPAWSingleUserAccess.LockMode)suaLockMode, ptr, true, true);
			}
			finally
			{
				Marshal.FreeHGlobal(new IntPtr(ptr));
			}
			GC.KeepAlive(this);
			return this.m_hasLock;
		}

		/// <summary>Releases the lock that a Start took; without one it does nothing.</summary>
		public unsafe void End()
		{
			if (this.m_hasLock && (void*)this.m_pSUA != null)
			{
				// Unlocks with the path stored by the last Start, not with a new argument.
				sbyte* ptr = (sbyte*)(void*)Marshal.StringToHGlobalAnsi(this.m_sCompanyPath);
				try
				{
					Module1.UnlockArea(this.m_pSUA, ptr);
				}
				finally
				{
					Marshal.FreeHGlobal(new IntPtr(ptr));
				}
				// Cleared so that a second End does nothing.
				this.m_hasLock = false;
			}
			GC.KeepAlive(this);
		}

		#endregion

		#region Destructor

		/// <summary>
		/// Runs the full dispose path with disposing set to true.
		/// </summary>
		private void OnDestruct()
		{
			this.DoDispose(true);
		}

		#endregion

		#region Methods

		#region Serialization/Environment Session Methods

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool StartExclusiveAccess([MarshalAs(UnmanagedType.U1)] bool bShowMsg)
		{
			bool ret = Module1.CallStartExclusiveAccess(bShowMsg);
			// The depth is counted only on success, so a failed start needs no matching
			// EndExclusiveAccess.
			if (ret)
			{
				SingleUserAccess.IncrementExclusiveLockDepth(SingleUserAccess.Area.CompanyData);
			}
			return ret;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool StartExclusiveAccessMsg(uint MsgID)
		{
			bool ret = Module1.CallStartExclusiveAccessMsg(MsgID);
			if (ret)
			{
				SingleUserAccess.IncrementExclusiveLockDepth(SingleUserAccess.Area.CompanyData);
			}
			return ret;
		}

		public static void EndExclusiveAccess()
		{
			// Each EndExclusiveAccess lowers the CompanyData depth by one before the native end
			// runs. Example: two successful starts give a depth of 2. The first end leaves 1, and
			// the second removes the entry. A third end computes -1, which fails the assert in
			// debug builds.
			SingleUserAccess.DecrementExclusiveLockDepth(SingleUserAccess.Area.CompanyData);
			Module1.CallEndExclusiveAccess();
		}

		#endregion

		#region SingleUserAccess methods

		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool ExistingLockForArea(SingleUserAccess.Area area)
		{
			// The area is cast to the native enum, and the second argument is null.
			return Module1.CallIsAreaLocked((CPAWSingleUserAccess.Areas)area, null);
		}


		#endregion
		private unsafe void DoDispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Runs only once, and only when a native object exists. A second call or a failed
			// allocation skips straight to setting the flag.
			if (!this.m_disposed && (void*)this.m_pSUA != null)
			{
				sbyte* ptr = (sbyte*)(void*)Marshal.StringToHGlobalAnsi(this.m_sCompanyPath);
				// Unlocks with the stored path whether or not a Start succeeded.
				Module1.UnlockArea(this.m_pSUA, ptr);
				Marshal.FreeHGlobal(new IntPtr(ptr));
				CPAWSingleUserAccess* ptr2 = this.m_pSUA;
				if (ptr2 != null)
				{
					// Destroy comes before delete, in reverse of the constructor's
					// allocate-then-construct. Freeing first would run destruction on released
					// memory.
					Module1.DestroySingleUserAccess(ptr2);
					Module1.delete(ptr2, 10u);
				}
				this.m_pSUA = null;
			}
			// Set even when m_pSUA was null, so later calls do nothing.
			this.m_disposed = true;
			GC.KeepAlive(this);
		}

		#endregion

		#region Finalize

		/// <summary>
		/// The finalization path passes false. DoDispose does the same work either way.
		/// </summary>
		private void OnFinalize()
		{
			this.DoDispose(false);
		}


		#endregion



		#region Internal Properties

		private static int IncrementExclusiveLockDepth(SingleUserAccess.Area area)
		{
			// The new depth is the current count plus one. A missing entry counts as 0, so the
			// first start stores 1.
			int cnt = SingleUserAccess.GetExclusiveLockDepth(area) + 1;
			object value;
			int key = (int)area;
			value = cnt;
			// The key is the area's int value boxed. Hashtable compares boxed ints by value, so
			// the object key in DecrementExclusiveLockDepth finds this entry.
			SingleUserAccess.ExclusiveHash[key] = value;
			return cnt;
		}

		private static int DecrementExclusiveLockDepth(SingleUserAccess.Area area)
		{
			int cnt = SingleUserAccess.GetExclusiveLockDepth(area) - 1;
			sbyte depthNotNegative = (sbyte)((0 <= cnt) ? 1 : 0);
			
			// Debug.Assert runs only in debug builds, so release builds continue silently when the
			// depth goes below zero.
			Debug.Assert(depthNotNegative != 0, "Exclusive lock count mismatch");
			
			object key = (int)area;
			// Removes the entry at 0 or below, so an absent entry always means depth 0.
			if (0 >= cnt)
			{
				SingleUserAccess.ExclusiveHash.Remove(key);
			}
			else
			{
				object value = cnt;
				SingleUserAccess.ExclusiveHash[key] = value;
			}
				

			return cnt;
		}

		/// <summary>How many exclusive accesses are open for the area (0 when none).</summary>
		private static int GetExclusiveLockDepth(SingleUserAccess.Area area)
		{
			object value = SingleUserAccess.ExclusiveHash[(int)area];
			// The Hashtable indexer returns null for a missing key, and that case maps to 0.
			return value != null ? (int)value : 0;
		}

		private static Hashtable ExclusiveHash
		{
			get
			{
				if (SingleUserAccess.s_ExclusiveHash == null)
				{
					// Created on first access, so the static methods never see a null table.
					SingleUserAccess.s_ExclusiveHash = new Hashtable();
				}

				return SingleUserAccess.s_ExclusiveHash;
			}
		}

		#endregion

		#region Dispose

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches pass the flag through unchanged.
			if (disposing)
			{
				this.DoDispose(true);
			}
			else
			{
				this.DoDispose(false);
			}
		}


		public void Dispose()
		{
			this.Dispose(true);
			// Dispose has already unlocked and freed the native object, so finalization is
			// suppressed to avoid a second cleanup pass.
			GC.SuppressFinalize(this);
		}

		#endregion


	}
}
