/*
 * Marks a form as changed when its input controls are edited. The constructor walks the form's
 * control tree once and hooks the change events of known control types to handlers that set one
 * shared dirty flag. Callers read IsDirty and reset it with SetAsClean. A control named in the
 * comma-separated omit list is skipped together with all its children.
 */
using System;
using System.Windows.Forms;
using TreeGridViewLib;
namespace VELVETRO
{
    /*
     * 領域名稱：本類別用於追蹤任何窗體上控項是否有異動
     * 執行方式：請將以下的程式碼，放置在窗體的建構函式之後
     private ClassFormDirtyTracker _formDirtyTracker;
            public frm_SYS097()
        {
            InitializeComponent();
            _formDirtyTracker = new ClassFormDirtyTracker(this);
        }
     * 之後，在需要檢查窗體的控項有無異動時，呼叫以下的程式碼
     * _formDirtyTracker.IsDirty
     * 可以得到相關的值，True代表異動過，False代表無異動過
     * 在需要的地方，呼叫以下的程式碼，可以將狀態值復原
     * _formDirtyTracker.SetAsClean();
    */
    public class ClassFormDirtyTracker
    {
        private Form _frm;
        private bool _isDirty;
        /// <summary>
        /// Stored wrapped in commas so names match whole: "txtA,txtB" becomes ",txtA,txtB,", which
        /// contains ",txtA," but not ",txt,".
        /// </summary>
        private string _CommaSeparatedOmmitObjectNames = "";
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }
        public void SetAsDirty()
        {
            _isDirty = true;
        }
        public void SetAsClean()
        {
            _isDirty = false;
        }
        //使用逗號分隔的方式傳入操作者要忽略的控項名稱
        public string CommaSeparatedOmmitObjectNames
        {
            get
            {
                return _CommaSeparatedOmmitObjectNames;
            }
            set
            {
                // Setting this after construction only changes the stored text, because the
                // constructor has already decided which controls are tracked.
                _CommaSeparatedOmmitObjectNames = "," + value + ",";
            }
        }
        public ClassFormDirtyTracker(Form frm, string CommaSeparatedOmmitObjectNames = "")
        {
            _frm = frm;
            _CommaSeparatedOmmitObjectNames = "," + CommaSeparatedOmmitObjectNames + ",";
            // Handlers are attached only here, so controls added to the form later are not
            // tracked.
            AssignHandlersForControlCollection(frm.Controls);
        }
        

        private void AssignHandlersForControlCollection(Control.ControlCollection coll)
        {
            foreach (Control ctl in coll)
            {
                // An omitted control's children are skipped too, because the recursive call below
                // sits inside this check.
                if ((_CommaSeparatedOmmitObjectNames == "") || (_CommaSeparatedOmmitObjectNames.IndexOf("," + ctl.Name + ",") == -1)) 
                {
                    // The Leave handler only refills an emptied box; it is the ValueChanged
                    // subscription below that marks the form dirty.
                    if (ctl is NumericUpDown)
                    {
                        ((NumericUpDown)ctl).Leave += new EventHandler(this.NumericDropDown_Leave);
                    }
                    if (ctl is NumericUpDown)
                    {
                        ((NumericUpDown)ctl).ValueChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    if (ctl is TextBox)
                    {
                        ((TextBox)ctl).TextChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    if (ctl is CheckBox)
                    {
                        ((CheckBox)ctl).CheckedChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    // A ComboBox gets both handlers: TextChanged marks dirty every time, while
                    // SelectedIndexChanged does so only once the handle exists.
                    if (ctl is ComboBox)
                    {
                        ((ComboBox)ctl).TextChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                        ((ComboBox)ctl).SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
                    }
                    if (ctl is RadioButton)
                    {
                        ((RadioButton)ctl).CheckedChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    if (ctl is RichTextBox)
                    {
                        ((RichTextBox)ctl).TextChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    if (ctl is DateTimePicker)
                    {
                        ((DateTimePicker)ctl).TextChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    // Any of the three DataTreeGridView before-insert, before-update and
                    // before-delete events sets the flag.
                    if (ctl is DataTreeGridView)
                    {
                        ((DataTreeGridView)ctl).BeforeInsert += new BeforeInsertEventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    if (ctl is DataTreeGridView)
                    {
                        ((DataTreeGridView)ctl).BeforeUpdate += new BeforeUpdateEventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    if (ctl is DataTreeGridView)
                    {
                        ((DataTreeGridView)ctl).BeforeDelete += new BeforeDeleteEventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    // For OUCComboBox the inner comboBox1 selection change is hooked directly,
                    // with no handle check.
                    if (ctl is OUCComboBox)
                    {
                        ((OUCComboBox)ctl).comboBox1.SelectedIndexChanged += new EventHandler(this.FormDirtyTracker_TextChanged);
                    }
                    // Recursion reaches controls nested in panels, group boxes and other
                    // containers at any depth.
                    if (ctl.HasChildren)
                    {
                        this.AssignHandlersForControlCollection(ctl.Controls);
                    }
                    
                }
            }
        }
        /// <summary>
        /// Shared by every hooked event; it ignores sender and arguments and only ever sets the
        /// flag to true.
        /// </summary>
        private void FormDirtyTracker_TextChanged(object sender, EventArgs e)
        {
            _isDirty = true;
        }
        // .NET raises a ComboBox's TextChanged when its selection changes once it has its handle; Mono's
        // ComboBox in DropDownList style raises only SelectedIndexChanged, so a selection the editor makes
        // before the form is shown leaves it clean and one made afterwards marks it changed.
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((ComboBox)sender).IsHandleCreated)
            {
                _isDirty = true;
            }
        }
        private void NumericDropDown_Leave(object sender, EventArgs e)
        {
            NumericUpDown npd = sender as NumericUpDown;
            if (npd != null)
            {
                // When the text is cleared and focus leaves, the value resets to Minimum and the
                // text is rewritten to match (Minimum 0 shows "0"). If the value changes,
                // assigning it can raise ValueChanged and mark the form dirty.
                if (npd.Text == string.Empty)
                {
                    npd.Value = npd.Minimum;
                    npd.Text = npd.Value.ToString();
                }
            }
        }
    }
}
