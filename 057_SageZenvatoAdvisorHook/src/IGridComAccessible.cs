using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// IGridAccessible : A definition of how that data grid provider can configure a learning moment for the data grid field.
    /// </summary>
    public interface IGridAccessible
    {
        /// <summary>
        /// A string describing the type of control for the grid.  This would be displayed for accessibility reasons by MSAA AccessibleChildInfo.ControlType property.
        /// </summary>
        string LocalizedControlType { get; }
        
        /// <summary>
        /// Description of the technology for implementing the grid control.  For example:  "SwiftGrid".
        /// This would be displayed for accessibility reasons by MSAA AccessibleChildInfo.ControlType property.
        /// </summary>
        string Technology { get; }

        /// <summary>
        /// Event declaration to notify interested parties of a cell change in the grid.
        /// </summary>
        event IGridAccessibleTypes.CellChangeHandler CellChange;
    }

    /// <summary>
    /// IGridAccessibleTypes: Handler definition(s) for the IGridAccess interface's events.
    /// </summary>
    public struct IGridAccessibleTypes
    {
        /// <summary>
        /// A Cell change callback event handler.  Provides the column name, column headings, and row data (a series of columns).
        /// </summary>
        /// <param name="sender">The IGridAccessible making the callback.</param>
        public delegate void CellChangeHandler(IGridAccessible sender, string currentColumnName, string[] colHeadings, object[] rowData);
    }

    /// <summary>
    /// These GUIDs and the ProgId are the identities COM clients bind to; changing them breaks
    /// already registered clients.
    /// </summary>
    public struct ComConstants
    {
        public const string GridAccessibleCOM_Guid = "06B75DA2-8EA0-410f-A4B0-6FC07DD9FC5B";
        public const string GridAccessibleCOM_ProgId = "Sage.Zenvato.Advisor.Hook.GridAccessible";
        public const string IGridCOMAccessible_Guid = "5D44C037-1A62-437f-9F45-97B239456A33";
    }

    /// <summary>
    /// Dual interface, so clients can call it both through the vtable and through IDispatch.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual),Guid(ComConstants.IGridCOMAccessible_Guid)]
    public interface IGridCOMAccessible
    {
        object getObject();
        void setColmnHeadings(String[] headings);
        void setRowData(Object[] data);
        void setControlInformation(String localizedControlType, String technology);
        void throwCellChange(String arg);
    }
}
