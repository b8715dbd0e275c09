using System;
using System.Runtime.InteropServices;
using System.Text;
using std;

namespace Sage.Zenvato.InterOp.Managed
{
	/// <summary>
	/// Record-level access to the company's files for applying downloaded collaboration payloads:
	/// one transaction around the inserts, updates and deletes (Module1.Interop*, the native engine).
	/// </summary>
	public class BFileInterop
	{
		/// <summary>Opens the transaction on all of the company's files, applying a payload.</summary>
		public unsafe static bool CallInteropBeginTrx()
		{
			return Module1.InteropBeginTrx(null, true) != 0;
		}

		public static bool CallInteropEndTrx()
		{
			return Module1.InteropEndTrx() != 0;
		}

		public static bool CallInteropAbortTrx()
		{
			return Module1.InteropAbortTrx() != 0;
		}

		public unsafe static bool CallInteropInsertRecord(string tableName, byte[] record)
		{
			fi* name = stackalloc fi[1];
			IntPtr heap = ConstructString(name, tableName);
			try
			{
				fixed (byte* data = record)
				{
					return Module1.InteropInsertRecord(name, data, record.Length) != 0;
				}
			}
			finally
			{
				Marshal.FreeHGlobal(heap);
			}
		}

		public unsafe static bool CallInteropInsertRecordByKey(string tableName, byte[] record, short key)
		{
			fi* name = stackalloc fi[1];
			IntPtr heap = ConstructString(name, tableName);
			try
			{
				fixed (byte* data = record)
				{
					return Module1.InteropInsertRecordByKey(name, data, record.Length, key) != 0;
				}
			}
			finally
			{
				Marshal.FreeHGlobal(heap);
			}
		}

		public unsafe static bool CallInteropUpdateFile(string tableName, byte[] record, int position, short key)
		{
			fi* name = stackalloc fi[1];
			IntPtr heap = ConstructString(name, tableName);
			try
			{
				fixed (byte* data = record)
				{
					return Module1.InteropUpdateFile(name, data, record.Length, position, key) != 0;
				}
			}
			finally
			{
				Marshal.FreeHGlobal(heap);
			}
		}

		public unsafe static bool CallInteropDeleteRecord(string tableName, int position)
		{
			fi* name = stackalloc fi[1];
			IntPtr heap = ConstructString(name, tableName);
			try
			{
				return Module1.InteropDeleteRecord(name, position) != 0;
			}
			finally
			{
				Marshal.FreeHGlobal(heap);
			}
		}

		public unsafe static bool CallInteropInsertEx(string tableName, byte[] record, short key)
		{
			fi* name = stackalloc fi[1];
			IntPtr heap = ConstructString(name, tableName);
			try
			{
				fixed (byte* data = record)
				{
					return Module1.InteropInsertEx(name, data, record.Length, key);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(heap);
			}
		}

		/// <summary>
		/// Builds the engine's (32-bit) std::string: up to 15 characters in its 16-byte buffer, longer
		/// ones in memory given back for the caller to free after the call; then size and capacity.
		/// </summary>
		private unsafe static IntPtr ConstructString(fi* str, string value)
		{
			byte[] chars = Encoding.Default.GetBytes(value);
			byte* p = (byte*)str;
			for (int i = 0; i < sizeof(fi); i++)
			{
				p[i] = 0;
			}
			IntPtr heap = IntPtr.Zero;
			byte* text = p;
			if (chars.Length > 15)
			{
				heap = Marshal.AllocHGlobal(chars.Length + 1);
				text = (byte*)heap.ToPointer();
				*(int*)p = unchecked((int)heap.ToInt64());
			}
			Marshal.Copy(chars, 0, new IntPtr(text), chars.Length);
			text[chars.Length] = 0;
			*(int*)(p + 16) = chars.Length;
			*(int*)(p + 20) = Math.Max(chars.Length, 15);
			return heap;
		}
	}
}
