/*
 * Shows a list of error records in a top-most grid window. It translates each record's description
 * and comment, and colours descriptions by error type. One constructor takes its rows from a
 * database object, and the other builds a one-row table with the same ten columns from loose
 * values. Both constructors set DLL_Name, then call InitializeComponent and init, which read the
 * date formats, style and bind the grid, and translate the rows. Closing saves the grid style and
 * form options, disposes the tools and grid, and ends the application if any row has error number
 * 51352.
 */
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;
using System;
using System.Data;
using System.Reflection;
using System.Drawing;

namespace VELVETRO
{

	public class FormErrorMessage : System.Windows.Forms.Form
	{
		#region Designer
		private System.ComponentModel.IContainer components;
		private DataTreeGridView dataTreeGridView1;
		private System.Windows.Forms.Button buttonClose;

		#endregion

		#region Members
		private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
		private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
		/// <summary>
		/// The first constructor replaces this empty table, while the second adds its columns and a
		/// row to this instance.
		/// </summary>
		private System.Data.DataTable ErrorDataTable = new DataTable();
		/// <summary>
		/// Holds the text before the first comma of pDLL_Name and is the fallback resource name in
		/// TranslateComplexString.
		/// </summary>
		private string DLL_Name;
		private string DateTimeFormat;
		private string DateFormat;        
		#endregion

		public FormErrorMessage(OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, DataBase pActiveDatabase, string pDLL_Name = "", bool ShowModal = true)
		{
			Cursor.Current = Cursors.WaitCursor;

			// For "Abc, Culture=neutral" this gives "Abc". With no comma the whole string is kept,
			// so an empty argument stays empty. pDLL_Name must not be null.
			DLL_Name = pDLL_Name.Substring(0, pDLL_Name.IndexOf(",") > -1 ? pDLL_Name.IndexOf(",") : pDLL_Name.Length);
			this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

			// When modal, the form binds the database's own table. Otherwise the copy is taken
			// before ErrorClear runs, so the form keeps its rows whatever the clear does.
			if (ShowModal)
			{
				ErrorDataTable = pActiveDatabase.ErrorDataTable;
			}
			else
			{
				ErrorDataTable = pActiveDatabase.ErrorDataTable.Copy();
				pActiveDatabase.ErrorClear();
			}

			// This must come before init, because init configures and binds dataTreeGridView1,
			// which is created here.
			InitializeComponent();
			init();
			TopMost = true;
			Cursor.Current = Cursors.Default;

		}    

		public FormErrorMessage(OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, int ErrorNumber, string Description, string Comment, string Command, int ErrorType, string Source, string Class, string EntryPoint, string pDLL_Name = "")
		{
			Cursor.Current = Cursors.WaitCursor;

			this.DLL_Name = pDLL_Name.Substring(0, pDLL_Name.IndexOf(",") > -1 ? pDLL_Name.IndexOf(",") : pDLL_Name.Length); 
			this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

			this.ErrorDataTable.Columns.Add("ErrorNumber", typeof(System.Int32));
			this.ErrorDataTable.Columns.Add("Description", typeof(System.String));
			this.ErrorDataTable.Columns.Add("Comment", typeof(System.String));
			this.ErrorDataTable.Columns.Add("Command", typeof(System.String));
			this.ErrorDataTable.Columns.Add("ErrorType", typeof(System.Int32));
			this.ErrorDataTable.Columns.Add("Source", typeof(System.String));
			this.ErrorDataTable.Columns.Add("Class", typeof(System.String));
			this.ErrorDataTable.Columns.Add("EntryPoint", typeof(System.String));
			this.ErrorDataTable.Columns.Add("ResourceDLL_ForTranslation", typeof(System.String));
			this.ErrorDataTable.Columns.Add("ErrorPointer", typeof(System.Int32));
			// Ten values for ten columns: ResourceDLL_ForTranslation stays null and the 0 goes to
			// ErrorPointer.
			this.ErrorDataTable.Rows.Add((object)ErrorNumber, (object)Description, (object)Comment, (object)Command, (object)ErrorType, (object)Source, (object)Class, (object)EntryPoint, (object)DBNull.Value, (object)0);

			this.InitializeComponent();
			this.ShowInTaskbar = false;
			this.init();
			Cursor.Current = Cursors.Default;
		}

		private void init()
		{
			//Init behaviour
			this.dataTreeGridView1.EnableExport = true;
			this.dataTreeGridView1.EnableFined = true;
			this.dataTreeGridView1.EnableStyle = true;
			this.dataTreeGridView1.EnableUpdate = true;

			//Formatierung
			DateTimeFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyDORVOTRO_Interface, true);
			// Both formats are passed to every TranslateString call, so they must be read before
			// TranslateGridCells runs at the end of init.
			DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);

