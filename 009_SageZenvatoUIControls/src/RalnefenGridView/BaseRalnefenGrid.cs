namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Automation.Provider;
    using System.Windows.Forms;

    using Sage.DALRONO.RALNONO.Framework.UI;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls.Support;

    /// <summary>
    /// The zenvato based grid.
    /// </summary>
    [ToolboxItem(false)]
    public class BaseRalnefenGrid : DataGridView, ISageDataGridView
    {
        #region constructors, destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRalnefenGrid"/> class.
        /// </summary>
        public BaseRalnefenGrid() : base() { UseGridNameForAutomationID = false;  }

        #endregion

        #region public methods, properties

        /// <summary>
        /// Gets or sets whether the grid name alone is used as the automation id.
        ///   When false, the automation id is the grid name followed by the column or control name.
        /// </summary>
        public bool UseGridNameForAutomationID { get; set; }

    
        /// <summary>
        /// Returns the automation id for the given control id.
        /// Keep this simple with no header information in this implementation.
        /// </summary>
        /// <returns></returns>
        public string GetAutomationID(string controlId)
        {
            // With UseGridNameForAutomationID false, a grid named "Lines" and control "Amount"
            // yields "Lines_Amount"; when true, controlId is ignored and "Lines" is returned.
            string autocolumHeaderName = "";

            if (UseGridNameForAutomationID) // Ideal for Grid with just 1 column 
            {
                autocolumHeaderName = this.Name;
            }
            else
            {
                autocolumHeaderName = this.Name + "_" + controlId;
            }

            return autocolumHeaderName;
        }

        /// <summary>
        /// Toggles the Selectable control style, which decides whether the grid can take focus.
        /// </summary>
        public bool Selectable
        {

            get
            {
                return GetStyle(ControlStyles.Selectable);
            }
            set
            {
                SetStyle(ControlStyles.Selectable, value);
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// The test-tool item text message is checked first, outside design mode, and is not passed
        /// to the base, so default handling never sees it.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (!BaseUserControl.IsDesignMode && m.Msg == (int)RalnefenGridHelper.GetSilkMessageValue(RalnefenGridHelper.SilkTestRegisteredMessages.QAP_GETITEMTEXT))
            {
                // WParam carries the row index whose cells are sent to the test tool as
                // tab-delimited text.
                int result = m.WParam.ToInt32();

                RalnefenGridHelper.CallSilk(RalnefenGridHelper.BuildTabDelimitedStringFromRow(this, result));
            }// 390 for List Views value is used.
            else
            {
                switch (m.Msg)
                {
                    // The test tool sends a 1-based row number, so 1 selects Rows[0]; a value of 0
                    // or above RowCount throws on the Rows indexer.
                    case RalnefenGridHelper.LB_SETCURSEL:
                        {
                            // lParam has a 1-based index (we need 0-based)
                            int index = m.LParam.ToInt32() - 1;
                            // actually select the row
                            Rows[index].Selected = true;
                            break;
                        }
                    // Replies with the row count, so the test tool can iterate the rows.
                    case RalnefenGridHelper.LB_GETCOUNT:
                        {
                            // need to be able to get the item count)
                            m.Result = (IntPtr)RowCount;
                            break;
                        }

                    // Only when a cell is current is a custom provider returned, named after the
                    // grid or the grid plus the current column, matching GetAutomationID;
                    // otherwise default accessibility applies.
                    case RalnefenGridHelper.WM_GETOBJECT:
                        {
                            if (CurrentCell != null)
                            {
                                // we must return a control which implements the IRawElementProviderSimple interface
                                // control must also implement the IAccessible interface, but this is handled by the framework
                                AutomationElementProvider ctl = new AutomationElementProvider();
                                if (UseGridNameForAutomationID) // Ideal for Grid with just 1 column 
                                {
                                    ctl.AutomationID = this.Name;
                                }
                                else
                                {
                                    ctl.AutomationID = this.Name + "_" + Columns[CurrentCell.ColumnIndex].Name;
                                }
                                m.Result = AutomationInteropProvider.ReturnRawElementProvider(
                                     Handle,      // HWND
                                     m.WParam,    // wParam
                                     m.LParam,    // LPARAM
                                     ctl       // value returned from our user control's IRawElementProviderSimple interface 
                                     );
                            }
                            else
                            {
                                base.WndProc(ref m);
                            }
                            break;
                        }
                
                    default:
                        {
                            base.WndProc(ref m);
                            break;
                        }
                }
            }
        }

        #endregion

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Row height is not scaled by the base, so it is scaled here; at 150% a 22 pixel
            // template row becomes 33, truncated toward zero.
            RowTemplate.Height = (int)(RowTemplate.Height * factor.Height);
        }
    }
}
