/*
 * Splits a 30-character key across six five-character text boxes and joins the boxes back into a
 * hyphenated string each time the key is read. The Key setter strips hyphens and spreads the
 * characters over the boxes. The Key getter and KeyLessHyphens rebuild the key from whatever the
 * boxes hold now, so _key only caches the last build. Typing is checked one keystroke at a time,
 * ReadOnly switches all six boxes together, and Text is the caption label, not the key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    [DesignTimeVisible(true)]
    public class KeyControl : UserControl
    {
        #region Members
        /// <summary>
        /// Six placeholders, one per box in order txtKey1 to txtKey6, so a built key has five
        /// hyphens.
        /// </summary>
        private const string KEY_FORMAT_STR = "{0}-{1}-{2}-{3}-{4}-{5}";
        private bool _readOnly = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtKey6;
        private System.Windows.Forms.TextBox txtKey2;
        private System.Windows.Forms.TextBox txtKey3;
        private System.Windows.Forms.TextBox txtKey4;
        private System.Windows.Forms.TextBox txtKey5;
        private System.Windows.Forms.TextBox txtKey1;
        private System.Windows.Forms.Label keyName;
        /// <summary>
        /// Written by GetKey on every read and never read back, so it reflects only the most recent
        /// build.
        /// </summary>
        private string _key = string.Empty;

        /// <summary>
        /// Sets the readonly value on each textbox
        /// </summary>
        /// <param name="set"></param>
        void SetReadOnly(bool set)
        {
            _readOnly = set;
            txtKey6.ReadOnly = _readOnly;
            txtKey2.ReadOnly = _readOnly;
            txtKey3.ReadOnly = _readOnly;
            txtKey4.ReadOnly = _readOnly;
            txtKey5.ReadOnly = _readOnly;
            txtKey1.ReadOnly = _readOnly;
        }

        /// <summary>
        /// Sets the keys from the specified string.
        /// </summary>
        /// <param name="key"></param>
        void SetKey(string key)
        {
            // Hyphens are optional in the input: "ABCDE-FGHJK-LMNPQ-RSTUV-WXYZ2-34567" and the
            // same 30 characters without hyphens fill the boxes the same way.
            string sKey = key.Replace("-", "");
            // Any other length returns at once and leaves all six boxes and _key unchanged, with
            // no error.
            if (30 != sKey.Length)
            {
                return;
            }

            string[] k = new string[6];

            TextBox[] boxes = new TextBox[] {txtKey1, txtKey2, txtKey3, txtKey4,
                                             txtKey5, txtKey6};
            for (int i = 0; i < 6; ++i)
            {
                // Chunk i starts at i*5; for i = 2 that is characters 10 to 14, which go into
                // txtKey3.
                int x = i * 5;
                k[i] = sKey.Substring( x, 5);
                // Text is assigned directly, so characters the keystroke filter would block (0, 1,
                // I, O, lowercase) are kept as given.
                boxes[ i].Text = k[i];
            }
            _key = GetKey();
        }

        /// <summary>
        /// A box may hold fewer than five characters, so the result's length varies; six empty
        /// boxes give "-----".
        /// </summary>
        string GetKey()
        {
            _key = String.Format(KEY_FORMAT_STR, txtKey1.Text, txtKey2.Text, txtKey3.Text,
                txtKey4.Text, txtKey5.Text, txtKey6.Text);
            return _key;
        }
        #endregion

        public KeyControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the key without the hyphens.
        /// </summary>
        /// <returns></returns>
        public string KeyLessHyphens()
        {
            // Removes every hyphen, which leaves only the boxes' contents because typing cannot
            // add one.
            return GetKey().Replace("-", "");
        }

        #region Properties
        public string Key
        {
            get
            {
                return GetKey();
            }
            set
            {
                SetKey(value);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                SetReadOnly(value);
            }
        }

        /// <summary>
        /// Overridden to read and write the caption label, so setting Text never changes the key.
        /// </summary>
        public override string Text
        {
            get
            {
                return keyName.Text;
            }
            set
            {
                keyName.Text = value;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the KeyPress event for an edit field
        /// </summary>
        private void editField_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Upper-casing first makes lowercase input appear as capitals and lets one case each
            // reject 'i' and 'o'.
            char keyChar = Char.ToUpper(e.KeyChar);

            switch (keyChar)
            {
                case '0':
                    keyChar = '\0';
                    break;
                case '1':
                    keyChar = '\0';
                    break;
                case 'I':
                    keyChar = '\0';
                    break;
                case 'O':
                    keyChar = '\0';
                    break;
                default:
                    break;
            }

            // Control characters such as backspace pass through so editing keys still work.
            if (!Char.IsLetterOrDigit(keyChar) && !Char.IsControl(keyChar))
            {
                keyChar = '\0';
            }
            // Replacing the character rather than leaving it changes what the box receives: an
            // upper-cased letter, or '\0' for a rejected one.
            e.KeyChar = keyChar;
        }

        /// <summary>
        /// Handles getting the edit field focus.
        /// </summary>
        private void editField_KeyPress(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each box has MaxLength 5 and TabIndex 0 to 5 from left to right, and each box's GotFocus
        /// selects all of its text.
        /// </summary>
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtKey6 = new System.Windows.Forms.TextBox();
            this.txtKey2 = new System.Windows.Forms.TextBox();
            this.txtKey3 = new System.Windows.Forms.TextBox();
            this.txtKey4 = new System.Windows.Forms.TextBox();
            this.txtKey5 = new System.Windows.Forms.TextBox();
            this.txtKey1 = new System.Windows.Forms.TextBox();
            this.keyName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(226, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(10, 13);
            this.label7.TabIndex = 24;
            this.label7.Text = "-";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(466, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(10, 13);
            this.label5.TabIndex = 23;
            this.label5.Text = "-";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(386, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(10, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "-";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(306, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "-";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "-";
            // 
            // txtKey6
            // 
            this.txtKey6.Location = new System.Drawing.Point(478, 10);
            this.txtKey6.MaxLength = 5;
            this.txtKey6.Name = "txtKey6";
            this.txtKey6.Size = new System.Drawing.Size(65, 20);
            this.txtKey6.TabIndex = 5;
            this.txtKey6.GotFocus += new System.EventHandler(this.editField_KeyPress);
            this.txtKey6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editField_KeyPress);
            // 
            // txtKey2
            // 
            this.txtKey2.Location = new System.Drawing.Point(159, 10);
            this.txtKey2.MaxLength = 5;
            this.txtKey2.Name = "txtKey2";
            this.txtKey2.Size = new System.Drawing.Size(65, 20);
            this.txtKey2.TabIndex = 1;
            this.txtKey2.GotFocus += new System.EventHandler(this.editField_KeyPress);
            this.txtKey2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editField_KeyPress);
            // 
            // txtKey3
            // 
            this.txtKey3.Location = new System.Drawing.Point(239, 10);
            this.txtKey3.MaxLength = 5;
            this.txtKey3.Name = "txtKey3";
            this.txtKey3.Size = new System.Drawing.Size(65, 20);
            this.txtKey3.TabIndex = 2;
            this.txtKey3.GotFocus += new System.EventHandler(this.editField_KeyPress);
            this.txtKey3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editField_KeyPress);
            // 
            // txtKey4
            // 
            this.txtKey4.Location = new System.Drawing.Point(319, 10);
            this.txtKey4.MaxLength = 5;
            this.txtKey4.Name = "txtKey4";
            this.txtKey4.Size = new System.Drawing.Size(65, 20);
            this.txtKey4.TabIndex = 3;
            this.txtKey4.GotFocus += new System.EventHandler(this.editField_KeyPress);
            this.txtKey4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editField_KeyPress);
            // 
            // txtKey5
            // 
            this.txtKey5.Location = new System.Drawing.Point(399, 10);
            this.txtKey5.MaxLength = 5;
            this.txtKey5.Name = "txtKey5";
            this.txtKey5.Size = new System.Drawing.Size(65, 20);
            this.txtKey5.TabIndex = 4;
            this.txtKey5.GotFocus += new System.EventHandler(this.editField_KeyPress);
            this.txtKey5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editField_KeyPress);
            // 
            // txtKey1
            // 
            this.txtKey1.Location = new System.Drawing.Point(80, 10);
            this.txtKey1.MaxLength = 5;
            this.txtKey1.Name = "txtKey1";
            this.txtKey1.Size = new System.Drawing.Size(65, 20);
            this.txtKey1.TabIndex = 0;
            this.txtKey1.GotFocus += new System.EventHandler(this.editField_KeyPress);
            this.txtKey1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editField_KeyPress);
            // 
            // keyName
            // 
            this.keyName.AutoSize = true;
            this.keyName.Location = new System.Drawing.Point(3, 13);
            this.keyName.Name = "keyName";
            this.keyName.Size = new System.Drawing.Size(73, 13);
            this.keyName.TabIndex = 13;
            this.keyName.Text = "Purchase Key";
            // 
            // KeyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtKey6);
            this.Controls.Add(this.txtKey2);
            this.Controls.Add(this.txtKey3);
            this.Controls.Add(this.txtKey4);
            this.Controls.Add(this.txtKey5);
            this.Controls.Add(this.txtKey1);
            this.Controls.Add(this.keyName);
            this.Name = "KeyControl";
            this.Size = new System.Drawing.Size(554, 41);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
