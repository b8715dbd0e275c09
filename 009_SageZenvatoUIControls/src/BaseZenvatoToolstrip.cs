using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.UI.Controls.RalnefenGridView;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// ToolStrip that answers a UI-test tool's window messages for item names, clicks and counts,
    /// and can refuse mouse activation.
    /// </summary>
    [ToolboxItem(false)]
    public class BaseZenvatoToolstrip : ToolStrip
    {
        bool m_AllowActivation = true;
        public bool AllowActivation
        {
            get { return m_AllowActivation; }
            set { m_AllowActivation = value; }
        }

        protected override void WndProc(ref Message m)
        {
            if (Visible)
            {
                // The registered message number is looked up on every message. These replies are
                // given only while the strip is visible and outside design mode.
                if ((!BaseUserControl.IsDesignMode) && (m.Msg == (int)RalnefenGridHelper.GetSilkMessageValue(RalnefenGridHelper.SilkTestRegisteredMessages.QAP_GETITEMTEXT)))
                {
                    // Responds when SilkTest message handler is probed for which toolbar
                    // message handlers it supports.
                    //
                    // Responds with a tab-delimited list of toolbar button names.

                    // Retrieve the button names and index them
                    StringBuilder buttonNamesList = new StringBuilder();

                    // Hidden items are skipped. Unnamed visible items still add a tab, so the nth
                    // entry matches the nth visible item as counted by the click and count
                    // replies.
                    foreach (ToolStripItem tsi in this.Items)
                    {
                        if (tsi.Visible)
                        {
                            if (!String.IsNullOrEmpty(tsi.Name))
                            {
                                buttonNamesList.AppendFormat("{0}\t", tsi.Name);
                            }
                            else
                            {
                                buttonNamesList.AppendFormat("\t");
                            }
                        }
                    }

                    RalnefenGridHelper.CallSilk(buttonNamesList.ToString());
                    return;
                }
                else if (m.Msg == RalnefenGridHelper.LB_SETCURSEL)
                {
                    // Responds when SilkTest tries to click on a specified toolbar button.
                    //
                    // Cue parameter is the index of the toolbar button. The button is
                    // clicked if it is enabled.

                    int btnIndex = m.LParam.ToInt32() - 1;


                    // Retrieving specified toolbar button
                    int idx = -1;
                    // LParam is a 1-based position among visible items. Out-of-range or disabled
                    // items are ignored, and the message is never passed to the base.
                    foreach (ToolStripItem tsi in this.Items)
                    {
                        if (tsi.Visible)
                        {
                            idx++;
                            if (idx == btnIndex)
                            {
                                if (!tsi.Enabled)
                                {
                                    break;
                                }

                                tsi.PerformClick();
                                break;
                            }
                        }

                    }

                    return;
                }
                else if (m.Msg == RalnefenGridHelper.LB_GETCOUNT)
                {
                    // Responds when SilkTest tries to obtain a count of the buttons on
                    // a toolbar.
                    //
                    // Returns said count.
                    int counter = 0;
                    foreach (ToolStripItem tliItem in Items)
                    {
                        if(tliItem.Visible == true)
                            counter++;
                    }

                    // Counts visible items only, matching the name list and the click indexing.
                    m.Result = (IntPtr)counter;
                    return;
                }
               
            }
            // When activation is disallowed, message 0x21 is answered with 3 and not passed on.
            // This check runs whether or not the strip is visible.
            if (!m_AllowActivation && m.Msg == 0x21)
            {
                m.Result = (IntPtr)(3);
                return;
            }
            base.WndProc(ref m);
        }
    }
}
