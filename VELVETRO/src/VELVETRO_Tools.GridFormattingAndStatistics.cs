/*
 * Formats WinForms DataGridView controls from setting strings, computes footer statistics (SUM,
 * MIN, MAX, AVG) for numeric columns, and saves a form's position, size and splitter layout as
 * XML. Each Set* method maps a name string onto one grid enum property and falls back to a default
 * when the assignment throws. FillStatistics computes figures over the whole source table into row
 * 0 of a statistics table and copies that row into a restore table. SetStatisticFromSelectedCells
 * then overwrites row 0 with figures for the current selection, and copies the saved row back once
 * the selection drops to at most one cell or row. GetFormOptions walks the form's control tree
 * through SaveSplitPotition and SaveSplitPotitionInTab to collect splitter data.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Data.SqlServerCe;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using GalmeBex;
using DevExpress.XtraPrinting;
using VELVETRO.Properties;




namespace VELVETRO
{
  public partial class VELVETRO_Tools
  {

/*

    ------------------------------------------------------------------------------------

                                Собственные средства и свойства DS

    ------------------------------------------------------------------------------------


*/
    private Font SetFontToGridElement(string  pName, float  pSizestring, string  pStrikeout
                                           , string pUnderline, string pBold, string pItalic)
    {
      // Builds a font from a family name, a point size and four flag strings; an empty name yields
      // null instead of a font. Each flag counts only when it equals "True" exactly, so "true" or
      // "1" leave that style off. Example: ("Arial", 10, "False", "True", "True", "False") starts
      // from Regular, adds Underline, then Bold, and returns a 10-point Bold|Underline font.
      Font XFont;
      if (pName != "")
      {
        FontFamily MyFontFamilyTest = new FontFamily(pName);

        // The base style is the first one the family supports, tried in the order Regular, Italic,
        // Bold, so a family without Regular still produces a font; Bold is used without a check.
        if (MyFontFamilyTest.IsStyleAvailable(FontStyle.Regular))
          XFont = new Font(pName, pSizestring, FontStyle.Regular);
        else if (MyFontFamilyTest.IsStyleAvailable(FontStyle.Italic))
          XFont = new Font(pName, pSizestring, FontStyle.Italic);
        else
          XFont = new Font(pName, pSizestring, FontStyle.Bold);

        // Each flag builds a new Font from the previous one and ORs in one style bit, so the flags
        // add up rather than replace each other.
        if (pStrikeout.ToString() == "True")
          XFont = new Font(XFont, XFont.Style | FontStyle.Strikeout);

        if (pUnderline.ToString() == "True")
          XFont = new Font(XFont, XFont.Style | FontStyle.Underline);

        if (pBold.ToString() == "True")
          XFont = new Font(XFont, XFont.Style | FontStyle.Bold);

        if (pItalic.ToString() == "True")
          XFont = new Font(XFont, XFont.Style | FontStyle.Italic);
      }
      else
        XFont = null;

      return XFont;
    }

    /*
    --------------------------------------------------------
            функции для работы со свойствами сетки
    --------------------------------------------------------
    */

    public void SetAlignmentTo_dataGridView(DataGridViewCellStyle pDataGridColumnStyle,string  pChoosedString)
    {
      // Maps an alignment name onto the style's Alignment; matching is case-sensitive, and names
      // outside the ten cases leave the current alignment untouched. If the assignment throws, the
      // alignment is reset to NotSet.
      try
      {
        switch (pChoosedString)
        {
          case "BottomCenter":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.BottomCenter;
              break;
            }
          case "BottomLeft":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
              break;
            }
          case "BottomRight":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.BottomRight;
              break;
            }
          case "MiddleCenter":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
              break;
            }
          case "MiddleLeft":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
              break;
            }
          case "MiddleRight":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
              break;
            }
          case "TopCenter":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.TopCenter;
              break;
            }
          case "TopLeft":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.TopLeft;
              break;
            }
          case "TopRight":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.TopRight;
              break;
            }
          case "NotSet":
            {
              pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.NotSet;
              break;
            }
        }
      }
      catch
      {
        pDataGridColumnStyle.Alignment = DataGridViewContentAlignment.NotSet;
      }
    
    }
    
    /// <summary>
    /// Sets the grid's column-header border style from a name; "Custom" gives the same result as
    /// "None", unknown names change nothing, and an exception during assignment also falls back to
    /// None.
    /// </summary>
    public void SetColumnHesderBorderStyle(DataGridView _dataGridView, string  pChoosedString)
    {
      try
      {
        switch (pChoosedString)
        {
          case "Custom":{
            _dataGridView.ColumnHeadersBorderStyle=DataGridViewHeaderBorderStyle.None;
             break;
            }
          case "Single": {
            _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            break;
            }
          case "Raised":{
            _dataGridView.ColumnHeadersBorderStyle=DataGridViewHeaderBorderStyle.Raised;
             break;
            }
          case "Sunken":{
            _dataGridView.ColumnHeadersBorderStyle=DataGridViewHeaderBorderStyle.Sunken;
             break;
            }
          case "None":{
            _dataGridView.ColumnHeadersBorderStyle=DataGridViewHeaderBorderStyle.None;
             break;
            }
        }
      }
      catch {_dataGridView.ColumnHeadersBorderStyle=DataGridViewHeaderBorderStyle.None;}
    }
    
    /// <summary>
    /// Sets how the column-header row height is sized from one of the names AutoSize,
    /// DisableResizing or EnableResizing; any other name leaves the current mode as it is.
    /// </summary>
    public void SetColumnHeadersHeightSizeMode(DataGridView _dataGridView
                                              ,String pChoosedString)
    {
      try{
        switch (pChoosedString)
        {
          case "AutoSize":{
            _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
             break;
            }
          case "DisableResizing":{
            _dataGridView.ColumnHeadersHeightSizeMode=DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
             break;
            }
          case "EnableResizing":{
            _dataGridView.ColumnHeadersHeightSizeMode=DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
             break;
            }
        }
      }
      catch{_dataGridView.ColumnHeadersBorderStyle=DataGridViewHeaderBorderStyle.None;}    
    }
    
    /// <summary>
    /// Sets the border drawn around each cell from a name; both "Custom" and "None" produce no cell
    /// borders, unknown names change nothing, and an exception during assignment falls back to
    /// None.
    /// </summary>
    public void SetGrigBorderStyle(DataGridView _dataGridView,string pChoosedString)
    {
      try{
        switch (pChoosedString)
        {
          case "Custom":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
             break;
            }
          case "None":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
             break;
            }
          case "Raised":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
             break;
            }
          case "RaisedHorizontal":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.RaisedHorizontal;
             break;
            }
          case "RaisedVertical":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.RaisedVertical;
             break;
            }
          case "Single":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
             break;
            }
          case "SingleHorizontal":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
             break;
            }
          case "SingleVertical":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
             break;
            }
          case "Sunken":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Sunken;
             break;
            }
          case "SunkenHorizontal":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SunkenHorizontal;
             break;
            }
          case "SunkenVertical":{
            _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SunkenVertical;
             break;
            }
        }
      }catch{_dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;}
    }

    /// <summary>
    /// Sets the column auto-size mode and reports whether columns are left to manual sizing: it
    /// returns true only when "None" was applied through its own case. Every other recognised mode,
    /// an unknown name and the exception path return false, even though the exception path itself
    /// sets None.
    /// </summary>
    public bool SetColumnAutoSize(DataGridView _dataGridView, string pChoosedString)
    {
      try
      {
        switch (pChoosedString)
        {
          case "AllCells":
            {
              _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
              return false;
            }
          case "AllCellsExceptHeader":
            {
              _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
              return false;
            }
          case "ColumnHeader":
            {
              _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
              return false;
            }
          case "DisplayedCells":
            {
              _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
              return false;
            }
          case "DisplayedCellsExceptHeader":
            {
              _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader;
              return false;
            }
          case "Fill":
            {
              _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
              return false;
            }
          case "None":
            {
              _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
              return true;
            }
        }
      }
      catch { _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None; }
      // Reached for unknown names and after the catch block.
      return false;
    }

    /// <summary>
    /// Sets the row auto-size mode from a name; unknown names leave it unchanged and an exception
    /// during assignment falls back to None.
    /// </summary>
    public void SetRowAutoSize(DataGridView _dataGridView, String pChoosedString)
    {
      try{
        switch (pChoosedString)
        {
          case "AllCells":{
            _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
             break;
          }
          case "AllCellsExceptHeaders":{
            _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
             break;
          }
          case "AllHeaders":{
            _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllHeaders;
             break;
          }
          case "DisplayedCells":{
            _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
             break;
          }
          case "DisplayedCellsExceptHeaders":{
            _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
             break;
          }
          case "DisplayedHeaders":{
            _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedHeaders;
             break;
          }
          case "None":{
            _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
             break;
          }
        }
      }
      catch {_dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;}
    }

    /// <summary>
    /// Sets the row-header border style from a name; unlike the column-header setter, "Custom" is
    /// assigned as Custom here. Unknown names change nothing, and an exception falls back to None.
    /// </summary>
    public void SetRowHeaderBorderStyle(DataGridView _dataGridView,string pChoosedString)
    {
      try
      {
        switch (pChoosedString)
        {
          case "Custom":{
            _dataGridView.RowHeadersBorderStyle=DataGridViewHeaderBorderStyle.Custom;
             break;
            }
          case "None":{
            _dataGridView.RowHeadersBorderStyle=DataGridViewHeaderBorderStyle.None;
             break;
            }
          case "Raised":{
            _dataGridView.RowHeadersBorderStyle=DataGridViewHeaderBorderStyle.Raised;
             break;
            }
          case "Sunken":{
            _dataGridView.RowHeadersBorderStyle=DataGridViewHeaderBorderStyle.Sunken;
             break;}
          case "Single":{
            _dataGridView.RowHeadersBorderStyle=DataGridViewHeaderBorderStyle.Single;
             break;
            }
        }
      }
      catch {_dataGridView.RowHeadersBorderStyle=DataGridViewHeaderBorderStyle.None;}
    }
    /*
    ----------------------------------------------------------------------------------------------
     функции для работы с элементом отображения Таблица статистических показателей ExcellSlave
    ----------------------------------------------------------------------------------------------
    */
    public void SaveStatFuncForField(DataTable StatisticFuncionts,
                                     string FieldName, string FunctionName)
    {

      // Stores the statistic function for a field as an upsert: the first row whose FieldName
      // matches exactly has its FunctionName replaced, otherwise a new row is appended. A null
      // table makes the call a no-op.
      if ( StatisticFuncionts == null)
      { //Данные в таблице StatisticFuncionts отсутствуют.
        return;
      }
      //Определяем функцию которая используется для формирования статистики по полю FieldName.
      for (int i = 0; i < StatisticFuncionts.Rows.Count; i++)
      { 
        if(StatisticFuncionts.Rows[i]["FieldName"].ToString()==FieldName)
        {
          StatisticFuncionts.Rows[i]["FunctionName"]=FunctionName;
          return;
        }
      }
      // The value array is positional, so the table must have FieldName as its first column and
      // FunctionName as its second. Example: saving ("Price", "SUM") into a table without Price
      // adds the row Price|SUM; saving ("Price", "AVG") afterwards rewrites that same row.
      StatisticFuncionts.Rows.Add(new object[]{FieldName,FunctionName});
    }

    public string GetStatFuncForField(DataTable StatisticFuncionts, string FieldName)
    {
      String ret = "";
      // Returns the FunctionName of the first row whose FieldName matches exactly, or an empty
      // string when the table is null or no row matches, so callers cannot tell those cases apart.
      if (StatisticFuncionts == null)
      { //Данные в таблице StatisticFuncionts отсутствуют.
        return ret;
      }
      //Определяем функцию которая используется для формирования статистики по полю FieldName.
      for (int i = 0; i < StatisticFuncionts.Rows.Count; i++)
      { 
        if(StatisticFuncionts.Rows[i]["FieldName"].ToString()==FieldName)
        {
          ret = StatisticFuncionts.Rows[i]["FunctionName"].ToString();
          return ret;
        }
      }
      return ret;
    }

    public void FillStatistics(DataTable MianTable, DataTable StatisticTable,DataTable FunctionsTable
                              ,DataTable StatisticsSavedForRestore)
    {
      // Computes one figure per configured field over every non-deleted row of the main table and
      // writes it into row 0 of the statistics table, which must already exist. Fields with an
      // empty name or function, non-numeric columns, and function names other than SUM, MIN, MAX
      // and AVG are skipped and keep their previous value.
      double DTemp = 0;
      for (int i = 0; i < FunctionsTable.Rows.Count; i++)
      {
          String ColName = FunctionsTable.Rows[i]["FieldName"].ToString();
          if (ColName != "" && FunctionsTable.Rows[i]["FunctionName"].ToString() != "")
          {
              // Only columns detected as numeric boxes get a statistic.
              ColumnEditTypeENUM EditType = DetectStandatdColumnType(MianTable, ColName);
              if (EditType == ColumnEditTypeENUM.NumericBox
                  || EditType == ColumnEditTypeENUM.NumericBoxWithoutCalculator)
              {
                  // The accumulator is reset for each field so a figure never carries over into
                  // the next column.
                  DTemp = 0;
                  switch (FunctionsTable.Rows[i]["FunctionName"].ToString())
                  {
                      case "SUM":
                          {
                              //Суммы всех записей.
                              foreach (DataRow VRow in MianTable.Rows)
                              {
                                  if (VRow.RowState != DataRowState.Deleted)
                                  {
                                      // Unlike MIN, MAX and AVG, SUM does not test for DBNull; the
                                      // text of every non-deleted cell is passed to
                                      // GetDoubleValue.
                                      DTemp = DTemp + MyORIS_Tools.GetDoubleValue(VRow[ColName].ToString(),8);
                                  }
                              }
                              StatisticTable.Rows[0][ColName] = DTemp;
                              break;
                          }
                      case "MIN":
                          {
                              //Минимальное значение.
                              DTemp = Single.MaxValue;
                              // MIN starts from Single.MaxValue, so a column with no non-null,
                              // non-deleted value stores that seed. Example: values 7, null, 3
                              // leave 3.
                              foreach (DataRow VRow in MianTable.Rows)
                              {
                                  if (VRow.RowState != DataRowState.Deleted && VRow[ColName] != System.DBNull.Value 
                                  && Convert.ToDouble(VRow[ColName]) < DTemp)
                                  {
                                      DTemp = MyORIS_Tools.GetDoubleValue(VRow[ColName].ToString(),8);
                                  }
                              }
                              StatisticTable.Rows[0][ColName] = DTemp;
                              break;
                          }
                      case "MAX":
                          {
                              //Максимальное значение.
                              DTemp = Single.MinValue;
                              // MAX mirrors MIN, starting from Single.MinValue, which is likewise
                              // stored when no value qualifies.
                              foreach (DataRow VRow in MianTable.Rows)
                              {
                                  if (VRow.RowState != DataRowState.Deleted && VRow[ColName] != System.DBNull.Value
                                  && Convert.ToDouble(VRow[ColName]) > DTemp)
                                  {
                                      DTemp = MyORIS_Tools.GetDoubleValue(VRow[ColName].ToString(),8);
                                  }
                              }
                              StatisticTable.Rows[0][ColName] = DTemp;
                              break;
                          }
                      case "AVG":
                          {
                              //Среднее значение.
                              int iTemp = 0;
                              // AVG counts only non-null, non-deleted rows and divides once at the
                              // end; with none it stores 0. Example: 2, 4 and null give 6 / 2 = 3.
                              foreach (DataRow VRow in MianTable.Rows)
                              {
                                  if (VRow.RowState != DataRowState.Deleted && VRow[ColName] != System.DBNull.Value)
                                  {
                                      iTemp = iTemp + 1;
                                      DTemp = DTemp + MyORIS_Tools.GetDoubleValue(VRow[ColName].ToString(),8);
                                  }
                              }
                              if (iTemp > 0)
                              {
                                  DTemp = DTemp / iTemp;
                              }
                              StatisticTable.Rows[0][ColName] = DTemp;
                              break;
                          }
                  }
              }
          }
      }
      // The finished statistics row is copied into StatisticsSavedForRestore, replacing its
      // contents, so SetStatisticFromSelectedCells can put the whole-table figures back after a
      // multi-cell selection ends. Both tables must hold a row 0 here or the indexing throws.
      DataRow DR = StatisticTable.Rows[0];
      DataRow DRSave = StatisticsSavedForRestore.Rows[0];
      StatisticsSavedForRestore.Clear();
      StatisticsSavedForRestore.ImportRow(DR);
    }

    // Назначение: сообщение перед вычислением статистики, если колличетсво выбранных строк больше заданного предела
    private void ShowSatatisticCalculateMessage(
      OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface
      , int SelectedRecCounts, int SelectedCellCounts)
    {
      // Chooses the wording by which count is non-zero: a non-zero record count gives the records
      // message, otherwise the cells message is used. The texts go to ShowMessageBox with their
      // <T> markers intact, together with the caption, header and button settings.
      ShowMessageBox(pORIS_Interface, "Attention!", 
        (SelectedRecCounts != 0 ? "<T>Selected records count is more than</T> " + SelectedRecCounts : "<T>Selected cells count is more than</T> " + SelectedCellCounts) +
        ".\n\n" + "<T>The system will try to format the statistical values shown at the bottom of the grid, which will take some time.</T>", "VELVETRO"
        , "Calculate statistic for selected records"
        , MessageBoxButtons.OK, MessageBoxIcon.Warning
        , MessageBoxDefaultButton.Button1);
    }
    // Назначение: смена курсора на долгую расстановку информации при вычишлении статистики
    private void SatatisticCalculateCursor()
    {
      // Loads the cursor image from the TableStatistic resource bytes through a memory stream;
      // Cursor.Current stays in effect only until the application processes messages again.
      System.IO.MemoryStream Z = new System.IO.MemoryStream(Resources.TableStatistic);
      Cursor.Current = new System.Windows.Forms.Cursor(Z);
    }

    public void SetStatisticFromSelectedCells(DataTreeGridView SourceGrid, bool TreeExists
                                             , DataTable SourceTable, DataTable StatisticTable
                                             , DataTable StatisticFuncionts 
                                             , DataTable StatisticsSavedForRestore, ref bool RestoreStatistic
                                             , ref int SelectedRowsCount
                                             , ref OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface
                                             , ref int[,] SelectedCells, ref int[] SelectedRows)
    {

      // Replaces the footer statistics with figures for the current grid selection when the
      // selection is a range, and otherwise restores the whole-table figures saved by
      // FillStatistics if RestoreStatistic is set. SelectedRows holds selected row indices, and
      // SelectedCells holds pairs with the column at [i,0] and the row at [i,1]. SelectedRowsCount
      // is returned through its ref argument.
      Cursor.Current = Cursors.WaitCursor;

      SelectedRowsCount = 0;

      int ObjCount=0;
      
      // Both counts are taken up front: selected cells decide the branch in cell modes, selected
      // rows in full-row mode, and a non-zero selected-row count later switches the work to the
      // SelectedRows path.
      ObjCount = SourceGrid.treeGridView1.GetCellCount(DataGridViewElementStates.Selected);
   
      int ObjCountRows = SourceGrid.treeGridView1.Rows.GetRowCount(DataGridViewElementStates.Selected);

      // A range means more than one selected cell in cell modes or more than one selected row in
      // full-row mode; anything smaller takes the restore branch.
      if ((SourceGrid.treeGridView1.SelectionMode != DataGridViewSelectionMode.FullRowSelect && ObjCount > 1)
        || (SourceGrid.treeGridView1.SelectionMode == DataGridViewSelectionMode.FullRowSelect && ObjCountRows > 1))
      { 
        
        
        try{
          // TableForSelecterCells is a shared field: on first use it gets the two int columns
          // SelectedRow and SelectedCol, and afterwards it is only emptied.
          if(TableForSelecterCells!=null && TableForSelecterCells.Columns.Count>0)
            TableForSelecterCells.Clear();
          else
          {
            TableForSelecterCells.Columns.Add("SelectedRow",typeof(int));                    
            TableForSelecterCells.Columns.Add("SelectedCol",typeof(int));

          }
          String ListRowsCols="";
          // Collects, as a comma-terminated list, the positions of StatisticFuncionts rows that
          // name a function; each position is used as a grid column index, so that table's row
          // order must match the grid's column order. Example: functions on rows 0 and 3 give
          // "0,3,".
          for (int i = 0; i < StatisticFuncionts.Rows.Count; i++)
          { //Определяем функцию которая используется для формирования статистики по полю номер i.
            if(MyORIS_Tools.GetStringValue(StatisticFuncionts.Rows[i]["FunctionName"].ToString())!="")
              ListRowsCols = ListRowsCols + i + ",";
          }
          // If no column has a function, the method returns without touching the statistics row.
          if (ListRowsCols != "")
          {
            if (ObjCountRows != 0)
            {
              SelectedRowsCount = ObjCountRows;
              // Назначение: информирование пользователя о продолжительности вычисления статистики
              // если выбранных строк больше заданного предела
              if (ObjCountRows > 2000 && pORIS_Interface != null)
                ShowSatatisticCalculateMessage(pORIS_Interface, 2000, 0);

              SatatisticCalculateCursor();

              // Splitting "0,3," yields "0", "3" and a trailing empty entry, which the inner loop
              // excludes by stopping at Length - 1. Every selected row is paired with every column
              // that has a function.
              String[] LinesColumns = ListRowsCols.Split(new String[]{","},StringSplitOptions.None);

              for (int r = 0; r < SelectedRows.Length; r++)
              {
                int SelectedIndexRows = SelectedRows[r];
                for (int i = 0; i < LinesColumns.Length - 1; i++)
                {
                  DataRow VRow = TableForSelecterCells.NewRow();
                  VRow["SelectedRow"] = SelectedIndexRows;
                  // The index is stored as a string into an int column and converted by the
                  // DataTable.
                  VRow["SelectedCol"] = LinesColumns[i];
                  TableForSelecterCells.Rows.Add(VRow);
                }
              }
            }
            else
            {
              // Назначение: информирование пользователя о продолжительности вычисления статистики
              // если выбранных ячеек больше заданного предела
              if (ObjCount > 10000 && pORIS_Interface != null)
                ShowSatatisticCalculateMessage(pORIS_Interface, 0, 10000);

              SatatisticCalculateCursor();
              // Wrapping the list as ",0,3," makes the search match whole indices: a list of
              // ",13," does not match column 3, because ",3," does not occur in it.
              ListRowsCols = "," + ListRowsCols;
              // Only cells in columns that have a function become work rows; the row index comes
              // from [i,1] and the column from [i,0].
              for (int i = 0; i < SelectedCells.GetUpperBound(0) + 1; i++)
              {
                int IndexCol = SelectedCells[i, 0];
                if (ListRowsCols.IndexOf("," + IndexCol.ToString() + ",") != -1)
                {
                  DataRow VRow = TableForSelecterCells.NewRow();
                  VRow["SelectedRow"] = SelectedCells[i, 1];
                  VRow["SelectedCol"] = IndexCol;
                  TableForSelecterCells.Rows.Add(VRow);
                }
              }
            }
            // Sorting by column, then row, groups all cells of one column together, which the
            // single aggregation pass below relies on; ToTable replaces the field with the sorted
            // copy.
            TableForSelecterCells.DefaultView.Sort = "SelectedCol,SelectedRow"; 
            TableForSelecterCells = TableForSelecterCells.DefaultView.ToTable();
          }
          else
            return;
        }
        catch (Exception ex)
        {
            // On any failure the work table is emptied, a translated message is shown, and the
            // statistics row is left as it was.
            TableForSelecterCells.Clear();
            System.Windows.Forms.MessageBox.Show(TranslateString("<T>Cant't calculate statistic.</T>\n" + ex.Message
                                                                  , pORIS_Interface, "VELVETRO")
                                               , TranslateString("Attention!",pORIS_Interface,"JaldaDor")
                                               , MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

           

        // One pass over the sorted work rows aggregates per column: when the column index changes,
        // the previous column's result is written to row 0 and the accumulators are reset for the
        // new one. A CurrSelCol of -1 marks that no column has been seen yet.
        int CurrSelCol = -1;
        String FuncName = "";        
        Boolean FillCol = false;
        double DTemp = 0;
        int iTemp = 0;
        Boolean ValNull=false;
        string StatFr="";
        for (int i = 0; i < TableForSelecterCells.Rows.Count; i++)
        {
            int iSelectedCol = (int)TableForSelecterCells.Rows[i]["SelectedCol"];
            if (CurrSelCol != iSelectedCol)
            {
                // The grid column's Name is the key looked up as FieldName in StatisticFuncionts.
                FuncName = SourceGrid.treeGridView1.Columns[iSelectedCol].Name;
                if (CurrSelCol != -1)
                {
                    //Сохранить результат по предыдущей колонке.
                    if (FillCol)
                    {
                        // A ValNull column gets DBNull; otherwise the accumulated value is written
                        // and, for AVG, divided by the count. Example: AVG over 2, 4 and an empty
                        // cell writes 6, then 6 / 2 = 3.
                        if (ValNull)
                        {
                            StatisticTable.Rows[0][CurrSelCol] = System.DBNull.Value;
                        }
                        else
                        {
                            StatisticTable.Rows[0][CurrSelCol] = DTemp;
                            if (StatFr == "AVG" && iTemp > 0)
                            {
                                StatisticTable.Rows[0][CurrSelCol] =
                                                Convert.ToDouble(StatisticTable.Rows[0][CurrSelCol]) / iTemp;
                            }
                        }
                    }
                }

                FillCol = false;
                //Опеределение типа редактирования
                ColumnEditType = DetectStandatdColumnType(StatisticTable, StatisticTable.Columns[iSelectedCol].ColumnName);

                if (ColumnEditType == ColumnEditTypeENUM.NumericBox
                    || ColumnEditType == ColumnEditTypeENUM.NumericBoxWithoutCalculator)
                {
                    //Определяем функцию которая используется для формирования статистики по полю номер iSelectedCol.
                    DataRow[] SDR = StatisticFuncionts.Select("FieldName='" + FuncName.Replace("'", "''") + "'");
                    if (SDR.Length > 0)
                    {
                        StatFr = SDR[0]["FunctionName"].ToString();
                    }

                    FillCol = true;
                    ValNull = false;

                    // Each function seeds its accumulator: 0 for SUM and AVG, the largest double
                    // for MIN and the most negative for MAX; any other value marks the column to
                    // be shown as DBNull.
                    switch (StatFr)
                    {
                        case "SUM":
                            {
                                DTemp = 0;
                                break;
                            }
                        case "MIN":
                            {
                                DTemp = Double.MaxValue;
                                break;
                            }
                        case "MAX":
                            {
                                DTemp = Double.MinValue;
                                break;
                            }
                        case "AVG":
                            {
                                DTemp = 0;
                                iTemp = 0;
                                break;
                            }
                        default:
                            {
                                //Если по данному столбцу не указана функция статистики 
                                //то по запросу всех его значений показываем NULL
                                DTemp = 0;
                                iTemp = 0;
                                ValNull = true;
                                break;
                            }
                    }
                }
            }
            if (FillCol)
            {
                // The selected row index is used directly as a position in SourceTable.Rows, so
                // grid rows and table rows must be in the same order.
                int Iox = (int)TableForSelecterCells.Rows[i]["SelectedRow"];

                switch (StatFr)
                {
                    case "SUM":
                        {
                            // DBNull cells are skipped by every function, so they neither add to a
                            // sum nor count toward an average.
                            if (SourceTable.Rows[Iox][iSelectedCol] != System.DBNull.Value)
                            {
                                DTemp += Convert.ToDouble(SourceTable.Rows[Iox][iSelectedCol]);
                            }
                            break;
                        }
                    case "MIN":
                        {
                            if (SourceTable.Rows[Iox][iSelectedCol] != System.DBNull.Value
                                && Convert.ToDouble(SourceTable.Rows[Iox][iSelectedCol]) < DTemp)
                            {
                                DTemp = Convert.ToDouble(SourceTable.Rows[Iox][iSelectedCol]);
                            }
                            break;
                        }
                    case "MAX":
                        {
                            if (SourceTable.Rows[Iox][iSelectedCol] != System.DBNull.Value
                                && Convert.ToDouble(SourceTable.Rows[Iox][iSelectedCol]) > DTemp)
                            {
                                DTemp = Convert.ToDouble(SourceTable.Rows[Iox][iSelectedCol]);
                            }
                            break;
                        }
                    case "AVG":
                        {
                            if (SourceTable.Rows[Iox][iSelectedCol] != System.DBNull.Value)
                            {
                                iTemp += 1;
                                DTemp += Convert.ToDouble(SourceTable.Rows[Iox][iSelectedCol]);
                            }
                            break;
                        }
                    default:
                        {
                            // For a column without a function a 0 is written per cell, but the
                            // flush later replaces it with DBNull because ValNull is set.
                            StatisticTable.Rows[0][iSelectedCol] = 0;
                            break;
                        }
                }
            }
            CurrSelCol = iSelectedCol;
        }
        // The loop only flushes on a change of column, so the last column's result is written here
        // with the same rules. A MIN or MAX column whose cells are all empty keeps its seed value.
        if (CurrSelCol != -1)
        {
            //Сохранить результат по последней колонке.
            if (FillCol)
            {
                if (ValNull)
                {
                    StatisticTable.Rows[0][CurrSelCol] = System.DBNull.Value;
                }
                else
                {
                    StatisticTable.Rows[0][CurrSelCol] = DTemp;
                    if (StatFr == "AVG" && iTemp > 0)
                    {
                        StatisticTable.Rows[0][CurrSelCol] =
                                        Convert.ToDouble(StatisticTable.Rows[0][CurrSelCol]) / iTemp;
                    }
                }
            }
        }
        // In cell mode the distinct rows are counted by sorting the work rows by SelectedRow and
        // counting changes; work rows for (row 5, col 0), (5, 3) and (7, 0) give 2.
        if (SelectedRowsCount == 0)
        {
            //Диапазон выбран массивом ячеек вычислить количество строк.
            TableForSelecterCells.DefaultView.Sort = "SelectedRow";
            TableForSelecterCells = TableForSelecterCells.DefaultView.ToTable();
            int IndexCurrRow = 0;
            int PrevRow = -1;
            SelectedRowsCount = 0;
            for (int i = 0; i < TableForSelecterCells.Rows.Count; i++)
            {
                IndexCurrRow = (int)TableForSelecterCells.Rows[i]["SelectedRow"];
                if (PrevRow != IndexCurrRow)
                {                    
                    SelectedRowsCount = SelectedRowsCount+1;
                    PrevRow = IndexCurrRow;
                }
            }
        }
        // The work table is emptied for the next call, the new figures are accepted so row 0
        // carries no pending changes, and RestoreStatistic is set so a later single selection
        // brings back the saved whole-table figures.
        TableForSelecterCells.Clear();
        StatisticTable.AcceptChanges();
        RestoreStatistic = true;
        }
        else
        {
            // With at most one cell or row selected, the saved figures are copied back column by
            // column only once; the flag is then cleared, so further single selections change
            // nothing.
            if (RestoreStatistic)
            {
                for (int i = 0; i < StatisticTable.Columns.Count; i++)
                {
                    StatisticTable.Rows[0][i] = StatisticsSavedForRestore.Rows[0][i];
                }
                StatisticTable.AcceptChanges();
                RestoreStatistic = false;
                return;
            }
        }

        // Puts back the default cursor after a range calculation or a single selection with
        // nothing to restore.
        Cursor.Current = Cursors.Default;
    }
    
      /*
    ------------------------------------------------------------------------------------

                           функции для работы с хранислищем состояния формы

    ------------------------------------------------------------------------------------

    */
    /// <summary>
    /// Формирует XML в котором содержится состояние формы по размерам и позиции разделителей
    /// </summary>
    public string GetFormOptions(System.Windows.Forms.Form SourceForm)
    {
      // Produces XML of the shape FormOptions with LocationX, LocationY, Height, Width and
      // WindowState attributes, plus an optional Splits child holding one Split element with Name,
      // Distance and FixedPanel per SplitContainer found. WindowState is stored by its enum name,
      // such as Normal or Maximized.
      XmlDocument xmldoc= new XmlDocument();
      XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", null, null);
      xmldoc.AppendChild(xmldecl);  
      XmlElement FormOptions = xmldoc.CreateElement("FormOptions");
      FormOptions.SetAttribute("LocationX", SourceForm.Location.X.ToString());
      FormOptions.SetAttribute("LocationY", SourceForm.Location.Y.ToString());
      FormOptions.SetAttribute("Height", SourceForm.Height.ToString());
      FormOptions.SetAttribute("Width", SourceForm.Width.ToString());
      FormOptions.SetAttribute("WindowState", SourceForm.WindowState.ToString());
      xmldoc.AppendChild(FormOptions);
      
      string SplitNames = "";
      string SplitDistance = "";
      string FixedPanelName = "";

      // SaveSplitPotition returns three comma-joined lists in the same order, which are split back
      // and read by the same index; they stay aligned only while no splitter name contains a
      // comma. Example: two containers give names "MainSplit,SideSplit", distances "120,300" and
      // fixed panels "None,Panel1".
      SaveSplitPotition(ref SplitNames, ref SplitDistance, ref FixedPanelName, SourceForm);


      // When the form has no SplitContainer, no Splits element is written.
      if (SplitNames != "")
      {
        
        XmlElement ElParent = xmldoc.CreateElement("Splits");

        string[] SplitNamesArr = SplitNames.Split(',');
        string[] SplitDistanceArr = SplitDistance.Split(',');
        string[] FixedPanelNameArr = FixedPanelName.Split(',');


        for (int i = 0; i < SplitNamesArr.Length; i++)
        {
          XmlElement El = xmldoc.CreateElement("Split");
          El.SetAttribute("Name", SplitNamesArr[i]);
          El.SetAttribute("Distance", SplitDistanceArr[i]);
          El.SetAttribute("FixedPanel", FixedPanelNameArr[i]);
          ElParent.AppendChild(El);
        }
        FormOptions.AppendChild(ElParent);

      }
      // OuterXml includes the declaration, which was created with no encoding or standalone
      // attribute.
      return xmldoc.OuterXml.ToString();
  
    }



    private void SaveSplitPotition(ref string SplitNames, ref string SplitDistance, ref string FixedPanelName, Control Ctrl)
    {
      // Walks the direct children of a control depth-first: each SplitContainer is recorded before
      // the containers inside its Panel1 and then its Panel2, and each TabControl is searched page
      // by page. Children of other container types are not descended into, so splitters inside
      // them are not saved.
      for (int x = 0; x < Ctrl.Controls.Count; x++)
      {

        if (Ctrl.Controls[x] is TabControl)
          SaveSplitPotitionInTab(ref SplitNames, ref SplitDistance, ref FixedPanelName, ((TabControl)Ctrl.Controls[x]));
        else if (Ctrl.Controls[x] is SplitContainer)
        {

          SplitContainer SCtrl = ((SplitContainer)Ctrl.Controls[x]);



          // Both orientations append the same three values and recurse the same way.
          if (SCtrl.Orientation == Orientation.Horizontal)
          {
            // A separator is added only when the list is already non-empty, so the lists never
            // start with a comma.
            SplitNames = SplitNames + (SplitNames == "" ? "" : ",") + SCtrl.Name;
            SplitDistance = SplitDistance + (SplitDistance == "" ? "" : ",") + SCtrl.SplitterDistance.ToString();
            FixedPanelName = FixedPanelName + (FixedPanelName == "" ? "" : ",") + SCtrl.FixedPanel.ToString();


            SaveSplitPotition(ref SplitNames, ref SplitDistance, ref FixedPanelName, SCtrl.Panel1);
            SaveSplitPotition(ref SplitNames, ref SplitDistance, ref FixedPanelName, SCtrl.Panel2);
          }
          else
          {
            SplitNames = SplitNames + (SplitNames == "" ? "" : ",") + SCtrl.Name;
            SplitDistance = SplitDistance + (SplitDistance == "" ? "" : ",") + SCtrl.SplitterDistance.ToString();
            FixedPanelName = FixedPanelName + (FixedPanelName == "" ? "" : ",") + SCtrl.FixedPanel.ToString();



            SaveSplitPotition(ref SplitNames, ref SplitDistance, ref FixedPanelName, SCtrl.Panel1);
            SaveSplitPotition(ref SplitNames, ref SplitDistance, ref FixedPanelName, SCtrl.Panel2);
          }

         
        }
      }

    }
    
    private void SaveSplitPotitionInTab(ref string SplitNames, ref string SplitDistance, ref string FixedPanelName, TabControl tab)
    {
      // Searches every tab page, not only the visible one, so splitters on pages not currently
      // shown are saved too.
      for (int x = 0; x < tab.TabPages.Count; x++)
      {
        SaveSplitPotition(ref SplitNames, ref SplitDistance, ref FixedPanelName, tab.TabPages[x]);
      }
    }



  }
}
