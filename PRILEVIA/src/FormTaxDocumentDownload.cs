/*
 * Collects credentials and a date range, signs in through TaxDocumentTools and lists the matching
 * documents in a grid. On OK it hands back the IDs of the selected rows and the entered
 * credentials through public fields. Read those fields only when ShowDialog returns OK, because
 * Cancel leaves them at their initial values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace PRILEVIA
{
    /// <summary>
    /// Signs in to the tax-document service, lists the documents of a period (sent ones when
    /// IsSendDownload, received ones otherwise) and returns the list, the chosen IDs and the
    /// credentials to TaxDocument.DownloadList.
    /// </summary>
    public class FormTaxDocumentDownload : Form
    {
        /// <summary>
        /// Stays null until a download succeeds. Each later successful download replaces it and
        /// rebinds the grid.
        /// </summary>
        public DataTable DocumentListDatatable;
        /// <summary>
        /// Holds the IDs of the selected rows, comma-separated: rows with IDs 12 and 15 give
        /// "12,15". It is empty when no row is selected.
        /// </summary>
        public string SelectedIDs = "";
        public DataTable UserData = new DataTable("Table2");
        public string ServiceUserName = "";
        public string Password = "";
        public bool SavePassword = false;

        private DataBase ActiveDatabase;
        private ORIS_Interface MyORIS_Interface;
        /// <summary>
        /// True puts IS_SELLER true into the filter and false puts IS_SELLER false.
        /// </summary>
        private bool IsSendDownload;
        private TaxDocumentTools MyTaxDocumentTools = new TaxDocumentTools();

        private Label labelUserName;
        private TextBox textBoxUserName;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private CheckBox CheckSavePassword;
        private DateTimePicker DTPickerFrom;
        private DateTimePicker DTPickerTo;
        private Button buttonDownload;
        private DataGridView dataGridView1;
        private Button buttonOK;
        private Button buttonCancel;

        public FormTaxDocumentDownload(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset, bool IsSendDownload)
        {
            InitializeComponent();
            this.ActiveDatabase = ActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            this.IsSendDownload = IsSendDownload;

            UserData.Columns.Add(new DataColumn("UserName", typeof(string)));
            UserData.Columns.Add(new DataColumn("UserPassword", typeof(string)));
            UserData.Columns.Add(new DataColumn("SavePassword", typeof(bool)));

            // Prefills the boxes only when Table1 exists with at least one row and both columns.
            // Only the first row is read; otherwise the boxes stay empty.
            if (InDataset != null && InDataset.Tables["Table1"] != null && InDataset.Tables["Table1"].Rows.Count > 0
                && InDataset.Tables["Table1"].Columns.Contains("UserName") && InDataset.Tables["Table1"].Columns.Contains("UserPassword"))
            {
                textBoxUserName.Text = InDataset.Tables["Table1"].Rows[0]["UserName"].ToString();
                textBoxPassword.Text = InDataset.Tables["Table1"].Rows[0]["UserPassword"].ToString();
            }
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            // A failed sign-in ends the click and leaves any earlier list in place.
            if (!MyTaxDocumentTools.RSLogIn(textBoxUserName.Text.Trim(), textBoxPassword.Text))
            {
                return;
            }
            // The filter JSON is built by string concatenation. Dates are formatted yyyy-MM-dd,
            // which drops the time part of the pickers.
            string FilterString = "{\"IS_SELLER\": " + (IsSendDownload ? "true" : "false")
                + ", \"START_DATE\": \"" + DTPickerFrom.Value.ToString("yyyy-MM-dd")
                + "\", \"END_DATE\": \"" + DTPickerTo.Value.ToString("yyyy-MM-dd") + "\"}";
            DataTable ListDatatable = new DataTable("Table1");
            // Only a successful fetch replaces the list; on failure the grid keeps its previous
            // rows.
            if (MyTaxDocumentTools.GetDocumentList(FilterString, ref ListDatatable))
            {
                DocumentListDatatable = ListDatatable;
                dataGridView1.DataSource = DocumentListDatatable;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            // Each selected row must be bound to a DataRowView with an ID column. Before any
            // download the grid has no rows, so SelectedIDs stays empty.
            foreach (DataGridViewRow Row in dataGridView1.SelectedRows)
            {
                SelectedIDs += (SelectedIDs == "" ? "" : ",") + ((DataRowView)Row.DataBoundItem)["ID"].ToString();
            }
            ServiceUserName = textBoxUserName.Text.Trim();
            Password = textBoxPassword.Text;
            SavePassword = CheckSavePassword.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The From picker starts on the first day of the current month, found as today minus (Day
        /// - 1) days; for example, the 17th minus 16 days gives the 1st.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelUserName = new Label();
            this.textBoxUserName = new TextBox();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.CheckSavePassword = new CheckBox();
            this.DTPickerFrom = new DateTimePicker();
            this.DTPickerTo = new DateTimePicker();
            this.buttonDownload = new Button();
            this.dataGridView1 = new DataGridView();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelUserName.Location = new System.Drawing.Point(12, 15);
            this.labelUserName.Size = new System.Drawing.Size(90, 20);
            this.labelUserName.Text = "User name";
            this.textBoxUserName.Location = new System.Drawing.Point(108, 12);
            this.textBoxUserName.Size = new System.Drawing.Size(180, 20);
            this.textBoxUserName.Name = "textBoxUserName";
            this.labelPassword.Location = new System.Drawing.Point(12, 41);
            this.labelPassword.Size = new System.Drawing.Size(90, 20);
            this.labelPassword.Text = "Password";
            this.textBoxPassword.Location = new System.Drawing.Point(108, 38);
            this.textBoxPassword.Size = new System.Drawing.Size(180, 20);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.CheckSavePassword.Location = new System.Drawing.Point(294, 38);
            this.CheckSavePassword.Size = new System.Drawing.Size(130, 20);
            this.CheckSavePassword.Text = "Save password";
            this.DTPickerFrom.Location = new System.Drawing.Point(12, 68);
            this.DTPickerFrom.Size = new System.Drawing.Size(130, 20);
            this.DTPickerFrom.Format = DateTimePickerFormat.Short;
            this.DTPickerFrom.Value = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            this.DTPickerTo.Location = new System.Drawing.Point(158, 68);
            this.DTPickerTo.Size = new System.Drawing.Size(130, 20);
            this.DTPickerTo.Format = DateTimePickerFormat.Short;
            this.buttonDownload.Location = new System.Drawing.Point(294, 66);
            this.buttonDownload.Size = new System.Drawing.Size(130, 23);
            this.buttonDownload.Text = "Download";
            this.buttonDownload.Click += new EventHandler(this.buttonDownload_Click);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Location = new System.Drawing.Point(12, 98);
            this.dataGridView1.Size = new System.Drawing.Size(760, 310);
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.buttonOK.Location = new System.Drawing.Point(616, 418);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(697, 418);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(784, 452);
            this.Controls.AddRange(new Control[] { this.labelUserName, this.textBoxUserName, this.labelPassword, this.textBoxPassword, this.CheckSavePassword, this.DTPickerFrom, this.DTPickerTo, this.buttonDownload, this.dataGridView1, this.buttonOK, this.buttonCancel });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormTaxDocumentDownload";
            this.Text = "Tax documents";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
