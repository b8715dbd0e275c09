/*
 * Wraps the Windows credential prompt in credui.dll. Callers set the target, texts, banner and
 * option flags through properties, call ShowDialog, and then read UserName, Password and
 * SaveChecked. Each boolean option property reads or sets one bit of a single CREDUI_FLAGS value
 * that is passed to the prompt. The password arrives in a local fixed char buffer, is copied into
 * a SecureString, and the buffer is zero-filled. When save was checked and confirmation was
 * expected, ConfirmCredentials reports the outcome; otherwise disposal or finalization reports the
 * credentials as not confirmed.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	public sealed class CredentialsUIWrapper : IDisposable
	{
		/// <summary>
		/// Capacity, in characters, of the StringBuilder that receives the user name.
		/// </summary>
		private const int CREDUI_MAX_USERNAME_LENGTH = 513;

		private const int CREDUI_MAX_PASSWORD_LENGTH = 512;

		private string m_targetName;

		private string m_message;

		private string m_title;

		private string m_userName;

		private SecureString m_password;

		private Bitmap m_banner;

		private CREDUI_FLAGS m_flags;

		private bool m_saveChecked;

		/// <summary>
		/// Passed to the prompt unchanged as its authentication error argument on each ShowDialog
		/// call.
		/// </summary>
		private uint m_errorCode;

		/// <summary>
		/// Set by ConfirmCredentials, even when the native call fails; Dispose checks it.
		/// </summary>
		private bool m_confirmed;

		public string TargetName
		{
			get
			{
				return m_targetName;
			}
			set
			{
				m_targetName = value;
			}
		}

		public uint ErrorCode
		{
			get
			{
				return m_errorCode;
			}
			set
			{
				m_errorCode = value;
			}
		}

		public string UserName
		{
			get
			{
				return m_userName;
			}
			set
			{
				m_userName = value;
			}
		}

		/// <summary>
		/// Null until ShowDialog returns OK, replaced on each later OK, and disposed and set to
		/// null by Dispose.
		/// </summary>
		public SecureString Password => m_password;

		public bool SaveChecked
		{
			get
			{
				return m_saveChecked;
			}
			set
			{
				m_saveChecked = value;
			}
		}

		public string Message
		{
			get
			{
				return m_message;
			}
			set
			{
				m_message = value;
			}
		}

		public string Title
		{
			get
			{
				return m_title;
			}
			set
			{
				m_title = value;
			}
		}

		public Bitmap Banner
		{
			get
			{
				return m_banner;
			}
			set
			{
				// Stores a clone, so the caller keeps ownership of its own bitmap. A null value
				// throws NullReferenceException.
				m_banner = (Bitmap)value.Clone();
			}
		}

		public bool AlwaysShowUI
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.ALWAYS_SHOW_UI);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.ALWAYS_SHOW_UI);
			}
		}

		public bool CompleteUserName
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.COMPLETE_USERNAME);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.COMPLETE_USERNAME);
			}
		}

		public bool DoNotPersist
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.DO_NOT_PERSIST);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.DO_NOT_PERSIST);
			}
		}

		public bool ExcludeCertificates
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.EXCLUDE_CERTIFICATES);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.EXCLUDE_CERTIFICATES);
			}
		}

		public bool ExpectConfirmation
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.EXPECT_CONFIRMATION);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.EXPECT_CONFIRMATION);
			}
		}

		public bool GenericCredentials
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.GENERIC_CREDENTIALS);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.GENERIC_CREDENTIALS);
			}
		}

		public bool IncorrectPassword
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.INCORRECT_PASSWORD);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.INCORRECT_PASSWORD);
			}
		}

		public bool Persist
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.PERSIST);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.PERSIST);
			}
		}

		public bool RequestAdministrator
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.REQUEST_ADMINISTRATOR);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.REQUEST_ADMINISTRATOR);
			}
		}

		public bool RequireCertificate
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.REQUIRE_CERTIFICATE);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.REQUIRE_CERTIFICATE);
			}
		}

		public bool RequireSmartCard
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.REQUIRE_SMARTCARD);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.REQUIRE_SMARTCARD);
			}
		}

		public bool ShowSaveCheckBox
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.SHOW_SAVE_CHECK_BOX);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.SHOW_SAVE_CHECK_BOX);
			}
		}

		public bool UserNameReadOnly
		{
			// Maps to the KEEP_USERNAME flag.
			get
			{
				return IsFlagSet(CREDUI_FLAGS.KEEP_USERNAME);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.KEEP_USERNAME);
			}
		}

		public bool ValidateUserName
		{
			get
			{
				return IsFlagSet(CREDUI_FLAGS.VALIDATE_USERNAME);
			}
			set
			{
				ToggleFlag(value, CREDUI_FLAGS.VALIDATE_USERNAME);
			}
		}

		/// <summary>
		/// The password is passed as a raw char pointer so the native prompt writes straight into
		/// the fixed buffer rather than into a managed string.
		/// </summary>
		[DllImport("credui.dll", EntryPoint = "CredUIPromptForCredentialsW", CharSet = CharSet.Unicode)]
		private static extern unsafe uint CredUIPromptForCredentials([In] ref CREDUI_INFO pUiInfo, [In] [MarshalAs(UnmanagedType.LPWStr)] string pszTargetName, [In] IntPtr Reserved, uint dwAuthError, [In] [Out] System.Text.StringBuilder pszUserName, uint ulUserNameMaxChars, [In] [Out] char* pszPassword, uint ulPasswordMaxChars, [MarshalAs(UnmanagedType.Bool)] ref bool pfSave, [MarshalAs(UnmanagedType.U4)] CREDUI_FLAGS dwFlags);

		[DllImport("credui.dll", EntryPoint = "CredUIConfirmCredentialsW", CharSet = CharSet.Unicode)]
		private static extern uint CredUIConfirmCredentials([In] [MarshalAs(UnmanagedType.LPWStr)] string pszTargetName, [MarshalAs(UnmanagedType.Bool)] bool bConfirm);

		// Summary:
		//     Initializes a new instance of the CredentialsUIWrapper class.
		public CredentialsUIWrapper()
		{
		}

		/// <summary>
		/// The unconfirmed report runs on both the Dispose and finalizer paths. Password and banner
		/// are released only when disposing, because they are managed objects.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (SaveChecked && ExpectConfirmation && !m_confirmed)
			{
				CredUIConfirmCredentials(m_targetName, bConfirm: false);
			}
			if (!disposing)
			{
				return;
			}
			if (m_password != null)
			{
				m_password.Dispose();
				m_password = null;
			}
			if (m_banner != null)
			{
				m_banner.Dispose();
				m_banner = null;
			}
		}

		~CredentialsUIWrapper()
		{
			Dispose(disposing: false);
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public unsafe DialogResult ShowDialog(IWin32Window owner)
		{
			CREDUI_INFO pUiInfo = default(CREDUI_INFO);
			// The native prompt expects cbSize set to the marshalled size of the structure.
			pUiInfo.cbSize = (uint)Marshal.SizeOf(pUiInfo);
			if (owner != null)
			{
				pUiInfo.hwndParent = owner.Handle;
			}
			if (m_banner != null)
			{
				// GetHbitmap creates a native bitmap handle from the cloned banner for the prompt
				// to draw.
				pUiInfo.hbmBanner = m_banner.GetHbitmap();
			}
			if (!string.IsNullOrEmpty(m_message))
			{
				pUiInfo.pszMessageText = m_message;
			}
			if (!string.IsNullOrEmpty(m_title))
			{
				pUiInfo.pszCaptionText = m_title;
			}
			var stringBuilder = new System.Text.StringBuilder(CREDUI_MAX_USERNAME_LENGTH);
			// Prefilling the builder makes the prompt start with the current UserName; otherwise
			// it starts empty.
			if (!string.IsNullOrEmpty(m_userName))
			{
				stringBuilder.Length = 0;
				stringBuilder.Append(m_userName);
			}
			// Copied to a local so m_saveChecked changes only when the prompt returns OK.
			bool saveChecked = m_saveChecked;
			DialogResult result = DialogResult.None;
			var passwordBuffer = new FixedBuffer();
			try
			{
				passwordBuffer.ZeroFill();
				uint returnCode = CredUIPromptForCredentials(ref pUiInfo, m_targetName, IntPtr.Zero, m_errorCode, stringBuilder, 514u, passwordBuffer.Data, FixedBuffer.Capacity, ref saveChecked, m_flags);
				// NO_ERROR stores the user name, password and save choice and returns OK.
				// ERROR_CANCELLED returns Cancel and leaves them unchanged. Any other code, for
				// example ERROR_INVALID_FLAGS 1004, throws Win32Exception carrying that code.
				switch (returnCode)
				{
					case CredUIReturnCodes.NO_ERROR:
						m_userName = stringBuilder.ToString();
						m_password = passwordBuffer.ToSecureString();
						m_saveChecked = saveChecked;
						result = DialogResult.OK;
						break;
					case CredUIReturnCodes.ERROR_CANCELLED:
						result = DialogResult.Cancel;
						break;
					default:
						throw new Win32Exception((int)returnCode);
				}
			}
			finally
			{
				// Runs on the OK, cancel and throw paths alike, so no password characters stay in
				// the buffer.
				passwordBuffer.ZeroFill();
			}
			return result;
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public void ConfirmCredentials()
		{
			// m_confirmed is set before the return code is checked, so even a failed confirmation
			// stops Dispose from reporting the credentials as not confirmed.
			uint returnCode = CredUIConfirmCredentials(m_targetName, bConfirm: true);
			m_confirmed = true;
			if (returnCode != CredUIReturnCodes.NO_ERROR)
			{
				throw new Win32Exception((int)returnCode);
			}
		}

		private bool IsFlagSet(CREDUI_FLAGS whichFlag)
		{
			// A flag counts as set only when all of its bits are set. Every flag used here has a
			// single bit, so this is a plain bit test.
			return (m_flags & whichFlag) == whichFlag;
		}

		/// <summary>
		/// Example: with m_flags 64 (SHOW_SAVE_CHECK_BOX), enabling 131072 (EXPECT_CONFIRMATION)
		/// gives 131136; disabling 64 then leaves 131072.
		/// </summary>
		private void ToggleFlag(bool enable, CREDUI_FLAGS whichFlag)
		{
			if (enable)
			{
				m_flags |= whichFlag;
			}
			else
			{
				m_flags &= ~whichFlag;
			}
		}

		/// <summary>
		/// Inline array of 513 chars that receives the password from the native prompt without
		/// creating a managed string.
		/// </summary>
		private unsafe struct FixedBuffer
		{
			public const int Capacity = 513;

			public fixed char Data[Capacity];

			/// <summary>
			/// Counts characters up to the first NUL. If there is none, the count stops at
			/// Capacity, 513.
			/// </summary>
			public int Length
			{
				get
				{
					int length = 0;
					fixed (char* chars = Data)
					{
						for (int i = 0; i < Capacity; i++)
						{
							if (chars[i] == '\0')
							{
								break;
							}
							length++;
						}
					}
					return length;
				}
			}

			/// <summary>
			/// An empty buffer yields an empty SecureString. Otherwise exactly Length characters
			/// are copied, and the buffer is zeroed immediately after the copy.
			/// </summary>
			public SecureString ToSecureString()
			{
				SecureString secureString = null;
				int length = Length;
				if (length == 0)
				{
					secureString = new SecureString();
				}
				else
				{
					fixed (char* chars = Data)
					{
						secureString = new SecureString(chars, length);
						ZeroFill();
					}
				}
				return secureString;
			}

			public void ZeroFill()
			{
				fixed (char* chars = Data)
				{
					for (int i = 0; i < Capacity; i++)
					{
						chars[i] = '\0';
					}
				}
			}
		}

		/// <summary>
		/// Bit values passed to the prompt. PASSWORD_ONLY_OK, SERVER_CREDENTIAL and
		/// USERNAME_TARGET_CREDENTIALS have no property, so they stay clear.
		/// </summary>
		[Flags]
		private enum CREDUI_FLAGS : uint
		{
			NONE = 0u,
			INCORRECT_PASSWORD = 1u,
			DO_NOT_PERSIST = 2u,
			REQUEST_ADMINISTRATOR = 4u,
			EXCLUDE_CERTIFICATES = 8u,
			REQUIRE_CERTIFICATE = 16u,
			SHOW_SAVE_CHECK_BOX = 64u,
			ALWAYS_SHOW_UI = 128u,
			REQUIRE_SMARTCARD = 256u,
			PASSWORD_ONLY_OK = 512u,
			VALIDATE_USERNAME = 1024u,
			COMPLETE_USERNAME = 2048u,
			PERSIST = 4096u,
			SERVER_CREDENTIAL = 16384u,
			EXPECT_CONFIRMATION = 131072u,
			GENERIC_CREDENTIALS = 262144u,
			USERNAME_TARGET_CREDENTIALS = 524288u,
			KEEP_USERNAME = 1048576u
		}

		/// <summary>
		/// Sequential Unicode layout matching the native structure; the two strings are marshalled
		/// as wide-character pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct CREDUI_INFO
		{
			public uint cbSize;

			public IntPtr hwndParent;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string pszMessageText;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string pszCaptionText;

			public IntPtr hbmBanner;
		}

		/// <summary>
		/// Result codes compared with the native return values. Only NO_ERROR and ERROR_CANCELLED
		/// are handled without throwing.
		/// </summary>
		public struct CredUIReturnCodes
		{
			public const int NO_ERROR = 0;

			public const int ERROR_CANCELLED = 1223;

			public const int ERROR_NO_SUCH_LOGON_SESSION = 1312;

			public const int ERROR_NOT_FOUND = 1168;

			public const int ERROR_INVALID_ACCOUNT_NAME = 1315;

			public const int ERROR_INSUFFICIENT_BUFFER = 122;

			public const int ERROR_INVALID_PARAMETER = 87;

			public const int ERROR_INVALID_FLAGS = 1004;
		}
	}
}
