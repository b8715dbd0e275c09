/*
 * Wraps native calls made through Module1 in small managed classes: licensed-user records, tax
 * version text, window-table entries, a critical-process guard, encrypted strings, help and menu
 * commands posted to the main window. Most methods allocate native strings with Module1.NewString,
 * make one native call, copy any output into managed strings with ToManagedString, and free every
 * native string in a finally block, so the buffers are released even when the call throws. User
 * data moves through the static fields of CInteropEnvironmentUserRecord: GetFirstUser and
 * GetNextUser fill them, and InsertNewUser reads them, so callers set or read those fields around
 * each call. PAWCriticalProcess and InterOpEncyptionString each own one native object, which the
 * constructor allocates and DestroyObject releases.
 */
using System;
using System.Runtime.InteropServices;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.InterOp.Managed
{
	public class LegacyTableManager: IDisposable
    {
        /// <summary>
        /// The constructor is private, so code outside the class can only reach it through the
        /// static CreateUserPreferenceTable.
        /// </summary>
        LegacyTableManager()
        {
        }
        void CreateObject()
        {
        }
        /// <summary>
        /// Returns the int from the native call unchanged; nothing here checks or maps it.
        /// </summary>
        public static unsafe int CreateUserPreferenceTable() 
        {
            // Always passes a null path to the native preference-file creation.
            return Module1.CreateNewPreferenceFile(null);
        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
	}
	/// <summary>
	/// Holds one user at a time for the whole process, because every field is static; each
	/// successful GetFirstUser or GetNextUser replaces the name, both flags and the email together
	/// through SetRecord.
	/// </summary>
	public class CInteropEnvironmentUserRecord
    {
        public static string m_strUserName; 
        public static bool m_bIsAdministrator; 
        public static bool m_bIsLicensed; 
        /// <summary>
        /// Enumeration cursor shared by GetFirstUser, which sets it to 0, and GetNextUser, which
        /// passes it to the native call and stores the index that call returns.
        /// </summary>
        public static int m_LastIndexFound; 
        public static string m_strEmail; 
	}
	/// <summary>
	/// Static pass-throughs to the native licence calls; results are returned exactly as the native
	/// side reports them.
	/// </summary>
	public class CLicenseesDataInterface
    {
        public static uint GetLicensedUserCount()
        {
            return Module1.CallGetLicensedUserCount();
        }
        public static uint GetAllowedUserCount()
        {
            return Module1.CallGetAllowedUserCount();
        }
        public static bool SetLicenseFlagForAllUsers(bool bLicense)
        {
            return Module1.CallSetLicenseFlagForAllUsers(bLicense);
        }
        public static bool IsSessionStarted()
        {
            return Module1.CallIsSessionStarted();
        }
        public static bool DeleteAllUsers()
        {
            return Module1.CallDeleteAllUsers();
        }
        /// <summary>
        /// Reads the first licensed user into CInteropEnvironmentUserRecord; false when there is
        /// none.
        /// </summary>
        public static unsafe bool GetFirstUser()
        {
            // Both output buffers start empty and are freed in the finally block in reverse order
            // of allocation, whether or not a user is found.
            ATL.fg* name = Module1.NewString();
            ATL.fg* email = Module1.NewString();
            try
            {
                bool isAdmin = false;
                bool isLicensed = false;
                // The native call fills the name and email buffers and writes both flags through
                // their addresses.
                bool found = Module1.CallGetFirstLicensedUser(name, &isAdmin, &isLicensed, email);
                if (found)
                {
                    // Resetting the cursor here makes the next GetNextUser start from the first
                    // entry.
                    CInteropEnvironmentUserRecord.m_LastIndexFound = 0;
                    // The record is written only on success; when found is false it still holds
                    // the previous user's values.
                    SetRecord(name, isAdmin, isLicensed, email);
                }
                return found;
            }
            finally
            {
                Module1.FreeString(email);
                Module1.FreeString(name);
            }
        }
        /// <summary>
        /// Reads the user after the last one found into CInteropEnvironmentUserRecord; false at the
        /// end of the list.
        /// </summary>
        public static unsafe bool GetNextUser()
        {
            ATL.fg* name = Module1.NewString();
            ATL.fg* email = Module1.NewString();
            try
            {
                bool isAdmin = false;
                bool isLicensed = false;
                int index = CInteropEnvironmentUserRecord.m_LastIndexFound;
                // The cursor goes in by address: the native call starts from the index it reads
                // and writes back the index of the user it returns.
                bool found = Module1.CallGetNextLicensedUser(name, &isAdmin, &isLicensed, &index, email);
                if (found)
                {
                    // The cursor moves only on success, so a false result leaves it on the last
                    // user found.
                    CInteropEnvironmentUserRecord.m_LastIndexFound = index;
                    SetRecord(name, isAdmin, isLicensed, email);
                }
                return found;
            }
            finally
            {
                Module1.FreeString(email);
                Module1.FreeString(name);
            }
        }
        /// <summary>
        /// Adds the user held in CInteropEnvironmentUserRecord; the result is the licence store's
        /// error code (0 when added).
        /// </summary>
        public static unsafe int InsertNewUser()
        {
            // Reads all four static fields, so the caller must set each one first; any field left
            // unset keeps the value from the last enumerated or inserted user.
            ATL.fg* name = Module1.NewString(CInteropEnvironmentUserRecord.m_strUserName);
            ATL.fg* email = Module1.NewString(CInteropEnvironmentUserRecord.m_strEmail);
            try
            {
                return (int)Module1.CallInsertNewLicensedUser(name, CInteropEnvironmentUserRecord.m_bIsAdministrator, CInteropEnvironmentUserRecord.m_bIsLicensed, email);
            }
            finally
            {
                Module1.FreeString(email);
                Module1.FreeString(name);
            }
        }
        /// <summary>
        /// Works like InsertNewUser but takes the values as arguments and neither reads nor changes
        /// CInteropEnvironmentUserRecord.
        /// </summary>
        public static unsafe int UpdateUser(string userName, bool isAdministrator, bool isLicensed, string email)
        {
            ATL.fg* name = Module1.NewString(userName);
            ATL.fg* mail = Module1.NewString(email);
            try
            {
                return (int)Module1.CallUpdateNewLicensedUser(name, isAdministrator, isLicensed, mail);
            }
            finally
            {
                Module1.FreeString(mail);
                Module1.FreeString(name);
            }
        }
        /// <summary>
        /// Deletes by user name alone and returns the native result cast to int.
        /// </summary>
        public static unsafe int DeleteUsername(string userName)
        {
            ATL.fg* name = Module1.NewString(userName);
            try
            {
                return (int)Module1.CallDeleteNewLicensedUser(name);
            }
            finally
            {
                Module1.FreeString(name);
            }
        }
        public static unsafe void SetCurrentUserLoginCredentials(string userName, string password)
        {
            // Name and password exist in native memory only for the length of the call; both
            // buffers are freed right after it returns.
            ATL.fg* name = Module1.NewString(userName);
            ATL.fg* pw = Module1.NewString(password);
            try
            {
                Module1.CallSetCurrentUserLoginCredentials(name, pw);
            }
            finally
            {
                Module1.FreeString(pw);
                Module1.FreeString(name);
            }
        }
        /// <summary>
        /// Converts both native strings to managed copies; callers run it inside their try blocks,
        /// before the finally frees those buffers.
        /// </summary>
        private static unsafe void SetRecord(ATL.fg* name, bool isAdmin, bool isLicensed, ATL.fg* email)
        {
            CInteropEnvironmentUserRecord.m_strUserName = Module1.ToManagedString(name);
            CInteropEnvironmentUserRecord.m_bIsAdministrator = isAdmin;
            CInteropEnvironmentUserRecord.m_bIsLicensed = isLicensed;
            CInteropEnvironmentUserRecord.m_strEmail = Module1.ToManagedString(email);
        }
	}
	public partial class ManagedTaxInfo: IDisposable
    {
        public ManagedTaxInfo()
        {
        }
        void CreateObject()
        {
        }
        /// <summary>
        /// A fixed value of 10, given without any native call.
        /// </summary>
        public static int GetTaxTableVersionLength()
        {
            return 10;
        }
        /// <summary>The version text that the host gives a tax table whose version is unknown.</summary>
        public static unsafe string GetUnknownTaxVersion()
        {
            ATL.fg* version = Module1.NewString();
            try
            {
                // The native call fills the buffer, and it is converted to a managed string before
                // the finally frees it.
                Module1.CallGetUnknownTaxVersion(version);
                return Module1.ToManagedString(version);
            }
            finally
            {
                Module1.FreeString(version);
            }
        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
	}
	public class PAWBroadcast : IDisposable
    {
        public PAWBroadcast()
        {
        }
        void CreateObject()
        {
        }
        public static void DoAddWindowToTable(IntPtr hWnd, uint MenuId, bool bIsDataEntry)
        {
            unsafe
            {
                // The handle is cast straight to a native window pointer; MenuId is narrowed to 16
                // bits, so 65537 arrives as 1; the bool goes over as a byte of 1 or 0.
                Module1.AddWindowToTable((HWND__*)hWnd.ToPointer(), (ushort)MenuId, (byte)(bIsDataEntry == true ? 1 : 0));
            }
        }
        public static void DoRemoveWindowFromTable(IntPtr hWnd, bool bIsDataEntry)
        {
            unsafe
            {
                // Removal passes the same handle and data-entry byte that DoAddWindowToTable used.
                Module1.RemoveWindowFromTable((HWND__*)hWnd.ToPointer(), (byte)(bIsDataEntry == true ? 1 : 0));
            }
        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
	}
	public partial class PAWCriticalProcess : IDisposable
    {
		/// <summary>
		/// Native object owned by this instance; null if the allocation failed or after
		/// DestroyObject.
		/// </summary>
		unsafe CCriticalProcess *m_objCriticalProcess;
		/// <summary>
		/// Builds the native critical-process object in native memory; DestroyObject releases it.
		/// </summary>
		public unsafe PAWCriticalProcess()
		{
			// Raw native allocation sized to the struct, then constructed in place; when the
			// allocation returns null the field stays null and nothing is constructed.
			CCriticalProcess* ptr = (CCriticalProcess*)Module1.@new((uint)sizeof(CCriticalProcess));
			m_objCriticalProcess = ptr != null ? Module1.ConstructCriticalProcess(ptr) : null;
		}
		/// <summary>
		/// Destroys the native object, which leaves the critical process; repeat calls do nothing.
		/// </summary>
		private unsafe void DestroyObject()
		{
			CCriticalProcess* ptr = m_objCriticalProcess;
			if (ptr != null)
			{
				// The native destructor runs before the memory is released, and delete is given
				// the same size that @new received.
				Module1.DestroyCriticalProcess(ptr);
				Module1.delete(ptr, (uint)sizeof(CCriticalProcess));
				// Clearing the field makes a second call skip the release.
				m_objCriticalProcess = null;
			}
			// Keeps this object reachable until the native work above has finished.
			GC.KeepAlive(this);
		}
		public unsafe void DoEnterCriticalProcess()
        {
            // Passes the field as it stands, null included, to the native enter call.
            Module1.CallEnterCriticalProcess(m_objCriticalProcess);
			GC.KeepAlive(this);
        }
        /// <summary>
        /// Static, so it needs no instance and no native object of its own.
        /// </summary>
        public static bool DoIsCriticalProcessRunning()
        {
            return Module1.CallIsCriticalProcessRunning();
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // DestroyObject runs only on the disposing path, that is, through Dispose().
                this.DestroyObject();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
	}
	public class InterOpEncyptionString: IDisposable
    {
		/// <summary>
		/// Output of the last InterOpGetEncrypted or URLEncode; each call overwrites it.
		/// </summary>
		public string m_Result;
		public string m_SerialNumber;
		public string m_CustomerID;
		/// <summary>
		/// Null when the 16-byte allocation failed or after DestroyObject.
		/// </summary>
		private unsafe CPAWEncryptedString *m_NativeEncryptedStringClass;
		/// <summary>
		/// Builds the native encrypted-string object (16 bytes, freed by DestroyObject) with key as
		/// its password.
		/// </summary>
		public unsafe InterOpEncyptionString(string key)
		{
			CPAWEncryptedString* ptr = (CPAWEncryptedString*)Module1.@new(16u);
			if (ptr != null)
			{
				// The key is copied into an ANSI buffer only for the constructor call and freed
				// straight after; encryption level 0 is passed.
				IntPtr ptrKey = Marshal.StringToHGlobalAnsi(key);
				try
				{
					// Set only inside the null check, so a failed allocation leaves the field
					// null.
					m_NativeEncryptedStringClass = Module1.ConstructEncryptedString(ptr, (sbyte*)ptrKey.ToPointer(), (CPAWEncrypt.enEncryptionLevelTypes)0);
				}
				finally
				{
					Marshal.FreeHGlobal(ptrKey);
				}
			}
		}
		/// <summary>The host's password string for the two string ids.</summary>
		public static unsafe string InterOpGetEPW(int id1, int id2)
		{
			ATL.fg* result = Module1.NewString();
			try
			{
				// The native call returns a string pointer, converted here before the finally
				// frees the result buffer.
				return Module1.ToManagedString(Module1.CallGetStringForIds(result, id1, id2));
			}
			finally
			{
				Module1.FreeString(result);
			}
		}
		/// <summary>Fills m_CustomerID and m_SerialNumber from the host.</summary>
		public unsafe void GetCustomerIDSerialNumber()
		{
			ATL.fg* customer = Module1.NewString();
			ATL.fg* serial = Module1.NewString();
			try
			{
				Module1.GetCustomerIDSerialNumberInterop(customer, serial);
				// Both values are converted before the finally frees their buffers, in reverse
				// order of allocation.
				m_CustomerID = Module1.ToManagedString(customer);
				m_SerialNumber = Module1.ToManagedString(serial);
			}
			finally
			{
				Module1.FreeString(serial);
				Module1.FreeString(customer);
			}
		}
		/// <summary>Gives the native object the plain text to encrypt.</summary>
		public unsafe bool InterOpSetWithDecrypted(string value)
		{
			ATL.fg* plain = Module1.NewString(value);
			try
			{
				// InterOpSetWithDecrypted must run before InterOpGetEncrypted, which encrypts the
				// text given here.
				bool ret = Module1.EncryptStringValue(m_NativeEncryptedStringClass, plain);
				GC.KeepAlive(this);
				return ret;
			}
			finally
			{
				Module1.FreeString(plain);
			}
		}
		/// <summary>Puts the encrypted form of the text set before into m_Result; false when it fails.</summary>
		public unsafe bool InterOpGetEncrypted()
		{
			ATL.fg* encrypted = Module1.NewString();
			try
			{
				bool ret = Module1.EncryptString(m_NativeEncryptedStringClass, encrypted);
				// m_Result is set even when the native call reports failure, so read it only when
				// ret is true.
				m_Result = Module1.ToManagedString(encrypted);
				GC.KeepAlive(this);
				return ret;
			}
			finally
			{
				Module1.FreeString(encrypted);
			}
		}
		/// <summary>Puts the URL-encoded form of value into m_Result.</summary>
		public unsafe void URLEncode(string value)
		{
			ATL.fg* url = Module1.NewString(value);
			try
			{
				// The returned pointer is converted before the input buffer is freed.
				m_Result = Module1.ToManagedString(Module1.URLEncodeInterop(url));
			}
			finally
			{
				Module1.FreeString(url);
			}
		}
		private void CreateObject()
        {
        }
		private unsafe void DestroyObject()
        {
            // Same release sequence as PAWCriticalProcess: destroy, delete with the allocation
            // size, clear the field.
            CPAWEncryptedString *objNativeClass = m_NativeEncryptedStringClass;
            if (objNativeClass != null)
            {
                var ptrNativePawString = objNativeClass;
                Module1.DestroyEncryptedString(ptrNativePawString);
				Module1.delete(ptrNativePawString, 16u);
                m_NativeEncryptedStringClass = null;
            }
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                this.DestroyObject();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
	}
	public class PAWHelp: IDisposable
    {
        public PAWHelp()
        {
        }
        void CreateObject()
        {
        }
        /// <summary>Help books that ShowOurHelp can be given in place of a window handle.</summary>
        public class HelpBook
        {
            public const int kAccounting = 0;
        }
        /// <summary>
        /// The handle number goes as wParam, cast to uint so a negative value wraps, and the map id
        /// as lParam; posting returns before the main window handles it.
        /// </summary>
        public static void ShowOurHelp(int nHWND, int nMapID)
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_USER_HELP, (uint)nHWND, nMapID);
        }
        public static void ShowF1Help()
        {
            // Asks the main window for context help by posting the context-help menu command.
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_CONTEXT_HELP, 0);
        }
        public static int SetHelpLevel(int HelpLevel)
        {
            return Module1.SetHelpLevel(HelpLevel);
        }
        public static int GetHelpLevel()
        {
            return Module1.GetHelpLevel();
        }
        public static bool IsWhatsThisHelpOn()
        {
            return Module1.IsWhatsThisHelpOn();
        }
        public static void SetWhatsThisHelp(bool bWhatsThisHelpOn)
        {
            Module1.SetWhatsThisHelpOn(bWhatsThisHelpOn);
        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
	}
	public class PAWMarketPlace: IDisposable
    {
        public PAWMarketPlace()
        {
        }
        void CreateObject()
        {
        }
        public static void ShowMarketPlaceWnd(MarketPlaceTargets destinationPage)
        {
            // Posts the raw message number with the target page as lParam and wParam 0.
            Module1.PostMessageToMainWindow(27024u, 0u, (int)destinationPage);
        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
	}
	public class PawMenuShortcuts: IDisposable
    {
        public PawMenuShortcuts()
        {
        }
        void CreateObject()
        {
        }
        /// <summary>
        /// Each shortcut posts WM_COMMAND with its menu command as wParam and returns without
        /// waiting for the main window.
        /// </summary>
        public static void NewCompany()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_NEW_COMPANY, 0);
        }
        public static void OpenCompany()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_OPEN_COMPANY, 0);
        }
        public static void BackupCompany()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_BACKUP_COMPANY, 0);
        }
        public static void RestoreCompany()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_RESTORE_COMPANY, 0);
        }
        public static void MainPawWindow()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_ACCOUNTINGSTATUS, 0);
        }
        public static void YearEndWizard()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_YEAR_END_WIZARD, 0);
        }
        public static void CreditCardServicesPage()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_CREDITCARDPROCESSING, 0);
        }
        /// <summary>
        /// Handles only WM_COMMAND; the low 16 bits of wParam are the command id, so wParam 0x10005
        /// gives 5, and only the accounting-status command is acted on; msg itself is never
        /// changed.
        /// </summary>
        public static void ProcessPawAccelerators(ref System.Windows.Forms.Message msg)
        {
            if (msg.Msg == WindowsMessages.WM_COMMAND)
            {
                var wParam = msg.WParam;
                var pegCommandId = (ushort)wParam.ToInt32();

                switch (pegCommandId)
                {
                    case (ushort)PegMenuCommands.PEGCMD_ACCOUNTINGSTATUS:
                        MainPawWindow();
                        break;
                }

            }
        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
			GC.SuppressFinalize(this);
        }
    }
}
