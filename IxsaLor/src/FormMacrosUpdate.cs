/*
 * Runs a modal dialog that creates or edits one macro record through a Macros object. The
 * constructor builds the type list from the filter, then either starts a new record under ParentID
 * or loads record ID into the controls. Last, it translates the form and shows any errors gathered
 * so far. The OK handler copies the controls back, checks the name and saves; only then does it
 * write the saved ID and ParentID to the public fields and close with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace IxsaLor
{
    /// <summary>
    /// Edits one record of the macro list (name, comment, macro type, hide, run at system
    /// startup). An insert creates the record under pParentID; ID and ParentID hold the saved
    /// record for the caller. A MacroTypeFilter such as "[Macro type]=0 OR [Macro type]=4" limits
    /// the types offered.
    /// </summary>
    public class FormMacrosUpdate : Form
    {
        /// <summary>
        /// Read by the caller after an OK result; buttonOK_Click overwrites both only after a
        /// successful save, so Cancel leaves the values passed in.
        /// </summary>
        public int ID;
        public int ParentID;

        int UpdateAction;
        DataBase ActiveDatabase;
        DORVOTRO_Interface MyORIS_Interface;
        Macros MyMacros = new Macros();
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        Label labelName;
        Label labelComment;
        Label labelType;
        TextBox textBoxName;
        TextBox textBoxComment;
        ComboBox comboBoxType;
        CheckBox checkBoxHide;
        CheckBox checkBoxRunAtSystemStartup;
        Button buttonOK;
        Button buttonClose;

        public FormMacrosUpdate(int pUpdateAction, int pID, int pParentID, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pMacroTypeFilter)
        {
            UpdateAction = pUpdateAction;
            ID = pID;
            ParentID = pParentID;
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            this.ShowInTaskbar = false;

            // Macro types -1 .. 6, as the macro list names them; a filter keeps only its types.
            MatchCollection FilterTypes = Regex.Matches(pMacroTypeFilter ?? "", @"\[Macro type\]\s*=\s*(-?\d+)");
            // A type is kept when no filter terms were found or a captured number equals its text:
            // "[Macro type]=0 OR [Macro type]=4" gives items 0 and 4, and a null or empty filter
            // gives all eight from -1 to 6.
            for (int Type = -1; Type <= 6; Type++)
            {
                bool Allowed = FilterTypes.Count == 0;
                foreach (Match m in FilterTypes) { if (m.Groups[1].Value == Type.ToString()) Allowed = true; }
                if (Allowed) comboBoxType.Items.Add(Type);
            }

            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                MyMacros.AddNew(ParentID, ActiveDatabase);
                comboBoxType.SelectedIndex = 0;
            }
            else
            {
                MyMacros.Get(ID, ActiveDatabase);
                textBoxName.Text = MyMacros.Name;
                textBoxComment.Text = MyMacros.Comment;
                // The items are boxed ints, so this selects the one equal to the stored type; a
                // type the filter left out leaves no selection, and the next line then picks the
                // first item.
                comboBoxType.SelectedItem = MyMacros.Type;
                if (comboBoxType.SelectedIndex < 0) comboBoxType.SelectedIndex = 0;
                checkBoxHide.Checked = MyMacros.Hide;
                checkBoxRunAtSystemStartup.Checked = MyMacros.RunAtSystemStartup;
            }
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            MyMacros.Name = textBoxName.Text.Trim();
            MyMacros.Comment = textBoxComment.Text.Trim();
            MyMacros.Type = (int)comboBoxType.SelectedItem;
            MyMacros.Hide = checkBoxHide.Checked;
            MyMacros.RunAtSystemStartup = checkBoxRunAtSystemStartup.Checked;
            // Macros are found by name (RunMacroByName, the code editor's Save): an empty name, or the
            // name of another macro, is refused. A name Get does not find (51051) is free.
            Macros Other = new Macros();
            // IgnoreError covers only the lookup and is cleared before the ErrorAdd calls, so the
            // two errors below are still recorded; Taken ignores the edited record itself by
            // comparing IDs.
            ActiveDatabase.IgnoreError = true;
            bool Taken = Other.Get(MyMacros.Name, ActiveDatabase) && Other.ID != MyMacros.ID;
            ActiveDatabase.IgnoreError = false;
            if (MyMacros.Name == "")
                ActiveDatabase.ErrorAdd(51137, "", "<T>Name</T>[]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "buttonOK_Click", "IxsaLor");
            else if (Taken)
                ActiveDatabase.ErrorAdd(51056, "", "<T>Name</T> [" + MyMacros.Name + "]\nOA_MacrosID [" + Other.ID + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "buttonOK_Click", "IxsaLor");
            // Update runs only for a non-empty, free name; on any failure the dialog stays open
            // with the entered values and the recorded error is shown.
            if (MyMacros.Name == "" || Taken || !MyMacros.Update())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            ID = MyMacros.ID;
            ParentID = MyMacros.ParentID;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The type list is a DropDownList, so only the offered types can be chosen, and Cancel
        /// closes through its DialogResult without saving anything.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelComment = new Label();
            this.labelType = new Label();
            this.textBoxName = new TextBox();
            this.textBoxComment = new TextBox();
            this.comboBoxType = new ComboBox();
            this.checkBoxHide = new CheckBox();
            this.checkBoxRunAtSystemStartup = new CheckBox();
            this.buttonOK = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.labelName.Location = new Point(12, 15);
            this.labelName.AutoSize = true;
            this.labelName.Text = "Name";
            this.labelComment.Location = new Point(12, 43);
            this.labelComment.AutoSize = true;
            this.labelComment.Text = "Comment";
            this.labelType.Location = new Point(12, 71);
            this.labelType.AutoSize = true;
            this.labelType.Text = "Macro type";
            this.textBoxName.Location = new Point(120, 12);
            this.textBoxName.Size = new Size(252, 20);
            this.textBoxComment.Location = new Point(120, 40);
            this.textBoxComment.Size = new Size(252, 20);
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new Point(120, 68);
            this.comboBoxType.Size = new Size(120, 21);
            this.checkBoxHide.Location = new Point(12, 96);
            this.checkBoxHide.Size = new Size(360, 20);
            this.checkBoxHide.Text = "Hide";
            this.checkBoxRunAtSystemStartup.Location = new Point(12, 120);
            this.checkBoxRunAtSystemStartup.Size = new Size(360, 20);
            this.checkBoxRunAtSystemStartup.Text = "Run at system startup";
            this.buttonOK.Location = new Point(196, 150);
            this.buttonOK.Size = new Size(86, 26);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(286, 150);
            this.buttonClose.Size = new Size(86, 26);
            this.buttonClose.Text = "Cancel";
            this.ClientSize = new Size(384, 186);
            this.Controls.AddRange(new Control[] { labelName, labelComment, labelType, textBoxName, textBoxComment, comboBoxType, checkBoxHide, checkBoxRunAtSystemStartup, buttonOK, buttonClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMacrosUpdate";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Macro";
            this.ResumeLayout(false);
        }
    }
}
