/*
 * Passes cell edits from a grid adapter to the hook provider through a command queue.
 * AttachAdapter subscribes to the adapter's CellChange. Each change is packed with the window's
 * field information, column name, headings and row into CellValueChangedEventArgs and queued on
 * the top-level subclass's ThreadMgr. When the queued command runs, SendValueChangedEvent hands
 * the args to the hook provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;


namespace Sage.Zenvato.Advisor.Hook
{
    internal class GridUsage : UsagePattern
    {
        public IGridAccessible GridAdapter { internal get; set; }

        internal override void PreWndMessage(Message m) { }
        internal override void PostWndMessage(Message m) { }
        public override object GetControlValue() { return null; }

        /// <summary>
        /// GridAdapter must be set before this call; calling it twice subscribes twice, so each
        /// cell change would be queued twice.
        /// </summary>
        internal void AttachAdapter()
        {
            if (GridAdapter != null)
            {
                GridAdapter.CellChange += new IGridAccessibleTypes.CellChangeHandler(adapter_CellChange);
            }
        }

        /// <summary>
        /// Only removes the handler if GridAdapter is still the instance it was attached to;
        /// replacing the adapter first leaves the old one subscribed.
        /// </summary>
        internal void DetachAdapter()
        {
            if (GridAdapter != null)
            {
                GridAdapter.CellChange -= new IGridAccessibleTypes.CellChangeHandler(adapter_CellChange);
            }
        }

        protected void OnValueChanged(string currentColumnName, string[] colHeadings, object[] rowData)
        {
            // With no hook provider the change is dropped rather than queued.
            if (WindowSubclass.HookProvider != null)
            {
                MelmeNex.Old.Interfaces.CellValueChangedEventArgs cellValueArgs = new MelmeNex.Old.Interfaces.CellValueChangedEventArgs();
                cellValueArgs.WindowElement = WindowSubclass.ReturnFieldInformation();
                cellValueArgs.currentColumn = currentColumnName;
                cellValueArgs.data.Add(rowData);
                cellValueArgs.columnHeadings = colHeadings;

                HookThreading.ThreadCommandLine cmdLine = new HookThreading.ThreadCommandLine(this.SendValueChangedEvent);
                cmdLine.Payload = cellValueArgs;

                HookThreading.ThreadCommand command = new HookThreading.ThreadCommand(cmdLine, true);
                WindowSubclass.TopLevelSubclass.ThreadMgr.AddToQue(command);
            }
        }

        protected void SendValueChangedEvent(Object payload)
        {
            // The payload is the args built in OnValueChanged; HookProvider is read again here,
            // when the command runs, not when it was queued.
            var args = (payload as MelmeNex.Old.Interfaces.CellValueChangedEventArgs);
            WindowSubclass.HookProvider.OnCellValueChanged(args);
        }

        void adapter_CellChange(IGridAccessible sender, string currentColumnName, string[] colHeadings, object[] rowData)
        {
            OnValueChanged(currentColumnName, colHeadings, rowData);
        }
    }
}
