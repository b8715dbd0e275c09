	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		partial class PrintStatus
		{
			#region Windows Form Designer generated code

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

			/// <summary>
			/// Required method for Designer support - do not modify 
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.mCancelBtn = new System.Windows.Forms.Button();
				this.mMsg = new System.Windows.Forms.Label();
				this.SuspendLayout();
				// 
				// mCancelBtn
				// 
				this.mCancelBtn.Location = new System.Drawing.Point(109, 160);
				this.mCancelBtn.Name = "mCancelBtn";
				this.mCancelBtn.Size = new System.Drawing.Size(75, 23);
				this.mCancelBtn.TabIndex = 0;
				this.mCancelBtn.Text = "Cancel";
				this.mCancelBtn.UseVisualStyleBackColor = true;
				// 
				// mMsg
				// 
				this.mMsg.Location = new System.Drawing.Point(12, 47);
				this.mMsg.Name = "mMsg";
				this.mMsg.Size = new System.Drawing.Size(268, 56);
				this.mMsg.TabIndex = 1;
				this.mMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// 
				// PrintStatus
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
				this.ClientSize = new System.Drawing.Size(292, 209);
				this.Controls.Add(this.mMsg);
				this.Controls.Add(this.mCancelBtn);
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "PrintStatus";
				this.ShowIcon = false;
				this.Text = "PrintStatus";
				this.ResumeLayout(false);
			}

			#endregion

			private System.Windows.Forms.Button mCancelBtn;
			private System.Windows.Forms.Label mMsg;
		}

	}
