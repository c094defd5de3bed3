/*
 * Handles the wizard form's prompt controls, its navigation buttons and its loading. Each prompt
 * reports a key press, click or change through a handler here. The handler calls a Receive method,
 * which compares, looks up or formats the value and writes it into the prompt's row of
 * WizardVariablesAndTablesForShow, where rows are indexed by WizardID and controls by
 * WizardObjectID. When a value changes, the form is marked dirty and RaiseEvent reports it through
 * OnUpdateStatus if WizardEventFields lists that variable. Focus then moves to the next or
 * previous visible control on the current tab page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IxsaLor
{
	partial class FormWizard
	{
		/// <summary>
		/// Looks up a group by numeric id only; TextValue is not used. On success the text box
		/// shows the name and keeps the id as a string in Tag, and the row's Value gets the id when
		/// SaveInTable is set. Otherwise Text and labelName are cleared, Tag and Value become "0",
		/// and the method returns false. The business object is created once, kept in
		/// MyDebitorCreditorGroup and reused on later calls.
		/// </summary>
		private bool ReceiveDebitorCreditorGroup(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.DebitorCreditorGroup LMyDebitorCreditorGroup = null;

			if (MyDebitorCreditorGroup == null)
			{
				MyDebitorCreditorGroup = new OA_BusinessObject.DebitorCreditorGroup();
			}
			LMyDebitorCreditorGroup = MyDebitorCreditorGroup;
			// An id of 0 means no selection, so the lookup is skipped and the prompt is reset
			// below.
			if (SelecteID != 0)
			{
				if (LMyDebitorCreditorGroup.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyDebitorCreditorGroup.Name;
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = LMyDebitorCreditorGroup.ID.ToString();
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyDebitorCreditorGroup.ID;
					}
					LMyDebitorCreditorGroup = null;
					return true;
				}
			}
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
			}
			LMyDebitorCreditorGroup = null;
			return false;
		}

		/// <summary>
		/// Resolves a typed or picked value against stored records and returns whether a record was
		/// found. A nonzero SelecteID is tried first. Only when it is 0 does a non-empty TextValue
		/// get looked up as a code, so a failed id lookup never falls back to the text. A hit shows
		/// the code in the text box and the name in labelName, and stores the code. A miss keeps
		/// the raw TextValue in both the box and the row and clears the label. The same flow is
		/// used by the Organization, Person, StockUnits, TransactionTypes, Users and
		/// CostCentreGroup versions below.
		/// </summary>
		private bool ReceiveDebitorCreditor(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.DebitorCreditor LMyDebitorCreditor = null;

			if (MyDebitorCreditor == null)
			{
				MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();
			}
			LMyDebitorCreditor = MyDebitorCreditor;
			if (SelecteID != 0)
			{
				if (LMyDebitorCreditor.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyDebitorCreditor.Code;
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyDebitorCreditor.Name;
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyDebitorCreditor.Code;
					}
					LMyDebitorCreditor = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyDebitorCreditor.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyDebitorCreditor.Code;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyDebitorCreditor.Name;
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyDebitorCreditor.Code;
						}
						LMyDebitorCreditor = null;
						return true;
					}
				}
			}
			// Reached on a miss or on empty input. The typed text stays as the stored value, so
			// free text is kept even though it matched no record; SaveInTable false leaves the row
			// unchanged.
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
			}
			LMyDebitorCreditor = null;
			return false;
		}

		/// <summary>
		/// Same lookup order as ReceiveDebitorCreditor, against organizations: Code goes to the
		/// text box and the row, Name goes to the label.
		/// </summary>
		private bool ReceiveOrganization(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.Organization LMyOrganization = null;

			if (MyOrganization == null)
			{
				MyOrganization = new OA_BusinessObject.Organization();
			}
			LMyOrganization = MyOrganization;
			if (SelecteID != 0)
			{
				if (LMyOrganization.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyOrganization.Code;
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyOrganization.Name;
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyOrganization.Code;
					}
					LMyOrganization = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyOrganization.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyOrganization.Code;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyOrganization.Name;
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyOrganization.Code;
						}
						LMyOrganization = null;
						return true;
					}
				}
			}
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
			}
			LMyOrganization = null;
			return false;
		}

		/// <summary>
		/// Same lookup order as ReceiveDebitorCreditor, against persons: Code is shown and stored,
		/// Name is shown as the label.
		/// </summary>
		private bool ReceivePerson(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.Person LMyPerson = null;

			if (MyPerson == null)
			{
				MyPerson = new OA_BusinessObject.Person();
			}
			LMyPerson = MyPerson;
			if (SelecteID != 0)
			{
				if (LMyPerson.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyPerson.Code;
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyPerson.Name;
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyPerson.Code;
					}
					LMyPerson = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyPerson.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyPerson.Code;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyPerson.Name;
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyPerson.Code;
						}
						LMyPerson = null;
						return true;
					}
				}
			}
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
			}
			LMyPerson = null;
			return false;
		}

		/// <summary>
		/// Same lookup order, against stock units: Unit is shown and stored, and the unit's Comment
		/// fills the label.
		/// </summary>
		private bool ReceiveStockUnits(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.StockUnits LMyStockUnits = null;

			if (MyStockUnits == null)
			{
				MyStockUnits = new OA_BusinessObject.StockUnits();
			}
			LMyStockUnits = MyStockUnits;
			if (SelecteID != 0)
			{
				if (LMyStockUnits.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyStockUnits.Unit;
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyStockUnits.Comment;
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyStockUnits.Unit;
					}
					LMyStockUnits = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyStockUnits.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyStockUnits.Unit;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyStockUnits.Comment;
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyStockUnits.Unit;
						}
						LMyStockUnits = null;
						return true;
					}
				}
			}
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
			}
			LMyStockUnits = null;
			return false;
		}

		/// <summary>
		/// Same lookup order, against transaction types: Name is shown and stored, and Comment
		/// fills the label.
		/// </summary>
		private bool ReceiveTransactionTypes(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.TransactionTypes LMyTransactionTypes = null;

			if (MyTransactionTypes == null)
			{
				MyTransactionTypes = new OA_BusinessObject.TransactionTypes();
			}
			LMyTransactionTypes = MyTransactionTypes;
			if (SelecteID != 0)
			{
				if (LMyTransactionTypes.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyTransactionTypes.Name;
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyTransactionTypes.Comment;
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyTransactionTypes.Name;
					}
					LMyTransactionTypes = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyTransactionTypes.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyTransactionTypes.Name;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyTransactionTypes.Comment;
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyTransactionTypes.Name;
						}
						LMyTransactionTypes = null;
						return true;
					}
				}
			}
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
			}
			LMyTransactionTypes = null;
			return false;
		}

		/// <summary>
		/// Same lookup order, against users: UserName is shown and stored, and Comment fills the
		/// label.
		/// </summary>
		private bool ReceiveUsers(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.Users LMyUsers = null;

			if (MyUsers == null)
			{
				MyUsers = new OA_BusinessObject.Users();
			}
			LMyUsers = MyUsers;
			if (SelecteID != 0)
			{
				if (LMyUsers.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyUsers.UserName;
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyUsers.Comment;
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyUsers.UserName;
					}
					LMyUsers = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyUsers.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyUsers.UserName;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyUsers.Comment;
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyUsers.UserName;
						}
						LMyUsers = null;
						return true;
					}
				}
			}
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
			}
			LMyUsers = null;
			return false;
		}

		/// <summary>
		/// Same id-then-text lookup order, against vehicles: Number is shown and stored.
		/// </summary>
		private bool ReceiveVehicles(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.Vehicles LMyVehicles = null;

			if (MyVehicles == null)
			{
				MyVehicles = new OA_BusinessObject.Vehicles();
			}
			LMyVehicles = MyVehicles;
			if (SelecteID != 0)
			{
				if (LMyVehicles.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyVehicles.Number;
					// The label joins Mark and Trailer with a slash only when a trailer is set,
					// for example Mark "X" with Trailer "T1" gives "X/T1", and an empty Trailer
					// gives just "X".
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyVehicles.Mark + (LMyVehicles.Trailer == "" ? "" : "/" + LMyVehicles.Trailer);
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyVehicles.Number;
					}
					LMyVehicles = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyVehicles.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyVehicles.Number;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyVehicles.Mark + (LMyVehicles.Trailer == "" ? "" : "/" + LMyVehicles.Trailer);
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyVehicles.Number;
						}
						LMyVehicles = null;
						return true;
					}
				}
			}
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text;
			LMyVehicles = null;
			return true;
		}

		/// <summary>
		/// Same lookup order, against cost centre groups: Name is shown and stored, and Comment
		/// fills the label.
		/// </summary>
		private bool ReceiveCostCentreGroup(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "", bool SaveInTable = true)
		{
			OA_BusinessObject.CostCentreGroup LMyCostCentreGroup = null;

			if (MyCostCentreGroup == null)
			{
				MyCostCentreGroup = new OA_BusinessObject.CostCentreGroup();
			}
			LMyCostCentreGroup = MyCostCentreGroup;
			if (SelecteID != 0)
			{
				if (LMyCostCentreGroup.Get(SelecteID, ActiveDatabase, true))
				{
					oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyCostCentreGroup.Name;
					oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyCostCentreGroup.Comment;
					if (SaveInTable)
					{
						WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyCostCentreGroup.Name;
					}
					LMyCostCentreGroup = null;
					return true;
				}
			}
			else
			{
				if (TextValue != "")
				{
					if (LMyCostCentreGroup.Get(TextValue, ActiveDatabase, true))
					{
						oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = LMyCostCentreGroup.Name;
						oucComboButtonPrompt[WizardObjectID].labelName.Text = LMyCostCentreGroup.Comment;
						if (SaveInTable)
						{
							WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = LMyCostCentreGroup.Name;
						}
						LMyCostCentreGroup = null;
						return true;
					}
				}
			}
			oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
			oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
			if (SaveInTable)
			{
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
			}
			LMyCostCentreGroup = null;
			return false;
		}

		/// <summary>
		/// Notifies listeners only for variables registered in WizardEventFields. The filter
		/// matches Objectype, VariableName and PageNumber exactly as text. The event name is
		/// Objectype:VariableName:page, with the page shifted to 1-based. For example, a row with
		/// Objectype "TextBox", VariableName "Path" and PageNumber "0" raises "TextBox:Path:1".
		/// </summary>
		private void RaiseEvent(int WizardID)
		{
			DataRow[] LrowsForSelect = null;
			int LintPageNumber = 0;
			string LstrEventFieldName = "";
			ProgressEventArgs LmyProcessEventArgs = null;

			LrowsForSelect = WizardEventFields.Select("[Objectype]='" + WizardVariablesAndTablesForShow.Rows[WizardID]["Objectype"].ToString() + "' AND [VariableName]='" +
									WizardVariablesAndTablesForShow.Rows[WizardID]["VariableName"].ToString() + "' AND [PageNumber]='" +
									WizardVariablesAndTablesForShow.Rows[WizardID]["PageNumber"].ToString() + "'");
			if (LrowsForSelect.Length != 0)
			{
				// PageNumber is stored as text, so it is parsed before the +1; a non-numeric value
				// throws here.
				LintPageNumber = int.Parse(WizardVariablesAndTablesForShow.Rows[WizardID]["PageNumber"].ToString());
				LintPageNumber++;
				LstrEventFieldName = WizardVariablesAndTablesForShow.Rows[WizardID]["Objectype"].ToString() + ":" +
										WizardVariablesAndTablesForShow.Rows[WizardID]["VariableName"].ToString() + ":" +
										LintPageNumber.ToString();
				LmyProcessEventArgs = new ProgressEventArgs(LstrEventFieldName);
				OnUpdateStatus(this, LmyProcessEventArgs);
			}
		}

		/// <summary>
		/// Commits a numeric prompt only on Enter or Tab, so other keys just edit the box. A blank
		/// or whitespace-only box is committed as "0" rather than as an empty string.
		/// </summary>
		private void OUCNumericTextBoxEventHandler1(object selder, VELVETRO.OUCNumericTextBoxEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
			{
				switch (LObjectype)
				{
					case "Amount":
						if (oucNumericTextBoxPrompt[e.WizardObjectID].oucNumericTextBox1.numericTextBox1.Text.Trim() == "")
						{
							ReceiveAmount(e.WizardID, e.WizardObjectID, 0, "0");
						}
						else
						{
							ReceiveAmount(e.WizardID, e.WizardObjectID, 0, oucNumericTextBoxPrompt[e.WizardObjectID].oucNumericTextBox1.numericTextBox1.Text);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Commits a plain text prompt on Enter or Tab. ReceiveTextBox decides whether the value
		/// actually changed.
		/// </summary>
		private void OUCTextBoxEventHandler1(object selder, VELVETRO.OUCTextBoxEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
			{
				switch (LObjectype)
				{
					case "TextBox":
						ReceiveTextBox(e.WizardID, e.WizardObjectID, 0, oucTextBoxPrompt[e.WizardObjectID].oucTextBoxButton1.textBox1.Text);
						break;
				}
			}
		}

		/// <summary>
		/// Commits a file path on Enter, on Tab or on the browse button. Focus then moves forward,
		/// or backward when Shift is held, starting from this prompt's TabIndex on its page.
		/// </summary>
		private void OpenFileDialogPromptEventHandler(object selder, VELVETRO.OUCTextBoxEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab || e.ButtonClicked)
			{
				switch (LObjectype)
				{
					case "OpenFileDialog":
						ReceiveOpenFileDialog(e.WizardID, e.WizardObjectID, 0, oucOpenFileDialogPrompt[e.WizardObjectID].oucTextBoxButton1.textBox1.Text);
						NextObjectForSettingFocus(int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()),
													oucOpenFileDialogPrompt[e.WizardObjectID].TabIndex, !e.Shift);
						break;
				}
			}
		}

		/// <summary>
		/// Same as the open-file handler, for save-file prompts: commit the text, then step focus
		/// forward or, with Shift, backward.
		/// </summary>
		private void SaveFileDialogPromptEventHandler(object selder, VELVETRO.OUCTextBoxEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab || e.ButtonClicked)
			{
				switch (LObjectype)
				{
					case "SaveFileDialog":
						ReceiveSaveFileDialog(e.WizardID, e.WizardObjectID, 0, oucSaveFileDialogPrompt[e.WizardObjectID].oucTextBoxButton1.textBox1.Text);
						NextObjectForSettingFocus(int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()),
													oucSaveFileDialogPrompt[e.WizardObjectID].TabIndex, !e.Shift);
						break;
				}
			}
		}

		/// <summary>
		/// Same as the file handlers, for folder prompts: commit the path on Enter, Tab or the
		/// button, then move focus.
		/// </summary>
		private void FolderBrowserDialogPromptEventHandler(object selder, VELVETRO.OUCTextBoxEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab || e.ButtonClicked)
			{
				switch (LObjectype)
				{
					case "FolderBrowserDialog":
						ReceiveFolderBrowserDialog(e.WizardID, e.WizardObjectID, 0, oucFolderBrowserDialogPrompt[e.WizardObjectID].oucTextBoxButton1.textBox1.Text);
						NextObjectForSettingFocus(int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()),
													oucFolderBrowserDialogPrompt[e.WizardObjectID].TabIndex, !e.Shift);
						break;
				}
			}
		}

		/// <summary>
		/// Commits the picker's Value on Enter or Tab when the prompt exists. Any exception, for
		/// example from parsing the stored ValueDateTime in ReceiveDateTimePicker, is swallowed, so
		/// a bad stored date leaves the row unchanged without an error.
		/// </summary>
		private void OUCDateTimePicker1(object selder, VELVETRO.OUCDateTimePickerEventArgs e)
		{
			string LObjectype = "";
			DateTime LdateTimeValue;

			try
			{
				LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
				if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
				{
					switch (LObjectype)
					{
						case "DateTimePicker":
							if (oucDateTimePickerPrompt[e.WizardObjectID] != null)
							{
								LdateTimeValue = oucDateTimePickerPrompt[e.WizardObjectID].oucDateTimePicker1.dateTimePicker1.Value;
								ReceiveDateTimePicker(e.WizardID, e.WizardObjectID, 0, LdateTimeValue);
							}
							break;
					}
				}
			}
			catch
			{
				;
			}
		}

		/// <summary>
		/// A button prompt stores no value; pressing it only raises the registered event for its
		/// row.
		/// </summary>
		private void OUCButtonEventHandler1(object selder, VELVETRO.OUCButtonEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			RaiseEvent(e.WizardID);
		}

		/// <summary>
		/// The stored Value and Checked are compared as strings. Once a bool is stored, its
		/// ToString gives "True" or "False" and matches on the next call. The form is marked dirty
		/// and the event is raised only on a real change.
		/// </summary>
		private void OUCCheckBoxPromptEventHandler1(object selder, VELVETRO.OUCCheckBoxPromptEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			if (WizardVariablesAndTablesForShow.Rows[e.WizardID]["Value"].ToString() != oucCheckBoxPrompt[e.WizardObjectID].checkBox1.Checked.ToString())
			{
				_dirtyTracker.IsDirty = true;
				WizardVariablesAndTablesForShow.Rows[e.WizardID]["Value"] = oucCheckBoxPrompt[e.WizardObjectID].checkBox1.Checked;
				RaiseEvent(e.WizardID);
			}
		}

		/// <summary>
		/// Stores the selected option as text and raises the event only when it differs from what
		/// the row already holds.
		/// </summary>
		private void OUCRadioButtonPromptEventHandler1(object selder, VELVETRO.OUCRadioButtonPromptEventArgs e)
		{
			if (WizardVariablesAndTablesForShow.Rows[e.WizardID]["Value"].ToString() != e.Value.ToString())
			{
				_dirtyTracker.IsDirty = true;
				WizardVariablesAndTablesForShow.Rows[e.WizardID]["Value"] = e.Value.ToString();
				RaiseEvent(e.WizardID);
			}
		}

		/// <summary>
		/// e.Value is shifted to a 1-based number, for example a first entry at 0 is stored as "1".
		/// When the row's Required flag is true, the entry text is stored instead. The form is
		/// marked dirty and the event raised on every call, even if the same entry is chosen again.
		/// Focus then moves on, backward when Shift was pressed.
		/// </summary>
		private void OUCComboBoxPromptEventHandler1(object selder, VELVETRO.OUCComboBoxPromptEventArgs e)
		{
			int LintValue = 0;

			LintValue = e.Value + 1;
			_dirtyTracker.IsDirty = true;
			if (MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[e.WizardID]["Required"].ToString()))
			{
				WizardVariablesAndTablesForShow.Rows[e.WizardID]["Value"] = e.ComboText;
			}
			else
			{
				WizardVariablesAndTablesForShow.Rows[e.WizardID]["Value"] = LintValue.ToString();
			}
			RaiseEvent(e.WizardID);
			NextObjectForSettingFocus(int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()),
										oucComboBoxPrompt[e.WizardObjectID].TabIndex, !e.ShiftPress);
		}

		/// <summary>
		/// For DPCC prompts the structure from the control replaces BO_DPCC.Structure before the
		/// event is raised, so listeners see the new data.
		/// </summary>
		private void OUCDPCCEventHandler1(object selder, VELVETRO.OUCCDPCCEventArgs e)
		{
			string LObjectype = "";

			LObjectype = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();
			switch (LObjectype)
			{
				case "DPCC":
					BO_DPCC.Structure = e.pDPCCstruct;
					RaiseEvent(e.WizardID);
					break;
			}
		}

		/// <summary>
		/// Only the first TabControl among the form's direct children is used. If focus lands on
		/// its current page, the method returns. If not, the loop breaks and the search runs over
		/// the form's own controls instead. When the form has no TabControl, the search also runs
		/// over the form itself.
		/// </summary>
		private void NextObjectForSettingFocus(int PageNumber, int CurrentTabIndex, bool IsForvard)
		{
			foreach (Control LcontrolForCheck in this.Controls)
			{
				if (LcontrolForCheck is TabControl)
				{
					if (!FindIntTabControll((TabControl)LcontrolForCheck, CurrentTabIndex, IsForvard))
					{
						break;
					}
					return;
				}
			}
			RealSetFocus(this, CurrentTabIndex, IsForvard);
		}

		/// <summary>
		/// Finds the page whose TabIndex equals tabControl1's SelectedIndex and searches that page
		/// for the next control. Returns false when no page matches or that page has no suitable
		/// control. The selected index is read from tabControl1 even though the pages come from the
		/// TabControll argument.
		/// </summary>
		private bool FindIntTabControll(TabControl TabControll, int CurrentTabIndex, bool IsForvard)
		{
			int LintSelectedIndex = 0;

			LintSelectedIndex = tabControl1.SelectedIndex;
			foreach (TabPage LtabPage in TabControll.TabPages)
			{
				if (LtabPage.TabIndex == LintSelectedIndex)
				{
					return RealSetFocus(LtabPage, CurrentTabIndex, IsForvard);
				}
			}
			return false;
		}

		/// <summary>
		/// Picks a visible child by tab order. Forward finds the smallest TabIndex above
		/// CurrentTabIndex; backward finds the largest below it. With indexes 2, 5 and 7 and
		/// current 5, forward picks 7 and backward picks 2. When several controls share the chosen
		/// index, the first one in Controls order gets focus. If nothing qualifies, the index stays
		/// -1, which no control's TabIndex holds, so the method returns false.
		/// </summary>
		private bool RealSetFocus(Control ParentControl, int CurrentTabIndex, bool IsForvard)
		{
			int LintMinimumTabIndex = -1;

			if (IsForvard)
			{
				foreach (Control LcontrolForFocus in ParentControl.Controls)
				{
					if ((LcontrolForFocus.Visible) &&
						(LcontrolForFocus.TabIndex >= CurrentTabIndex + 1))
					{
						// The first qualifying control seeds the minimum. Later ones replace it
						// only when their TabIndex is lower or equal.
						if (LintMinimumTabIndex == -1)
						{
							LintMinimumTabIndex = LcontrolForFocus.TabIndex;
						}
						if (LcontrolForFocus.TabIndex <= LintMinimumTabIndex)
						{
							LintMinimumTabIndex = LcontrolForFocus.TabIndex;
						}
					}
				}
			}
			else
			{
				foreach (Control LcontrolForFocus in ParentControl.Controls)
				{
					if ((LcontrolForFocus.Visible) &&
						(LcontrolForFocus.TabIndex < CurrentTabIndex))
					{
						// Here the variable tracks the largest TabIndex below the current one,
						// despite its name, so the control just before the current one is chosen.
						if (LintMinimumTabIndex == -1)
						{
							LintMinimumTabIndex = LcontrolForFocus.TabIndex;
						}
						if (LcontrolForFocus.TabIndex >= LintMinimumTabIndex)
						{
							LintMinimumTabIndex = LcontrolForFocus.TabIndex;
						}
					}
				}
			}
			foreach (Control LcontrolItem in ParentControl.Controls)
			{
				if ((LcontrolItem.Visible) && (LcontrolItem.TabIndex == LintMinimumTabIndex))
				{
					LcontrolItem.Focus();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Amounts are compared as raw strings, so "0" and "0.00" count as different. On a change,
		/// the box is rewritten with the committed text, the row is updated, the form is marked
		/// dirty and the event raised.
		/// </summary>
		private void ReceiveAmount(int WizardID, int WizardObjectID, int SelecteID = 0, string Amount = "")
		{
			if (WizardVariablesAndTablesForShow.Rows[WizardID]["Value"].ToString() != Amount)
			{
				_dirtyTracker.IsDirty = true;
				oucNumericTextBoxPrompt[WizardObjectID].oucNumericTextBox1.numericTextBox1.Text = Amount;
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = Amount;
				RaiseEvent(WizardID);
			}
		}

		/// <summary>
		/// Updates the prompt, the row and the dirty flag, and raises the event, only when the text
		/// differs from the stored Value. Pressing Enter twice without editing therefore raises
		/// nothing the second time.
		/// </summary>
		private void ReceiveTextBox(int WizardID, int WizardObjectID, int SelecteID = 0, string Text = "")
		{
			if (WizardVariablesAndTablesForShow.Rows[WizardID]["Value"].ToString() != Text)
			{
				_dirtyTracker.IsDirty = true;
				oucTextBoxPrompt[WizardObjectID].oucTextBoxButton1.textBox1.Text = Text;
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = Text;
				RaiseEvent(WizardID);
			}
		}

		/// <summary>
		/// Compares the new value with the stored ValueDateTime after it passes through
		/// GetDateTimeValue. DateTime.Equals compares ticks, so any difference down to fractions of
		/// a second counts as a change. Both the text Value and the typed ValueDateTime are updated
		/// so the two columns stay in step. DateTime.Parse throws when ValueDateTime is empty or
		/// not a date, and the calling handler swallows that.
		/// </summary>
		private void ReceiveDateTimePicker(int WizardID, int WizardObjectID, int SelecteID, DateTime DateTimeValue)
		{
			if (DateTime.Equals(MyORIS_Tools.GetDateTimeValue(DateTime.Parse(WizardVariablesAndTablesForShow.Rows[WizardID]["ValueDateTime"].ToString()),
																true), DateTimeValue) == false)
			{
				_dirtyTracker.IsDirty = true;
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = DateTimeValue.ToString();
				WizardVariablesAndTablesForShow.Rows[WizardID]["ValueDateTime"] = DateTimeValue;
				RaiseEvent(WizardID);
			}
		}

		/// <summary>
		/// Stores the path text only when it changed, mirroring it back into the prompt, and raises
		/// the event.
		/// </summary>
		private void ReceiveOpenFileDialog(int WizardID, int WizardObjectID, int SelecteID = 0, string Text = "")
		{
			if (WizardVariablesAndTablesForShow.Rows[WizardID]["Value"].ToString() != Text)
			{
				_dirtyTracker.IsDirty = true;
				oucOpenFileDialogPrompt[WizardObjectID].oucTextBoxButton1.textBox1.Text = Text;
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = Text;
				RaiseEvent(WizardID);
			}
		}

		/// <summary>
		/// Same change check as ReceiveOpenFileDialog, for save-file prompts.
		/// </summary>
		private void ReceiveSaveFileDialog(int WizardID, int WizardObjectID, int SelecteID = 0, string Text = "")
		{
			if (WizardVariablesAndTablesForShow.Rows[WizardID]["Value"].ToString() != Text)
			{
				_dirtyTracker.IsDirty = true;
				oucSaveFileDialogPrompt[WizardObjectID].oucTextBoxButton1.textBox1.Text = Text;
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = Text;
				RaiseEvent(WizardID);
			}
		}

		/// <summary>
		/// Same change check as ReceiveOpenFileDialog, for folder prompts.
		/// </summary>
		private void ReceiveFolderBrowserDialog(int WizardID, int WizardObjectID, int SelecteID = 0, string Text = "")
		{
			if (WizardVariablesAndTablesForShow.Rows[WizardID]["Value"].ToString() != Text)
			{
				_dirtyTracker.IsDirty = true;
				oucFolderBrowserDialogPrompt[WizardObjectID].oucTextBoxButton1.textBox1.Text = Text;
				WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = Text;
				RaiseEvent(WizardID);
			}
		}

		/// <summary>
		/// PageCount is the highest 0-based PageNumber in the rows plus one. Rows on pages 0, 1 and
		/// 2 give 3, and a null or empty table gives 0. One page or fewer hides Back and Forward
		/// and relabels the finish button "OK". Otherwise Back and OK start disabled and the loop
		/// adds PageCount - 1 blank tab pages, for example 2 pages when PageCount is 3.
		/// </summary>
		private void DetectPageCount()
		{
			int LintPageCount = 0;

			PageCount = -1;
			if (WizardVariablesAndTablesForShow != null)
			{
				foreach (DataRow LrowSelect in WizardVariablesAndTablesForShow.Rows)
				{
					if (int.Parse(LrowSelect["PageNumber"].ToString()) > PageCount)
					{
						PageCount = int.Parse(LrowSelect["PageNumber"].ToString());
					}
				}
			}
			PageCount = PageCount + 1;
			if (PageCount <= 1)
			{
				buttonBackward.Visible = false;
				buttonForward.Visible = false;
				buttonOK.Text = "OK";
			}
			else
			{
				buttonBackward.Enabled = false;
				buttonOK.Enabled = false;
				for (LintPageCount = 1; LintPageCount < PageCount; LintPageCount++)
				{
					tabControl1.TabPages.Add("");
				}
			}
		}

		/// <summary>
		/// Reads interface settings before the form is shown: date format, font name and size, and
		/// the auto-scale switch. A font size that converts to 0, for example an unreadable
		/// setting, falls back to 10. The minimum size comes from MinimumSizeWidth and
		/// MinimumSizeHeight. Always returns true.
		/// </summary>
		private bool Init()
		{
			string LstrFontName = "";
			float LsngFontSize = 0;
			bool LblnSetFont = false;

			this.UseWaitCursor = true;

			DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);

			LstrFontName = MyVELVETRO_Tools.GetSetting("Interface font", "Font name", "Sylfaen", MyORIS_Interface, true);
			LsngFontSize = MyORIS_Tools.GetFloatValue(MyVELVETRO_Tools.GetSetting("Interface font", "Font size", "10", MyORIS_Interface, true));
			if (LsngFontSize == 0)
			{
				LsngFontSize = 10;
			}
			MyFont = new Font(LstrFontName, LsngFontSize, FontStyle.Regular);

			WizardFormAutoScaleMode = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Interface font", "Wizard form Set auto scale", "false", MyORIS_Interface, true));
			LblnSetFont = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Interface font", "Wizard form Set font size", "false", MyORIS_Interface, true));

			this.MinimumSize = new Size(MinimumSizeWidth, MinimumSizeHeight);
			this.UseWaitCursor = false;
			return true;
		}

		/// <summary>
		/// Does nothing while IsSomeObjectEmty reports an unfilled prompt. Otherwise it saves and
		/// disables the buttons, sets ReturnCode to "Finish" and DialogResult to OK, and sends
		/// "Finish" through OnUpdateStatus. The form closes only when CloseWizardAfterPressFinish
		/// is set.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			ProgressEventArgs myProgress = null;

			if (IsSomeObjectEmty())
			{
				return;
			}
			// Button states are saved before they are disabled, so RestoreButtonsStatus can put
			// back the states they had before the click.
			SaveButtonsStatus();
			DisableButtons();
			CurrentWizardPageFromVBS = false;
			ReturnCode = "Finish";
			this.UseWaitCursor = true;
			DialogResult = DialogResult.OK;
			this.UseWaitCursor = false;
			myProgress = new ProgressEventArgs(ReturnCode);
			OnUpdateStatus(this, myProgress);
			if (CloseWizardAfterPressFinish)
			{
				this.Close();
			}
		}

		/// <summary>
		/// Records the enabled state of Back, Forward and OK plus the selected page.
		/// RestoreButtonsStatus uses these values, so this must run before DisableButtons.
		/// </summary>
		private void SaveButtonsStatus()
		{
			buttonBackward_Enabled = buttonBackward.Enabled;
			buttonForward_Enabled = buttonForward.Enabled;
			buttonOK_Enabled = buttonOK.Enabled;
			PreviousPage = tabControl1.SelectedIndex;
		}

		/// <summary>
		/// Puts back the button states captured by the last SaveButtonsStatus.
		/// </summary>
		private void RestoreButtonsStatus()
		{
			buttonBackward.Enabled = buttonBackward_Enabled;
			buttonForward.Enabled = buttonForward_Enabled;
			buttonOK.Enabled = buttonOK_Enabled;
		}

		/// <summary>
		/// Disables all three navigation buttons so no second action can start while one is being
		/// processed.
		/// </summary>
		private void DisableButtons()
		{
			buttonBackward.Enabled = false;
			buttonForward.Enabled = false;
			buttonOK.Enabled = false;
		}

		public void CloseForm()
		{
			Close();
		}

		/// <summary>
		/// Cancels the wizard: buttons are saved and disabled, ReturnCode becomes "Cancel", and the
		/// form closes without raising an update event.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			SaveButtonsStatus();
			DisableButtons();
			CurrentWizardPageFromVBS = false;
			ReturnCode = "Cancel";
			this.Close();
		}

		/// <summary>
		/// Sets up the loaded form in order: translate the controls, build the prompt objects,
		/// extend the title with the macro's comment, and show any database errors. It then reports
		/// "Load" through OnUpdateStatus. The dirty tracker is created last, after the prompts are
		/// built and filled.
		/// </summary>
		private void FormWizardUpdate_Load(object sender, EventArgs e)
		{
			ProgressEventArgs LmyProcessEventArgs = null;

			ReturnCode = "";
			LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, WizardFormAutoScaleMode);
			// With auto-scaling on, the four buttons take the form's font so they scale with it.
			if (WizardFormAutoScaleMode)
			{
				buttonOK.Font = this.Font;
				buttonClose.Font = this.Font;
				buttonBackward.Font = this.Font;
				buttonForward.Font = this.Font;
			}

			CreateObjects();

			// The macro name is trimmed and each single quote is doubled before it goes into the
			// SQL filter, so a name like A'B is matched as A''B. The comment that comes back is
			// translated and shown in parentheses after the form title.
			this.Text = this.Text + " (" +
						MyVELVETRO_Tools.TranslateString(MyORIS_Tools.GetValue("Comment", "OA_Macros", "Name=N'" + MacroName.Trim().Replace("'", "''") +
																					"'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
																					(System.Data.SqlServerCe.SqlCeTransaction)null, (System.Data.SqlClient.SqlTransaction)null), MyORIS_Interface, "JaldaDor")
						+ ")";

			if (ActiveDatabase.ErrorsCount() > 0)
			{
				MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
			}
			ReturnCode = "Load";
			LmyProcessEventArgs = new ProgressEventArgs(ReturnCode);
			OnUpdateStatus(this, LmyProcessEventArgs);
			FormAlreadyLoaded = true;
			_dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");
		}
	}
}
