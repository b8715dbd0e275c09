/*
 * Common base for the report-options panels. Building the child controls waits for Initialize,
 * which fires a pre-initialization callback, calls the overridable InitializeThisControl and then
 * raises ControlInitializationComplete. A flag limits the build to once until ClearControl resets
 * it. The class also moves focus for mnemonic keys and can push a bound value back to its source.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    [ToolboxItem(false)]
    public class ReportUserControlBase : UserControl, IInitializable
    {
        public delegate void PreInitializationHandler(object sender);

        /// <summary>
        /// A plain delegate field, not an event, so assigning it replaces any earlier handler, and
        /// outside code can invoke or clear it.
        /// </summary>
        public PreInitializationHandler PreInitialization;

        public delegate void ControlInitializationCompleteHandler(object sender);

        public event ControlInitializationCompleteHandler ControlInitializationComplete;

        private bool m_initControls = false;
        private bool m_InitializeComponentCalled = false;
        protected IContainer components;

        public ReportUserControlBase()
        {
        }

        public bool InitializeTheControl
        {
            get
            {
                return m_initControls;
            }
            set
            {
                // Setting true runs Initialize at once; setting false only stores the flag and
                // undoes nothing.
                m_initControls = value;
                if (InitializeTheControl == true)
                {
                    Initialize();
                }
            }
        }

        public virtual void ClearControl()
        {
            this.Controls.Clear();
            this.PerformLayout();
            m_InitializeComponentCalled = false;
        }

        public virtual void InitializeThisControl()
        {
        }
        /// <summary>
        /// Acts only when the base accepts the key. For Alt+A on the date-range panel, the
        /// "D&amp;ate:" label matches but cannot take focus, so GetNextControl steps to tab index
        /// 1, the range selector. Returns true even when no focusable control follows.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            if (!base.ProcessMnemonic(charCode))
            {
                return false;
            }
            foreach (Control c in Controls)
            {
                if (Control.IsMnemonic(charCode, c.Text))
                {
                    Control next = c;
                    while ((next != null) && (!next.CanSelect))
                    {
                        next = GetNextControl(next, true);
                    }
                    if (next == null)
                    {
                        break;
                    }
                    next.Select();
                    break;
                }
            }
            return true;
        }

        public static void WriteToBoundValue(Control control, string boundProperty)
        {
            Binding binding = control.DataBindings[boundProperty];
            if (binding != null)
            {
                binding.WriteValue();
            }
        }

        protected virtual void OnControlInitializationComplete()
        {
            var temp = ControlInitializationComplete;
            if (temp != null)
                temp(this);
        }

        protected virtual void OnPreInitialization()
        {
            var temp = PreInitialization;
            if (temp != null)
                temp(this);
        }

        public virtual void Initialize()
        {
            if (!m_InitializeComponentCalled)
            {
                OnPreInitialization();
                InitializeThisControl();
                // The flag is set before the completion event, so a handler that calls Initialize
                // again does not rebuild.
                m_InitializeComponentCalled = true;
                OnControlInitializationComplete();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportUserControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Report Control";
            this.Size = new System.Drawing.Size(333, 55);
            this.ResumeLayout(false);
        }
    }
}
