using System;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace OA_InterfaceOptions
{
    public delegate void GetInterfaceOptionsEventHandler(object sender, GetInterfaceOptionsEventArgs e);

    public class GetInterfaceOptionsEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The program's interface object: the main form creates one, fills in its status bar, progress
    /// bar, language and dictionaries, and hands it to every screen. ORIS_Interface is the same object
    /// under its other name.
    /// </summary>
    public partial class DORVOTRO_Interface
    {
        public event GetInterfaceOptionsEventHandler GetInterfaceOptions;

        public Form MainForm;
        public StatusStrip MainFormStatusBar;
        public ToolStripProgressBar ProgressBar;
        public ToolStripStatusLabel StatusBarLabel;

        /// <summary>
        /// Slot 0 holds the program's own dictionary, the others "DLLName.Dictionary" of each library.
        /// </summary>
        public ResourceManager[] GlobalRM;
        public string LanguageAbreviation;
        public int KeyboardLayoutId;

        public int Major;
        public int Minor;
        public int Revision;
        public int BuildNumber;

        /// <summary>
        /// Index in GlobalRM of the dictionary of DLLName ("DLLName.Dictionary", or a library's
        /// "DORVOTRO_DLLName.Dictionary" from DORVOTRO_DLLName.dll), -1 when there is none.
        /// </summary>
        public int GetGlobalRM_IndexByName(string DLLName)
        {
            if (GlobalRM == null || DLLName == null) return -1;
            for (int i = 0; i < GlobalRM.Length; i++)
            {
                if (GlobalRM[i] != null && (String.Compare(GlobalRM[i].BaseName, DLLName.Trim() + ".Dictionary", true) == 0
                    || String.Compare(GlobalRM[i].BaseName, "DORVOTRO_" + DLLName.Trim() + ".Dictionary", true) == 0)) return i;
            }
            return -1;
        }

        public string GetInterfaceErrorDescription(int ErrorNumber)
        {
            switch (ErrorNumber)
            {
                case 1: return "The imported data does not have the tables and columns the form imports.";
                default: return "Interface error " + ErrorNumber.ToString() + ".";
            }
        }

        /// <summary>
        /// EnglishName gives the English name (callers translate it through the dictionaries), else the
        /// name in Laguage; WithNumbers puts the month number in front.
        /// </summary>
        public string GetMonthName(int MonthNumber, bool EnglishName, bool WithNumbers, string Laguage)
        {
            if (MonthNumber < 1 || MonthNumber > 12) return "";
            CultureInfo culture = CultureInfo.InvariantCulture;
            if (!EnglishName && !String.IsNullOrEmpty(Laguage))
            {
                try { culture = new CultureInfo(Laguage.Length == 2 ? Laguage.ToLower() : Laguage); } catch { }
            }
            string name = culture.DateTimeFormat.GetMonthName(MonthNumber);
            return WithNumbers ? MonthNumber.ToString("00") + ". " + name : name;
        }

        /// <summary>
        /// A bar of ProgressLength characters: ProgressChar for the part done, spaces for the rest,
        /// closed by ProgressLimitChar.
        /// </summary>
        public string TextualProgress(int MaxValue, int CurrentValue, int ProgressLength = 20, string ProgressChar = ".", string ProgressLimitChar = "]")
        {
            int done = MaxValue <= 0 ? ProgressLength : (int)((long)Math.Min(Math.Max(CurrentValue, 0), MaxValue) * ProgressLength / MaxValue);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < ProgressLength; i++) sb.Append(i < done ? ProgressChar : " ");
            return sb.Append(ProgressLimitChar).ToString();
        }

        /// <summary>
        /// The amount in words: whole part, CurrencyName (or Currency), then the change in words and
        /// ChangeName unless IgnoreChangePart. The words are English; callers translate them.
        /// </summary>
        public string ConvertMoneyToText(string value, string Laguage = "GE", string Currency = "GEL", string CurrencyName = "", string ChangeName = "", bool IgnoreChangePart = false)
        {
            decimal amount;
            if (!Decimal.TryParse((value ?? "").Trim().Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out amount)) return "";
            amount = Math.Round(Math.Abs(amount), 2);
            long whole = (long)Math.Truncate(amount);
            int change = (int)((amount - whole) * 100);
            string text = NumberToWords(whole) + " " + (CurrencyName == "" ? Currency : CurrencyName);
            if (!IgnoreChangePart) text += " " + NumberToWords(change) + (ChangeName == "" ? "" : " " + ChangeName);
            return text.Trim();
        }

        private static readonly string[] Ones = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten",
            "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
        private static readonly string[] Tens = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };

        private static string NumberToWords(long number)
        {
            if (number < 20) return Ones[number];
            if (number < 100) return Tens[number / 10] + (number % 10 == 0 ? "" : "-" + Ones[number % 10]);
            if (number < 1000) return Ones[number / 100] + " hundred" + (number % 100 == 0 ? "" : " " + NumberToWords(number % 100));
            string[] scales = { "thousand", "million", "billion" };
            long scale = 1000;
            for (int i = 0; i < scales.Length; i++, scale *= 1000)
            {
                if (number < scale * 1000 || i == scales.Length - 1)
                    return NumberToWords(number / scale) + " " + scales[i] + (number % scale == 0 ? "" : " " + NumberToWords(number % scale));
            }
            return number.ToString();
        }

        #region Status bar and progress bar of the main form
        public void SetStatusBarLabel(string Text)
        {
            if (StatusBarLabel == null) return;
            StatusBarLabel.Text = Text;
            RefreshStatusBar();
        }

        public void ProgressStart(int MaxValue, string StatusBarLabelText = "")
        {
            if (ProgressBar != null)
            {
                ProgressBar.Minimum = 0;
                ProgressBar.Maximum = Math.Max(MaxValue, 0);
                ProgressBar.Value = 0;
                ProgressBar.Visible = true;
            }
            SetStatusBarLabel(StatusBarLabelText);
        }

        /// <summary>
        /// -1 moves the bar one step, any other value sets it.
        /// </summary>
        public void Progress(int Value = -1)
        {
            if (ProgressBar == null) return;
            int newValue = Value == -1 ? ProgressBar.Value + 1 : Value;
            ProgressBar.Value = Math.Min(Math.Max(newValue, ProgressBar.Minimum), ProgressBar.Maximum);
            RefreshStatusBar();
        }

        public void ProgressFinish()
        {
            if (ProgressBar != null)
            {
                ProgressBar.Value = 0;
                ProgressBar.Visible = false;
            }
            RefreshStatusBar();
        }

        // the same for macros
        public void SetStatusBarLabelEx(string Text) { SetStatusBarLabel(Text); }
        public void ProgressStartEx(int MaxValue, string StatusBarLabelText = "") { ProgressStart(MaxValue, StatusBarLabelText); }
        public void ProgressFinishEx() { ProgressFinish(); }
        public int ProgressEx
        {
            get { return ProgressBar == null ? 0 : ProgressBar.Value; }
            set { Progress(value); }
        }

        private void RefreshStatusBar()
        {
            if (MainFormStatusBar != null) MainFormStatusBar.Refresh();
        }
        #endregion
    }

    /// <summary>
    /// The interface object under its other name: the main program creates this one, so it fits the
    /// screens that take either name.
    /// </summary>
    public class ORIS_Interface : DORVOTRO_Interface
    {
    }
}
