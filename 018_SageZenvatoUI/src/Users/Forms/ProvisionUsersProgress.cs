/*
 * Shows a wait dialog that applies pending user changes to the remote data access service and then
 * closes itself. On OnShown it runs four passes in a fixed order: provision, update role, unlink,
 * then delete from collaboration storage. Each pass awaits one user at a time, and a null list
 * skips its pass. A failure shows an error box for that user, and the pass goes on. The lists must
 * be set before the form is shown, and TotalProvisioned is read after it closes.
 */
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.Collaboration;
namespace Sage.Zenvato.UI.Users.Forms
{
  public class ProvisionUsersProgress : Form
  {
      public ProvisionUsersProgress()
      {
          InitializeComponent();
      }

      public List<Sage.Zenvato.BusinessLogic.User> ProvisionUsers
      {
          get;
          set;
      }

      public List<Sage.Zenvato.BusinessLogic.User> UnprovisionUsers
      {
          get;
          set;
      }

      public List<Sage.Zenvato.BusinessLogic.User> SageDriveDeleteUsers
      {
          get;
          set;
      }

      public List<Sage.Zenvato.BusinessLogic.User> UpdateBusinessUsers
      {
          get;
          set;
      }

      /// <summary>
      /// Counts only successful provisions; cloud owners and failures are not counted.
      /// </summary>
      public int TotalProvisioned { get; private set; }

      /// <summary>
      /// Awaiting here keeps the UI thread pumping while each service call runs, and the form
      /// closes itself at the end of the helper.
      /// </summary>
      protected override async void OnShown(EventArgs e)
      {
          base.OnShown(e);

          await ProvisionUserListHelper();
      }

      private async System.Threading.Tasks.Task ProvisionUserListHelper()
      {
          if (ProvisionUsers != null)
          {
              foreach (User user in ProvisionUsers)
              {
                  // Cloud owners are skipped in the provision, unlink and delete passes.
                  if (!user.IsCloudOwner)
                  {
                      var response = await ConnectedBridgeService.Instance.ProvisionUser(user);
                      if (response.BridgeResult != BridgeResult.Success)
                      {
                          ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0,
                              $"{user.Name} failed to register.",
                              MessageBoxIcon.Error, MessageBoxExButtons.OK);
                      }
                      else
                      {
                          TotalProvisioned++;
                      }
                  }
              }
          }

          if (UpdateBusinessUsers != null)
          {
              foreach (User user in UpdateBusinessUsers)
              {
                  // A user is skipped only if they are a cloud owner and their email equals the
                  // owner reported by collaboration. A cloud owner whose email differs from that
                  // owner is still updated.
                  if (!user.IsCloudOwner || !CollaborationUtil.Instance.GetOwner().Equals(user.Email))
                  {
                      var response = await ConnectedBridgeService.Instance.UpdateCurrentOpenBusinessUser(user);
                      if (response.BridgeResult != BridgeResult.Success)
                      {
                          ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0,
                              $"{user.Name} failed to update role.",
                              MessageBoxIcon.Error, MessageBoxExButtons.OK);
                      }
                  }
              }
          }

          if (UnprovisionUsers != null)
          {
              foreach (User user in UnprovisionUsers)
              {
                  if (!user.IsCloudOwner)
                  {
                      // Unlinking is keyed by CloudUserId, not by email.
                      var response = await ConnectedBridgeService.Instance.UnlinkCurrentOpenBusinessUser(user.CloudUserId);
                      if (response.BridgeResult != BridgeResult.Success)
                      {
                          ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0,
                              $"{user.Name} failed to unregister.",
                              MessageBoxIcon.Error, MessageBoxExButtons.OK);
                      }
                  }
              }
          }

          if (SageDriveDeleteUsers != null)
          {
              foreach (User user in SageDriveDeleteUsers)
              {
                  // Short-circuiting means DeleteUser is never called for cloud owners. It is
                  // synchronous and signals failure by returning false.
                  if (!user.IsCloudOwner && !CollaborationUtil.Instance.DeleteUser(user.Email))
                  {
                      ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0,
                          $"{user.Name} failed to unregister.",
                          MessageBoxIcon.Error, MessageBoxExButtons.OK);
                  }
              }
          }

          // Closing ends a modal ShowDialog, which lets the caller go on and read
          // TotalProvisioned.
          Close();
      }

      protected override void Dispose(bool disposing)
      {
          if (disposing && components != null)
          {
              components.Dispose();
          }
          base.Dispose(disposing);
      }

      /// <summary>
      /// The control box is off and the wait cursor is set, so the user cannot close the form while
      /// the passes run.
      /// </summary>
      private void InitializeComponent()
      {
          this.label1 = new Label();
          this.SuspendLayout();
          // 
          // label1
          // 
          this.label1.AutoSize = true;
          this.label1.Location = new Point(13, 50);
          this.label1.Name = "label1";
          this.label1.Size = new Size(326, 13);
          this.label1.TabIndex = 0;
          this.label1.Text = "Updating users in Remote Data Access. This may take a moment....";
          this.label1.UseWaitCursor = true;
          // 
          // ProvisionUsersProgress
          // 
          this.AutoScaleDimensions = new SizeF(6F, 13F);
          this.AutoScaleMode = AutoScaleMode.Font;
          this.ClientSize = new Size(356, 116);
          this.ControlBox = false;
          this.Controls.Add(this.label1);
          this.Cursor = Cursors.WaitCursor;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "ProvisionUsersProgress";
          this.ShowIcon = false;
          this.ShowInTaskbar = false;
          this.StartPosition = FormStartPosition.CenterParent;
          this.Text = "Configuring Remote Data Access Users";
          this.UseWaitCursor = true;
          this.ResumeLayout(false);
          this.PerformLayout();
      }

      private System.ComponentModel.IContainer components;
      private Label label1;
  }
}
