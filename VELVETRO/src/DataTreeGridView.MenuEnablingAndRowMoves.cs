/*
 * Enables the host's menu and toolbar items from this control's Enable flags, and moves the
 * current grid row up, down, left or right in a tree stored in the ParentID, Level and
 * sequence-number columns of SourceDataTable. Menu enabling finds MenuStrip and ToolStrip
 * controls, either in a container the caller passes or by climbing from this control through
 * splitters and tab pages, then matches each item by Name to one flag. Each public move calls
 * CloseAllVELVETRO, checks its flag, the tree columns and the 'default' marker, and lets a
 * BeforeMoveRow handler cancel. It then works out new ParentID, Level and sequence values by
 * scanning neighbouring grid rows, writes them to SourceDataTable, and calls ReorderSequenceNumber
 * with the moved row's auto-increment key. Without ParentID and Level columns, up and down moves
 * instead swap sequence numbers with the adjacent row.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using GalmeBex;
using TreeGridViewLib;
using VELVETRO;

namespace VELVETRO
{
	public partial class DataTreeGridView : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Other VELVETRO popups are closed before the layout changes. The event args are built only
		/// when a handler is attached.
		/// </summary>
		public void ExpandAll()
		{
            CloseAllVELVETRO();

			treeGridView1.ExpandAll();

			if(AfterTreeExpandAll!=null) 
			{
				AfterTreeExpandAllArgs nte=new AfterTreeExpandAllArgs();
				OnAfterTreeExpandAll(nte);
			}
            SetCursorPositionOnVerticalScrillBar(1);
        }

		/// <summary>
		/// Single-row collapse and expand go straight to the inner tree grid; unlike ExpandAll they
		/// do not call CloseAllVELVETRO and raise no event.
		/// </summary>
		public void CollapseRow(Int32 RowIndex)
		{
			treeGridView1.CollapseRow(RowIndex);
		}
		public void ExpandRow(Int32 RowIndex)
		{
			treeGridView1.ExpandRow(RowIndex);

		} 

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshGrid();
        }

		#region Menu and Tools Support functions

		/// <summary>
		/// Only direct children of the given control are examined, so strips nested inside panels
		/// or other containers are not reached by this method.
		/// </summary>
		public void EnabledMenuItemsAndToolButtons(System.Windows.Forms.Control FormWithMenuAndTools)
		{
			foreach (System.Windows.Forms.Control control in FormWithMenuAndTools.Controls)
			{
				// MenuStrip derives from ToolStrip, so it has to be tested first; if the branches
				// were swapped, menus would go down the toolbar path and be matched against button
				// names.
				if (control is System.Windows.Forms.MenuStrip)
				{
					EnableMenuStrips((System.Windows.Forms.MenuStrip)control);
				}
				else if (control is System.Windows.Forms.ToolStrip)
				{
                    System.Windows.Forms.ToolStrip toolStri = (System.Windows.Forms.ToolStrip)control;
					EnableToolStrips(toolStri);
				}
			}

		}

		/// <summary>
		/// Starts the upward search from this control, so callers need not know which form or
		/// container hosts the strips.
		/// </summary>
		private void EnableStandardMenuItemsAndToolButtons()
		{
			SerchFormControll(this);
		}


		/// <summary>
		/// Looks at the siblings of CurrControl for a strip. If a sibling is a splitter, tab page,
		/// tab control or grid of this type, it recurses on the shared parent, which moves the
		/// search one container level up. Returns true as soon as strips are found at some level.
		/// </summary>
		private bool SerchFormControll(System.Windows.Forms.Control CurrControl)
		{
			// A control with no parent, such as the top-level form, ends the climb with nothing
			// found.
			if (CurrControl.Parent == null)
				return false;

			// Siblings are tested in collection order. A container sibling listed before a strip
			// sends the search upward first, and this level's strip is only reached if nothing is
			// found above.
			foreach (System.Windows.Forms.Control cntrl in CurrControl.Parent.Controls)
			{
				if (cntrl is System.Windows.Forms.MenuStrip || cntrl is System.Windows.Forms.ToolStrip)
				{
					// cntrl.Parent is the common parent, so every strip at this level is updated,
					// not only the one that matched.
					SetMenuAndTools(cntrl.Parent);
					return true;
				}

                // This control is itself among its parent's children and passes the
                // DataTreeGridView test, so the first call climbs a level unless a strip comes
                // earlier in the collection.
                if (cntrl is System.Windows.Forms.SplitterPanel || 
                    cntrl is System.Windows.Forms.Splitter ||
                    cntrl is System.Windows.Forms.TabPage||
                    cntrl is System.Windows.Forms.TabControl||
                    cntrl is DataTreeGridView)
                {                    
                    // The argument is CurrControl.Parent, so the next call inspects the siblings
                    // of the current parent.
                    if (SerchFormControll(cntrl.Parent))
                        return true;
                }
			}
			return false;
		}

		/// <summary>
		/// Updates every MenuStrip and ToolStrip directly inside CurrControl and reports whether
		/// any were found.
		/// </summary>
		private bool SetMenuAndTools(System.Windows.Forms.Control CurrControl)
		{
			bool found = false;
			foreach (System.Windows.Forms.Control cntrl in CurrControl.Controls)
			{
				if (cntrl is System.Windows.Forms.MenuStrip)
				{
					EnableMenuStrips((System.Windows.Forms.MenuStrip)cntrl);
					found = true;
				}
				else if (cntrl is System.Windows.Forms.ToolStrip)
				{
                    System.Windows.Forms.ToolStrip toolStrip = (System.Windows.Forms.ToolStrip)cntrl;
					EnableToolStrips(toolStrip);
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// Form-typed variant with the same direct-children-only scan and the same
		/// MenuStrip-before-ToolStrip order.
		/// </summary>
		public void EnableStandardMenuItemsAndToolButtons(System.Windows.Forms.Form ParentForm)
		{
			foreach (System.Windows.Forms.Control control in ParentForm.Controls)
			{
				if (control is System.Windows.Forms.MenuStrip)
				{
					EnableMenuStrips((System.Windows.Forms.MenuStrip)control);
				}
				else if (control is System.Windows.Forms.ToolStrip)
				{
                    System.Windows.Forms.ToolStrip toolStripBut = (System.Windows.Forms.ToolStrip)control;

					EnableToolStrips(toolStripBut);
				}
			}
		}

		/// <summary>
		/// Only the drop-down entries one level below each top-level menu are updated. The
		/// top-level items keep their state and deeper submenus are not visited. The foreach casts
		/// every top-level item to ToolStripMenuItem.
		/// </summary>
		private void EnableMenuStrips(System.Windows.Forms.MenuStrip MNU)
		{
			foreach (System.Windows.Forms.ToolStripMenuItem MnuItems in MNU.Items)
			{
				EnableSubMenuStrips(MnuItems);
			}

		}

		private void EnableSubMenuStrips(System.Windows.Forms.ToolStripMenuItem MnuItems)
		{
			// OfType skips separators and other non-menu entries in the drop-down, so only real
			// menu items reach the name matching.
			foreach (System.Windows.Forms.ToolStripMenuItem cntrl in MnuItems.DropDownItems.OfType<System.Windows.Forms.ToolStripMenuItem>())
			{
				EnableMenuStripItem(cntrl);
			}
		}

		/// <summary>
		/// Hands each toolbar item to EnableToolStrip regardless of its type; items whose names
		/// match nothing keep their current state.
		/// </summary>
		private void EnableToolStrips(System.Windows.Forms.ToolStrip toolStripBut)
		{
	
			for (int j = 0; j <= toolStripBut.Items.Count - 1; j++)
			{
				EnableToolStrip(toolStripBut.Items[j]);
			}

			return;
		}


		/// <summary>
		/// Matching is by the item's Name, not its text. The first matching name sets Enabled from
		/// one flag and returns, and unmatched items are left unchanged. Print, filter, group, sort
		/// and style names come from properties instead of literals, so hosts with other item names
		/// can still be matched.
		/// </summary>
		private void EnableMenuStripItem(System.Windows.Forms.ToolStripMenuItem cntrl)
		{

            if (cntrl.Name.ToString() == "addRecordToolStripMenuItem")
			{
				cntrl.Enabled = EnableInsert;
				return;
			}
			else if (cntrl.Name.ToString() == "addChildToolStripMenuItem")
			{
				cntrl.Enabled = EnableInsertChild;
				return;
			}
			else if (cntrl.Name.ToString() == "updateToolStripMenuItem")
			{
				cntrl.Enabled = EnableUpdate;
				return;
			}
			else if (cntrl.Name.ToString() == "duplicateToolStripMenuItem")
			{
				cntrl.Enabled = EnableDuplicate;
				return;
			}
			else if (cntrl.Name.ToString() == "deleteToolStripMenuItem")
			{
				cntrl.Enabled = EnableDelete;
				return;
			}
			else if (cntrl.Name.ToString() == "copyToolStripMenuItem")
			{
				cntrl.Enabled = EnableCopy;
				return;
			}
			else if (cntrl.Name.ToString() == "pasteToolStripMenuItem")
			{
                cntrl.Enabled = EnablePaste;
				return;
			}
			else if (cntrl.Name.ToString() == ToolStripMenuItemPrintName)
			{
				cntrl.Enabled = EnablePrint;
				return;
			}
			else if (cntrl.Name.ToString() == "finedToolStripMenuItem")
			{
				cntrl.Enabled = EnableFined;
				return;
			}
			else if (cntrl.Name.ToString() == ToolStripMenuItemFilterName)
			{
				cntrl.Enabled = EnableFilter;
				return;
			}
			else if (cntrl.Name.ToString() == ToolStripMenuItemGroupName)
			{
				cntrl.Enabled = EnableGroup;
				return;
			}
			else if (cntrl.Name.ToString() == ToolStripMenuItemSortName)
			{
				cntrl.Enabled = EnableSort;
				return;
			}
			else if (cntrl.Name.ToString() == ToolStripMenuItemStyleName)
			{
				cntrl.Enabled = EnableStyle;
				return;
			}
			else if (cntrl.Name.ToString() == "exportToolStripMenuItem")
			{
				cntrl.Enabled = EnableExport;
				return;
			}
			else if (cntrl.Name.ToString() == "importToolStripMenuItem")
			{
				cntrl.Enabled = EnableImport;
				return;
			}
			else if (cntrl.Name.ToString() == "recordLogToolStripMenuItem")
			{
				cntrl.Enabled = EnableRecordLog;
				return;
			}
			else if (cntrl.Name.ToString() == "AttachtoolStripMenuItem")
			{
				cntrl.Enabled = EnableAttach;
				return;
			}
			else if (cntrl.Name.ToString() == "refreshToolStripMenuItem")
			{
				cntrl.Enabled = EnableRefresh;
				return;
			}
			else if (cntrl.Name.ToString() == "formOptionsToolStripMenuItem")
			{
                // Form options has no flag of its own; it copies the Enabled state of this
                // control's formOptionsToolStripMenuItem.
                cntrl.Enabled = formOptionsToolStripMenuItem.Enabled;
				return;
			}
			else if (cntrl.Name.ToString() == "drillDownToolStripMenuItem")
			{
				cntrl.Enabled = EnableDrillDown;
				return;
			}
			else if (cntrl.Name.ToString() == "moveUpToolStripMenuItem")
			{
				cntrl.Enabled = EnableTreeMoveUp;
				return;
			}
			else if (cntrl.Name.ToString() == "moveDownToolStripMenuItem")
			{
				cntrl.Enabled = EnableTreeMoveDown;
				return;
			}
			else if (cntrl.Name.ToString() == "moveRightToolStripMenuItem")
			{
				cntrl.Enabled = EnableTreeMoveRight;
				return;
			}
			else if (cntrl.Name.ToString() == "moveLeftToolStripMenuItem")
			{
				cntrl.Enabled = EnableTreeMoveLeft;
				return;
			}
            else if (cntrl.Name.ToString() == "contractTreeToolStripMenuItem")
            {
                cntrl.Enabled = EnableCollapsAll;
                return;
            }
            else if (cntrl.Name.ToString() == "expandTreeToolStripMenuItem")
            {
                // The last branch has no return of its own but reaches the common return directly.
                cntrl.Enabled = EnableExpandAll;
            }

			return;
		}


		/// <summary>
		/// Toolbar counterpart of EnableMenuStripItem. The item arrives as object and is cast to
		/// ToolStripItem for each comparison. Each button name maps to the same Enable flag as the
		/// matching menu item, so a button and its menu entry end up in the same state.
		/// </summary>
		private void EnableToolStrip(object cntrl)
		{
			if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonAddNewRecord")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableInsert;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonAddChild")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableInsertChild;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonUpdate")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableUpdate;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonDuplicate")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableDuplicate;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonDeleteRecord")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableDelete;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonCopy")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableCopy;
				return;
			}
            else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonPaste")
            {
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnablePaste;
                return;
            }
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == ToolStripButtonPrintName)
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnablePrint;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonFined")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableFined;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == ToolStripButtonFilterName)
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableFilter;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == ToolStripButtonGroupName)
            {
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableGroup;
                return;
			}
		else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == ToolStripButtonSortName)
         {
            ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableSort;
            return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == ToolStripButtonStyleName)
            {
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableStyle;
                return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonExport")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableExport;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonImport")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableImport;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonRecordLog")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableRecordLog;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonAttach")
			{
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableAttach;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonRefresh")
			{
				((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableRefresh;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == ToolStripButtonFormOptionsName)
			{
				((System.Windows.Forms.ToolStripItem)cntrl).Enabled = formOptionsToolStripMenuItem.Enabled;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonDrillDown")
			{
				((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableDrillDown;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonMoveUp")
			{
				((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableTreeMoveUp;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonMoveDown")
			{
				((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableTreeMoveDown;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonMoveRight")
			{
				((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableTreeMoveRight;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonMoveLeft")
			{
				((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableTreeMoveLeft;
				return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonContractTree")
            {
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableCollapsAll;
                return;
			}
			else if (((System.Windows.Forms.ToolStripItem)cntrl).Name.ToString() == "toolStripButtonExpandTree")
            {
                ((System.Windows.Forms.ToolStripItem)cntrl).Enabled = EnableExpandAll;
                return;
			}
		}
		#endregion

		#region Move row functions 

		/// <summary>
		/// The menu handlers only forward to the public move methods, so a menu click and a call
		/// from code pass the same flag, column and 'default' checks.
		/// </summary>
		private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoveRowUp();
		}

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoveRowDown();
		}

        private void moveLeftToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoveRowLeft();
		}

        private void moveRightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoveRowRight();
		}

		/// <summary>
		/// Indents the current row: it becomes a child of the row above, or joins the deeper branch
		/// that ends just above it.
		/// </summary>
		public void MoveRowRight()
		{
            CloseAllVELVETRO();

			if (!EnableTreeMoveRight)
				return;

			// CheckTreeColumnsExistance also fails when there is no current cell, which guards the
			// CurrentCell read below.
			if (!CheckTreeColumnsExistance())
				return;

			if (IsRowDefault())
				return;

			int CurrRow = this.treeGridView1.CurrentCell.RowIndex;

			// Check permition to change row position
			if(BeforeMoveRow!=null) 
			{
				// Old and new index are both CurrRow because indenting changes the row's parent
				// and level, not its position in the grid.
				BeforeMoveRowArgs nte=new BeforeMoveRowArgs(false, CurrRow, CurrRow);
				OnBeforeMoveRow(nte);
				if(nte.Cancel) return;
			}


			int CurrParentID = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells["ParentID"].Value.ToString());

			int CurrLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells["Level"].Value.ToString());

			int CurrSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells[SequenceNumberFieldName].Value.ToString());

			// Row 0 has no row above to become a child of, so nothing changes.
			if (CurrRow > 0)
			{
				int i = CurrRow - 1;

				// AutoIncrementField is used as a column index; the row above's value in that
				// column is the key the current row will point to as its ParentID.
				int NextAutoIncrement = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[AutoIncrementField].Value.ToString());
				int NextLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["Level"].Value.ToString());
				MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());

				// Same level example: A (level 0, key 5) above B (level 0) gives B ParentID 5 and
				// Level 1. When the row above is shallower, no branch matches and the row stays
				// where it is.
				if (CurrLevel == NextLevel)
				{
					SetTreeProperties(CurrRow, NextAutoIncrement, CurrLevel + 1);
				}
				else if (CurrLevel < NextLevel)
				{
					// The row above belongs to a deeper subtree. The current row takes the
					// ParentID of the nearest row above at level CurrLevel+1, which makes it a
					// sibling of that row. A -1 result leaves ParentID unchanged while the level
					// still rises.
					int NextParentID = GetPrevSameLevelParentID(CurrRow, CurrLevel + 1);
					SetTreeProperties(CurrRow, NextParentID, CurrLevel + 1);
				}
			}
		}

		/// <summary>
		/// Outdents the current row: it takes its nearest ancestor's ParentID and one level less,
		/// which makes it a sibling of its former parent.
		/// </summary>
		public void MoveRowLeft()
		{
			CloseAllVELVETRO();

			if (!EnableTreeMoveLeft)
				return;

			if (!CheckTreeColumnsExistance())
				return;

			if (IsRowDefault())
				return;

			Int32 CurrRow = this.treeGridView1.CurrentCell.RowIndex;

			// Check permition to change row position
			if(BeforeMoveRow!=null) 
			{
				BeforeMoveRowArgs nte=new BeforeMoveRowArgs(false, CurrRow, CurrRow);
				OnBeforeMoveRow(nte);
				if(nte.Cancel) return;
			}


			int CurrLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells["Level"].Value.ToString());
			int CurrSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells[SequenceNumberFieldName].Value.ToString());
			// Both branches use the same ancestor lookup. They differ only in the sequence number
			// fed into it and in the extra arguments given to SetTreeProperties.
			if (CurrRow < this.treeGridView1.Rows.Count - 1)
			{
				int i = CurrRow + 1;
				int NextLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["Level"].Value.ToString());
				int NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());

				// Example: rows A (level 0), B (level 1), C (level 2) with C current. The scan
				// finds B, the first shallower row above, so C gets B's ParentID and Level 1.
				int CurrParentID = GetAncestryParentID(ref NextSequenceNumber, CurrRow, CurrLevel);

				// -1 comes back for row 0 or when no shallower row exists above, so top-level rows
				// stay where they are.
				if (CurrParentID != -1)
					SetTreeProperties(CurrRow, CurrParentID, CurrLevel - 1);
			}
			else if (CurrRow == this.treeGridView1.Rows.Count - 1)
			{
				int Next_SequenceNumber = CurrSequenceNumber;
				int CurrParentID = GetAncestryParentID(ref Next_SequenceNumber, CurrRow, CurrLevel);

				if (CurrParentID != -1)
					SetTreeProperties(CurrRow, CurrParentID, CurrLevel - 1, -1, CurrParentID);
			}
		}


		/// <summary>
		/// Moves the current row down. It uses the tree rules when ParentID and Level exist, and a
		/// plain sequence-number swap otherwise.
		/// </summary>
		public void MoveRowDown()
		{
			CloseAllVELVETRO();

			if (!EnableTreeMoveDown)
				return;

			// The flat fallback runs only when a sequence-number column exists. It skips the
			// 'default' check, which the tree path does make.
			if (!CheckTreeColumnsExistance())
			{
				if (CheckSequenceNumberExistance())
				MoveRowDownWithoutTree();

				return;
			}

			if (IsRowDefault())
				return;

			MoveRowDownInTree();
		}

		/// <summary>
		/// Swaps sequence numbers between the current row and the one below, then asks
		/// ReorderSequenceNumber to rebuild the order.
		/// </summary>
		public void MoveRowDownWithoutTree()
		{
			if (this.treeGridView1.CurrentCell == null)
				return;

			int CurrRow = this.treeGridView1.CurrentCell.RowIndex;
			int CurrCol = this.treeGridView1.CurrentCell.ColumnIndex;

			// Check permition to change row position
			if(BeforeMoveRow!=null) 
			{
				// Unlike the tree moves, the handler is told the row's target index, CurrRow + 1.
				BeforeMoveRowArgs nte=new BeforeMoveRowArgs(false, CurrRow, CurrRow + 1);
				OnBeforeMoveRow(nte);
				if(nte.Cancel) return;
			}


			int CurrSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells[SequenceNumberFieldName].Value.ToString());

			// On the last row nothing is swapped, but the current cell is still moved below.
			if (CurrRow < this.treeGridView1.Rows.Count - 1)
			{
				int i = CurrRow + 1;
				int NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());

				// Grid row indexes are used directly as SourceDataTable row indexes, so the grid
				// must list rows in table order. Example: sequence values 3 and 4 become 4 and 3.
				SourceDataTable.Rows[CurrRow][SequenceNumberFieldName] = NextSequenceNumber;

				SourceDataTable.Rows[i][SequenceNumberFieldName] = CurrSequenceNumber;
				int CurrIncrement = -1;

				// AutoIncrementField of -1 means there is no key column, and ReorderSequenceNumber
				// then receives -1.
				if (AutoIncrementField != -1)
				{
					CurrIncrement = MyGalmeBex.GetIntValue(SourceDataTable.Rows[CurrRow][AutoIncrementField].ToString());
				}

				ReorderSequenceNumber(CurrIncrement);
			}

			// Moves the selection after the row so repeated presses keep moving the same record.
			SetCurrentCell(CurrCol, CurrRow + 1);
		}

		/// <summary>
		/// There is no null check on CurrentCell here; callers are expected to have passed
		/// CheckTreeColumnsExistance first.
		/// </summary>
		public void MoveRowDownInTree()
		{
			int CurrRow = this.treeGridView1.CurrentCell.RowIndex;

			// Check permition to change row position
			if(BeforeMoveRow!=null) 
			{
				BeforeMoveRowArgs nte=new BeforeMoveRowArgs(false, CurrRow, CurrRow + 1);
				OnBeforeMoveRow(nte);
				if(nte.Cancel) return;
			}


            int CurrLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells["Level"].Value.ToString());
            int CurrSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells[SequenceNumberFieldName].Value.ToString());

			if (CurrRow < this.treeGridView1.Rows.Count - 1)
			{
				int i = CurrRow + 1;

				int NextLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["Level"].Value.ToString());
				int NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());

				// Next row is a sibling. If it has children, the current row becomes its first
				// child one level deeper, and the sibling takes the sequence number of its first
				// child. Otherwise the two swap sequence numbers.
				if (CurrLevel == NextLevel)
				{
					// GetSonParentID looks only at the single row after the sibling. When that row
					// is deeper, it returns that row's ParentID and replaces NextSequenceNumber
					// with that row's sequence value.
					int NextParentID = GetSonParentID(ref NextSequenceNumber, i, NextLevel);

					if (NextParentID != -1)
						SetTreeProperties(CurrRow, NextParentID, CurrLevel + 1, CurrSequenceNumber, i, -1, -1, NextSequenceNumber);
					else
						SetTreeProperties(CurrRow, -1, -1, NextSequenceNumber, i, -1, -1, CurrSequenceNumber);
				}
				else if (CurrLevel > NextLevel)
				{
					int NextParentID = GetAncestryParentID(ref NextSequenceNumber, CurrRow, CurrLevel);

					if (NextParentID != -1)
						SetTreeProperties(CurrRow, NextParentID, CurrLevel - 1, -1, NextParentID);
				}
				else if (CurrLevel < NextLevel)
				{
					i = GetSameLevelProgeny(ref NextSequenceNumber, CurrRow, CurrLevel);

					if (i != -1)
					{
						int NextParentID = GetSonParentID(ref NextSequenceNumber, i, CurrLevel);

						if (NextParentID != -1)
							SetTreeProperties(CurrRow, NextParentID, CurrLevel + 1, CurrSequenceNumber, i, -1, -1, NextSequenceNumber);
						else
							SetTreeProperties(CurrRow, -1, -1, NextSequenceNumber, i, -1, -1, CurrSequenceNumber);

						// Returning here keeps the outdent below from running after a successful
						// sibling move.
						return;
					}

					// No later sibling exists inside the parent, so the row moves down by leaving
					// its parent.
					int NextParentID1 = GetAncestryParentID(ref NextSequenceNumber, CurrRow, CurrLevel);
					if (NextParentID1 != -1)
						SetTreeProperties(CurrRow, NextParentID1, CurrLevel - 1);
				}
			}
			else if (CurrRow == this.treeGridView1.Rows.Count - 1)
			{
				int Next_SequenceNumber = CurrSequenceNumber;

				int NextParentID = GetAncestryParentID(ref Next_SequenceNumber, CurrRow, CurrLevel);

				if (NextParentID != -1)
					SetTreeProperties(CurrRow, NextParentID, CurrLevel - 1, -1, NextParentID);
			}
		}

		/// <summary>
		/// Returns true, after telling the user, when the current row is marked as default and must
		/// not be moved.
		/// </summary>
		private bool IsRowDefault()
		{
            // With EnableProgramming set, default rows may move.
            if (MyGalmeBex.EnableProgramming)
                return false;

            // Two spellings of the marker column are accepted; if neither exists, no row counts as
            // default.
            string FieldName = "IsDefault";
			if (!MyVELVETRO_Tools.IsColumnExists(this.treeGridView1, FieldName))
			{
				FieldName = "Is default";
				if (!MyVELVETRO_Tools.IsColumnExists(this.treeGridView1, FieldName))
					return false;
			}

			// The current row's marker is parsed as a boolean; false lets the move go on.
			if (!MyGalmeBex.GetBooleanValue(this.treeGridView1.Rows[this.treeGridView1.CurrentCell.RowIndex].Cells[FieldName].Value.ToString()))
				return false;

			// Title and text go through TranslateString so the warning appears in the interface
			// language.
			System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("Row is marked as 'default'.", MyDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Movement Prohibition!", MyDORVOTRO_Interface, "VELVETRO"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

			return true;
		}

        /// <summary>
        /// Moves the current row up: a sequence swap without tree columns, the tree rules
        /// otherwise.
        /// </summary>
        public void MoveRowUp()
		{
			CloseAllVELVETRO();

			if (!EnableTreeMoveUp)
				return;

			if (!CheckTreeColumnsExistance())
			{
				if (CheckSequenceNumberExistance())
				MoveRowUpWithoutTree();

				return;
			}

			if (IsRowDefault())
				return;

			MoveRowUpInTree();

			// After a tree move the selection is put back on column CurrColumn in the current row.
			// Any exception from that is swallowed, so the completed move is not undone by a
			// failed reselect.
			try
			{

				this.treeGridView1.CurrentCell = this.treeGridView1[CurrColumn, this.treeGridView1.CurrentCell.RowIndex];
			}
			catch
			{
			}
		}

		/// <summary>
		/// Mirror of MoveRowDownWithoutTree: it swaps sequence numbers with the row above, using
		/// the same grid-index-equals-table-index assumption.
		/// </summary>
		public void MoveRowUpWithoutTree()
		{
			if (this.treeGridView1.CurrentCell == null)
				return;

			int CurrRow = this.treeGridView1.CurrentCell.RowIndex;
			int CurrCol = this.treeGridView1.CurrentCell.ColumnIndex;

			// Check permition to change row position
			if(BeforeMoveRow!=null) 
			{
				BeforeMoveRowArgs nte=new BeforeMoveRowArgs(false, CurrRow, CurrRow - 1);
				OnBeforeMoveRow(nte);
				if(nte.Cancel) return;
			}

			
			int CurrSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells[SequenceNumberFieldName].Value.ToString());
			
			// Row 0 has nothing above it, so no swap is made, but the selection target is still
			// computed as CurrRow - 1.
			if (CurrRow > 0)
			{
				int i = CurrRow - 1;
				int NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());
				
				SourceDataTable.Rows[CurrRow][SequenceNumberFieldName] = NextSequenceNumber;
				SourceDataTable.Rows[i][SequenceNumberFieldName] = CurrSequenceNumber;
				int CurrIncrement = -1;
				
				if (AutoIncrementField != -1)
				{
					CurrIncrement = MyGalmeBex.GetIntValue(SourceDataTable.Rows[CurrRow][AutoIncrementField].ToString());
				}
				
				ReorderSequenceNumber(CurrIncrement);
			}
			
			SetCurrentCell(CurrCol, CurrRow - 1);

            // Focus goes back to the grid so keyboard input keeps working on it after a menu or
            // toolbar click.
            this.ActiveControl = this.treeGridView1;
        }

        /// <summary>
        /// Chooses the move from how the row above relates to the current row.
        /// </summary>
        public void MoveRowUpInTree()
        {
            int CurrRow = this.treeGridView1.CurrentCell.RowIndex;

            // Check permition to change row position
            if (BeforeMoveRow != null)
            {
                BeforeMoveRowArgs nte = new BeforeMoveRowArgs(false, CurrRow, CurrRow - 1);
                OnBeforeMoveRow(nte);
                if (nte.Cancel) return;
            }


            MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells["ParentID"].Value.ToString());
            int CurrLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells["Level"].Value.ToString());
            int CurrSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[CurrRow].Cells[SequenceNumberFieldName].Value.ToString());

            if (CurrRow > 0)
            {
                int i = CurrRow - 1;
                int NextParentID = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["ParentID"].Value.ToString());
                int NextLevel = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["Level"].Value.ToString());
                int NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());

                // Siblings simply swap sequence numbers.
                if (CurrLevel == NextLevel)
                {
                    SetTreeProperties(CurrRow, -1, -1, NextSequenceNumber, i, -1, -1, CurrSequenceNumber);
                }
                else if (CurrLevel > NextLevel)
                {
                    SetTreeProperties(CurrRow, NextParentID, CurrLevel - 1, NextSequenceNumber, i, -1, -1, CurrSequenceNumber);
                }
                else if (CurrLevel < NextLevel)
                {
                    int CurrParentID = GetPrevSameLevelParentID(CurrRow, CurrLevel + 1);
                    SetTreeProperties(CurrRow, CurrParentID, CurrLevel + 1);
                }
            }
        }
		#endregion

		#region TreeGrid support functions

		/// <summary>
		/// Accepts "SequenceNumber" or "Sequence number". When only the second exists,
		/// SequenceNumberFieldName is switched to it as a side effect; when the first exists, the
		/// field name is left as it was.
		/// </summary>
		private bool CheckSequenceNumberExistance()
		{
			if (!MyGalmeBex.CheckColumnExistanceInDataTable(SourceDataTable, "SequenceNumber"))
			{
				if (!MyGalmeBex.CheckColumnExistanceInDataTable(SourceDataTable, "Sequence number"))
				{
					return false;
				}
				else
				{
					SequenceNumberFieldName = "Sequence number";
				}
			}
			return true;
		}

		/// <summary>
		/// Requires a current cell plus sequence, ParentID and Level columns in SourceDataTable.
		/// The grid's cells are later read by the same names, so the grid is expected to show those
		/// columns.
		/// </summary>
		private bool CheckTreeColumnsExistance()
		{
			if (this.treeGridView1.CurrentCell == null)
				return false;

			if (!CheckSequenceNumberExistance())
				return false;

			if (!MyGalmeBex.CheckColumnExistanceInDataTable(SourceDataTable, "ParentID"))
				return false;

			if (!MyGalmeBex.CheckColumnExistanceInDataTable(SourceDataTable, "Level"))
				return false;

			return true;
		}

		/// <summary>
		/// Each argument of -1 means leave that value unchanged, so -1 can never be written as a
		/// real ParentID, level or sequence. Grid rows are mapped to table rows with GetTableIndex.
		/// Example: (CurrRow 4, CurrParentID 7, CurrLevel 2) writes ParentID 7 and Level 2 and
		/// leaves everything else.
		/// </summary>
		private void SetTreeProperties(int CurrRow = -1, int CurrParentID = -1, int CurrLevel = -1, int CurrSequenceNumber = -1,int NextRow = -1, int NextParentID = -1, int NextLevel = -1, int NextSequenceNumber = -1)
		{
			Int32 CurrRowIndex = -1, NextRowIndex = -1;
			bool NeedToReorder = false;

			if (CurrRow != -1)
			{
				// A grid row with no table match (-1) gets no writes.
				CurrRowIndex = GetTableIndex(CurrRow);
				if (CurrRowIndex != -1)
				{
					if (CurrParentID != -1)
					{
						SourceDataTable.Rows[CurrRowIndex]["ParentID"] = CurrParentID;
						NeedToReorder = true;
					}
					if (CurrLevel != -1)
					{
						SourceDataTable.Rows[CurrRowIndex]["Level"] = CurrLevel;
						NeedToReorder = true;
					}
					if (CurrSequenceNumber != -1)
					{
						SourceDataTable.Rows[CurrRowIndex][SequenceNumberFieldName] = CurrSequenceNumber;
						NeedToReorder = true;
					}
				}
			}
			if (NextRow != -1)
			{
				NextRowIndex = GetTableIndex(NextRow);
				if (NextRowIndex != -1)
				{
					if (NextParentID != -1)
					{
						SourceDataTable.Rows[NextRowIndex]["ParentID"] = NextParentID;
						NeedToReorder = true;
					}

					if (NextLevel != -1)
					{
						SourceDataTable.Rows[NextRowIndex]["Level"] = NextLevel;
						NeedToReorder = true;
					}

					if (NextSequenceNumber != -1)
					{
						SourceDataTable.Rows[NextRowIndex][SequenceNumberFieldName] = NextSequenceNumber;
						NeedToReorder = true;
					}
				}
			}

			// Reordering runs only when something was written, and it is keyed by the current
			// row's auto-increment value.
			if (NeedToReorder)
			{
				int CurrIncrement = MyGalmeBex.GetIntValue(SourceDataTable.Rows[CurrRowIndex][AutoIncrementField].ToString());
				ReorderSequenceNumber(CurrIncrement);
			}
		}

		/// <summary>
		/// Returns the ParentID of the row directly after NextRow when that row is deeper, meaning
		/// NextRow has children. In that case the row's sequence number goes into
		/// NextSequenceNumber. Otherwise it returns -1 and leaves NextSequenceNumber alone.
		/// </summary>
		private int GetSonParentID(ref int NextSequenceNumber, int NextRow, int NextLevel)
		{
			if (NextRow + 1 < this.treeGridView1.Rows.Count)
			{
				int Level = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[NextRow + 1].Cells["Level"].Value.ToString());

				if (Level > NextLevel)
				{
					NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[NextRow + 1].Cells[SequenceNumberFieldName].Value.ToString());
					return MyGalmeBex.GetIntValue(this.treeGridView1.Rows[NextRow + 1].Cells["ParentID"].Value.ToString());
				}
			}

			return -1;
		}

		/// <summary>
		/// Walks upward to the nearest row shallower than CurrLevel, the current row's parent in
		/// tree order. It returns that row's ParentID and stores its sequence number in
		/// NextSequenceNumber, or returns -1 if none is found.
		/// </summary>
		private int GetAncestryParentID(ref int NextSequenceNumber, int CurrRow, int CurrLevel = -1)
		{
			if (CurrRow > 0)
			{
				// The scan starts at CurrRow, whose own level equals CurrLevel, so the first row
				// that can match is the one above; row 0 is included.
				for(int i = CurrRow; i >= 0; i--)
				{
					int Level = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["Level"].Value.ToString());
					if (Level < CurrLevel)
					{
						NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());
						return MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["ParentID"].Value.ToString());
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the ParentID of the nearest row at or above CurrRow with the given level. The
		/// loop stops before row 0, so row 0 is never matched.
		/// </summary>
		private int GetPrevSameLevelParentID(int CurrRow, int CurrLevel = -1)
		{
			if (CurrRow > 0)
			{
				for(int i = CurrRow; i > 0; i--)
				{
					int Level = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["Level"].Value.ToString());

					if (Level == CurrLevel)
						return MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["ParentID"].Value.ToString());

				}
			}

			return -1;
		}

		/// <summary>
		/// Scans downward past deeper descendants for the next row at CurrLevel. It returns that
		/// row's index and stores its sequence number in NextSequenceNumber.
		/// </summary>
		private int GetSameLevelProgeny(ref int NextSequenceNumber, int CurrRow, int CurrLevel = -1)
		{
			if (CurrRow >= 0)
			{
				for(int i = CurrRow + 1; i < this.treeGridView1.Rows.Count; i++)
				{
					int Level = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells["Level"].Value.ToString());

					if (Level == CurrLevel)
					{
						NextSequenceNumber = MyGalmeBex.GetIntValue(this.treeGridView1.Rows[i].Cells[SequenceNumberFieldName].Value.ToString());
						return i;
					}
					else if (CurrLevel > Level)
					{
                        return -1;
                    }

				}
			}

			return -1;
		}
		#endregion

	}
}