			// The style lists nine of the table's ten columns and hides ErrorType and
			// ErrorPointer. ResourceDLL_ForTranslation has no entry.
			dataTreeGridView1.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><Row AutoSizeRowsMode=\"DisplayedCells\" Height=\"21\" EvenRowBackColor=\"0\" /><RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"ErrorNumber\" Visible=\"True\" DisplayIndex=\"0\" Width=\"50\"></Column><Column Name=\"Description\" Visible=\"True\" Frozen=\"true\" DisplayIndex=\"1\" Width=\"300\"><Grid Alignment=\"NotSet\" WrapMode=\"True\" Format=\"\" StatisticFunction=\"\" NullValue=\"\" /></Column><Column Name=\"Comment\" Visible=\"True\" DisplayIndex=\"2\" Width=\"300\"><Grid Alignment=\"NotSet\" WrapMode=\"True\" Format=\"\" StatisticFunction=\"\" NullValue=\"\" /></Column><Column Name=\"Command\" Visible=\"True\" DisplayIndex=\"3\" Width=\"300\"><Grid Alignment=\"NotSet\" WrapMode=\"false\" Format=\"\" StatisticFunction=\"\" NullValue=\"\" /></Column><Column Name=\"ErrorType\" Visible=\"False\" DisplayIndex=\"4\" Width=\"30\"></Column><Column Name=\"Source\" Visible=\"True\" DisplayIndex=\"5\" Width=\"100\"></Column><Column Name=\"Class\" Visible=\"True\" DisplayIndex=\"6\" Width=\"100\"></Column><Column Name=\"EntryPoint\" Visible=\"True\" DisplayIndex=\"7\" Width=\"100\"></Column><Column Name=\"ErrorPointer\" Visible=\"False\" DisplayIndex=\"8\" Width=\"100\"></Column></ColumnStyle></Style>";

			//Inihalt setzen
			dataTreeGridView1.SetDataSourse(ErrorDataTable, MyDORVOTRO_Interface.InterfaceDBConnection, "", this.Name, MyDORVOTRO_Interface, "", "", null, null, null, "");

