/*
 * Holds small helper types for the copy form: a delegate type that takes a DataTable, connection
 * settings, and a chain that walks stock-unit conversions. Chain reads rows linking each unit to a
 * destination unit and keeps them in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DataLocal;
using SchemaMapping;
using GlobalSet;
using DirectoryInfo;
using DataRetrieving;
using ExecuteQuery;
using ExecuteProcedure;
using Message;
using ConvertToTable;
using DataSaving;
using SettingBookInfoLocal;
using ManagingDocument;
using DataProcessing;
using VersionInfoLocal;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        private delegate void SpecialActions(System.Data.DataTable table);
    }

    internal class ConnectionData
    {
        public string ConnectionString { get; set; }
        public int CommandTimeout { get; set; }
    }

    internal class Chain
    {
        private void AddRing(int stockUnitId, int measure)
        {
            _chain.Add(new KeyValuePair<int, int>(stockUnitId, measure));
        }

        public int IndexOf(int stockUnitId)
        {
            // Returns the position of the first ring for this unit, or -1 when the unit is not in
            // the chain.
            return _chain.FindIndex(str => str.Key == stockUnitId);
        }
        public KeyValuePair<int, int> this[int index] => _chain[index];

        public int Count()
        {
            return _chain.Count;
        }

        /// <summary>
        /// Follows DestStockUnitID links from the starting unit: rows 5→3 (Measure 10) and 3→1
        /// (Measure 12), starting at 5, give (5,10), (3,12), (1,0).
        /// </summary>
        public Chain GenerateChain(DataTable table, int maxVolumeId)
        {
            while (table.Select("StockUnitsID = " + maxVolumeId).Count() > 0)
            {
                var id = Int32.Parse(table.Select("StockUnitsID = " + maxVolumeId)[0]["DestStockUnitID"].ToString());
                var measure = Int32.Parse(table.Select("StockUnitsID = " + maxVolumeId)[0]["Measure"].ToString());
                AddRing(maxVolumeId, measure);
                maxVolumeId = id;
            }
            // The unit with no outgoing row ends the chain, so it gets measure 0.
            AddRing(maxVolumeId, 0);
            return this;
        }

        /// <summary>
        /// Rings are appended in walk order, and GenerateChain adds to any rings already present.
        /// </summary>
        private List<KeyValuePair<int, int>> _chain = new List<KeyValuePair<int, int>>();
    }
}
