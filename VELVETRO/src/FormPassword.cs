using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// Asks for the programming password (VELVETRO_Tools.IsProgrammingEnable): OK only when it is
    /// the programming key the main program checks.
    /// </summary>
    public class FormPassword : Form
    {
        private TextBox textBoxPassword;

        public FormPassword()
        {
            Name = "FormPassword";
            Text = "Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 80);
            textBoxPassword = new TextBox();
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Location = new Point(12, 12);
            textBoxPassword.Width = 236;
            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(92, 46);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(173, 46);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { textBoxPassword, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = textBoxPassword.Text == "<PROGRAMMING_KEY>" ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
