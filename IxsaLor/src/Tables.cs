/*
 * Holds a DataSet of named tables that COM-visible script code reads and edits through string
 * names and 1-based table, column and row numbers. Most failures come back as false, 0, an empty
 * string or a typed default instead of an exception. Table 0 serves as the variables table once
 * CreateDataTable("Variables") has given it Name, Value and VarType columns. SaveVariableValue
 * writes into that table and into the Result column of SourceCodeDT, then activates MyFormMacro
 * and raises ScriptDebugEvent so a debugger can stop the script. The Table setter and SetTableName
 * work as a pair to bring in an outside DataTable under a chosen name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;
namespace IxsaLor
{
  [ComVisible(true)]
	public class Tables
	{
		/// <summary>
		/// The set that every method reads by name or position; Dispose empties it and sets it to
		/// null.
		/// </summary>
		public DataSet DS = new DataSet();
    public FormMacro MyFormMacro = null;
    /// <summary>
    /// Source listing whose rows have Variable and Result columns; SaveVariableValue copies a
    /// variable's new value into each row naming it, and ClearVariables blanks every Result.
    /// </summary>
    public DataTable SourceCodeDT;
    /// <summary>
    /// Set to empty by CreateDataTable and filled through ErrorHendling.
    /// </summary>
    public string ErrorNumber;
    public string ErrorMessage;
    public bool DebugMode;
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Clears every table's rows, removes the tables by name from the last one back, then disposes
    /// the set; SourceCodeDT is only emptied and dropped, not disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Освободить управляемые ресурсы
        if (DS != null)
        {
          for (int i = DS.Tables.Count - 1; i >= 0; i--)
            DS.Tables[i].Clear();
          for (int i = DS.Tables.Count - 1; i >= 0; i--)
          {
            string TableName = DS.Tables[i].TableName;
            DS.Tables.Remove(TableName);
          }
          DS.Dispose();
          DS = null;
        }
        if (SourceCodeDT != null)
        {
          SourceCodeDT.Clear();
          SourceCodeDT = null;
        }
      }
    }

    public event ScriptDebugEventHandler ScriptDebugEvent;

    /// <summary>
    /// Calls the subscribers directly; SaveVariableValue checks that there is at least one before
    /// calling it.
    /// </summary>
    protected virtual void OnScriptDebug(ScriptDebugArgs e)
    {
      ScriptDebugEvent(this, e);
    }
    /// <summary>
    /// Builds the set from a comma-separated list on the first call and resets it on later calls.
    /// For "Variables" on an empty set, the one new table gets Name, Value and VarType columns. On
    /// later calls only table 0 is emptied, and for "Variables" every table past index 1 is removed
    /// so tables 0 and 1 stay; the list itself is then ignored.
    /// </summary>
    public void CreateDataTable(string TablesNames)
    {
      ErrorNumber = "";
      ErrorMessage = "";
      if (DS.Tables.Count == 0)
      {
        // Names are not trimmed, so "A, B" yields tables "A" and " B".
        string[] TabNamesArr = TablesNames.Split(',');
        for (int i = 0; i < TabNamesArr.Length; i++)
        {
          DS.Tables.Add(TabNamesArr[i]);
        }
        if (TablesNames == "Variables")
          if (DS.Tables[0].Columns.Count == 0)
          {
            DS.Tables[0].Columns.Add("Name", typeof(string));
            DS.Tables[0].Columns.Add("Value", typeof(string));
            DS.Tables[0].Columns.Add("VarType", typeof(int));
          }
      }
      else
      {
        if (TablesNames == "Variables")
          for (int i = DS.Tables.Count - 1; i > 1; i--)
            DS.Tables.Remove(DS.Tables[i].TableName);
        // Rows added since the last AcceptChanges vanish on Delete, while others stay in the
        // collection marked Deleted, which FindInTable skips.
        for (int i = DS.Tables[0].Rows.Count - 1; i >= 0; i--)
        {
          DS.Tables[0].Rows[i].Delete();
        }
      }
    }


    /// <summary>
    /// Returns false instead of throwing, for example when the name is already taken in the set.
    /// </summary>
    public bool AddTable(string TablesName)
    {
      try
      {
        DS.Tables.Add(TablesName);
      }
      catch (Exception ex)
      {
        string x = ex.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// The variables table is refused by name; any other failure, such as an unknown name, also
    /// yields false.
    /// </summary>
    public bool RemoveTable(string TablesName)
    {
      try
      {
        if (TablesName == "Variables")
          return false;
        else DS.Tables.Remove(TablesName);
      }
      catch (Exception ex)
      {
        string x = ex.Message;
        return false;
      }
      return true;
    }

    /// <Summary>
    /// Создаем таблицу только со структурой пустую 
    /// </Summary>
    private void MakeClone(string SourceTablesName, string DestinationTableName, bool CreateDestinationTable = false)
    {
      if (CreateDestinationTable)
      {
        DS.Tables.Add(DestinationTableName);
      }
      foreach (DataColumn dc in DS.Tables[SourceTablesName].Columns)
      {

        try
        {
          DS.Tables[DestinationTableName].Columns.Add(dc.ColumnName, dc.DataType);
        }
        catch
        {
        }
      }
    }

    /// <Summary>
    /// -1 копирует только структуру пустую
    /// 0 копирует все записи 
    /// </Summary>
    public bool CopyTable(string SourceTablesName, string DestinationTableName, string RecordNumber = "0", bool CreateDestinationTable = true)
    {
      if (CreateDestinationTable)
        try
        {
          DS.Tables.Remove(DestinationTableName);
        }
        catch { }
      try
      {
        //создаем клон 
        if (RecordNumber == "-1")
        {
          MakeClone(SourceTablesName, DestinationTableName, CreateDestinationTable);
          //выходим
          return true;
        }
        else
          if (RecordNumber == "0")
        {
          MakeClone(SourceTablesName, DestinationTableName, CreateDestinationTable);
          for (int i = 0; i < DS.Tables[SourceTablesName].Rows.Count; i++)
          {
            // An empty row is appended and then overwritten from the source's ItemArray; if that
            // copy fails the empty row stays.
            DS.Tables[DestinationTableName].Rows.Add(new object[] { });
            int DestintRow = DS.Tables[DestinationTableName].Rows.Count - 1;
            try
            {
              DS.Tables[DestinationTableName].Rows[DestintRow].ItemArray = DS.Tables[SourceTablesName].Rows[i].ItemArray;
            }
            catch { }
          }
          return true;
        }
        MakeClone(SourceTablesName, DestinationTableName, CreateDestinationTable);
        // For "1,3,9" on a five-row source, rows at indexes 0 and 2 are copied and 9 is skipped as
        // out of range; entries that fail to parse stay -1 and are skipped too.
        string[] SourceRows = RecordNumber.Split(',');
        for (int i = 0; i < SourceRows.Length; i++)
        {
          int SourceRow = -1;
          try
          {
            SourceRow = int.Parse(SourceRows[i]) - 1;
          }
          catch { };
          if (SourceRow < 0 || SourceRow >= DS.Tables[SourceTablesName].Rows.Count)
          {
            continue;
          }
          DS.Tables[DestinationTableName].Rows.Add(new object[] { });
          int DestintRow = DS.Tables[DestinationTableName].Rows.Count - 1;
          try
          {
            DS.Tables[DestinationTableName].Rows[DestintRow].ItemArray = DS.Tables[SourceTablesName].Rows[SourceRow].ItemArray;
          }
          catch { }
        }
        return true;
      }
      catch (Exception ex)
      {
        string x = ex.Message;
        return false;
      }
    }

    /// <Summary>
    /// Возвращает количество таблиц в наборе
    /// </Summary>
    public int TableCount()
    {
      try
      {
        return DS.Tables.Count;
      }
      catch (Exception ex)
      {
        string x = ex.Message;
      }
      return 0;
    }

    /// <summary>
    /// Index is 1-based, so 1 gives the first table; a number out of range gives an empty string.
    /// </summary>
    public string GetTableName(int Index)
    {
      try
      {
        return DS.Tables[Index - 1].TableName;
      }
      catch (Exception ex)
      {
        string x = ex.Message;
      }
      return "";
    }

    /// <summary>
    /// Clear drops rows but keeps columns; the variables table is refused.
    /// </summary>
    public bool ClearTable(string TableName)
    {
      try
      {
        if (TableName == "Variables")
          return false;
        else DS.Tables[TableName].Clear();
      }
      catch (Exception ex)
      {
        string x = ex.Message;
        return false;
      }
      return true;
    }
    /// <summary>
    /// Scans from the 1-based StartRow and returns the 1-based number of the first row whose field,
    /// trimmed, equals FindWhat trimmed; 0 means no match, a missing table or a bad field name. For
    /// StartRow 2 and a match at index 4 the scan begins at index 1 and returns 5.
    /// </summary>
    public int FindInTable(string TableName, string FieldNameForFind, string FindWhat, int StartRow = 1)
    {
      int i;
      try
      {
        if (DS.Tables[TableName] == null) return 0;
        int s = StartRow - 1;
        for (i = s; i < DS.Tables[TableName].Rows.Count; i++)
        {
          try
          {
            if (DS.Tables[TableName].Rows[i].RowState == System.Data.DataRowState.Deleted)
              continue;
            if (DS.Tables[TableName].Rows[i][FieldNameForFind].ToString().Trim() == FindWhat.Trim())
              return i + 1;
          }
          catch { return 0; }
        }
        return 0;
      }
      catch (Exception ex)
      {
        string x = ex.Message;
      }
      return 0;
    }
    /// <summary>
    /// The description is stored in the table's Namespace property, and only the first table with
    /// that exact name is changed.
    /// </summary>
    public void SetTableDescription(string pTableName, string pDescription = "")
    {
      try
      {
        for (int i = 0; i < DS.Tables.Count; i++)
        {
          if (DS.Tables[i].TableName == pTableName)
          {
            DS.Tables[i].Namespace = pDescription;
            break;
          }
        }
      }
      catch
      {
        MessageBox.Show("Can not set table [" + pTableName + "] decsription!");
      }
    }
    #region ===  »—“ќ–»я    ≈ƒј “јЅЋ»÷   ===
    public void Separator0() { }
    #endregion

    #region === «ƒ≈—№ Ќј◊»Ќјё“—я ‘”Ќ ÷»»  ј—јё–»ќ—јё„»’—я   ≈ƒјЌ»≈ “јЅЋ»÷ » ≈≈ “јЅЋ»÷ ===
    /// <summary>
    /// ColumnType is a short type name prefixed with "System.", so "Int32" becomes System.Int32;
    /// any failure returns false.
    /// </summary>
    public bool AddTableColumn(string TableName, string ColumnName, string ColumnType)
    {
      try
      {
        DataColumn c = new DataColumn(ColumnName);
        c.DataType = Type.GetType("System." + ColumnType);
        DS.Tables[TableName].Columns.Add(c);
      }
      catch (Exception ex)
      {
        string x = ex.Message;
        return false;
      }
      return true;
    }

    public string GetColumnName(string TableName, int Index)
    {
      try
      {
        return DS.Tables[TableName].Columns[Index - 1].ColumnName;
      }
      catch
      {
        return "";
      }
    }

    public bool DeleteTableColumn(string TableName, string ColumnName)
    {
      try
      {
        DS.Tables[TableName].Columns.Remove(ColumnName);
      }
      catch { return false; }
      return true;
    }
    public int ColumnCount(string pTableName)
    {

      try
      {
        return DS.Tables[pTableName].Columns.Count;
      }
      catch { }
      return 0;
    }
    #endregion

    #region === «ƒ≈—№ Ќј◊»Ќјё“—я ‘”Ќ ÷»»  ј—јё–»ќ—јё„»’—я   ≈ƒјЌ»≈ «јѕ»—≈… ¬ “јЅЋ»÷≈   ===
    public void Separator00() { }

    public bool AddNewRecord(string TableName)
    {
      try
      {
        DataRow dr = DS.Tables[TableName].NewRow();
        DS.Tables[TableName].Rows.Add(dr);
      }
      catch
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// The getter returns the most recently added table. The setter names the incoming table
    /// "OrisTempTable" plus the current count minus one, so with three tables present it becomes
    /// "OrisTempTable2", then adds it, first detaching it from its own DataSet since a table can
    /// belong to only one set. SetTableName then gives it its final name.
    /// </summary>
    public DataTable Table
    {
      get
      {
        return DS.Tables[DS.Tables.Count - 1];
      }
      set
      {
        if (value != null)
        {
          try
          {
            int i = DS.Tables.Count - 1;
            value.TableName = "OrisTempTable" + i.ToString();
            if (value.DataSet != null)
            {
              {
                DataTable tt = value;
                value.DataSet.Tables.Remove(value);
                DS.Tables.Add(tt);
              }
            }
            else DS.Tables.Add(value);
          }
          catch (Exception ex)
          { MessageBox.Show("Can not add new table! " + ex.Message); }
        }
      }
    }
    /// <summary>
    /// Renames the last table only while it still has the temporary prefix from the Table setter,
    /// first removing any other table already using the wanted name so the rename does not collide.
    /// </summary>
    public void SetTableName(string pTableName)
    {
      try
      {
        if (DS.Tables.Count > 0)
          if (DS.Tables[DS.Tables.Count - 1].TableName.StartsWith("OrisTempTable"))
          {
            for (int i = 0; i < DS.Tables.Count; i++)
            {
              if (DS.Tables[i].TableName == pTableName)
              {
                DS.Tables.Remove(pTableName);
                break;
              }
            }
            DS.Tables[DS.Tables.Count - 1].TableName = pTableName;
          }
      }
      catch
      {
        MessageBox.Show("Can not remove table [" + pTableName + "]");
      }
    }
    /// <summary>
    /// AcceptChanges removes the row at once, so the 1-based numbers of all later rows drop by one.
    /// </summary>
    public bool DeleteRecord(string TableName, int RecordIndex)
    {
      try
      {
        DS.Tables[TableName].Rows[RecordIndex - 1].Delete();
        DS.Tables[TableName].AcceptChanges();
      }
      catch
      {
        return false;
      }
      return true;
    }
    public int RecordCount(string pTableName)
    {

      try
      {
        return DS.Tables[pTableName].Rows.Count;
      }
      catch { }
      return 0;
    }
    #endregion

    #region === «ƒ≈—№ Ќј◊»Ќјё“—я ‘”Ќ ÷»»  ј—јё–»ќ—јё„»’—я    —“–ќ ” —“–ќ ” ===
    public void Separator1() { }

    /// <summary>
    /// Returns the cell at a 1-based row converted by column type: integer-like and Single columns
    /// as int, Decimal and Double as double, String as stored, DateTime, TimeSpan and Boolean
    /// parsed from their text, byte arrays as an empty string. A row number out of range, a null or
    /// DBNull cell, or a missing table or field yields the type's default from
    /// GetNullValueByTableColumnType.
    /// </summary>
    public object GetFieldValue(string TableName, int RecordIndex, string FieldName)
    {
      try
      {
        if (RecordIndex < 0 || RecordIndex > DS.Tables[TableName].Rows.Count)
          return GetNullValueByTableColumnType(TableName, FieldName);
        if (DBNull.Value.Equals(DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)]) || DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)] == null)
          return GetNullValueByTableColumnType(TableName, FieldName);
      }
      catch
      {
        return GetNullValueByTableColumnType(TableName, FieldName);
      }
      DataColumn col;
      try
      {
        col = DS.Tables[TableName].Columns[RealParseName(TableName, FieldName)];
        if (col.DataType == typeof(System.Int16) ||
           col.DataType == typeof(System.Int32) ||
           col.DataType == typeof(System.Int64) ||
           col.DataType == typeof(System.UInt16) ||
           col.DataType == typeof(System.UInt32) ||
           col.DataType == typeof(System.UInt64) ||
           col.DataType == typeof(System.SByte) ||
           col.DataType == typeof(System.Byte) ||
           col.DataType == typeof(System.SByte) ||
           col.DataType == typeof(System.Single))
          return int.Parse(DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)].ToString());
        if (col.DataType == typeof(System.Decimal) ||
                    col.DataType == typeof(System.Double))
          return double.Parse(DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)].ToString());
        if (col.DataType == typeof(System.String))
          return DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)];
        if (col.DataType == typeof(System.DateTime))
          return DateTime.Parse(DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)].ToString());
        if (col.DataType == typeof(System.TimeSpan))
          return TimeSpan.Parse(DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)].ToString());
        if (col.DataType == typeof(System.Boolean))
          return bool.Parse(DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)].ToString());
        if (col.DataType == typeof(System.Byte[]))
          return "";
        return DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)].ToString();
      }
      catch
      {
      }
      // Reached when a conversion above throws, for example text that int.Parse cannot read; the
      // cell's text is returned instead.
      return DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)].ToString();
    }
    /// <summary>
    /// Default by column type: 0 for integer-like and Single, 0.0 for Decimal and Double,
    /// DateTime.MinValue, TimeSpan.MinValue, false for Boolean, and an empty string for strings,
    /// byte arrays, other types or an unknown column.
    /// </summary>
    private object GetNullValueByTableColumnType(string TableName, string FieldName)
    {
      try
      {
        DataColumn col = DS.Tables[TableName].Columns[RealParseName(TableName, FieldName)];
        if (col.DataType == typeof(System.Int16) ||
                   col.DataType == typeof(System.Int32) ||
                   col.DataType == typeof(System.Int64) ||
                   col.DataType == typeof(System.UInt16) ||
                   col.DataType == typeof(System.UInt32) ||
                   col.DataType == typeof(System.UInt64) ||
                   col.DataType == typeof(System.SByte) ||
                   col.DataType == typeof(System.Byte) ||
                   col.DataType == typeof(System.SByte) ||
                   col.DataType == typeof(System.Single))
          return 0;

        if (col.DataType == typeof(System.Decimal) ||
                    col.DataType == typeof(System.Double))
          return double.Parse("0");
        if (col.DataType == typeof(System.String))
          return "";

        if (col.DataType == typeof(System.DateTime))
          return DateTime.MinValue;
        if (col.DataType == typeof(System.TimeSpan))
          return TimeSpan.MinValue;
        if (col.DataType == typeof(System.Boolean))
          return false;
        if (col.DataType == typeof(System.Byte[]))
          return "";
        return "";
      }
      catch
      {
      }
      return "";
    }
    /// <summary>
    /// Returns the raw cell, including DBNull and byte arrays, with no conversion; null on any
    /// failure.
    /// </summary>
    public object GetFieldValueBinary(string TableName, int RecordIndex, string FieldName)
    {
      try
      {
        return DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)];
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// Any failure, such as a bad row number, an unknown field or a value the column rejects,
    /// returns false.
    /// </summary>
    public bool SetFieldValue(string TableName, int RecordIndex, string FieldName, object Value)
    {
      try
      {
        DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)] = Value;
      }
      catch
      {
        return false;
      }
      return true;
    }

    public bool SetFieldValueBinary(string TableName, int RecordIndex, string FieldName, Byte[] Value)
    {
      try
      {
        DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)] = Value;
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Stores DBNull, which GetFieldValue then reports as the column type's default.
    /// </summary>
    public bool SetFieldNULLValue(string TableName, int RecordIndex, string FieldName)
    {
      try
      {
        DS.Tables[TableName].Rows[RecordIndex - 1][RealParseName(TableName, FieldName)] = DBNull.Value;
      }
      catch
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Strips a leading table name and dot: for table "Orders", "Orders.Qty" becomes "Qty" because
    /// the 7-character prefix "Orders." matches and the name is longer than it. Names without that
    /// prefix, or exactly equal to it, pass through trimmed.
    /// </summary>
    private string RealParseName(string TableName, string SourceName)
    {
      string Result = SourceName.Trim();
      string TableNameAndDot = TableName.Trim() + ".";
      if (Result.Length > TableNameAndDot.Length && Result.Substring(0, TableNameAndDot.Length) == TableNameAndDot)
        Result = SourceName.Substring(TableNameAndDot.Length);
      return Result;
    }
    #endregion

    #region === «ƒ≈—№ Ќј◊»Ќјё“—я ‘”Ќ ÷»»  ј—јё–»ќ—јё„»’—я    ‘»Ћ№“–ј÷»я » —ќ–“»–ќ¬ ј    ===
    public void Separator2() { }
    /// <summary>
    /// Returns the rows matching a DataTable.Select filter and sort as a new table. CopyToDataTable
    /// throws when no rows match, so the second block then returns an empty copy of the structure
    /// with its name cleared; null comes back only when the source table itself is missing.
    /// </summary>
    public DataTable GetDatatableFilterSort(string TableName, string Filter_String = "", string SORT_String = "")
    {
      try
      {
        return DataTableExtensions.CopyToDataTable(DS.Tables[TableName].Select(Filter_String, SORT_String));
      }
      catch
      {
      }
      try
      {
        DataTable SrcDatatable = new DataTable();
        SrcDatatable = DS.Tables[TableName].Clone();

        SrcDatatable.TableName = null;
        return SrcDatatable;
      }
      catch
      {
        return null;
      }
    }
    #endregion

    #region === «ƒ≈—№ Ќј◊»Ќјё“—я  ќƒ ƒЋя ”„…“јЌ»я ѕ≈–≈ћ≈ЌЌџ’ ===
    /// <summary>
    /// Removes every row of table 0, names included, and blanks every Result in the source listing.
    /// </summary>
    public void ClearVariables()
    {
      DS.Tables[0].Clear();
      if (SourceCodeDT != null)
        foreach (DataRow DR in SourceCodeDT.Rows)
        {
          DR["Result"] = "";
        }
    }
    /// <summary>
    /// Adds a name with an empty value and VarType left unset; blank names and names already
    /// present are ignored.
    /// </summary>
    public void AddVariable(string VariableName)
    {
      if (VariableName.Trim() == "")
        return;
      foreach (DataRow DR in DS.Tables[0].Rows)
        if (DR[0].ToString() == VariableName.Trim())
          return;
      DS.Tables[0].Rows.Add(new object[] { VariableName, "" });
    }
    /// <summary>
    /// Records a variable's value and then reports the step to the debugger. Empty names and names
    /// containing a dot skip the update but still activate the form and raise the event. The result
    /// tells the script whether to stop: the handler's Cancel, true when activating the form
    /// throws, and false with no subscriber.
    /// </summary>
    public bool SaveVariableValue(int SourceLine, string VariableName, string VariableValue = "", int VarType = 0)
    {
      int PointCharIndex = VariableName.IndexOf('.');
      if (VariableName != "" && PointCharIndex == -1)
      {

        foreach (DataRow DR in DS.Tables[0].Rows)
          if (DR[0].ToString() == VariableName)
          {
            DR[1] = VariableValue;
            DR[2] = VarType;
            break;
          }
        if (SourceCodeDT != null)
          foreach (DataRow DR in SourceCodeDT.Rows)
          {
            if (DR["Variable"].ToString() == VariableName)
              DR["Result"] = VariableValue;
          }
      }
      if (MyFormMacro != null)
        try
        {
          // Invoke runs Activate on the thread that owns the form.
          MyFormMacro.Invoke((MethodInvoker)delegate { MyFormMacro.Activate(); });
        }
        catch { return true; }
      if (ScriptDebugEvent != null)
      {
        ScriptDebugArgs SDA = new ScriptDebugArgs(false, VariableValue, SourceLine);
        OnScriptDebug(SDA);
        return SDA.Cancel;
      }

      return false;
    }
    #endregion
    #region === ќЅ–јЅќ“ ј etc. ERROR ===
    /// <summary>
    /// Stores the last error the script reports so the host can read ErrorNumber and ErrorMessage.
    /// </summary>
    public void ErrorHendling(string ErrorNumber_, string ErrorMessage_)
    {
      ErrorNumber = ErrorNumber_;
      ErrorMessage = ErrorMessage_;
    }
    #endregion



  }
}
