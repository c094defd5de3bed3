/*
 * Localizes a Windows Forms control tree. Each control's caption, tool tip and grid column headers
 * are looked up in ResourceManager dictionaries, mostly keyed by the control's Tag. Fonts are
 * replaced by a chosen family, with size, style and unit taken from that font or kept from the
 * control according to the SetFontSize, SetFontStyle and SetFontUnit flags.
 * TranslateLoopByAllControlls dispatches on control type and recurses into containers, handing
 * menus, tool strips, tab pages, group boxes and tree grids to helpers that mostly end in
 * TextTranslate, which keeps the source text whenever a lookup fails or returns empty. Menu and
 * tool strip items whose MergeAction is Replace use MainRM instead of the local dictionary. The
 * remaining methods build a WHERE clause from filter XML, show error and message dialogs with
 * translated texts, and dock named tool strips into one of four ToolStripPanels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using OA_InterfaceOptions;
using OA_BusinessObject;
using TreeGridViewLib;
using System.Resources;



namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        //https://stackoverflow.com/questions/2006/how-do-i-loop-through-all-the-controls-on-an-aspx-page
        //Рекурсия по всички контроли за текстовете на контролите или tag-овете им
        public void TranslateLoopByAllControlls(Control Ctrl, ResourceManager LocRM, Font MyFont, ToolTip CntrlToolTip, DORVOTRO_Interface pDORVOTRO_Interface, ResourceManager MainRM)
        {
            // Only direct children are visited here; depth comes from the recursive calls in the
            // container branches. A control matching none of the branches below is neither
            // translated nor descended into. The order of the else-if chain matters wherever types
            // inherit from each other: the first matching branch wins.
            foreach (Control item in Ctrl.Controls)
            {
                // A SplitContainer's children are its two panels, so each panel is walked
                // explicitly. The container's own font is left untouched.
                if (item is SplitContainer) 
                {
                    SplitContainer ctrl_SplitContainer = (SplitContainer)item;
                    TranslateLoopByAllControlls(ctrl_SplitContainer.Panel1, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
                    TranslateLoopByAllControlls(ctrl_SplitContainer.Panel2, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);                    
                }
                else if (item is OUCComboButtonPrompt)
                {
                    // Container branches replace only the family and, when SetFontSize is set, the
                    // size, while keeping the control's own style and unit. Example: MyFont Tahoma
                    // 10 on an 8.25 pt bold control gives Tahoma 8.25 bold when SetFontSize is
                    // false, and Tahoma 10 bold when it is true.
                    if (MyFont != null)
                        item.Font = new Font(MyFont.Name,
                                (SetFontSize ? MyFont.Size : item.Font.Size),
                                item.Font.Style,
                                item.Font.Unit);
                    TranslateLoopByAllControlls((OUCComboButtonPrompt)item, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
                }
                else if (item is OUCPeriodPicker)
                {
                    if (MyFont != null)
                        item.Font = new Font(MyFont.Name,
                                (SetFontSize ? MyFont.Size : item.Font.Size),
                                item.Font.Style,
                                item.Font.Unit);
                    TranslateLoopByAllControlls((OUCPeriodPicker)item, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
                }
                else if (item is OUCPeriodAndDays)
                {
                    // These three parts get tool tips only, translated from their Tags through the
                    // "VELVETRO" dictionary. Their Tags must be non-null, and nothing happens when
                    // no ToolTip is supplied.
                    if (null != CntrlToolTip)
                    {
                        OUCPeriodAndDays ctrl_OUCPeriodAndDays = (OUCPeriodAndDays)item;
                        CntrlToolTip.SetToolTip(ctrl_OUCPeriodAndDays.dateTimePickerFrom, TranslateString(ctrl_OUCPeriodAndDays.dateTimePickerFrom.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                        CntrlToolTip.SetToolTip(ctrl_OUCPeriodAndDays.dateTimePickerTo, TranslateString(ctrl_OUCPeriodAndDays.dateTimePickerTo.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                        CntrlToolTip.SetToolTip(ctrl_OUCPeriodAndDays.numericUpDown1, TranslateString(ctrl_OUCPeriodAndDays.numericUpDown1.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                    }
                }
                else if (item is OUCTablePrompt)
                {
                    if (MyFont != null)
                        item.Font = new Font(MyFont.Name,
                                (SetFontSize ? MyFont.Size : item.Font.Size),
                                item.Font.Style,
                                item.Font.Unit);
                    TranslateLoopByAllControlls((OUCTablePrompt)item, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
                }
                else if (item is MenuStrip)
                {
                    // MenuStrip derives from ToolStrip, so this test has to come before the
                    // ToolStrip branch or menus would be handled as plain tool strips.
                    Traslatemenu((MenuStrip)item, LocRM, MainRM);
                }
                else if (item is ToolStrip)
                {
                    TranslateToolstripButoonTiphelp((ToolStrip)item, LocRM, MainRM);
                }
                else if (item is TabControl)
                {
                    // The TabControl gets the font here, and Translatetab then sets it on each
                    // page before walking the page's children.
                    if (MyFont != null)
                        item.Font = new Font(MyFont.Name,
                                (SetFontSize ? MyFont.Size : item.Font.Size),
                                item.Font.Style,
                                item.Font.Unit);
                    Translatetab((TabControl)item, CntrlToolTip, LocRM, MyFont, pDORVOTRO_Interface, MainRM);
                }
                else if (item is Panel)
                {
                    // This branch also catches controls that derive from Panel, such as the panels
                    // of a SplitContainer when walked directly, and layout panels.
                    if (MyFont != null)
                        item.Font = new Font(MyFont.Name,
                                (SetFontSize ? MyFont.Size : item.Font.Size),
                                item.Font.Style,
                                item.Font.Unit);
                    TranslateLoopByAllControlls((Panel)item, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
                }
                else if (item is DataTreeGridView)
                {
                    if (MyFont != null)
                        item.Font = new Font(MyFont.Name,
                                (SetFontSize ? MyFont.Size : item.Font.Size),
                                item.Font.Style,
                                item.Font.Unit);
                    // Column headers are translated first, then the grid's children are walked
                    // with the grid's own toolTip1, so tool tips inside it go to that ToolTip
                    // rather than the caller's.
                    TranslateDataTreeGridView((DataTreeGridView)item, LocRM);
                    DataTreeGridView ctrl_DataTreeGridView = (DataTreeGridView)item;
                    TranslateLoopByAllControlls(item, LocRM, MyFont, ctrl_DataTreeGridView.toolTip1, pDORVOTRO_Interface, MainRM);
                }
                else if (item is OUCDueDate)
                {
                    // Only recursion is done here: no font or text is set on this control itself.
                    TranslateLoopByAllControlls(item, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
                }
                else if (item is OUCImagePicker)
                {
                    // Same pattern as the period control above: tool tips for the open, show and
                    // clear buttons come from their Tags, and only when a ToolTip is supplied.
                    if (null != CntrlToolTip)
                    {
                        OUCImagePicker ctrl_OUCImagePicker = (OUCImagePicker)item;
                        CntrlToolTip.SetToolTip(ctrl_OUCImagePicker.buttonOpen, TranslateString(ctrl_OUCImagePicker.buttonOpen.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                        CntrlToolTip.SetToolTip(ctrl_OUCImagePicker.buttonShow, TranslateString(ctrl_OUCImagePicker.buttonShow.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                        CntrlToolTip.SetToolTip(ctrl_OUCImagePicker.buttonClear, TranslateString(ctrl_OUCImagePicker.buttonClear.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                    }
                }
                else if (item is OUCDocumentPicker)
                {
                    if (null != CntrlToolTip)
                    {
                        OUCDocumentPicker ctrl_OUCDocumentPicker = (OUCDocumentPicker)item;
                        CntrlToolTip.SetToolTip(ctrl_OUCDocumentPicker.buttonOpen, TranslateString(ctrl_OUCDocumentPicker.buttonOpen.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                        CntrlToolTip.SetToolTip(ctrl_OUCDocumentPicker.buttonShow, TranslateString(ctrl_OUCDocumentPicker.buttonShow.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                        CntrlToolTip.SetToolTip(ctrl_OUCDocumentPicker.buttonClear, TranslateString(ctrl_OUCDocumentPicker.buttonClear.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                    }
                }
                else 
                {
                    // The leaf branches below, unlike the containers, also honour SetFontStyle and
                    // SetFontUnit. They base the kept values on the outer control's font, even
                    // when applying it to the inner TextBox.
                    if (item is OUCNumericTextBox)
                    {
                        // Only inner Buttons (tool tip from Tag) and inner TextBoxes (font) are
                        // touched; the outer control keeps its own font.
                        foreach (Control item1 in item.Controls)
                        {
                            if (item1 is Button)
                            {
                                if (CntrlToolTip == null)
                                {
                                    ToolTip lCntrlToolTip = new ToolTip();
                                    lCntrlToolTip.SetToolTip(item1, TranslateString(item1.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                                }
                                else
                                {
                                    CntrlToolTip.SetToolTip(item1, TranslateString(item1.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                                }
                            }
                            if (item1 is TextBox && MyFont != null)
                            {
                                item1.Font = new Font(MyFont.Name,
                                                      (SetFontSize ? MyFont.Size : item.Font.Size),
                                                      (SetFontStyle ? MyFont.Style : item.Font.Style),
                                                      (SetFontUnit ? MyFont.Unit : item.Font.Unit));
                            }
                        }


                    }
                    else if (item is OUCComboButton)
                    {
                        // Handled the same way as the numeric text box above: button tool tips
                        // from their Tags and the font applied to the inner TextBox.
                        foreach (Control item1 in item.Controls)
                        {
                            if (item1 is Button)
                            {
                                if (CntrlToolTip == null)
                                {
                                    ToolTip lCntrlToolTip = new ToolTip();
                                    lCntrlToolTip.SetToolTip(item1, TranslateString(item1.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                                }
                                else
                                {
                                    CntrlToolTip.SetToolTip(item1, TranslateString(item1.Tag.ToString(), pDORVOTRO_Interface, "VELVETRO"));
                                }
                            }
                            if (item1 is TextBox && MyFont != null)
                            {
                                item1.Font = new Font(MyFont.Name,
                                                      (SetFontSize ? MyFont.Size : item.Font.Size),
                                                      (SetFontStyle ? MyFont.Style : item.Font.Style),
                                                      (SetFontUnit ? MyFont.Unit : item.Font.Unit));
                            }
                        }

                    }
                    else if (item is OUCTextBoxButton)
                    {
                        OUCTextBoxButton ctrl_OUCTextBoxButton = (OUCTextBoxButton)item;
                        ctrl_OUCTextBoxButton.textBox1.Font = MyFont;

                        // When a font is given, this replaces the assignment above with one whose
                        // size, style and unit follow the flags.
                        if (MyFont != null)
                            ctrl_OUCTextBoxButton.textBox1.Font = new Font(MyFont.Name,
                                                                           (SetFontSize ? MyFont.Size : item.Font.Size),
                                                                           (SetFontStyle ? MyFont.Style : item.Font.Style),
                                                                           (SetFontUnit ? MyFont.Unit : item.Font.Unit));


                    }
                    else if (item is OUCComboBox)
                    {
                        if (MyFont != null)
                            item.Font = new Font(MyFont.Name,
                                               (SetFontSize ? MyFont.Size : item.Font.Size),
                                               (SetFontStyle ? MyFont.Style : item.Font.Style),
                                               (SetFontUnit ? MyFont.Unit : item.Font.Unit));

                    }
                    else if (item is TreeGridView || item is DataGridView)
                    {
                        if (MyFont != null)
                            item.Font = new Font(MyFont.Name,
                                                 (SetFontSize ? MyFont.Size : item.Font.Size),
                                                 (SetFontStyle ? MyFont.Style : item.Font.Style),
                                                 (SetFontUnit ? MyFont.Unit : item.Font.Unit));
                    }
                    else if (item is GroupBox)
                    {
                        if (MyFont != null)
                            item.Font = new Font(MyFont.Name,
                                                 (SetFontSize ? MyFont.Size : item.Font.Size),
                                                 (SetFontStyle ? MyFont.Style : item.Font.Style),
                                                 (SetFontUnit ? MyFont.Unit : item.Font.Unit));
                        // The GroupBox font is set before TranslateGroupBox walks its children,
                        // which then receive fonts of their own.
                        TranslateGroupBox((GroupBox)item, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
                    }
                    else if (item is OUCDPCC)
                    {
                        // This control's font and content are handled by TranslateOUCDPCC and its
                        // children are not walked.
                        TranslateOUCDPCC((OUCDPCC)item, MyFont);
                    }
                    else if (item is OUCShowDataSet)
                    {
                        TranslateOUCShowDataSet((OUCShowDataSet)item, LocRM);
                    }
                    else if (item is Label || item is CheckBox || item is RadioButton || item is Button || item is ComboBox || item is TextBox || item is RichTextBox)
                    {
                        // Plain leaf controls. All seven types get the font, but only some types
                        // get their text changed below.
                        if (MyFont != null)
                            item.Font = new Font(MyFont.Name,
                                                 (SetFontSize ? MyFont.Size : item.Font.Size),
                                                 (SetFontStyle ? MyFont.Style : item.Font.Style),
                                                 (SetFontUnit ? MyFont.Unit : item.Font.Unit));

                        // A Tag takes priority over the current Text as the translation key.
                        if (item.Tag != null)
                        {
                            // Tag form "<ToolTip>tip</ToolTip>caption". "<ToolTip>" is 9
                            // characters and "</ToolTip>" is 10. Example:
                            // "<ToolTip>Save</ToolTip>a,b,OK" gives EndPos 13, tip Substring(9, 4)
                            // = "Save" and caption source Substring(23) = "a,b,OK". Without a
                            // ToolTip object, neither the tip nor the caption is set.
                            if (item.Tag.ToString().IndexOf("<ToolTip>") > -1)
                            {
                                if (CntrlToolTip != null)
                                {
                                    int EndPos = item.Tag.ToString().IndexOf("</ToolTip>");
                                    CntrlToolTip.SetToolTip(item, TextTranslate(item.Tag.ToString().Substring(9, EndPos - 9), LocRM));
                                    item.Text = TranslateBySecondDimmentionValue(item.Tag.ToString().Substring(EndPos + 10), LocRM);
                                }
                            }
                            else if (item is Label || item is CheckBox || item is Button || item is RadioButton)
                                item.Text = TranslateBySecondDimmentionValue(item.Tag.ToString(), LocRM);
                        }
                        else if (item.Text != null)
                        {
                            // With no Tag the current Text itself is the key. RadioButton is not
                            // in this list, so untagged radio buttons keep their text.
                            if (item is Label || item is CheckBox || item is Button)
                                item.Text = TextTranslate(item.Text, LocRM);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// The rich text font follows the same three flags. SetStructToRichText is then called
        /// afterwards, whether or not a font was given.
        /// </summary>
        public void TranslateOUCDPCC(OUCDPCC OUCDPCC_Cntrl, Font MyFont)
        {
            if (MyFont != null)
                OUCDPCC_Cntrl.DPCCRichText.Font = new Font(MyFont.Name,
                                                     (SetFontSize ? MyFont.Size : OUCDPCC_Cntrl.DPCCRichText.Font.Size),
                                                     (SetFontStyle ? MyFont.Style : OUCDPCC_Cntrl.DPCCRichText.Font.Style),
                                                     (SetFontUnit ? MyFont.Unit : OUCDPCC_Cntrl.DPCCRichText.Font.Unit));


            OUCDPCC_Cntrl.SetStructToRichText();
        }

        public void TranslateOUCShowDataSet(OUCShowDataSet OUCShowDataSet_Cntrl, ResourceManager LocRM)
        {
            // Only label2 is translated, using its current Text as the key.
            OUCShowDataSet_Cntrl.label2.Text = TextTranslate(OUCShowDataSet_Cntrl.label2.Text, LocRM);
        }

        public void TranslateGroupBox(GroupBox groupBox, ResourceManager LocRM, Font MyFont, ToolTip CntrlToolTip, DORVOTRO_Interface pDORVOTRO_Interface, ResourceManager MainRM)
        {
            // The caption key is the GroupBox Tag, which must be non-null. The children are then
            // walked with the same dictionaries and ToolTip.
            groupBox.Text = TextTranslate(groupBox.Tag.ToString(), LocRM);
            TranslateLoopByAllControlls(groupBox, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
        }

        public void TranslateDataTreeGridView(DataTreeGridView dataTreeGridView, ResourceManager LocRM = null)
        {
            // The dictionary is stored on the grid as well as used here for the headers. Passing
            // null is allowed by the default; TextTranslate then catches the failed lookup and
            // leaves each header unchanged.
            dataTreeGridView.LocRM = LocRM;
            // Only columns with a Tag are renamed; the Tag is the resource key, and a key with no
            // entry keeps the key text as the header.
            foreach (DataGridViewColumn dc in ((DataGridView)dataTreeGridView.treeGridView1).Columns)
            {
                if (null != dc.Tag)
                    dc.HeaderText = TextTranslate(dc.Tag.ToString(), LocRM);
            }
        }
        public void TranslateDataTreeGridView(DataTreeGridView dataTreeGridView, DORVOTRO_Interface pDORVOTRO_Interface, string pDLL_Name)
        {
            int pIndex;
            // The dictionary is resolved by DLL name in the interface's GlobalRM list; -1 means no
            // match.
            pIndex = pDORVOTRO_Interface.GetGlobalRM_IndexByName(pDLL_Name);
            if (-1 == pIndex)
            {
                // On an unknown name a message box is shown and the grid is left unchanged,
                // including its LocRM.
                MessageBox.Show("Hey programmer!\nTranslateString.\nError in DLL name:" + pDLL_Name + "\n");
                return;
            }
            dataTreeGridView.LocRM = pDORVOTRO_Interface.GlobalRM[pIndex];
            foreach (DataGridViewColumn dc in ((DataGridView)dataTreeGridView.treeGridView1).Columns)
            {
                if (null != dc.Tag)
                    dc.HeaderText = TextTranslate(dc.Tag.ToString(), pDORVOTRO_Interface.GlobalRM[pIndex]);
            }
        }

        public void Translatetab(TabControl tab, ToolTip CntrlToolTip, ResourceManager LocRM, Font MyFont, DORVOTRO_Interface pDORVOTRO_Interface, ResourceManager MainRM)
        {
            // For each page: font first, then caption from Tag, then tab tool tip, then the page's
            // child controls.
            foreach (TabPage item in tab.TabPages)
            {
                if (MyFont != null)
                    item.Font = new Font(MyFont.Name,
                                                 (SetFontSize ? MyFont.Size : item.Font.Size),
                                                 (SetFontStyle ? MyFont.Style : item.Font.Style),
                                                 (SetFontUnit ? MyFont.Unit : item.Font.Unit));

                if (item.Tag != null)
                    item.Text = TextTranslate(item.Tag.ToString(), LocRM);

                // The existing ToolTipText is itself the key, so an untranslated tip stays as it
                // was.
                if (item.ToolTipText != null)
                    item.ToolTipText = TextTranslate(item.ToolTipText, LocRM);
                TranslateLoopByAllControlls(item, LocRM, MyFont, CntrlToolTip, pDORVOTRO_Interface, MainRM);
            }
        }

        public void Traslatemenu(MenuStrip MNU, ResourceManager LocRM, ResourceManager MainRM)
        {
            // OfType skips separators and other non-menu items at the top level, so they are never
            // translated.
            foreach (ToolStripMenuItem item in MNU.Items.OfType<ToolStripMenuItem>())
            {
                // Items with MergeAction Replace are translated from MainRM, all others from the
                // local dictionary. The same rule is applied at every submenu level.
                if (item.MergeAction != MergeAction.Replace)
                {
                    SetTextToMenuText(item, LocRM);
                }
                else
                {
                    SetTextToMenuText(item, MainRM);
                }

                TranslateSubMenu(item, LocRM, MainRM);
            }
        }

        public void TranslateToolstripButoonTiphelp(ToolStrip toolStripBut, ResourceManager LocRM, ResourceManager MainRM)
        {
            // Items with a null Tag are skipped entirely. An empty Tag means only the existing
            // ToolTipText is translated, and always from LocRM, whatever the MergeAction.
            for (int i = 0; i <= toolStripBut.Items.Count - 1; i++)
            {
                if (toolStripBut.Items[i].Tag != null)
                {
                    if (toolStripBut.Items[i].Tag.ToString() != "")
                    {
                        if (toolStripBut.Items[i].MergeAction != MergeAction.Replace)
                        {
                            // A comma Tag such as "a,b,Open" takes its third part, "Open", as the
                            // key, and the translated text is copied into the tool tip. A Tag
                            // without commas is the key itself and leaves the tool tip unchanged.
                            if (toolStripBut.Items[i].Tag.ToString().IndexOf(",") != -1)
                            {
                                String[] ss = toolStripBut.Items[i].Tag.ToString().Split(',');
                                toolStripBut.Items[i].Text = TextTranslate(ss[2], LocRM);
                                toolStripBut.Items[i].ToolTipText = toolStripBut.Items[i].Text;
                            }
                            else
                            {
                                toolStripBut.Items[i].Text = TextTranslate(toolStripBut.Items[i].Tag.ToString(), LocRM);
                            }
                        }
                        else
                        {
                            // Same two Tag forms as above, looked up in MainRM for items that
                            // replace main-form items on merge.
                            if (toolStripBut.Items[i].Tag.ToString().IndexOf(",") != -1)
                            {
                                String[] ss = toolStripBut.Items[i].Tag.ToString().Split(',');
                                toolStripBut.Items[i].Text = TextTranslate(ss[2], MainRM);
                                toolStripBut.Items[i].ToolTipText = toolStripBut.Items[i].Text;
                            }
                            else
                            {
                                toolStripBut.Items[i].Text = TextTranslate(toolStripBut.Items[i].Tag.ToString(), MainRM);
                            }
                        }
                    }
                    else
                    {
                        if (toolStripBut.Items[i].ToolTipText != "")
                            toolStripBut.Items[i].ToolTipText = TextTranslate(toolStripBut.Items[i].ToolTipText, LocRM);
                    }
                }
            }
        }

        public void TranslateSubMenu(ToolStripMenuItem MnuItems, ResourceManager LocRM, ResourceManager MainRM)
        {

            // Only ToolStripMenuItem children are visited; separators and other item types are
            // skipped.
            var items = MnuItems.DropDownItems.OfType<ToolStripMenuItem>();

            foreach (ToolStripMenuItem item in items)
            {
                // An item whose Text is null is skipped together with its whole subtree, because
                // the recursive call sits inside this test.
                if (item.Text != null)
                {
                    if (item.MergeAction != MergeAction.Replace)
                    {
                        SetTextToMenuText(item, LocRM);
                    }
                    else
                    {
                        SetTextToMenuText(item, MainRM);
                    }
                    TranslateSubMenu(item, LocRM, MainRM);
                }
            }
        }

        /// <summary>
        /// Looks up Source in the GlobalRM entry at the given index. Any exception, such as an
        /// index out of range, is swallowed, and a null or empty result returns Source unchanged.
        /// </summary>
        private string TranslateByGlobalRMIndex(int GlobalRMIndex, DORVOTRO_Interface pDORVOTRO_Interface, string Source)
        {
            string Result = "";
            try
            {
                Result = pDORVOTRO_Interface.GlobalRM[GlobalRMIndex].GetString(Source);
            }
            catch { }
            if (Result != "" && Result != null)
                return Result;
            else return Source;
        }
        public string TranslateBySecondDimmentionValue(string Source, ResourceManager LocRM)
        {
            // Comma-separated keys carry the text after the second comma. Example: "a,b,Save"
            // splits into 3 parts and translates "Save". "a,b,Hello, world" splits into 4 parts,
            // so Substring(1 + 1 + 2) keeps "Hello, world" with its comma. "a,b" has 2 parts and
            // falls through to translate the whole string.
            if (Source.IndexOf(",") != -1)
            {
                string[] STRINGStemp = Source.Split(',');
                if (STRINGStemp.Length == 3)
                {
                    return TextTranslate(STRINGStemp[2], LocRM);
                }
                else if (STRINGStemp.Length > 3)
                {
                    return TextTranslate(Source.Substring(STRINGStemp[0].Length + STRINGStemp[1].Length + 2), LocRM);
                }
            }
            return TextTranslate(Source, LocRM);
        }

        public void SetTextToMenuText(ToolStripMenuItem cntrl, ResourceManager LocRM)
        {
            try
            {
                // With no Tag, the current Text is the key; otherwise the third comma-separated
                // part of the Tag is. A Tag with fewer than three parts throws, the exception is
                // swallowed, and the item keeps its text.
                if (cntrl.Tag == null || cntrl.Tag.ToString() == "")
                {
                    cntrl.Text = TextTranslate(cntrl.Text, LocRM);
                }
                else
                {
                    String[] ss = cntrl.Tag.ToString().Split(',');
                    cntrl.Text = TextTranslate(ss[2], LocRM);
                }
            }
            catch { }
        }

        /// <summary>
        /// Fallback chain: the key is returned as-is when the lookup throws (for example when LocRM
        /// is null) or yields null or "". A null key throws at IndexOf and so returns null.
        /// </summary>
        private string TextTranslate(string TextForTranslate, ResourceManager LocRM)
        {
            string ResultText = "";
            try
            {
                // Text containing the "<T>" marker goes to the TranslateString overload that takes
                // a ResourceManager, with empty format arguments. Otherwise the whole text is
                // looked up as one resource key.
                if (TextForTranslate.IndexOf("<T>") != -1)
                {
                    ResultText = TranslateString(TextForTranslate, LocRM, "", "");
                }
                else
                {
                    ResultText = LocRM.GetString(TextForTranslate);
                }
            }
            catch { }
            if (ResultText == "" || ResultText == null)
            {
                return TextForTranslate;
            }
            return ResultText;
        }

        //Получава MetaXML или FilterXML и връща WHERE XML
        public string GetWHERE_From_FilterXML(string _FilterXML)
        {
            // Returns "" for null or empty input. For a parseable document it returns the
            // SQL_WHERESring attribute of the first MainInfo element, prefixed with "WHERE " when
            // needed.
            string _WhereXML = "";
            if (_FilterXML == null) return "";
            if (_FilterXML == "") return "";
            XmlDocument WhereDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // XML.
            WhereDoc.XmlResolver = null;
            try
            {
                WhereDoc.LoadXml(_FilterXML);
            }
            catch
            {
                // Text that is not XML and is longer than 5 characters without an "<?xml" start is
                // returned unchanged, as an already-formed clause. Example: "A = 1" (5 characters)
                // returns "", while "ID = 12" is returned as given.
                if (_FilterXML != "" && _FilterXML.Length > 5 && _FilterXML.Substring(0, 5) != "<?xml")
                {
                    return _FilterXML;
                }
                else
                    return "";
            }
            _WhereXML = "";
            XmlNodeList Tmp_XMLNode;
            try
            {
                // A missing MainInfo element or attribute throws inside this try, which leaves
                // _WhereXML as "".
                Tmp_XMLNode = WhereDoc.GetElementsByTagName("MainInfo");
                _WhereXML = Tmp_XMLNode.Item(0).Attributes["SQL_WHERESring"].Value.ToString();
            }
            catch { }
            // The prefix is added only when the trimmed clause is longer than 5 characters and
            // does not start with WHERE in any letter case. Example: "ID = 5" (6 characters)
            // becomes "WHERE ID = 5", while "A=1" is returned unchanged.
            if (_WhereXML.ToString().Trim().Length > 5 && _WhereXML.Trim().ToUpper().Substring(0, 5) != "WHERE") _WhereXML = "WHERE " + _WhereXML;



            return _WhereXML;
        }

        public bool ShowErrorMessage(DORVOTRO_Interface pDORVOTRO_Interface, DataBase pActiveDatabase, string DLL_Name = "", bool ShowModal = true)
        {
            // Returns false and shows nothing when the database holds no errors; every other path
            // shows a form and returns true.
            if (0 == pActiveDatabase.ErrorsCount())
                return false;
            // When error number 51108 is among the database errors, FormNoHasp is shown modally
            // for that entry instead of the generic error form, and the error list is cleared.
            int ErrIndex = pActiveDatabase.Error_IsErrorNumberExists(51108);
            if (-1 != ErrIndex)
            {
                FormNoHasp MyHaspInfo = new FormNoHasp(pDORVOTRO_Interface, pActiveDatabase, ErrIndex);
                MyHaspInfo.ShowDialog();
                pActiveDatabase.ErrorClear();
                return true;
            }
            // The DLL name is cut at its first comma. Example: "MyLib, Version=x" becomes "MyLib",
            // and a name with no comma is kept whole.
            string DLLName = DLL_Name.Substring(0, (DLL_Name.IndexOf(",") > -1) ? DLL_Name.IndexOf(",") : DLL_Name.Length);
            FormErrorMessage MyErrorMessage = new FormErrorMessage(pDORVOTRO_Interface, pActiveDatabase, DLLName, ShowModal);
            // Errors are cleared only after a modal display. In modeless mode the form is shown
            // and this method returns at once, leaving the errors in the database.
            if (ShowModal)
            {
                MyErrorMessage.ShowDialog();
                pActiveDatabase.ErrorClear();
            }
            else
            {
                MyErrorMessage.Show();

            }
            return true;
        }

        public void ShowErrorMessage(DORVOTRO_Interface pDORVOTRO_Interface, int ErrorNumber, string Description, string Comment, string Command, int ErrorType, string Source, string Class, string EntryPoint, string DLL_Name = "")
        {
            // The description and comment are translated through the dictionary named by the
            // shortened DLL name, and the form is always shown modally.
            string DLLName = DLL_Name.Substring(0, (DLL_Name.IndexOf(",") > -1) ? DLL_Name.IndexOf(",") : DLL_Name.Length);
            FormErrorMessage MyErrorMessage = new FormErrorMessage(pDORVOTRO_Interface, ErrorNumber, TranslateString(Description, pDORVOTRO_Interface, DLLName), TranslateString(Comment, pDORVOTRO_Interface, DLLName), Command, ErrorType, Source, Class, EntryPoint, DLLName);
            MyErrorMessage.ShowDialog();
        }

        public DialogResult ShowMessageBox(DORVOTRO_Interface pDORVOTRO_Interface, string pHeaderText = "", string pMessageText = "",
            string pDLL_Name = "", string pKeyName_DoNotShowThisMessage = "", 
            MessageBoxButtons Buttons = MessageBoxButtons.OK, 
            MessageBoxIcon MsgBoxIcon = MessageBoxIcon.Information, 
            MessageBoxDefaultButton DefaultDialogResult = MessageBoxDefaultButton.Button1)
        {

            // A non-empty key enables the "do not show again" check. Both settings are read with
            // bool.Parse, so their stored values must be "true" or "false" in any letter case.
            if (pKeyName_DoNotShowThisMessage != "")
            {
                bool Ignore_DoNotShowThisMessage = bool.Parse(GetSetting("DoNotShowThisMessage", " Ignore all DoNotShowThisMessage", "false", pDORVOTRO_Interface, true));
                if (!Ignore_DoNotShowThisMessage)
                {
                    // When the global ignore setting is off and this key's setting is true, the
                    // box is suppressed and Ignore is returned without showing anything.
                    bool ReturnResult = bool.Parse(GetSetting("DoNotShowThisMessage", pKeyName_DoNotShowThisMessage, "false", pDORVOTRO_Interface, true));
                    if (ReturnResult)
                        return DialogResult.Ignore;
                }
            }
            // Both formats are read from the settings with fallbacks and passed to TranslateString
            // along with the texts.
            string DateTimeFormat = GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", pDORVOTRO_Interface, true);
            string DateFormat = GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", pDORVOTRO_Interface, true);
            int DLLOGlobalIndex = -1;           
            string NewHeaderText = pHeaderText;
            string NewMessageText = pMessageText;
            if (pDLL_Name != "")
            {
                //Index във въшен речник
                DLLOGlobalIndex = pDORVOTRO_Interface.GetGlobalRM_IndexByName(pDLL_Name);
                // When the DLL name is empty or unknown, the header and message are shown
                // untranslated.
                if (DLLOGlobalIndex != -1)
                {
                    NewHeaderText = TranslateString(pHeaderText, pDORVOTRO_Interface.GlobalRM[DLLOGlobalIndex], DateTimeFormat, DateFormat);
                    NewMessageText = TranslateString(pMessageText, pDORVOTRO_Interface.GlobalRM[DLLOGlobalIndex], DateTimeFormat, DateFormat);
                }
            }
            // The key and DLL name are passed on to the form, and the dialog result is returned to
            // the caller.
            FormMessageBox MyErrorMessage = new FormMessageBox(pDORVOTRO_Interface, NewHeaderText, NewMessageText, pDLL_Name, pKeyName_DoNotShowThisMessage, Buttons, DefaultDialogResult,MsgBoxIcon);
            return MyErrorMessage.ShowDialog();

        }


        public void SetToolStripByName(Form MainForm,
            string ToolStripName, 
            string PanelName, 
            List<ToolStrip> CustomToolStrip, 
            List<ToolStripButton> CustomButtoms, 
            ToolStripPanel pToolStripPanel1, ToolStripPanel pToolStripPanel2, ToolStripPanel pToolStripPanel3, ToolStripPanel pToolStripPanel4,
            DataTable ButtonsDT,
            int    X_Position = 0, 
            int    Y_Position = 0,
            bool   ForceSetPosition = false)
        {
            // Local copies are passed by ref to CorectPositions, which may rewrite them.
            int pX_Position = X_Position;
            int pY_Position = Y_Position;

            // Only ToolStripPanels that are direct children of the form are searched, and the
            // first ToolStrip with a matching Name ends the method.
            foreach (Control ctrl in MainForm.Controls)
            {
                if (ctrl is ToolStripPanel)
                {
                    string ParentPanelName = ctrl.Name;
                    foreach (Control ctrlChild in ctrl.Controls)
                    {

                        if (ctrlChild is ToolStrip && ctrlChild.Name == ToolStripName)
                        {
                            ToolStrip lCustomToolStrip=(ToolStrip)ctrlChild;
                            lCustomToolStrip.Visible = true;
                            // Four strips are only made visible and repositioned; every other
                            // found strip is filled by setButton from the buttons table.
                            if (ToolStripName != "toolStripAction" 
                                && ToolStripName != "toolStripTools"
                                && ToolStripName != "toolStripOperPeriod"
                                && ToolStripName != "toolStripMiscellaneous" 
                                )
                            {
                                setButton(lCustomToolStrip, CustomButtoms, ButtonsDT);
                            }
                            // The strip is moved only when its current panel's control Name
                            // differs from PanelName, or when ForceSetPosition is set.
                            if ((ParentPanelName != PanelName)||ForceSetPosition)
                            {
                                CorectPositions(PanelName, ref pX_Position, ref pY_Position, pToolStripPanel1, pToolStripPanel2, pToolStripPanel3, pToolStripPanel4);
                                SetToPanel(lCustomToolStrip, PanelName, pToolStripPanel1, pToolStripPanel2, pToolStripPanel3, pToolStripPanel4, pX_Position, pY_Position);
                            }
                            return;
                        }
                    }
                    
                }
            }

            // No existing strip matched, so a new one with that name is created and kept in the
            // caller's CustomToolStrip list. It is placed on the form only by the SetToPanel call
            // below.
            CustomToolStrip.Add(new ToolStrip() { Name = ToolStripName });
            Int32 ConustomToolStripIndex = CustomToolStrip.Count - 1;
            ToolStrip lCustomToolStrip1 = CustomToolStrip[ConustomToolStripIndex];

            // Buttons are added only when a table is given; otherwise the new strip starts empty.
            if (ButtonsDT != null)
            { setButton(lCustomToolStrip1, CustomButtoms, ButtonsDT); }
            CorectPositions(PanelName, ref pX_Position, ref pY_Position, pToolStripPanel1, pToolStripPanel2, pToolStripPanel3, pToolStripPanel4);


            // A PanelName that matches none of the four panels leaves the new strip in the list
            // without joining it to any panel.
            SetToPanel(lCustomToolStrip1, PanelName, pToolStripPanel1, pToolStripPanel2, pToolStripPanel3, pToolStripPanel4, pX_Position, pY_Position);

        }

        private void CorectPositions(string PanelName, ref int XPosition, ref int YPosition, 
            ToolStripPanel pToolStripPanel1, ToolStripPanel pToolStripPanel2, 
            ToolStripPanel pToolStripPanel3, ToolStripPanel pToolStripPanel4)
        {
            // -1 asks for a new row. On the top and bottom panels X = -1 gives X 0 and Y just
            // below the panel's height (height 25 gives Y 26); a Y of -1 there is left as it is.
            if (PanelName == "Up" || PanelName == "toolStripPanel1")
            {
                if (XPosition == -1) 
                { 
                    XPosition = 0; 
                    YPosition = pToolStripPanel1.Height + 1;
                }
            }
            if (PanelName == "Down"|| PanelName == "toolStripPanel4")
            {
                if (XPosition == -1)
                {
                    XPosition = 0;
                    YPosition = pToolStripPanel4.Height + 1;
                }
            }

            // On the side panels the -1 test is on Y, and X is set just past the panel's width.
            // Coordinates other than -1, and unknown panel names, pass through unchanged.
            if (PanelName == "Left"|| PanelName == "toolStripPanel2")
            {
                if (YPosition == -1)
                {
                    YPosition = 0;
                    XPosition = pToolStripPanel2.Width + 1;
                }
            }

            if (PanelName == "Right" || PanelName == "toolStripPanel3")
            {
                if (YPosition == -1)
                {
                    YPosition = 0;
                    XPosition = pToolStripPanel3.Width + 1;
                }
            }
        }

        private void SetToPanel(ToolStrip lCustomToolStrip, 
            string PanelName, 
            ToolStripPanel pToolStripPanel1, 
            ToolStripPanel pToolStripPanel2, 
            ToolStripPanel pToolStripPanel3, 
            ToolStripPanel pToolStripPanel4, 
            int X_Position = 0, 
            int Y_Position = 0)
        {
            // "Up" or toolStripPanel1 is the top panel, "Left" or 2, "Right" or 3, and "Down" or 4
            // the bottom one. Only the first match is joined.
            Point P = new Point(X_Position, Y_Position);
            if (PanelName == "Up" || PanelName == "toolStripPanel1")
            {
                pToolStripPanel1.Join(lCustomToolStrip, P);
                PlaceInRow(pToolStripPanel1, lCustomToolStrip);
                return;
            }
            if (PanelName == "Left" || PanelName == "toolStripPanel2")
            {
                pToolStripPanel2.Join(lCustomToolStrip, P);
                PlaceInRow(pToolStripPanel2, lCustomToolStrip);
                return;
            }
            if (PanelName == "Right" || PanelName == "toolStripPanel3")
            {
                pToolStripPanel3.Join(lCustomToolStrip, P);
                PlaceInRow(pToolStripPanel3, lCustomToolStrip);
                return;
            }
            if (PanelName == "Down" || PanelName == "toolStripPanel4")
            {
                pToolStripPanel4.Join(lCustomToolStrip, P);
                PlaceInRow(pToolStripPanel4, lCustomToolStrip);
                return;
            }
        }

        /// <summary>
        /// Mono's ToolStripPanel.Join ignores the point and leaves a strip that opens a new row at the
        /// panel's top, and the panel's size does not count its rows: the strip is put on its row and
        /// the panel keeps at least the size of its rows. Under .NET both are so already.
        /// </summary>
        private void PlaceInRow(ToolStripPanel pToolStripPanel, ToolStrip lCustomToolStrip)
        {
            // Only the row that holds the strip is adjusted. Last is the panel's final row, so
            // MinimumSize covers all rows: with rows ending at 25 and 50 the top panel keeps a
            // height of at least 50.
            foreach (ToolStripPanelRow Row in pToolStripPanel.Rows)
            {
                if (!Row.Controls.Contains(lCustomToolStrip)) continue;
                Rectangle Last = pToolStripPanel.Rows[pToolStripPanel.Rows.Length - 1].Bounds;
                // Horizontal rows align the strip's Top and constrain only the height; vertical
                // rows align Left and constrain only the width. The other dimension is left at 0.
                if (Row.Orientation == Orientation.Horizontal)
                {
                    lCustomToolStrip.Top = Row.Bounds.Top;
                    pToolStripPanel.MinimumSize = new Size(0, Last.Bottom);
                }
                else
                {
                    lCustomToolStrip.Left = Row.Bounds.Left;
                    pToolStripPanel.MinimumSize = new Size(Last.Right, 0);
                }
            }
        }

    }
}
