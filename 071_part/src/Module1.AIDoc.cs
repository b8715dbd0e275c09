using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security;
using Sage.Zenvato.BusinessLogic;

/// <summary>
/// The image's copy of an AI-captured purchase document (a purchase invoice or a vendor credit
/// memo) into the native record the host's purchase window reads. The record's layout is the native
/// side's (ManagedAIDocTransactionNative stays opaque here): the header and each material/service
/// line are handed to the native code of the image, which fills the record.
/// </summary>
internal partial class Module1
{
	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void SetAIDocTransactionHeader(ManagedAIDocTransactionNative* native, int postOrder, sbyte* reference, sbyte* description, int glAccount, double amount, int dueYear, int dueMonth, int dueDay);

	[DllImport(NativeImage, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void AddAIDocTransactionLine(ManagedAIDocTransactionNative* native, sbyte* description, int itemRecord, double quantity, double unitPrice, double amount, int glAccount);

	/// <summary>The document's header: its post order, reference, description, account, amount and due date.</summary>
	internal unsafe static void PopulateManagedAIDocTransactionNative(PurchaseInvoice invoice, ManagedAIDocTransactionNative* native)
	{
		IntPtr reference = Marshal.StringToHGlobalAnsi(invoice.Reference ?? string.Empty);
		IntPtr description = Marshal.StringToHGlobalAnsi(invoice.Description ?? string.Empty);
		try
		{
			DateTime due = invoice.DateDue ?? DateTime.MinValue;
			SetAIDocTransactionHeader(native, invoice.PostOrder, (sbyte*)reference, (sbyte*)description, invoice.GLAcntNumber, (double)invoice.MainAmount,
				invoice.DateDue.HasValue ? due.Year : 0, invoice.DateDue.HasValue ? due.Month : 0, invoice.DateDue.HasValue ? due.Day : 0);
		}
		finally
		{
			Marshal.FreeHGlobal(reference);
			Marshal.FreeHGlobal(description);
		}
	}

	/// <summary>The document's lines, in order: description, item, quantity, unit price, amount, account.</summary>
	internal unsafe static void PopulateManagedMaterialServiceFields(IEnumerable details, ManagedAIDocTransactionNative* native)
	{
		foreach (InvoiceDetail line in details)
		{
			IntPtr description = Marshal.StringToHGlobalAnsi(line.RowDescription ?? string.Empty);
			try
			{
				AddAIDocTransactionLine(native, (sbyte*)description, line.ItemRecordNumber, (double)line.Quantity, (double)line.UnitPrice, (double)line.Amount, line.GLAcntNumber);
			}
			finally
			{
				Marshal.FreeHGlobal(description);
			}
		}
	}
}
