/*
 * Shows the saved entries of the OA_Styles table for one table name and one style type (grid
 * style, filter, sort or group), and either loads one of them or saves the caller's style text
 * under a description. Two constructors read from SQL Server or SQL Server Compact and set IsCe;
 * every later database step picks its adapter by that flag. The constructor fills DBDataTable,
 * binds it to the grid and calls init() to switch buttons by mode. Load sets the captions and a
 * suggested name, then lets selection changes drive the text box. After DialogResult OK the caller
 * reads StyleForLoad and StyleHasBeenChenged.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_InterfaceOptions;
using GalmeBex;

namespace VELVETRO
{
    public partial class FormLoadSaveStyle : Form
    {
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Shared by the grid and whichever adapter is in use; handlers index it directly with the
        /// grid's CurrentRowIndex, so they rely on grid rows and table rows being in the same
        /// order.
        /// </summary>
        private DataTable DBDataTable = new DataTable();
        private SqlConnection DBConnection;
        private SqlDataAdapter DBDataAdapter;
        private SqlCommandBuilder DBBuilder;
        private SqlCeConnection DBCeConnection;
        private SqlCeDataAdapter DBCeDataAdapter;
        private SqlCeCommandBuilder DBCeBuilder;
        /// <summary>
        /// Set to true only by the Compact constructor, so only one of the two adapter and builder
        /// sets is ever created.
        /// </summary>
        private Boolean IsCe = false;
        /// <summary>
        /// Stays false until the end of FormLoadSaveStyle_Load.
        /// </summary>
        private Boolean FormAlreadyActivated; //Kaже чи уже було активованою форму для того щоб не вистрілювала подія selectionchanged
        private Boolean IsSaveMode;
        /// <summary>
        /// In save mode it holds the style text passed in, which is written to the Style column; in
        /// load mode it is replaced by the chosen row's Style when OK is pressed.
        /// </summary>
        public string StyleForLoad;
        public StyleTypeENUM StyleType;
        private string StyleName;
        /// <summary>
        /// Set after a save, an edit or a delete in the grid; it stays false if the dialog only
        /// loads or is closed.
        /// </summary>
        public Boolean StyleHasBeenChenged;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private System.Resources.ResourceManager LocRM = null;

        /// <summary>
        /// Server variant: reads the matching rows through an adapter whose command builder derives
        /// the insert, update and delete commands from the SELECT, so later Update calls on that
        /// adapter write table changes back to the database.
        /// </summary>
        public FormLoadSaveStyle(Boolean pIsSaveMode, StyleTypeENUM pStyleType, string pTableName, string pStyle, SqlConnection pDBConnection, DORVOTRO_Interface pORIS_Interface)
        {
            IsSaveMode = pIsSaveMode;
            DBConnection = pDBConnection;
            MyORIS_Interface = pORIS_Interface;
            StyleName = pTableName;
            StyleForLoad = pStyle;
            StyleType = pStyleType;
            InitializeComponent();
            ShowInTaskbar = false; //Відображати оболонки форм в нижньому рядку Windows
            //надаю запит на основі якого отримую інфу про стилі
            try
            {
                // With no connection the query is skipped, and the grid is still bound to the
                // empty table.
                if (DBConnection != null)
                {
                    // StyleType goes into the SQL text as the enum's hash code; the insert paths
                    // write the same hash code, so the filter and stored rows stay consistent. The
                    // table name goes in as a parameter, with null sent as an empty string.
                    DBDataAdapter = new SqlDataAdapter("SELECT * FROM OA_Styles WHERE StyleType=" + StyleType.GetHashCode() + " AND TableName = @TableName", DBConnection);
                    DBDataAdapter.SelectCommand.Parameters.AddWithValue("@TableName", StyleName ?? "");
                    DBBuilder = new SqlCommandBuilder(DBDataAdapter);
                    DBDataAdapter.Fill(DBDataTable);
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Server errors are not rethrown: for each error its message, line, source and
                // procedure are joined and shown, and the form carries on with whatever rows were
                // filled.
                var errorMessages = "";

                for (var i = 0; i < e.Errors.Count; i++)
                {
                    errorMessages += "Index #" + i + "\n" +
                        "Message: " + e.Errors[i].Message + "\n" +
                        "LineNumber: " + e.Errors[i].LineNumber + "\n" +
                        "Source: " + e.Errors[i].Source + "\n" +
                        "Procedure: " + e.Errors[i].Procedure + "\n";
                }
                MessageBox.Show(errorMessages);

            }
            //Програмую TreeGridView
            dataTreeGridView1.EnableChart = false;
            dataTreeGridView1.EnableFilter = false;
            dataTreeGridView1.EnableStyle = false;
            dataTreeGridView1.EnableSort = false;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.AfterUpdateMoveCursorOnNextRow = false;
            // Default layout shows only Description and IsDefaultStyle; the ID, table name, style
            // text and type columns are hidden.
            dataTreeGridView1.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><RowHeader Visible=\"True\" ShowRowHeadeNumber=\"True\" Width=\"41\" BorderStyle=\"Raised\" /><TreeColumnName TreeColumnName=\"DBItem\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"OA_StylesID\" Visible=\"False\" DisplayIndex=\"5\" Width=\"100\"></Column><Column Name=\"TableName\" Visible=\"False\" DisplayIndex=\"4\" Width=\"112\"></Column><Column Name=\"Style\" Visible=\"False\" DisplayIndex=\"3\" Width=\"50\"></Column><Column Name=\"IsDefaultStyle\" Visible=\"True\" DisplayIndex=\"2\" Width=\"260\"></Column><Column Name=\"Description\" Visible=\"True\" DisplayIndex=\"1\" Width=\"150\"></Column><Column Name=\"StyleType\" Visible=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column></ColumnStyle></Style>";
            // The adapter is passed by ref so the grid works through the same adapter this form
            // updates with.
            dataTreeGridView1.SetDataSourse(DBDataTable, DBConnection, ref DBDataAdapter, "", this.Name, MyORIS_Interface, "", "", null, null, null, "");
            init();
        }

        /// <summary>
        /// Compact variant: same flow, but the query runs without a connection check, each error
        /// reports only message and source, and the chart, filter and sort flags are left at the
        /// grid's own settings.
        /// </summary>
        public FormLoadSaveStyle(Boolean pIsSaveMode, StyleTypeENUM pStyleType, string pStyleName, string pStyle, SqlCeConnection pDBCeConnection, DORVOTRO_Interface pORIS_Interface)
        {
            IsCe = true;
            IsSaveMode = pIsSaveMode;
            DBCeConnection = pDBCeConnection;
            MyORIS_Interface = pORIS_Interface;
            StyleName = pStyleName;
            StyleForLoad = pStyle;
            StyleType = pStyleType;
            InitializeComponent();
            ShowInTaskbar = false; //Відображати оболонки форм в нижньому рядку Windows
            try //надаю запит на основі якого отримую інфу про стилі
            {
                DBCeDataAdapter = new SqlCeDataAdapter("SELECT * FROM OA_Styles WHERE StyleType=" + StyleType.GetHashCode() + " AND TableName = @TableName", DBCeConnection);
                DBCeDataAdapter.SelectCommand.Parameters.AddWithValue("@TableName", StyleName ?? "");
                DBCeBuilder = new SqlCeCommandBuilder(DBCeDataAdapter);
                DBCeDataAdapter.Fill(DBDataTable);
            }
            catch (SqlCeException e)
            {
                var errorMessages = "";
                for (var i = 0; i < e.Errors.Count; i++)
                {
                    errorMessages += "Index #" + i + "\n" +
                        "Message: " + e.Errors[i].Message + "\n" +
                        "Source: " + e.Errors[i].Source + "\n";
                }
                MessageBox.Show(errorMessages);
            }

            //Програмую TreeGridView
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableStyle = false;
            dataTreeGridView1.AfterUpdateMoveCursorOnNextRow = false;
            // Same hidden and visible columns as the server layout, with widths of 100 for Style
            // and 200 for IsDefaultStyle.
            dataTreeGridView1.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><RowHeader Visible=\"True\" ShowRowHeadeNumber=\"True\" Width=\"41\" BorderStyle=\"Raised\" /><TreeColumnName TreeColumnName=\"DBItem\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"OA_StylesID\" Visible=\"False\" DisplayIndex=\"5\" Width=\"100\"></Column><Column Name=\"TableName\" Visible=\"False\" DisplayIndex=\"4\" Width=\"112\"></Column><Column Name=\"Style\" Visible=\"False\" DisplayIndex=\"3\" Width=\"100\"></Column><Column Name=\"IsDefaultStyle\" Visible=\"True\" DisplayIndex=\"2\" Width=\"200\"></Column><Column Name=\"Description\" Visible=\"True\" DisplayIndex=\"1\" Width=\"150\"></Column><Column Name=\"StyleType\" Visible=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column></ColumnStyle></Style>";
            dataTreeGridView1.SetDataSourse(DBDataTable, DBCeConnection, ref DBCeDataAdapter, "", this.Name, MyORIS_Interface, "", "", null, null, null, "");
            init();
        }

        /// <summary>
        /// Load and save buttons sit almost on top of each other, so hiding one leaves the other in
        /// its place. Load mode also locks the text box, so the name can only come from the
        /// selected row.
        /// </summary>
        void init()
        {
            if (IsSaveMode == false)
            {
                buttonSave.Visible = false;
                textBoxStyleName.Enabled = false;
                buttonLoad.Focus();
            }
            else
            {
                buttonLoad.Visible = false;
                this.AcceptButton = buttonSave;
            }
        }

        /// <summary>
        /// Restores saved form options, then sets the caption and label for the style type. In save
        /// mode it proposes a name from the row count, e.g. with 3 rows a grid style gets "Style4";
        /// this may match an existing description, which the save button then handles with a
        /// replace prompt.
        /// </summary>
        private void FormLoadSaveStyle_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            // sender is the form itself, because this handler is wired to the form's own Load
            // event.
            Control c = (Control)sender;
            switch (StyleType) //надаю назву формі і лейблу
            {
                case StyleTypeENUM.GridStyle: //Style 
                    c.Text = "Load style";
                    labelStyleDescription.Text = "Style description";
                    if (IsSaveMode == true)
                    {
                        c.Text = "Save style";
                        textBoxStyleName.Text = "Style" + (DBDataTable.Rows.Count + 1); //Пропоную унікальну назву
                    }
                    break;
                case StyleTypeENUM.Filter: //Filter  
                    c.Text = "Load filter";
                    labelStyleDescription.Text = "Filter description";
                    if (IsSaveMode == true)
                    {
                        c.Text = "Save filter";
                        textBoxStyleName.Text = "Filter" + (DBDataTable.Rows.Count + 1); //Пропоную унікальну назву
                    }
                    break;
                case StyleTypeENUM.Sort: //Sort 
                    c.Text = "Load sort";
                    labelStyleDescription.Text = "Sort description";
                    if (IsSaveMode == true)
                    {
                        c.Text = "Save sort";
                        textBoxStyleName.Text = "Sort" + (DBDataTable.Rows.Count + 1); //Пропоную унікальну назву 
                    }
                    break;
                case StyleTypeENUM.Group: //Group 
                    c.Text = "Load group";
                    labelStyleDescription.Text = "Group description";
                    if (IsSaveMode == true)
                    {
                        c.Text = "Save group";
                        textBoxStyleName.Text = "Group" + (DBDataTable.Rows.Count + 1); //Пропоную унікальну назву 
                    }
                    break;
            }
            // In save mode nothing is preselected, so the suggested name is not overwritten; in
            // load mode the current row's description is shown at once.
            if (IsSaveMode == true)
            {
                dataTreeGridView1.treeGridView1.ClearSelection();
            }
            else
            {
                if (dataTreeGridView1.CurrentRowIndex >= 0)
                {
                    textBoxStyleName.Text = DBDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Description"].ToString();
                }
            }
            // Runs after the captions are set, so it works on the final texts.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this , MyORIS_Interface, null, false);
            // Set last so selection changes raised while binding and loading do not replace the
            // suggested name.
            FormAlreadyActivated = true;
        }

        private void FormLoadSaveStyle_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the form options that SetFormOptionsFromUI restores on the next open.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The grid's own insert is always cancelled; the row is inserted straight into OA_Styles,
        /// its new identity is read back, and a matching row is then added to DBDataTable. On a
        /// database error the method returns before the table is touched.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            //Cобітє перед вставкою рядка в таблицю
            e.Cancel = true;

            //Додаю новий запис
            Int32 NewRowTableID = 0;
            // Compact reads the identity with a separate SELECT @@IDENTITY command on the same
            // connection; the server branch batches the insert and scope_identity() in one
            // ExecuteScalar call.
            if (IsCe == true)
            {
                // Only TableName and StyleType are written here. The other columns stay empty
                // until the row is edited.
                string ins = "INSERT INTO OA_Styles (TableName, StyleType) VALUES (@TableName, @StyleType)";

                SqlCeCommand MyInsertSqlCeCommand = new SqlCeCommand(ins, DBCeConnection);
                MyInsertSqlCeCommand.Parameters.AddWithValue("@TableName", StyleName ?? "");
                MyInsertSqlCeCommand.Parameters.AddWithValue("@StyleType", StyleType.GetHashCode());

                NewRowTableID = 0;
                try
                { MyInsertSqlCeCommand.ExecuteNonQuery(); NewRowTableID = Convert.ToInt32(new SqlCeCommand("SELECT @@IDENTITY", DBCeConnection).ExecuteScalar()); }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return; //iнакше заповенення буде неповним і спрацює наступний код, що нам дасть зкрашнутий рядок, якого не має
                }
            }
            else
            {
                string ins = "INSERT INTO OA_Styles (TableName, StyleType) VALUES (@TableName, @StyleType);    SELECT CAST(scope_identity() AS int); ";

                SqlCommand MyInsertSqlCommand = new SqlCommand(ins, DBConnection);
                MyInsertSqlCommand.Parameters.AddWithValue("@TableName", StyleName ?? "");
                MyInsertSqlCommand.Parameters.AddWithValue("@StyleType", StyleType.GetHashCode());

                NewRowTableID = 0;
                try
                { NewRowTableID = (Int32)MyInsertSqlCommand.ExecuteScalar(); }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return; //iнакше заповенення буде неповним і спрацює наступний код, що нам дасть зкрашнутий рядок, якого не має
                }
            }


            //Встановлюю потрібні значення для рядка
            System.Data.DataRow NewRow = DBDataTable.NewRow();
            NewRow["OA_StylesID"] = NewRowTableID;
            NewRow["StyleType"] = StyleType.GetHashCode();
            NewRow["TableName"] = StyleName;
            DBDataTable.Rows.Add(NewRow);
            // Marking the new row unchanged keeps the following adapter Update from inserting it a
            // second time, since it already exists in the database.
            NewRow.AcceptChanges();
            if (IsCe == true)
            {
                DBCeDataAdapter.Update(DBDataTable);
            }
            else
            {
                DBDataAdapter.Update(DBDataTable);
            }
            // Clears any pending change state so the table matches the database.
            DBDataTable.AcceptChanges();
        }

        /// <summary>
        /// Keeps the text box in step with the selected row once the form has loaded.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
            //Синхронізуємося з таблицою MyTreeGridView при зміні їх виділень
            if (FormAlreadyActivated == true)
            {
                if (dataTreeGridView1.CurrentRowIndex >= 0)
                {
                    textBoxStyleName.Text = DBDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Description"].ToString();
                }
                else
                {
                    // With nothing selected the text is cleared only in load mode; in save mode a
                    // typed name is kept.
                    if (IsSaveMode == false)
                    {
                        textBoxStyleName.Text = ""; //якщо нічого не вибрано і має бути тільки вибір
                    }
                }
            }
        }

        /// <summary>
        /// Deleting goes ahead unless MessaegAlert reports a protected default row.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            //Cобітє перед видаленням рядка з таблиці
            Boolean TheSelectionIsActionable = MessaegAlert(dataTreeGridView1.CurrentRowIndex);
            if (TheSelectionIsActionable == false)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Only Description may be edited. The default-row check still runs after a column cancel,
        /// so editing another column of a default row also shows the warning.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            //Cобітє перед обновленням рядка з таблиці
            if (DBDataTable.Columns[dataTreeGridView1.CurrentColumnIndex].ColumnName != "Description") //дозволяю міняти тільки опис!  
            {
                e.Cancel = true;
            }
            Boolean TheSelectionIsActionable = MessaegAlert(dataTreeGridView1.CurrentRowIndex);
            if (TheSelectionIsActionable == false)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Returns false, with a warning, when programming mode is off and the row's IsDefaultStyle
        /// reads "True", as a true boolean prints; otherwise it returns true. The alarm marks the
        /// IsDefaultStyle cell of the grid's current row, which may differ from FundPoz.
        /// </summary>
        private Boolean MessaegAlert(int FundPoz)
        {
            //повертає флаг True якщо можна видаляти а якщо False то ні
            if (MyORIS_Tools.EnableProgramming == false && DBDataTable.Rows[FundPoz]["IsDefaultStyle"].ToString() == "True")
            {
                dataTreeGridView1.AlarmIsReaqired("IsDefaultStyle", dataTreeGridView1.CurrentRowIndex);
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("You can not replace default style.", MyORIS_Interface, "VELVETRO"),
                                MyVELVETRO_Tools.TranslateString("Attention!", MyORIS_Interface, "VELVETRO"),
                               MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// If a row with the typed description is found, only its Style is overwritten, after the
        /// default-row check and a Yes/No prompt whose default answer is No. Otherwise a new row
        /// with table name, description, style and type is added. The adapter's builder commands
        /// write either change, and the ID is left to the database.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            Int32 RowIndex = MyORIS_Tools.FindInDataTable(DBDataTable, "Description", textBoxStyleName.Text, 0, false);
            if (RowIndex > -1) //якщо знайшли таку назву
            {
                if (MyORIS_Tools.EnableProgramming == false && MessaegAlert(RowIndex) == false) //якщо не дозволено міняти
                {
                    return;
                }
                DialogResult Yes = MessageBox.Show(MyVELVETRO_Tools.TranslateString("Do you want to replace it?", MyORIS_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Style already exists.", MyORIS_Interface, "VELVETRO"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (Yes != DialogResult.Yes)
                {
                    return;
                }
                System.Data.DataRow r = DBDataTable.Rows[RowIndex];
                r["Style"] = StyleForLoad;

                if (IsCe == true)
                {
                    // Updates only this row, leaving other pending rows in the table as they are.
                    DBCeDataAdapter.Update(new DataRow[] { r });
                }
                else
                {
                    DBDataAdapter.Update(new DataRow[] { r });
                }
            }
            else
            {
                //Встановлюю потрібні значення для рядка
                System.Data.DataRow NewRow = DBDataTable.NewRow();
                NewRow["TableName"] = StyleName;
                NewRow["Description"] = textBoxStyleName.Text;  //значення якє надано вище
                NewRow["Style"] = StyleForLoad; //значення якє надано вище
                NewRow["StyleType"] = StyleType.GetHashCode();
                DBDataTable.Rows.Add(NewRow);
                if (IsCe == true)
                {
                    DBCeDataAdapter.Update(DBDataTable);
                }
                else
                {
                    // The builder's insert command writes the added row.
                    DBDataAdapter.Update(DBDataTable);
                }
            }

            // Setting DialogResult before Close lets the caller read StyleForLoad and
            // StyleHasBeenChenged as a confirmed result.
            StyleHasBeenChenged = true;

            this.DialogResult = DialogResult.OK;//потрібно для того щоб результат повернувся у головний модуль
            this.Close();
        }

        /// <summary>
        /// Needs a current cell and at least one row; it then copies the Style text of the grid's
        /// current row into StyleForLoad for the caller.
        /// </summary>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            //Встановлювання DialogResult в OK перед закінченням роботи діалогової форми призводить до неявного виклику методу Close
            if (dataTreeGridView1.CurrentColumnIndex > -1 && DBDataTable.Rows.Count > 0)
            {
                StyleForLoad = DBDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Style"].ToString();
            }
            else
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("Choose style from the list!", MyORIS_Interface, "VELVETRO"));
                return;
            }

            this.DialogResult = DialogResult.OK;//потрібно для того щоб результат повернувся у головний модуль
            this.Close();
        }

        /// <summary>
        /// After a grid delete, marks the styles as changed and refreshes the text box.
        /// </summary>
        private void dataTreeGridView1_AfterDelete(object sender, AfterDeleteArgs e)
        {
            StyleHasBeenChenged = true;
            // Called directly with null arguments; the selection handler does not use them.
            dataTreeGridView1_SelectionChanged(null, null);
        }

        /// <summary>
        /// After a description edit, marks the change and shows the new text.
        /// </summary>
        private void dataTreeGridView1_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            StyleHasBeenChenged = true;
            dataTreeGridView1_SelectionChanged(null, null);
        }

        private void FormLoadSaveStyle_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes the grid once the form has closed.
            dataTreeGridView1.Dispose();
        }

    }
}
