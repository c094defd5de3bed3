/*
 * Shows the program's about image in a small, fixed, centred window.
 */
using System.Windows.Forms;
using BralaDex.Properties;

namespace BralaDex
{
    public partial class FormStart : Form
    {
        public FormStart()
        {
            InitializeComponent();
        }
    }
}
