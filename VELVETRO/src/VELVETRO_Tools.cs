/*
 * Decides how each column of a DataTable should be edited and captioned, and offers a few column,
 * date and chart helpers around that. The column methods read per-column settings from a
 * field-declaration table, whose rows are matched by their Description value and in some methods
 * by Field when Description is empty. The first matching row can override the caption, the image
 * flag or the editor kind. Whenever no row applies, or the row sets no usable type, they fall back
 * to DetectStandatdColumnType, which picks an editor from the column's CLR data type. Each scan
 * starts afresh, so the methods can be called in any order.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        private ColumnEditTypeENUM ColumnEditType;
        private bool SetFontSize;
        private bool SetFontStyle;
        private bool SetFontUnit;

        public Form ParentForm;
        
        #region public methods

        /// <summary>
        /// Занчтожить все объекты
        /// </summary>
        public void Dispose()
        {
            // The table reference is cleared before MyORIS_Tools is disposed; the two steps are
            // independent of each other.
            TableForSelecterCells = null;
            MyORIS_Tools.Dispose();
        }

        /// <summary>
        /// Получить тип ячейки и её заголовок из таблицы FieldDeclarationTable
        /// </summary>
        /// <param name="DataTable_">Источник данных - DataTable_</param>
        /// <param name="FieldDeclarationTable">Источник данных - FieldDeclarationTable</param>
        /// <param name="columnName">Имя столбца источника данных - columnName</param>
        /// <param name="ColumnCaption">Имя поля в визуальном компоненте из FieldDeclarationTable - Description</param>
        /// <param name="FieldHasImage">Поле содержит изображение</param>
        /// <returns></returns>
        public ColumnEditTypeENUM GetColumnEditTypeAndCaption(DataTable DataTable_, DataTable FieldDeclarationTable, string columnName, ref string ColumnCaption, ref bool FieldHasImage)
        {
            // Both ref outputs are reset first, so a caller always gets the plain column name and
            // no image flag unless a matching declaration row says otherwise.
            ColumnCaption = columnName;
            FieldHasImage = false;

            if (FieldDeclarationTable != null)
                foreach (DataRow row in FieldDeclarationTable.Rows)
                {
                    // Only the first row whose Description equals columnName is used, because
                    // every path inside this block returns. A column with no matching row goes
                    // straight to type detection below.
                    if (row["Description"].ToString() == columnName)
                    {
                        // A caption made only of whitespace is ignored, but a non-blank caption is
                        // returned untrimmed.
                        if (row["Caption"].ToString().Trim() != "") ColumnCaption = row["Caption"].ToString();
                        // A DBNull cell counts as false; any text other than exactly "True" also
                        // leaves the flag false.
                        if (!DBNull.Value.Equals(row["FieldWithImage"]) && row["FieldWithImage"].ToString() == "True") FieldHasImage = true;

                        // An explicit FieldUpdateType wins over IsPicture and ShowCheckBox.
                        // Enum.IsDefined accepts the stored value only if it matches the enum's
                        // underlying type or one of its member names.
                        if (row["FieldUpdateType"].ToString().Trim() != "" && Enum.IsDefined(typeof(ColumnEditTypeENUM), row["FieldUpdateType"]))
                        {
                            // Both branches return the stored value, so here Disable is passed on
                            // as is. GetColumnTypeAndCaption, by contrast, swaps Disable and Auto
                            // for the detected type.
                            if ((ColumnEditTypeENUM)row["FieldUpdateType"] == ColumnEditTypeENUM.Disable) return ColumnEditTypeENUM.Disable;
                                else return (ColumnEditTypeENUM)row["FieldUpdateType"];

                        }
                        else
                        {
                            // With no usable FieldUpdateType, the checks run in a fixed order:
                            // picture first, then check box, then detection by data type.
                            if (!DBNull.Value.Equals(row["IsPicture"]) && row["IsPicture"].ToString() == "True")
                            {
                                return ColumnEditTypeENUM.ImagePicker;
                            }

                            if (row["ShowCheckBox"].ToString().Trim() == "True") return ColumnEditTypeENUM.CheckBox;

                            return DetectStandatdColumnType(DataTable_, columnName);
                        }

                    }
                }

            return DetectStandatdColumnType(DataTable_, columnName);
        }

        /// <summary>
        /// Same lookup as GetColumnEditTypeAndCaption, except that a stored Auto or Disable is
        /// replaced by the type detected from the data column. The result therefore reflects how a
        /// value is shown rather than whether it may be edited.
        /// </summary>
        public ColumnEditTypeENUM GetColumnTypeAndCaption(DataTable DataTable_, DataTable FieldDeclarationTable, string columnName, ref string ColumnCaption, ref bool FieldHasImage)
        {
            ColumnCaption = columnName;
            FieldHasImage = false;

            if (FieldDeclarationTable != null)
                foreach (DataRow row in FieldDeclarationTable.Rows)
                {
                    if (row["Description"].ToString() == columnName)
                    {
                        if (row["Caption"].ToString().Trim() != "") ColumnCaption = row["Caption"].ToString();
                        if (!DBNull.Value.Equals(row["FieldWithImage"]) && row["FieldWithImage"].ToString() == "True") FieldHasImage = true;

                        if (row["FieldUpdateType"].ToString().Trim() != "" && Enum.IsDefined(typeof(ColumnEditTypeENUM), row["FieldUpdateType"]))
                        {
                            // Example: a row with FieldUpdateType Disable over an Int32 column
                            // yields NumericBox here, but Disable from
                            // GetColumnEditTypeAndCaption.
                            if ((ColumnEditTypeENUM)row["FieldUpdateType"] == ColumnEditTypeENUM.Auto || (ColumnEditTypeENUM)row["FieldUpdateType"] == ColumnEditTypeENUM.Disable) 
                                return DetectStandatdColumnType(DataTable_, columnName);
                                else return (ColumnEditTypeENUM)row["FieldUpdateType"];

                        }
                        else
                        {
                            if (!DBNull.Value.Equals(row["IsPicture"]) && row["IsPicture"].ToString() == "True")
                            {
                                return ColumnEditTypeENUM.ImagePicker;
                            }

                            if (row["ShowCheckBox"].ToString().Trim() == "True") return ColumnEditTypeENUM.CheckBox;

                            return DetectStandatdColumnType(DataTable_, columnName);
                        }

                    }
                }

            return DetectStandatdColumnType(DataTable_, columnName);
        }

        /// <summary>
        /// Получить тип ячейки из таблицы FieldDeclarationTable
        /// </summary>
        /// <param name="DataTable_">Источник данных - DataTable_</param>
        /// <param name="FieldDeclarationTable">Источник данных - FieldDeclarationTable</param>
        /// <param name="columnName">Имя столбца источника данных - columnName</param>
        /// <param name="GetEditType">false = автоопределение типа ячейки, если FieldUpdateType = 1 / true = вернуть тип из FieldUpdateType</param>
        /// <returns></returns>
        public ColumnEditTypeENUM GetColumnType(DataTable DataTable_, DataTable FieldDeclarationTable, string columnName, bool GetEditType = false)
        {
            if (FieldDeclarationTable != null)
                foreach (DataRow row in FieldDeclarationTable.Rows)
                {
                    // A declaration row with an empty Description is matched by its Field value
                    // instead, so rows without a display name still apply. The caption methods do
                    // not have this fallback.
                    if (row["Description"].ToString() == columnName || (row["Description"].ToString() == "" && row["Field"].ToString() == columnName))
                    {
                        // A DataRow indexer returns DBNull rather than null for an empty cell, and
                        // DBNull converts to "". Such cells are therefore caught by the
                        // empty-string test below.
                        if (row["FieldUpdateType"] != null)
                        {
                            if (row["FieldUpdateType"].ToString() == "" || row["FieldUpdateType"].ToString() == "0") return DetectStandatdColumnType(DataTable_, columnName);

                            // Example: a stored "1" with GetEditType false gives the detected
                            // type, e.g. DateTimePicker for a DateTime column. With GetEditType
                            // true it falls through and returns enum value 1.
                            if (row["FieldUpdateType"].ToString() == "1" && !GetEditType) return DetectStandatdColumnType(DataTable_, columnName);

                            if (Enum.IsDefined(typeof(ColumnEditTypeENUM), row["FieldUpdateType"])) return (ColumnEditTypeENUM)row["FieldUpdateType"];
                        }
                        // A matching row whose value is not a defined enum member also ends in
                        // detection.
                        return DetectStandatdColumnType(DataTable_, columnName);
                    }
                }

            return DetectStandatdColumnType(DataTable_, columnName);
        }

        /// <summary>
        /// Узнать тип поля таблицы
        /// </summary>
        /// <param name="DataTable_">Таблица, содержащая источник данных - DataTable_</param>
        /// <param name="columnName">Имя столбца в таблице - DataTable_/columnName</param>
        /// <returns></returns>
        public ColumnEditTypeENUM DetectStandatdColumnType(DataTable DataTable_, string columnName)
        {
            // Without a data table there is no type to inspect, so plain text editing is the
            // default.
            if (DataTable_ == null) return ColumnEditTypeENUM.TextBox;

            DataColumn column;
            column = DataTable_.Columns[columnName];
            // The DataColumnCollection string indexer can match a name case-insensitively. The
            // exact comparison makes a column named "qty" not count as "Qty", and such a case-only
            // match gets TextBox.
            if (column != null && column.ColumnName.ToString() == columnName)
            {
                // Every integer and floating-point type, including Decimal, maps to NumericBox.
                if (column.DataType == typeof(System.Int16) ||
                    column.DataType == typeof(System.Int32) ||
                    column.DataType == typeof(System.Int64) ||
                    column.DataType == typeof(System.UInt16) ||
                    column.DataType == typeof(System.UInt32) ||
                    column.DataType == typeof(System.UInt64) ||
                    column.DataType == typeof(System.SByte) ||
                    column.DataType == typeof(System.Byte) ||
                    column.DataType == typeof(System.Single) ||
                    column.DataType == typeof(System.Decimal) ||
                    column.DataType == typeof(System.Double)) return ColumnEditTypeENUM.NumericBox;
                else
                    if (column.DataType == typeof(System.DateTime) || column.DataType == typeof(System.TimeSpan)) return ColumnEditTypeENUM.DateTimePicker;
                        else
                            if (column.DataType == typeof(System.Boolean)) return ColumnEditTypeENUM.CheckBox;
                                else
                                    if (column.DataType == typeof(byte[])) return ColumnEditTypeENUM.Auto;

                // Types not listed above, such as String, Char or Guid, get TextBox. A byte[]
                // column gets Auto, which leaves the choice open to the caller.
                return ColumnEditTypeENUM.TextBox;
            }
            else return ColumnEditTypeENUM.TextBox;
        }

        /// <summary>
        /// Проверить тип колонки в источнике данных на тип float, double
        /// true - колонка содержит дробное число (double)
        /// false - колонка целочисленная
        /// </summary>
        /// <param name="DataTable_">Источника даных</param>
        /// <param name="columnName">Имя столбца</param>
        /// <returns></returns>
        public bool IsColumnTypeFloat(DataTable DataTable_, string columnName)
        {
            // Columns are matched by exact, case-sensitive name. A matching column of a
            // non-numeric type returns neither value here, so the loop runs on and the method ends
            // with false.
            foreach (DataColumn column in DataTable_.Columns)
                if (column.ColumnName.ToString() == columnName)
                {
                    if (column.DataType == typeof(System.Int16) ||
                        column.DataType == typeof(System.Int32) ||
                        column.DataType == typeof(System.Int64) ||
                        column.DataType == typeof(System.UInt16) ||
                        column.DataType == typeof(System.UInt32) ||
                        column.DataType == typeof(System.UInt64) ||
                        column.DataType == typeof(System.SByte) ||
                        column.DataType == typeof(System.Byte) ||
                        column.DataType == typeof(System.SByte)) return false;
                    else
                        if (column.DataType == typeof(System.Decimal) ||
                            column.DataType == typeof(System.Double) ||
                            column.DataType == typeof(System.Single)) return true;
                }

            // An absent column, or one that is neither integer nor floating-point, reports false.
            return false;
        }

        /// <summary>
        /// Проверить наличие данного столбца в источнике данных
        /// </summary>
        /// <param name="DataTable_">Источника даных</param>
        /// <param name="columnName">Имя столбца</param>
        /// <returns></returns>
        public bool IsColumnExists(DataTable DataTable_, string columnName)
        {

            // Uses exact, case-sensitive comparison, unlike the DataTable column indexer.
            foreach (DataColumn column in DataTable_.Columns)
                if (column.ColumnName.ToString() == columnName) return true;

            return false;
        }

        /// <summary>
        /// Проверить наличие данного столбца в DataGridView
        /// </summary>
        /// <param name="_dataGridView">DataGridView</param>
        /// <param name="columnName">Имя столбца</param>
        /// <returns></returns>
        public bool IsColumnExists(DataGridView _dataGridView, string columnName)
        {

            // Compares the grid column's Name, not its HeaderText or DataPropertyName.
            foreach (DataGridViewColumn column in _dataGridView.Columns)
                if (column.Name.ToString() == columnName) return true;

            return false;
        }

        /// <summary>
        /// Получить индекс столбца в DataGridView
        /// </summary>
        /// <param name="_dataGridView"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public int GetColumnEndex(DataGridView _dataGridView, string columnName)
        {
            // -1 means no column with that name was found.
            int End = -1;

            // The loop does not stop on a match, so if names repeat, the index of the last such
            // column wins. The value is the position in the Columns collection, not the on-screen
            // DisplayIndex.
            foreach (DataGridViewColumn column in _dataGridView.Columns)
                if (column.Name.ToString() == columnName) End = column.Index;

            return End;
        }

        /// <summary>
        /// Получить описание столбца из таблицы FieldDeclarationTable
        /// </summary>
        /// <param name="DataTable_">Таблица исчтоник данных</param>
        /// <param name="FieldDeclarationTable">Таблица DeclarationTable</param>
        /// <param name="columnName">Имя столбца</param>
        /// <returns>Описание столбца - Caption или имя столбца - columnName</returns>
        public string GetColumnCaption(DataTable DataTable_, DataTable FieldDeclarationTable, string columnName)
        {
            if (FieldDeclarationTable != null)
                foreach (DataRow row in FieldDeclarationTable.Rows)
                {
                    // Rows with a blank caption are skipped rather than ending the search, so a
                    // later row with the same Description can still supply one.
                    if (row["Description"].ToString() == columnName && row["Caption"].ToString().Trim() != "") return row["Caption"].ToString();
                }

            return columnName;
        }
        /// <summary>
        /// Rows are matched by Description, or by Field when Description is empty, as in
        /// GetColumnType. Unlike the other lookups, the scan continues past a matching row that is
        /// not marked, so any matching row marked "True" is enough.
        /// </summary>
        public bool IsColumnIdentityIncrement(DataTable DataTable_, DataTable FieldDeclarationTable, string columnName)
        {
            if (FieldDeclarationTable != null)
                foreach (DataRow row in FieldDeclarationTable.Rows)
                {
                    if (row["Description"].ToString() == columnName || (row["Description"].ToString() == "" && row["Field"].ToString() == columnName))
                    {
                        // The try block makes a declaration table without an IsAutoIncrement
                        // column, or any failing read, count as not auto-increment instead of
                        // throwing.
                        try
                        {
                            if (row["IsAutoIncrement"].ToString().Trim() == "True") return true;
                        }
                        catch
                        { }
                    }
                }

            return false;
        }

        /// <summary>
        /// Получить имя колонки в источнике данных по её описанию из таблицы FieldDeclarationTable
        /// </summary>
        /// <param name="DataTable_">Таблица источник данных</param>
        /// <param name="FieldDeclarationTable">Таблица DeclarationTable</param>
        /// <param name="columnName">Имя столбца</param>
        /// <returns></returns>
        public string GetDataFieldByDescription(DataTable DataTable_, DataTable FieldDeclarationTable, string columnName)
        {
            if (FieldDeclarationTable != null)
                foreach (DataRow row in FieldDeclarationTable.Rows)
                {
                    // Maps a display description back to the data field name. If no row with a
                    // non-blank Field matches, the input comes back unchanged, so callers can pass
                    // a real field name too.
                    if (row["Description"].ToString() == columnName && row["Field"].ToString().Trim() != "") return row["Field"].ToString();
                }

            return columnName;
        }

        /// <summary>
        /// A call with only the string argument binds to this overload rather than the one with
        /// optional offsets.
        /// </summary>
        public string ConvertStringDateTimeToUniversalFormat(string SourceDateTiem)
        {
            DateTime DateTimeColumn;
            string outStr = "";
            try
            {
                // Parsing follows the current culture's date rules.
                DateTimeColumn = Convert.ToDateTime(SourceDateTiem);
                // Month and day are not zero-padded, and TimeOfDay prints hours, minutes and
                // seconds plus a fraction only when one exists. Example: month 3, day 5 at 14:07
                // gives "-3-5 14:07:00" after the year.
                outStr = DateTimeColumn.Year.ToString() + "-" + DateTimeColumn.Month.ToString() + "-" + DateTimeColumn.Day.ToString() + " " + DateTimeColumn.TimeOfDay.ToString();
            }
            catch
            { outStr = ""; }
            return outStr;
        }

        /// <summary>
        /// Reached only when at least one offset is passed. Unlike the single-argument version, a
        /// parse failure here propagates to the caller.
        /// </summary>
        public string ConvertStringDateTimeToUniversalFormat(string SourceDateTiem, double AddOrSubstDays = 0, double AddOrSubstSeconds = 0)
        {
            DateTime DateTimeColumn; 
            DateTimeColumn = Convert.ToDateTime(SourceDateTiem);
            // Offsets may be fractional or negative. For example, 0.5 days adds 12 hours and -1
            // moves back one day. Days are applied before seconds.
            if (AddOrSubstDays != 0) DateTimeColumn = DateTimeColumn.AddDays(AddOrSubstDays);
            if (AddOrSubstSeconds != 0) DateTimeColumn = DateTimeColumn.AddSeconds(AddOrSubstSeconds);
            
            return DateTimeColumn.Year.ToString() + "-" + DateTimeColumn.Month.ToString() + "-" + DateTimeColumn.Day.ToString() + " " + DateTimeColumn.TimeOfDay.ToString();
        }

        /// <summary>
        /// Builds an XML description of a chart from a table with Field, AxisX, AxisY and ChartType
        /// columns. The result has a ChartDescription root holding one AxisX element and one AxisY
        /// element that lists the series.
        /// </summary>
        public string GetChartDescription(DataTable _ChartDescriptionTable)
        {
             XmlDocument XmlDocument_ = new XmlDocument();
            XmlDeclaration XmlDeclaration_ = XmlDocument_.CreateXmlDeclaration("1.0", null, null);
            XmlDocument_.AppendChild(XmlDeclaration_);

            XmlElement XmlElement_ = XmlDocument_.CreateElement("ChartDescription");
            XmlDocument_.AppendChild(XmlElement_);

            XmlElement XmlElement_AxisX = XmlDocument_.CreateElement("AxisX");
            // Only the first row flagged for the X axis is used. If none is flagged, AxisX is
            // written without a Field attribute. Convert.ToBoolean throws on a DBNull flag, so
            // every row needs a value in AxisX and AxisY.
            for (int i = 0; i < _ChartDescriptionTable.Rows.Count; i++)
                if (Convert.ToBoolean(_ChartDescriptionTable.Rows[i]["AxisX"] ) )
                    {
                        XmlElement_AxisX.SetAttribute("Field", _ChartDescriptionTable.Rows[i]["Field"].ToString());
                        break;
                    }
            XmlElement_.AppendChild(XmlElement_AxisX);

            XmlElement XmlElement_AxisY = XmlDocument_.CreateElement("AxisY");
            XmlElement_.AppendChild(XmlElement_AxisY);
            // Every row flagged for the Y axis adds its own AxisYField, in table order, so several
            // series can share the chart.
            for (int i = 0; i < _ChartDescriptionTable.Rows.Count; i++)
                if (Convert.ToBoolean(_ChartDescriptionTable.Rows[i]["AxisY"]))
                {
                    XmlElement _XmlElement_AxisYField = XmlDocument_.CreateElement("AxisYField");
                    _XmlElement_AxisYField.SetAttribute("FieldName", _ChartDescriptionTable.Rows[i]["Field"].ToString());
                    _XmlElement_AxisYField.SetAttribute("ChartType", _ChartDescriptionTable.Rows[i]["ChartType"].ToString());
                    XmlElement_AxisY.AppendChild(_XmlElement_AxisYField);
                }

            // AxisY is already the root's last child, and appending an existing child moves it to
            // the end, so this leaves the document unchanged.
            XmlElement_.AppendChild(XmlElement_AxisY);



            // Returns the whole document, declaration included, as one string without indentation.
            return XmlDocument_.OuterXml.ToString();
        }

        #endregion
    }
}
