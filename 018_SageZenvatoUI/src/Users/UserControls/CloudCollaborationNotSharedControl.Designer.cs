namespace Sage.Zenvato.UI.Users.UserControls
{
	partial class CloudCollaborationNotSharedControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_NotSharingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_NotSharingLabel
            // 
            this.m_NotSharingLabel.AutoSize = true;
            this.m_NotSharingLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_NotSharingLabel.Location = new System.Drawing.Point(12, 2);
            this.m_NotSharingLabel.Name = "m_NotSharingLabel";
            this.m_NotSharingLabel.Size = new System.Drawing.Size(851, 23);
            this.m_NotSharingLabel.TabIndex = 0;
            this.m_NotSharingLabel.Text = "Share this company so it can be uploaded to a secure location in the cloud and accessed from other locations.";
            // 
            // CloudCollaborationNotSharedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 28F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_NotSharingLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CloudCollaborationNotSharedControl";
            this.Size = new System.Drawing.Size(821, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label m_NotSharingLabel;
	}
}
