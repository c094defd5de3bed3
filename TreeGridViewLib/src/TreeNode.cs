using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;

namespace TreeGridViewLib
{
    /// <summary>
    /// A node tied to one DataRow. The root has ID 0, level -1, no parent and no row.
    /// </summary>
    public class TreeNode
    {
        // Gets or sets ID in TreeNode instance
        // 0 is ID of root object
        public int Id { get; set; }

        // Node index (level)
        // -1 is the level of the root object
        public int Level { get; set; }

        // Node image (if exists)
        public Image Image { get; set; }

        // Parent node (can be null)
        public TreeNode Parent { get; set; }

        // Children (can be empty)
        public List<TreeNode> Children { get; set; }

        // Connection with DataRow object
        public DataRow Row { get; set; }

        // Index in tree
        public int TreeIndex { get; set; }

        // Indicate expanded or collapsed state of this item
        public bool Expanded { get; set; }

        // Constructor of TreeNode
        public TreeNode(int id, int level, TreeNode parent)
        {
            Id = id;
            Level = level;
            Parent = parent;
            Children = new List<TreeNode>();
            Row = null;
            TreeIndex = -1;
            // New nodes start expanded.
            Expanded = true;
        }

        // Returns is current node is first child of his parent
        public static bool IsFirstSibling(TreeNode node)
        {
            TreeNode parent = node.Parent;
            // The node needs a parent; the root has none.
            if (parent.Children[0] == node)
            {
                return true;
            }

            return false;
        }

        // Returns is current node is last child of his parent
        public static bool IsLastSibling(TreeNode node)
        {
            TreeNode parent = node.Parent;
            // The node needs a parent; the root has none.
            if (parent.Children[parent.Children.Count - 1] == node)
            {
                return true;
            }

            return false;
        }

        // Returns has current node children
        public static bool HasChildren(TreeNode node)
        {
            if (node.Children.Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}
