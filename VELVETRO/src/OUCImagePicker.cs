/*
 * Provides a compact image field: three small buttons load an image from disk into the control's
 * BackgroundImage, save it to a file, or clear it, and the button strip has zero height except
 * while the control has focus. The buttons' key handlers record Tab, Shift, Enter and Escape in
 * flag fields, and the Leave handler and ProcessCmdKey read those flags to decide which key to
 * report through OUCImagePickerChanged. Subscribers receive the current image together with the
 * key that ended editing.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.IO;

namespace VELVETRO
{
    public partial class OUCImagePicker : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Lower-case extension of the last opened file, without its dot: "C:\Pics\Logo.PNG" gives
        /// "png". The save dialog uses it as its only filter and falls back to bmp while it is
        /// null.
        /// </summary>
        public string ChoosedFileType;
        string tempPath = Path.GetTempPath();
        string ChoosedFile = "";
        /// <summary>
        /// Set by the buttons' PreviewKeyDown handlers when Tab is pressed, with ShiftPress
        /// recording Shift; OUCImagePicker_Leave reads the flag and clears it after reporting Tab.
        /// </summary>
        bool TabPress = false;
        bool ShiftPress = false;
        /// <summary>
        /// Set by the Ctrl+Enter branches of the KeyDown handlers. While it is true, the Leave
        /// handler only resets it, so the commit is not reported a second time.
        /// </summary>
        bool EnterPress = false;
        bool EscapePress = false;
        /// <summary>
        /// Set whenever the image is opened or cleared. Leave reports Enter or Escape only when it
        /// is true, so leaving an untouched picker raises nothing unless Tab was pressed.
        /// </summary>
        public bool RaiseImageChanged = false;

        public OUCImagePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A pending Tab is reported first, whatever RaiseImageChanged holds. Otherwise, if no
        /// Ctrl+Enter was just handled, the control is visible and the image changed, Escape is
        /// reported when EscapePress is set and Enter otherwise. In every other case only
        /// EnterPress is reset.
        /// </summary>
        private void OUCImagePicker_Leave(object sender, System.EventArgs e)
        {
            if (TabPress == true)
            {
                TabPress = false;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, Keys.Tab, ShiftPress));
                return;
            }
            if (EnterPress == false) { 
                if ((this.Visible == true) && (RaiseImageChanged == true))
                {
                    if (EscapePress == false) { 
                        OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, Keys.Enter, false));
                        return;
                    }
                    OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, Keys.Escape, false));
                    return;
                }
            }
            EnterPress = false;
        }

        private void buttonOpen_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Title = "Get image";
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "All Image files|*.jpg;*.gif;*.bmp;*.png" +
                                            "|JPEG Images|*.jpg|GIF Images|*.gif" +
                                            "|BMP Images|*.bmp|PNG Images|*.png";
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                RaiseImageChanged = true;
                ChoosedFile = openFileDialog1.FileName;
                // The file is read fully into memory, so the file on disk is not held open by the
                // image. The MemoryStream stays undisposed because GDI+ needs a stream-backed
                // image's stream for as long as the image lives.
                this.BackgroundImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(ChoosedFile)));
                buttonClear.BackColor = Color.Transparent;

                ChoosedFileType = Path.GetExtension(ChoosedFile).Replace(".", "").ToLower();
            }
        }

        /// <summary>
        /// Escape is reported at once and also recorded for the Leave handler. Ctrl+Enter is
        /// reported at once as well, but this handler resets EnterPress right after raising, so a
        /// following Leave can still raise its own notification.
        /// </summary>
        private void buttonOpen_KeyDown(object sender, KeyEventArgs e)
        {
            EnterPress = false;
            EscapePress = false;
            if (e.KeyCode == Keys.Escape)
            {
                EscapePress = true;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, e.KeyCode, e.Shift));
            }
            if ((e.KeyCode == Keys.Return) && (e.Control == true))
            {
                EnterPress = true;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, e.KeyCode, e.Shift));
                EnterPress = false;
            }
        }


        #region Variables

	    public event OUCImagePickerEventHandler OUCImagePickerChanged;
        #endregion

	    #region Methods

	    protected virtual void OnOUCImagePickerChanged(OUCImagePickerEventArgs e)
	    {
		    if (OUCImagePickerChanged != null)
			    OUCImagePickerChanged(this, e);
	    }
        #endregion

        /// <summary>
        /// Delete and Insert return early and leave the earlier Tab flags untouched. Every other
        /// key clears both flags, and Tab sets them again.
        /// </summary>
        private void buttonOpen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Insert)) return;

            TabPress = false;
            ShiftPress = false;
            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                ShiftPress = false;
                if (e.Shift == true) ShiftPress = true;
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            if (this.BackgroundImage != null)
            {
                saveFileDialog1.Title = "Save image";
                saveFileDialog1.FileName = "Image";
                // Builds a single filter such as "Image files|*.jpg". It only limits the dialog;
                // Image.Save picks the encoding from the image, not from the chosen extension.
                saveFileDialog1.Filter = "Image files|*." + ((ChoosedFileType == null) ? "bmp" : ChoosedFileType);
                if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
                {
                    this.BackgroundImage.Save(saveFileDialog1.FileName);
                }
            }
        }

        /// <summary>
        /// Handles Escape and Ctrl+Enter the same way as buttonOpen_KeyDown, except that EnterPress
        /// stays true, so the next Leave resets it instead of raising again.
        /// </summary>
        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            EnterPress = false;
            EscapePress = false;
            if (e.KeyCode == Keys.Escape)
            {
                EscapePress = true;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, e.KeyCode, e.Shift));
            }
            if ((e.KeyCode == Keys.Return) && (e.Control == true))
            {
                EnterPress = true;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, e.KeyCode, e.Shift));
            }
        }

        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            RaiseImageChanged = true;
            this.BackgroundImage = null;
        }

        /// <summary>
        /// Any key on the clear button, not only a click, marks the image as changed.
        /// </summary>
        private void buttonClear_KeyDown(object sender, KeyEventArgs e)
        {
            RaiseImageChanged = true;
            EnterPress = false;
            EscapePress = false;
            if (e.KeyCode == Keys.Escape)
            {
                EscapePress = true;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, e.KeyCode, e.Shift));
            }
            if ((e.KeyCode == Keys.Return) && (e.Control == true))
            {
                EnterPress = true;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, e.KeyCode, e.Shift));
            }
        }

        /// <summary>
        /// Unlike the other buttons, there is no Delete/Insert exception here, so those keys also
        /// clear the Tab flags.
        /// </summary>
        private void buttonClear_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            TabPress = false;
            ShiftPress = false;
            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                ShiftPress = false;
                if (e.Shift == true) ShiftPress = true;
            }
        }

        /// <summary>
        /// Load and Validating collapse the buttons to 0 height and this restores 24, so the strip
        /// is visible only while the picker is being edited.
        /// </summary>
        private void OUCImagePicker_Enter(object sender, System.EventArgs e)
        {
            buttonShow.Height = 24;
            buttonClear.Height = 24;
            buttonOpen.Height = 24;
        }

        private void OUCImagePicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            buttonShow.Height = 0;
            buttonClear.Height = 0;
            buttonOpen.Height = 0;
        }

        private void OUCImagePicker_Load(object sender, System.EventArgs e)
        {
            buttonShow.Height = 0;
            buttonClear.Height = 0;
            buttonOpen.Height = 0;
        }

        private void button1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Insert)) return;

            TabPress = false;
            ShiftPress = false;
            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                ShiftPress = false;
                if (e.Shift == true) ShiftPress = true;
            }
        }

        /// <summary>
        /// Keys.LButton | Keys.Back has the value of Keys.Tab, so this matches Shift+Tab. It is
        /// reported as Tab with Shift, and returning true consumes the key, so the form does not
        /// move focus itself. TabPress is cleared so a later Leave does not report Tab again.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                TabPress = false;
                ShiftPress = true;
                OnOUCImagePickerChanged(new OUCImagePickerEventArgs(this.BackgroundImage, false, Keys.Tab, ShiftPress));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

    }


    public delegate void OUCImagePickerEventHandler(object sender, OUCImagePickerEventArgs e);

    public class OUCImagePickerEventArgs : EventArgs
    {
        private Image _ImagePickerValue;
        private bool _ButtonClicked;
        private Keys _PressedKey;
        private bool _Shift;
        public OUCImagePickerEventArgs(Image _ImagePickerValue, bool _ButtonClicked, Keys _PressedKey, bool _Shift)
        {
            this._ImagePickerValue = _ImagePickerValue;
            this._ButtonClicked = _ButtonClicked;
            this._PressedKey = _PressedKey;
            this._Shift = _Shift;
        }

        public Image ResultImagePickerValue
        {
            get { return _ImagePickerValue; }
        }
        public bool ButtonClicked
        {
            get { return _ButtonClicked; }
        }
        public Keys PressedKey
        {
            get { return _PressedKey; }
        }
        public bool Shift
        {
            get { return _Shift; }
        }
    }
}
