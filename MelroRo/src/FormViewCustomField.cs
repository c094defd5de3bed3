/*
 * Shows a stored custom field value in an editable rich text box and, when OK is pressed, hands
 * the edited text back through NewCustomFieldValue with DialogResult.OK. The constructor keeps the
 * old value and runs the tools' TranslateForm. Load fills the editor and creates the dirty
 * tracker. Keys typed in the editor mark the form dirty, and closing while dirty asks for
 * confirmation before the form options are saved.
 */
using System;
using System.Windows.Forms;


using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;


namespace MelroRo
{
    public class FormViewCustomField : Form
    {
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        /// <summary>
        /// Stays "" unless OK is pressed, so callers should check DialogResult before reading it.
        /// </summary>
        public string NewCustomFieldValue= "";
        string OldCustomFieldValue ="";

        OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        
        ClassFormDirtyTracker _dirtyTracker;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.RichTextBox SQLCustomField;
        private System.Windows.Forms.ListBox listBox1;

        public FormViewCustomField(string pOldCustomFieldValue, ORIS_Interface pORIS_Interface)
        {
            OldCustomFieldValue = pOldCustomFieldValue;

            this.MyORIS_Interface = pORIS_Interface;

            this.InitializeComponent();

            this.ShowInTaskbar = false;

            this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface, null, false);
        }

        private void FormViewCustomField_Load(object sender, EventArgs e)
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyORIS_Interface);

            this.SQLCustomField.Text = this.OldCustomFieldValue; 


            this.ActiveControl = this.SQLCustomField;

            // Created in Load rather than the constructor, so FormClosing, OK and the editor's key
            // handler all depend on Load having run first.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormViewCustomField_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty == true)
            {
                // Declining cancels the close, and the form options are then not saved.
                if (this.MyVELVETRO_Tools.MessageAreYouSure(this.MyORIS_Interface, this.Text, false) == false)
                {
                    e.Cancel = true;
                    return;
                }
            }

            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);

            // Clearing the flag means a later FormClosing on this instance does not prompt again.
            _dirtyTracker.IsDirty = false;
        }

        private void FormViewCustomField_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees these keys before the
            // focused control does. Escape and Return act only when DetectFocusOnFormControll
            // returns true.
            if ((e.KeyCode == Keys.Escape) && (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                this.Close();
            }
            if ((e.KeyCode == Keys.Return) && (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                // Called with null arguments, which is fine because the handler never reads them.
                this.buttonOK_Click(null, null);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            this.NewCustomFieldValue = this.SQLCustomField.Text;
            // Cleared before Close so that FormClosing accepts the edited text without asking for
            // confirmation.
            this._dirtyTracker.IsDirty = false;

            this.DialogResult = DialogResult.OK;

            this.Close();

            Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void SQLWhere_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed in the editor marks the form dirty, including navigation keys. Space
            // also calls ShowCombo.
            _dirtyTracker.IsDirty = true;

            if (e.KeyCode == Keys.Space)
            {
                ShowCombo();
            }
        }

        private void ShowCombo()
        {
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void FormViewCustomField_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after every close that was not cancelled, so the tools object is released only
            // once the form is really gone.
            this.MyVELVETRO_Tools.Dispose();
        }        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormViewCustomField));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SQLCustomField = new System.Windows.Forms.RichTextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();

            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(417, 236);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 24);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(343, 236);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.SQLCustomField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.SQLCustomField.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SQLCustomField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SQLCustomField.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SQLCustomField.Location = new System.Drawing.Point(0, 1);
            this.SQLCustomField.Name = "SQLCustomField";
            this.SQLCustomField.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.SQLCustomField.Size = new System.Drawing.Size(499, 229);
            this.SQLCustomField.TabIndex = 0;
            this.SQLCustomField.Text = "";
            this.SQLCustomField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SQLWhere_KeyDown);

            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(29, 243);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(164, 17);
            this.listBox1.TabIndex = 8;
            this.listBox1.Visible = false;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 262);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.SQLCustomField);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(518, 300);
            this.Name = "FormViewCustomField";
            this.Text = "View custom field";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormViewCustomField_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormViewCustomField_FormClosed);
            this.Load += new System.EventHandler(this.FormViewCustomField_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormViewCustomField_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
