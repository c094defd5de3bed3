/*
 * Edits one default value per field of a named view and returns them as XML. The constructor
 * stores the incoming XML, and Init then loads the view's field Descriptions from OA_ViewFields,
 * adds translated labels, merges the saved values back by Description and binds the rows to the
 * grid. Grid edits write into ViewFields; the combo button fills its list from distinct values
 * already in that view column. Save rebuilds a fresh DataSet through createTMPDTAndDS and
 * serializes the non-empty values. The clear button and the grid mark the dirty tracker, and
 * FormClosing reads it to ask before discarding changes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Data;

using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;


namespace MelroRo
{
    /// <summary>
    /// Edits one default value per field of a view. On Save the result is XML in
    /// ViewFieldsInitValues, or "" when no field has a value. Cancel leaves the string passed in.
    /// </summary>
    public class FormViewFieldsInitValues : Form
    {
        /// <summary>
        /// Must be set before Init runs, because Init parses it. After the dialog closes it holds
        /// either the new XML or the untouched input, and only Save sets DialogResult.OK.
        /// </summary>
        public string ViewFieldsInitValues = "";

        /// <summary>
        /// Both tool objects are disposed in FormClosed and must not be used after it.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Supplies the connections, timeout and open transactions passed to every query in this
        /// form.
        /// </summary>
        DataBase ActiveDatabase;

        ORIS_Interface MyORIS_Interface;

        /// <summary>
        /// The grid's source, with one row per view field and the columns Description, Field and
        /// Initial value.
        /// </summary>
        DataTable ViewFields = new DataTable();
        /// <summary>
        /// ResultDT and MyDSForWrite are replaced as a pair by createTMPDTAndDS and are used both
        /// to read the saved XML and to write the new XML.
        /// </summary>
        DataTable ResultDT;

        DataSet MyDSForWrite;

        string ViewName;

        /// <summary>
        /// Column definitions passed to the grid, with one row per ViewFields column.
        /// </summary>
        DataTable FieldDescriptionFieldDescription = new DataTable();
        /// <summary>
        /// Holds the suggestion query result and is replaced on each combo button click.
        /// </summary>
        DataTable TMP =  new DataTable();
        
        /// <summary>
        /// Created in Load and read by FormClosing, Save and the clear button.
        /// </summary>
        ClassFormDirtyTracker _dirtyTracker;

        bool formAlreadyAcivated;

        System.Resources.ResourceManager LocRM;

        private System.ComponentModel.IContainer components = null;
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxViewName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;

        /// <summary>
        /// The fields are assigned before InitializeComponent and Init because Init reads ViewName
        /// and ViewFieldsInitValues. Init also needs the grid that InitializeComponent creates. For
        /// example, translated name A and view name B show as "A / B".
        /// </summary>
        public FormViewFieldsInitValues(DataBase pActiveDatabase, ORIS_Interface pORIS_Interface, string pViewNameTranslated, string pViewName, string pViewFieldsInitValues)
        {
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;

            ViewName = pViewName; 

            ViewFieldsInitValues = pViewFieldsInitValues;
            
            InitializeComponent();


            this.Init();

            formAlreadyAcivated = true;



            LocRM = this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);

            this.textBoxViewName.Text = pViewNameTranslated + " / " + ViewName;
        }

        /// <summary>
        /// Doubles single quotes for use inside a '...' literal, e.g. O'Brien becomes O''Brien.
        /// Null becomes "".
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so a name stays inside [...], e.g. a]b gives [a]]b].
        /// </summary>
        private static string EscapeSqlName(string value)
        {
            return value == null ? "" : value.Replace("]", "]]");
        }

        private void Init()
        {
            // The N prefix makes the view name a Unicode literal. IN accepts every OA_Views row
            // that has this name.
            this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [Description] FROM [OA_ViewFields] WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'" + EscapeSqlString(this.ViewName) + "') ", this.ViewFields, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);

            // Added after the fill, so the query supplies only Description. These names must match
            // the field description rows and the XML columns.
            this.ViewFields.Columns.Add("Field", typeof(string));
            this.ViewFields.Columns.Add("Initial value", typeof(string));

            // Fills the table with the column layout that the three rows below follow.
            this.MyVELVETRO_Tools.CreateFieldDescriptionTable(ref this.FieldDescriptionFieldDescription);
            
            // Only Initial value uses ComboBox, which is what raises ComboBoxButtonClick for that
            // column.
            this.FieldDescriptionFieldDescription.Rows.Add(new object[] { "Description", "Description", "Description", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.TextBox});
            this.FieldDescriptionFieldDescription.Rows.Add(new object[] { "Field", "Field", "Field", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.TextBox});
            this.FieldDescriptionFieldDescription.Rows.Add(new object[] { "Initial value", "Initial value", "Initial value", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.ComboBox });

            // Row index in ViewFields returned by FindInDataTable.
            int TMPI;


            foreach (DataRow AGRow in this.ViewFields.Rows)
            {
                // Field shows the translated text. Description stays the untranslated key, used
                // both to match saved XML and as the column name in suggestion queries.
                AGRow["Field"] = this.MyVELVETRO_Tools.TranslateString(AGRow["Description"].ToString(), MyORIS_Interface,  "JaldaDor");
            }

            // "" means no saved defaults, so there is nothing to parse.
            if (this.ViewFieldsInitValues != "")
            {
                // The same table shape is used for reading and writing, so the XML round-trips.
                // ReadXml with IgnoreSchema drops elements that do not match this table.
                createTMPDTAndDS();
                StringReader stream = new StringReader(ViewFieldsInitValues);
                // The reader ignores any DTD and has no resolver, so the XML cannot pull in
                // outside resources while it is read.
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(stream, readerSettings))
                {
                    this.MyDSForWrite.ReadXml(reader, XmlReadMode.IgnoreSchema);
                }

                if (this.MyDSForWrite.Tables.Count != 0)
                {
                    foreach (DataRow AGRow in this.MyDSForWrite.Tables[0].Rows)
                    {
                        // Saved entries whose Description is no longer among the view's fields
                        // give -1 and are dropped.
                        TMPI = MyORIS_Tools.FindInDataTable(this.ViewFields, "Description", AGRow["Description"].ToString(), 0, false);
                        if (TMPI != -1)
                        {
                            // If the saved XML lists the same Description twice, the later entry
                            // overwrites the earlier one.
                            this.ViewFields.Rows[TMPI]["Initial value"] = AGRow["Initial value"];
                        }
                    }
                    
                }
            }

            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            // The grid edits ViewFields rows directly, so buttonOK_Click and button1_Click see the
            // user's values there.
            this.dataTreeGridView1.SetDataSourse(this.ViewFields, ActiveDatabase, FieldDescriptionFieldDescription, "", this.Name +"/FieldDescriptions", MyORIS_Interface, "", "", null, null, null, "");
        }

        /// <summary>
        /// Closes without setting DialogResult. FormClosing still asks when there are unsaved
        /// changes.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormViewFieldsInitValues_Load(object sender, EventArgs e)
        {
            // Restores saved form options, then shows any errors the database collected during
            // Init's queries.
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            // Built last in Load, after the grid has been bound and filled.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        /// <summary>
        /// Runs on every close path (Cancel, Escape, Save and the window button). Declining the
        /// prompt sets e.Cancel, which keeps the form open and skips saving options and grid style.
        /// </summary>
        private void FormViewFieldsInitValues_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty == true)
            {
                if (this.MyVELVETRO_Tools.MessageAreYouSure(this.MyORIS_Interface, this.Text, false) == false)
                {
                    e.Cancel = true;
                    return;
                }
            }

            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Grid style is saved only when the close goes ahead.
            dataTreeGridView1.SaveGridStyle();
        }

        private void FormViewFieldsInitValues_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the tables and disposes the helpers and grid once the form is closed. A full
            // collection runs only when the database setting is "1".
            ViewFields = null;
            FieldDescriptionFieldDescription = null;
            ResultDT = null;

            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            this.dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Builds the result from ViewFields, not from the loaded XML, so values the user cleared
        /// are gone.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Reset so a save with no values yields "" rather than the earlier XML.
            ViewFieldsInitValues = "";

            // ResultDT is the DataSet's only table, so the rows added below are what WriteXml
            // emits.
            createTMPDTAndDS();

            DataRow AGRow;
            // Example: if fields A and B exist and only B has the value 10, one row (B, 10) is
            // written.
            foreach (DataRow DescriptionRow in this.ViewFields.Rows)
            {
                // DBNull gives "" here, so cleared or empty values produce no XML entry.
                if (MyORIS_Tools.GetStringValue(DescriptionRow["Initial value"].ToString()) != "")
                {
                    AGRow = this.ResultDT.NewRow();
                    AGRow["Description"] = DescriptionRow["Description"];
                    AGRow["Initial value"] = DescriptionRow["Initial value"];
                    this.ResultDT.Rows.Add(AGRow);
                }
            }
            // With zero rows the output stays "", which is how a caller sees that there are no
            // defaults.
            if (this.ResultDT.Rows.Count != 0)
            {
                StringWriter sw = new StringWriter();
                // DataSet escapes column names for XML, so the space in Initial value is written
                // encoded, and ReadXml in Init decodes it back to the same column.
                this.MyDSForWrite.WriteXml(sw, XmlWriteMode.IgnoreSchema);
                ViewFieldsInitValues = sw.ToString();
            }

            // Set before Close so the caller's ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
            // Cleared before Close so saving does not trigger the unsaved-changes prompt.
            _dirtyTracker.IsDirty = false;
            this.Close();
        }

        /// <summary>
        /// A new table drops rows from an earlier read or save. A new DataSet is also needed
        /// because a DataTable can belong to only one DataSet.
        /// </summary>
        private void createTMPDTAndDS()
        {
            ResultDT = null;
            MyDSForWrite = null;

            this.ResultDT = new DataTable();
            this.ResultDT.Columns.Add("Description", typeof(string));
            this.ResultDT.Columns.Add("Initial value", typeof(string));

            this.MyDSForWrite = new DataSet();
            this.MyDSForWrite.Tables.Add(ResultDT);

        }

        /// <summary>
        /// Suggests existing values from the view's own data for the clicked row's field.
        /// </summary>
        private void dataTreeGridView1_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            // Refilled on every click so the list follows the current filter text.
            e.CellComboBox.Items.Clear();

            // The row's Description is the untranslated field name and is used as the column name
            // in the query.
            string ColumnName = this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Description"].ToString();
            string SafeColumnName = EscapeSqlName(ColumnName);
            string SafeViewName = EscapeSqlName(this.ViewName);
            string SafeFilter = EscapeSqlString(e.CellComboBox.Text);
            this.TMP = null;
            this.TMP = new DataTable();
            // On Compact Edition the stored view declaration is inlined as a derived table instead
            // of selecting from the view by name.
            if (this.ActiveDatabase.isDBCompactEdition)
            {
                // Reads the stored declaration of this view so it can be wrapped as a derived
                // table aliased with the view name.
                string ViewDeclarationFrom =  this.MyORIS_Tools.GetValue("ViewDeclaration", "OA_Views", "ViewName=N'" + EscapeSqlString(this.ViewName) + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
                // Example: column Amount, filter 10, list count 50 gives SELECT TOP (50) [Amount]
                // FROM (...) AS [View] WHERE [View].[Amount] LIKE '%10%' GROUP BY [Amount] ORDER
                // BY [Amount]. GROUP BY yields distinct values. An empty filter drops the WHERE.
                // Only quotes are escaped, so % and _ typed by the user still act as wildcards.
                this.MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (" + ActiveDatabase.ComboButtonListItemsCount  + ") [" + SafeColumnName + "] FROM (" + ViewDeclarationFrom + ") AS [" + SafeViewName + "] " + (e.CellComboBox.Text == "" ? "" : " WHERE [" + SafeViewName + "].[" + SafeColumnName + "] LIKE '%" + SafeFilter + "%' ") + "GROUP BY [" + SafeColumnName + "] ORDER BY [" + SafeColumnName + "]", this.TMP, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            }
            else
            {
                // Same query shape as above, but it selects from the view by name.
                this.MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (" + ActiveDatabase.ComboButtonListItemsCount  + ") [" + SafeColumnName + "]  FROM [" + SafeViewName + "] " + (e.CellComboBox.Text == "" ? "" : " WHERE [" + SafeViewName + "].[" + SafeColumnName + "] LIKE '%" + SafeFilter + "%' ") + "GROUP BY [" + SafeColumnName + "] ORDER BY [" + SafeColumnName + "]", this.TMP, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            }
  
            if (this.TMP.Rows.Count != 0)
            {
                // Only the first column is read. A DBNull value becomes an empty item.
                for (int TMPI = 0; TMPI < this.TMP.Rows.Count; TMPI++)
                {
                    e.CellComboBox.Items.Add(this.TMP.Rows[TMPI][0].ToString());
                }
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the focused control does. Both keys
        /// act only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormViewFieldsInitValues_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                this.Close();
            }
            if ((e.KeyCode == Keys.Return) && (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                // The handler ignores sender and e, so passing nulls works.
                this.buttonOK_Click(null,null);
            }
        }

        /// <summary>
        /// Marks the form dirty so that closing without Save asks before losing the cleared values.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            _dirtyTracker.IsDirty = true;
            
            foreach (DataRow AGRow in this.ViewFields.Rows)
            {
                // DBNull means Save writes no entry for these fields.
                AGRow["Initial value"] = DBNull.Value;
            }
            // Rows were changed outside grid editing, so the grid is repainted to show them.
            dataTreeGridView1.treeGridView1.Refresh();
        }

        /// <summary>
        /// Disposes the designer container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires every event handler used above. button1 shows only an
        /// image from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormViewFieldsInitValues));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxViewName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(258, 175);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 29);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(166, 175);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 29);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.textBoxViewName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxViewName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxViewName.Enabled = false;
            this.textBoxViewName.Location = new System.Drawing.Point(237, 1);
            this.textBoxViewName.Multiline = true;
            this.textBoxViewName.Name = "textBoxViewName";
            this.textBoxViewName.Size = new System.Drawing.Size(105, 23);
            this.textBoxViewName.TabIndex = 17;

            this.label3.Location = new System.Drawing.Point(13, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(218, 19);
            this.label3.TabIndex = 18;
            this.label3.Text = "View name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;

            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(7, 27);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(334, 145);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.ComboBoxButtonClick += new VELVETRO.ComboBoxButtonEventHandler(this.dataTreeGridView1_ComboBoxButtonClick);

            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(7, 175);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(45, 29);
            this.button1.TabIndex = 1;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 212);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBoxViewName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.dataTreeGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(368, 251);
            this.Name = "FormViewFieldsInitValues";
            this.Text = "View fields initial values";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormViewFieldsInitValues_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormViewFieldsInitValues_FormClosed);
            this.Load += new System.EventHandler(this.FormViewFieldsInitValues_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormViewFieldsInitValues_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
