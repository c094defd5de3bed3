/*
 * Code for the wizard form's lifecycle. It checks that the required fields on the current page are
 * filled, disposes the prompt controls it holds when the form closes, and runs a timer that
 * reports status updates. While a wait window is shown, the navigation controls are disabled.
 * Required-field rules come from rows of WizardVariablesAndTablesForShow that match the selected
 * tab index. Timer ticks reach OnUpdateStatus as a ProgressEventArgs whose code is "Timer".
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVETRO;

namespace IxsaLor
{
    public partial class FormWizard : Form
    {
        /// <summary>
        /// Handler signature for status updates that carry a ProgressEventArgs, the same argument
        /// type the timer callback passes to OnUpdateStatus.
        /// </summary>
        public delegate void StatusUpdateHandler(object sender, ProgressEventArgs e);

        /// <summary>
        /// Returns true at the first required item on the current page that counts as empty, after
        /// marking or focusing it, and false when nothing is empty.
        /// </summary>
        bool IsSomeObjectEmty()
        {
            // The selected tab index is used as the page number, so tab order must match the
            // PageNumber values in the table.
            int num = tabControl1.SelectedIndex;
            // Any exception while querying or reading rows is swallowed, and the method then
            // returns false, so the page is treated as complete.
            try
            {
                // For tab index 2 the filter reads "[PageNumber]='2' AND [Required]=True", which
                // compares PageNumber as text.
                var dataRows = WizardVariablesAndTablesForShow.Select("[PageNumber]='" + num + "' AND [Required]=True");

                for (int i = 0; i < dataRows.Length; i++)
                {
                    // A required Table is empty when the prompt whose Name equals VariableName has
                    // no SourceDataTable or a table with zero rows.
                    if (dataRows[i]["Objectype"].ToString() == "Table")
                    {
                        for (int j = 0; j < oucTablePrompt.Length; j++)
                        {
                            if (oucTablePrompt[j].Name == dataRows[i]["VariableName"].ToString())
                            {
                                if (oucTablePrompt[j].dataTreeGridView1.SourceDataTable == null)
                                {
                                    // The grid is flagged and its prompt is focused before
                                    // returning true, so the user sees which table needs data.
                                    oucTablePrompt[j].dataTreeGridView1.AlarmIsReaqired();
                                    oucTablePrompt[j].Focus();
                                    return true;
                                }
                                else
                                {
                                    if (oucTablePrompt[j].dataTreeGridView1.SourceDataTable.Rows.Count == 0)
                                    {
                                        oucTablePrompt[j].dataTreeGridView1.AlarmIsReaqired();
                                        oucTablePrompt[j].Focus();
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    else if (dataRows[i]["Objectype"].ToString() == "RequiredValue")//Set required from another object
                    {
                        // Single quotes in the name are doubled so the name stays a valid literal
                        // inside the DataTable.Select filter.
                        var dataRows2 = WizardVariablesAndTablesForShow.Select("[VariableName]='" + dataRows[i]["VariableName"].ToString().Replace("'", "''") + "' AND [PageNumber]='" + num + "'");

                        if (dataRows2.Length > 0)
                        {
                            // Only the first row returned for that name and page is compared, and
                            // matching Values mean the item counts as not filled.
                            if (dataRows[i]["Value"].ToString() == dataRows2[0]["Value"].ToString())
                            {
                                SetFocusOnObjest(dataRows2[0]["Objectype"].ToString(), dataRows2[0]["VariableName"].ToString(), true);
                                return true;
                            }
                        }

                    }
                    else if ((dataRows[i]["Value"].ToString().Replace("\r\n", "") == "") || ((dataRows[i]["Value"].ToString() == "0") && ((dataRows[i]["Objectype"].ToString() == "Amount") ||
                         (dataRows[i]["Objectype"].ToString() == "DebitorCreditor") || (dataRows[i]["Objectype"].ToString() == "Employee") || (dataRows[i]["Objectype"].ToString() == "Item") ||
                         (dataRows[i]["Objectype"].ToString() == "ItemsBalances") || (dataRows[i]["Objectype"].ToString() == "Balances") ||
                         (dataRows[i]["Objectype"].ToString() == "ItemGroup") || (dataRows[i]["Objectype"].ToString() == "ManufacturingExecutionOrder") ||
                         (dataRows[i]["Objectype"].ToString() == "Manufacturers") || (dataRows[i]["Objectype"].ToString() == "DebitorCreditorGroup") ||
                         (dataRows[i]["Objectype"].ToString() == "RadioButton"))))
                    {
                        // Reached when Value is blank once CR/LF pairs are removed, as "\r\n" is,
                        // or when it is "0" for one of the listed types. A "0" on any other type
                        // counts as filled.
                        SetFocusOnObjest(dataRows[i]["Objectype"].ToString(), dataRows[i]["VariableName"].ToString(), true);
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Table prompts dispose only their dataTreeGridView1 and are walked from last to first.
        /// Every other array disposes each whole control, and the timer goes last.
        /// </summary>
        private void FormWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // All disposals share one try, so an exception in any of them skips the remaining ones
            // without notice.
            try
            {
                if (oucTablePrompt != null)
                {
                    for (var i = oucTablePrompt.Length - 1; i >= 0; i--)
                    {
                        oucTablePrompt[i].dataTreeGridView1.Dispose();
                    }
                }
                if (oucComboButtonPrompt != null)
                {
                    for (var i = 0; i < oucComboButtonPrompt.Length; i++)
                    {
                        oucComboButtonPrompt[i].Dispose();
                    }
                }
                if (Labels != null)
                {
                    for (var i = 0; i < Labels.Length; i++)
                    {
                        Labels[i].Dispose();
                    }
                }
                if (oucNumericTextBoxPrompt != null)
                {
                    for (var i = 0; i < oucNumericTextBoxPrompt.Length; i++)
                    {
                        oucNumericTextBoxPrompt[i].Dispose();
                    }
                }
                if (oucTextBoxPrompt != null)
                {
                    for (int i = 0; i < oucTextBoxPrompt.Length; i++)
                    {
                        oucTextBoxPrompt[i].Dispose();
                    }
                }
                if (oucDateTimePickerPrompt != null)
                {
                    for (int i = 0; i < oucDateTimePickerPrompt.Length; i++)
                    {
                        oucDateTimePickerPrompt[i].Dispose();
                    }
                }
                if (oucCheckBoxPrompt != null)
                {
                    for (int i = 0; i < oucCheckBoxPrompt.Length; i++)
                    {
                        oucCheckBoxPrompt[i].Dispose();
                    }
                }
                if (oucButton != null)
                {
                    for (int i = 0; i < oucButton.Length; i++)
                    {
                        oucButton[i].Dispose();
                    }
                }
                if (oucRadioButtonPrompt != null)
                {
                    for (int i = 0; i < oucRadioButtonPrompt.Length; i++)
                    {
                        oucRadioButtonPrompt[i].Dispose();
                    }
                }
                if (oucComboBoxPrompt != null)
                {
                    for (int i = 0; i < oucComboBoxPrompt.Length; i++)
                    {
                        oucComboBoxPrompt[i].Dispose();
                    }
                }
                if (oucDPCCPrompt != null)
                {
                    for (int i = 0; i < oucDPCCPrompt.Length; i++)
                    {
                        oucDPCCPrompt[i].Dispose();
                    }
                }
                if (oucOpenFileDialogPrompt != null)
                {
                    for (int i = 0; i < oucOpenFileDialogPrompt.Length; i++)
                    {
                        oucOpenFileDialogPrompt[i].Dispose();
                    }
                }
                if (oucSaveFileDialogPrompt != null)
                {
                    for (int i = 0; i < oucSaveFileDialogPrompt.Length; i++)
                    {
                        oucSaveFileDialogPrompt[i].Dispose();
                    }
                }
                if (oucProgressBars != null)
                {
                    for (int i = 0; i < oucProgressBars.Length; i++)
                    {
                        oucProgressBars[i].Dispose();
                    }
                }
                if (oucChartPrompt != null)
                {
                    for (int i = 0; i < oucChartPrompt.Length; i++)
                    {
                        oucChartPrompt[i].Dispose();
                    }
                }
                if (aTimer != null)
                {
                    aTimer.Dispose();
                }
            }
            catch
            {
            }
        }
        private void FormWizard_Shown(object sender, EventArgs e)
        {
            // The options key is the form Name, a slash and MacroName. Refresh then repaints the
            // form with whatever that call applied.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name + '/' + MacroName, MyORIS_Interface);
            Refresh();
        }

        /// <summary>
        /// The first call creates the timer, and System.Timers.Timer needs a positive interval, so
        /// that call must not pass 0.
        /// </summary>
        public void SetTimer(int Interval)
        {
            if (aTimer == null)
            {
                aTimer = new System.Timers.Timer(Interval);
                aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
                aTimer.Interval = Interval;
                aTimer.Enabled = true;
            }
            else
            {
                // After the timer exists, 0 stops it but keeps the instance, and any other value
                // sets the new interval and restarts it.
                if (Interval == 0)
                {
                    aTimer.Stop();
                }
                else
                {
                    aTimer.Interval = Interval;
                    aTimer.Enabled = true;
                    aTimer.Start();
                }
            }
        }

        /// <summary>
        /// No SynchronizingObject is set on the timer, so this runs on a thread-pool thread rather
        /// than the UI thread.
        /// </summary>
        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            ProgressEventArgs args = new ProgressEventArgs("Timer");
            OnUpdateStatus(this, args);
        }

        public void WaitForm(bool Show = true, string WaitMessage = "")
        {
            try
            {
                // When showing, an existing wait window is reused, so WaitMessage takes effect
                // only when a new window is created.
                if (Show)
                {
                    if (MyFormWait == null)
                    {
                        MyFormWait = new FormWait(WaitMessage);
                    }
                    MyFormWait.Show();
                    // The tab control and the Backward, Forward and Finish buttons are disabled,
                    // while Cancel stays enabled.
                    tabControl1.Enabled = false;
                    buttonBackward.Enabled = false;
                    buttonForward.Enabled = false;
                    buttonOK.Enabled = false;
                }
                else
                {
                    // The window is closed, disposed and set to null so that the next Show builds
                    // a new one with the message passed then.
                    if (MyFormWait != null)
                    {
                        MyFormWait.Close();
                        MyFormWait.Dispose();
                        MyFormWait = null;
                    }
                    // The navigation controls are re-enabled whether or not a wait window existed.
                    tabControl1.Enabled = true;
                    buttonBackward.Enabled = true;
                    buttonForward.Enabled = true;
                    buttonOK.Enabled = true;
                }
            }
            catch { }
        }
        #region Custom to each macro
        /// <summary>
        /// Parameterless delegate type, declared here with no instance created or invoked.
        /// </summary>
        public delegate void CloseDelagate();
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when disposing is true, because it must not
            // be touched during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWizard));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.buttonForward = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonBackward = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(433, 152);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(134, 36);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(298, 152);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(133, 36);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Finish";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonForward
            // 
            this.buttonForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonForward.Location = new System.Drawing.Point(154, 152);
            this.buttonForward.Name = "buttonForward";
            this.buttonForward.Size = new System.Drawing.Size(143, 36);
            this.buttonForward.TabIndex = 2;
            this.buttonForward.Text = "Forward >>";
            this.buttonForward.UseVisualStyleBackColor = true;
            this.buttonForward.Click += new System.EventHandler(this.buttonForward_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.ItemSize = new System.Drawing.Size(0, 1);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(569, 152);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabPage1.Location = new System.Drawing.Point(4, 5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(561, 143);
            this.tabPage1.TabIndex = 0;
            // 
            // buttonBackward
            // 
            this.buttonBackward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBackward.Location = new System.Drawing.Point(5, 152);
            this.buttonBackward.Name = "buttonBackward";
            this.buttonBackward.Size = new System.Drawing.Size(148, 36);
            this.buttonBackward.TabIndex = 1;
            this.buttonBackward.Text = "<< Backward";
            this.buttonBackward.UseVisualStyleBackColor = true;
            this.buttonBackward.Click += new System.EventHandler(this.buttonBackward_Click);
            // 
            // FormWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 189);
            this.Controls.Add(this.buttonBackward);
            this.Controls.Add(this.buttonForward);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Macro";
            this.Activated += new System.EventHandler(this.FormWizard_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWizardUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormWizard_FormClosed);
            this.Load += new System.EventHandler(this.FormWizardUpdate_Load);
            this.Shown += new System.EventHandler(this.FormWizard_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormWizardUpdate_KeyDown);
            this.Resize += new System.EventHandler(this.FormWizard_Resize);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// Event data holding a single string code, which the timer callback sets to "Timer".
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string _ReturnCode)
        {
            ReturnCode = _ReturnCode;
        }
        /// <summary>
        /// The setter is private, so the code is fixed once the constructor runs.
        /// </summary>
        public string ReturnCode { get; private set; }
    }
}
