/*
 * Fills a read-only three-column grid from comma-separated lines, one row per line, then
 * translates the form's texts; the OK button closes it with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace MelroRo
{
    /// <summary>
    /// Shows the statistics of a conversion: each line of Stats is "name,source count,target count"
    /// (or "name,value,unit"), one grid row each.
    /// </summary>
    public class FormConverterStats : Form
    {
        DataGridView dataGridView1;
        Button buttonOK;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        public FormConverterStats(List<string> Stats, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
            foreach (string Line in Stats)
            {
                // The line is cut into at most three parts, so "A,1,2,3" puts "2,3" in the third
                // cell, and a line with no comma fills only the first cell and leaves the other
                // two empty.
                string[] Values = Line.Split(new char[] { ',' }, 3);
                dataGridView1.Rows.Add(Values[0], Values.Length > 1 ? Values[1] : "", Values.Length > 2 ? Values[2] : "");
            }
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, pDORVOTRO_Interface, null, false);
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.buttonOK = new Button();
            this.SuspendLayout();
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Size = new Size(420, 300);
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Columns.Add("Name", "Name");
            this.dataGridView1.Columns.Add("Source", "Source");
            this.dataGridView1.Columns.Add("Result", "Result");
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(326, 306);
            this.buttonOK.Size = new Size(90, 26);
            this.buttonOK.Text = "OK";
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(420, 338);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonOK);
            this.Name = "FormConverterStats";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Conversion statistics";
            this.ResumeLayout(false);
        }
    }
}
