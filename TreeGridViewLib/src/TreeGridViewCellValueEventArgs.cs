using System;
using System.Windows.Forms;

namespace TreeGridViewLib
{
    // Delegate used to define within the TreeGridViewCellValueEventArgs
    public delegate void TreeGridViewCellValueEventHandler(object sender, TreeGridViewCellValueEventArgs e);

    // Provides data for the CellValueNeededEx event defined by a TreeGrid control. From base, provides data for the CellValueNeeded event of a DataGridView control.
    public class TreeGridViewCellValueEventArgs : DataGridViewCellValueEventArgs
    {
        // Gets or sets the ID of the item represented in a particular cell.
        public int Id { get; set; }

        // If true, the value from the DataTable row is used instead of Value.
        public bool Cancel { get; set; }

        // Initializes a new instance of the TreeGridViewCellValueEventArgs class
        public TreeGridViewCellValueEventArgs(int columnIndex, int rowIndex, int id) : base(columnIndex, rowIndex)
        {
            // The row index handed to the base is the DataTable row index the grid supplies, not
            // the grid row.
            Id = id;
            Cancel = false;
        }

        // Initializes a new instance of the TreeGridViewCellValueEventArgs class
        public TreeGridViewCellValueEventArgs(int columnIndex, int rowIndex, int id, bool cancel) : base(columnIndex, rowIndex)
        {
            Id = id;
            Cancel = cancel;
        }
    }
}
