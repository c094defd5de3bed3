/*
 * Builds a message box in code from the same button, default-button and icon choices as
 * MessageBox, and returns the pressed button's DialogResult through ShowDialog. When a key name is
 * given, a checkbox is shown, and clicking any of the dialog's buttons with it checked saves
 * "true" under that key in the DoNotShowThisMessage settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    /// <summary>
    /// A message box (VELVETRO_Tools.ShowMessageBox). With a key name it has "Do not show this
    /// message again", kept under that key in the DoNotShowThisMessage settings.
    /// </summary>
    public class FormMessageBox : Form
    {
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private string KeyName_DoNotShowThisMessage;
        private CheckBox checkBoxDoNotShow;

        public FormMessageBox(DORVOTRO_Interface pDORVOTRO_Interface, string pHeaderText, string pMessageText, string pDLL_Name,
            string pKeyName_DoNotShowThisMessage, MessageBoxButtons Buttons, MessageBoxDefaultButton DefaultDialogResult, MessageBoxIcon MsgBoxIcon)
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Null becomes empty, and an empty key hides the checkbox, so nothing can be saved.
            KeyName_DoNotShowThisMessage = pKeyName_DoNotShowThisMessage ?? "";

            Name = "FormMessageBox";
            Text = pHeaderText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 170);

            PictureBox pictureBox = new PictureBox();
            pictureBox.Location = new Point(12, 12);
            pictureBox.Size = new Size(32, 32);
            pictureBox.Image = IconFor(MsgBoxIcon);
            Label labelMessage = new Label();
            labelMessage.Location = new Point(56, 12);
            labelMessage.Size = new Size(350, 90);
            labelMessage.Text = pMessageText;
            checkBoxDoNotShow = new CheckBox();
            checkBoxDoNotShow.Location = new Point(56, 104);
            checkBoxDoNotShow.Width = 350;
            checkBoxDoNotShow.Text = "Do not show this message again";
            checkBoxDoNotShow.Visible = KeyName_DoNotShowThisMessage != "";
            Controls.AddRange(new Control[] { pictureBox, labelMessage, checkBoxDoNotShow });

            DialogResult[] results;
            switch (Buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                // OK and any unlisted value give a single OK button.
                default: results = new[] { DialogResult.OK }; break;
            }
            // Button3 maps to index 2, Button2 to 1, and everything else to 0.
            int defaultIndex = DefaultDialogResult == MessageBoxDefaultButton.Button3 ? 2 : DefaultDialogResult == MessageBoxDefaultButton.Button2 ? 1 : 0;
            for (int i = 0; i < results.Length; i++)
            {
                Button button = new Button();
                // Captions are the enum names, such as "Yes" or "Retry".
                button.Text = results[i].ToString();
                button.DialogResult = results[i];
                // Buttons are right-aligned in 84-pixel steps: with three buttons, i = 0, 1 and 2
                // start at 168, 252 and 336.
                button.Location = new Point(ClientSize.Width - (results.Length - i) * 84, 134);
                button.Click += new EventHandler(button_Click);
                Controls.Add(button);
                // The default index is clamped to the last button, so Button3 on a Yes/No box
                // makes No the default.
                if (i == Math.Min(defaultIndex, results.Length - 1)) AcceptButton = button;
                // Later matches overwrite earlier ones, so Yes/No/Cancel ends with Cancel on
                // Escape, and a lone OK button answers Escape too.
                if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1) CancelButton = button;
            }
        }

        private static Image IconFor(MessageBoxIcon MsgBoxIcon)
        {
            switch (MsgBoxIcon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                // No icon leaves the picture box empty, and unlisted icons fall through to
                // Information.
                case MessageBoxIcon.None: return null;
                default: return SystemIcons.Information.ToBitmap();
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            // Runs for every button. Closing the window from its title bar clicks no button, so
            // nothing is saved then.
            if (checkBoxDoNotShow.Visible && checkBoxDoNotShow.Checked)
                MyVELVETRO_Tools.SetSetting("DoNotShowThisMessage", KeyName_DoNotShowThisMessage, "true", MyDORVOTRO_Interface);
        }
    }
}
