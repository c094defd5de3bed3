/*
 * Bundles an ID string, an OK flag and a DataTable into event data for handlers matching the
 * delegate below; the constructor sets all three values once, and the getter-only properties
 * expose them.
 */
using System;

namespace JaldaDor
{
    public delegate void GetItemsMinimumStockItemsIDEventHandler(object sender, GetItemsMinimumStockItemsIDEventArgs e);
    public class GetItemsMinimumStockItemsIDEventArgs : EventArgs
    {
        private string _IDs;
        private bool _OKClicked;
        private System.Data.DataTable _ItemsMinimumStock;
        /// <summary>
        /// Arguments are stored as given without checks, so a null passed here comes back unchanged
        /// from the matching property.
        /// </summary>
        public GetItemsMinimumStockItemsIDEventArgs(string IDs, bool OKClicked, System.Data.DataTable ItemsMinimumStock)
        {
            _IDs = IDs;
            _OKClicked = OKClicked;
            _ItemsMinimumStock = ItemsMinimumStock;
        }
        public string IDValues
        {
            get { return _IDs; }
        }
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
        public System.Data.DataTable ItemsMinimumStock
        {
            get { return _ItemsMinimumStock; }
        }
    }
}
