using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Sage.Zenvato.UI.Controls.Metro
{
    /// <summary>
    /// MetroProgressBar provides a Metro themed progress bar that does not override
    /// any of the CustomControls (I was tired of fighting the ProgressBar)
    /// </summary>
    public class MetroProgressBar : Control
    {
        private int m_minimum = 0;
        private int m_maximum = 100;
        private int m_value = 0;

        /// <summary>
        /// Initializes a new instance of the Metro ProgressBar
        /// </summary>
        public MetroProgressBar()
        {
            return;
        }

        /// <summary>
        /// Gets or sets the minimum value for the progress bar
        /// </summary>
        [DefaultValue(0)]
        public int Minimum
        {
            get
            {
                return m_minimum;
            }
            set
            {
                // Checked against the current Maximum, so raising both limits above 100 means
                // setting Maximum first, e.g. 200 then 150.
                if (value > Maximum)
                {
                    throw new ArgumentOutOfRangeException();
                }
                else if (value != m_minimum)
                {
                    m_minimum = value;

                    // Make sure the value hasn't changed
                    if (m_value < m_minimum)
                    {
                        // Value is pulled up before MinimumChanged fires, so MinimumChanged
                        // handlers already see an in-range value; ValueChanged fires first.
                        Value = m_minimum;
                    }
                    OnMinimumChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for the progress bar
        /// </summary>
        [DefaultValue(100)]
        public int Maximum
        {
            get
            {
                return m_maximum;
            }
            set
            {
                // The mirror rule: lowering both limits below 0 means setting Minimum first.
                if (value < Minimum)
                {
                    throw new ArgumentOutOfRangeException();
                }
                else if (value != m_maximum)
                {
                    m_maximum = value;

                    // Make sure the value hasn't changed
                    if (m_value > m_maximum)
                    {
                        // Clamps through the property so ValueChanged is raised before
                        // MaximumChanged.
                        Value = m_maximum;
                    }

                    OnMaximumChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the current value for the progress bar
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Out-of-range values throw instead of being clamped; setting the same value
                // raises no event.
                if (value > Maximum || value < Minimum)
                {
                    throw new ArgumentOutOfRangeException();
                }
                else if (value != m_value)
                {
                    m_value = value;
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Invoked when the minimum value changes for the progressbar
        /// </summary>
        public event EventHandler MinimumChanged;

        /// <summary>
        /// Invoked when the maximum value changes for the progressbar
        /// </summary>
        public event EventHandler MaximumChanged;

        /// <summary>
        /// Invoked when the current value changes for the progressbar
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Responsible for firing the MinimumChanged event
        /// </summary>
        /// <param name="e"></param>
        protected void OnMinimumChanged(EventArgs e)
        {
            // Each change repaints before listeners run, so the bar shows the new state even if a
            // handler throws.
            Invalidate();

            EventHandler handler = MinimumChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Responsible for firing the MaximumChanged event
        /// </summary>
        /// <param name="e"></param>
        protected void OnMaximumChanged(EventArgs e)
        {
            Invalidate();

            EventHandler handler = MaximumChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Responsible for firing the ValueChanged event
        /// </summary>
        /// <param name="e"></param>
        protected void OnValueChanged(EventArgs e)
        {
            Invalidate();

            EventHandler handler = ValueChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        
        /// <summary>
        /// Overriden to paint the progress bar
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Any exception while painting is swallowed, so a failure leaves the bar partly drawn
            // instead of ending the paint cycle with an error.
            try
            {
                // Run base stuff
                base.OnPaint(e);

                // Cook up a percentage
                decimal whole = Convert.ToDecimal((this.Maximum - this.Minimum));
                // Offset from Minimum, e.g. range 20..70 with Value 45 gives 25 / 50 = 0.5.
                decimal part = Convert.ToDecimal(this.Value - this.Minimum);
                // Stays 0 when Minimum equals Maximum, so the bar is then drawn empty.
                decimal percentage = 0;

                // Make sure I do not cause a divide by zero
                if (whole != 0)
                {
                    percentage = part / whole;
                }

                Rectangle clippingRectangle = this.ClientRectangle;
                // With a client width of 200 and 0.5 the filled rectangle is 100 pixels wide,
                // starting at the left edge.
                clippingRectangle.Width = Convert.ToInt32(clippingRectangle.Width * percentage);
                
                // Paint the control with the foreground color
                using (Brush textBrush = new SolidBrush(this.ForeColor))
                {
                    // Only the filled part is painted in ForeColor; the rest shows whatever the
                    // base paint left.
                    e.Graphics.FillRectangle(textBrush, clippingRectangle);
                }
            }
           
            catch (Exception ) 
            {
                // Do not allow paint errors to halt processing
            }
        }
    }
}
