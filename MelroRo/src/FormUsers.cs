/*
 * Lists Users through OA_BusinessObject.Users in a DataTable bound to a grid that selects whole
 * rows, then returns the rows the user picks. The constructor stores the options and runs Init
 * inside a try, so a load failure is logged through ActiveDatabase.ErrorAdd and the form still
 * opens. The Shown handler marks the rows named by SelectedIDs. Choose or a double-click rebuilds
 * SelectedIDs and SelectedID from the selection and closes with OK; Close ends with Cancel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace MelroRo
{
    /// <summary>
    /// Chooser of Users: lists Users, marks the rows of SelectedIDs and returns the chosen IDs in
    /// SelectedIDs ("4,7,9") when the dialog closes with OK.
    /// </summary>
    public class FormUsers : Form
    {
        public string SelectedIDs = "";
        /// <summary> The last chosen ID. </summary>
        public int SelectedID;

        OA_BusinessObject.DataBase ActiveDatabase;
        DORVOTRO_Interface MyORIS_Interface;
        OAFormShowModeENUM OAFormShowMode;
        string Filter = "";
        string SORT_String = "";
        bool ShowChooseButton;

        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        OA_BusinessObject.Users MyUsers = new OA_BusinessObject.Users();
        DataTable DataTableList = new DataTable();

        DataGridView dataGridView1;
        Button buttonOK;
        Button buttonClose;

        public FormUsers(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            // Null arguments are turned into empty strings, so neither the Split in
            // FormUsers_Shown nor the filter conversion ever receives null.
            SelectedIDs = pSelectedIDs ?? "";
            Filter = pFilter_String ?? "";
            SORT_String = pSORT_String ?? "";
            ShowChooseButton = pShowChooseButton;

            InitializeComponent();
            this.ShowInTaskbar = false;

            try { Init(); }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private void Init()
        {
            // A hidden Choose button still leaves choosing by double-click, because
            // CellDoubleClick calls buttonOK_Click itself.
            buttonOK.Visible = ShowChooseButton;
            // The caller's filter is filter XML, as in the other choosers of this part.
            string Where = MyVELVETRO_Tools.GetWHERE_From_FilterXML(Filter);
            // If filling fails, the error is shown and the table is bound anyway, so the grid
            // shows whatever rows were loaded.
            if (!MyUsers.ListFillData(ActiveDatabase, ref DataTableList, 0, Where, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            dataGridView1.DataSource = DataTableList;
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        private void FormUsers_Shown(object sender, EventArgs e)
        {
            // Restore the rows of the IDs passed in.
            string[] IDs = SelectedIDs.Split(',');
            foreach (DataGridViewRow Row in dataGridView1.Rows)
            {
                // Each ID is compared as exact text: SelectedIDs "4,7" selects the rows with ID 4
                // or 7 and deselects all others, and an empty string yields one empty entry that
                // matches no row.
                Row.Selected = Array.IndexOf(IDs, Row.Cells[MyUsers.IDFieldName].Value.ToString()) >= 0;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no row selected, the dialog stays open and SelectedIDs keeps its old value.
            if (dataGridView1.SelectedRows.Count == 0)
            {
                return;
            }
            SelectedIDs = "";
            foreach (DataGridViewRow Row in dataGridView1.SelectedRows)
            {
                SelectedIDs += (SelectedIDs == "" ? "" : ",") + Row.Cells[MyUsers.IDFieldName].Value.ToString();
                // SelectedIDs joins every selected ID with commas, while SelectedID is left
                // holding the last row of the SelectedRows enumeration.
                SelectedID = Convert.ToInt32(Row.Cells[MyUsers.IDFieldName].Value);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Size = new System.Drawing.Size(492, 340);
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.CellDoubleClick += (s, e) => this.buttonOK_Click(s, e);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(300, 346);
            this.buttonOK.Size = new System.Drawing.Size(94, 28);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "Choose";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(396, 346);
            this.buttonClose.Size = new System.Drawing.Size(94, 28);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.ClientSize = new System.Drawing.Size(492, 380);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.Name = "FormUsers";
            this.Text = "Users";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.FormUsers_Shown);
            this.ResumeLayout(false);
        }
    }
}
