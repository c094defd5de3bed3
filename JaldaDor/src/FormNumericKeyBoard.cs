using System;
using System.Drawing;
using System.Windows.Forms;

namespace JaldaDor
{
    /// <summary>
    /// On-screen number pad of the cash desk screens: the caller reads Number when OKClick is true.
    /// </summary>
    public partial class FormNumericKeyBoard : Form
    {
        public bool OKClick = false;
        public string Number;

        private bool IntegerOnly;

        public FormNumericKeyBoard(string pNumber, string pCaption, bool pIntegerOnly)
        {
            IntegerOnly = pIntegerOnly;
            InitializeComponent();

            Number = pNumber;
            textBoxNumber.Text = pNumber;
            labelCaption.Text = pCaption;

            // Keys 7 8 9 / 4 5 6 / 1 2 3 / 0 . <- laid out as on a keypad.
            string[] Keys_ = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", ".", "<-" };
            for (int i = 0; i < Keys_.Length; i++)
            {
                Button MyButton = new Button();
                MyButton.Text = Keys_[i];
                MyButton.Size = new Size(60, 50);
                MyButton.Location = new Point(12 + (i % 3) * 66, 70 + (i / 3) * 56);
                MyButton.Enabled = !(IntegerOnly && Keys_[i] == ".");
                MyButton.Click += new EventHandler(buttonKey_Click);
                Controls.Add(MyButton);
            }
        }

        private void buttonKey_Click(object sender, EventArgs e)
        {
            string Key = ((Button)sender).Text;
            if (Key == "<-")
            {
                if (textBoxNumber.Text.Length > 0)
                {
                    textBoxNumber.Text = textBoxNumber.Text.Substring(0, textBoxNumber.Text.Length - 1);
                }
            }
            else if (Key != "." || !textBoxNumber.Text.Contains("."))
            {
                textBoxNumber.Text += Key;
            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            textBoxNumber.Text = "";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Number = textBoxNumber.Text;
            OKClick = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
