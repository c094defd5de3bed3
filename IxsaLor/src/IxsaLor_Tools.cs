/*
 * Inserts a new node into a tree kept as flat DataTable rows, where each row carries ID, ParentID,
 * Level and SequenceNumber values. InsertRows finds the reference row through the ORIS tools
 * helper and takes a fresh ID from GetMaxID. It then calls IncreaseSequenceNumber to open a gap in
 * the sequence before adding the row. The table is passed by ref because each successful insert
 * replaces the caller's table with a new copy sorted by Level, then SequenceNumber.
 */
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.OleDb;

namespace IxsaLor
{
    public class IxsaLor_Tools
    {
        public int InsertRows(ref DataTable pDataTable, int CurrentID, bool InsertSun = false, bool IsRoot = true,
                                string VariableName = "", string VBSCommand = "", bool SetLastSun = false)
        {
            // A zero CurrentID adds a row with ID 1 at parent, level and sequence 0 and returns 1,
            // without looking at existing rows.
            if (CurrentID == 0)
            {
                pDataTable.Rows.Add(new object[] { VariableName, VBSCommand, "", "", 1, 0, 0, 0, 0, 0 });
                pDataTable.AcceptChanges();
                pDataTable.DefaultView.Sort = "[Level],[SequenceNumber]";
                // ToTable builds a new DataTable, so through ref the caller's variable now points
                // at the sorted copy, not at the table that was passed in.
                pDataTable = pDataTable.DefaultView.ToTable();
                return 1;
            }

            int pRowIndex = MyORIS_Tools.FindInDataTable(pDataTable, "ID", CurrentID.ToString(), 0);

            // Returning 0 signals that CurrentID was not found; a successful insert never returns
            // 0, because new IDs are at least 1.
            if (pRowIndex == -1)
            {
                return 0;
            }

            DataRow pDataRow = pDataTable.Rows[pRowIndex];


            int MaxID = GetMaxID(ref pDataTable) + 1;
            int InsertedRecordID = MaxID;           
            // By default the new row is a sibling and copies the current row's parent and level;
            // IsRoot moves it to parent 0, level 0.
            int NextParentID = (int)pDataRow["ParentID"];
            if (IsRoot)
            {
                NextParentID = 0;
            }

            int NextLevel = (int)pDataRow["Level"];
            if (IsRoot)
            {
                NextLevel = 0;
            }

            int NextSequenceNumber = (int)pDataRow["SequenceNumber"];
            // InsertSun makes the row a child of the current row, one level deeper, and overrides
            // IsRoot.
            if (InsertSun)
            {
                NextParentID = (int)pDataRow["ID"];
                NextLevel = (int)pDataRow["Level"] + 1;

                // With SetLastSun the sequence number becomes the highest among the current row
                // and its direct children, so the child lands after them; deeper descendants are
                // not examined.
                if (SetLastSun)
                {
                    NextSequenceNumber = (int)pDataRow["SequenceNumber"];
                    DataRow[] rows = pDataTable.Select("[ParentID]='" + CurrentID + "'");
                    foreach (DataRow row in rows)
                    {
                        if (NextSequenceNumber < (int)row["SequenceNumber"])
                        {
                            NextSequenceNumber = (int)row["SequenceNumber"];
                        }
                    }
                }
            }

            // Every row above NextSequenceNumber moves up by one, whatever its parent, which frees
            // NextSequenceNumber + 1 for the new row. Example: current at 3, rows 4 and 5 become 5
            // and 6, and the new row gets 4.
            IncreaseSequenceNumber(ref pDataTable, NextSequenceNumber);
            NextSequenceNumber++;

            pDataTable.Rows.Add(new object[] { VariableName, VBSCommand, "", "", MaxID, NextParentID, NextLevel, NextSequenceNumber, 0, false });
            pDataTable.AcceptChanges();
            pDataTable.DefaultView.Sort = "[Level],[SequenceNumber]";
            pDataTable = pDataTable.DefaultView.ToTable();
            return InsertedRecordID;
        }

        /// <summary>
        /// The scan starts at 0, so an empty table gives 0 and IDs 1, 4, 2 give 4, making the next
        /// insert's ID 5.
        /// </summary>
        private int GetMaxID(ref DataTable pDataTable)
        {
            if (pDataTable.Rows.Count == 0)
            {
                return 0;
            }

            int Result = 0;

            foreach (DataRow RowObject in pDataTable.Rows)
            {
                if (Result < (int)RowObject["ID"])
                {
                    Result = (int)RowObject["ID"];
                }
            }

            return Result;
        }

        private void IncreaseSequenceNumber(ref DataTable pDataTable, int CurrentSequenceNumber)
        {
            foreach (DataRow row in pDataTable.Rows)
            {
                if ((int)row["SequenceNumber"] > CurrentSequenceNumber)
                {
                    row["SequenceNumber"] = (int)row["SequenceNumber"] + 1;
                }
            }
        }

        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
    }
}
