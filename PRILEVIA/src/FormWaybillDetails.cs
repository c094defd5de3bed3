/*
 * Shows one goods table in a read-only grid that fills the form, under a caption joining the
 * waybill number, date and organization name with two spaces.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PRILEVIA
{
    /// <summary>
    /// Shows the goods of one waybill, downloaded by Waybill.DownloadWaybillByID.
    /// </summary>
    public class FormWaybillDetails : Form
    {
        private Label labelCaption;
        private DataGridView dataGridView1;

        public FormWaybillDetails(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface, DataTable WaybillGoodsDataTable, string WaybillDate, string WaybillNumber, string OrganizationName)
        {
            InitializeComponent();
            labelCaption.Text = WaybillNumber + "  " + WaybillDate + "  " + OrganizationName;
            dataGridView1.DataSource = WaybillGoodsDataTable;
            dataGridView1.ReadOnly = true;
        }

        /// <summary>
        /// The label is added last, so it docks first at the top and the grid fills the space
        /// beneath it.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCaption = new Label();
            this.dataGridView1 = new DataGridView();
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Height = 150;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.SuspendLayout();
            this.labelCaption.Dock = DockStyle.Top;
            this.labelCaption.Height = 24;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.AddRange(new Control[] { this.dataGridView1, this.labelCaption });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormWaybillDetails";
            this.Text = "Waybill";
            this.ResumeLayout(false);
        }
    }
}
