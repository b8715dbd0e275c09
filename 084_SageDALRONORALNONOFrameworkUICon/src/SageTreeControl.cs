using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// A virtual tree: draws the rows an <see cref="ISageTreeDataSource"/> hands out, one line per
    /// visible node (children shown under an expanded node), and keeps a current node.
    /// </summary>
    public class SageTreeControl : Control
    {
        private ISageTreeDataSource m_dataSource;
        private SageTreeNodeInfo m_currentNode;
        private SageTreeNodeInfo m_topNode;
        private readonly HashSet<string> m_expanded = new HashSet<string>();
        private NodeChangedEventHander m_selectionChanged;

        public SageTreeControl()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public event NodeChangedEventHander SelectionChanged
        {
            add { m_selectionChanged += value; }
            remove { m_selectionChanged -= value; }
        }

        public ISageTreeDataSource DataSource
        {
            get { return m_dataSource; }
            set
            {
                if (m_dataSource != null)
                    m_dataSource.Updated -= OnDataSourceUpdated;
                m_dataSource = value;
                if (m_dataSource != null)
                    m_dataSource.Updated += OnDataSourceUpdated;
                m_expanded.Clear();
                m_topNode = null;
                m_currentNode = null;
                Invalidate();
            }
        }

        public SageTreeNodeInfo CurrentNode
        {
            get { return m_currentNode; }
            set { SetCurrentNode(value, NodeChangedEventArgs.ChangeSourceType.Unknown); }
        }

        /// <summary>The first row shown; null shows from the first node.</summary>
        public SageTreeNodeInfo TopNode
        {
            get { return m_topNode; }
            set { m_topNode = value; Invalidate(); }
        }

        public void CollapseAll()
        {
            m_expanded.Clear();
            m_topNode = null;
            Invalidate();
        }

        public string GetFullNodeValue(SageTreeNodeInfo node)
        {
            return (node == null || m_dataSource == null) ? null : m_dataSource.GetFullValue(node);
        }

        /// <summary>The node whose value matches (the data source's search), made visible; null if none.</summary>
        public SageTreeNodeInfo FindNode(string value, bool allowPartialMatch, bool caseSensitive)
        {
            int[] address = m_dataSource == null ? null : m_dataSource.findNode(value, allowPartialMatch, caseSensitive);
            if (address == null || address.Length == 0 || Array.IndexOf(address, -1) >= 0)
                return null;
            SageTreeNodeInfo node = new SageTreeNodeInfo(address);
            m_dataSource.GetNodeInfo(node);
            return node;
        }

        private static string Key(int[] address)
        {
            return address == null ? string.Empty : string.Join(",", address);
        }

        private void SetCurrentNode(SageTreeNodeInfo node, NodeChangedEventArgs.ChangeSourceType source)
        {
            SageTreeNodeInfo old = m_currentNode;
            m_currentNode = node;
            if (node != null && node.Address != null)
            {
                // Its ancestors open, so the node has a row.
                for (int length = 1; length < node.Address.Length; length++)
                    m_expanded.Add(Key(SubAddress(node.Address, length)));
            }
            Invalidate();
            if (!SageTreeNodeInfo.SameAddress(old, node) || source == NodeChangedEventArgs.ChangeSourceType.NavigationBack)
                m_selectionChanged?.Invoke(this, new NodeChangedEventArgs(old, node, source));
        }

        private static int[] SubAddress(int[] address, int length)
        {
            int[] sub = new int[length];
            Array.Copy(address, sub, length);
            return sub;
        }

        /// <summary>The visible rows in order: each node, then its children when it is expanded.</summary>
        private List<SageTreeNodeInfo> VisibleNodes()
        {
            List<SageTreeNodeInfo> rows = new List<SageTreeNodeInfo>();
            if (m_dataSource != null)
                AddSiblings(m_dataSource.GetFirstChildNode(null), rows);
            return rows;
        }

        private void AddSiblings(SageTreeNodeInfo node, List<SageTreeNodeInfo> rows)
        {
            for (; node != null; node = m_dataSource.GetNextSiblingNode(node))
            {
                rows.Add(node);
                if (node.childCount > 0 && m_expanded.Contains(Key(node.Address)))
                    AddSiblings(m_dataSource.GetFirstChildNode(node), rows);
            }
        }

        private int RowHeight { get { return Font.Height + 2; } }

        private int TopIndex(List<SageTreeNodeInfo> rows)
        {
            int top = m_topNode == null ? 0 : Math.Max(0, rows.FindIndex(n => n.SameAddress(m_topNode)));
            int current = m_currentNode == null ? -1 : rows.FindIndex(n => n.SameAddress(m_currentNode));
            int page = Math.Max(1, ClientSize.Height / RowHeight);
            if (current >= 0 && current < top) top = current;
            if (current >= top + page) top = current - page + 1;
            return top;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            List<SageTreeNodeInfo> rows = VisibleNodes();
            int top = TopIndex(rows);
            for (int i = top, y = 0; i < rows.Count && y < ClientSize.Height; i++, y += RowHeight)
            {
                SageTreeNodeInfo node = rows[i];
                int indent = node.Level * 16;
                bool current = m_currentNode != null && node.SameAddress(m_currentNode);
                Rectangle row = new Rectangle(0, y, ClientSize.Width, RowHeight);
                if (current)
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, row);
                if (node.childCount > 0)
                    e.Graphics.DrawString(m_expanded.Contains(Key(node.Address)) ? "-" : "+", Font, SystemBrushes.ControlText, indent, y);
                string text = node.Values == null ? string.Empty : string.Join("  ", node.Values);
                TextRenderer.DrawText(e.Graphics, text, Font, new Point(indent + 14, y),
                    current ? SystemColors.HighlightText : ForeColor);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            List<SageTreeNodeInfo> rows = VisibleNodes();
            int index = TopIndex(rows) + e.Y / RowHeight;
            if (index >= rows.Count)
                return;
            SageTreeNodeInfo node = rows[index];
            if (node.childCount > 0 && e.X < node.Level * 16 + 14)
                Toggle(node);
            SetCurrentNode(node, NodeChangedEventArgs.ChangeSourceType.MouseClick);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (m_currentNode != null)
                SetCurrentNode(m_currentNode, NodeChangedEventArgs.ChangeSourceType.NavigationBack);
        }

        private void Toggle(SageTreeNodeInfo node)
        {
            string key = Key(node.Address);
            if (!m_expanded.Remove(key))
                m_expanded.Add(key);
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            List<SageTreeNodeInfo> rows = VisibleNodes();
            int index = m_currentNode == null ? -1 : rows.FindIndex(n => n.SameAddress(m_currentNode));
            switch (e.KeyCode)
            {
                case Keys.Down: index = Math.Min(rows.Count - 1, index + 1); break;
                case Keys.Up: index = Math.Max(0, index - 1); break;
                case Keys.Right:
                case Keys.Left:
                    if (m_currentNode != null && m_currentNode.childCount > 0
                        && m_expanded.Contains(Key(m_currentNode.Address)) == (e.KeyCode == Keys.Left))
                        Toggle(m_currentNode);
                    return;
                case Keys.Enter:
                    if (m_currentNode != null)
                        SetCurrentNode(m_currentNode, NodeChangedEventArgs.ChangeSourceType.NavigationBack);
                    return;
                default: return;
            }
            if (index >= 0 && index < rows.Count)
                SetCurrentNode(rows[index], NodeChangedEventArgs.ChangeSourceType.Keyboard);
            e.Handled = true;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            List<SageTreeNodeInfo> rows = VisibleNodes();
            int top = Math.Max(0, Math.Min(rows.Count - 1, TopIndex(rows) - Math.Sign(e.Delta) * 3));
            m_topNode = rows.Count == 0 ? null : rows[top];
            Invalidate();
        }

        private void OnDataSourceUpdated(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
