/*
 * Shows a modal dialog where the user picks one of two downloaded updates to install. The static
 * method finds the first tax update and the first product update in the given list, adds a radio
 * button for each, and maps each button to its update. When the dialog closes with OK, it returns
 * the update behind the checked button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;

namespace Sage.Zenvato.OnlineUpdate.UI
{
    public partial class InstallSelector : Form
    {
        public InstallSelector()
        {
            InitializeComponent();
        }

        public static UpdateProgramInfo DisplayInstallSelectorDialog(ArrayList sortedUpdatePrograms)
        {
            InstallSelector installSelector = new InstallSelector();
            // Maps each radio button back to the update it stands for, so the checked button can
            // be resolved after ShowDialog returns.
            Dictionary<RadioButton, UpdateProgramInfo> buttonDict = new Dictionary<RadioButton, UpdateProgramInfo>();
            UpdateProgramInfo taxUpdate = null;
            UpdateProgramInfo productUpdate = null;
            RadioButton rb;

            foreach (UpdateProgramInfo upi in sortedUpdatePrograms)
            {
                // The null checks keep only the first match of each type, so later tax or product
                // entries in the list are ignored.
                if (taxUpdate == null && upi.OnlineUpdateType == UpdateProgramInfo.UpdateType.Tax)
                {
                    taxUpdate = upi;
                }
                else if (productUpdate == null && upi.OnlineUpdateType == UpdateProgramInfo.UpdateType.Update)
                {
                    productUpdate = upi;
                }
            }
           
            //tax
            rb = new RadioButton();
            rb.Name = "rbTax";
            rb.Text = taxUpdate.ShortDescription;
            rb.Location = new Point(97, 76);
            rb.Size = new Size(400, 26);
            installSelector.Controls.Add(rb);
            // Checks the tax button up front, so pressing Enter (Install is the AcceptButton)
            // returns the tax update unless the user changes the choice.
            rb.Select();  // select the first one
            buttonDict.Add(rb, taxUpdate);


            //product
            rb = new RadioButton();
            rb.Name = "rbProductUpdate";
            rb.Text = productUpdate.ShortDescription;
            rb.Location = new Point(97, 108);
            rb.Size = new Size(300, 26);
            installSelector.Controls.Add(rb);
            buttonDict.Add(rb, productUpdate);

           
            // Install carries DialogResult.OK; Cancel, Escape or closing the window skips the loop
            // and falls through to return null.
            if (installSelector.ShowDialog(null) == DialogResult.OK)
            {
                foreach (KeyValuePair<RadioButton, UpdateProgramInfo> kvp in buttonDict)
                {
                    if (kvp.Key.Checked)
                        return kvp.Value;
                }
            }

            return null;
        }

        private void InstallSelector_Load(object sender, EventArgs e)
        {
            pictureBoxQuestion.Image = SystemIcons.Question.ToBitmap();
        }
    }
}
