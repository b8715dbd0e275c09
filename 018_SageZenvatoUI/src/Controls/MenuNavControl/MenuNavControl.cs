using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.MenuNavControl
{
    /// <summary>A panel the menu shows when its item is picked.</summary>
    public interface IMenuNavPanel
    {
        void ShowPanel(int id);
        void HidePanel(int id);
        Control GetControl();
    }

    /// <summary>One menu entry: its title (Text) and a second line (Text2, e.g. the access it gives).</summary>
    public class MenuNavItem
    {
        internal MenuNavItem(int id, string text, IMenuNavPanel panel)
        {
            Id = id;
            Text = text;
            Panel = panel;
        }

        public int Id { get; }
        public string Text { get; }
        public string Text2 { get; internal set; }
        public IMenuNavPanel Panel { get; }
    }

    /// <summary>
    /// A menu down the side of a window: each item has a panel; picking an item hides the panel
    /// of the item before and shows its own in the Content control.
    /// </summary>
    public class MenuNavControl : ListBox
    {
        private readonly List<MenuNavItem> m_items = new List<MenuNavItem>();
        private MenuNavItem m_selected;

        public MenuNavControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 36;
            IntegralHeight = false;
        }

        /// <summary>Where the panels are shown.</summary>
        public Control Content { get; set; }

        public MenuNavItem SelectedItem => m_selected;

        public MenuNavItem AddItem(int id, string text, IMenuNavPanel panel)
        {
            var item = new MenuNavItem(id, text, panel);
            m_items.Add(item);
            Items.Add(item);
            return item;
        }

        public void SelectItem(int id)
        {
            int index = m_items.FindIndex(i => i.Id == id);
            if (index >= 0) SelectedIndex = index;
        }

        /// <summary>Sets the second line of the item with this id.</summary>
        public void UpdateMenuItemText2(int id, string text)
        {
            MenuNavItem item = m_items.Find(i => i.Id == id);
            if (item != null)
            {
                item.Text2 = text;
                Invalidate();
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            MenuNavItem item = SelectedIndex >= 0 ? m_items[SelectedIndex] : null;
            if (item == m_selected) return;
            m_selected?.Panel?.HidePanel(m_selected.Id);
            m_selected = item;
            if (item?.Panel != null)
            {
                Control control = item.Panel.GetControl();
                if (Content != null && control.Parent != Content)
                {
                    Content.Controls.Clear();
                    control.Dock = DockStyle.Fill;
                    Content.Controls.Add(control);
                }
                item.Panel.ShowPanel(item.Id);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < m_items.Count)
            {
                MenuNavItem item = m_items[e.Index];
                using (var bold = new Font(Font, FontStyle.Bold))
                {
                    TextRenderer.DrawText(e.Graphics, item.Text, bold, new Point(e.Bounds.X + 4, e.Bounds.Y + 2), e.ForeColor);
                }
                TextRenderer.DrawText(e.Graphics, item.Text2 ?? string.Empty, Font, new Point(e.Bounds.X + 4, e.Bounds.Y + 18), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }
    }
}
