// Ignore Spelling: Bold Italic Strikethrough


namespace Sage.Zenvato.Interop.Microsoft.Excel
{
  using System;
  using System.Drawing;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Font interface for IXLRange object implementing the Microsoft.Excel.Font Interface
  /// </summary>
  [Guid("0002084D-0000-0000-C000-000000000046"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
  public interface Font
  {
    /// <summary>
    /// Excel resolves each member through IDispatch by its DispId, so the number must match Excel's
    /// Font dispatch member. The value travels as a VARIANT (UnmanagedType.Struct), which is why it
    /// is typed object and FontV9 casts it to bool.
    /// </summary>
    [DispId(0x60)]
    object Bold { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x60)]
                  [return:MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x60)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// FontV9 unboxes this VARIANT to int and converts it with ColorTranslator. OLE colors store
    /// red in the low byte, so Color.Red is written as 255 (0x0000FF).
    /// </summary>
    [DispId(0x63)]
    object Color { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x63)]
                   [return:MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x63)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// The getter and setter repeat the property's DispId so that reading and writing reach the
    /// same dispatch member.
    /// </summary>
    [DispId(0x65)]
    object Italic { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x65)]
                    [return:MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x65)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// The DispId here is written in decimal; 110 equals 0x6E. FontV9 reads the name through
    /// ToString on the returned VARIANT.
    /// </summary>
    [DispId(110)]
    object Name { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(110)]
                  [return:MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(110)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// FontV9 reads this through ToString and double.Parse, so a size of 11 comes back as 11.0.
    /// </summary>
    [DispId(0x68)]
    object Size { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x68)]
                  [return:MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x68)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// FontV9.CopyFont fills this from the Strikeout property of System.Drawing.Font.
    /// </summary>
    [DispId(0x69)]
    object Strikethrough { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x69)]
                           [return:MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x69)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// FontV9 exposes this as a bool by casting the returned VARIANT.
    /// </summary>
    [DispId(0x6a)]
    object Underline { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6a)]
                       [return:MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6a)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
  }//end interface Font
}//end namespace Sage.Zenvato.Interop.Microsoft.Excel
