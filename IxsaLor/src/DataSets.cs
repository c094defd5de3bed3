/*
 * Keeps named DataSets in LocalDS, keeps MacroDS as the source of tables to copy, and keeps
 * TMPDataset as a staging slot. Lookups scan LocalDS for an exact, case-sensitive DataSetName, so
 * names act as keys. A dataset is staged through the Dataset setter, and SetDataSetName then files
 * it under a name, either replacing a same-named entry or appending one. AddTable copies a table
 * by name from MacroDS into a named local dataset. Dispose empties and disposes every held
 * dataset. Most methods swallow exceptions and report failure as false, "", 0 or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using OA_BusinessObject;
using OA_InterfaceOptions;

namespace IxsaLor
{
    [ComVisible(true)]
    public class DataSets
    {
        /// <summary>
        /// Source of the tables that AddTable copies by name. This class only reads it and disposes
        /// it.
        /// </summary>
        public DataSet MacroDS = new DataSet();
        /// <summary>
        /// Grows one slot at a time through Array.Resize. Null means no dataset has been added yet.
        /// </summary>
        public DataSet[] LocalDS;
        /// <summary>
        /// Set by the Dataset setter and filed into LocalDS by SetDataSetName. After that, the same
        /// object is referenced from both places.
        /// </summary>
        DataSet TMPDataset;

        public void Dispose()
        {
            // Calls Dispose(true) so all held datasets are released.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each dataset loses its relations, constraints, rows and tables before it is disposed.
        /// Each field is then set to null, so a second call finds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (MacroDS != null)
                {
                    RemoveTableAndConstraintsFromDataset(MacroDS);
                    MacroDS.Dispose();
                    MacroDS = null;
                }

                if (LocalDS != null)
                {
                    // Works backward, so the most recently added dataset is released first.
                    for (int i = LocalDS.Length - 1; i >= 0; i--)
                    {
                        RemoveTableAndConstraintsFromDataset(LocalDS[i]);
                        LocalDS[i].Dispose();
                        LocalDS[i] = null;
                    }
                    LocalDS = null;
                }

                if (TMPDataset != null)
                {
                    RemoveTableAndConstraintsFromDataset(TMPDataset);
                    TMPDataset.Dispose();
                    TMPDataset = null;
                }
            }
        }

        /// <summary>
        /// Runs three backward passes. Relations and constraints go first so that clearing rows and
        /// removing tables are not blocked by key rules. Rows are cleared next, and then tables are
        /// removed by name.
        /// </summary>
        void RemoveTableAndConstraintsFromDataset(DataSet pDataSet)
        {
            for (int i = pDataSet.Tables.Count - 1; i >= 0; i--)
            {
                RemoveTableConstraints(pDataSet.Tables[i]);
            }

            for (int i = pDataSet.Tables.Count - 1; i >= 0; i--)
            {
                pDataSet.Tables[i].Clear();
            }

            for (int i = pDataSet.Tables.Count - 1; i >= 0; i--)
            {
                string TMPTableName = pDataSet.Tables[i].TableName;
                // A removal that fails is ignored, and that table stays in the dataset.
                try
                {
                    pDataSet.Tables.Remove(TMPTableName);
                }
                catch
                {
                }
            }
        }

        void RemoveTableConstraints(DataTable pDataTable)
        {
            // A table with no constraints returns here, so its relations are not cleared by this
            // method.
            if (pDataTable.Constraints.Count == 0)
                return;

            try
            {
                // Relations are cleared before constraints because a constraint that backs a
                // relation cannot be removed while the relation exists. Any exception leaves
                // whatever remains in place.
                pDataTable.ChildRelations.Clear();
                pDataTable.ParentRelations.Clear();
                pDataTable.Constraints.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Write-only property that stages a dataset for SetDataSetName. A null value keeps the
        /// dataset that is already staged.
        /// </summary>
        public DataSet Dataset//for internal intereface
        {
            set 
            {
                if (value == null)
                    return;

                try
                {
                    TMPDataset = null;
                    TMPDataset = value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Files the staged dataset under pDataSetName and renames the staged object itself. The
        /// first call creates a one-slot array, a matching name overwrites that slot, and otherwise
        /// the array grows by one. For example, with A and B held, SetDataSetName("C") resizes the
        /// array to 3 and stores the dataset at index 2. Errors are swallowed.
        /// </summary>
        public void SetDataSetName(string pDataSetName)//for internal interf.
        {
            try
            {
                if (LocalDS == null)
                {
                    LocalDS = new DataSet[1];
                    LocalDS[0] = TMPDataset;
                    LocalDS[0].DataSetName = pDataSetName;
                    return;
                }
                else
                {
                    for (int k = 0; k <= LocalDS.Length - 1; k++)
                    {
                        if (LocalDS[k].DataSetName == pDataSetName)
                        {
                            LocalDS[k] = null;
                            LocalDS[k] = TMPDataset;
                            LocalDS[k].DataSetName = pDataSetName;
                            return;
                        }
                    }
                    Array.Resize(ref LocalDS, LocalDS.Length + 1);
                    LocalDS[LocalDS.Length - 1] = TMPDataset;
                    LocalDS[LocalDS.Length - 1].DataSetName = pDataSetName;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends a new empty dataset named DataSetName. If that name already exists, the existing
        /// dataset is emptied and kept, and the method returns true. It returns false when an
        /// exception is caught.
        /// </summary>
        public bool AddNewDataSet(string DataSetName)
        {
            bool MyResult = true;            
            try
            {                
                if (LocalDS == null)
                {
                    LocalDS = new DataSet[1];
                }
                else
                {
                    if (ExistsDataSetName(DataSetName))
                    {
                        //free existing table and constraints if exists
                        for (int k = 0; k <= LocalDS.Length - 1; k++)
                        {
                            if (LocalDS[k].DataSetName == DataSetName)
                            {
                                RemoveTableAndConstraintsFromDataset(LocalDS[k]);
                                return true;
                            }
                        }

                        return false;
                    }
                    else
                    {
                        Array.Resize(ref LocalDS, LocalDS.Length + 1);
                    }
                }
                    
                // Fills the last slot, which is either the only slot of a new array or the slot
                // just added by Array.Resize.
                LocalDS[LocalDS.Length - 1] = new DataSet(DataSetName);
            }
            catch (Exception ex)
            {
                string MyError = ex.Message;
                MyResult = false;
            }
            return MyResult;
        }

        /// <summary>
        /// Requires LocalDS to be non-null, since the loop reads its Length.
        /// </summary>
        bool ExistsDataSetName(string DataSetName)
        {
            for (int k = 0; k <= LocalDS.Length - 1; k++)
            {
                if (LocalDS[k].DataSetName == DataSetName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a zero-based index, unlike DatasetName, which takes a one-based one. Returns -1
        /// when the name is absent.
        /// </summary>
        public int DatasetIndex(string DataSetName)
        {
            for (int k = 0; k <= LocalDS.Length - 1; k++)
            {
                if (LocalDS[k].DataSetName == DataSetName)
                    return k;
            }

            return -1;
        }

        /// <summary>
        /// Returns the stored object rather than a copy, so the caller's changes appear in LocalDS.
        /// </summary>
        public DataSet GetDataset(string DataSetName)
        {
            for (int k = 0; k <= LocalDS.Length - 1; k++)
            {
                if (LocalDS[k].DataSetName == DataSetName)
                    return LocalDS[k];
            }
            return null;
        }

        /// <summary>
        /// Returns 0 before any dataset exists, because reading the null array throws and the
        /// exception is swallowed.
        /// </summary>
        public int DatasetCount()
        {
            try
            {
                return LocalDS.Length;
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Index is one-based: DatasetName(1) reads LocalDS[0]. An out-of-range index yields an
        /// empty string.
        /// </summary>
        public string DatasetName(int Index)
        {
            try
            {
                return LocalDS[Index - 1].DataSetName;
            }
            catch
            {
            }
            return "";
        }

        public void Separator0()
        {
        }

        /// <summary>
        /// Replaces any same-named table in the named dataset with a copy of the MacroDS table. The
        /// old table is removed before MacroDS is checked, so if the source is missing the method
        /// returns false and the dataset is left without that table.
        /// </summary>
        public bool AddTable(string DataSetName, string TableName)
        {
            for (int i = 0; i <= LocalDS.Length - 1; i++)
            {
                if (LocalDS[i].DataSetName == DataSetName)
                {
                    //FIRST remove the table in local dataset if exists
                    for (int j = 0; j <= LocalDS[i].Tables.Count - 1; j++)
                    {
                        if (LocalDS[i].Tables[j].TableName == TableName)
                        {
                            RemoveTableConstraints(LocalDS[i].Tables[j]);
                            try
                            {
                                LocalDS[i].Tables.Remove(TableName);
                            }
                            catch(Exception ex)
                            {
                                string MyError = ex.Message;
                                return false;
                            }
                        }
                    }

                    try
                    {
                        int TableIndex = GetMacroDSTableIndexByName(TableName);
                        if (TableIndex == -1)
                            return false;
                        // Copy gives the local dataset its own table with schema and rows, because
                        // a DataTable can belong to only one DataSet.
                        LocalDS[i].Tables.Add(MacroDS.Tables[TableIndex].Copy());
                    }
                    catch (Exception ex)
                    {
                        string MyError = ex.Message;
                        return false;
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the zero-based index of the first MacroDS table with exactly this name, or -1.
        /// </summary>
        int GetMacroDSTableIndexByName(string TableName)
        {         
            for (int k = 0; k <= MacroDS.Tables.Count - 1; k++)
            {
                if (MacroDS.Tables[k].TableName == TableName)
                    return k;
            }

            return -1;
        }

        /// <summary>
        /// Returns a detached copy renamed TMPDataTable, so the caller can change it without
        /// touching the stored table. Returns null when the dataset or table is absent or copying
        /// fails.
        /// </summary>
        public DataTable GetDataTable(string DataSetName, string TableNameInDataset)
        {
            for (int i = 0; i <= LocalDS.Length - 1; i++)
            {
                if (LocalDS[i].DataSetName == DataSetName)
                {
                    try
                    {
                        for (int j = 0; j <= LocalDS[i].Tables.Count - 1; j++)
                        {
                            if (LocalDS[i].Tables[j].TableName == TableNameInDataset)
                            {
                                DataTable TableToAdd = LocalDS[i].Tables[j].Copy();
                                TableToAdd.TableName = "TMPDataTable";
                                return TableToAdd.Copy();
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        string MyError = ex.Message;
                    }
                    // Only the first dataset with the matching name is searched.
                    break;
                }
            }
            return null;
        }   

        /// <summary>
        /// Returns true when the dataset exists, whether or not the table was present. Returns
        /// false when the dataset is missing or Remove throws.
        /// </summary>
        public bool RemoveTable(string DataSetName, string TableName)
        {
            for (int i = 0; i <= LocalDS.Length - 1; i++)
            {
                if (LocalDS[i].DataSetName == DataSetName)
                {
                    for (int j = 0; j <= LocalDS[i].Tables.Count - 1; j++)
                    {
                        if (LocalDS[i].Tables[j].TableName == TableName)
                        {
                            RemoveTableConstraints(LocalDS[i].Tables[j]);
                            try
                            {
                                LocalDS[i].Tables.Remove(TableName);
                                return true;
                            }
                            catch (Exception ex)
                            {
                                string MyError = ex.Message;
                                return false;
                            }
                        }
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Index is one-based. An out-of-range index moves on to any later dataset with the same
        /// name, and the method finally returns an empty string.
        /// </summary>
        public string GetTableName(string DataSetName, int Index)
        {
            string TMPName;
            for (int i = 0; i <= LocalDS.Length - 1; i++)
            {
                if (LocalDS[i].DataSetName == DataSetName)
                {
                    try
                    {
                        TMPName = LocalDS[i].Tables[Index - 1].TableName;
                    }
                    catch
                    {
                        continue;
                    }
                    return TMPName;
                }
            }

            return "";
        }

        /// <summary>
        /// Counts the tables of the first dataset with that name. Returns 0 when the name is
        /// missing or LocalDS is null.
        /// </summary>
        public int TableCount(string DataSetName)
        {
            try
            {
               for (int i = 0; i <= LocalDS.Length - 1; i++)
               {
                   if (LocalDS[i].DataSetName == DataSetName)
                   {
                       return LocalDS[i].Tables.Count;
                   }
               }
            }
            catch
            {
            }
            return 0;
        }

    }
}
