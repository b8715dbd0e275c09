/*
 * Declares local COM types for working with an Excel workbook: two enums whose numbers are passed
 * as call arguments, and a dispatch interface through which workbook methods and properties are
 * invoked by dispatch id. The TypeIdentifier attributes tie each type to a COM identity rather
 * than to this assembly. That lets the runtime treat it as equivalent to any other declaration
 * with the same identity. Close and SaveAs take mostly optional VARIANT arguments, and the getters
 * return values converted from COM types.
 */
namespace Sage.Zenvato.Interop.Microsoft.Excel {

    /// <summary>
    /// Equivalence is keyed on these two strings, the type library scope GUID and the full type
    /// name, not on the C# name. They must stay consistent with any other declaration meant to
    /// match this enum.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("00020813-0000-0000-c000-000000000046", "Sage.Zenvato.Interop.Microsoft.Excel.XlPageOrientation")]
    public enum XlPageOrientation {
        
        /// <summary>
        /// Only the numeric value crosses into COM, so these must keep Excel's numbers. Declaration
        /// order has no effect: xlPortrait sends 1 even though it is listed second.
        /// </summary>
        xlLandscape = 2,
        
        xlPortrait = 1,
    }
    
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("00020813-0000-0000-c000-000000000046", "Sage.Zenvato.Interop.Microsoft.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode {
        
        xlExclusive = 3,
        
        /// <summary>
        /// SaveAs uses this member as the default for its AccessMode parameter, so an omitted
        /// AccessMode sends 1.
        /// </summary>
        xlNoChange = 1,
        
        xlShared = 2,
    }
    
    /// <summary>
    /// The GUID and each dispatch id must stay as they are, since calls are bound by these numbers
    /// and not by member names. Only the members used are declared, so the interface is
    /// deliberately partial; it is called through IDispatch, as a partial vtable would miss slots.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208DA-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface _Workbook {

        /// <summary>
        /// There is no managed body; InternalCall with the Runtime code type makes the runtime
        /// route the call to the COM object through dispatch id 277. LCIDConversion(3) marks a
        /// locale id slot right after the three declared parameters, and the runtime fills it in.
        /// Each parameter is an optional VARIANT, so C# callers can leave any of them out and the
        /// COM side sees that argument as absent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.InteropServices.DispIdAttribute(277)]
        [global::System.Runtime.InteropServices.LCIDConversionAttribute(3)]
        void Close([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object SaveChanges, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Filename, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object RouteWorkbook);

        /// <summary>
        /// LCIDConversion(0) makes the locale id the only unmanaged argument of this getter. The
        /// returned number is read as XlFileFormat, and a value that type does not name still
        /// arrives as a plain number cast to it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(288)]
        Sage.Zenvato.Interop.Microsoft.Excel.XlFileFormat FileFormat {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(288)]
            [global::System.Runtime.InteropServices.LCIDConversionAttribute(0)]
            get;
        }

        /// <summary>
        /// The path comes back as a BSTR, which the marshaller turns into a managed string. Unlike
        /// ProtectStructure and ProtectWindows, this getter also passes a locale id.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(289)]
        string FullName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(289)]
            [global::System.Runtime.InteropServices.LCIDConversionAttribute(0)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// This getter has no LCIDConversion, so no locale id is passed. The COM boolean result is
        /// mapped to a C# bool.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(588)]
        bool ProtectStructure {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(588)]
            get;
        }

        /// <summary>
        /// Like ProtectStructure, no setter is declared, so through this interface the protection
        /// state can only be read, not changed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(295)]
        bool ProtectWindows {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(295)]
            get;
        }

        /// <summary>
        /// The locale id goes at index 11, after all eleven declared parameters. Every parameter
        /// except AccessMode is an optional VARIANT. AccessMode is a typed enum with a default, so
        /// a caller who omits it still sends xlNoChange (1) rather than an absent argument.
        /// FileFormat here is an untyped VARIANT, even though the property of the same name returns
        /// XlFileFormat.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.InteropServices.DispIdAttribute(284)]
        [global::System.Runtime.InteropServices.LCIDConversionAttribute(11)]
        void SaveAs([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Filename, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object FileFormat, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Password, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object WriteResPassword, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ReadOnlyRecommended, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object CreateBackup, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.DefaultParameterValue(Sage.Zenvato.Interop.Microsoft.Excel.XlSaveAsAccessMode.xlNoChange)] Sage.Zenvato.Interop.Microsoft.Excel.XlSaveAsAccessMode AccessMode, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ConflictResolution, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object AddToMru, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object TextCodepage, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object TextVisualLayout);

        /// <summary>
        /// The result comes back as an interface pointer (UnmanagedType.Interface) and is exposed
        /// as Sheets. Like the protection getters, it passes no locale id.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(494)]
        Sage.Zenvato.Interop.Microsoft.Excel.Sheets Worksheets {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(494)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}
