using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        /// <summary>
        /// Fills GroupTypeItemsLoc and GroupFunctionLoc with the translated GroupTypeItems and GroupFunction.
        /// </summary>
        public void FillGroupTypes(DORVOTRO_Interface pDORVOTRO_Interface)
        {
            for (int i = 0; i < GroupTypeItems.Length; i++)
                GroupTypeItemsLoc[i] = GroupTypeItems[i] == "" ? "" : TranslateString(GroupTypeItems[i], pDORVOTRO_Interface, "VELVETRO");
            for (int i = 0; i < GroupFunction.Length; i++)
                GroupFunctionLoc[i] = GroupFunction[i] == "" ? "" : TranslateString(GroupFunction[i], pDORVOTRO_Interface, "VELVETRO");
        }

        /// <summary>
        /// The group settings as GroupXML_ToGroupDataTable reads them: MainInfo with the SQL, and one
        /// Field per grouped row with its Group_type and Function indexes.
        /// </summary>
        public string ConstructGroupXML(DataTable GroupDataTable, bool SQLManual, string SQL_String, DPCCstruct DPCC, string StyleName, string ViewName)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlElement root = doc.CreateElement("Group");
            doc.AppendChild(root);
            System.Xml.XmlElement main = doc.CreateElement("MainInfo");
            main.SetAttribute("SQL_String", SQL_String ?? "");
            main.SetAttribute("SQL_WHEREManual", SQLManual.ToString());
            main.SetAttribute("StyleName", StyleName ?? "");
            main.SetAttribute("ViewName", ViewName ?? "");
            root.AppendChild(main);
            foreach (DataRow row in GroupDataTable.Rows)
            {
                string groupType = row["GroupTypeIndex"].ToString();
                string function = row["FunctionIndex"].ToString();
                if ((groupType == "" || groupType == "0") && (function == "" || function == "0")) continue;
                System.Xml.XmlElement field = doc.CreateElement("Field");
                field.SetAttribute("FieldName", row["Field"].ToString());
                System.Xml.XmlElement item = doc.CreateElement("Item");
                item.SetAttribute("Group_type", groupType);
                item.SetAttribute("Function", function);
                field.AppendChild(item);
                root.AppendChild(field);
            }
            return doc.OuterXml;
        }

        /// <summary>
        /// SELECT over the view with one column per grouped row (the field, or the date parts its
        /// group type names) and one per function, grouped by the grouped columns. The WHERE part is
        /// the filter, or the manual SQL text when SQLManual is set.
        /// </summary>
        public string ConstructGroupSQL(DataBase ActiveDatabase, string ViewName, DataTable GroupDataTable, bool SQLManual, string SQL_String, string WHERE, DPCCstruct DPCC)
        {
            string select = "", groupBy = "";
            foreach (DataRow row in GroupDataTable.Rows)
            {
                string field = "[" + row["Field"].ToString().Replace("]", "]]") + "]";
                int groupType = MyORIS_Tools.GetIntValue(row["GroupTypeIndex"].ToString());
                int function = MyORIS_Tools.GetIntValue(row["FunctionIndex"].ToString());
                if (groupType > 0 && groupType < GroupTypeItems.Length)
                {
                    string expression = groupType == 1 ? field : "";
                    if (groupType > 1)
                        foreach (string part in GroupTypeItems[groupType].Split(new[] { " - " }, StringSplitOptions.None))
                            expression += (expression == "" ? "" : ",") + "DATEPART(" + (part == "Day" ? "dd" : part.ToLower()) + "," + field + ")";
                    select += (select == "" ? "" : ",") + expression;
                    groupBy += (groupBy == "" ? "" : ",") + expression;
                }
                if (function > 0 && function < GroupFunction.Length)
                {
                    string[] functions = { "", "SUM", "AVG", "MIN", "MAX", "COUNT" };
                    select += (select == "" ? "" : ",") + functions[function] + "(" + field + ") AS " + field;
                }
            }
            if (select == "") select = "*";
            string where = SQLManual ? (SQL_String ?? "") : (WHERE ?? "");
            return "SELECT " + select + " FROM [" + ViewName + "]" + (where.Trim() == "" ? "" : " WHERE " + where) + (groupBy == "" ? "" : " GROUP BY " + groupBy);
        }

        /// <summary>
        /// Colours the SQL words of the box blue and its quoted texts red.
        /// </summary>
        public void ColoringSQL_String(RichTextBox SQLBox)
        {
            int selectionStart = SQLBox.SelectionStart;
            SQLBox.SelectAll();
            SQLBox.SelectionColor = Color.Black;
            foreach (Match m in Regex.Matches(SQLBox.Text, @"\b(SELECT|FROM|WHERE|AND|OR|NOT|IN|IS|NULL|LIKE|BETWEEN|GROUP|BY|ORDER|AS|SUM|AVG|MIN|MAX|COUNT|DATEPART|TOP|DISTINCT)\b", RegexOptions.IgnoreCase))
            {
                SQLBox.Select(m.Index, m.Length);
                SQLBox.SelectionColor = Color.Blue;
            }
            foreach (Match m in Regex.Matches(SQLBox.Text, @"N?'[^']*'"))
            {
                SQLBox.Select(m.Index, m.Length);
                SQLBox.SelectionColor = Color.Red;
            }
            SQLBox.Select(selectionStart, 0);
        }

        /// <summary>
        /// Translates the captions of the table's columns; the column names stay, since import reads them.
        /// </summary>
        public void TranslateDatatableColumns(DataTable pDataTable, DORVOTRO_Interface pDORVOTRO_Interface, string DLL_Name)
        {
            if (pDataTable == null || String.IsNullOrEmpty(DLL_Name)) return;
            foreach (DataColumn column in pDataTable.Columns)
                column.Caption = TranslateString(column.Caption, pDORVOTRO_Interface, DLL_Name);
        }

        /// <summary>
        /// Translates each item of a comma separated list.
        /// </summary>
        public string TranslateCommaSeparatedString(string CommaSeparatedString, DORVOTRO_Interface pDORVOTRO_Interface, string DLL_Name)
        {
            if (String.IsNullOrEmpty(CommaSeparatedString) || String.IsNullOrEmpty(DLL_Name)) return CommaSeparatedString ?? "";
            string[] items = CommaSeparatedString.Split(',');
            for (int i = 0; i < items.Length; i++)
                items[i] = TranslateString(items[i], pDORVOTRO_Interface, DLL_Name);
            return String.Join(",", items);
        }
    
        /// <summary>
        /// The column names of an imported table back in the names of ColumnNamesForImport (comma
        /// separated), where the file has them translated.
        /// </summary>
        public void BackTranslateDatatableColumns(string ColumnNamesForImport, DORVOTRO_Interface pDORVOTRO_Interface, string DLL_Name, DataTable pDataTable)
        {
            if (pDataTable == null || String.IsNullOrEmpty(ColumnNamesForImport) || String.IsNullOrEmpty(DLL_Name)) return;
            foreach (string name in ColumnNamesForImport.Split(','))
            {
                string translated = TranslateString(name, pDORVOTRO_Interface, DLL_Name);
                if (translated != name && pDataTable.Columns.Contains(translated) && !pDataTable.Columns.Contains(name))
                    pDataTable.Columns[translated].ColumnName = name;
            }
        }

        /// <summary>
        /// Selects the grid's rows of the records whose IDs (comma separated) are given.
        /// </summary>
        public void SelectMultipleCellsByID(string IDs, DataTreeGridView dataTreeGridView, string IDFieldName)
        {
            if (String.IsNullOrEmpty(IDs) || dataTreeGridView.SourceDataTable == null) return;
            dataTreeGridView.treeGridView1.ClearSelection();
            foreach (string id in IDs.Split(','))
            {
                int value;
                if (!Int32.TryParse(id.Trim(), out value)) continue;
                int row = dataTreeGridView.ExistsTreeColumn ? dataTreeGridView.treeGridView1.GetTreeIndexByNodeID(value)
                    : MyORIS_Tools.FindInDataTable(dataTreeGridView.SourceDataTable, IDFieldName, value.ToString(), 0, false);
                if (row >= 0 && row < dataTreeGridView.treeGridView1.Rows.Count)
                    dataTreeGridView.treeGridView1.Rows[row].Selected = true;
            }
        }
    }
}
