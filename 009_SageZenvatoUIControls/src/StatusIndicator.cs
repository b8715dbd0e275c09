/*
 * User control that pairs a 32x32 status icon with a bold text label. The Status value is cast to
 * int and used as an index into both the image list and m_statusList. The three images and the
 * three StatusType entries added in the constructor must therefore stay in the Green, Yellow, Red
 * order. Setting CurrentStatus updates the icon, text and colour together. SetStatusText changes
 * the stored text for one status and refreshes the label only when that status is the one showing.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Sage.Zenvato.Common;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// Shows a status image together with a status text.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class StatusIndicator : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Text and text colour shown for one Status value, kept in m_statusList at the index equal
        /// to that value.
        /// </summary>
        protected class StatusType
        {
            // Member variables.
            protected StatusIndicator.Status m_statusId;
            protected string m_text;
            protected Color m_color;

            public StatusType(StatusIndicator.Status status, string text, Color color)
            {
                StatusId = status;
                Text = text;
                Color = color;
            }

            public StatusIndicator.Status StatusId
            {
                get { return m_statusId; }
                set { m_statusId = value; }
            }

            public string Text
            {
                get { return m_text; }
                set { m_text = value; }
            }

            public Color Color
            {
                get { return m_color; }
                set { m_color = value; }
            }
        }

        /// <summary>
        /// All three statuses use this same default fore colour for their text.
        /// </summary>
        private static Color BLACK = MetroResources.DEFAULT_FORE_COLOR;
        public enum Status
        {
            Green = 0,
            Yellow,
            Red,
            /// <summary>
            /// MaxStatus has no image or list entry, so only Green, Yellow and Red are valid
            /// arguments to CurrentStatus, SetStatusText and GetStatusText.
            /// </summary>
            MaxStatus
        }

        private List<StatusType> m_statusList;
        private Status m_currentStatus;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox m_statusImage;
        private System.Windows.Forms.Label m_statusText;
        private System.Windows.Forms.ImageList m_statusImages;

        /// <summary>
        /// Constructor.
        /// </summary>
        public StatusIndicator()
        {
            // The image list and label are created here, so this must run before images are added
            // or the status is set.
            InitializeComponent();

            // Obtain the images.

            m_statusImages.Images.Add(ResourceManager.Instance.GetImage("icon-success", false));
            m_statusImages.Images.Add(ResourceManager.Instance.GetImage("icon-warning", false));
            m_statusImages.Images.Add(ResourceManager.Instance.GetImage("icon-error", false));

            // Set up the status-to-text map.

            m_statusList = new List<StatusType>();

            // Added in enum order alongside the images: index 0 is Green with the success icon, 1
            // Yellow with warning, 2 Red with error.
            m_statusList.Add(new StatusType(Status.Green, "OK", BLACK));
            m_statusList.Add(new StatusType(Status.Yellow, "Attention", BLACK));
            m_statusList.Add(new StatusType(Status.Red, "Warning", BLACK));

            // Manually force the control into its initial state.
            this.CurrentStatus = Status.Green;

            // Setting the font after the designer layout overrides the designer's default font.
            m_statusText.Font = MetroResources.BOLD_FONT;
        }

        public Status CurrentStatus
        {
            get
            {
                return m_currentStatus;
            }
            set
            {
                m_currentStatus = value;

                // Example: Status.Red casts to 2, which picks the third image and the "Warning"
                // entry.
                m_statusImage.Image = m_statusImages.Images[(int)CurrentStatus];
                m_statusText.ForeColor = m_statusList[(int)CurrentStatus].Color;
                m_statusText.Text = m_statusList[(int)CurrentStatus].Text;
            }
        }

        public void SetStatusText(Status status, string newText)
        {
            // Only the stored text changes; the image and colour for the status stay as they were.
            m_statusList[(int)status].Text = newText;

            if (this.CurrentStatus == status)
            {
                // If another status is current, the new text appears the next time CurrentStatus
                // is set to this status.
                m_statusText.Text = newText;
            }
        }

        public string GetStatusText(Status status)
        {
            return m_statusList[(int)status].Text;
        }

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_statusText = new System.Windows.Forms.Label();
            this.m_statusImage = new System.Windows.Forms.PictureBox();
            this.m_statusImages = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_statusImage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_statusText
            // 
            this.m_statusText.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_statusText.BackColor = System.Drawing.Color.Transparent;
            this.m_statusText.Location = new System.Drawing.Point(55, 0);
            this.m_statusText.Margin = new System.Windows.Forms.Padding(0);
            this.m_statusText.Name = "m_statusText";
            this.m_statusText.Size = new System.Drawing.Size(82, 37);
            this.m_statusText.TabIndex = 1;
            this.m_statusText.Text = "label1";
            // 
            // m_statusImage
            // 
            this.m_statusImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_statusImage.BackColor = System.Drawing.SystemColors.Window;
            this.m_statusImage.Location = new System.Drawing.Point(11, 0);
            this.m_statusImage.Margin = new System.Windows.Forms.Padding(0);
            this.m_statusImage.Name = "m_statusImage";
            this.m_statusImage.Size = new System.Drawing.Size(32, 32);
            this.m_statusImage.TabIndex = 0;
            this.m_statusImage.TabStop = false;
            // 
            // m_statusImages
            // 
            this.m_statusImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.m_statusImages.ImageSize = new System.Drawing.Size(32, 32);
            this.m_statusImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // StatusIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_statusText);
            this.Controls.Add(this.m_statusImage);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StatusIndicator";
            this.Size = new System.Drawing.Size(145, 37);
            ((System.ComponentModel.ISupportInitialize)(this.m_statusImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
