/*
 * Shows two caller-supplied tables read-only: the invoice in a grid docked at the top and its
 * goods in a grid filling the rest, under an empty caption label.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PRILEVIA
{
    /// <summary>
    /// Shows one special (oil) VAT invoice and its goods, as SpecVATInvoice downloads them.
    /// </summary>
    public class FormOilVATInvoiceDetails : Form
    {
        private Label labelCaption;
        private DataGridView dataGridView1;
        private DataGridView dataGridView2;

        public FormOilVATInvoiceDetails(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface, DataTable VatInvoice, DataTable VatInvoiceGoods)
        {
            InitializeComponent();
            labelCaption.Text = "";
            dataGridView1.DataSource = VatInvoice;
            dataGridView2.DataSource = VatInvoiceGoods;
            dataGridView1.ReadOnly = true;
            dataGridView2.ReadOnly = true;
        }

        /// <summary>
        /// The label is added last, so it docks first at the top. The invoice grid docks below it,
        /// and the goods grid takes the remaining space.
        /// </summary>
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
            this.Name = "FormOilVATInvoiceDetails";
            this.Text = "Oil VAT invoice";
            this.ResumeLayout(false);
        }
    }
}
