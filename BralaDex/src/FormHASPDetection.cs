/*
 * Shows a small, always-on-top window with a zoomed background image and no sizing or minimize
 * controls. The two-argument constructor stores the interface and database, shows the window in
 * the taskbar and translates it; the parameterless one only builds the controls.
 */
namespace BralaDex
{
    using VELVETRO;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormHASPDetection : Form
    {
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private IContainer components;

        /// <summary>
        /// Leaves the interface and database null and skips both the taskbar setting and
        /// translation.
        /// </summary>
        public FormHASPDetection()
        {
            this.InitializeComponent();
            return;
        }

        public FormHASPDetection(OA_InterfaceOptions.ORIS_Interface pORIS_Interface , OA_BusinessObject.DataBase pActiveDataBase)
        {
            this.MyORIS_Interface = pORIS_Interface;
            this.ActiveDatabase = pActiveDataBase;

            this.InitializeComponent();
            this.ShowInTaskbar = true;

            // Runs after InitializeComponent, so the window title set there is already in place
            // when the form is passed in.
            this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName , this , this.MyORIS_Interface , null);

            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormHASPDetection));
            this.SuspendLayout();
            // 
            // FormHASPDetection
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.BackgroundImage = global::BralaDex.Properties.Resources.HaspDetection1;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.ClientSize = new Size(157, 113);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHASPDetection";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "HASP Detection";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
