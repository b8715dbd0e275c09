/*
 * Exposes grid contents to Advisor over COM; AdvisorManager.GetIUnknownForWindow creates one for
 * the "grid" control type. Callers store column headings and the current row's values, then call
 * throwCellChange to raise CellChange. CellChange passes the column name and both stored arrays to
 * every subscriber. Subscriptions are added and removed without locks, and the event is raised
 * from a local copy of the delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// ClassInterfaceType.None means COM clients see only the implemented interfaces, and
    /// IGridCOMAccessible is the default one.
    /// </summary>
    [GuidAttribute("06B75DA2-8EA0-410f-A4B0-6FC07DD9FC5B")]
    [ComVisible(true), ProgId("Sage.Zenvato.Advisor.Hook.GridAccessible")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IGridCOMAccessible))]
    public class GridAccessible : IGridCOMAccessible, IGridAccessible
    {
        #region IGridAccessible Members
        private IGridAccessibleTypes.CellChangeHandler cellChange;
        
        public event IGridAccessibleTypes.CellChangeHandler CellChange
        {
            add
            {
                IGridAccessibleTypes.CellChangeHandler current = cellChange;
                IGridAccessibleTypes.CellChangeHandler handler;
                IGridAccessibleTypes.CellChangeHandler newHandler;

                // Combine onto a snapshot and publish it only if the field still holds that
                // snapshot. If another thread changed it, CompareExchange returns the newer value
                // and the loop retries from it.
                do
                {
                    handler = current;
                    newHandler = (IGridAccessibleTypes.CellChangeHandler)System.Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref cellChange, newHandler, handler);
                }
                while ((object)current != (object)handler);
            }
            remove
            {
                IGridAccessibleTypes.CellChangeHandler current = cellChange;
                IGridAccessibleTypes.CellChangeHandler handler;
                IGridAccessibleTypes.CellChangeHandler newHandler = null;

                do
                {
                    handler = current;
                    // Delegate.Remove returns null once the last handler is gone, so OnCellChange
                    // then raises nothing.
                    newHandler = (IGridAccessibleTypes.CellChangeHandler)System.Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref cellChange, newHandler, handler);
                }
                while ((object)current != (object)handler);
            }
        }
        

        public string LocalizedControlType
        {
            get;
            private set;
        }

        public string Technology
        {
            get;
            private set;
        }


        public void setControlInformation(string localizedControlType, string technology)
        {
            LocalizedControlType = localizedControlType;
            Technology =  technology;
        }

        /// <summary>
        /// Both properties start empty, so their getters never return null before
        /// setControlInformation is called.
        /// </summary>
        public GridAccessible()
        {
            LocalizedControlType = string.Empty;
            Technology = string.Empty;
        }

        #endregion

        #region COM IGridAccessible Members

        public object getObject()
        {
            return this;
        }

        private string[] _columnHeadings;

        public void setColmnHeadings(string[] headings)
        {
            // A null array is ignored and the earlier headings are kept, whereas setRowData stores
            // null as given.
            if (headings == null)
            {
                return;
            }
            
            _columnHeadings = headings;
        }

        private object[] _rowData;

        public void setRowData(object[] data)
        {
            _rowData = data;
        }

        public void throwCellChange(String columnName)
        {
            this.OnCellChange(columnName);
        }

        public virtual void OnCellChange(String columnName)
        {
            // The local copy stops a concurrent remove between the null check and the call from
            // nulling the delegate being invoked.
            IGridAccessibleTypes.CellChangeHandler handler = cellChange;
            if (handler != null)
            {
                handler(this, columnName, this._columnHeadings, this._rowData);
            }
        }
        #endregion
              
    }
}
