using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using Peach = Sage.Zenvato;
using SageUI = Sage.DALRONO.RALNONO.Framework.UI;
namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for ZenvatoTextBox.
    /// TEAM: UIDEV
    /// LAYER: Presentation - Custom Control
    /// 
	/// </summary>
    [DesignTimeVisible(true)]
    public class ZenvatoTextBox : SageUI.Controls.SageTextBox
    {
        private System.ComponentModel.IContainer components;
        private bool m_numericOnly = false;

        /// <summary>
        /// Control characters such as Backspace always pass through, so editing still works in
        /// numeric-only mode. A rejected keystroke is marked handled, so the base class never sees
        /// it, and the user gets a notification instead.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if( NumericOnly && !Char.IsControl(e.KeyChar))
            {
                //check to see wether the character is numeric or not
                string val = e.KeyChar.ToString();
                if( !ValidTextForInsert(val))
                {
                    // This will prevent the control from processing the input
                    e.Handled = true;
                    SageUI.Controls.SageControlUserNotificationManager.Instance.Notify( this, true, false );
                    return;
                }
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// An empty value is accepted even in numeric-only mode. Anything else must be digits only.
        /// A rejected value cancels validation and skips the base checks.
        /// </summary>
        protected override void OnInputValidation(SageUI.Controls.InputValidationEventArgs args)
        {
            if( NumericOnly && args.Value != String.Empty && !IsNumeric(args.Value))
            {
                args.Cancel = true;
            }
            else
            {
                base.OnInputValidation(args);
            }
        }

		public ZenvatoTextBox()
		{
			InitializeComponent();
		}

        /// <summary>
        /// This properties indicated whether the control should only accept
        /// numbers
        /// </summary>
        [DefaultValue(false)]
        public bool NumericOnly
        {
            get
            {
                return m_numericOnly;
            }
            set
            {
                m_numericOnly = value;
            }
        }

        /// <summary>
        /// This method checks wether the input string value is numeric
        /// It uses regular expression to search numeric values
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private bool IsNumeric(string val)
        {
            // The pattern must match the whole string, so "123" passes but "-1", "1.5" and " 12"
            // fail.
            Regex regEx = new Regex(@"^\d+$");
            return regEx.Match(val).Success;
        }


        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
