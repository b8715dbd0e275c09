/*
 * Shows an image from its ImageList and, while animating, cycles through the list on a thread-pool
 * callback. Setting Animate to true queues Thread_Animate, which advances m_ImageIndex, runs
 * SwitchImage on the UI thread, sleeps AnimationSpeed milliseconds and repeats until the control
 * is disposed or hidden, animation is stopped or the list is empty. Visibility changes drive
 * Animate, so showing the control starts the loop and hiding it ends it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Controls
{
    [DesignTimeVisible(true)]
    public class AnimatedPictureBox : PictureBox
	{
        private System.ComponentModel.IContainer components;
        private ImageList m_ImagesList;
        private int m_ImageIndex = 0;
        private bool m_Animate = false;
        /// <summary>
        /// Milliseconds between frames; the default of 500 gives two frames a second.
        /// </summary>
        private int m_AnimationSpeed = 500;
        /// <summary>
        /// Lock held for the whole run of Thread_Animate, so at most one animation loop runs at a
        /// time even if Animate is toggled quickly.
        /// </summary>
        private object m_Running = new object();

		public AnimatedPictureBox() : base()
		{
			// This call is required by the Windows.Forms Designer.
            InitializeComponent();
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Clearing the flag makes a running loop leave at its next check.
                m_Animate = false;
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        public bool Animate
        {
            get { return m_Animate; }
            set
            {
                try
                {
                    // Serializes setters so each false-to-true change queues one callback.
                    Monitor.Enter(this);
                    if (m_Animate != value)
                    {
                        m_Animate = value;

                        if (m_Animate)
                            Common.ZenvatoThreadPool.Instance.Add(ZenvatoThreadPool.ThreadPoolGroupIds.RuleRunning, new WaitCallback(Thread_Animate), null);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        public int AnimationSpeed
        {
            get { return m_AnimationSpeed; }
            set { m_AnimationSpeed = value; }
        }

        public ImageList ImagesList
        {
            get { return m_ImagesList; }
            set { m_ImagesList = value; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged (e);
            if (Animate != Visible)
                Animate = Visible;
            
        }

        private void Thread_Animate(Object payload)
        {
            // A second queued callback finds the lock taken and returns at once, leaving the
            // running loop in charge.
            if (Monitor.TryEnter(m_Running))
            {
                try
                {
                    while (!IsDisposed && Visible && m_Animate && m_ImagesList.Images.Count > 0)
                    {
                        // The index advances before the first switch, so with three images
                        // starting at index 0 the frames shown are 1, 2, 0, 1 and so on.
                        m_ImageIndex++;
                    
                        if (m_ImageIndex >= m_ImagesList.Images.Count)
                            m_ImageIndex = 0;

                        if (InvokeRequired)
                        {
                            try
                            {
                                Invoke(new MethodInvoker(SwitchImage));
                            }
                            catch (InvalidOperationException)
                            {
                                // The control was disposed or lost its handle; stop the loop.
                                break;
                            }
                        }
                        else
                            SwitchImage();

                        Thread.Sleep(m_AnimationSpeed);
                    }
                }
                finally
                {
                    // Resets the flag however the loop ends, so a later Animate = true counts as a
                    // change and queues a new loop.
                    Animate = false;
                    Monitor.Exit(m_Running);
                }
            }
        }

        protected void SwitchImage()
        {
            this.Image = m_ImagesList.Images[m_ImageIndex];
            Refresh();
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ImagesList = new System.Windows.Forms.ImageList(this.components);
            // 
            // m_ImagesList
            // 
            this.m_ImagesList.ImageSize = new System.Drawing.Size(16, 16);
            this.m_ImagesList.TransparentColor = System.Drawing.Color.Transparent;

        }
    }
}
