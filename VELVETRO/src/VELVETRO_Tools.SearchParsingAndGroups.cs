/*
 * Helpers for WinForms screens that build tool strips from data tables, ask for confirmation, and
 * check whether a form is in the middle of an edit or an open dropdown. They also search grid
 * rows, read an expression text around the caret to find an object, member and argument position,
 * merge rows between DataTables, and load group settings from XML into a group grid table. The
 * expression parsing is a set of character scans that share IsBreaker and the parenthesis and
 * quote skippers. The group functions expect CreateGroupDataField's columns and already-present
 * field rows before GroupXML_ToGroupDataTable fills them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using System.Threading;
using TreeGridViewLib;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        /// <summary>
        /// Rebuilds the tool strip from the table rows in order and skips rows marked Deleted. A
        /// Text starting with three dashes gives a separator; every other row becomes a button
        /// whose Tag is the row's GUID as a string. New buttons are appended to CustomButtoms,
        /// which is not cleared here, so buttons from earlier calls stay in that list.
        /// </summary>
        private void setButton(ToolStrip lCustomToolStrip, List<ToolStripButton> CustomButtoms, DataTable ButtonsDataTable)
        {
            // Clearing first makes a repeated call replace the strip's items instead of appending
            // to them.
            lCustomToolStrip.Items.Clear();
            for (int i = 0; i < ButtonsDataTable.Rows.Count; i++)
            {
                // Reading fields of a Deleted row throws, so those rows are skipped before any
                // field access.
                if (ButtonsDataTable.Rows[i].RowState != DataRowState.Deleted)
                {
                    bool IsSeparator = false;

                    // The length check keeps Substring in range; for example, Text "--" is too
                    // short and becomes a button titled "--".
                    if (ButtonsDataTable.Rows[i]["Text"].ToString().Length >= 3 &&
                        ButtonsDataTable.Rows[i]["Text"].ToString().Substring(0, 3) == "---")
                    {
                        lCustomToolStrip.Items.Add(new ToolStripSeparator());
                        IsSeparator = true;
                    }

                    if (IsSeparator == false)
                    {
                        CustomButtoms.Add(new ToolStripButton()
                        {
                            Tag = ButtonsDataTable.Rows[i]["GUID"].ToString(),
                            ImageAlign = ContentAlignment.MiddleLeft
                        });
                        // x is the index of the button just added, used for the property
                        // assignments below.
                        int x = CustomButtoms.Count - 1;
                        CustomButtoms[x].Text = ButtonsDataTable.Rows[i]["Text"].ToString();
                        CustomButtoms[x].AutoToolTip = true;

                        if (MyORIS_Tools.GetBooleanValue(ButtonsDataTable.Rows[i]["ShowText"].ToString()))
                        {
                            CustomButtoms[x].DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        else
                        {
                            CustomButtoms[x].DisplayStyle = ToolStripItemDisplayStyle.Image;
                        }

                        // The Image column may hold DBNull; any other value is cast directly to
                        // Image.
                        if (!DBNull.Value.Equals(ButtonsDataTable.Rows[i]["Image"]))  
                        {
                            CustomButtoms[x].Image = (Image)ButtonsDataTable.Rows[i]["Image"];
                        }
                        lCustomToolStrip.Items.Add(CustomButtoms[x]);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a non-modal record log for a single numeric record ID, with a fixed module string
        /// and false/empty for the last two options.
        /// </summary>
        public void ShowLog(OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, OA_BusinessObject.DataBase pActiveDataBase, string TableName,  int ID)
        {
            FormRecordLog wFormRecordLog = new FormRecordLog(pORIS_Interface, pActiveDataBase, 
                "MelroRo",
                 TableName,
                  ID,
                   false, "");
            wFormRecordLog.Show();
        }

        /// <summary>
        /// Same as the overload above, but takes the record IDs as one string instead of a single
        /// number.
        /// </summary>
        public void ShowLog(OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, OA_BusinessObject.DataBase pActiveDataBase, string TableName,  string IDs)
        {
            FormRecordLog wFormRecordLog = new FormRecordLog(pORIS_Interface, pActiveDataBase,
                "MelroRo",
                 TableName,
                  IDs,
                   false, "");
            wFormRecordLog.Show();
        }

		/// <summary>
		/// Returns true only when the user answers Yes. The default path uses a standard MessageBox
		/// with a warning icon and No as the default button. ForceShowMessageBox instead goes
		/// through the class's ShowMessageBox with an asterisk icon and Yes as the default. Closing
		/// the box or answering No falls through to false.
		/// </summary>
		public bool MessageAreYouSure(OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string FormName = "", bool ForceShowMessageBox = false)
        {
            if (!ForceShowMessageBox)
            {
                // A non-empty FormName is put in brackets on its own first line; for example,
                // "Orders" gives "[Orders]\n" followed by the translated warning.
                DialogResult dr = MessageBox.Show((FormName == "" ? "" : "[" + FormName + "]\n") + TranslateString("All changes will be lost.", pORIS_Interface, "VELVETRO") + "\n\n" +
                   TranslateString("Are you sure?", pORIS_Interface, "VELVETRO"), TranslateString("Attention!", pORIS_Interface, "VELVETRO"),
               MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.Yes)
                {
                    return true;
                }
            }
            else
            {
                DialogResult dr = ShowMessageBox(pORIS_Interface,
                    TranslateString("Attention!", pORIS_Interface, "VELVETRO"),
                    (FormName == "" ? "" : "[" + FormName + "]\n") + TranslateString("All changes will be lost.", pORIS_Interface, "VELVETRO") + "\n\n" +
                     TranslateString("Are you sure?", pORIS_Interface, "VELVETRO"),
                      "", "",
                       MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.Yes)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Recursively walks child controls and returns false as soon as one is mid-interaction: a
        /// focused ComboBox that is dropped down, a visible combo-button list, a table prompt in
        /// editing mode, or a visible editor inside a DataTreeGridView. True means none was found.
        /// As a side effect, a combo-button text box that has focus gets its Leave handler called
        /// directly, and the scan then continues.
        /// </summary>
        public bool DetectFocusOnFormControll(Control Ctrl)
        {
            foreach (Control ctrl in Ctrl.Controls)
            {
                // Container types are recursed into, and a false from any nested level returns
                // immediately without checking later siblings.
                if (ctrl is SplitContainer || ctrl is SplitterPanel)
                {
                    if (!DetectFocusOnFormControll(ctrl))
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (ctrl is TabControl)
                {
                    if (!DetectFocusOnFormControll(ctrl))
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (ctrl is TabPage)
                {
                    if (!DetectFocusOnFormControll(ctrl))
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (ctrl is GroupBox)
                {
                    if (!DetectFocusOnFormControll(ctrl))
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                // Tree grids are not recursed; their hosted editor controls are checked instead.
                if (ctrl is DataTreeGridView)
                {
                    if (!DetectFocusOnTreeGridViewUC((DataTreeGridView)ctrl))
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                // Any other Panel not matched above is recursed in the same way as the containers.
                if (ctrl is Panel)
                {
                    if (!DetectFocusOnFormControll(ctrl))
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                // A table prompt blocks only while its inner grid reports editing mode.
                if (ctrl is OUCTablePrompt)
                {
                    OUCTablePrompt p = (OUCTablePrompt)ctrl;
                    if (!p.dataTreeGridView1.IsStartEditingMode())
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                // An open list blocks. Otherwise a focused inner text box gets its Leave handler
                // run with null sender and arguments, and the loop moves on to the next control.
                if (ctrl is OUCComboButtonPrompt)
                {
                    OUCComboButtonPrompt p = (OUCComboButtonPrompt)ctrl;
                    if (p.oucComboButton1.MyFormComboButtonList != null && p.oucComboButton1.MyFormComboButtonList.Visible)
                    {
                        return false;
                    }

                    if (p.oucComboButton1.textBox1.Focused)
                    {
                        p.oucComboButton1.OUCComboButton_Leave(null, null);
                    }
                }
                else if (ctrl is ComboBox)
                {
                    ComboBox p = ctrl as ComboBox;
                    // Both conditions are needed: a list that is dropped down without focus does
                    // not block.
                    if (p.Focused && p.DroppedDown)
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (ctrl is OUCComboBoxPrompt)
                {
                    OUCComboBoxPrompt p = ctrl as OUCComboBoxPrompt;
                    if (p.oucComboBox1.comboBox1.Focused && p.oucComboBox1.comboBox1.DroppedDown)
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (ctrl is OUCComboButton)
                {
                    OUCComboButton p = (OUCComboButton)ctrl;
                    // When no list form has been created, this control is not checked at all,
                    // including its text box.
                    if (p.MyFormComboButtonList != null)
                    {
                        if (p.MyFormComboButtonList.Visible)
                        {
                            return false;
                        }

                        if (p.textBox1.Focused)
                        {
                            p.OUCComboButton_Leave(null, null);
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Treats any visible child of the listed editor types as an edit in progress and returns
        /// false. Hidden editors and controls of other types are ignored.
        /// </summary>
        private bool DetectFocusOnTreeGridViewUC(DataTreeGridView dataTreeGridView)
        {
            foreach (Control ctrl in dataTreeGridView.Controls)
            {
                if (ctrl.Visible)
                {
                    if (ctrl is OUCNumericTextBox ||
                        ctrl is OUCDocumentPicker ||
                        ctrl is OUCComboBox ||
                        ctrl is OUCComboButton ||
                        ctrl is OUCImagePicker ||
                        ctrl is OUCCheckBox ||
                        ctrl is OUCTextBoxButton ||
                        ctrl is OUCDateTimePicker)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the index of the first row after StartPosition whose cell in the named column
        /// matches, or -1 when the grid is null, no column has that Name, or nothing matches. With
        /// the default StartPosition of -1 the search starts at row 0; pass the previous hit to
        /// find the next one. FindContecst true does a case-sensitive substring match on the
        /// displayed FormattedValue. False requires exact equality with the raw Value's text.
        /// </summary>
        public int FindInDataGridView(DataGridView pDataGridView, string FieldNameForFind, string FindWhat, int StartPosition = -1, bool FindContecst = true, bool FindStartString = false)
        {
            if (pDataGridView == null)
            {
                return -1;
            }

            // Columns are matched by Name, exactly and with case, not by header text.
            int ColumnIndex = -1;
            for (int i = 0; i < pDataGridView.Columns.Count; i++)
            {
                if (pDataGridView.Columns[i].Name == FieldNameForFind)
                {
                    ColumnIndex = i;
                    break;
                }
            }

            if (ColumnIndex == -1)
            {
                return -1;
            }
            //Search in the loaded rows
            if (FindContecst)
            {
                // The search is exclusive of StartPosition; for example, StartPosition 4 begins at
                // row 5.
                for (int i = StartPosition + 1; i < pDataGridView.Rows.Count; i++)
                {
                    // Per-row failures are swallowed, so such a row simply does not match and the
                    // search goes on.
                    try
                    {
                        if (pDataGridView.Rows[i].Cells[ColumnIndex].FormattedValue.ToString().IndexOf(FindWhat) >= 0)
                        {
                            return i;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                for (int i = StartPosition + 1; i < pDataGridView.Rows.Count; i++)
                {
                    try
                    {
                        // A null cell Value throws on ToString and that row is skipped by the
                        // empty catch.
                        if (pDataGridView.Rows[i].Cells[ColumnIndex].Value.ToString() == FindWhat)
                        {
                            return i;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Searches the DataTable behind a tree grid rather than its cells, going forward or
        /// backward from StartPosition (exclusive). It returns the position reached, or -1. The
        /// match rule depends on the DataColumn type: numbers and dates are first formatted with
        /// the grid column's format, booleans match "0" or "1", and other text is compared
        /// case-insensitively. With ExistsTreeColumn, each position is mapped to a table row
        /// through GetTableIndex.
        /// </summary>
        public int FindInDataGridView(TreeGridViewLib.TreeGridView treeGridView, DataTable SourceDataTable, DataGridViewColumn DGVC, string FieldNameForFind, string FindWhat, int StartPosition = -1, bool FindContecst = true, bool FindStartString = false, bool ExistsTreeColumn = false, bool IsForward = true)
        {
            if (SourceDataTable == null)
            {
                return -1;
            }

            // An unknown column name yields null here. Reading DataType then throws inside the try
            // for every row, so the result is -1.
            DataColumn dtc = SourceDataTable.Columns[FieldNameForFind];

            // Despite its name, ColumnIndex is the row position. For example, StartPosition -1
            // going forward starts at 0, while StartPosition 0 going backward gives -1 and returns
            // at once.
            int ColumnIndex = StartPosition + 1;
            if (IsForward == false)
            {
                ColumnIndex = StartPosition - 1;
            }
            // The range check uses the table's row count even when positions are later mapped
            // through GetTableIndex.
            if (ColumnIndex >= SourceDataTable.Rows.Count || ColumnIndex < 0)
            {
                return -1;
            }
            
            bool DataFund = true;
            while (DataFund)
            {
                try
                {
                    int ActuallIndex = ColumnIndex;
                    
                    if (ExistsTreeColumn)
                    {
                        ActuallIndex = treeGridView.GetTableIndex(ColumnIndex);
                    }

                    // The cell value is rounded through the display format before the numeric
                    // comparison. For example, with format "0.00" a stored 3.456 becomes "3.46",
                    // so searching "3.46" matches and "3.456" does not. Non-numeric search text
                    // throws and no row matches.
                    if (dtc.DataType == typeof(int) || dtc.DataType == typeof(double))
                    {
                        string u = DGVC.DefaultCellStyle.Format;
                        string a = double.Parse(SourceDataTable.Rows[ActuallIndex][FieldNameForFind].ToString()).ToString(u);
                        if (double.Parse(a) == double.Parse(FindWhat))
                        {
                            return ColumnIndex;
                        }
                    }
                    else if (dtc.DataType == typeof(DateTime) || dtc.DataType == typeof(TimeSpan))
                    {
                        string u = DGVC.DefaultCellStyle.Format;
                        // The formatted date text is prefix-matched, because context search is
                        // passed as false, so typing the start of the displayed value finds the
                        // row.
                        string a = DateTime.Parse(SourceDataTable.Rows[ActuallIndex][FieldNameForFind].ToString()).ToString(u);

                        if (CompareValues(a, FindWhat, false, false))
                        {
                            return ColumnIndex;
                        }
                    }
                    else if (dtc.DataType == typeof(bool))
                    {
                        // Only a trimmed "0" or "1" can match a boolean column; any other search
                        // text never matches.
                        if ((FindWhat.Trim() == "0" && bool.Parse(SourceDataTable.Rows[ActuallIndex][FieldNameForFind].ToString()) == false) ||
                            (FindWhat.Trim() == "1" && bool.Parse(SourceDataTable.Rows[ActuallIndex][FieldNameForFind].ToString())))
                        {
                            return ColumnIndex;
                        }
                    }
                    else
                    {
                        // The cell text is upper-cased here and CompareValues upper-cases
                        // FindWhat, which makes the match case-insensitive. FindContecst chooses
                        // between a substring match and a prefix match.
                        string a = SourceDataTable.Rows[ActuallIndex][FieldNameForFind].ToString().ToUpper();
                        if (CompareValues(a, FindWhat, FindContecst, false))
                        {
                            return ColumnIndex;
                        }
                    }
                }
                catch
                {
                }

                // Steps one row per iteration. The loop ends after passing either end of the
                // table, with no wrap-around.
                if (IsForward)
                {
                    ColumnIndex++;
                    if (ColumnIndex >= SourceDataTable.Rows.Count)
                    {
                        DataFund = false;
                    }
                }
                else
                {
                    ColumnIndex--;
                    if (ColumnIndex < 0)
                    {
                        DataFund = false;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Expects DataGridValue to be upper-case already and upper-cases FindWhat only in the
        /// substring and prefix modes. WholeEqual compares both strings exactly as given. For
        /// example, value "ALPHA" with search "al" is true for substring and prefix but false for
        /// whole-equal. Any exception, such as a null argument, gives false.
        /// </summary>
        private bool CompareValues(string DataGridValue, string FindWhat, bool pContextSearch, bool WholeEqual)
        {
            try
            {
                if (pContextSearch)
                {
                    if (DataGridValue.IndexOf(FindWhat.ToUpper()) >= 0)
                    {
                        return true;
                    }
                }
                else
                {
                    if (WholeEqual==false)
                    {
                        // The length check keeps Substring in range; for example, value "AB" with
                        // search "ABC" is false.
                        if (DataGridValue.Length >= FindWhat.Length && DataGridValue.Substring(0, FindWhat.Length) == FindWhat.ToUpper())
                        {
                            return true;
                        }
                    }
                    else if (DataGridValue == FindWhat)
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Returns the directory part of the given path, or the application's startup folder when
        /// the path is empty or has no directory part. For example, a bare "file.txt" yields "" and
        /// so falls back to the startup path.
        /// </summary>
        public string GetInitDirectory(string FileNameEndPath = "")
        {
            string wDirectory = FileNameEndPath == "" ? "" : Path.GetDirectoryName(FileNameEndPath);
            if (wDirectory == "")
            {
                wDirectory = Application.StartupPath;
            }
            return wDirectory;
        }
        /// <summary>
        /// Shows the password form modally and returns true only when it closes with OK. How the
        /// password is checked is left to FormPassword.
        /// </summary>
        public bool IsProgrammingEnable()
        {
            FormPassword wFormPassword = new FormPassword();
            if (wFormPassword.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Fills slot 0 of each ref array from the scan around the caret and slot 1 from the call
        /// whose "(" encloses the caret, so every array needs at least two elements. Both slots are
        /// written whatever the result. For example, in "Obj.Meth(a,b)" with the caret before "b",
        /// slot 0 fails and slot 1 gives "Obj", "Meth" and 2.
        /// </summary>
        public bool ParseMethodName(string Text, int CurrPos, ref int[] StartPoz, ref string[] ObjectName, ref string[] MethodOrPropertyName,  ref int[] ParNumber)
        {
            //try the both options - method and property
            bool F1 =  ParseIndexedMethodName(0, Text, CurrPos, ref StartPoz[0], ref ObjectName[0], ref MethodOrPropertyName[0], ref ParNumber[0]);
            bool F2 = ParseIndexedMethodName(1, Text, CurrPos, ref StartPoz[1], ref ObjectName[1], ref MethodOrPropertyName[1],  ref ParNumber[1]);
            //each one can be parsed
            if (!F1)
            {
                return F2;
            }
            //at least one can be parsed
            return true;
        }

        /// <summary>
        /// Finds the object start, then the end of the object name at the following "." or "(",
        /// then the last character of the member name. It then counts the commas before the caret
        /// in the argument list. The outputs are assigned as the scan goes, so a false result can
        /// leave some of them already changed. Tracing "Obj.Meth(a,b)" with the caret at 11 and
        /// Index 1: StartPoz 0, ObjectName "Obj", member "Meth", ParNumber 2.
        /// </summary>
        public bool ParseIndexedMethodName(int Index, string Text, int CurrPos, ref int StartPoz, ref string ObjectName, ref string MethodOrPropertyName, ref int ParNumber)
        {
            int m = CurrPos;
            m = GetObjectStartPos(Index, Text, m);
            if (m == -1)
            {
                return false;
            }
            
            StartPoz = m;
            m = GetMethodStartpoz(Text, m);
            if (m == -1)
            {
                return false;
            }

            int CurrPoz = 0;
            CurrPoz = m;

            // This works out to m + 1 > Text.Length: the object name must end inside the text. It
            // rejects the Text.Length that GetMethodStartpoz returns when no "." or "(" follows.
            if (StartPoz + m - StartPoz + 1 > Text.Length)
            {
                return false;
            }
            //Object name
            ObjectName = Text.Substring(StartPoz, m - StartPoz + 1);

            m = GetMethodEndPOz(Text, m);
            if (m == -1)
            {
                return false;
            }
            //Method or property name
            if (m - CurrPoz - 1 >= 0)
            {
                MethodOrPropertyName = Text.Substring(CurrPoz + 2, m - CurrPoz - 1);
                // CurrPoz moves to just past the member name ("(" at 8 in the example) and becomes
                // the lower bound of the argument scan.
                CurrPoz = CurrPoz + MethodOrPropertyName.Length + 2;
            }
            ParNumber = -1;
            //number of parameters 
            string s = GetParsString(Text, CurrPos, CurrPoz);
            // An empty string means the caret is not past the member name, so ParNumber stays -1.
            if (s == "")
            {
                ParNumber = -1;
            }
            else
            {
                // The string has a leading space plus one comma per counted separator, so the
                // split length is commas + 1. That is the 1-based argument holding the caret: " ,"
                // gives 2.
                string[] t = s.Split(new char[] { ',' });
                ParNumber = t.Length;
            }
            return true;
        }
        /// <summary>
        /// Scans the trimmed text right to left from just before the last ")" down to
        /// MethodOrPropertyPoz. It adds one comma to the result for each comma left of CurrPos.
        /// Quoted strings and parenthesised groups are jumped over with the helpers, so their
        /// commas are not counted. It returns "" only when the caret is not past the member.
        /// </summary>
        private string GetParsString(string pText, int CurrPos, int MethodOrPropertyPoz)
        {
            
            if (CurrPos <= MethodOrPropertyPoz)
            {
                return "";
            }

            // The initial space keeps the result non-empty with no commas, so the caller counts
            // one argument.
            string wRet=" ";
            string Text = pText.Trim();
            int m = Text.Length - 1;

            // Finds the last ")" at or after MethodOrPropertyPoz. Without one, m stays at the last
            // character.
            for (int i = Text.Length - 1; i >= MethodOrPropertyPoz; i--)
            {
                if (Text.Substring(i, 1) == ")")
                {
                    m = i - 1;
                    break;
                }
            }

            for (int i = m; i >= MethodOrPropertyPoz; i--)
            {
                string sz = Text.Substring(i, 1);
                

                //ommit ) enclosed terms and pars
                if (sz != " ")
                {
                    // Jumps to the opening quote so that the loop's decrement continues left of
                    // the quoted string.
                    if (Text.Substring(i, 1) == "\"")
                    {
                        i = OmmitNestedApostrophe(Text, i, MethodOrPropertyPoz);
                    }
                    // The skipper returns the breaker before the group's opening "(" (or 0), so
                    // the scan resumes left of the whole group.
                    if (Text.Substring(i, 1) == ")")
                    {
                        i = OmmitNestedTermAndPars(Text, i);
                    }


                    // sz is the character read before any jump, and only commas left of the caret
                    // are counted.
                    if (sz == "," && i < CurrPos)
                    {
                        wRet = wRet + ",";
                    }

                    
                }
            }
            
            return wRet;
        }
        /// <summary>
        /// Scans forward from CurrPos and returns the index just before the first "(", ")", "," or
        /// space, which is the member name's last character. A double quote seen first returns -1,
        /// and reaching the end returns the last index. The dot after the object name is passed
        /// over as an ordinary character.
        /// </summary>
        private int GetMethodEndPOz(string Text, int CurrPos)
        {
            //move the caret to the end of the new method name
            if ( CurrPos > Text.Length)
            {
                return -1;
            }
            for (int i = CurrPos; i < Text.Length; i++)
            {
                switch (Text.Substring(i, 1))
                {
                    case "(":
                        {
                            return i - 1;
                        }
                    case ")":
                        {
                            return i - 1;
                        }
                    case ",":
                        {
                            return i - 1;
                        }
                    case " ":
                        {
                            return i - 1;
                        }
                    case "\"":
                        {
                            return -1;
                        }
                }
            }
            return Text.Length - 1;
        }
        /// <summary>
        /// Scans forward from the character after CurrPos and returns the index just before the
        /// first "." or "(", which is where the object name ends. Any other breaker seen first
        /// returns -1. If neither is found, it returns Text.Length.
        /// </summary>
        private int GetMethodStartpoz(string Text, int CurrPos)
        {
            //move the caret to the begining of the new method name
            if (CurrPos >= Text.Length)
            {
                return -1;
            }
            for (int i = CurrPos + 1; i < Text.Length; i++)
            {
                if (Text.Substring(i, 1) == "(")
                {
                    return i - 1;
                }
                if (IsBreaker(Text.Substring(i, 1)))
                {
                    return -1;
                }
                if (Text.Substring(i, 1) == ".")
                {
                    return i - 1;
                }
            }
            return Text.Length;
        }

        /// <summary>
        /// Index 0 scans left from the caret to the nearest breaker and returns that breaker's own
        /// index, or 0 at the start of the text. Index 1 scans left, skipping balanced
        /// parenthesised groups, to the "(" enclosing the caret. It then returns the index just
        /// after the nearest breaker before that "(", which is where the called name starts; it
        /// returns -1 when no "(" encloses the caret. CurrPos may equal Text.Length, meaning the
        /// caret is at the end.
        /// </summary>
        private int GetObjectStartPos(int Index, string Text, int CurrPos)
        {
            //move the caret to the begining of the new method name
            if (CurrPos > Text.Length || CurrPos < 0)
            {
                return -1;
            }

            if (Index == 0)
            {
                for (int i = CurrPos - 1; i >= 0; i--)
                {
                    if (IsBreaker(Text.Substring(i, 1)))
                    {
                        return i;
                    }
                }
            }
            else
            {
                int k = -1;
                for (int i = CurrPos - 1; i >= 0; i--)
                {
                    //ommit terms enclosed with )

                    if (Text.Substring(i, 1) == ")")
                    {
                        // After a skip, i sits on the breaker before the group and is tested for
                        // "(" on the next line before the loop moves on.
                        i = OmmitNestedTermAndPars(Text, i);
                    }
                    if (Text.Substring(i, 1) == "(")
                    {
                        k = i;
                        break;
                    }
                }
                if (k == -1)
                {
                    return -1;
                }
                for (int i = k - 1; i >= 0; i--)
                {
                    if (IsBreaker(Text.Substring(i, 1)))
                    {
                        return i + 1;
                    }
                }
            }

            return 0;

        }
        /// <summary>
        /// The characters that end an identifier in these scans. Dot and double quote are not among
        /// them, so "Obj.Meth" stays one token.
        /// </summary>
        private bool IsBreaker(string Simbol)
        {
            switch (Simbol)
            {
                case " ":
                case ")":
                case "(":
                case ",":
                case "+":
                case "-":
                case "*":
                case "/":
                    {
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// True only for "(" and ",", the characters that can come before an argument.
        /// </summary>
        private bool IsParameterBreaker(string Simbol)
        {
            switch (Simbol)
            {
                case "(":
                case ",":
                    {
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// From a ")" at CurrPoz, scans left to its matching "(", recursing into inner groups. It
        /// then continues left to the nearest breaker and returns that breaker's index, or 0. For
        /// example, in "x*(a+(b))" from index 8, the inner call returns 4 at "+", the outer "(" is
        /// found at 2, and the result is 1, the "*".
        /// </summary>
        private int OmmitNestedTermAndPars(string Text, int CurrPoz)
        {
            //ommits a term enclosed between square pars

            int k = CurrPoz;//e.g. when sql is-(A+B)/ and CurrPoz is at ) the k keeps the position of the opening (
            //nested case - like e.g. =-(1+(2-x)*4)/
            for (int i = CurrPoz - 1; i >= 0; i--)
            {
                if (Text.Substring(i, 1) == ")")
                {
                    i = OmmitNestedTermAndPars(Text, i);
                }
                else
                {
                    if (Text.Substring(i, 1) == "(")
                    {
                        k = i;
                        break;
                    }
                }
            }
            //from the new position, the k position continue as usually
            for (int i = k - 1; i >= 0; i--)
            {
                if (IsBreaker(Text.Substring(i, 1)))
                {
                    return i;  
                }
            }
            return 0;
        }

        /// <summary>
        /// Scanning left from a quote at CurrPoz, returns the index of the nearest earlier quote
        /// not before MethodOrPropertyPoz, or MethodOrPropertyPoz if there is none. The caller then
        /// resumes left of that quoted text, so commas inside a string literal are not counted.
        /// </summary>
        private int OmmitNestedApostrophe(string Text, int CurrPoz, int MethodOrPropertyPoz)
        {
            //ommits a term enclosed between apostrophe
            for (int i = CurrPoz - 1; i >= MethodOrPropertyPoz; i--)
            {
                if (Text.Substring(i, 1) == "\"")
                {
                    if (i >= MethodOrPropertyPoz && Text.Substring(i - 1, 1) != "\"")
                    {
                        return i;
                    }

                    return i;
                }
            }

            return MethodOrPropertyPoz;
            
        }

        /// <summary>
        /// Makes ToDT's row for one key agree with FromDT. A key found only in FromDT is copied
        /// into a new row added to ToDT. A key found only in ToDT has its row marked Deleted, which
        /// removes it at once if it was Added and otherwise on AcceptChanges. A key found in both
        /// has the FromDT row copied over the ToDT row, and a key in neither changes nothing.
        /// </summary>
        public void SynchronizeDataTableOneRecord(DataTable FromDT, ref DataTable ToDT, string FieldName, string FieldValue)
        {
            int FindInFromDT = MyORIS_Tools.FindInDataTable(FromDT, FieldName, FieldValue, 0, false);
            int FindInToDT = MyORIS_Tools.FindInDataTable(ToDT, FieldName, FieldValue, 0, false);

            //in case that the structures are mismatch, make one change to do the data fit and prevent stop of program
            if (FindInToDT == -1)
            {
                if (FindInFromDT != -1)
                {
                    DataRow newDataRow = ToDT.NewRow();
                    MyORIS_Tools.CopyDataTableRow(FromDT, FindInFromDT, newDataRow);
                    ToDT.Rows.Add(newDataRow);
                }
            }
            else
            {
                if (FindInFromDT == -1)
                {
                    DataRow dr = ToDT.Rows[FindInToDT];
                    dr.Delete();
                }
                else
                {
                    MyORIS_Tools.CopyDataTableRow(FromDT, FindInFromDT, ref ToDT, FindInToDT);
                }
            }
        }

        /// <summary>
        /// Returns true when the control's text is empty or whitespace, that is, when the required
        /// value is missing. In that case it also shows a one-second translated tooltip and moves
        /// focus to the control. False means a value is present. A new ToolTip is created on each
        /// call that finds the value missing.
        /// </summary>
        public bool FormFiledValueRequired(Control cntrl, OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface,string  pDLL_Name)
        {
            if (cntrl.Text.Trim() == "")
            {
                ToolTip requierd_tooltip = new ToolTip();
                requierd_tooltip.Show(TranslateString("Field value required!", MyORIS_Interface, pDLL_Name), cntrl, 1000);
                cntrl.Focus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the IDFieldName values with Delimitor. When RefusesRowByBoolenFieldName is not
        /// empty, only rows whose flag field reads as true are included; for example, IDs 5, 7, 9
        /// with flags true, false, true give "5,9". ReturnStringIfNoResult is returned when nothing
        /// was included or when any exception occurs, such as a missing column, and any partial
        /// result is discarded.
        /// </summary>
        public string ConcatenateIDs(DataTable SourceDT, string IDFieldName, string RefusesRowByBoolenFieldName, string ReturnStringIfNoResult = "", string Delimitor = ",")
        {
            System.Text.StringBuilder wRet = new System.Text.StringBuilder();
            // fList stays true until the first ID is written, so delimiters go only between items.
            bool fList;
            try
            {
                fList = true;
                if (RefusesRowByBoolenFieldName != "")
                {
                    foreach (DataRow dr in SourceDT.Rows)
                    {
                        if (MyORIS_Tools.GetBooleanValue(dr[RefusesRowByBoolenFieldName].ToString()))
                        {
                            if (!fList)
                            {
                                wRet.Append(Delimitor);
                            }
                            fList = false;
                            wRet.Append(dr[IDFieldName]);

                        }
                    }

                }
                else
                {
                    foreach (DataRow dr in SourceDT.Rows)
                    {
                        if (!fList)
                        {
                            wRet.Append(Delimitor);
                        }
                        fList = false;
                        wRet.Append(dr[IDFieldName]);
                    }
                }

            }
            catch
            {
                return ReturnStringIfNoResult;
            }
            if (wRet.ToString() == "")
            {
                return ReturnStringIfNoResult;
            }
            return wRet.ToString();
        }

        /// <summary>
        /// Merges import results into the grid's source table by ID and returns false if either
        /// table lacks the ID column. Both sides are read as arrays sorted by ID. An imported row
        /// with a match overwrites that row. One without a match is added as a new row, unless an
        /// OA_ImportSucceeded column exists and reads false for it. The grid is refreshed at the
        /// end.
        /// </summary>
        public bool SynchronizeGridWithImportedDatatable(DataTable ImportResultDT, ref DataTreeGridView ParentDataTreeGridView, string IDFieldName)
        {
            if (!IsColumnExists(ImportResultDT, IDFieldName))
            {
                return false;
            }
            if (!IsColumnExists(ParentDataTreeGridView.SourceDataTable, IDFieldName))
            {
                return false;
            }
            int k;
            // fpos carries the previous match index into the start argument of the next lookup.
            DataRow[] ImportResultDR = ImportResultDT.Select("", IDFieldName);
            DataRow[] ParentDGSourceDR = ParentDataTreeGridView.SourceDataTable.Select("", IDFieldName);

            // When the status column is present, rows are copied by column name; otherwise they
            // are copied with CopyDataTableRow.
            bool IfImportResultExists = IsColumnExists(ImportResultDT, "OA_ImportSucceeded");

            int fpos = 0;
            for (k = 0; k < ImportResultDR.Length; k++)
            {
                // u indexes the sorted ParentDGSourceDR array, not the table's Rows collection.
                int u = MyORIS_Tools.FindInDataTable(ParentDGSourceDR, IDFieldName, ImportResultDR[k][IDFieldName].ToString(), fpos, false);
                if (u == -1)
                {
                    bool i = true;
                    if (IfImportResultExists)
                    {
                        i = MyORIS_Tools.GetBooleanValue(ImportResultDR[k]["OA_ImportSucceeded"].ToString());
                    }
                    if (i)
                    {
                        fpos = u;
                        DataRow NewRow = ParentDataTreeGridView.SourceDataTable.NewRow();
                        if (IfImportResultExists)
                        {
                            MyORIS_Tools.CopyDataTableRowByColumnName(ImportResultDT, ImportResultDR[k], NewRow);
                        }
                        else
                        {
                            MyORIS_Tools.CopyDataTableRow(ImportResultDT, ImportResultDR[k], NewRow);
                        }

                        // New rows go into the table but not into ParentDGSourceDR, so later
                        // imported IDs are looked up only among the rows that were there at the
                        // start.
                        ParentDataTreeGridView.SourceDataTable.Rows.Add(NewRow);
                    }
                }
                else
                {
                    fpos = u;
                    if (IfImportResultExists)
                    {
                        MyORIS_Tools.CopyDataTableRowByColumnName(ImportResultDT, ImportResultDR[k], ParentDGSourceDR[u]);
                    }
                    else
                    {
                        MyORIS_Tools.CopyDataTableRow(ImportResultDT, ImportResultDR[k], ParentDGSourceDR[u]);
                    }
                }
            }
            ParentDataTreeGridView.treeGridView1.Refresh();
            return true;
        }

        /// <summary>
        /// Shows a balloon tooltip titled Title with an error icon. An empty zero-duration Show
        /// comes before the real one, and the text itself is shown only when ctrl is not null.
        /// </summary>
        public void ShowToolTip(string Title, string Text, Control ctrl, int DurationInMilliSeconds = 2000)
        {
            ToolTip tt = new ToolTip();
            tt.IsBalloon = true;
            tt.ToolTipTitle = Title;
            tt.ToolTipIcon = ToolTipIcon.Error; 
            tt.Show(string.Empty, ctrl, 0);
            if (ctrl != null)
            {
                tt.Show(Text, ctrl, DurationInMilliSeconds);
            }
        }

        /// <summary>
        /// Makes the control blink a red frame a few times to show that a value is required.
        /// </summary>
        /// <param name="Ctrl">The managed instance which should be highliten.</param>
        /// <param name="SetFocus">If True the desired control will receive focus after highlight.</param>
        public void AlarmIsReaqired(Control Ctrl, bool SetFocus = true)
        {
            // Blocks the UI thread for about half a second (five 100 ms sleeps) while it
            // alternates a red frame and a back-color frame three times. Any exception is
            // swallowed, which also skips setting the focus.
            try
            {
                Color wBackColor = Ctrl.BackColor;
                PaintRegtangle(Ctrl, Color.Red);

                // The sleeps are what make the frames visible one after another, since no message
                // processing happens in between.
                Thread.Sleep(100);
                PaintRegtangle(Ctrl, wBackColor);
                Thread.Sleep(100);
                
                PaintRegtangle(Ctrl, Color.Red);
                Thread.Sleep(100);

                PaintRegtangle(Ctrl, wBackColor);
                Thread.Sleep(100);
                PaintRegtangle(Ctrl, Color.Red);
                Thread.Sleep(100);
                PaintRegtangle(Ctrl, wBackColor);

                if (SetFocus)
                {
                    Ctrl.Focus();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Draws regtangle around editing control
        /// </summary>
        /// <param name="Ctrl">Winking control</param>
        /// <param name="_Color">Color of Pen</param>
        /// <param name="PenWidth">Width of the PEn</param>
        private void PaintRegtangle(Control Ctrl, Color _Color, int PenWidth = 1)
        {
            // Draws directly on the control's surface through CreateGraphics, outside any Paint
            // handling, so the frame stays only until the next repaint. For example, a 100x20
            // control gets a 94x14 rectangle at (1,1). Drawing errors are swallowed.
            try 
            { 
                Graphics g = Ctrl.CreateGraphics();
                Rectangle rect = new Rectangle(1, 1, Ctrl.Width - 6, Ctrl.Height - 6);
                Pen myPen = new Pen(_Color, PenWidth);
                g.DrawRectangle(myPen, rect);
                myPen.Dispose();
                g.Dispose();
            }
            catch
            {
    
            }
        }

        /// <summary>
        /// Walks up the Parent chain and returns the first Form it meets, which may be the control
        /// itself, or null when the chain ends without one.
        /// </summary>
        public Form GetParentForm(Control parent)
        {
            if (parent is Form)
            {
                return (Form)parent;
            }
            if (parent != null)
            {
                return GetParentForm(parent.Parent);
            }
            return null;
        }

        /// <summary>
        /// Comma-joins the names of the columns from BaseTableColumnsCount to the end, which are
        /// the columns appended after the base table's. For example, 5 columns with a count of 3
        /// gives the names of columns 3 and 4. The result is empty when the count is at least the
        /// column count.
        /// </summary>
        public string GetFieldsNotVisibleInFilter(System.Data.DataTable GridDataTable, int BaseTableColumnsCount)
        {
            string wRet = "";
            for (int i = BaseTableColumnsCount; i < GridDataTable.Columns.Count; i++)
            {
                 wRet = wRet + (i == BaseTableColumnsCount ? "" : ",") + GridDataTable.Columns[i].ColumnName;
            }
            return wRet;
        }

        /// <summary>
        /// Defines the group grid's columns only when the table has none; a table that already has
        /// columns is left unchanged. The two int columns hold the positions into GroupTypeItemsLoc
        /// and GroupFunctionLoc that FillGroupGridFromXML writes.
        /// </summary>
        public void CreateGroupDataField(ref DataTable GroupDataTable)
        {
            if (GroupDataTable.Columns.Count != 0)
            {
                return;
            }
            GroupDataTable.Columns.Add("Group type", typeof(string));
            GroupDataTable.Columns.Add("Column name", typeof(string));
            GroupDataTable.Columns.Add("Function", typeof(string));
            GroupDataTable.Columns.Add("Field", typeof(string));

            GroupDataTable.Columns.Add("GroupTypeIndex", typeof(int));
            GroupDataTable.Columns.Add("FunctionIndex", typeof(int));
        }

        /// <summary>
        /// Clears the group settings on the existing rows, then reads MainInfo's attributes into
        /// the ref outputs and applies each Field element's child nodes to the matching row. The
        /// XML never adds rows, so the one-row-per-field list must already be in GroupDataTable.
        /// </summary>
        public void GroupXML_ToGroupDataTable(string _GroupXML, ref DataTable GroupDataTable, ref string _SQL_String, ref bool _SQLManual, ref string _StyleName, ref string _ViewName)
        {
            ClearGroupGridFromXML(ref GroupDataTable);
            // Empty or unparsable XML returns right after the clearing and leaves every ref output
            // unchanged.
            if (MyORIS_Tools.GetStringValue(_GroupXML) == "")
            {
                return;
            }
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            try
            {
                doc.LoadXml(_GroupXML);
            }
            catch
            {
                return;
            }
            // These two are reset once the XML has loaded, so a missing MainInfo leaves them empty
            // and false. The style and view names keep their old values if they are not read.
            _SQL_String = "";
            _SQLManual = false;
            System.Xml.XmlNodeList ElementsNodeList;
            try
            {
                ElementsNodeList = doc.GetElementsByTagName("MainInfo");
                // The attributes are read in order, and the first one that is missing stops the
                // rest through the empty catch.
                _SQL_String = ElementsNodeList.Item(0).Attributes["SQL_String"].Value.ToString();
                _SQLManual = bool.Parse(ElementsNodeList.Item(0).Attributes["SQL_WHEREManual"].Value.ToString());
                _StyleName = ElementsNodeList.Item(0).Attributes["StyleName"].Value.ToString();
                _ViewName = ElementsNodeList.Item(0).Attributes["ViewName"].Value.ToString();
                
            }
            catch
            {
               
            }             


            string fName = "";
            string g_Type = "";
            string g_Fun = "";
            System.Xml.XmlNodeList ElementsList = doc.GetElementsByTagName("Field");
            // FieldName selects the row, and each child node supplies a Group_type and a Function
            // for it. This loop has no try, so an exception here, such as one from a missing
            // attribute, reaches the caller.
            foreach (System.Xml.XmlNode ElementNode in ElementsList)
            {
                fName = ElementNode.Attributes["FieldName"].Value;
                System.Xml.XmlNodeList FilterListItems = ElementNode.ChildNodes;
                foreach (System.Xml.XmlNode FilterListNode in FilterListItems)
                {
                    g_Type = FilterListNode.Attributes["Group_type"].Value;
                    g_Fun = FilterListNode.Attributes["Function"].Value;

                    FillGroupGridFromXML(fName, g_Type, g_Fun,  ref GroupDataTable);
                }
            }
        }

        /// <summary>
        /// Resets only the group settings on every row and keeps "Column name" and "Field", so the
        /// field list survives a reload.
        /// </summary>
        private void ClearGroupGridFromXML(ref DataTable GroupDataTable)
        {
            for (int i = 0; i < GroupDataTable.Rows.Count; i++)
            {
                GroupDataTable.Rows[i]["Group type"] = "";
                GroupDataTable.Rows[i]["Function"] = "";
                GroupDataTable.Rows[i]["GroupTypeIndex"] = DBNull.Value;
                GroupDataTable.Rows[i]["FunctionIndex"] = DBNull.Value;
            }
        }

        /// <summary>
        /// Finds the first row whose Field equals the name, and ignores a name with no row. Each
        /// non-empty value is stored as an index and turned into display text through the lookup
        /// arrays. For example, Group_type "2" sets GroupTypeIndex to 2 and "Group type" to
        /// GroupTypeItemsLoc[2]. Text that is not a valid in-range index throws.
        /// </summary>
        private void FillGroupGridFromXML(string pFieldName, string pGroup_type, string pFunction,  ref DataTable GroupDataTable)
        {
            int t = -1;
            for (int i = 0; i < GroupDataTable.Rows.Count; i++)
            {
                if (GroupDataTable.Rows[i]["Field"].ToString() == pFieldName.ToString())
                {
                    t = i;
                    break;
                }
            }
            if (t < 0)
            {
                return;
            }
            if (pGroup_type != "")
            {
                GroupDataTable.Rows[t]["GroupTypeIndex"] = pGroup_type;
                GroupDataTable.Rows[t]["Group type"] = GroupTypeItemsLoc[int.Parse(pGroup_type)];
            }
            if (pFunction != "")
            {
                GroupDataTable.Rows[t]["FunctionIndex"] = pFunction;
                GroupDataTable.Rows[t]["Function"] = GroupFunctionLoc[int.Parse(pFunction)];
            }

        }
    }
}
