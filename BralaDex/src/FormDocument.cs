namespace BralaDex
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    /// <summary>
    /// Shows a document of the Docs folder (rich text, else plain text) under the given title.
    /// </summary>
    public class FormDocument : Form
    {
        protected ORIS_Interface MyORIS_Interface;
        protected VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private RichTextBox richTextBoxDocument;

        public FormDocument(ORIS_Interface pORIS_Interface, string Title, string FileName)
        {
            MyORIS_Interface = pORIS_Interface;
            this.richTextBoxDocument = new RichTextBox() { Name = "richTextBoxDocument", Dock = DockStyle.Fill, ReadOnly = true };
            this.Controls.Add(this.richTextBoxDocument);
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Name = "FormDocument";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Title;
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
            // The documents do not always ship; a missing one leaves the window empty.
            if (File.Exists(FileName))
            {
                if (Path.GetExtension(FileName).ToLower() == ".rtf")
                    richTextBoxDocument.LoadFile(FileName);
                else
                    richTextBoxDocument.Text = File.ReadAllText(FileName);
            }
        }
    }

    /// <summary>
    /// The quick start guide of the Docs folder in the interface language.
    /// </summary>
    public class FormQuickStart : FormDocument
    {
        public FormQuickStart(ORIS_Interface pORIS_Interface, string LanguageAbreviation)
            : base(pORIS_Interface, "Quick start", Application.StartupPath + "\\Docs\\QuickStart_" + LanguageAbreviation + ".rtf")
        {
            this.Name = "FormQuickStart";
        }
    }

    /// <summary>
    /// For users of version 5: terms and technical differences between 5 and 6, data conversion details.
    /// </summary>
    public class FormWOB5Info : FormDocument
    {
        public FormWOB5Info(ORIS_Interface pORIS_Interface, string LanguageAbreviation)
            : base(pORIS_Interface, "Information for Dorvotro Accounting 5 user", Application.StartupPath + "\\Docs\\WOB5Info_" + LanguageAbreviation + ".rtf")
        {
            this.Name = "FormWOB5Info";
        }
    }
}
