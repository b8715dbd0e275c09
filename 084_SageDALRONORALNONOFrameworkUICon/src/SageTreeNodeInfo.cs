using System;
using System.Drawing;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Node information associated with each row of a GridNavigator. 
    /// Derive from SageTreeNodeInfo to create a custom node info.
    /// </summary>
    public class SageTreeNodeInfo
    {
        /// <summary>
        /// All of these are plain references. Arrays that callers set or pass in are kept as given,
        /// not copied.
        /// </summary>
        private string[] m_values;
        private int[] m_percentWidths;
        private int[] m_address;
        private int m_childCount; //Unsupported for 3.3
        private Rectangle m_Bounds;
        private Rectangle m_GlyphRect;
        private Rectangle m_TextRect;

        //-------------------------------------------------------
        public SageTreeNodeInfo(int[] address)
        {
            // The address is fixed at construction; Address has no setter. Null is accepted, and
            // then Level and Index read 0 and every comparison returns false.
            m_address = address;
        }

        //-------------------------------------------------------
        /// <summary>
        /// Gets or sets the node's bounds (empty if not visible). 
        /// If m_bounds.IsEmpty, node is collapsed (not visible).
        /// </summary>
        public Rectangle Bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// The area of the glyph (capturing the glyph rectangle ensures the 
        /// hit test will not enter create (double-click) mode).
        /// </summary>
        public Rectangle GlyphRect
        {
            get { return m_GlyphRect; }
            set { m_GlyphRect = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// Gets or sets the text rectangle, the text must be wholly contained to determine create mode.
        /// </summary>
        public Rectangle TextRect
        {
            get { return m_TextRect; }
            set { m_TextRect = value; }
        }

        //------------------------------------------
        /// <summary>
        /// Gets or sets the values to be used to refresh the node's row in a GridNavigator. 
        /// When the node becomes visible it will automatically retrieve the values.
        /// </summary>
        public string[] Values
        {
            get { return m_values; }
            set { m_values = value; }
        }

        //------------------------------------------
        /// <summary>
        /// Gets or sets the percentage widths to be used to setup a row in a GridNavigator 
        /// A negative number is interpreted to mean that the column is hidden.
        /// </summary>
        public int[] PercentWidths
        {
            get { return m_percentWidths; }
            set { m_percentWidths = value; }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Path from the root node to this node, each index of the array indicates
        /// the position of the node among it's siblings. 
        /// (e.g. array = [0,4,1], it's the 2nd child of the 5th child of the first child of the root node)
        /// </summary>
        public int[] Address
        {
            get { return m_address; }
        }

        //-----------------------------------------------------
        /// <summary>
        /// Gets or sets the number of children of this node (themselves may not be defined).
        /// 0 to indicate not specified.
        /// </summary>
        public int childCount
        {
            get { return m_childCount; }
            set { m_childCount = value; }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Gets the level of this node in the TreeView (top level node has Level = 0).
        /// </summary>
        public int Level
        {
            get
            {
                // A null or empty address gives level 0, the same as a top-level node.
                int level = 0;
                if (m_address != null && m_address.Length > 0)
                {
                    level = m_address.Length - 1;
                }
                return level;
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Gets the index of this node among it's siblings (first index is 0).
        /// </summary>
        public int Index
        {
            get
            {
                // A null or empty address gives index 0, the same as a first child.
                int index = 0;
                if (m_address != null && m_address.Length > 0)
                {
                    index = m_address[m_address.Length - 1];
                }
                return index;
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether this node is the parent of another node.
        /// </summary>
        /// <returns>boolean indicating whether this node is the parent of childInfo</returns>
        public bool IsParentOf(SageTreeNodeInfo childinfo)
        {
            bool isParent = false;
            // This is true for any ancestor, not only the direct parent, because only the prefix
            // is compared. [0] is a parent of both [0,4] and [0,4,1].
            if (m_address != null && childinfo != null && childinfo.Address != null && childinfo.Address.Length > m_address.Length)
            {
                // An empty address on this node skips the loop, so the result stays false even
                // though every longer address has it as a prefix.
                for (int i = 0; i < m_address.Length; i++)
                {
                    isParent = childinfo.Address[i] == m_address[i];
                    if (isParent == false)
                    {
                        break;
                    }
                }
            }
            return isParent;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether this node is a child of another node.
        /// </summary>
        /// <returns>boolean indicating whether this node is a child of parent</returns>
        public bool IsChildOf(SageTreeNodeInfo parentinfo)
        {
            bool isChild = false;
            // This matches any descendant, not only direct children. An empty parent address
            // leaves the result false.
            if (m_address != null && parentinfo != null && parentinfo.Address != null && parentinfo.Address.Length < m_address.Length)
            {
                for (int i = 0; i < parentinfo.Address.Length; i++)
                {
                    isChild = parentinfo.Address[i] == m_address[i];
                    if (isChild == false)
                    {
                        break;
                    }
                }
            }
            return isChild;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether this node is a sibling of another node.
        /// </summary>
        /// <returns>boolean indicating whether this node is a sibling of siblingInfo</returns>
        public bool IsSiblingOf(SageTreeNodeInfo siblingInfo)
        {
            bool isSibling = false;
            if (m_address != null && siblingInfo != null && siblingInfo.Address != null && siblingInfo.Address.Length == m_address.Length)
            {
                // The last index is not compared, so nodes with equal addresses count as siblings.
                // For length-1 addresses the loop never runs and the result stays true.
                isSibling = m_address.Length > 0;
                for (int i = 0; i < siblingInfo.Address.Length - 1; i++)
                {
                    isSibling = siblingInfo.Address[i] == m_address[i];
                    if (isSibling == false)
                    {
                        break;
                    }
                }
            }
            return isSibling;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether this node is located before or above (in the tree) a specific node.
        /// If the address of this node is closer to the root (lower in the tree) the node is above the other node.
        /// Else if the address of this node is closer to the node (higher in the tree) the node is below the other node.
        /// Else the address of the node is the same and they are considered the same node.
        /// </summary>
        /// <param name="info">the node to compare to</param>
        /// <returns>true if this node is before or above the specified node (in the tree), else false</returns>
        public bool IsBefore(SageTreeNodeInfo info)
        {
            bool before = false;
            if (m_address != null && info != null && info.Address != null)
            {
                bool sameParent = false;

                // Ordering is by the first differing index, which is document (pre-order) order.
                // [0,4] is before [1] because 0 < 1.
                for (int i = 0, iLen = Math.Min(info.Address.Length, m_address.Length); i < iLen; i++)
                {
                    if (info.Address[i] != m_address[i])
                    {
                        before = (info.Address[i] > m_address[i]);
                        sameParent = false;
                        break;
                    }
                    else
                    {
                        // Stays true only if every compared index matched, meaning one address is
                        // a prefix of the other.
                        sameParent = true;
                    }
                }
                // When one address is a prefix of the other, the shorter one (the ancestor) comes
                // first. [0] is before [0,2]. Equal addresses return false, and so does an empty
                // address compared with anything.
                if (sameParent && info.Address.Length != m_address.Length)
                {
                    before = (info.Address.Length > m_address.Length);
                }
            }
            return before;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether this node is located after or below (in the tree) a specific node.
        /// If the address of this node is closer to the root (lower in the tree) the node is above the other node.
        /// Else if the address of this node is closer to the node (higher in the tree) the node is below the other node.
        /// Else the address of the node is the same and they are considered the same node.
        /// </summary>
        /// <param name="info">the node to compare to</param>
        /// <returns>true if this node is after or below the specified node (in the tree), else false</returns>
        public bool IsAfter(SageTreeNodeInfo info)
        {
            bool after = false;
            if (m_address != null && info != null && info.Address != null)
            {
                bool sameParent = false;

                // This mirrors IsBefore with the comparisons reversed. Equal addresses give false
                // for both methods.
                for (int i = 0, iLen = Math.Min(info.Address.Length, m_address.Length); i < iLen; i++)
                {
                    if (info.Address[i] != m_address[i])
                    {
                        after = (info.Address[i] < m_address[i]);
                        sameParent = false;
                        break;
                    }
                    else
                    {
                        sameParent = true;
                    }
                }
                // A descendant is after its ancestor: [0,2] is after [0].
                if (sameParent && info.Address.Length != m_address.Length)
                {
                    after = (info.Address.Length < m_address.Length);
                }
            }
            return after;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified address refers to the same location as this node.
        /// </summary>
        /// <param name="address">the address to compare with</param>
        /// <returns>true if both refer to the same address, else false</returns>
        public bool SameAddress(int[] address)
        {
            bool same = false;
            // Two empty addresses of equal length leave the loop unrun, so they compare as not the
            // same.
            if (address != null && m_address != null && address.Length == m_address.Length)
            {
                for (int i = 0; i < address.Length; i++)
                {
                    same = address[i] == m_address[i];
                    if (same == false)
                    {
                        break;
                    }
                }
            }
            return same;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified address refers to the same location as the specified node.
        /// </summary>
        /// <param name="node">the node to compare with</param>
        /// <returns>true if both refer to the same address, else false</returns>
        public bool SameAddress(SageTreeNodeInfo node)
        {
            bool same = false;
            if (node != null && node.Address != null)
            {
                same = this.SameAddress(node.Address);
            }
            return same;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified nodes address are the same.
        /// </summary>
        /// <param name="node1">the first node to compare</param>
        /// <param name="node2">the second node to compare</param>
        /// <returns>true if both refer to the same address, else false</returns>
        public static bool SameAddress(SageTreeNodeInfo node1, SageTreeNodeInfo node2)
        {
            // The result is false if either node or its address is null, including when both are
            // null.
            bool same = false;
            if (node1 != null && node1.Address != null && node2 != null && node2.Address != null)
            {
                same = node1.SameAddress(node2);
            }
            return same;
        }
    }
}
