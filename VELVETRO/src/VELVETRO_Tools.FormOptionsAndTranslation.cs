/*
 * Translates WinForms forms and strings through resource managers held by a DORVOTRO_Interface,
 * and restores saved window and splitter layouts from XML settings. Layout restore reads a
 * per-form XML string, applies window state, position and size through SetFormOptions, then walks
 * the control tree to set splitter distances by name. Translation first stamps each control's Tag
 * with "index,,original text" so the source text is kept, then looks strings up in the resource
 * manager found by DLL name. GetTagSubString expands inline <T>, <D>, <d> and <F> markers before a
 * final whole-string lookup. A few helpers build a field-description schema and edit DataTable
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using OA_InterfaceOptions;
using OA_InterfaceTools;
using System.Threading;
using System.Globalization;
using System.Resources;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        #region Form Options

        /// <summary>
        /// Restores a form's saved layout. Nothing happens without an interface. The settings key
        /// is the table name, with "/MDI" appended for MDI children, so the same form keeps
        /// separate layouts for MDI and standalone use.
        /// </summary>
        public void SetFormOptionsFromUI(Form DestinationForm, string pTableName, DORVOTRO_Interface plORIS_Interface)
        {
            if (plORIS_Interface == null)
            {
                return;
            }
             
            string KeyName = pTableName;

            if (DestinationForm.IsMdiChild == true)
            {
                KeyName = KeyName + "/MDI";
            }
            
            // An empty result means no layout was ever saved for this key. In that case a form
            // that is the only MDI child opens maximized, and the method stops before any XML
            // parsing.
            string FormOptionXML = GetSetting("Form options", KeyName, "", plORIS_Interface, true);
            if (FormOptionXML == "")
            {
                if ((DestinationForm.IsMdiChild) && (DestinationForm.MdiParent.MdiChildren.Length == 1))
                {
                    DestinationForm.WindowState = FormWindowState.Maximized;
                }
                return;
            }

            // This value is read from the "Interface font" section and passed on as the
            // SetAutoScale argument of SetFormOptions.
            bool pAutoScale = MyORIS_Tools.GetBooleanValue(GetSetting("Interface font", "Set auto scale", "false", plORIS_Interface, true));

            try
            {
                // A sole MDI child gets its saved options only when the main form's "MDI Window
                // State" setting is "Maximized", and then it is forced maximized. Otherwise that
                // branch leaves the form as it is. Other MDI children and all non-MDI forms get
                // the saved state without forcing.
                if (DestinationForm.IsMdiChild == true)
                {
                    if (DestinationForm.MdiParent.MdiChildren.Length == 1)
                    {
                        if (GetSetting("Main form", "MDI Window State", "Maximized", plORIS_Interface, true) == "Maximized")
                        {
                            SetFormOptions(DestinationForm, FormOptionXML, true, pAutoScale);
                        }
                    }
                    else
                    {
                        SetFormOptions(DestinationForm, FormOptionXML, false, pAutoScale);
                    }
                }
                else
                {
                    SetFormOptions(DestinationForm, FormOptionXML, false, pAutoScale);
                }
            }
            catch 
            {
                // Any failure while applying options falls back to centring on the parent.
                DestinationForm.StartPosition = FormStartPosition.CenterParent;
            }

            XmlDocument xmlDoc  = new XmlDocument();
            // A null XmlResolver keeps LoadXml from resolving external DTDs or entities referenced
            // in the stored XML.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(FormOptionXML);
 
            // Each Split element must carry Name, Distance and FixedPanel attributes. The three
            // arrays are parallel, so index i describes one splitter in all of them.
            XmlNodeList xmlNode = xmlDoc.GetElementsByTagName("Split");
            string[] SplitNameDim = new string[xmlNode.Count];
            string[] DistanceDim = new string[xmlNode.Count];
            string[] FixedPanelDim = new string[xmlNode.Count];
            for (int i = 0; i < xmlNode.Count; i++)
            {
                SplitNameDim[i]   = xmlNode.Item(i).Attributes["Name"].Value.ToString();
                DistanceDim[i]    = xmlNode.Item(i).Attributes["Distance"].Value.ToString();
                FixedPanelDim[i]  = xmlNode.Item(i).Attributes["FixedPanel"].Value.ToString();
            }

            FindSplitContainer(DestinationForm, SplitNameDim, DistanceDim, FixedPanelDim);
        }

        /// <summary>
        /// Walks a control tree and applies saved splitter settings by control name. It descends
        /// into tab pages, splitter panels and matched SplitContainers only. Controls inside other
        /// containers, such as GroupBox or Panel, are not searched. An unmatched SplitContainer is
        /// not descended into either.
        /// </summary>
        void FindSplitContainer(Control DestinationCtrls, string[] SplitNameDim, string[] DistanceDim, string[] FixedPanelDim)
        {
            foreach (Control RControl in DestinationCtrls.Controls)
            {
                if (RControl is TabControl)
                {
                    FindSplitContainerInTab((TabControl)RControl, SplitNameDim, DistanceDim, FixedPanelDim);
                }
                else if (RControl is SplitterPanel)
                {
                    FindSplitContainer(RControl, SplitNameDim, DistanceDim, FixedPanelDim); 
                }
                else if (RControl is SplitContainer)
                {
                    for (int vi = 0; vi < SplitNameDim.Length; vi++)
                    {
                        // Names are compared exactly. The first matching entry wins, and the
                        // container's own panels are searched for nested splitters before the loop
                        // breaks.
                        if (SplitNameDim[vi] == RControl.Name)
                        {
                            SetSplitContainerProperties((SplitContainer)RControl, MyORIS_Tools.GetIntValue(DistanceDim[vi]), FixedPanelDim[vi]);
                            FindSplitContainer(RControl, SplitNameDim, DistanceDim, FixedPanelDim);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each tab page is made the selected one before its controls are visited, going from the
        /// last page to the first. The original SelectedIndex is restored afterwards.
        /// </summary>
        void FindSplitContainerInTab(TabControl tab, string[] SplitNameDim, string[] DistanceDim, string[] FixedPanelDim)
        {

            int sindx = tab.SelectedIndex;            
            for (int vi = tab.TabPages.Count - 1; vi >= 0; vi--)
            {
                tab.SelectedIndex = vi;
                FindSplitContainer(tab.TabPages[vi], SplitNameDim, DistanceDim, FixedPanelDim);
            }
            tab.SelectedIndex = sindx;
        }

        /// <summary>
        /// When the container fills its parent or the saved FixedPanel is "None", it is resized to
        /// its parent's size before the distance is set. The FixedPanel value is otherwise not
        /// applied. Any exception, such as the out-of-range error SplitterDistance raises for a
        /// distance beyond the panel limits, is swallowed and leaves the splitter unchanged.
        /// </summary>
        void SetSplitContainerProperties(SplitContainer Ctrl, int Distance, string FixedPanelName)
        {
            var splCtrl = Ctrl;
            try
            {
                if (splCtrl.Dock == DockStyle.Fill || FixedPanelName == "None")
                {
                    splCtrl.Size = splCtrl.Parent.Size;
                }
                splCtrl.SplitterDistance = Distance;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the attributes of the first FormOptions element: LocationX, LocationY,
        /// WindowState, Height and Width. Null or empty XML does nothing. The XML is loaded outside
        /// the try, so a parse error reaches the caller, while missing or non-numeric attributes
        /// fall back to CenterParent.
        /// </summary>
        public void SetFormOptions(Form DestinationForm, string FormOptionXML, bool ForceWinStateMaximize = false, bool SetAutoScale = false)
        {
            if (FormOptionXML == null)
            {
                return;
            }
            if (FormOptionXML == "")
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(FormOptionXML);
            try
            {
                XmlNodeList xmlNode2 = xmlDoc.GetElementsByTagName("FormOptions");
                int FormPositionX = int.Parse(xmlNode2.Item(0).Attributes["LocationX"].Value.ToString());
                int FormPositionY = int.Parse(xmlNode2.Item(0).Attributes["LocationY"].Value.ToString());
                Rectangle ScreenData        = Screen.PrimaryScreen.Bounds;
                int ScreenDataSizeWidth     = ScreenData.Size.Width;
                int ScreenDataSizeHeight    = ScreenData.Size.Height;

                // For MDI children the window state is touched only when the form is the sole
                // child. ForceWinStateMaximize overrides the saved value there. A saved "Normal"
                // leaves the state as is.
                if (DestinationForm.IsMdiChild == true)
                {
                    if (DestinationForm.MdiParent.MdiChildren.Length == 1)
                    {
                        if (ForceWinStateMaximize == true)
                        {
                            DestinationForm.WindowState = FormWindowState.Maximized;
                        }
                        else 
                        {
                            switch (xmlNode2.Item(0).Attributes["WindowState"].Value.ToString())
                            {
                                case "Maximized":
                                    {
                                        DestinationForm.WindowState = FormWindowState.Maximized;
                                        break;
                                    }                                    

                                case "Minimized":
                                    {
                                        DestinationForm.WindowState = FormWindowState.Minimized;
                                        break;
                                    }
                            }
                        }
                    }
                }
                else if (xmlNode2.Item(0).Attributes["WindowState"].Value.ToString() == "Maximized")
                {
                    DestinationForm.WindowState = FormWindowState.Maximized;
                }

                // Both coordinates must be non-negative for the saved position and size to be
                // used. For example, LocationX=-1 means the form is centred instead and the saved
                // Height and Width are also skipped.
                if (FormPositionX >= 0 && FormPositionY >= 0)
                {
                    DestinationForm.Location = new Point(FormPositionX, FormPositionY);

                    DestinationForm.Height = int.Parse(xmlNode2.Item(0).Attributes["Height"].Value.ToString());
                    DestinationForm.Width  = int.Parse(xmlNode2.Item(0).Attributes["Width"].Value.ToString());
                    // Manual start position makes WinForms honour the Location just set rather
                    // than computing its own.
                    DestinationForm.StartPosition = FormStartPosition.Manual;
                }
                else
                {
                    DestinationForm.StartPosition = FormStartPosition.CenterParent;
                }
            }
            catch 
            {
                DestinationForm.StartPosition = FormStartPosition.CenterParent;
            }
        }
        #endregion

        #region FieldTabel

        /// <summary>
        /// Adds the twelve field-description columns only to a table with no columns. A table that
        /// already has any columns, even different ones, is left unchanged, so repeated calls are
        /// harmless.
        /// </summary>
        public void CreateFieldDescriptionTable(ref DataTable FieldDescription)
        {
            try
            {
                if(FieldDescription.Columns.Count != 0)
                {
                    return;
                }
                FieldDescription.Columns.Add("Field", typeof(string));
                FieldDescription.Columns.Add("Description", typeof(string));
                FieldDescription.Columns.Add("Caption", typeof(string));
                FieldDescription.Columns.Add("RelatedField", typeof(string));
                FieldDescription.Columns.Add("RelatedTable", typeof(string));
                FieldDescription.Columns.Add("RelatedView", typeof(string));
                FieldDescription.Columns.Add("ShowCheckBox", typeof(bool));
                FieldDescription.Columns.Add("IsAutoIncrement", typeof(bool));
                FieldDescription.Columns.Add("FieldWithImage", typeof(bool));
                FieldDescription.Columns.Add("IsPicture", typeof(bool));
                FieldDescription.Columns.Add("IsAttachedDocument", typeof(bool));
                FieldDescription.Columns.Add("FieldUpdateType", typeof(int));
            }
            catch
            {
            }
        }

        /// <summary>
        /// A linear, case-sensitive search on column Name, not HeaderText. Returns the first
        /// match's index, or -1 when no column has that name.
        /// </summary>
        public int GetColumnIndexByName(DataGridView _dataGridView, string ColumnName)
        {
            for (int i = 0; i <= _dataGridView.Columns.Count - 1; i++)
            {
                if (_dataGridView.Columns[i].Name.ToString() == ColumnName )
                {
                    return i;
                }
            }
            return -1;
        }

        // Data tools
        public void ShowTable(DataTable pDatatable)
        {
           FormTableBrowser vi = new FormTableBrowser(pDatatable);
           vi.ShowDialog();
        }

        /// <summary>
        /// Numbers rows 0, 1, 2… in their current Rows order, which needs a SequenceNumber column
        /// that CreateFieldDescriptionTable does not add. The grid's CurrentRowIndex is moved to
        /// each row, and the value is written through that index, so the grid ends on the last row.
        /// </summary>
        public void ReAssignSequenceNumber(DataTable FieldDescription, DataTreeGridView dataTreeGridView1)
        {
            for (int vi = 0; vi < FieldDescription.Rows.Count; vi++)
            {
                dataTreeGridView1.CurrentRowIndex = vi;
                FieldDescription.Rows[dataTreeGridView1.CurrentRowIndex]["SequenceNumber"] = vi;
            }
        }

        /// <summary>
        /// SelectedRows holds positions in DataTableForRepeate.Rows. Each listed row gets the same
        /// value in ColumnName after it passes through GetStringValue.
        /// </summary>
        public  void RepeateValueToRows(int[] SelectedRows, DataTable DataTableForRepeate, string ColumnName, string NewValue)
        {
            for (int i = 0; i <= SelectedRows.Length - 1; i++)
            {
                DataTableForRepeate.Rows[SelectedRows[i]][ColumnName] = MyORIS_Tools.GetStringValue(NewValue);
            }
        }
        #endregion

        #region Tools menu

        /// <summary>
        /// The form's Tag is set to its caption only when empty, so the first call keeps the
        /// untranslated title for later translation.
        /// </summary>
        public void InitializeMenuAndTools(int GlobalRMIndex, Form FRM, ToolTip CntrlToolTip)
        {
            if (FRM.Tag == null || FRM.Tag.ToString() =="")
            {
                FRM.Tag = FRM.Text;
            }

            InitializeLoopAllControlls(GlobalRMIndex, FRM, CntrlToolTip);
        }


        /// <summary>
        /// Gives every reachable control, menu and tool item a Tag of the form
        /// "GlobalRMIndex,,Text". For example, index 3 and a button reading "Save" give "3,,Save".
        /// Controls whose Tag is already non-empty are skipped, so a second call keeps the text
        /// captured at the first one.
        /// </summary>
        void InitializeLoopAllControlls(int GlobalRMIndex, Control Ctrl, ToolTip CntrlToolTip)
        {
            foreach (Control RCntrl in Ctrl.Controls)
            {
                // MenuStrip is tested before ToolStrip because MenuStrip derives from ToolStrip;
                // reversing the order would send menus to InitializeTools.
                if (RCntrl is MenuStrip)
                {
                    InitializeMenu(GlobalRMIndex, (MenuStrip)RCntrl);
                }
                else if (RCntrl is ToolStrip)
                {
                    InitializeTools(GlobalRMIndex, (ToolStrip)RCntrl);
                }
                else if (RCntrl is TabControl)
                {
                    InitializeTab(GlobalRMIndex, (TabControl)RCntrl, CntrlToolTip);
                }
                else if (RCntrl is GroupBox)
                {
                    InitializeGroupBox(GlobalRMIndex, (GroupBox)RCntrl, CntrlToolTip);
                }
                else if (RCntrl is SplitContainer)
                {
                    InitializeSplitContainer(GlobalRMIndex, (SplitContainer)RCntrl, CntrlToolTip);
                }
                else if (RCntrl is Panel)
                {
                    InitializeLoopAllControlls(GlobalRMIndex, RCntrl, CntrlToolTip);
                }
                else if (RCntrl is OUCComboButtonPrompt)
                {
                    InitializeLoopAllControlls(GlobalRMIndex, RCntrl, CntrlToolTip);
                }
                else if (RCntrl is OUCTablePrompt)
                {
                    InitializeLoopAllControlls(GlobalRMIndex, RCntrl, CntrlToolTip);
                }
                else if (RCntrl is OUCDueDate)
                {
                    InitializeLoopAllControlls(GlobalRMIndex, RCntrl, CntrlToolTip);
                }
                else if (RCntrl is Label || RCntrl is CheckBox || RCntrl is RadioButton || RCntrl is Button || RCntrl is TextBox || RCntrl is ComboBox)
                {
                    // With a tooltip provider, existing tooltip text is kept in the Tag between
                    // <ToolTip> and </ToolTip>, ahead of the index/text part. A control without
                    // tooltip text gets just the index/text part, since appending to a null Tag
                    // starts from an empty string.
                    if (CntrlToolTip != null)
                    {
                        if (RCntrl.Tag == null || RCntrl.Tag.ToString() == "")
                        {
                            if (CntrlToolTip.GetToolTip(RCntrl) != "")
                            {
                                RCntrl.Tag = "<ToolTip>" + CntrlToolTip.GetToolTip(RCntrl) + "</ToolTip>";
                            }
                            RCntrl.Tag = RCntrl.Tag + GlobalRMIndex.ToString() + ",," + RCntrl.Text;
                        }
                    }
                    else if (RCntrl.Tag == null || RCntrl.Tag.ToString() == "")
                    {
                        RCntrl.Tag = GlobalRMIndex.ToString() + ",," + RCntrl.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Both panels of the container are walked; the SplitContainer itself gets no Tag.
        /// </summary>
        void InitializeSplitContainer(int GlobalRMIndex, SplitContainer splitContainer, ToolTip CntrlToolTip)
        {
            InitializeLoopAllControlls(GlobalRMIndex, splitContainer.Panel1,CntrlToolTip);
            InitializeLoopAllControlls(GlobalRMIndex, splitContainer.Panel2,CntrlToolTip);
        }

        /// <summary>
        /// The group box caption is kept in its Tag, without the index prefix, before its children
        /// are walked.
        /// </summary>
        void InitializeGroupBox(int GlobalRMIndex, GroupBox groupBox, ToolTip CntrlToolTip)
        {
            if (groupBox.Tag == null || groupBox.Tag.ToString() == "")
            {
                groupBox.Tag = groupBox.Text;
            }
            InitializeLoopAllControlls(GlobalRMIndex, groupBox, CntrlToolTip);
        }

        /// <summary>
        /// Each tab page's caption goes into its Tag, without the index prefix, and then the page's
        /// controls are walked.
        /// </summary>
        void InitializeTab(int GlobalRMIndex, TabControl tab, ToolTip CntrlToolTip)
        {
            foreach (TabPage RCntrl in tab.TabPages)
            {
                if (RCntrl.Tag == null || RCntrl.Tag.ToString() == "")
                {
                    RCntrl.Tag = RCntrl.Text;
                }
                InitializeLoopAllControlls(GlobalRMIndex, RCntrl, CntrlToolTip);
            }
        }

        /// <summary>
        /// Only top-level ToolStripMenuItem entries are considered. A top item whose Tag is already
        /// set, even to whitespace-free text, is skipped together with its whole drop-down.
        /// </summary>
        public void InitializeMenu(int GlobalRMIndex, MenuStrip MNU)
        {
            foreach (ToolStripMenuItem MnuItems in MNU.Items.OfType<ToolStripMenuItem>())
            {
                if (MnuItems.Tag == null || MnuItems.Tag.ToString().Trim() == "")
                {
                    MnuItems.Tag = GlobalRMIndex.ToString() + ",," + MnuItems.Text;
                    InitializSubMenu(GlobalRMIndex, MnuItems);
                }
            }
        }

        /// <summary>
        /// Each drop-down item is cast to ToolStripMenuItem and its children are tagged the same
        /// way. An item whose Text is null or empty gets a Tag, but its own drop-down is not
        /// walked.
        /// </summary>
        void InitializSubMenu(int GlobalRMIndex, ToolStripItem MnuItems)
        {
            foreach (ToolStripItem MnuItem in ((ToolStripMenuItem)MnuItems).DropDownItems)
            {
                if (MnuItem.Tag == null || MnuItem.Tag.ToString() == "")
                {
                    MnuItem.Tag = GlobalRMIndex.ToString() + ",," + MnuItem.Text;
                    if (MnuItem.Text != null && MnuItem.Text != "")
                    {
                        InitializSubMenu(GlobalRMIndex, MnuItem);
                    }
                }
            }
        }

        /// <summary>
        /// Tool strip items with empty Text, such as icon-only buttons, are left without a Tag;
        /// others get one only if their Tag is empty.
        /// </summary>
        public void InitializeTools(int GlobalRMIndex, ToolStrip toolStripBut)
        {
            for (int vi = 0; vi <= toolStripBut.Items.Count - 1; vi++)
            {
                if (toolStripBut.Items[vi].Text != "")
                {
                    if (toolStripBut.Items[vi].Tag == null || toolStripBut.Items[vi].Tag.ToString() == "")
                    {
                        toolStripBut.Items[vi].Tag = GlobalRMIndex.ToString() + ",," + toolStripBut.Items[vi].Text;
                    }
                }
            }
        }
        #endregion

        #region Translate form

        /// <summary>
        /// Translates a whole form and returns the resource manager it used, or null when there is
        /// no interface, no GlobalRM list, or no entry for the DLL. Controls are tagged first, even
        /// when no resource manager is found, and then the form title, the controls and the tooltip
        /// title are translated.
        /// </summary>
        public System.Resources.ResourceManager TranslateForm(String DLL_Name, Form FRM, DORVOTRO_Interface pORIS_Interface, ToolTip CntrlToolTip = null, bool WizardFormAutoScaleMode = false)
        {
            if (pORIS_Interface == null)
            {
                return null;
            }
            if (pORIS_Interface.GlobalRM == null)
            {
                return null;
            }
            
            // Cuts the name at its first comma, so an assembly full name such as "Abc,
            // Culture=neutral" becomes "Abc". A name without a comma is used whole.
            string DLLName = DLL_Name.Substring(0, DLL_Name.IndexOf(",") > -1 ? DLL_Name.IndexOf(",") : DLL_Name.Length);
            String CultureName            = pORIS_Interface.LanguageAbreviation;
            // ResourceManager lookups without an explicit culture use CurrentUICulture, so setting
            // it here picks the language for every lookup on this thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);

            System.Resources.ResourceManager VELVETRO_ResourceManager = null;
            int GlobalRMIndex = pORIS_Interface.GetGlobalRM_IndexByName(DLLName);

            string pFontName = GetSetting("Interface font", "Font name", "Sylfaen", pORIS_Interface, true);
            float pFontSize = MyORIS_Tools.GetFloatValue(GetSetting("Interface font", "Font size", "10", pORIS_Interface, true));
            string pFontStyle = GetSetting("Interface font", "Font style", "Regular", pORIS_Interface, true);

            // These are class fields shared with the translation walk. In wizard mode only
            // SetFontSize is read, from its own setting defaulting to false, and SetFontStyle and
            // SetFontUnit keep whatever values they had.
            if (WizardFormAutoScaleMode == false)
            {
                SetFontSize = MyORIS_Tools.GetBooleanValue(GetSetting("Interface font", "Set font size", "true", pORIS_Interface, true));
                SetFontStyle = MyORIS_Tools.GetBooleanValue(GetSetting("Interface font", "Set font style", "true", pORIS_Interface, true));
                SetFontUnit = MyORIS_Tools.GetBooleanValue(GetSetting("Interface font", "Set font unite", "true", pORIS_Interface, true));
            }
            else
            {
                SetFontSize = MyORIS_Tools.GetBooleanValue(GetSetting("Interface font", "Wizard form Set font size", "false", pORIS_Interface, true));
           }


            // A size of 0, from a missing or unreadable setting, falls back to 10 points. The
            // style text must name a FontStyle member, for example "Bold" or "Regular", or
            // Enum.Parse throws.
            if (pFontSize == 0)
            {
                pFontSize = (float)10;
            }
            Font LblFont = new Font(pFontName, pFontSize, (FontStyle)Enum.Parse(typeof(FontStyle), pFontStyle));

            InitializeMenuAndTools(GlobalRMIndex, FRM, CntrlToolTip);

            if (GlobalRMIndex != -1)
            {
                if (FRM.Tag != null)
                {
                    // The Tag set by InitializeMenuAndTools, the caption as first seen, is what
                    // gets translated, not the current Text.
                    FRM.Text = TranslateByGlobalRMIndex(GlobalRMIndex, pORIS_Interface, FRM.Tag.ToString());
                }
                // The control walk gets the DLL's own resource manager and also GlobalRM[0] as a
                // second manager.
                TranslateLoopByAllControlls(FRM, pORIS_Interface.GlobalRM[GlobalRMIndex], LblFont, CntrlToolTip, pORIS_Interface, pORIS_Interface.GlobalRM[0]);
                VELVETRO_ResourceManager = pORIS_Interface.GlobalRM[GlobalRMIndex];

                if (CntrlToolTip != null)
                {
                    if (CntrlToolTip.ToolTipTitle.Trim() != "")
                    {
                        CntrlToolTip.ToolTipTitle = TranslateString(CntrlToolTip.ToolTipTitle, VELVETRO_ResourceManager);
                    }
                }
            }

            return VELVETRO_ResourceManager;
        }

        /// <summary>
        /// Builds a fresh ResourceManager with base name "&lt;DLL&gt;.Dictionary" over the given
        /// assembly, rather than using the GlobalRM list. It sets the thread UI culture and reads
        /// the date formats before expanding tags. A null interface returns the text unchanged.
        /// </summary>
        public string TranslateString(string TextForTranslate, System.Reflection.Assembly ClassName, String DLL_Name, DORVOTRO_Interface pORIS_Interface)
        {
            if (pORIS_Interface == null)
            {
                return TextForTranslate;
            }

            string DLLName       = DLL_Name.Substring(0, DLL_Name.IndexOf(",") > -1 ? DLL_Name.IndexOf(",") : DLL_Name.Length);
            String CultureName   = pORIS_Interface.LanguageAbreviation;
            string ORACM         = (System.Reflection.Assembly.GetExecutingAssembly()).FullName;

            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);

            string ORIS_DateTimeFormat = GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", pORIS_Interface, true);
            string ORIS_DateFormat     = GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", pORIS_Interface, true);
            System.Resources.ResourceManager VELVETRO_ResourceManager = new System.Resources.ResourceManager(DLLName.Trim() + ".Dictionary", ClassName);

            return GetTagSubString(TextForTranslate, VELVETRO_ResourceManager, ORIS_DateTimeFormat, ORIS_DateFormat);
        }

        /// <summary>
        /// Looks up the resource manager in GlobalRM by DLL name. Blank text or an empty DLL name
        /// is returned unchanged. An unknown DLL name shows a message box and returns an empty
        /// string. With no interface, tags are still expanded but with no resource manager, so
        /// &lt;T&gt; parts keep their own text.
        /// </summary>
        public string TranslateString(string TextForTranslate, DORVOTRO_Interface pORIS_Interface, String pDLL_Name)
        {
            if (TextForTranslate.Trim() == "")
            {
                return TextForTranslate;
            }
            if (String.IsNullOrEmpty(pDLL_Name) == true)
            {
                return TextForTranslate;
            }

            // Date formats come from the CurrentSettings section and default to "dd.MM.yyyy
            // HH:mm:ss" and "dd.MM.yyyy"; they are used by the <D> and <d> tags.
            string ORIS_DateTimeFormat = GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", pORIS_Interface, true);
            string ORIS_DateFormat     = GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", pORIS_Interface, true);

            if (pORIS_Interface != null)
            {
                int GlobalRMIndex = pORIS_Interface.GetGlobalRM_IndexByName(pDLL_Name);
                if (GlobalRMIndex == -1)
                {
                    MessageBox.Show("Hey programmer!\nTranslateString.\nError in DLL name:" + pDLL_Name + "\nText: " + TextForTranslate);
                    return "";
                }
                return GetTagSubString(TextForTranslate, pORIS_Interface.GlobalRM[GlobalRMIndex], ORIS_DateTimeFormat, ORIS_DateFormat);
            }
            return GetTagSubString(TextForTranslate, null, ORIS_DateTimeFormat, ORIS_DateFormat);
        }

        public string TranslateString(string SourceString, System.Resources.ResourceManager LocRM, string DateTimeFormat = "", string DateFormat = "")
        {
            return GetTagSubString(SourceString, LocRM, DateTimeFormat, DateFormat);
        }

        /// <summary>
        /// Repeatedly replaces the first marked span until none remain. &lt;T&gt;text&lt;/T&gt; is
        /// looked up in LocRM, &lt;D&gt; and &lt;d&gt; parse a date and reformat it with
        /// DateTimeFormat or DateFormat, and &lt;F&gt; is replaced by the current working
        /// directory. A null source gives an empty string.
        /// </summary>
        string GetTagSubString(string SourceString, System.Resources.ResourceManager LocRM, string DateTimeFormat = "", string DateFormat = "")
         {
             if (SourceString == null)
             {
                 return "";
             }

             string OutString = SourceString;
             string[] SubstringDim = { "<T>", "<D>", "<d>", "<F>"};
             bool flagStart = true;

             // Example for "<T>Save</T> file": StartTagPos=0 and EndTagPos=7, the inner text is
             // Substring(3, 4)="Save", and the rest is Substring(7+4)=" file". The result is the
             // translation of "Save" followed by " file".
             while (true)
             {
                 int SubstringNumber = -1;
                 int StartTagPos = -1;
                 int EndTagPos = -1;

                 // Tag kinds are tried in the order <T>, <D>, <d>, <F>. The first kind whose first
                 // opening tag comes before its first closing tag is the one replaced in this
                 // pass.
                 for (int vj = 0; vj < SubstringDim.Length; vj++)
                 {
                     StartTagPos = OutString.IndexOf(SubstringDim[vj]);
                     EndTagPos = OutString.IndexOf(SubstringDim[vj].Replace("<", "</"));
                     if (StartTagPos < EndTagPos)
                     {
                         SubstringNumber = vj;
                         break;
                     }
                 }

                 // With no tags at all on the first pass, the loop breaks so the whole string is
                 // looked up as one key. Once any tag has been replaced, the expanded string is
                 // returned as is, without that whole-string lookup.
                 if (SubstringNumber == -1)
                 {
                     if (flagStart)
                     {
                         break;
                     }
                     return OutString;
                 }
                 else
                 {
                     flagStart = false;
                 }

                 object TranslatedString;
                 TranslatedString = "";

                 try
                 {
                     switch (SubstringDim[SubstringNumber])
                     {
                         case "<T>":
                             // The offset 3 skips the opening tag and the length runs up to the
                             // closing tag, since every tag name here is one character.
                             TranslatedString = TranslateString(OutString.Substring(StartTagPos + 3, EndTagPos - StartTagPos - 3), LocRM);
                             if (TranslatedString == null)
                             {
                                 TranslatedString = OutString.Substring(StartTagPos + 3, EndTagPos - StartTagPos - 3);
                             }
                             break;

                         case "<D>":
                             DateTime DT1 = DateTime.Parse(OutString.Substring(StartTagPos + 3, EndTagPos - StartTagPos - 3));
                             TranslatedString = DT1.ToString(DateTimeFormat);
                             break;

                         case "<d>":

                             DateTime DT2 = DateTime.Parse(OutString.Substring(StartTagPos + 3, EndTagPos - StartTagPos - 3));
                             TranslatedString = DT2.ToString(DateFormat);
                             break;

                         case "<F>":
                             TranslatedString = Directory.GetCurrentDirectory();
                             break;
                     }
                 }
                 catch
                 {
                     TranslatedString = OutString.Substring(StartTagPos + 3, EndTagPos - StartTagPos - 3);
                 }
                 try
                 {
                     // The 4 skips the closing tag, such as "</T>". If the splice fails, the
                     // string built so far is returned.
                     OutString = OutString.Substring(0, StartTagPos) + TranslatedString + OutString.Substring(EndTagPos + 4);
                 }
                 catch
                 {
                     return OutString;
                 }
             }

             // Only reached for text with no tags. A null result from the lookup falls back to the
             // original source text.
             OutString = TranslateString(OutString, LocRM);
             if (OutString == null)
             {
                 OutString = SourceString;
             }

             return OutString;
         }

        /// <summary>
        /// Looks the whole text up as a resource key. A null manager, a missing key, an empty value
        /// or an exception from GetString all return the input text, so callers always get a usable
        /// string.
        /// </summary>
        string TranslateString(string TextForTranslate, System.Resources.ResourceManager LocRM)
        {
            if(LocRM == null)
            {
                return TextForTranslate;
            }
            string TranslatedString = "";
            try
            {
                TranslatedString = LocRM.GetString(TextForTranslate);
            }
            catch
            {
            }
            if (TranslatedString == null || TranslatedString == "")
            {
                TranslatedString = TextForTranslate;
            }
            return TranslatedString;
        }
#endregion
    }
}
