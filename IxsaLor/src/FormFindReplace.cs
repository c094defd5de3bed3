/*
 * Runs a find-and-replace dialog over a DataGridView. A search walks cells from just after the
 * current cell, wraps once to the top, and stops when it gets back to where the search began. The
 * column combo's Tag holds either a column Name or the fixed marker "-- All column --", and the
 * search and replace-all routines branch on it. Each Find next paints every match orange and
 * raises MacroFind with the matched row numbers, while the replacing itself is left to handlers of
 * MacroFindReplace. Search and replace texts are added to two DataTables the caller passes in, so
 * the history outlives the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using OA_BusinessObject;
using VELVETRO;

namespace IxsaLor
{
	#region Public Events for Macros //---------------------------------------------------------------------------------
	//Define an event signature
	public delegate void MacroFindReplaceEventHandler(object sender, MacroFindReplaceArgs e);

	//Define an event argument class
	public class MacroFindReplaceArgs : EventArgs
	{
		public int RowIndex;
		public int ColIndex;
		public string FinedWhat;
		public string ReplaceWith;
		public bool ContextSearch;
		public bool Replce_All;

		/// <summary>
		/// Takes the row before the column, the reverse of MacroFindArgs; the replace-all path
		/// passes -1 for RowIndex, and for ColIndex too, to mean every row or every column.
		/// </summary>
		public MacroFindReplaceArgs(int ARowIndex, int AColIndex, string AFinedWhat, string AReplaceWith, bool AReplce_All, bool AContextSearch)
		{
			RowIndex = ARowIndex;
			ColIndex = AColIndex;
			FinedWhat = AFinedWhat;
			ContextSearch = AContextSearch;
			Replce_All = AReplce_All;
			ReplaceWith = AReplaceWith;
		}
	}
	// ---------------------

	//Define an event signature
	public delegate void MacroFindEventHandler(object sender, MacroFindArgs e);

	//Define an event argument class
	public class MacroFindArgs : EventArgs
	{
		public List<int> ListFindBookmark;
		public int RowIndex;
		public int ColIndex;
		public string FinedWhat;
		public bool ContextSearch;
		public bool ResetSearch;
		/// <summary>
		/// Column comes before row here. ResetSearch is true when the text, column or mode changed
		/// or the highlights were just cleared. ListFindBookmark is the row list built by the
		/// latest highlight pass.
		/// </summary>
		public MacroFindArgs(int AColIndex, int ARowIndex, string AFinedWhat, bool AContextSearch, bool AResetSearch, List<int> pListFindBookmark)
		{
			ColIndex = AColIndex;
			RowIndex = ARowIndex;
			FinedWhat = AFinedWhat;
			ContextSearch = AContextSearch;
			ResetSearch = AResetSearch;
			ListFindBookmark = pListFindBookmark;
		}
	}

	//---------------------------
	#endregion

	public class FormFindReplace : Form
	{
		#region Public Events ---------------------------------------------------------------------
		//Declare the event using MacroFindReplaceEventHandler
		public event MacroFindReplaceEventHandler MacroFindReplace;

		//Wrap the event in a protected virtual method
		//to enable derived classes to raise the event.
		protected virtual void OnMacroFindReplace(MacroFindReplaceArgs e)
		{
			//Raise the event by using the () operator.
			MacroFindReplace(this, e);
		}

		//Declare the event using MacroFindEventHandler
		public event MacroFindEventHandler MacroFind;

		//Wrap the event in a protected virtual method
		//to enable derived classes to raise the event.
		protected virtual void OnMacroFind(MacroFindArgs e)
		{
			//Raise the event by using the () operator.
			MacroFind(this, e);
		}
		#endregion
		#region Public Properties and Field -------------------------------------------------------
		/// <summary>
		/// Copy of the search text, updated on each text change once construction is done.
		/// </summary>
		public string FinedWhat;
		#endregion
		#region Private Attribute -----------------------------------------------------------------
		/// <summary>
		/// Together with PrevFinedWhat and PrevcomboBoxColumnsTagToString, holds the settings of
		/// the last Find next, so an unchanged repeat keeps the highlights instead of clearing
		/// them.
		/// </summary>
		private bool PrevContextSearch;
		public bool ContextSearch;
		/// <summary>
		/// Where the current pass began; once the search has wrapped to the top, reaching this row
		/// (and in all-columns mode this column) ends it.
		/// </summary>
		private int StartSerchRow;
		private int StartSerchCol;
		/// <summary>
		/// True after the search has wrapped once to row 0, so a second miss ends the search
		/// instead of wrapping again.
		/// </summary>
		private bool GotoStart;
		/// <summary>
		/// Cursor for the next search: in single-column mode the row to start at, in all-columns
		/// mode the row and the column to resume from within that row.
		/// </summary>
		private int QuickSirchedRow;
		private int QuickSirchedCol;
		DataGridView _dataGridView;
		private DataTable _FindDataTable;
		private DataTable _ReplaceDataTable;
		private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
		private RichTextBox lRichTextBox;
		private int lFindStartFrom;
		string AllCols;
		string PrevFinedWhat = "";
		string PrevcomboBoxColumnsTagToString = "";
		/// <summary>
		/// Stays false while the constructor fills the combos and sets their text, so TextChanged
		/// does not move the start point during setup.
		/// </summary>
		bool formalreadyActivated;
		/// <summary>
		/// Set when any cell was painted, letting ClearColor skip the full grid walk when nothing
		/// is highlighted.
		/// </summary>
		bool ColorHasBeenSet;
		private VELVETRO.VELVETRO_Tools MyTools = new VELVETRO.VELVETRO_Tools();
		/// <summary>
		/// Row numbers of matches from the last highlight pass, handed to MacroFind subscribers; it
		/// is replaced rather than cleared, so a list already handed out keeps its contents.
		/// </summary>
		List<int> listFindBookmark = new List<int>();
		#endregion
		#region Controls --------------------------------------------------------------------------
		private IContainer components;
		private Label label1;
		private ComboBox comboBoxFinedWhat;
		private ComboBox comboBoxColumns;
		private Label label2;
		private Button buttonOK;
		private Button buttonClose;
		private Label labelNoMoreResult;
		private CheckBox checkBoxContextSearch;
		private CheckBox checkBoxReplace;
		private ComboBox comboBoxRaplaceWith;
		private Button buttonReplaceAll;
		private Button buttonReplace;
		private ToolTip toolTip1;
		#endregion
		#region FormFind --------------------------------------------------------------------------
		public FormFindReplace
			(
				DataGridView dataGridView, 
				ref DataTable pOldFindDataTable, 
				ref DataTable pReplaceDataTable, 
				OA_InterfaceOptions.ORIS_Interface pORIS_Interface, 
				string pFinedWhat, 
				string pReplaceWith)
		{
			// Translation runs before the combos are filled because FillColumnCombo labels its
			// first item with the translated AllCols text. The tables are kept by reference, so
			// rows added later land in the caller's tables.
			MyORIS_Interface = pORIS_Interface;
			InitializeComponent();
			this.ShowInTaskbar = false;
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonClose;
			_dataGridView = dataGridView;
			_FindDataTable = pOldFindDataTable;
			_ReplaceDataTable = pReplaceDataTable;
			TranslateWords();
			FillColumnCombo();
			FillFinedWhatCombo();
			FillReplaceWithCombo();
			this.comboBoxFinedWhat.Text = pFinedWhat;
			this.comboBoxRaplaceWith.Text = pReplaceWith;
			formalreadyActivated = true;
		    
		}

		private void buttonClose_Click_1(object sender, EventArgs e)
		{
			Close();
		}

		private void comboBoxColumns_SelectionChangeCommitted(object sender, EventArgs e)
		{
			SetStartSerch();
			// Item 0 is the all-columns entry; every other item carries the grid column Name as
			// its Tag, which the search code uses to index cells.
			if (comboBoxColumns.SelectedIndex > 0)
			{
				string Tag = (comboBoxColumns.Items[comboBoxColumns.SelectedIndex] as ComboItem).Tag;
				comboBoxColumns.Tag = Tag;
				// Moves the current cell into the chosen column on the same row, so a later
				// single-column hit leaves the cursor in this column.
				if (_dataGridView.Columns[Tag].Visible.ToString() == "True")
					_dataGridView.CurrentCell = _dataGridView[Tag, _dataGridView.CurrentCell.RowIndex];
			}
			else
			{
				comboBoxColumns.Tag = "-- All column --";
			}
			comboBoxFinedWhat.Select();
		}

		private void buttonOK_Click_1(object sender, EventArgs e)
		{
			// With no rows the column combo was never filled, so its Tag is null and nothing runs.
			if (comboBoxColumns.Tag == null)
				return;
			// A search counts as new when the text, the column or the context mode differs from
			// the last Find next; only then are old highlights cleared, and the same flag tells
			// MacroFind subscribers.
			bool pResetSearch = true;
			if(PrevFinedWhat == comboBoxFinedWhat.Text 
				&& PrevcomboBoxColumnsTagToString == comboBoxColumns.Tag.ToString() 
				&& PrevContextSearch == checkBoxContextSearch.Checked)
				pResetSearch = false;
			PrevFinedWhat = comboBoxFinedWhat.Text;
			PrevcomboBoxColumnsTagToString = comboBoxColumns.Tag.ToString();
			PrevContextSearch = checkBoxContextSearch.Checked;
			//-
			if (pResetSearch)
				ClearColor();
			// Moves the current cell to the next match first, then repaints every match; the event
			// carries whatever cell the search ended on, which is unchanged on a miss.
			searchForQuickSerch();
			FindAllResultsForScrollBarColoring();
			MacroFindArgs eventargs = new MacroFindArgs(_dataGridView.CurrentCell.ColumnIndex, _dataGridView.CurrentCell.RowIndex, comboBoxFinedWhat.Text, checkBoxContextSearch.Checked, pResetSearch, listFindBookmark);
			//RaiseEvent
			OnMacroFind(eventargs);
		}

		private void comboBoxFinedWhat_TextChanged(object sender, EventArgs e)
		{
			if (!formalreadyActivated)
				return;
			// Any edit to the search text restarts the wrap bookkeeping from the row after the
			// current cell.
			FinedWhat = comboBoxFinedWhat.Text;
			SetStartSerch();
		}
		#endregion
		#region FormFind Function -----------------------------------------------------------------
		private void FillColumnCombo()
		{
			if (_dataGridView.Rows.Count == 0)
				return;
			// The shown text may be translated, but the Tag is the fixed marker that the search
			// code compares against.
			comboBoxColumns.Items.Add(new ComboItem(AllCols, "-- All column --"));
			// The outer loop walks display positions and the inner loop picks the column shown
			// there, so the list follows on-screen order rather than column index; hidden and
			// image columns are left out.
			for (int Index2 = 0; Index2 < _dataGridView.ColumnCount; Index2++)
				for (int Index = 0; Index < _dataGridView.ColumnCount; Index++)
					if (_dataGridView.Columns[Index].DisplayIndex == Index2
							&& _dataGridView.Columns[Index].Visible
							&& _dataGridView.Columns[Index].GetType() != typeof(DataGridViewImageColumn))
						comboBoxColumns.Items.Add(new ComboItem(_dataGridView.Columns[Index].HeaderText, _dataGridView.Columns[Index].Name));
			comboBoxColumns.Text = comboBoxColumns.Items[0].ToString();
			comboBoxColumns.Tag = "-- All column --";
		}

		private void TranslateWords()
		{
			System.Resources.ResourceManager TranslationsRM = MyTools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);
			if (TranslationsRM == null)
				return;
			try
			{
				AllCols = TranslationsRM.GetString("-- All column --");
			}
			catch
			{
			}
			// Falls back to the English marker when the resource lookup throws or returns null.
			if (AllCols == null)
				AllCols = "-- All column --";
		}

		private void FillFinedWhatCombo()
		{
			if (MyORIS_Interface == null)
				return;
			try
			{
				// Restores the saved context-search choice; setting Checked fires CheckedChanged,
				// which copies it into ContextSearch. A value that does not parse as a bool is
				// ignored.
				checkBoxContextSearch.Checked = bool.Parse(MyTools.GetSetting("CurrentFind", "ContextSearch", "true", MyORIS_Interface, true));
			}
			catch
			{
			}
			// fill with in memory table 
			for (int i = 0; i < _FindDataTable.Rows.Count; i++)
				comboBoxFinedWhat.Items.Add(_FindDataTable.Rows[i][0]);
		}
		/// <summary>
		/// Stores the search text in the history table and the combo unless an equal string
		/// (case-sensitive string.Compare) is already there. The table gets its single string
		/// column on first use. Unlike the replace history, an empty text is stored too.
		/// </summary>
		private void AddTo_DataTable(string FinedWhat)
		{
			if (_FindDataTable.Columns.Count == 0)
				_FindDataTable.Columns.Add("SaveFinedValue", System.Type.GetType("System.String"));
			for (int i = 0; i < _FindDataTable.Rows.Count; i++)
				if (string.Compare(FinedWhat, _FindDataTable.Rows[i][0].ToString()) == 0)
					return;// dublicate
			_FindDataTable.Rows.Add(new object[] { FinedWhat });
			comboBoxFinedWhat.Items.Add(FinedWhat);
		}

		private void FillReplaceWithCombo()
		{
			if (MyORIS_Interface == null)
				return;
			// fill with in memory table 
			for (int i = 0; i < _ReplaceDataTable.Rows.Count; i++)
				comboBoxRaplaceWith.Items.Add(_ReplaceDataTable.Rows[i][0]);
		}
		/// <summary>
		/// Works like AddTo_DataTable but for the replace history, except that an empty text is
		/// never stored.
		/// </summary>
		private void AddTo_ReplaceDataTable(string ReplaceWith)
		{
			if (ReplaceWith == "")
				return;
			if (_ReplaceDataTable.Columns.Count == 0)
				_ReplaceDataTable.Columns.Add("SaveFinedValue", System.Type.GetType("System.String"));
			for (int i = 0; i < _ReplaceDataTable.Rows.Count; i++)
				if (string.Compare(ReplaceWith, _ReplaceDataTable.Rows[i][0].ToString()) == 0)
					return;// dublicate
			_ReplaceDataTable.Rows.Add(new object[] { ReplaceWith });
			comboBoxRaplaceWith.Items.Add(ReplaceWith);
		}
		#endregion
		#region QuickSerch Function ---------------------------------------------------------------
		/// <summary>
		/// Searches forward from the cursor. On a miss, and only if it has not already wrapped, it
		/// moves the cursor to row 0, column 0 and searches again up to the start point. GotoStart
		/// is cleared on the final miss so the next Find next may wrap again. Example: start at row
		/// 5 of 10 with no hits after it and a hit at row 2; the second pass returns row 2 with
		/// GotoStart still true.
		/// </summary>
		public bool searchForQuickSerch()
		{
			bool Founded = RealsearchForQuickSerch();
			if (Founded)
				return true;

			if (!GotoStart)//ReStart Serch
			{
				GotoStart = true;
				QuickSirchedRow = 0;
				QuickSirchedCol = 0;
				Founded = RealsearchForQuickSerch();
				if (Founded)
					return true;
			}
			//end if
			GotoStart = false;
			return false;
		}
		bool RealsearchForQuickSerch()
		{
			// The loop runs to Rows.Count inclusive; a row index the grid rejects makes the
			// compare helpers return false, so that last step finds nothing.
			for (int RowNumber = QuickSirchedRow; RowNumber <= _dataGridView.Rows.Count; RowNumber++)
			{
				// Single-column wrap stop: after wrapping, reaching the start row shows the
				// starting-point label and parks the cursor there.
				if (GotoStart && comboBoxColumns.Tag.ToString() != "-- All column --"
						&& RowNumber >= StartSerchRow)
				{
					labelNoMoreResult.Visible = true;
					QuickSirchedRow = StartSerchRow;
					return false;
				}
				int resultRowIndex = MakeSerch(RowNumber);
				if (resultRowIndex >= 0)
				{
					// Keeps the current column and moves to the found row; in all-columns mode
					// MakeSerch has already set the exact cell, so this lands on that same cell.
					_dataGridView.CurrentCell = _dataGridView.Rows[RowNumber].Cells[_dataGridView.CurrentCell.ColumnIndex];
					labelNoMoreResult.Visible = false;
					// Within the search, history is recorded only on a hit.
					AddTo_DataTable(comboBoxFinedWhat.Text);
					AddTo_ReplaceDataTable(comboBoxRaplaceWith.Text);
					return true;
				}
			}//* End For
			return false;
		}
		/// <summary>
		/// Returns the row number on a hit and -1 on a miss, and moves the cursor as a side effect.
		/// </summary>
		int MakeSerch(int RowNumber)
		{
			if (comboBoxColumns.Tag.ToString() != "-- All column --")
			{
				if (RealCompareCellToFiledfValue(RowNumber, comboBoxColumns.Tag.ToString()))
				{
					// Single-column hits advance the cursor to the next row, so the same row is
					// not found again.
					QuickSirchedRow = RowNumber + 1;
					return RowNumber;
				}
			}// End If
			else
			{
				// Resumes at QuickSirchedCol, so a second hit in the same row is found on the next
				// call: a hit at row 3, column 2 leaves the cursor at row 3, column 3.
				for (int ColumnIndex = QuickSirchedCol; ColumnIndex < _dataGridView.ColumnCount; ColumnIndex++)
				{
					// After wrapping, any cell at or past (StartSerchRow, StartSerchCol) ends the
					// search; cells in the start row to the left of the start column are still
					// scanned.
					if (GotoStart && RowNumber >= StartSerchRow)// in same row
					{
						bool startScane = true;
						if (RowNumber == StartSerchRow && ColumnIndex < StartSerchCol)
							startScane = false;
						if (startScane)
						{
							labelNoMoreResult.Visible = true;
							QuickSirchedRow = StartSerchRow;
							QuickSirchedCol = StartSerchCol;
							return -1;
						}
					}
					if (_dataGridView.Columns[ColumnIndex].Visible 
							&& _dataGridView.Columns[ColumnIndex].GetType() != typeof(DataGridViewImageColumn)
							&& RealCompareCellToFiledfValue(RowNumber, ColumnIndex))
					{
						_dataGridView.CurrentCell = _dataGridView[ColumnIndex, RowNumber];
						QuickSirchedRow = RowNumber;
						QuickSirchedCol = ColumnIndex + 1;
						return RowNumber;
					}
				}//* End For
				// The next row is scanned from its first column.
				QuickSirchedCol = 0;
			}
			return -1;
		}
		/// <summary>
		/// Scans every row from the top, regardless of the cursor, and paints each matching visible
		/// cell. In all-columns mode, a row with two matching cells is added to the list twice.
		/// </summary>
		void FindAllResultsForScrollBarColoring()
		{
			listFindBookmark = null;
			listFindBookmark = new List<int>();
			for (int RowNumber = 0; RowNumber <= _dataGridView.Rows.Count; RowNumber++)
			{
				if (comboBoxColumns.Tag.ToString() != "-- All column --")
				{
					if (RealCompareCellToFiledfValue(RowNumber, comboBoxColumns.Tag.ToString()))
					{
						System.Drawing.Color MySave = System.Drawing.Color.FromArgb(246,185,77); //.Orange;
						_dataGridView.Rows[RowNumber].Cells[comboBoxColumns.Tag.ToString()].Style.BackColor = MySave;
						listFindBookmark.Add(RowNumber);
						ColorHasBeenSet = true;
					}
				}
				else
				{
					for (int ColumnIndex = 0; ColumnIndex < _dataGridView.ColumnCount; ColumnIndex++)
					{
						if (_dataGridView.Columns[ColumnIndex].Visible 
								&& _dataGridView.Columns[ColumnIndex].GetType() != typeof(DataGridViewImageColumn) 
								&& RealCompareCellToFiledfValue(RowNumber, ColumnIndex))
						{
							System.Drawing.Color MySave = System.Drawing.Color.FromArgb(246, 185, 77); //.Orange;
							_dataGridView.Rows[RowNumber].Cells[ColumnIndex].Style.BackColor = MySave;
							listFindBookmark.Add(RowNumber);
							ColorHasBeenSet = true;
						}
					}
				}

			}
		}

		/// <summary>
		/// Compares against the cell's FormattedValue, that is, the text shown. Context mode is a
		/// contains test; otherwise the shown text must begin with the search text, so "ab" matches
		/// "abc". Any exception yields false. With an empty search text, both tests succeed for
		/// every cell.
		/// </summary>
		private bool RealCompareCellToFiledfValue(int RowIndex, int ColIndex)
		{ // compare by index
			try
			{
				if (ContextSearch)
				{
					if(_dataGridView.Rows[RowIndex].Cells[ColIndex].FormattedValue.ToString().IndexOf(comboBoxFinedWhat.Text) >= 0)
						return true;
				}
				else
				{
					if (_dataGridView.Rows[RowIndex].Cells[ColIndex].FormattedValue.ToString().Length >= comboBoxFinedWhat.Text.Length 
						&& _dataGridView.Rows[RowIndex].Cells[ColIndex].FormattedValue.ToString().Substring(0, comboBoxFinedWhat.Text.Length) == comboBoxFinedWhat.Text)
						return true;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Unlike the index overload, the non-context test here is exact equality, so in
		/// single-column mode "ab" does not match "abc".
		/// </summary>
		private bool RealCompareCellToFiledfValue(int RowIndex, string ColName)
		{ // compare by name
			try
			{
				if (ContextSearch)
				{
					if(_dataGridView.Rows[RowIndex].Cells[ColName].FormattedValue.ToString().IndexOf(comboBoxFinedWhat.Text) >= 0)
						return true;
				}
				else
				{
					if(_dataGridView.Rows[RowIndex].Cells[ColName].FormattedValue.ToString() == comboBoxFinedWhat.Text)
						return true;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Marks the start point as the row after the current cell; the start column takes whatever
		/// column the cursor held before the cursor is reset to column 0.
		/// </summary>
		private void SetStartSerch()
		{
			if (_dataGridView == null)
				return;
			labelNoMoreResult.Visible = false;
			QuickSirchedRow = _dataGridView.CurrentCell.RowIndex + 1;
			StartSerchRow = QuickSirchedRow;
			StartSerchCol = QuickSirchedCol;
			GotoStart = false;
			QuickSirchedCol = 0;
		}
		/// <summary>
		/// Paints visible non-image cells white rather than back to their earlier colors. It then
		/// empties the bookmark list and raises MacroFind with ResetSearch true, so subscribers
		/// drop old marks.
		/// </summary>
		private void ClearColor()
		{
			if(!ColorHasBeenSet)
				return;
			for (int RowNumber = 0; RowNumber <= _dataGridView.Rows.Count; RowNumber++)
			{
				for (int ColumnIndex = 0; ColumnIndex < _dataGridView.ColumnCount; ColumnIndex++)
				{
					if (_dataGridView.Columns[ColumnIndex].Visible 
						&& _dataGridView.Columns[ColumnIndex].GetType() != typeof(DataGridViewImageColumn))
					{
						try
						{
							_dataGridView.Rows[RowNumber].Cells[ColumnIndex].Style.BackColor = Color.White;
						}
						catch
						{
						}
					}
				}

			}
			listFindBookmark = null;
			listFindBookmark = new List<int>();
			MacroFindArgs eventargs = new MacroFindArgs(_dataGridView.CurrentCell.ColumnIndex, _dataGridView.CurrentCell.RowIndex, comboBoxFinedWhat.Text, checkBoxContextSearch.Checked, true, listFindBookmark);
			//RaiseEvent
			OnMacroFind(eventargs);
			ColorHasBeenSet = false;
		}

		#endregion
		/// <summary>
		/// Highlights are removed before the form goes, then layout and the context-search choice
		/// are saved for FillFinedWhatCombo to read next time.
		/// </summary>
		private void FormFind_FormClosing(object sender, FormClosingEventArgs e)
		{
			ClearColor();
			MyTools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);
			MyTools.SetSetting("CurrentFind", "ContextSearch", checkBoxContextSearch.Checked.ToString(), MyORIS_Interface);
		}

		private void FormFind_Load(object sender, EventArgs e)
		{
			EnableReplces();
			MyTools.SetFormOptionsFromUI(this, this.Name, this.MyORIS_Interface);
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form before the focused control; Alt+R and
		/// Alt+A do nothing while the Replace box is unchecked, because their handlers check it.
		/// </summary>
		private void FormFind_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
				return;
			}
			if (e.KeyCode == Keys.Enter)
				buttonOK_Click_1(this, e);
			if (e.Alt && e.KeyCode == Keys.R)
				buttonReplace_Click(this, e);
			if (e.Alt && e.KeyCode == Keys.A)
				buttonReplaceAll_Click(this, e);
		}

		private void comboBoxFinedWhat_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
				return;
			}
			if (e.KeyCode == Keys.Enter)
				buttonOK_Click_1(this, e);
		}

		private void checkBoxContextSearch_CheckedChanged(object sender, EventArgs e)
		{
			// The compare helpers read this field, not the check box.
			ContextSearch = checkBoxContextSearch.Checked;
		}

		private void checkBoxReplace_CheckedChanged(object sender, EventArgs e)
		{
			EnableReplces();
		}

		private void EnableReplces()
		{
			// Replace controls are usable only while the Replace box is checked.
			comboBoxRaplaceWith.Enabled = checkBoxReplace.Checked;
			buttonReplaceAll.Enabled = checkBoxReplace.Checked;
			buttonReplace.Enabled = checkBoxReplace.Checked;
		}

		private void buttonReplace_Click(object sender, EventArgs e)
		{
			if (!checkBoxReplace.Checked)
				return;
			// Replaces in the current cell, then runs Find next to move on to the next match,
			// which also repaints the highlights.
			RaiseEventReplace(_dataGridView.CurrentCell.ColumnIndex, _dataGridView.CurrentCell.RowIndex, false);
			buttonOK_Click_1(null, null);
		}

		private void RaiseEventReplace(int ColumnIndex, int RowIndex, bool ReplceAll)
		{
			// An empty search text raises nothing.
			if(comboBoxFinedWhat.Text == "")
				return ;
			MacroFindReplaceArgs eventargs = new MacroFindReplaceArgs(RowIndex, ColumnIndex ,comboBoxFinedWhat.Text, comboBoxRaplaceWith.Text, ReplceAll, checkBoxContextSearch.Checked);
			//RaiseEvent
			OnMacroFindReplace(eventargs);
		}

		private void buttonReplaceAll_Click(object pSender, EventArgs e)
		{
			if (!checkBoxReplace.Checked)
				return;
			if (comboBoxColumns.Tag == null)
				return;
			// Looks the column up by a header text equal to the combo's shown text; if several
			// headers match, the last one wins, and if none does, nothing is raised.
			if (comboBoxColumns.Tag.ToString() != "-- All column --")
			{
				int ColIndex = -1;
				for (int i = 0; i < _dataGridView.Columns.Count; i++)
				{
					if (_dataGridView.Columns[i].HeaderText.ToString() == comboBoxColumns.Text)
					{
						ColIndex = i;
					}
				}
				if (ColIndex != -1)
					RaiseEventReplace(ColIndex, -1, true); // replace all in selected column
			}
			else
				RaiseEventReplace(-1, -1, true); // replace all all column
			// History is recorded even when no event was raised.
			AddTo_DataTable(comboBoxFinedWhat.Text);
			AddTo_ReplaceDataTable(comboBoxRaplaceWith.Text);
		}

		private void FormFindReplace_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Nulls only this form's references; the caller's DataTables, with any history rows
			// added, stay usable.
			_FindDataTable = null;
			_ReplaceDataTable = null;
			if(MyTools != null)
				MyTools.Dispose();
		}

		#region Designer --------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container, which owns the tooltip.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; KeyPreview set here lets FormFind_KeyDown see keys first.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormFindReplace));
			this.label1 = new Label();
			this.comboBoxFinedWhat = new ComboBox();
			this.comboBoxColumns = new ComboBox();
			this.label2 = new Label();
			this.buttonOK = new Button();
			this.buttonClose = new Button();
			this.labelNoMoreResult = new Label();
			this.checkBoxContextSearch = new CheckBox();
			this.checkBoxReplace = new CheckBox();
			this.comboBoxRaplaceWith = new ComboBox();
			this.buttonReplaceAll = new Button();
			this.buttonReplace = new Button();
			this.toolTip1 = new ToolTip(this.components);
			this.SuspendLayout();
			// label1
			this.label1.Location = new Point(12, 4);
			this.label1.Margin = new Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(224, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Find what";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// comboBoxFinedWhat
			this.comboBoxFinedWhat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboBoxFinedWhat.FormattingEnabled = true;
			this.comboBoxFinedWhat.Location = new Point(249, 4);
			this.comboBoxFinedWhat.Margin = new Padding(4, 4, 4, 4);
			this.comboBoxFinedWhat.Name = "comboBoxFinedWhat";
			this.comboBoxFinedWhat.Size = new Size(367, 24);
			this.comboBoxFinedWhat.TabIndex = 0;
			this.comboBoxFinedWhat.TextChanged += new EventHandler(this.comboBoxFinedWhat_TextChanged);
			this.comboBoxFinedWhat.KeyDown += new KeyEventHandler(this.comboBoxFinedWhat_KeyDown);
			// comboBoxColumns
			this.comboBoxColumns.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboBoxColumns.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxColumns.FormattingEnabled = true;
			this.comboBoxColumns.Location = new Point(248, 70);
			this.comboBoxColumns.Margin = new Padding(4, 4, 4, 4);
			this.comboBoxColumns.Name = "comboBoxColumns";
			this.comboBoxColumns.Size = new Size(367, 24);
			this.comboBoxColumns.TabIndex = 4;
			this.comboBoxColumns.SelectionChangeCommitted += new EventHandler(this.comboBoxColumns_SelectionChangeCommitted);
			// label2
			this.label2.Location = new Point(11, 74);
			this.label2.Margin = new Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(224, 21);
			this.label2.TabIndex = 3;
			this.label2.Text = "Column";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// buttonOK
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.Location = new Point(364, 161);
			this.buttonOK.Margin = new Padding(4, 4, 4, 4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(155, 31);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "Find next";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click_1);
			// buttonClose
			this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonClose.Location = new Point(517, 161);
			this.buttonClose.Margin = new Padding(4, 4, 4, 4);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(103, 31);
			this.buttonClose.TabIndex = 9;
			this.buttonClose.Text = "&Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new EventHandler(this.buttonClose_Click_1);
			// labelNoMoreResult
			this.labelNoMoreResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.labelNoMoreResult.ForeColor = Color.Navy;
			this.labelNoMoreResult.Location = new Point(5, 125);
			this.labelNoMoreResult.Margin = new Padding(4, 0, 4, 0);
			this.labelNoMoreResult.Name = "labelNoMoreResult";
			this.labelNoMoreResult.Size = new Size(552, 32);
			this.labelNoMoreResult.TabIndex = 6;
			this.labelNoMoreResult.Text = "Find reached starting point of the search!";
			this.labelNoMoreResult.TextAlign = ContentAlignment.MiddleCenter;
			this.labelNoMoreResult.Visible = false;
			// checkBoxContextSearch
			this.checkBoxContextSearch.AutoSize = true;
			this.checkBoxContextSearch.Location = new Point(248, 102);
			this.checkBoxContextSearch.Margin = new Padding(4, 4, 4, 4);
			this.checkBoxContextSearch.Name = "checkBoxContextSearch";
			this.checkBoxContextSearch.Size = new Size(124, 21);
			this.checkBoxContextSearch.TabIndex = 5;
			this.checkBoxContextSearch.Text = "Context search";
			this.checkBoxContextSearch.UseVisualStyleBackColor = true;
			this.checkBoxContextSearch.CheckedChanged += new EventHandler(this.checkBoxContextSearch_CheckedChanged);
			// checkBoxReplace
			this.checkBoxReplace.CheckAlign = ContentAlignment.MiddleRight;
			this.checkBoxReplace.Location = new Point(12, 36);
			this.checkBoxReplace.Margin = new Padding(4, 4, 4, 4);
			this.checkBoxReplace.Name = "checkBoxReplace";
			this.checkBoxReplace.Size = new Size(224, 30);
			this.checkBoxReplace.TabIndex = 1;
			this.checkBoxReplace.Text = "Replace with";
			this.checkBoxReplace.TextAlign = ContentAlignment.MiddleRight;
			this.checkBoxReplace.UseVisualStyleBackColor = true;
			this.checkBoxReplace.CheckedChanged += new EventHandler(this.checkBoxReplace_CheckedChanged);
			// comboBoxRaplaceWith
			this.comboBoxRaplaceWith.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboBoxRaplaceWith.FormattingEnabled = true;
			this.comboBoxRaplaceWith.Location = new Point(249, 37);
			this.comboBoxRaplaceWith.Margin = new Padding(4, 4, 4, 4);
			this.comboBoxRaplaceWith.Name = "comboBoxRaplaceWith";
			this.comboBoxRaplaceWith.Size = new Size(367, 24);
			this.comboBoxRaplaceWith.TabIndex = 2;
			// buttonReplaceAll
			this.buttonReplaceAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonReplaceAll.Location = new Point(1, 161);
			this.buttonReplaceAll.Margin = new Padding(4, 4, 4, 4);
			this.buttonReplaceAll.Name = "buttonReplaceAll";
			this.buttonReplaceAll.Size = new Size(211, 31);
			this.buttonReplaceAll.TabIndex = 6;
			this.buttonReplaceAll.Text = "Replace all";
			this.toolTip1.SetToolTip(this.buttonReplaceAll, "Replace All find text with another Alt+A");
			this.buttonReplaceAll.UseVisualStyleBackColor = true;
			this.buttonReplaceAll.Click += new EventHandler(this.buttonReplaceAll_Click);
			// buttonReplace
			this.buttonReplace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonReplace.Location = new Point(211, 161);
			this.buttonReplace.Margin = new Padding(4, 4, 4, 4);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new Size(155, 31);
			this.buttonReplace.TabIndex = 7;
			this.buttonReplace.Text = "Replace";
			this.toolTip1.SetToolTip(this.buttonReplace, "Replace find text with another Alt+R");
			this.buttonReplace.UseVisualStyleBackColor = true;
			this.buttonReplace.Click += new EventHandler(this.buttonReplace_Click);
			// FormFindReplace
			this.AutoScaleDimensions = new SizeF(8F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ClientSize = new Size(621, 198);
			this.Controls.Add(this.buttonReplace);
			this.Controls.Add(this.buttonReplaceAll);
			this.Controls.Add(this.comboBoxRaplaceWith);
			this.Controls.Add(this.checkBoxReplace);
			this.Controls.Add(this.checkBoxContextSearch);
			this.Controls.Add(this.labelNoMoreResult);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxColumns);
			this.Controls.Add(this.comboBoxFinedWhat);
			this.Controls.Add(this.label1);
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.KeyPreview = true;
			this.Margin = new Padding(4, 4, 4, 4);
			this.MaximizeBox = false;
			this.MaximumSize = new Size(133326, 250);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(637, 227);
			this.Name = "FormFindReplace";
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Find";
			this.FormClosing += new FormClosingEventHandler(this.FormFind_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.FormFindReplace_FormClosed);
			this.Load += new EventHandler(this.FormFind_Load);
			this.KeyDown += new KeyEventHandler(this.FormFind_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