			// Form texts are translated with this assembly's full name. Grid cells are translated
			// afterwards, directly in the bound table.
			MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
			TranslateGridCells();

		}

		/// <summary>
		/// Rewrites Description and Comment in place in each row. An exception in one row skips
		/// only the rest of that row.
		/// </summary>
		private void TranslateGridCells()
		{
			string ResourceDLL_ForTranslation = "";

			for (int i = 0; i < ErrorDataTable.Rows.Count; i++)
			{
				try
				{
					// A DBNull value gives "" here, so rows from the second constructor fall back
					// to DLL_Name.
					ResourceDLL_ForTranslation = ErrorDataTable.Rows[i]["ResourceDLL_ForTranslation"].ToString();
					ErrorDataTable.Rows[i]["Description"] = TranslateComplexString(ErrorDataTable.Rows[i]["Description"].ToString(),ResourceDLL_ForTranslation);
					ErrorDataTable.Rows[i]["Comment"] = TranslateComplexString(ErrorDataTable.Rows[i]["Comment"].ToString(), ResourceDLL_ForTranslation);
				}
				catch { }


			}
		}

		/// <summary>
		/// Works out a resource name and translates SourceString with the matching global resource
		/// manager. A name without a dot gets ".Dictionary" appended: "Abc" becomes
		/// "Abc.Dictionary", while "Abc.Res" is kept as is.
		/// </summary>
		private string TranslateComplexString(string SourceString, string ResourceDLL_ForTranslation)
		{
			string ResourceDLL = "";

			if (ResourceDLL_ForTranslation != "")
			{
				ResourceDLL = ResourceDLL_ForTranslation.IndexOf(".") == -1 ? ResourceDLL_ForTranslation + ".Dictionary" : ResourceDLL_ForTranslation;
			}
			else
			{
				ResourceDLL = DLL_Name.IndexOf(".") == -1 ? DLL_Name + ".Dictionary" : DLL_Name;
			}

			// Only the first resource manager whose trimmed BaseName matches (a library's with or
			// without the DORVOTRO_ prefix of its file) is used; with no match the text is returned
			// untranslated.
			for (int i = 0; i < MyDORVOTRO_Interface.GlobalRM.Length; i++)
			{
				if (MyDORVOTRO_Interface.GlobalRM[i].BaseName.ToString().Trim() == ResourceDLL || MyDORVOTRO_Interface.GlobalRM[i].BaseName.ToString().Trim() == "DORVOTRO_" + ResourceDLL)
				{
					string TranslationTemp = MyVELVETRO_Tools.TranslateString(SourceString, MyDORVOTRO_Interface.GlobalRM[i], DateTimeFormat, DateFormat);

					// A null result from TranslateString means no translation, so the original
					// text is kept.
					if (TranslationTemp == null)
					{
						return SourceString;
					}
					else
					{
						return TranslationTemp;
					}
				}
			}
			return SourceString;
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Saves the grid layout and the form's options so FormMessage_Load can restore them next
		/// time.
		/// </summary>
		private void FormMessage_FormClosing(object sender, FormClosingEventArgs e)
		{
			dataTreeGridView1.SaveGridStyle();
			MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
		}

		private void FormMessage_Load(object sender, System.EventArgs e)
		{
			MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
		}

		private void dataTreeGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
		}

		/// <summary>
		/// Works for any focused control because InitializeComponent sets KeyPreview.
		/// </summary>
		private void FormMessage_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			Close();
		}

		private void dataTreeGridView1_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Looks up the column by the grid's column index and the row by the grid's row index in
		/// ErrorDataTable. Rows past the table's end are left alone. Only Description cells are
		/// coloured: ErrorType 1 to 4 give red, green, brown or blue, and any other value gives
		/// black, also when selected. Errors are swallowed, so formatting falls back to the grid's
		/// defaults.
		/// </summary>
		private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{


				if (ErrorDataTable.Rows.Count <= e.RowIndex)
				{
					return;
				}

				string ColName = ErrorDataTable.Columns[e.ColumnIndex].ColumnName;
				Color Col;

				switch (ColName)
				{
					case "Description":
						Col = Color.Black;

						switch (ErrorDataTable.Rows[e.RowIndex]["ErrorType"].ToString())
						{
							case "1":
								Col = Color.Red;
								break;
							case "2":
								Col = Color.Green;
								break;
							case "3":
								Col = Color.Brown;
								break;
							case "4":
								Col = Color.Blue;
								break;
						}

						e.CellStyle.ForeColor = Col;
						e.CellStyle.SelectionForeColor = Col;
						break;
				}
			}
			catch { }
		}

		/// <summary>
		/// Runs after FormClosing has saved the grid style, so the grid can be disposed here.
		/// </summary>
		private void FormErrorMessage_FormClosed(object sender, FormClosedEventArgs e)
		{
			MyVELVETRO_Tools.Dispose();
			dataTreeGridView1.Dispose();

			for (int i = 0; i < ErrorDataTable.Rows.Count; i++)
			{
				// The values are compared as strings. Application.Exit is called once for each
				// matching row.
				if (ErrorDataTable.Rows[i]["ErrorNumber"].ToString() == 51352.ToString())
				{
					Application.Exit();
				}
			}
		}

		/// <summary>
		/// Brings the window to the foreground once it is first shown.
		/// </summary>
		private void FormErrorMessage_Shown(object sender, EventArgs e)
		{
			Activate();
		}

		/// <summary>
		/// Frees the designer container's components before the base form cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid fills the area above the bottom-anchored Close button and stretches with the
		/// form. The MinimumSize keeps room for both.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormErrorMessage));
			this.buttonClose = new System.Windows.Forms.Button();
			this.dataTreeGridView1 = new DataTreeGridView();
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonClose.Location = new System.Drawing.Point(247, 123);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 25);
			this.buttonClose.TabIndex = 5;
			this.buttonClose.Text = "&Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// dataTreeGridView1
			// 
			this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
			this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataTreeGridView1.CurrentColumnIndex = -1;
			this.dataTreeGridView1.CurrentRowIndex = -1;
			this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
			this.dataTreeGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
			this.dataTreeGridView1.Name = "dataTreeGridView1";
			this.dataTreeGridView1.OUCSetChartXML = null;
			this.dataTreeGridView1.Size = new System.Drawing.Size(577, 122);
			this.dataTreeGridView1.TabIndex = 1;
			this.dataTreeGridView1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataTreeGridView1_CellValueNeeded);
			this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
			// 
			// FormErrorMessage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(577, 150);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.dataTreeGridView1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(593, 188);
			this.Name = "FormErrorMessage";
			this.Text = "Message";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMessage_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormErrorMessage_FormClosed);
			this.Load += new System.EventHandler(this.FormMessage_Load);
			this.Shown += new System.EventHandler(this.FormErrorMessage_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMessage_KeyDown);
			this.ResumeLayout(false);

		}

	}
}
