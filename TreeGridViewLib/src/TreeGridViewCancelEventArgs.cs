using System;
using System.ComponentModel;

namespace TreeGridViewLib
{
    // The enumeration constants should be used to indicate which action is about to occur
    public enum TreeGridViewAction
    {
        /// <summary>
        /// ExpandAll and CollapseAll raise no event with either value.
        /// </summary>
        Collapse = 0x01,
        Expand   = 0x02
    }

    // Delegate used to define within the TreeGridViewCancelEventArgs
    public delegate void TreeGridViewCancelEventHandler(object sender, TreeGridViewCancelEventArgs e);

    // Provides data for the BeforeExpandCollapse and AfterExpandCollapse events defined by a TreeGrid control.
    public class TreeGridViewCancelEventArgs : CancelEventArgs
    {
        // Specifies the node to which the event applies
        private int m_NodeID;
        /// <summary>
        /// The item ID from the table's ID column, not a grid row index.
        /// </summary>
        public int NodeID
        {
            get
            {
                return m_NodeID;
            }
        }

        // Gets which type of the action that the event handler received
        private TreeGridViewAction m_Action;
        public TreeGridViewAction Action
        {
            get
            {
                return m_Action;
            }
        }

        // Initializes a new instance of the TreeGridViewCancelEventArgs class
        public TreeGridViewCancelEventArgs(int nodeID, bool cancel, TreeGridViewAction action) : base(cancel)
        {
            // The same type serves BeforeExpandCollapse and AfterExpandCollapse. Cancel only
            // matters in BeforeExpandCollapse.
            m_NodeID = nodeID;
            m_Action = action;
        }
    }
}
