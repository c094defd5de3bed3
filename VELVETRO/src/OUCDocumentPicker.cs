/*
 * A document field with three buttons: one reads a file into a byte array, one writes that array
 * to a temporary file and launches it, and one clears it. The array keeps the file's extension as
 * characters in its first 10 bytes and the file content after them. The buttons' key handlers and
 * the Leave handler share the TabPress, ShiftPress, EnterPress and EscapePress flags. Together
 * these flags decide which key OUCDocumentPickerChanged reports when the user finishes with the
 * control.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace VELVETRO
{
    public partial class OUCDocumentPicker : UserControl
    {
        /// <summary>
        /// Bytes 0–9 carry the extension, zero-padded, and the content starts at byte 10; null
        /// means no document.
        /// </summary>
        private Byte[] DocumentPickerValue;
        private Boolean TabPress;
        private Boolean ShiftPress;
        private Boolean EnterPress;
        private Boolean EscapePress;
        /// <summary>
        /// Must be true for a plain Leave (no Tab pending) to raise the event; the Open and Clear
        /// buttons set it.
        /// </summary>
        public Boolean RaiseDocumentChanged;
        public event OUCDocumentPickerEventHandler OUCDocumentPickerChanged;

        private String tempPath = Path.GetTempPath();
        private String ChoosedFile = "";
        private String DocumentExtention = "";
        public OUCDocumentPicker()
        {
            InitializeComponent();
        }
        protected virtual void OnOUCDocumentPickerChanged(OUCDocumentPickerEventArgs e)
        {
            if (OUCDocumentPickerChanged != null)
                OUCDocumentPickerChanged(this, e);
        }

        private void OUCDocumentPicker_Leave(object sender, EventArgs e)
        {
            // A Tab recorded by a preview handler takes priority: the flag is reset and the event
            // reports Tab with the recorded Shift state, whatever RaiseDocumentChanged holds.
            if (TabPress)
            {
                TabPress = false;
                OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, Keys.Tab, ShiftPress));
                return;
            }
            else if (EnterPress == false)
            {
                // With no Tab and no pending Enter, the event fires only for a visible control
                // marked as changed. It reports Escape if the last key on a button was Escape, and
                // Return otherwise.
                if (this.Visible && RaiseDocumentChanged)
                {
                    if (EscapePress == false)
                        OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, Keys.Return, false));
                    else
                        OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, Keys.Escape, false));
                    return;
                }
            }
            // Reached when nothing was raised, so a Ctrl+Enter left pending by a button's KeyDown
            // is consumed by this Leave instead of being reported a second time.
            EnterPress = false;
        }

        private void buttonOpen_KeyDown(object sender, KeyEventArgs e)
        {
            // Any Alt combination is marked handled and its key press suppressed before the flags
            // are touched, so it never fires the event.
            if (e.Alt)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            EnterPress = false;
            EscapePress = false;
            if (e.KeyCode == Keys.Escape)
            {
                EscapePress = true;
                OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, e.KeyCode, e.Shift));
            }
            // Only Ctrl+Enter reports Return, and a bare Enter changes nothing. EnterPress is
            // cleared right after raising, so a following Leave can report again.
            if (e.KeyCode == Keys.Return && e.Control)
            {
                EnterPress = true;
                OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, e.KeyCode, e.Shift));
                EnterPress = false;
            }
        }

        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            // Same key rules as the Open button, except that EnterPress stays true after
            // Ctrl+Enter, so the next Leave raises nothing.
            EnterPress = false; 
            EnterPress = false;
            EscapePress = false;
            if (e.KeyCode == Keys.Escape)
            {
                EscapePress = true;
                OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, e.KeyCode, e.Shift));
            }
            if (e.KeyCode == Keys.Return && e.Control)
            {
                EnterPress = true;
                OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, e.KeyCode, e.Shift));
            }
        }
        private void buttonClear_KeyDown(object sender, KeyEventArgs e)
        {
            EnterPress = false;
            EscapePress = false;
            if (e.KeyCode == Keys.Escape)
            {
                EscapePress = true;
                OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, e.KeyCode, e.Shift));
            }
            if (e.KeyCode == Keys.Return && e.Control)
            {
                EnterPress = true;
                OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(DocumentPickerValue, false, e.KeyCode, e.Shift));
            }
        }
        private void buttonClear_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            EnterPress = false;
            TabPress = false;
            ShiftPress = false;
            // A plain Tab sets TabPress for the Leave handler. Shift+Tab leaves both flags false
            // here, and ProcessCmdKey reports that combination itself.
            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                ShiftPress = false;
                if (e.Shift)
                {
                    TabPress = false;
                }
                ShiftPress = false;
            }
        }

        private void buttonOpen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            EnterPress = false;
            TabPress = false;
            ShiftPress = false;
            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                if (e.Shift)
                    ShiftPress = true;
            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Marks the value as changed so the next Leave raises the event, then clears through
            // the property so the background image is removed too.
            RaiseDocumentChanged = true;
            ResultDocument =  null;
        }

        public Byte[] ResultDocument
        {
            get
            {
                return DocumentPickerValue;
            }
            // Swaps the background to PaperBack when a document is present and to none when null;
            // the array reference is stored as given.
            set
            {
                this.DocumentPickerValue = value;
                if (DocumentPickerValue == null)
                    this.BackgroundImage = null;
                else
                    this.BackgroundImage = Properties.Resources.PaperBack;
            }
        }

        /// <summary>
        /// Saves a stream to a file
        /// </summary>
        public static void SaveMemoryStream(MemoryStream ms, String FileName)
        {
            // File.Create replaces an existing file, and WriteTo writes the stream's whole buffer
            // regardless of its Position.
            FileStream outStream = File.Create(FileName);
            ms.WriteTo(outStream);
            outStream.Flush();
            outStream.Close();
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = "insert Document";
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "All Files|*.*|SM Word Files|*.doc;*.docx;|MS Excell Files|*.xsl;*.xlsx|Adobe PDF Files|*.pdf";
            System.Windows.Forms.DialogResult r = openFileDialog1.ShowDialog();
            if (r != System.Windows.Forms.DialogResult.Cancel)
            {
                try
                {
                    RaiseDocumentChanged = true;
                    ChoosedFile = openFileDialog1.FileName;
                    FileStream fs;
                    fs = new FileStream(ChoosedFile, FileMode.Open, FileAccess.Read);
                    // Example: a 2000-byte report.pdf gives a 2010-byte array, with ".pdf" in
                    // bytes 0–3, zeros in bytes 4–9 and the content from byte 10.
                    DocumentPickerValue = new byte[fs.Length + 10];
                    DocumentExtention = Path.GetExtension(fs.Name); ;
                    for (int i = 0; i < DocumentExtention.Length; i++)
                    {
                        DocumentPickerValue[i] = Convert.ToByte(DocumentExtention[i]);
                    }
                    fs.Read(DocumentPickerValue, 10, DocumentPickerValue.Length - 10);
                    fs.Flush();
                    fs.Close();
                    // The field was set directly rather than through ResultDocument, so the
                    // background is set here by hand.
                    this.BackgroundImage = Properties.Resources.PaperBack;
                }
                catch
                {
                }
            }
        }

        public void Write(Stream from, Stream to)
        {
            // Copies byte by byte from the source's current position to its end.
            int read = 0;
            while ((read = from.ReadByte()) != -1)
                to.WriteByte((byte)read);
        }

        public void SaveStreamToFile(Stream stream, String filename)
        {
            using (Stream destination = File.Create(filename))
                Write(stream, destination);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.DocumentPickerValue != null)
            {
                DocumentExtention = "";
                // Rebuilds the extension from the header by skipping zero bytes, so ".pdf" padded
                // with six zeros comes back as ".pdf".
                for (int i = 0; i < 10; i++)
                {
                    if (DocumentPickerValue[i] > 0)
                        DocumentExtention = DocumentExtention + (char)DocumentPickerValue[i];
                }
                try
                {
                    // Uses a fixed temp name plus the stored extension, so each Show with the same
                    // extension overwrites one file. If that file can't be written, the outer
                    // catch drops the request without notice.
                    using (FileStream fs = new FileStream(@tempPath + "TMPOrisFile" + DocumentExtention, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        fs.Write(DocumentPickerValue,10, DocumentPickerValue.Length-10);
                    }
                    try
                    {
                        Process.Start(@tempPath + "TMPOrisFile" + DocumentExtention);
                    }
                    catch { }
                }
                catch
                {
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Catches Shift+Tab before normal key processing: the event reports Tab with Shift,
            // and returning true ends handling of the key, so focus does not move on its own.
            if (keyData == (Keys.Tab | Keys.Shift))
            {
                TabPress = false;
                ShiftPress = true;
                this.OnOUCDocumentPickerChanged(new OUCDocumentPickerEventArgs(this.DocumentPickerValue, false, Keys.Tab, ShiftPress));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void buttonShow_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            EnterPress = false;
            TabPress = false;
            ShiftPress = false;
            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                if (e.Shift)
                    ShiftPress = true;
            }
        }
    }
}
