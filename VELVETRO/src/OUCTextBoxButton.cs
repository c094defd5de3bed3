using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// A text box with a button beside it: the grid's text editor and the wizard's text prompt.
    /// Enter, Tab, Escape, the button and leaving are reported through OUCTextBoxChanged; keys that
    /// move the caret or change the text through OUCTextBoxCaretChanged.
    /// </summary>
    public class OUCTextBoxButton : UserControl
    {
        public int WizardDTID;
        public int WizardObjectID;
        public bool DoNotRaiseTextChangeEvent;

        public TextBox textBox1;
        public Button button1;

        bool KeyReported;

        public event OUCTextBoxEventHandler OUCTextBoxChanged;
        protected virtual void OnOUCTextBoxChanged(OUCTextBoxEventArgs e)
        {
            if (OUCTextBoxChanged != null)
                OUCTextBoxChanged(this, e);
        }

        public event OUCTextBoxCaretEventHandler OUCTextBoxCaretChanged;
        protected virtual void OnOUCTextBoxCaretChanged(OUCTextBoxCaretEventArgs e)
        {
            if (OUCTextBoxCaretChanged != null)
                OUCTextBoxCaretChanged(this, e);
        }

        public OUCTextBoxButton()
        {
            textBox1 = new TextBox();
            button1 = new Button();
            SuspendLayout();
            textBox1.BorderStyle = BorderStyle.None;
            textBox1.Dock = DockStyle.Fill;
            textBox1.Name = "textBox1";
            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
            textBox1.KeyUp += new KeyEventHandler(textBox1_KeyUp);
            textBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(textBox1_PreviewKeyDown);
            textBox1.Enter += new EventHandler(textBox1_Enter);
            button1.Dock = DockStyle.Right;
            button1.Name = "button1";
            button1.Text = "...";
            button1.Width = 22;
            button1.Click += new EventHandler(button1_Click);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Name = "OUCTextBoxButton";
            Size = new Size(200, 22);
            Leave += new EventHandler(OUCTextBoxButton_Leave);
            ResumeLayout(false);
        }

        private void RaiseChanged(bool ButtonClicked, Keys PressedKey, bool Shift, bool Leave)
        {
            OnOUCTextBoxChanged(new OUCTextBoxEventArgs(textBox1.Text, ButtonClicked, PressedKey, Shift, Leave, WizardDTID, WizardObjectID));
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            KeyReported = false;
        }

        private void textBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab is taken by the editor, so the host decides where the focus goes.
            if (e.KeyCode == Keys.Tab && !textBox1.AcceptsTab)
                e.IsInputKey = true;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBox1.Multiline && e.Shift)
                return;
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape || (e.KeyCode == Keys.Tab && !textBox1.AcceptsTab))
            {
                KeyReported = true;
                e.Handled = true;
                e.SuppressKeyPress = true;
                RaiseChanged(false, e.KeyCode, e.Shift, false);
            }
        }

        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if (DoNotRaiseTextChangeEvent)
                return;
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Tab)
                return;
            OnOUCTextBoxCaretChanged(new OUCTextBoxCaretEventArgs(e.KeyCode.ToString()));
        }

        private void button1_Click(object sender, EventArgs e)
        {
            KeyReported = false;
            RaiseChanged(true, Keys.None, false, false);
        }

        private void OUCTextBoxButton_Leave(object sender, EventArgs e)
        {
            // Leaving with the mouse commits the text like Enter; a key already reported is not repeated.
            if (!KeyReported && Visible)
                RaiseChanged(false, Keys.Return, false, true);
            KeyReported = false;
        }
    }
}
