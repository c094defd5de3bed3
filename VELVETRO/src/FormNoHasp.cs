using System;
using System.Drawing;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace VELVETRO
{
    /// <summary>
    /// Tells that no licence key was found (error 51108 of the database), with the error's text.
    /// </summary>
    public class FormNoHasp : Form
    {
        public FormNoHasp(DORVOTRO_Interface pDORVOTRO_Interface, DataBase pActiveDatabase, int ErrIndex)
        {
            Name = "FormNoHasp";
            Text = "Licence key";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 150);
            Label labelMessage = new Label();
            labelMessage.Location = new Point(12, 12);
            labelMessage.Size = new Size(396, 96);
            labelMessage.Text = new VELVETRO_Tools().TranslateString(pActiveDatabase.ErrorDescription(ErrIndex) + "\r\n" + pActiveDatabase.ErrorComment(ErrIndex), pDORVOTRO_Interface, pActiveDatabase.ResourceDLL_ForTranslation(ErrIndex));
            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(333, 116);
            buttonOK.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { labelMessage, buttonOK });
            AcceptButton = buttonOK;
        }
    }
}
