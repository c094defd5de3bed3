/*
 * Asks for a new password twice and saves it on the user with the given ID, through
 * OA_BusinessObject.Users in the active database. On OK, the user is reloaded, given the update
 * action and both entries, has NeedsChange cleared and is saved with Update. A failed load or save
 * is reported by VELVETRO_Tools.ShowErrorMessage and the dialog stays open. The dialog returns OK
 * only after a successful save, and Cancel otherwise.
 */
namespace JaldaDor
{
    using System;
    using System.Windows.Forms;
    using GalmeBex;
    using OA_InterfaceOptions;

    /// <summary>
    /// A user's password: the main form opens it for a user whose password must be changed
    /// (NeedsChange) and closes the program when it is cancelled.
    /// </summary>
    public class FormUsersUpdate : Form
    {
        /// <summary>
        /// The caller passes the action as a plain int; it is cast here and set on
        /// Users.UpdateAction when saving.
        /// </summary>
        private ActionTypeENUM UpdateAction;
        private int ID;
        private int ParentID;
        private bool PasswordOnly;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private ORIS_Interface MyORIS_Interface;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// One Users object serves every OK press; GetByID reloads it each time before the new
        /// values are set.
        /// </summary>
        private OA_BusinessObject.Users MyUsers = new OA_BusinessObject.Users();

        private TextBox textBoxPassword;
        private TextBox textBoxConfirmPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public FormUsersUpdate(int pUpdateAction, int pID, int pParentID, OA_BusinessObject.DataBase pActiveDatabase, ORIS_Interface pORIS_Interface, bool pPasswordOnly)
        {
            UpdateAction = (ActionTypeENUM)pUpdateAction;
            ID = pID;
            ParentID = pParentID;
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            PasswordOnly = pPasswordOnly;
            // Both boxes mask their input with the system password character.
            this.textBoxPassword = new TextBox() { Name = "textBoxPassword", Location = new System.Drawing.Point(130, 12), Width = 180, UseSystemPasswordChar = true };
            this.textBoxConfirmPassword = new TextBox() { Name = "textBoxConfirmPassword", Location = new System.Drawing.Point(130, 39), Width = 180, UseSystemPasswordChar = true };
            this.buttonOK = new Button() { Name = "buttonOK", Text = "OK", Location = new System.Drawing.Point(154, 72) };
            this.buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", Location = new System.Drawing.Point(235, 72), DialogResult = DialogResult.Cancel };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 107);
            this.Controls.AddRange(new Control[] { new Label() { Text = "New password", Location = new System.Drawing.Point(12, 15), AutoSize = true }, new Label() { Text = "Confirm password", Location = new System.Drawing.Point(12, 42), AutoSize = true }, this.textBoxPassword, this.textBoxConfirmPassword, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUsersUpdate";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Change password";
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A failed load stops before anything is changed, with the active database passed
            // along to the error display.
            if (!MyUsers.GetByID(ID, ActiveDatabase, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            MyUsers.UpdateAction = UpdateAction;
            // The form does not compare the two entries itself; both go to the Users object, and a
            // rejection shows up as Update returning false.
            MyUsers.Password = textBoxPassword.Text;
            MyUsers.ConfirmPassword = textBoxConfirmPassword.Text;
            // The new password is the user's own, so no further change is asked for.
            MyUsers.NeedsChange = false;
            if (!MyUsers.Update())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
