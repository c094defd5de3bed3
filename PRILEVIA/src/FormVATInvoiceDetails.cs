/*
 * Binds an invoice's line descriptions and its waybill-number table to two stacked read-only
 * grids. The caption above them joins the number, date and organization name with two spaces.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PRILEVIA
{
    /// <summary>
    /// Shows the goods of one VAT invoice and the waybill numbers it names (invoices_descs, ntos_invoices_inv_nos).
    /// </summary>
    public class FormVATInvoiceDetails : Form
    {
        private Label labelCaption;
        private DataGridView dataGridView1;
        private DataGridView dataGridView2;

        public FormVATInvoiceDetails(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, DataTable InvoiceDescriptions, DataTable InvoiceWaybillNumbers, string OperationDate, string InvoiceNumber, string OrganizationName)
        {
            InitializeComponent();
            // Null arguments concatenate as empty text, so a missing date leaves the two
            // separators side by side.
            labelCaption.Text = InvoiceNumber + "  " + OperationDate + "  " + OrganizationName;
            dataGridView1.DataSource = InvoiceDescriptions;
            dataGridView2.DataSource = InvoiceWaybillNumbers;
            dataGridView1.ReadOnly = true;
            dataGridView2.ReadOnly = true;
        }

        private void InitializeComponent()
        {
            this.labelCaption = new Label();
            this.dataGridView1 = new DataGridView();
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Dock = DockStyle.Top;
            this.dataGridView1.Height = 150;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView2 = new DataGridView();
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Dock = DockStyle.Fill;
            this.dataGridView2.Height = 150;
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.SuspendLayout();
            this.labelCaption.Dock = DockStyle.Top;
            this.labelCaption.Height = 24;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.AddRange(new Control[] { this.dataGridView2, this.dataGridView1, this.labelCaption });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormVATInvoiceDetails";
            this.Text = "VAT invoice";
            this.ResumeLayout(false);
        }
    }
}
