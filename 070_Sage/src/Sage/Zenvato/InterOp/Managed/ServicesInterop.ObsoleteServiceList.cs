using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InterOp.Managed
{
	public partial class ServicesInterop
	{
		/// <summary>
		/// The native application's lists of services near or at their end (Basics.dll GetObsoleteServiceList):
		/// the services soon to be obsolete, the obsolete ones and those soon to be retired, each with its date.
		/// The native side fills three vectors of ObsoleteServiceRecord (a string and an automation date),
		/// which are read here and then destroyed (each record's string, then the vector's storage).
		/// </summary>
		public unsafe static void GetObsoleteServiceListInterop(out string[] obsoleteWarningServices, out DateTime[] obsoleteWarningDates,
			out string[] obsoleteServices, out DateTime[] obsoleteDates, out string[] retiredWarningServices, out DateTime[] retiredWarningDates)
		{
			// A vector is three pointers (first, last, end of storage), zero while empty.
			IntPtr* warning = stackalloc IntPtr[3];
			IntPtr* obsolete = stackalloc IntPtr[3];
			IntPtr* retired = stackalloc IntPtr[3];
			for (int i = 0; i < 3; i++)
			{
				warning[i] = obsolete[i] = retired[i] = IntPtr.Zero;
			}
			try
			{
				Module1.CallGetObsoleteServiceList((std.tg*)warning, (std.tg*)obsolete, (std.tg*)retired);
				ReadServiceRecords(warning, out obsoleteWarningServices, out obsoleteWarningDates);
				ReadServiceRecords(obsolete, out obsoleteServices, out obsoleteDates);
				ReadServiceRecords(retired, out retiredWarningServices, out retiredWarningDates);
			}
			finally
			{
				DestroyServiceRecords(warning);
				DestroyServiceRecords(obsolete);
				DestroyServiceRecords(retired);
			}
		}

		// An ObsoleteServiceRecord: the service's name (a native string, one pointer) and its date (an
		// automation date, a double).
		private static readonly int RecordSize = IntPtr.Size + sizeof(double);

		private unsafe static int RecordCount(IntPtr* vector)
		{
			return vector[0] == IntPtr.Zero ? 0 : (int)(((byte*)vector[1] - (byte*)vector[0]) / RecordSize);
		}

		private unsafe static void ReadServiceRecords(IntPtr* vector, out string[] services, out DateTime[] dates)
		{
			int count = RecordCount(vector);
			services = new string[count];
			dates = new DateTime[count];
			for (int i = 0; i < count; i++)
			{
				byte* record = (byte*)vector[0] + i * RecordSize;
				services[i] = Module1.ToManagedString((ATL.fg*)record);
				dates[i] = DateTime.FromOADate(*(double*)(record + IntPtr.Size));
			}
		}

		private unsafe static void DestroyServiceRecords(IntPtr* vector)
		{
			if (vector[0] == IntPtr.Zero)
			{
				return;
			}
			int count = RecordCount(vector);
			for (int i = 0; i < count; i++)
			{
				Module1.DestroyString((ATL.fg*)((byte*)vector[0] + i * RecordSize));
			}
			Module1.delete((void*)vector[0]);
			vector[0] = vector[1] = vector[2] = IntPtr.Zero;
		}
	}
}
