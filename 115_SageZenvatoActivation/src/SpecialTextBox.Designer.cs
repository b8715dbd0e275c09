using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.Activation
{
#pragma warning disable 169

    partial class SpecialTextBox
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textContactName = new System.Windows.Forms.TextBox();
            this.FirstNameLabel = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_textContactName
            // 
            this.m_textContactName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_textContactName.Location = new System.Drawing.Point(0, 0);
            this.m_textContactName.MaxLength = 40;
            this.m_textContactName.Name = "m_textContactName";
            this.m_textContactName.Size = new System.Drawing.Size(97, 21);
            this.m_textContactName.TabIndex = 0;
            this.m_textContactName.Enter += new System.EventHandler(this.m_textContactName_Enter);
            this.m_textContactName.Leave += new System.EventHandler(this.m_textContactName_Leave);
            // 
            // FirstNameLabel
            // 
            this.FirstNameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FirstNameLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.FirstNameLabel.Location = new System.Drawing.Point(0, 0);
            this.FirstNameLabel.MaxLength = 40;
            this.FirstNameLabel.Name = "FirstNameLabel";
            this.FirstNameLabel.Size = new System.Drawing.Size(97, 21);
            this.FirstNameLabel.TabIndex = 1;
            this.FirstNameLabel.Text = "Name";
            this.FirstNameLabel.Click += new System.EventHandler(this.FirstNameLabel_Click);
            // 
            // SpecialTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FirstNameLabel);
            this.Controls.Add(this.m_textContactName);
            this.Name = "SpecialTextBox";
            this.Size = new System.Drawing.Size(97, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox m_textContactName;
        private System.Windows.Forms.TextBox FirstNameLabel;
    }
}
