/*
 * Saves and restores the main window's menu strip position, tool strip layout and MDI-child mode
 * as XML text, and reads and writes string and binary options in a SystemOptions table through a
 * SQL Server Compact connection, plus string values in the Windows registry. On restore,
 * SetMainFormMenuAndToolStrip reads the XML stored for a database-and-user key. MenuAndToolStrip
 * then disposes every tool strip except four fixed names, turns each stored button Tag into a row
 * by matching it against a task table, and passes each strip to SetToolStripByName in panel order.
 * GetFormDockObjects walks the panels to write the same XML shape that MenuAndToolStrip parses.
 * Options live two levels deep: a section row with ParentID 0 and Level 0, and key rows with Level
 * 1 whose ParentID is the section's SystemOptionsID. SwitchMdiChildMenus turns menu drop-downs on
 * and off as MDI children are activated.
 */
using GalmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using OA_InterfaceOptions;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Data.SqlServerCe;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        /// <summary>
        /// The key is "Menu and tool strip/" plus DBNameAndUser, so each combination keeps its own
        /// layout. GetSetting is called with an empty default and its create flag left on, so on
        /// first use an empty value is stored and returned, and MenuAndToolStrip treats that as
        /// nothing to restore.
        /// </summary>
        public void SetMainFormMenuAndToolStrip(Form MainForm, string DBNameAndUser, DORVOTRO_Interface pDORVOTRO_Interface, ref bool MultipleMDIChild, List<ToolStrip> CustomToolStrip, List<ToolStripButton> CustomButtoms, DataTable TaskMenu, ToolStripPanel pToolStripPanel1, ToolStripPanel pToolStripPanel2, ToolStripPanel pToolStripPanel3, ToolStripPanel pToolStripPanel4)
        {
            string MenuAndToolStripXML = GetSetting("Main form", "Menu and tool strip/" + DBNameAndUser, "", pDORVOTRO_Interface);
            MenuAndToolStrip(MainForm, MenuAndToolStripXML, ref MultipleMDIChild, CustomToolStrip, CustomButtoms, TaskMenu, pToolStripPanel1, pToolStripPanel2, pToolStripPanel3, pToolStripPanel4);

        }

        /// <summary>
        /// Rebuilds the main window's strips from the XML. The XML must hold a MultipleMDIChild
        /// element with an Enable attribute, and every ToolStrip element needs Name, Panel, X and Y
        /// attributes; if any is missing, the exception reaches the caller. The MultipleMDIChild
        /// argument is overwritten from the XML.
        /// </summary>
        public void MenuAndToolStrip(Form MainForm, string MenuAndToolStripXML, ref bool MultipleMDIChild, List<ToolStrip> CustomToolStrip, List<ToolStripButton> CustomButtoms, DataTable TaskMenu, ToolStripPanel pToolStripPanel1, ToolStripPanel pToolStripPanel2, ToolStripPanel pToolStripPanel3, ToolStripPanel pToolStripPanel4)
        {
            // Clearing runs before the null and empty checks, so with no stored XML the custom
            // strips are still removed and none are rebuilt.
            ClearCustomButtons(MainForm);

            if (MenuAndToolStripXML == null) return;
            if (MenuAndToolStripXML == "") return;
            int X;
            int Y;

            XmlDocument XMLDoc = new System.Xml.XmlDocument();
            // LoadXml is outside the try, so malformed text throws an XmlException to the caller
            // after the custom strips are already gone.
            XMLDoc.LoadXml(MenuAndToolStripXML);
            // The menu strip position is optional: a missing MenuStrip element, or one without X
            // and Y, throws inside this try and is ignored, which leaves the strip where it is.
            try
            {
                foreach (Control MyControl in MainForm.Controls)
                {
                    // Controls are matched by a substring of their name, and the break means only
                    // the first match in MainForm.Controls is moved.
                    if (MyControl.Name.IndexOf("menuStrip") >= 0)
                    {
                        XmlNodeList MenuStrip = XMLDoc.GetElementsByTagName("MenuStrip");

                        X = int.Parse(MenuStrip.Item(0).Attributes["X"].Value.ToString());
                        Y = int.Parse(MenuStrip.Item(0).Attributes["Y"].Value.ToString());
                        MyControl.Location = new Point(X, Y);
                        break;
                    }
                }

            }
            catch { }


            XmlNodeList MultiMDIChild = XMLDoc.GetElementsByTagName("MultipleMDIChild");
            // bool.Parse accepts the "True" or "False" that GetFormDockObjects writes with
            // bool.ToString, in any letter case.
            MultipleMDIChild = bool.Parse(MultiMDIChild.Item(0).Attributes["Enable"].Value.ToString());


            // One row per ToolStrip element, fixed strips included, holding its name, panel and
            // location; the two Select calls below use it to decide the order in which strips are
            // placed.
            DataTable AllButtonsDT = new DataTable();
            AllButtonsDT.Columns.Add("Name", typeof(string));
            AllButtonsDT.Columns.Add("Panel", typeof(string));
            AllButtonsDT.Columns.Add("coordinates_X", typeof(int));
            AllButtonsDT.Columns.Add("coordinates_Y", typeof(int));

            // Collects the button rows of every custom strip, each tagged with its strip name.
            // ButtonsDT below is the per-strip slice that ListOfButtons refills before each
            // SetToolStripByName call.
            DataTable MyToolStripButtons = new DataTable();
            MyToolStripButtons.Columns.Add("Image", typeof(Image));
            MyToolStripButtons.Columns.Add("Text", typeof(string));
            MyToolStripButtons.Columns.Add("ShowText", typeof(bool));

            MyToolStripButtons.Columns.Add("GUID", typeof(string));
            MyToolStripButtons.Columns.Add("ToolStrip", typeof(string));
            MyToolStripButtons.Columns.Add("SequenceNumber", typeof(string));
            MyToolStripButtons.Columns.Add("Panel", typeof(string));


            DataTable ButtonsDT = new DataTable();
            ButtonsDT.Columns.Add("Image", typeof(Image));
            ButtonsDT.Columns.Add("Text", typeof(string));
            ButtonsDT.Columns.Add("ShowText", typeof(bool));

            ButtonsDT.Columns.Add("GUID", typeof(string));
            ButtonsDT.Columns.Add("ToolStrip", typeof(string));
            ButtonsDT.Columns.Add("SequenceNumber", typeof(string));
            ButtonsDT.Columns.Add("Name", typeof(string));

            XmlNodeList XmlNodeToolStrip;
            XmlNodeToolStrip = XMLDoc.GetElementsByTagName("ToolStrip");
            string ToolStripName = "";
            string ToolStripPanel = "";

            // Each strip element adds its location to AllButtonsDT, but button rows are only built
            // for strips outside the four names that DisposeToolStrip also leaves in place.
            for (int i = 0; i < XmlNodeToolStrip.Count; i++)
            {
                ToolStripName = XmlNodeToolStrip.Item(i).Attributes["Name"].Value.ToString();
                ToolStripPanel = XmlNodeToolStrip.Item(i).Attributes["Panel"].Value.ToString();
                X = int.Parse(XmlNodeToolStrip.Item(i).Attributes["X"].Value.ToString());
                Y = int.Parse(XmlNodeToolStrip.Item(i).Attributes["Y"].Value.ToString());

                if (XmlNodeToolStrip.Item(i).Attributes["Name"].Value.ToString() != "toolStripAction")
                    if (XmlNodeToolStrip.Item(i).Attributes["Name"].Value.ToString() != "toolStripTools")
                        if (XmlNodeToolStrip.Item(i).Attributes["Name"].Value.ToString() != "toolStripOperPeriod")
                            if (XmlNodeToolStrip.Item(i).Attributes["Name"].Value.ToString() != "toolStripMiscellaneous")
                            {

                                for (int z = 0; z < XmlNodeToolStrip.Item(i).ChildNodes.Count; z++)
                            {
                                // Tag holds either a task GUID or a run of dashes for a separator,
                                // which is the form GetFormDockObjects writes.
                                string TaskGUID = XmlNodeToolStrip.Item(i).ChildNodes.Item(z).Attributes["Tag"].Value;
                                if (TaskGUID.Substring(0, 3) == "---")
                                {
                                    // A separator row gets only Text, which is 20 dashes, and
                                    // ToolStrip; ListOfButtons recognises it by its first three
                                    // dashes.
                                    MyToolStripButtons.Rows.Add();
                                    MyToolStripButtons.Rows[MyToolStripButtons.Rows.Count - 1]["Text"] = "".PadRight(20, '-');
                                    MyToolStripButtons.Rows[MyToolStripButtons.Rows.Count - 1]["ToolStrip"] = ToolStripName;
                                }
                                else
                                {
                                    // A negative row index means the GUID has no matching row in
                                    // TaskMenu, and then no button row is added for that tag.
                                    int iRow = MyORIS_Tools.FindInDataTable(TaskMenu, "GUID", TaskGUID, 0, false);

                                    if (iRow > -1)
                                    {
                                        MyToolStripButtons.Rows.Add();
                                        int LastRow = MyToolStripButtons.Rows.Count - 1;
                                        MyToolStripButtons.Rows[LastRow]["Panel"] = ToolStripPanel;
                                        // When the task row has no image, the Image column of the
                                        // new row stays DBNull.
                                        if (!DBNull.Value.Equals(TaskMenu.Rows[iRow]["Image"]))
                                        {
                                            MyToolStripButtons.Rows[LastRow]["Image"] = MyORIS_Tools.byteArrayToImage((byte[])TaskMenu.Rows[iRow]["Image"]);
                                        }
                                        // The label comes from TaskMenu's MenuText_Translated
                                        // column, not from the XML, which stores only the GUID and
                                        // the ShowText flag.
                                        MyToolStripButtons.Rows[LastRow]["Text"] = TaskMenu.Rows[iRow]["MenuText_Translated"];
                                        bool ShowText = MyORIS_Tools.GetBooleanValue(XmlNodeToolStrip.Item(i).ChildNodes.Item(z).Attributes["ShowText"].Value);
                                        MyToolStripButtons.Rows[LastRow]["ShowText"] = ShowText;
                                        MyToolStripButtons.Rows[LastRow]["GUID"] = TaskMenu.Rows[iRow]["GUID"];
                                        MyToolStripButtons.Rows[LastRow]["ToolStrip"] = ToolStripName;
                                        // z counts every child element, separators included, so a
                                        // GUID placed after one separator gets 1. ListOfButtons
                                        // replaces this value with its own index when it copies
                                        // the row.
                                        MyToolStripButtons.Rows[LastRow]["SequenceNumber"] = z;
                                    }
                                }

                            }
                        }

                // X and Y are the strip's own location inside its panel, as written by
                // GetFormDockObjects.
                AllButtonsDT.Rows.Add(ToolStripName, ToolStripPanel, X, Y);
            }

            DataRow[] DR_pToolStripPanel;
            // Strips in toolStripPanel1 and toolStripPanel4 are placed row by row: first by Y,
            // then by X. For example, strips at (0,25), (100,0) and (0,0) are placed in the order
            // (0,0), (100,0), (0,25).
            DR_pToolStripPanel = AllButtonsDT.Select("Panel='toolStripPanel1' OR Panel='toolStripPanel4' ", "coordinates_Y ASC,coordinates_X ASC");

            Point MyPoint = new Point();

            for (int m = 0; m < DR_pToolStripPanel.Length; m++)
            {
                ToolStripPanel = DR_pToolStripPanel[m]["Panel"].ToString();
                ToolStripName = DR_pToolStripPanel[m]["Name"].ToString();

                MyPoint.X = int.Parse(DR_pToolStripPanel[m]["coordinates_X"].ToString());
                MyPoint.Y = int.Parse(DR_pToolStripPanel[m]["coordinates_Y"].ToString());



                // ButtonsDT is the same table for every strip and is cleared on each call, so its
                // rows describe only the strip being placed.
                ListOfButtons(ref ButtonsDT, MyToolStripButtons, ToolStripName);

                SetToolStripByName(MainForm, ToolStripName, ToolStripPanel, CustomToolStrip, CustomButtoms, pToolStripPanel1, pToolStripPanel2, pToolStripPanel3, pToolStripPanel4, ButtonsDT, MyPoint.X, MyPoint.Y, true);
            }

            // Strips in toolStripPanel2 and toolStripPanel3 are placed column by column: first by
            // X, then by Y. A strip whose Panel matches none of the four exact names is never
            // placed.
            DR_pToolStripPanel = AllButtonsDT.Select("Panel='toolStripPanel2' OR Panel='toolStripPanel3' ", "coordinates_X ASC,coordinates_Y ASC");

            for (int m = 0; m < DR_pToolStripPanel.Length; m++)
            {
                ToolStripPanel = DR_pToolStripPanel[m]["Panel"].ToString();
                ToolStripName = DR_pToolStripPanel[m]["Name"].ToString();

                MyPoint.X = int.Parse(DR_pToolStripPanel[m]["coordinates_X"].ToString());
                MyPoint.Y = int.Parse(DR_pToolStripPanel[m]["coordinates_Y"].ToString());



                ListOfButtons(ref ButtonsDT, MyToolStripButtons, ToolStripName);

                SetToolStripByName(MainForm, ToolStripName, ToolStripPanel, CustomToolStrip, CustomButtoms, pToolStripPanel1, pToolStripPanel2, pToolStripPanel3, pToolStripPanel4, ButtonsDT, MyPoint.X, MyPoint.Y, true);
            }
        }



        /// <summary>
        /// Each DisposeToolStrip pass disposes at most one strip and then starts the scan again,
        /// because disposing a control removes it from its parent's Controls collection, which the
        /// foreach in progress is walking. With three custom strips the loop runs four passes; the
        /// last one finds none and returns true.
        /// </summary>
        private void ClearCustomButtons(Form MainForm)
        {
            bool iExit = false;
            while (!iExit)
            {
                iExit = DisposeToolStrip(MainForm);
            }
        }

        /// <summary>
        /// Returns false right after disposing one custom ToolStrip, and true once a full scan
        /// finds none. Only ToolStripPanel controls that sit directly in MainForm.Controls are
        /// searched.
        /// </summary>
        private bool DisposeToolStrip(Form MainForm)
        {
            foreach (Control MyControl in MainForm.Controls)
            {
                if (MyControl is ToolStripPanel)
                {
                    foreach (Control MyControl2 in MyControl.Controls)
                    {
                        if (MyControl2 is ToolStrip)
                            if (MyControl2.Name != "toolStripAction")
                                if (MyControl2.Name != "toolStripTools")
                                    if (MyControl2.Name != "toolStripOperPeriod")
                                        if (MyControl2.Name != "toolStripMiscellaneous")
                                        {
                                            ToolStrip MyToolStrip = (ToolStrip)MyControl2;
                                            MyToolStrip.Dispose();

                                            return false;
                                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the rows of one strip, in their existing order, from the combined table into
        /// ButtonsDT. Any row whose Text begins with three dashes is copied as a separator carrying
        /// Text only. A Text that is DBNull reads as "" and counts as a button.
        /// </summary>
        void ListOfButtons(ref DataTable ButtonsDT, DataTable AllButtonsDT, string ToolStripName)
        {
            ButtonsDT.Rows.Clear();

            for (int i = 0; i < AllButtonsDT.Rows.Count; i++)
            {
                if (AllButtonsDT.Rows[i]["ToolStrip"].ToString() == ToolStripName)
                {
                    bool Skip = false;
                    if (AllButtonsDT.Rows[i]["Text"].ToString().Length >= 3)
                        if (AllButtonsDT.Rows[i]["Text"].ToString().Substring(0, 3) == "---")
                        {
                            ButtonsDT.Rows.Add();
                            ButtonsDT.Rows[ButtonsDT.Rows.Count - 1]["Text"] = AllButtonsDT.Rows[i]["Text"];
                            Skip = true;
                        }
                    if (!Skip)
                    {
                        ButtonsDT.Rows.Add();
                        int LastRow = ButtonsDT.Rows.Count - 1;

                        ButtonsDT.Rows[LastRow]["Image"] = AllButtonsDT.Rows[i]["Image"];
                        ButtonsDT.Rows[LastRow]["Text"] = AllButtonsDT.Rows[i]["Text"];
                        ButtonsDT.Rows[LastRow]["ShowText"] = AllButtonsDT.Rows[i]["ShowText"];
                        ButtonsDT.Rows[LastRow]["GUID"] = AllButtonsDT.Rows[i]["GUID"];
                        ButtonsDT.Rows[LastRow]["ToolStrip"] = AllButtonsDT.Rows[i]["ToolStrip"];
                        // SequenceNumber becomes the row's index in the combined table, not its
                        // position within the strip. If strip A holds rows 0 to 2 and strip B rows
                        // 3 and 4, B's buttons get 3 and 4, which still rise in strip order.
                        ButtonsDT.Rows[LastRow]["SequenceNumber"] = i;
                    }
                }
            }
        }

        /// <summary>
        /// Writes under the same key that SetMainFormMenuAndToolStrip reads, so what is saved here
        /// is what that method restores.
        /// </summary>
        public void SaveMainFormMenuAndToolStrip(Form MainForm, string DBNameAndUser, DORVOTRO_Interface pDORVOTRO_Interface, bool MultipleMDIChild)
        {
            SetSetting("Main form", "Menu and tool strip/" + DBNameAndUser, GetFormDockObjects(MainForm, MultipleMDIChild), pDORVOTRO_Interface);
        }

        // Mono fires the first enabled menu item with the key pressed among the menus of the main window and of all its
        // children, in the order they were made, where .NET takes the main menu with the active child's merged into it, in
        // place of the main window's menus it replaces (Edit, Tools). So only the active child's menus stay on, and the
        // replaced ones while no child with a menu is active. A child's item is known by its owner's form, as Mono merges it
        // later than MdiChildActivate and leaves it owned by the child's strip. Drop-downs are switched, not items, so each
        // item keeps the on/off its window gives it.
        public void SwitchMdiChildMenus(Form MainForm, params ToolStripMenuItem[] Replaced)
        {
            bool ChildMenu = false;
            // The main menu comes first, followed by each child's MenuStrip controls that sit
            // directly in the child's Controls; a strip nested inside another container of a child
            // is not picked up.
            List<MenuStrip> Strips = new List<MenuStrip>() { MainForm.MainMenuStrip };
            foreach (Form Child in MainForm.MdiChildren)
                foreach (Control Strip in Child.Controls)
                    if (Strip is MenuStrip)
                        Strips.Add((MenuStrip)Strip);
            foreach (MenuStrip Strip in Strips)
                foreach (ToolStripItem Item in Strip.Items)
                {
                    // Drop-downs of items hosted on the main form or on the active child are
                    // turned on; those of every other child are turned off.
                    Form Owner = Item.Owner.FindForm();
                    SwitchDropDowns(Item, Owner == MainForm || Owner == MainForm.ActiveMdiChild);
                    // ChildMenu turns true as soon as an item is owned by the active child rather
                    // than the main form; that is the case in which the Replaced menus are turned
                    // off.
                    ChildMenu |= Owner != MainForm && Owner == MainForm.ActiveMdiChild;
                }
            foreach (ToolStripMenuItem Item in Replaced)
                SwitchDropDowns(Item, !ChildMenu);
        }

        /// <summary>
        /// Sets DropDown.Enabled on every menu item that has sub-items, and does the same for the
        /// sub-items in turn, so nested submenus follow. Item.Enabled is never changed, and an item
        /// without a drop-down is left as it is.
        /// </summary>
        private void SwitchDropDowns(ToolStripItem Item, bool Enabled)
        {
            ToolStripMenuItem MenuItem = Item as ToolStripMenuItem;
            if (MenuItem == null || !MenuItem.HasDropDownItems)
                return;
            MenuItem.DropDown.Enabled = Enabled;
            foreach (ToolStripItem Inner in MenuItem.DropDownItems)
                SwitchDropDowns(Inner, Enabled);
        }

        /// <summary>
        /// Builds the XML that MenuAndToolStrip reads: a MenuAndTool root holding MenuStrip,
        /// MultipleMDIChild and a Tools element with one ToolStrip element per non-empty strip and
        /// its Button children. The reader uses GetElementsByTagName, which searches the whole
        /// document, so the Tools nesting does not matter to it. An exception anywhere in the walk,
        /// such as a panel child that is not a ToolStrip failing the foreach cast, ends it and
        /// returns the XML built so far.
        /// </summary>
        public string GetFormDockObjects(Form MainForm, bool MultipleMDIChild)
        {
            XmlDocument XMLDoc = new System.Xml.XmlDocument();

            XmlDeclaration xmldecl;
            xmldecl = XMLDoc.CreateXmlDeclaration("1.0", null, null);
            XMLDoc.AppendChild(xmldecl);

            XmlElement XmlElementMenuAndTool = XMLDoc.CreateElement("MenuAndTool");
            XMLDoc.AppendChild(XmlElementMenuAndTool);


            try
            {
                XmlElement XmlElementMenuStrip = XMLDoc.CreateElement("MenuStrip");
                foreach (Control MyControl in MainForm.Controls)
                {
                    // If several controls match, each one overwrites the attributes, so the last
                    // match's coordinates are written.
                    if (MyControl.Name.IndexOf("menuStrip") >= 0)
                    {
                        XmlElementMenuStrip.SetAttribute("X", MyControl.Location.X.ToString());
                        XmlElementMenuStrip.SetAttribute("Y", MyControl.Location.Y.ToString());
                    }
                }

                XmlElementMenuAndTool.AppendChild(XmlElementMenuStrip);

                XmlElement XmlElementMulti = XMLDoc.CreateElement("MultipleMDIChild");
                XmlElementMulti.SetAttribute("Enable", MultipleMDIChild.ToString());
                XmlElementMenuAndTool.AppendChild(XmlElementMulti);

                XmlElement XmlElementTools = XMLDoc.CreateElement("Tools");
                XmlElementMenuAndTool.AppendChild(XmlElementTools);

                foreach (Control MyControl in MainForm.Controls)
                {
                    // The Panel attribute is the panel control's name; on restore it is compared
                    // with the exact names toolStripPanel1 to toolStripPanel4.
                    if (MyControl.Name.IndexOf("toolStripPanel") >= 0)
                    {

                        foreach (ToolStrip MyToolStrip in MyControl.Controls)
                        {
                            XmlElement XmlElementToolStrip = XMLDoc.CreateElement("ToolStrip");
                            XmlElementToolStrip.SetAttribute("Name", MyToolStrip.Name.ToString());
                            XmlElementToolStrip.SetAttribute("Panel", MyControl.Name.ToString());
                            XmlElementToolStrip.SetAttribute("X", MyToolStrip.Location.X.ToString());
                            XmlElementToolStrip.SetAttribute("Y", MyToolStrip.Location.Y.ToString());

                            // A strip with no items is left out entirely, so its position is not
                            // saved. The four fixed strips are written with their location only
                            // and no Button children.
                            if (MyToolStrip.Items.Count > 0)
                            {
                                XmlElementTools.AppendChild(XmlElementToolStrip);

                                if (MyToolStrip.Name != "toolStripAction")
                                    if (MyToolStrip.Name != "toolStripTools")
                                        if (MyToolStrip.Name != "toolStripOperPeriod")
                                            if (MyToolStrip.Name != "toolStripMiscellaneous")
                                            {
                                                for (int i = 0; i < MyToolStrip.Items.Count; i++)
                                                {
                                                    XmlElement XmlElementButton = XMLDoc.CreateElement("Button");

                                                    if (MyToolStrip.Items[i] is ToolStripSeparator)
                                                    {
                                                        // Twenty dashes pass the three-dash separator test
                                                        // in MenuAndToolStrip and in ListOfButtons.
                                                        XmlElementButton.SetAttribute("Tag", "".PadRight(20, '-'));
                                                    }
                                                    else
                                                    {
                                                        // MenuAndToolStrip looks this Tag up in the GUID
                                                        // column of the task table.
                                                        XmlElementButton.SetAttribute("Tag", MyToolStrip.Items[i].Tag.ToString());

                                                        // Only ImageAndText is stored as showing text;
                                                        // image-only and text-only items are both stored as
                                                        // False.
                                                        if (MyToolStrip.Items[i].DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                                                        {
                                                            XmlElementButton.SetAttribute("ShowText", "True");
                                                        }
                                                        else
                                                        {
                                                            XmlElementButton.SetAttribute("ShowText", "False");
                                                        }
                                                    }



                                                    XmlElementToolStrip.AppendChild(XmlElementButton);
                                                }
                                            }


                            }

                        }
                    }
                }

            }
            catch { }

            return XMLDoc.OuterXml.ToString();
        }

        public void SaveUserToolStrip(Form MainForm, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Stored under the fixed key "User tool strip", which does not include the database or
            // user, unlike the layout key.
            SetSetting("Main form", "User tool strip", GetFormUserDockObjects(MainForm), pDORVOTRO_Interface);
        }


        /// <summary>
        /// Same walk as GetFormDockObjects, but it covers only custom strips that have items,
        /// writes no menu strip position or MDI flag, and places ToolStrip elements directly under
        /// a UserToolStrips root. Any exception ends the walk and returns the XML built so far.
        /// </summary>
        public string GetFormUserDockObjects(Form MainForm)
        {
            XmlDocument XMLDoc = new System.Xml.XmlDocument();

            XmlDeclaration xmldecl;
            xmldecl = XMLDoc.CreateXmlDeclaration("1.0", null, null);
            XMLDoc.AppendChild(xmldecl);

            XmlElement XmlElementUserToolStrips = XMLDoc.CreateElement("UserToolStrips");
            XMLDoc.AppendChild(XmlElementUserToolStrips);


            try
            {
                foreach (Control MyControl in MainForm.Controls)
                    if (MyControl.Name.IndexOf("toolStripPanel") >= 0)
                        foreach (ToolStrip MyToolStrip in MyControl.Controls)
                            if (MyToolStrip.Name != "toolStripAction")
                                if (MyToolStrip.Name != "toolStripTools")
                                    if (MyToolStrip.Name != "toolStripOperPeriod")
                                        if (MyToolStrip.Name != "toolStripMiscellaneous")
                                            if (MyToolStrip.Items.Count > 0)
                                            {
                                                XmlElement XmlElementToolStrip = XMLDoc.CreateElement("ToolStrip");
                                                XmlElementToolStrip.SetAttribute("Name", MyToolStrip.Name.ToString());
                                                XmlElementToolStrip.SetAttribute("Panel", MyControl.Name.ToString());
                                                XmlElementToolStrip.SetAttribute("X", MyToolStrip.Location.X.ToString());
                                                XmlElementToolStrip.SetAttribute("Y", MyToolStrip.Location.Y.ToString());

                                                XmlElementUserToolStrips.AppendChild(XmlElementToolStrip);

                                                for (int i = 0; i < MyToolStrip.Items.Count; i++)
                                                {
                                                    XmlElement XmlElementButton = XMLDoc.CreateElement("Button");

                                                    if (MyToolStrip.Items[i] is ToolStripSeparator)
                                                    {
                                                        XmlElementButton.SetAttribute("Tag", "".PadRight(20, '-'));
                                                    }
                                                    else
                                                    {
                                                        XmlElementButton.SetAttribute("Tag", MyToolStrip.Items[i].Tag.ToString());

                                                        if (MyToolStrip.Items[i].DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                                                        {
                                                            XmlElementButton.SetAttribute("ShowText", "True");
                                                        }
                                                        else
                                                        {
                                                            XmlElementButton.SetAttribute("ShowText", "False");
                                                        }
                                                    }

                                                    XmlElementToolStrip.AppendChild(XmlElementButton);
                                                }
                                            }


            }
            catch { }

            return XMLDoc.OuterXml.ToString();
        }

        /// <summary>
        /// A form shown as an MDI child is saved under pTableName plus "/MDI", so its options are
        /// kept apart from the same form shown on its own.
        /// </summary>
        public void SaveFormOptionsInToUI(Form DestinationForm, string pTableName, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            string SettingName = pTableName;

            if (DestinationForm.IsMdiChild)
            {
                SettingName += "/MDI";
                // WindowState.ToString yields "Maximized", "Minimized" or "Normal", the three
                // strings that SetFormWindowStateOption matches. The value is one shared setting,
                // overwritten by whichever MDI child is saved last.
                SetSetting("Main form", "MDI Window State", DestinationForm.WindowState.ToString(), pDORVOTRO_Interface);
            }


            SetSetting("Form options", SettingName, GetFormOptions(DestinationForm), pDORVOTRO_Interface);

        }

        /// <summary>
        /// Doubles every single quote so the text can sit inside a quoted SQL literal; for example,
        /// it's becomes it''s. Null becomes an empty string.
        /// </summary>
        private static string EscapeSqlText(string Text)
        {
            return (Text ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Same section-then-key upsert as SetSetting, but the value goes to ValueBinary. It does
        /// not check for a null interface and does not replace an empty section name.
        /// </summary>
        public void SetSettingBinary(string SectionName, string KeyName, byte[] Value, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            string OptID = "";
            int iOptionsParentID = 0;


            OptID = MyORIS_Tools.GetValue("[SystemOptionsID]", "[SystemOptions]",
                "[SectionName] ='" + EscapeSqlText(SectionName) + "' ", pDORVOTRO_Interface.InterfaceDBConnection, 0);
            SqlCeCommand MyCommand;
            // A section exists only when the lookup returns a non-empty id greater than zero.
            if (OptID != "" && int.Parse(OptID) > 0)
            {
                iOptionsParentID = int.Parse(OptID);
            }
            else
            {
                // The section row is inserted with ParentID 0 and Level 0 and then read back to
                // get its id. If the insert or the read-back fails, the method returns and nothing
                // is stored.
                MyCommand = new SqlCeCommand(
                        ("INSERT INTO [SystemOptions] (SectionName,ParentID,Level) VALUES ('" + EscapeSqlText(SectionName) + "','0','0')")
                        , pDORVOTRO_Interface.InterfaceDBConnection);
                try
                {
                    MyCommand.ExecuteNonQuery();
                    OptID = MyORIS_Tools.GetValue("[SystemOptionsID]", "[SystemOptions]",
                        "[SectionName] ='" + EscapeSqlText(SectionName) + "' ", pDORVOTRO_Interface.InterfaceDBConnection, 0);

                    iOptionsParentID = int.Parse(OptID);
                }
                catch
                {
                    return;
                }
            }

            // The key lookup is limited to this section's id, so the same KeyName can exist under
            // different sections.
            OptID = MyORIS_Tools.GetValue("[SystemOptionsID]", "[SystemOptions]",
                "ParentID=" + iOptionsParentID + " AND KeyName = '" + EscapeSqlText(KeyName) + "' ", pDORVOTRO_Interface.InterfaceDBConnection, 0);


            if (OptID != "" && int.Parse(OptID) > 0)
            {
                //UPDATE 
                MyCommand = new SqlCeCommand(
                        ("UPDATE [SystemOptions] SET ValueBinary = @ValueBinary WHERE SystemOptionsID=" + OptID + "")
                        , pDORVOTRO_Interface.InterfaceDBConnection);
                // The bytes are passed as a VarBinary parameter rather than placed in the command
                // text.
                MyCommand.Parameters.Add("@ValueBinary", SqlDbType.VarBinary);
                MyCommand.Parameters["@ValueBinary"].Value = Value;
                // Errors from the update, and from the insert below, are swallowed, so the caller
                // is not told whether the value was stored.
                try
                {
                    MyCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            else
            {
                //INSERT
                MyCommand = new SqlCeCommand(
                        ("INSERT INTO [SystemOptions] (KeyName,ParentID,Level,ValueBinary) VALUES ('"
                         + EscapeSqlText(KeyName) + "'," + iOptionsParentID + ",1, @ValueBinary)")
                        , pDORVOTRO_Interface.InterfaceDBConnection);
                MyCommand.Parameters.Add("@ValueBinary", SqlDbType.VarBinary);
                MyCommand.Parameters["@ValueBinary"].Value = Value;
                try
                {
                    MyCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// A single query finds the key under any section row with this SectionName and reads
        /// ValueBinary from the first row returned.
        /// </summary>
        public byte[] GetSettingBinary(string SectionName, string KeyName, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            byte[] MyValue;
            SqlCeCommand cmdLatest = new SqlCeCommand(
                "SELECT ValueBinary FROM [SystemOptions]  WHERE ParentID IN " +
                "(SELECT  SystemOptionsID FROM SystemOptions WHERE SectionName =N'" + EscapeSqlText(SectionName) + "') AND KeyName = '"
                + EscapeSqlText(KeyName) + "'", pDORVOTRO_Interface.InterfaceDBConnection);
            SqlCeDataReader _sqlDataReader = cmdLatest.ExecuteReader();
            _sqlDataReader.Read();
            // The result of Read is not checked; the GetBytes calls sit inside this try, so any
            // failure to read the column makes the method return null.
            try
            {
                // Calling GetBytes with a null buffer returns the column's length; the second call
                // copies the whole value. A 1024-byte value gives byteLen 1024, one array of that
                // size and one copy.
                long byteLen = _sqlDataReader.GetBytes(0, 0, null, 0, 0);
                MyValue = new byte[byteLen];
                _sqlDataReader.GetBytes(0, 0, MyValue, 0, (int)byteLen);
            }
            catch
            {
                return null;
            }

            return MyValue;
        }

        public Image byteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is not disposed here; a GDI+ image read from a stream needs that stream
            // to stay open while the image is in use. Bytes that are not an image make FromStream
            // throw an ArgumentException.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Image returnImage = Image.FromStream(ms);
            return returnImage;
        }



        /// <summary>
        /// Finds or creates the section row, then updates the key row's ValueString or inserts a
        /// new key row. A null interface makes the call do nothing, and errors end it without any
        /// signal to the caller.
        /// </summary>
        public void SetSetting(string SectionName, string KeyName, string Value, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            if (pDORVOTRO_Interface == null)
            {
                return;
            }
            string OptID = "";
            int iOptionsParentID = 0;

            // Only an empty string is replaced with "CurrentSettings"; a null section name is
            // escaped to "".
            if (SectionName == "") SectionName = "CurrentSettings";

            OptID = MyORIS_Tools.GetValue("[SystemOptionsID]", "[SystemOptions]",
                "[SectionName] = '" + EscapeSqlText(SectionName) + "' ", pDORVOTRO_Interface.InterfaceDBConnection, 0);
            SqlCeCommand MyCommand;
            if (OptID != "" && int.Parse(OptID) > 0)
            {
                iOptionsParentID = int.Parse(OptID);
            }
            else
            {
                MyCommand = new SqlCeCommand(
                        ("INSERT INTO [SystemOptions] (SectionName,ParentID,Level) VALUES ('" + EscapeSqlText(SectionName) + "','0','0')")
                        , pDORVOTRO_Interface.InterfaceDBConnection);

                try
                {
                    MyCommand.ExecuteNonQuery();
                    OptID = MyORIS_Tools.GetValue("[SystemOptionsID]", "[SystemOptions]",
                        "[SectionName] = '" + EscapeSqlText(SectionName) + "' ", pDORVOTRO_Interface.InterfaceDBConnection, 0);

                    iOptionsParentID = int.Parse(OptID);
                }
                catch
                {
                    return;
                }
            }
            OptID = MyORIS_Tools.GetValue("[SystemOptionsID]", "[SystemOptions]",
                "ParentID=" + iOptionsParentID + " AND KeyName = '" + EscapeSqlText(KeyName) + "' ", pDORVOTRO_Interface.InterfaceDBConnection, 0);

            // An existing key row is updated in place, so repeated saves keep one row per section
            // and key.
            if (OptID != "" && int.Parse(OptID) > 0)
            {
                //UPDATE 
                MyCommand = new SqlCeCommand(
                        ("UPDATE [SystemOptions] SET ValueString=@Value WHERE SystemOptionsID=" + OptID + "")
                        , pDORVOTRO_Interface.InterfaceDBConnection);
                // The value is passed as a parameter, so its quotes need no escaping.
                MyCommand.Parameters.Add("@Value", Value);
                try
                {
                    MyCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            else
            {
                //INSERT
                MyCommand = new SqlCeCommand(
                        ("INSERT INTO [SystemOptions] (KeyName,ParentID,Level,ValueString) VALUES ('"
                         + EscapeSqlText(KeyName) + "'," + iOptionsParentID + ",1,@Value)")
                        , pDORVOTRO_Interface.InterfaceDBConnection);
                MyCommand.Parameters.Add("@Value", Value);
                try
                {
                    MyCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns the stored ValueString, or DefaultValue when the interface is null or the
        /// section or key is missing. With CreateSettingIfNotExists on, a missing value is written
        /// as DefaultValue, so the next read finds it. For example, GetSetting("Main form", "MDI
        /// Window State", "Maximized", ...) on an empty table creates the section and key and
        /// returns "Maximized".
        /// </summary>
        public string GetSetting(string SectionName, string KeyName, string DefaultValue, DORVOTRO_Interface pDORVOTRO_Interface, bool CreateSettingIfNotExists = true)
        {
            string value = DefaultValue;

            if (pDORVOTRO_Interface == null)
            {
                return value;
            }

            int iOptionsParentID = 0;

            bool SectionFound = false;

            SqlCeCommand cmd = new SqlCeCommand(
                        ("SELECT [SystemOptionsID] FROM [SystemOptions] WHERE [SectionName] = '" + EscapeSqlText(SectionName) + "'")
                        , pDORVOTRO_Interface.InterfaceDBConnection);
            try
            {
                // ExecuteScalar returns null when no section row exists; ToString then throws and
                // the catch leaves SectionFound false. A non-numeric id fails int.Parse the same
                // way.
                string SectionParentID = (cmd.ExecuteScalar().ToString());
                iOptionsParentID = int.Parse(SectionParentID);
                SectionFound = true;
            }
            catch
            {

            }

            if (SectionFound)
            {
                cmd = new SqlCeCommand(
                        ("SELECT [ValueString] FROM [SystemOptions] WHERE [ParentID]= " + iOptionsParentID + " AND [KeyName] = '" + EscapeSqlText(KeyName) + "'")
                        , pDORVOTRO_Interface.InterfaceDBConnection);

                try
                {
                    // A missing key gives null and is handled like a missing section. A stored
                    // DBNull gives "", which is returned instead of the default.
                    value = (cmd.ExecuteScalar().ToString());
                    return value;
                }
                catch
                {

                }
            }

            if (CreateSettingIfNotExists)
            {
                SetSetting(SectionName, KeyName, DefaultValue, pDORVOTRO_Interface);
            }
            return value;

        }

        /// <summary>
        /// Registry.SetValue creates the key under HKEY_CURRENT_USER if it does not exist. Failures
        /// are shown in a message box rather than thrown.
        /// </summary>
        public void SetRegistry(string ValueName, string Value)
        {
            try
            {
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\JaldaDor", ValueName, Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Windows registry error:" + ex.Message);
            }
        }

        /// <summary>
        /// Reads a string value from the same key that SetRegistry writes. A failed read or a value
        /// that is not a string leaves value as "". When MyORIS_Tools.GetStringValue of the result
        /// is "", DefaultValue is returned, and it is written to the registry only when
        /// CreateIfNotExists is true.
        /// </summary>
        public string GetRegistry(string ValueName, string DefaultValue = "", bool CreateIfNotExists = false)
        {
            string value = "";

            try
            {
                value = (string)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\JaldaDor", ValueName, null);
            }
            catch
            {
            }

            if (MyORIS_Tools.GetStringValue(value) == "")
            {
                value = DefaultValue;
                if (CreateIfNotExists)
                {
                    try
                    {
                        Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\JaldaDor", ValueName, DefaultValue);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Windows registry error:" + ex.Message);
                    }
                }
            }
            return value;

        }

        /// <summary>
        /// DestinationForm must have an MdiParent, or the first line throws. GetSetting supplies
        /// "Maximized" when no state has been saved and stores it.
        /// </summary>
        public void SetFormWindowStateOption(Form DestinationForm, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // When MdiChildren holds exactly one form, the saved state is applied as stored.
            if (DestinationForm.MdiParent.MdiChildren.Length == 1)
            {
                switch (GetSetting("Main form", "MDI Window State", "Maximized", pDORVOTRO_Interface))
                {
                    case "Maximized":
                        DestinationForm.WindowState = FormWindowState.Maximized;
                        break;
                    case "Minimized":
                        DestinationForm.WindowState = FormWindowState.Minimized;
                        break;
                    case "Normal":
                        DestinationForm.WindowState = FormWindowState.Normal;
                        break;
                    // Any stored value other than the three state names leaves WindowState
                    // unchanged.
                    default:
                        return;
                }
            }
            else
            {
                // With more than one child, a maximized form at index 1 of MdiChildren makes this
                // form maximized as well.
                if (DestinationForm.MdiParent.MdiChildren[1].WindowState == FormWindowState.Maximized)
                {
                    DestinationForm.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    switch (GetSetting("Main form", "MDI Window State", "Maximized", pDORVOTRO_Interface))
                    {
                        case "Maximized":
                            DestinationForm.WindowState = FormWindowState.Normal;
                            break;
                        case "Minimized":
                            DestinationForm.WindowState = FormWindowState.Minimized;
                            break;
                        case "Normal":
                            DestinationForm.WindowState = FormWindowState.Normal;
                            break;
                        default:
                            return;
                    }
                }
            }
        }
    }
}
