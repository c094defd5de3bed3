using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// Shows a data table in a grid (VELVETRO_Tools.ShowTable).
    /// </summary>
    public class FormTableBrowser : Form
    {
        public DataGridView dataGridView1;

        public FormTableBrowser(DataTable pDataTable)
        {
            dataGridView1 = new DataGridView();
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.DataSource = pDataTable;
            Controls.Add(dataGridView1);
            Name = "FormTableBrowser";
            Text = pDataTable == null ? "" : pDataTable.TableName;
            Size = new Size(700, 450);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
