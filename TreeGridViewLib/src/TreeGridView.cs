/*
 * Shows a DataTable as a collapsible tree inside a virtual-mode DataGridView. Setting DataTable
 * builds a TreeNode hierarchy from each row's ID and parent-ID columns, keyed by ID in m_NodesMap.
 * m_NodesList is then filled with the nodes that are currently visible, in pre-order, and grid row
 * i always shows m_NodesList[i]. Expand, collapse and table edits change the tree or the Expanded
 * flags and then call UpdateRowsCount, which rebuilds m_NodesList and resizes the grid. Cell
 * values are pulled through OnCellValueNeeded, and the tree cells use GetTreeNode and ToggleRow to
 * draw glyphs and react to clicks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.IO;

namespace TreeGridViewLib
{
    public class TreeGridView : DataGridView
    {
        // DataTable for TreeGridView
        private DataTable m_DataTable;
        /// <summary>
        /// Rebinds the control to a new table. Handlers are moved from the old table to the new one
        /// so that edits keep the tree in sync. The rebuild then runs in a fixed order: build the
        /// tree, number it, and size the grid. A null value leaves only the empty root, so the grid
        /// shows no tree rows.
        /// </summary>
        public DataTable DataTable
        {
            get
            {
                return m_DataTable;
            }
            set
            {
                if (m_DataTable != null)
                {
                    m_DataTable.RowChanging -= DataTable_RowChanging;
                    m_DataTable.RowChanged -= DataTable_RowChanged;
                    m_DataTable.RowDeleting -= DataTable_RowDeleting;
                    m_DataTable.TableClearing -= DataTable_TableClearing;
                }

                m_DataTable = value;

                if (m_DataTable != null)
                {
                    m_DataTable.RowChanging += DataTable_RowChanging;
                    m_DataTable.RowChanged += DataTable_RowChanged;
                    m_DataTable.RowDeleting += DataTable_RowDeleting;
                    m_DataTable.TableClearing += DataTable_TableClearing;
                }

                InitialUpdate();
                UpdateTreeIndex();
                UpdateRowsCount();
            }
        }

        // Root of tree
        private TreeNode m_Root = new TreeNode(0, -1, null);

        // Contains nodes mapped by ID 
        // Also it is lookup table for parent node by parent ID
        private Dictionary<int, TreeNode> m_NodesMap = new Dictionary<int, TreeNode>();

        // List of nodes
        private List<TreeNode> m_NodesList = new List<TreeNode>();
        
        // Draw tree lines between nodes
        public bool DrawLines { get; set; }

        // Express inner "ID"
        public int ItemID { get; set; }

        // Express inner "ParentID"
        public int ItemParentID { get; set; }

        // Express inner "Image"
        public int ItemImage { get; set; }

        // for internal needs
        public int TreeColumnIndex { get; set; }

        public bool EnableRowNumbering { get; set; }

        // false - straight list, without internal links
        // true - tree
        public bool EnableTreeMode { get; set; }

        // For supplying cell values
        public event TreeGridViewCellValueEventHandler CellValueNeededEx;

        // For actions "expand/collapse"
        public event TreeGridViewCancelEventHandler BeforeExpandCollapse;

        // For actions "expand/collapse"
        public event TreeGridViewCancelEventHandler AfterExpandCollapse;

        // Constructor of TreeGridView
        public TreeGridView()
        {
            // The -1 values mean "no column chosen". VirtualMode is turned on so that every cell
            // value goes through OnCellValueNeeded instead of being stored in the grid's rows.
            InitializeComponent();

            ItemID = -1;
            ItemParentID = -1;
            ItemImage = -1;

            TreeColumnIndex = -1;
            VirtualMode = true;

            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;

            DrawLines = true;
            EnableRowNumbering = false;
            EnableTreeMode = true;
        }

        // Returns TreeNode by index
        public TreeNode GetTreeNode(int rowIndex)
        {
            // rowIndex is a position in the visible list, not in the DataTable. Any index outside
            // it, including -1 for header cells, yields null.
            if (rowIndex < 0 || rowIndex >= m_NodesList.Count)
            {
                return null;
            }

            return m_NodesList[rowIndex];
        }

        // Returns TreeNode by user-ID
        public TreeNode GetTreeNodeByID(int id)
        {
            if (!m_NodesMap.ContainsKey(id))
            {
                return null;
            }

            return m_NodesMap[id];
        }

        // Returns index in DataTable
        public int GetTableIndex(int rowIndex)
        {
            TreeNode node = GetTreeNode(rowIndex);
            if (node == null)
            {
                return -1;
            }

            // Position of the node's DataRow in m_DataTable.Rows. This differs from the grid row
            // whenever rows are nested or collapsed, and it is -1 when rowIndex shows no node.
            return m_DataTable.Rows.IndexOf(node.Row);
        }

        // Returns TreeNode ID
        public int GetTreeNodeID(int rowIndex)
        {
            TreeNode node = GetTreeNode(rowIndex);
            if (node == null)
            {
                return -1;
            }

            return node.Id;
        }
        
        // Removes specified tree node (and delete row from DataTable)
        public void RemoveNode(TreeNode node, bool removeFromTable = true)
        {
            if (node == null)
            {
                return;
            }

            // Unlinks the node from its parent and from the ID map only. m_NodesList and the grid
            // row count are not touched here, so callers follow up with UpdateTreeIndex and
            // UpdateRowsCount, as DataTable_RowDeleting does.
            if (node.Parent != null)
            {
                node.Parent.Children.Remove(node);
            }

            m_NodesMap.Remove(node.Id);

            if (removeFromTable)
            {
                // Deleting the row raises RowDeleting on the table. When this runs from inside
                // DataTable_RowDeleting, m_LockDelete keeps that second event from being
                // processed.
                node.Row.Delete();
            }
        }

        // Expands specified tree node
        public void ExpandRow(int rowIndex)
        {
            TreeNode node = GetTreeNode(rowIndex);
            // Leaves and already expanded nodes are ignored. A BeforeExpandCollapse handler that
            // sets Cancel stops the expand before any state changes.
            if (node == null || !TreeNode.HasChildren(node))
            {
                return;
            }

            if (node.Expanded)
            {
                return;
            }

            if (!fireBeforeExpandCollapseEvent(node, TreeGridViewAction.Expand))
            {
                return;
            }

            node.Expanded = true;

            // The scroll bar is moved into a hidden container while the row count changes, then
            // put back.
            LockVerticalScrollBarUpdate(true);
            SuspendLayout();

            List<TreeNode> expandedChildrenList = new List<TreeNode>();
            GetNodeExpandedChildren(node, expandedChildrenList);
            // Visible descendants follow their node directly in pre-order, so they are inserted
            // right after rowIndex. UpdateRowsCount then rebuilds m_NodesList from m_Root, so the
            // final list always matches the Expanded flags.
            m_NodesList.InsertRange(rowIndex + 1, expandedChildrenList);

            UpdateRowsCount();

            LockVerticalScrollBarUpdate(false);
            ResumeLayout(true);

            fireAfterExpandCollapseEvent(node, TreeGridViewAction.Expand);
        }

        // Collapses specified tree node
        public void CollapseRow(int rowIndex)
        {
            TreeNode node = GetTreeNode(rowIndex);
            if (node == null || !TreeNode.HasChildren(node))
            {
                return;
            }

            if(!node.Expanded)
            {
                return;
            }

            if (!fireBeforeExpandCollapseEvent(node, TreeGridViewAction.Collapse))
            {
                return;
            }

            // The flag is cleared first. GetNodeExpandedChildren still counts this node's visible
            // descendants because it does not look at the flag of the node it is given. Example:
            // the node has children X (expanded, with 2 children) and Y (collapsed); the count is
            // 2 + 2 = 4, so rows rowIndex+1 to rowIndex+4 are removed.
            node.Expanded = false;

            LockVerticalScrollBarUpdate(true);
            SuspendLayout();

            int visibleChildrenCount = GetNodeExpandedChildren(node);
            m_NodesList.RemoveRange(rowIndex + 1, visibleChildrenCount);

            UpdateRowsCount();
            
            LockVerticalScrollBarUpdate(false);
            ResumeLayout(true);

            fireAfterExpandCollapseEvent(node, TreeGridViewAction.Collapse);
        }

        // Collapses or expands specified tree node (depends on its state)
        public void ToggleRow(int rowIndex)
        {
            TreeNode node = GetTreeNode(rowIndex);
            if (node == null)
            {
                return;
            }

            // Chooses expand or collapse from the node's current flag. The two called methods
            // recheck the node, so leaves are left alone.
            if (node.Expanded)
            {
                CollapseRow(rowIndex);
            }
            else
            {
                ExpandRow(rowIndex);
            }
        }

        // Expands all tree nodes
        public void ExpandAll()
        {
            LockVerticalScrollBarUpdate(true);
            SuspendLayout();

            // Marks m_Root and every node as expanded. No Before/After events are raised for these
            // nodes.
            ExpandChildren(m_Root, true);
            UpdateRowsCount();

            LockVerticalScrollBarUpdate(false);
            ResumeLayout(true);
        }

        // Expands the nodes whose level is below the given one and collapses the others, so the
        // grid shows levels 0..level (0 shows the top-level nodes only)
        public void ExpandToLevel(decimal level)
        {
            LockVerticalScrollBarUpdate(true);
            SuspendLayout();

            // Top-level nodes have Level 0, because the root is -1. Example: level 1 expands the
            // top-level nodes only, so the grid shows levels 0 and 1. Level 0 collapses everything
            // below the top. The root in the map (key 0) gets the flag too, but the visible-list
            // walk does not read the root's own flag.
            foreach (TreeNode node in m_NodesMap.Values)
            {
                node.Expanded = node.Level < level;
            }
            UpdateRowsCount();

            LockVerticalScrollBarUpdate(false);
            ResumeLayout(true);
        }

        // Returns the grid row index of the node with the user-ID, -1 when it is not shown
        public int GetTreeIndexByNodeID(int id)
        {
            TreeNode node = GetTreeNodeByID(id);
            if (node == null)
            {
                return -1;
            }

            // A linear search of the visible list. It is -1 both for unknown IDs and for nodes
            // hidden under a collapsed ancestor.
            return m_NodesList.IndexOf(node);
        }

        // Collapses all tree nodes
        public void CollapseAll()
        {
            LockVerticalScrollBarUpdate(true);
            SuspendLayout();

            ExpandChildren(m_Root, false);
            UpdateRowsCount();

            LockVerticalScrollBarUpdate(false);
            ResumeLayout(true);
        }

        protected bool fireBeforeExpandCollapseEvent(TreeNode node, TreeGridViewAction action)
        {
            // With no subscribers, the action always proceeds.
            if (BeforeExpandCollapse == null)
            {
                return true;
            }

            TreeGridViewCancelEventArgs args = new TreeGridViewCancelEventArgs(node.Id, false, action);

            BeforeExpandCollapse(this, args);

            // true means go ahead. ExpandRow and CollapseRow return early on false.
            return !args.Cancel;
        }

        protected bool fireAfterExpandCollapseEvent(TreeNode node, TreeGridViewAction action)
        {
            if (AfterExpandCollapse == null)
            {
                return true;
            }

            // Raises the same argument type as the Before event. The callers ignore the returned
            // value, so Cancel has no effect at this point.
            TreeGridViewCancelEventArgs args = new TreeGridViewCancelEventArgs(node.Id, false, action);

            AfterExpandCollapse(this, args);

            return !args.Cancel;
        }

        // Expands/collapses all children of specified node recursively
        protected void ExpandChildren(TreeNode node, bool expand)
        {
            // Recursive through tree
            if (node.Children.Count > 0)
            {
                // Children are marked before their parent (post-order). This marks every node in
                // the subtree, including the one passed in.
                foreach (TreeNode child in node.Children)
                {
                    ExpandChildren(child, expand);
                }
            }

            // NOT internal "OnExpanded" and "OnCollapsed" operation - ONLY mark node
            node.Expanded = expand;
        }

        // Called when the underlying window is created
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The hidden control becomes the temporary parent of the vertical scroll bar in
            // LockVerticalScrollBarUpdate. It is only created when tree mode is on at handle
            // creation.
            if (EnableTreeMode)
            {
                // Hide actual horizontal scrollbar
                m_HideScrollBarControl = new Control();
                m_HideScrollBarControl.Visible = false;
                m_HideScrollBarControl.Enabled = false;
                m_HideScrollBarControl.TabStop = false;

                Controls.Add(m_HideScrollBarControl);
            }
        }

        // Called when a TreeGridViewColumn has been added
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);

            // TreeColumnIndex is what switches OnCellValueNeeded and the row numbering to tree
            // lookups. A second TreeGridViewColumn throws.
            if (e.Column is TreeGridViewColumn)
            {
                if (TreeColumnIndex != -1)
                {
                    // Only one column with tree is supported
                    throw new NotSupportedException("Only one column with tree is supported in TreeGridView");
                }

                TreeColumnIndex = e.Column.Index;
            }
        }

        // Called to supply a cell with the data it needs to display
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            // The grid column index is also used as the DataTable column index, so grid columns
            // must line up with the table's columns.
            if (EnableTreeMode && TreeColumnIndex != -1)
            {
                // _node_ties DataTable row / TreeView node
                TreeNode node = GetTreeNode(e.RowIndex);
                
                // Stub
                if (node == null)
                {
                    base.OnCellValueNeeded(e);
                    return;
                }

                // Fire event of supplying value. Others can override this value.
                if (CellValueNeededEx != null)
                {
                    // A handler receives the DataTable row position and the node ID, not the grid
                    // row. If the row is no longer in the table (index -1), e.Value is left unset.
                    int tableIndex = m_DataTable.Rows.IndexOf(node.Row);
                    
                    if (tableIndex > -1)
                    {
                        TreeGridViewCellValueEventArgs args = new TreeGridViewCellValueEventArgs(e.ColumnIndex, tableIndex, node.Id);
                        CellValueNeededEx(this, args);

                        // Cancel means "use the table value", so a handler that only cares about
                        // some columns can set Cancel for the others.
                        if (!args.Cancel)
                        {
                            e.Value = args.Value;
                        }
                        else
                        {
                            e.Value = node.Row[e.ColumnIndex];
                        }
                    }
                }
                else
                {
                    e.Value = node.Row[e.ColumnIndex];
                }
            }
            else
            {
                base.OnCellValueNeeded(e);
            }
        }

        // Called after the row has been painted
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);

            if (!EnableRowNumbering)
            {
                return;
            }

            string strRowNumber = "";
            // Tree mode numbers rows by TreeIndex, the pre-order position among all nodes, so
            // collapsed nodes keep their number gaps. Example: A, A1, A2, B numbered 1 to 4; with
            // A collapsed the grid shows 1 and 4.
            if (EnableTreeMode && TreeColumnIndex != -1)
            {
                // "Tree mode" numbering
                TreeNode node = GetTreeNode(e.RowIndex);

                // Item number
                strRowNumber = (node.TreeIndex + 1).ToString();
            }
            else
            {
                strRowNumber = (e.RowIndex + 1).ToString();
            }

            // Align the content in the middle of the row 
            StringFormat centerFormat = new StringFormat();
            centerFormat.FormatFlags = StringFormatFlags.NoWrap;
            centerFormat.Alignment = StringAlignment.Center;
            centerFormat.LineAlignment = StringAlignment.Center;
            centerFormat.Trimming = StringTrimming.EllipsisCharacter;

            // The bounds of the row
            Rectangle bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height);

            // Draw text
            e.Graphics.DrawString(strRowNumber, this.Font, SystemBrushes.ControlText, bounds, centerFormat);
        }

        // Fills m_Root object and m_NodesMap object by copying items from DataTable
        // This function should be called when DataTable is set into TreeGridView
        private void InitialUpdate()
        {
            // Entry 0 maps to the root, so rows whose parent ID is 0 become top-level nodes.
            m_Root.Children.Clear();
            m_NodesMap.Clear();
            m_NodesMap[0] = m_Root;

            // Check if tree mode enabled
            if (!EnableTreeMode || m_DataTable == null)
            {
                return;
            }

            TreeNode parentNode = null;
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // The columns at indices ItemID and ItemParentID are unboxed straight to int.
                // Anything else stored there makes this cast throw.
                int itemId = (int)m_DataTable.Rows[i][ItemID];
                int itemParentId = (int)m_DataTable.Rows[i][ItemParentID];

                // Image
                Image img = null;
                if(ItemImage != -1)
                {
                    try
                    {
                        if (ItemImage < m_DataTable.Columns.Count)
                        {
                            // Any failure reading or decoding the image is swallowed, and the node
                            // simply has no image.
                            img = ByteArrayToImage((byte[])m_DataTable.Rows[i][ItemImage]);
                        }
                    }
                    catch{}
                }

                // Actual parent node
                if (!m_NodesMap.ContainsKey(itemParentId))
                {
                    parentNode = m_Root;
                }
                else
                {
                    parentNode = m_NodesMap[itemParentId];
                }

                TreeNode node = new TreeNode(itemId, parentNode.Level + 1, parentNode);
                // Image
                if (ItemImage != -1)
                {
                    node.Image = img;
                }

                
                node.Row = m_DataTable.Rows[i];
                parentNode.Children.Add(node);

                m_NodesMap[itemId] = node;
            }

            // Recomputes every Level from the root down.
            FixNodeLevel(m_Root);
        }

        // Updates tree indexes
        private void UpdateTreeIndex()
        {
            // "Tree-mode" indexes update
            List<TreeNode> allChildren = new List<TreeNode>();
            // Collects every node in pre-order, collapsed or not. The resulting indices number the
            // rows in OnRowPostPaint.
            GetNodeAllChildren(m_Root, allChildren);

            for (int i = 0; i < allChildren.Count; i++)
            {
                allChildren[i].TreeIndex = i;
            }
        }

        // Updates rows count to fit with expanded/collapsed nodes
        private void UpdateRowsCount()
        {
            // This function shouldn't be call if tree mode NOT enabled
            if (!EnableTreeMode)
            {
                return;
            }

            // Rebuild node list
            m_NodesList.Clear();
            // Rebuilds the visible list from the root, following only expanded branches. count is
            // the number of rows the grid must show.
            int count = GetNodeExpandedChildren(m_Root, m_NodesList);

            // A flat list bound through DataSource keeps its source's rows: .NET refuses to clear
            // a bound grid (the catch below), while Mono clears it and a collapse left it empty.
            if (DataSource != null)
            {
                return;
            }

            // For next usings whe need save Current cell and First Displayed cell
            int fdc_ColumnIndex = -1;
            int fdc_RowIndex = -1;
            if (FirstDisplayedCell != null)
            {
                fdc_ColumnIndex = FirstDisplayedCell.ColumnIndex;
                fdc_RowIndex = FirstDisplayedCell.RowIndex;
            }

            int cur_ColumnIndex = -1;
            int cur_RowIndex = -1;
            if (CurrentCell != null)
            {
                cur_ColumnIndex = CurrentCell.ColumnIndex;
                cur_RowIndex = CurrentCell.RowIndex;
            }

            // Reset row count
            // "Chrash" - if TreeGridView isn't attached to a Data Source AND allowed back color is transparent
            try
            {
                // Clearing and then setting RowCount makes the virtual grid ask for every value
                // again through OnCellValueNeeded. Exceptions here are discarded.
                Rows.Clear();
                RowCount = count;
            }
            catch {}

            // Set first displayed
            if (fdc_ColumnIndex != -1 && fdc_RowIndex != -1 && RowCount > 0)
            {
                // Restored positions are clamped to the last row. Example: current row 10 with
                // RowCount now 6 puts the current cell on row 5, keeping its column.
                FirstDisplayedCell = fdc_RowIndex < RowCount ? this[fdc_ColumnIndex, fdc_RowIndex] : this[fdc_ColumnIndex, RowCount - 1];
            }

            // Set current
            if (cur_ColumnIndex != -1 && cur_RowIndex != -1 && RowCount > 0)
            {
                CurrentCell = cur_RowIndex < RowCount ? this[cur_ColumnIndex, cur_RowIndex] : this[cur_ColumnIndex, RowCount - 1];
            }
        }

        // Fixes node level (for reorder indexes)
        private void FixNodeLevel(TreeNode node)
        {
            // The root has no parent and keeps Level -1. Each other node gets its parent's level
            // plus one, applied top-down so parents are always updated before their children.
            if (node.Parent != null)
            {
                node.Level = node.Parent.Level + 1;
            }

            for (int i = 0; i < node.Children.Count; i++)
            {
                FixNodeLevel(node.Children[i]);
            }
        }
        
        // Called when vertical scrollbar should be hide
        private Control m_HideScrollBarControl;
        /// <summary>
        /// true moves the vertical scroll bar into the hidden m_HideScrollBarControl, and false
        /// returns it to the grid. Calls come in true/false pairs around row-count changes.
        /// </summary>
        private void LockVerticalScrollBarUpdate(bool lockUpdate)
        {
            if(lockUpdate)
            {
                VerticalScrollBar.Parent = m_HideScrollBarControl;
            }
            else
            {
                VerticalScrollBar.Parent = this;
            }
        }

        // Returns the number of visible children for specified tree node
        private int GetNodeExpandedChildren(TreeNode node, List<TreeNode> children = null)
        {
            // Show children check
            if (!TreeNode.HasChildren(node))
            {
                return 0;
            }
            
            // Count all expanded nodes
            int count = node.Children.Count; // Children of this node

            if (children != null)
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    TreeNode child = node.Children[i];
                    children.Add(child);

                    if (child.Expanded)
                    {
                        count += GetNodeExpandedChildren(child, children);
                    }
                }
            }
            else
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    TreeNode child = node.Children[i];
                    if (child.Expanded)
                    {
                        count += GetNodeExpandedChildren(child, children);
                    }
                }
            }

            return count;
        }

        // Returns the number of all children for specified tree node
        private int GetNodeAllChildren(TreeNode node, List<TreeNode> children = null)
        {
            // Show children check
            if (!TreeNode.HasChildren(node))
            {
                return 0;
            }

            // Count all nodes
            int count = node.Children.Count; // Children of this node

            if (children != null)
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    TreeNode child = node.Children[i];
                    children.Add(child);
                    count += GetNodeAllChildren(child, children);
                }
            }
            else
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    TreeNode child = node.Children[i];
                    count += GetNodeAllChildren(child, children);
                }
            }

            return count;
        }

        // Returns the image by specified byte array
        private Image ByteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is left open: GDI+ needs the source stream to stay open for the lifetime
            // of an Image created from it.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            return Image.FromStream(ms);
        }

        private void DataTable_RowChanging(object sender, DataRowChangeEventArgs e)
        {
            // Runs before a row is added or changed, and any exception here reaches the code that
            // edited the table. Both ID cells must hold boxed int values.
            if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change)
            {
                if (e.Row[ItemID] == null || e.Row[ItemID].GetType() != typeof(int))
                {
                    throw new Exception("Incorrect item ID.");
                }

                if (e.Row[ItemParentID] == null || e.Row[ItemParentID].GetType() != typeof(int))
                {
                    throw new Exception("Incorrect item Parent ID.");
                }

                // Checking IDs
                int itemID = (int)e.Row[ItemID];
                object parentIdObj = e.Row[ItemParentID];
                // DBNull as the parent ID is treated as 0, the root.
                int itemParentID = parentIdObj == DBNull.Value ? 0 : (int)parentIdObj;

                switch (e.Action)
                {
                    case DataRowAction.Add:
                        {
                            // New rows need an ID not yet in the tree.
                            if (m_NodesMap.ContainsKey(itemID))
                            {
                                throw new Exception("Item with such ID already exists. ID should be unique.");
                            }
                            break;
                        }
                    case DataRowAction.Change:
                        {
                            if (itemID == itemParentID)
                            {
                                throw new Exception("Parent ID and ID cannot be the same.");
                            }

                            // A changed row may not name one of its own descendants as its parent.
                            TreeNode ancestor;
                            // Walks up from the proposed parent toward the root. Example: with 1 →
                            // 2 → 3 (3 deepest), setting row 1's parent to 3 visits 3, 2, 1 and
                            // throws when it reaches 1. A parent ID not in the map means the row
                            // would attach to the root, so there is nothing to check.
                            m_NodesMap.TryGetValue(itemParentID, out ancestor);
                            for (; ancestor != null && ancestor != m_Root; ancestor = ancestor.Parent)
                            {
                                if (ancestor.Id == itemID)
                                {
                                    throw new Exception("Parent ID cannot be the ID of a descendant.");
                                }
                            }
                            break;
                        }
                }
            }
        }

        private void DataTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Deletes are handled in DataTable_RowDeleting, and other actions such as Commit are
            // ignored.
            if (e.Action != DataRowAction.Add && e.Action != DataRowAction.Change)
            {
                return;
            }

            int itemID = (int)e.Row[ItemID];
            object parentIdObj = e.Row[ItemParentID];
            int itemParentID = parentIdObj == DBNull.Value ? 0 : (int)parentIdObj;

            TreeNode node = null;
            TreeNode parent = null;

            // An unknown parent ID falls back to the root, the same rule InitialUpdate uses.
            if (m_NodesMap.ContainsKey(itemParentID))
            {
                parent = m_NodesMap[itemParentID];
            }
            else
            {
                parent = m_Root;
            }

            // Process
            if (e.Action == DataRowAction.Add)
            {
                node = new TreeNode(itemID, parent.Level + 1, parent);
                node.Row = e.Row;
                parent.Children.Add(node);

                m_NodesMap[itemID] = node;

                // Every ancestor is expanded so the new row ends up in the visible list.
                TreeNode tmp = parent;
                while(tmp != m_Root)
                {
                    tmp.Expanded = true;
                    tmp = tmp.Parent;
                }

                // "Tree-mode" indexes update
                UpdateTreeIndex();

                // Rebuild node list
                UpdateRowsCount();

                // The current cell moves to the new row, keeping its column. If there is no
                // current cell, nothing moves.
                int index = m_NodesList.IndexOf(node);
                if (index > -1 && CurrentCell != null)
                {
                    // Make new row as current (always visible)
                    CurrentCell = this[CurrentCell.ColumnIndex, index];
                }
            }
            else if (e.Action == DataRowAction.Change)
            {
                m_NodesMap.TryGetValue(itemID, out node);
                if (node == null)
                {
                    throw new Exception("Item doesn't exist.");
                }

                // Only a change of parent rebuilds the tree. FixNodeLevel then updates the moved
                // node and its whole subtree. Otherwise only the visible row, if any, is repainted
                // with the new values.
                if (node.Id != itemParentID && node.Parent.Id != itemParentID)
                {
                    node.Parent.Children.Remove(node);
                    node.Parent = parent;
                    parent.Children.Add(node);
                    FixNodeLevel(node);

                    // "Tree-mode" indexes update
                    UpdateTreeIndex();

                    // Rebuild node list
                    UpdateRowsCount();
                }
                else
                {
                    // TreeNode.Level doesn't change. Just refresh row.
                    int index = m_NodesList.IndexOf(node);
                    if (index > -1)
                    {
                        InvalidateRow(index);
                    }
                }
            }
        }

        /// <summary>
        /// Set while descendants are deleted so the RowDeleting events those deletions raise are
        /// ignored.
        /// </summary>
        private bool m_LockDelete = false;
        private void DataTable_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            if (m_LockDelete)
            {
                return;
            }

            // Rows whose ID has no node do not affect the tree.
            int itemId = (int)e.Row[ItemID];
            TreeNode node;
            m_NodesMap.TryGetValue(itemId, out node);
            if (node == null)
            {
                return;
            }

            // Remove all children
            List<TreeNode> children = new List<TreeNode>();
            // All descendants are collected first, then their rows are deleted. Each RemoveNode
            // also unlinks it from its own parent and from the map.
            if (GetNodeAllChildren(node, children) > 0)
            {
                m_LockDelete = true;
                for (int i = 0; i < children.Count; i++)
                {
                    RemoveNode(children[i], true);
                }
                m_LockDelete = false;
            }

            // Parent node (node.Parent can be null)
            RemoveNode(node, false);

            // "Tree-mode" indexes update
            UpdateTreeIndex();

            // Rebuild node list
            UpdateRowsCount();
        }

        /// <summary>
        /// Resets the tree to the bare root with entry 0 and resizes the grid. TreeIndex values and
        /// node objects are not touched.
        /// </summary>
        private void DataTable_TableClearing(object sender, DataTableClearEventArgs e)
        {
            m_Root.Children.Clear();
            m_NodesMap.Clear();
            m_NodesMap[0] = m_Root;

            // Rebuild node list
            UpdateRowsCount();
        }

        // Component default implementation
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Standard component disposal: owned components are released only on an explicit Dispose,
        /// then the grid itself is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Component default implementation
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
