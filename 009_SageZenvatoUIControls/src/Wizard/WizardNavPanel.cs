using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Summary description for WizardNavPanel.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class WizardNavPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components;
        private WizardNavPanelItemList m_NavItems;
        private Rectangle[] m_InvalidateRects;
        /// <summary>
        /// -1 means no item is current, so every item is drawn as not yet reached.
        /// </summary>
        private int m_CurrentItem = -1;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        ///
        public WizardNavPanel()
        {
            m_NavItems = new WizardNavPanelItemList(this);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #endregion

        #region Operatations

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Draw out nav items, the central operation of this class
        /// </summary>
        /// <param name="e">Event details from OnPain()</param>
        ///
        private void DrawNavItems(System.Windows.Forms.PaintEventArgs e)
        {
            // Nothing to draw, and CalcRects would build an empty invalidation array.
            if (m_NavItems.Count <= 0)
            {
                return;
            }
            // At design time items can be edited without the change hooks firing, so layout is
            // redone on each paint.
            if (DesignMode == true)
            {
                CalcRects();
            }

            WizardNavPanelItem NavItem;
            StringFormat Format = new StringFormat();
            Format.Alignment = StringAlignment.Center;

            RectangleF Rect;

            Font FontActive = CreateActiveFont();
            Font FontInactive = CreateInactiveFont();

            Pen PenActive = CreateActivePen();
            Pen PenInactive = CreateInactivePen();

            Brush BrushActive = CreateActiveBrush();
            Brush BrushInactive = CreateInactiveBrush();

            Brush BrushNotReached = CreateNotReachedBrush();

            // Every font, pen and brush is made new per paint and disposed in finally, even if
            // drawing throws.
            try
            {
                for (int i = 0; i < m_NavItems.Count; i++)
                {
                    NavItem = m_NavItems[i];
                    if ((NavItem != null) && (NavItem.Text != null))
                    {
                        Rect = new RectangleF(NavItem.Location, NavItem.Size);
                        Font DrawFont;
                        Pen ArrowPen;
                        Brush DrawBrush;

                        // Items before the current one are done: regular font, grey text and a
                        // grey arrow.
                        if (i < m_CurrentItem)
                        {
                            DrawFont = FontInactive;
                            ArrowPen = PenInactive;
                            DrawBrush = BrushInactive;
                        }
                        else if (i == m_CurrentItem)
                        {
                            DrawFont = FontActive;
                            ArrowPen = PenActive;
                            DrawBrush = BrushActive;
                        }
                        else
                        {
                            // Items after the current one get bold grey text and no arrow.
                            DrawFont = FontActive;
                            ArrowPen = null;
                            DrawBrush = BrushNotReached;
                        }

                        e.Graphics.DrawString(NavItem.Text, DrawFont, DrawBrush, Rect, Format);
                        if (ArrowPen != null)
                        {
                            // The arrow is a 9-pixel shaft ending 3 pixels left of the text, with
                            // two 3-pixel barbs, vertically centred on the item.
                            e.Graphics.DrawLine(ArrowPen, new Point((int)Rect.Left - 12, (int)(Rect.Top + Rect.Height / 2.0f)),
                                            new Point((int)Rect.Left - 3, (int)(Rect.Top + Rect.Height / 2.0f)));
                            e.Graphics.DrawLine(ArrowPen, new Point((int)Rect.Left - 3, (int)(Rect.Top + Rect.Height / 2.0f)),
                                            new Point((int)Rect.Left - 6, (int)(Rect.Top + Rect.Height / 2.0f) - 3));
                            e.Graphics.DrawLine(ArrowPen, new Point((int)Rect.Left - 3, (int)(Rect.Top + Rect.Height / 2.0f)),
                                            new Point((int)Rect.Left - 6, (int)(Rect.Top + Rect.Height / 2.0f) + 3));
                        }
                    }
                }
            }
            finally
            {
                FontInactive.Dispose();
                FontActive.Dispose();
                PenInactive.Dispose();
                PenActive.Dispose();
                BrushInactive.Dispose();
                BrushActive.Dispose();
                BrushNotReached.Dispose();
            }
        }

        /// <summary>
        /// Compute sizes and locations of nav items
        /// </summary>
        ///
        private void CalcRects()
        {
            WizardNavPanelItem NavItem;
            float Space;
            float YPos;
            float TotalWidth = 0;
            SizeF Size;
            // Text is measured with the bold font so the layout fits the widest way an item can be
            // drawn.
            Graphics GraphsToolDim = this.CreateGraphics();

            float OneSpace;

            Font DrawFont = CreateActiveFont();
            try
            {
                m_InvalidateRects = new Rectangle[m_NavItems.Count];

                // Compute item sizes
                for (int i = 0; i < m_NavItems.Count; i++)
                {
                    NavItem = m_NavItems[i];
                    if ((NavItem != null) && (NavItem.Text != null))
                    {
                        Size = GraphsToolDim.MeasureString(NavItem.Text, DrawFont);
                        TotalWidth += Size.Width;
                        NavItem.Size = new SizeF(Size);
                    }
                }
                // Compute spacing
                if (TotalWidth >= DrawAreaWidth)
                {
                    OneSpace = 1;
                }
                else
                {
                    // The free width is split into Count+1 equal gaps, one before each item and
                    // one after the last. Example: width 300, text 240, three items gives a gap of
                    // 15.
                    OneSpace = (DrawAreaWidth - TotalWidth)/(m_NavItems.Count + 1);
                }
                Space = OneSpace;
                // Place items
                for (int i = 0; i < m_NavItems.Count; i++)
                {
                    NavItem = m_NavItems[i];
                    if ((NavItem != null) && (NavItem.Text != null))
                    {
                        // Items are centred vertically and clamped to the top edge when taller
                        // than the control.
                        YPos = (DrawAreaHeight - NavItem.Size.Height)/2;
                        if (YPos < 0)
                        {
                            YPos = 0;
                        }
                        NavItem.Location = new PointF(Space, YPos);
                        Space += NavItem.Size.Width + OneSpace;

                        // Each rectangle runs from the left edge to just past its item, covering
                        // the item, its arrow and all earlier items.
                        m_InvalidateRects[i] = new Rectangle(0, 0, (int) Space + 1, this.Height);
                    }
                }
            }
            finally
            {
                GraphsToolDim.Dispose();
                DrawFont.Dispose();
            }
        }

        /// <summary>
        /// Create and return a bold font to draw the current item and unfinished items with
        /// </summary>
        /// <returns>Allocated font object</returns>
        ///
        private Font CreateActiveFont()
        {
            return (new Font(this.Font.Name, this.Font.Size, FontStyle.Bold));
        }

        /// <summary>
        /// Create and return a regular font to draw finished items with
        /// </summary>
        /// <returns>Allocated font object</returns>
        ///
        private Font CreateInactiveFont()
        {
            return (new Font(this.Font.Name, this.Font.Size));
        }

        /// <summary>
        /// Create and return a brush to draw the current item with
        /// </summary>
        /// <returns>Allocated brush object</returns>
        ///
        private Brush CreateActiveBrush()
        {
            return (new System.Drawing.SolidBrush(Color.Orange));
        }

        /// <summary>
        /// Create and return a brush to draw finished items with
        /// </summary>
        /// <returns>Allocated brush object</returns>
        ///
        private Brush CreateInactiveBrush()
        {
            return (new System.Drawing.SolidBrush(Color.LightGray));
        }

        /// <summary>
        /// Create and return a pen to draw a pointing arrow for the current item
        /// </summary>
        /// <returns>Allocated pen object</returns>
        ///
        private Pen CreateActivePen()
        {
            return (new Pen(Color.Orange, 1));
        }

        /// <summary>
        /// Create and return a pen to draw a pointing arrow for finished items
        /// </summary>
        /// <returns>Allocated pen object</returns>
        ///
        private Pen CreateInactivePen()
        {
            return (new Pen(Color.LightGray, 1));
        }

        /// <summary>
        /// Create and return a not reached brush to draw unfinished items with
        /// </summary>
        /// <returns>Allocated brush object</returns>
        ///
        private Brush CreateNotReachedBrush()
        {
            return (new System.Drawing.SolidBrush(Color.LightGray));
        }

        /// <summary>
        /// Invalidate the item at the specified index.
        /// </summary>
        /// <param name="pIndex">Index of the item.</param>
        ///
        private void InvalidateItem(int pIndex)
        {
            // With no layout yet, or an index out of range such as -1, the whole control is
            // repainted.
            if ((m_InvalidateRects != null) && (pIndex >= 0) && (pIndex < m_InvalidateRects.Length))
            {
                Invalidate(m_InvalidateRects[pIndex]);
            }
            else
                Invalidate();
        }

        /// <summary>
        /// Called when new item is inserted into collection through items property
        /// </summary>
        /// <param name="pIndex">Index of inserted item</param>
        ///
        public void ItemInserted(int pIndex)
        {
            // A structural change can move every item, so layout is redone and the whole control
            // is repainted.
            CalcRects();
            Invalidate();
        }

        /// <summary>
        /// Called when new item is removed from collection through items property
        /// </summary>
        /// <param name="pIndex">Index of removed item</param>
        ///
        public void ItemRemove(int pIndex, WizardNavPanelItem pItem)
        {
            CalcRects();
            Invalidate();
        }

        /// <summary>
        /// Called when item collection has been cleared through items property
        /// </summary>
        ///
        public void ItemsCleared()
        {
            CalcRects();
            Invalidate();
        }

        /// <summary>
        /// Calls when text of an item changed
        /// </summary>
        ///
        public void ItemTextChanged(WizardNavPanelItem pItem)
        {
            CalcRects();
            Invalidate();
        }

        /// <summary>
        /// Item sizes are measured in the control font, so a font change needs a new layout.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            CalcRects();
            Invalidate();
        }

        #endregion

        #region Properties

        [Category("Wizard"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardNavPanelItemList Items
        {
            get { return m_NavItems; }
        }

        [Category("Wizard")]
        public int CurrentItem
        {
            get { return m_CurrentItem; }
            // Both the old and new items are repainted, so the arrow and colours move with the
            // current item. No range check is made.
            set
            {
                InvalidateItem(m_CurrentItem);
                m_CurrentItem = value;
                InvalidateItem(m_CurrentItem);
            }
        }

        private int DrawAreaWidth
        {
            get { return (Width); }
        }

        private int DrawAreaHeight
        {
            get { return (Height); }
        }

        #endregion

        #region Overridden Functions

        /// <summary>
        /// Draw the control, inherited from Control
        /// </summary>
        /// <param name="e">Event object</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Pen EdgePen = new Pen(Color.Black, 1);
            using (EdgePen)
            {
                // A one-pixel black line runs along the bottom edge under the items.
                e.Graphics.DrawLine(EdgePen, 0, Height - 1, Width - 1, Height - 1);
            }
            DrawNavItems(e);
        }

        /// <summary>
        /// Called when size changed
        /// </summary>
        ///
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            CalcRects();
            Invalidate();
        }

        #endregion

        #region Hidden Control Designer Generated Code
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            BackColor = System.Drawing.SystemColors.Control;
            Name = "WizardNavPanel";
            Size = new System.Drawing.Size(120, 344);
        }

        #endregion
        #endregion
    }
}
