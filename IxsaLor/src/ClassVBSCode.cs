/*
 * Turns a DataTable of macro command rows into one VBScript program or, in error mode, maps a line
 * of that program back to the index of the source row that produced it. CreateVBSCode makes three
 * passes over the rows. The first collects variable names for global DIM lines, the second records
 * wizard variables with their page numbers and the highest page, and the third emits each row
 * through GetVBSCommand and WizardFormCommand. The emitters append to the shared SourceCode field
 * and advance two ref counters, RowNumber for source rows and SourceCodeRowNumber for script
 * lines, and the error mapping compares them. Names assigned along the way are finally handed to
 * the Tables object passed in.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace IxsaLor
{
    /// <summary>
    /// State lives in fields that each CreateVBSCode call clears and refills, so one instance
    /// serves one generation at a time.
    /// </summary>
    public class ClassVBSCode : IDisposable
    {
        /// <summary>
        /// Wizard variables as (VariableName, PageNumber) rows, filled in the second pass of
        /// CreateVBSCode and read back after a ShowWizard command so their values can be reloaded
        /// from the wizard.
        /// </summary>
        private DataTable WizardVariablesForVBS = new DataTable();
        /// <summary>
        /// Declarations as (Name, VariablesDeclaration) rows keyed by routine name; the first pass
        /// files every entry under the empty name, so all of them come out as global DIM lines.
        /// </summary>
        private DataTable SubOFunctionVariables = new DataTable();
        /// <summary>
        /// Names assigned during the third pass, one row per assignment, so a name can appear
        /// several times; SaveAllVariables passes them to MyTables.
        /// </summary>
        private DataTable AllVariables = new DataTable();
        /// <summary>
        /// Holds the whole script inside CreateVBSCode, but GetVBSCommand resets it and uses it as
        /// a buffer for one row's fragment; see the note where CreateVBSCode appends that fragment.
        /// </summary>
        private string SourceCode = "";
        /// <summary>
        /// Only its IsVBSCommand is used: rows for which it returns a non-empty string are left out
        /// of the wizard pass and, unless they contain WIZARD.TABLEGRIDDEFAULTSTYLE, out of the
        /// emit pass.
        /// </summary>
        private Component MyComponent = new Component();
        /// <summary>
        /// Set from the argument of CreateVBSCode and disposed by Dispose, so the caller's Tables
        /// instance ends together with this object.
        /// </summary>
        public Tables MyTables;
        /// <summary>
        /// Highest wizard page number seen; reset to 1 before each generation and otherwise only
        /// raised by GetWizardCommand, so it is at least 1 when ShowWizard output is built.
        /// </summary>
        private int MaxPageNumber = 1;
        private bool IsOnErrorInserted = false;//пока не используется!

        /// <summary>
        /// Освобождает ресурсы, занятые классом
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (MyTables != null)
                {
                    MyTables.Dispose();
                }
                // Each table is set to null after clearing, so a second Dispose would call Clear
                // on null; the empty catch blocks swallow that, which lets Dispose run more than
                // once.
                try
                {
                    this.WizardVariablesForVBS.Clear();
                    this.WizardVariablesForVBS = null;
                }
                catch { }
                try
                {
                    this.SubOFunctionVariables.Clear();
                    this.SubOFunctionVariables = null;
                }
                catch { }
                try
                {
                    this.AllVariables.Clear();
                    this.AllVariables = null;
                }
                catch { }
            }
        }

        /// <summary>
        /// Create VBS Source Code
        /// </summary>
        /// <param name="SourceDT">DataTable with Macro Command Lines</param>
        /// <param name="pMyTables">Tables object (publik class variable) </param>
        /// <param name="SourceCodeNumberInCaseError">If this variable is filled, function returns First SourceCode Row Number in case Error</param>
        public string CreateVBSCode(DataTable SourceDT, Tables pMyTables, int SourceCodeNumberInCaseError = -1)
        {
            // A null table yields an empty script, with no row index.
            if (SourceDT == null) { return ""; }
            int SourceCodeRowNumber = 0;
            this.MyTables = pMyTables;
            // The script starts with this fixed header; SetLocale pins number and date formatting
            // to US English. The header is not counted in SourceCodeRowNumber, which starts at 0.
            this.SourceCode = "SetLocale \"en-us\": Macro.CloseRunMacroWaitForm\r\n";
            int RowNumber = 0;
            ClearSubOrFunctionVariables();
            string SubOrFuncionName = "";
            // First pass: comment rows are ignored, names with a dot (object properties) or
            // starting with SET are not declared, and a name equal to the SUB or FUNCTION
            // currently open is skipped; the comparison is upper-case because the routine name
            // comes from the upper-cased line.
            for (int i = 0; i < SourceDT.Rows.Count; i++)
            {
                if (SourceDT.Rows[i]["MacroCodeType"].ToString().Trim() != "1")
                {
                    string ComLine = SourceDT.Rows[i]["Command line"].ToString();
                    IsCommanSubOrFuncion(ComLine.ToUpper(), ref SubOrFuncionName);
                    IsCommanSubOrFuncionEnd(ComLine.ToUpper());
                    string VarName = SourceDT.Rows[i]["Variable"].ToString();
                    if (VarName.Trim() != "" && VarName.IndexOf(".") == -1 && SubOrFuncionName.ToUpper() != VarName.ToUpper() && !VarName.Trim().ToUpper().StartsWith("SET "))
                    {
                        AddVariableForSubOrFuncion("", VarName);
                    }
                }
            }
            // Second pass, after MaxPageNumber is reset to 1: record wizard variables and their
            // pages. GetWizardCommand raises MaxPageNumber for every wizard row it parses,
            // including the commands skipped below.
            ClearWizardVariablesForVBS();
            #region - Get and Save in gloabl DataTable some Values of Wizard Commands -
            for (int i = 0; i < SourceDT.Rows.Count; i++)
            {
                DataRow MySDT = SourceDT.Rows[i];
                if (MyComponent.IsVBSCommand(MySDT["Command line"].ToString()) == "" && IsWizard(MySDT["Command line"].ToString()) && MySDT["MacroCodeType"].ToString().Trim() != "1")
                {
                    string VariableName = MySDT["Variable"].ToString().Trim();
                    string resultVariableName = "";
                    int PageNumber = -1;
                    // Example: Wizard.Cmd("a", 2) gives the command CMD and PageNumber 2; without
                    // a parsable second argument PageNumber stays -1.
                    string WizardCommand = GetWizardCommand(MySDT["Command line"].ToString(), ref resultVariableName, ref PageNumber);
                    if (WizardCommand != null)
                    {
                        // These wizard commands never put their variable in WizardVariablesForVBS,
                        // so a later ShowWizard does not reload it; continue skips the Add.
                        switch (WizardCommand.ToUpper())
                        {
                            case "SHOWWIZARD":
                                continue;
                            case "GETVARIABLERESULT":
                                continue;
                            case "PROGRESSBAR":
                                continue;
                            case "GETIDSBYSELECTEDROWS":
                                continue;
                            case "TABLECURRENTROWINDEX":
                                continue;
                            case "TABLECURRENTCOLUMNINDEX":
                                continue;
                            case "GETDATATABLESELECTEDROWS":
                                continue;
                            case "SETVARIABLERESULT":
                                continue;
                            case "GRIDCURRENTROWINDEX":
                                continue;
                        }
                    }
                    if (VariableName.Trim() != "")
                    {
                        // A row with PageNumber -1 is reloaded only by a ShowWizard without a
                        // variable, because the per-page Case blocks start at page 1.
                        this.WizardVariablesForVBS.Rows.Add(VariableName, PageNumber);
                    }
                }
            }
            #endregion
            #region - Create string SourceCode -
            // Third pass: AllVariables is emptied, the global DIM lines follow the header, and
            // then each row is emitted.
            ClearAllVariables();
            SubOrFuncionName = "";
            // SubOrFuncionName is empty here, so this picks up every declaration from the first
            // pass.
            this.SourceCode = this.SourceCode + InsertVariablesDeclarations(SubOrFuncionName, ref SourceCodeRowNumber, true);
            for (int i = 0; i < SourceDT.Rows.Count; i++)
            {
                DataRow MySDT = SourceDT.Rows[i];
                // Rows rejected by IsVBSCommand are still emitted when they carry
                // WIZARD.TABLEGRIDDEFAULTSTYLE, so their Stream content reaches WizardFormCommand.
                if (MyComponent.IsVBSCommand(MySDT["Command line"].ToString()) == ""
                    || MySDT["Command line"].ToString().ToUpper().IndexOf("WIZARD.TABLEGRIDDEFAULTSTYLE") != -1)
                {
                    // Order matters: C# reads this.SourceCode, both for the separator test and as
                    // the left operand, before calling GetVBSCommand. That call clears the field
                    // and returns only the new fragment, and the concatenation then joins the old
                    // text with it. Reading the field after the call would lose the script.
                    this.SourceCode = this.SourceCode + (this.SourceCode == "" ? "" : "\r\n") + GetVBSCommand(MySDT, ref RowNumber, ref SourceCodeRowNumber, SubOrFuncionName);
                    // After a SUB or FUNCTION header line, declarations stored under that
                    // routine's name are inserted below it; SubOrFuncionName then stays set until
                    // the matching END line clears it.
                    if (IsCommanSubOrFuncion(MySDT["Command line"].ToString().ToUpper(), ref SubOrFuncionName)) { this.SourceCode = this.SourceCode + InsertVariablesDeclarations(SubOrFuncionName, ref SourceCodeRowNumber, false); }
                    if (IsCommanSubOrFuncionEnd(MySDT["Command line"].ToString().ToUpper())) { SubOrFuncionName = ""; }
                    if (SourceCodeNumberInCaseError != -1 && SourceCodeNumberInCaseError <= SourceCodeRowNumber)
                    {
                        RowNumber = RowNumber - 1;
                        this.SourceCode = RowNumber.ToString();
                        return this.SourceCode;
                    }
                }
                else
                {
                    // Skipped rows still advance RowNumber, which keeps it equal to the source row
                    // index for the error mapping and for the numbers written into
                    // SaveVariableValue calls.
                    RowNumber = RowNumber + 1;
                }
            }
            // Reached only when no early return happened; in error mode the script text is then
            // discarded, and "-1" means the requested line lies beyond the generated script.
            SaveAllVariables();
            if (SourceCodeNumberInCaseError != -1)
            {
                return "-1";
            }
            else
            {
                return this.SourceCode;
            }
            #endregion
        }

        /// <summary>
        /// Get VBSCommand
        /// </summary>
        public string GetVBSCommand(DataRow SDT, ref int RowNumber, ref int SourceCodeRowNumber, string SubOrFuncionName)
        {
            // Builds one row's fragment in this.SourceCode, advancing RowNumber by exactly one and
            // SourceCodeRowNumber by the number of lines emitted. With a variable the branch order
            // is wizard, unbreakable, structural keyword, table, dataset, CALL, dotted target,
            // HALT, SET, then plain assignment. A change to the lines a branch emits must also
            // change its SourceCodeRowNumber step, or error lines map to the wrong row.
            this.SourceCode = "";
            string EndVarName = "";

            string VarName = SDT["Variable"].ToString().Trim();
            // Level sets indentation at four spaces per step, so Level 2 gives eight spaces;
            // int.Parse throws if Level is not an integer. For comment rows an apostrophe is
            // appended, and since the same prefix starts each line the row emits, the whole
            // fragment becomes a VBScript comment.
            string CodeIndention = new string(' ', 4 * int.Parse(SDT["Level"].ToString()));
            if (SDT["MacroCodeType"].ToString().Trim() == "1")
            {
                //Comment
                CodeIndention = CodeIndention + "'";
            }
            #region -   -
            if (VarName != "")
            {
                if (IsWizard(SDT["Command line"].ToString()))
                {
                    this.AllVariables.Rows.Add(VarName);
                    // Only rows whose Stream column holds bytes pass them on; WizardFormCommand
                    // uses them only for TABLEGRIDDEFAULTSTYLE.
                    if (DBNull.Value.Equals(SDT["Stream"]))
                    {
                        if (!WizardFormCommand(CodeIndention, VarName, RowNumber, SDT["Command line"].ToString(), ref SourceCodeRowNumber)) { }
                    }
                    else
                    {
                        WizardFormCommand(CodeIndention, VarName, RowNumber, SDT["Command line"].ToString(), ref SourceCodeRowNumber, (byte[])SDT["Stream"]);
                    }
                    RowNumber = RowNumber + 1;
                }
                else if (IsCommandUnBReakable(SDT["Command line"].ToString(), false))
                {
                    // The false argument keeps structural keyword lines out of this branch, so
                    // such a line with a variable falls to the next branch and is written verbatim
                    // without the assignment.
                    this.AllVariables.Rows.Add(VarName);
                    // Split, Array and Filter return arrays; lines using them, and raw lines
                    // marked with a leading VBS (those four characters are cut), are assigned in
                    // one line with no SaveVariableValue call.
                    if (SDT["Command line"].ToString().ToUpper().StartsWith("VBS "))
                    {
                        this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + (VarName + " = " + SDT["Command line"].ToString().Substring(4));
                    }
                    else
                    {
                        this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + (VarName + " = " + SDT["Command line"].ToString());
                    }
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 1;
                }
                else if (IsCommandWithoutVariable(SDT["Command line"].ToString()))
                {
                    // Structural lines such as IF, FOR, SELECT CASE, SUB or DIM are written
                    // verbatim, and the Variable column is ignored.
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + SDT["Command line"].ToString();
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 1;
                }
                else if (IsCommandReturnsTable(SDT["Command line"].ToString()))
                {
                    // Three lines: the result goes into Tables.Table, is named after the variable,
                    // and the save call passes an empty value.
                    this.AllVariables.Rows.Add(VarName);
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") +
                                            CodeIndention + "Tables.Table = " + SDT["Command line"].ToString() + "\r\n" +
                                            CodeIndention + "Tables.SetTableName(\"" + VarName + "\")\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\",\"\") Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 3;
                }
                else if (IsCommandReturnsDataset(SDT["Command line"].ToString()))
                {
                    // Same three-line pattern as tables, through Datasets.Dataset and
                    // Datasets.SetDataSetName; the save call still goes through Tables.
                    this.AllVariables.Rows.Add(VarName);
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") +
                                            CodeIndention + "Datasets.Dataset = " + SDT["Command line"].ToString() + "\r\n" +
                                            CodeIndention + "Datasets.SetDataSetName(\"" + VarName + "\")\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\",\"\") Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 3;
                }
                else if (IsVBStatement(SDT["Command line"].ToString()))
                {
                    this.AllVariables.Rows.Add(VarName);
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") +
                                            CodeIndention + SDT["Command line"].ToString().Trim() + "\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"\",\"\") Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 2;
                }
                else if (IsObjectSetPropery(VarName))
                {
                    // A dotted name is a property target: it gets no DIM in the first pass but is
                    // assigned and saved like a variable. An empty command becomes the VBScript
                    // keyword EMPTY, so the assignment stays valid.
                    this.AllVariables.Rows.Add(VarName);
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") +
                                            CodeIndention + VarName + " = " + (SDT["Command line"].ToString() == "" ? "EMPTY" : SDT["Command line"].ToString()) + "\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\"," + VarName + ",vartype(" + VarName + ")) Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 2;
                }
                else if (IsHALT(SDT["Command line"].ToString()))
                {
                    // HALT is written as a statement in call form, and the assigned variable is
                    // not used.
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") +
                                            CodeIndention + RemoveBreakets(SDT["Command line"].ToString().Trim()) + "\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"\",\"\") Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 2;
                }
                else if (VarName.ToUpper().StartsWith("SET "))
                {
                    // A variable starting with SET yields an object assignment such as "SET x =
                    // obj", which is neither saved nor registered.
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + VarName + " = " + SDT["Command line"].ToString().Trim();
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 1;
                }
                else
                {
                    // Default: assign and save. EndVarName is empty, so the saved name equals
                    // VarName, and vartype passes the VBScript type code of the value alongside
                    // it.
                    this.AllVariables.Rows.Add(VarName + EndVarName);
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") +
                                            CodeIndention + VarName + " = " + (SDT["Command line"].ToString() == "" ? "EMPTY" : SDT["Command line"].ToString()) + "\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + EndVarName + "\"," + VarName + ",vartype(" + VarName + ")) Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 2;
                }
            }
            else
            {
                // Rows without a variable go through a shorter chain; wizard and unbreakable rows
                // are emitted as above, minus the assignment.
                if (IsWizard(SDT["Command line"].ToString()))
                {
                    if (DBNull.Value.Equals(SDT["Stream"]))
                    {
                        if (!WizardFormCommand(CodeIndention, VarName, RowNumber, SDT["Command line"].ToString(), ref SourceCodeRowNumber)) { }
                    }
                    else
                    {
                        WizardFormCommand(CodeIndention, VarName, RowNumber, SDT["Command line"].ToString(), ref SourceCodeRowNumber, (byte[])SDT["Stream"]);
                    }
                    RowNumber = RowNumber + 1;
                }
                else if (IsCommandUnBReakable(SDT["Command line"].ToString(), false))
                {
                    if (SDT["Command line"].ToString().ToUpper().StartsWith("VBS "))
                    {
                        this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + SDT["Command line"].ToString().Substring(4);
                    }
                    else
                    {
                        this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + SDT["Command line"].ToString();
                    }
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 1;
                }
                else if (IsCommandWithoutVariable(SDT["Command line"].ToString()))
                {
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + SDT["Command line"].ToString();
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 1;
                }
                else if (IsVBStatement(SDT["Command line"].ToString()))
                {
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") +
                                            CodeIndention + SDT["Command line"].ToString().Trim() + "\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"\",\"\") Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 2;
                }
                else if (SDT["Command line"].ToString().ToUpper().StartsWith("SET "))
                {
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + SDT["Command line"].ToString().Trim();
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 1;
                }
                else
                {
                    // Any other line is treated as a procedure call: RemoveBreakets turns
                    // Name(args) into Name args, and the save call with empty name and value
                    // follows.
                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + CodeIndention + RemoveBreakets(SDT["Command line"].ToString().Trim()) + "\r\n" +
                                            CodeIndention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"\",\"\") Then halt";
                    RowNumber = RowNumber + 1;
                    SourceCodeRowNumber = SourceCodeRowNumber + 2;
                }
            }
            #endregion
            return this.SourceCode;
        }
        /// <summary>
        /// Rewrites a call written with parentheses into statement form by replacing the first "("
        /// with a space and dropping the last ")". The line comes back unchanged when a quote or
        /// "=" appears before the first "(", when a quote appears after the last ")", or when
        /// either bracket is missing. Example: Wizard.Message("Hi") becomes Wizard.Message "Hi",
        /// while x = f(1) stays as it is.
        /// </summary>
        private string RemoveBreakets(string SourceCode)
        {
            int StartMarker = -1;
            int EndMarker = -1;
            for (int i = 0; i < SourceCode.Length; i++)
            {
                if (SourceCode.Substring(i, 1) == "\"")
                {
                    return SourceCode;
                }
                else if (SourceCode.Substring(i, 1) == "=")
                {
                    return SourceCode;
                }
                else if (SourceCode.Substring(i, 1) == "(")
                {
                    StartMarker = i;
                    break;
                }
            }
            for (int i = SourceCode.Length - 1; i >= 0; i--)
            {
                if (SourceCode.Substring(i, 1) == "\"")
                {
                    return SourceCode;
                }
                else if (SourceCode.Substring(i, 1) == ")")
                {
                    EndMarker = i;
                    break;
                }
            }
            if (StartMarker != -1 && EndMarker != -1)
            {
                // The closing bracket is removed first: it lies after the opening one, so cutting
                // it leaves StartMarker pointing at the same character.
                string res = SourceCode.Substring(0, EndMarker) + SourceCode.Substring(EndMarker + 1);
                res = res.Substring(0, StartMarker) + " " + res.Substring(StartMarker + 1);
                return res;
            }
            else
            {
                return SourceCode;
            }
        }
        /// <summary>
        /// Emits a wizard row into this.SourceCode, advancing SourceCodeRowNumber per line but
        /// never RowNumber, which the caller advances; it returns true. ShowWizard is followed by
        /// code that reloads wizard variables, while other wizard commands become an assignment
        /// with the variable name injected, a table load, or a statement.
        /// </summary>
        private bool WizardFormCommand(string Indention, string VarName, int RowNumber, string CommandLine, ref int SourceCodeRowNumber, Byte[] StreamFeld = null)
        {
            string resultVariableName = "";
            int PageNumber = -1;
            string WizardCommand = GetWizardCommand(CommandLine, ref resultVariableName, ref PageNumber);
            if (WizardCommand != null)
            {
                switch (WizardCommand.ToUpper())
                {
                    case "SHOWWIZARD":
                        #region - form command Wizard.ShowWizard(Wizard_1) -
                        // With a variable, the dialog result is assigned, and a Select Case on
                        // Wizard.GetCPN chooses which page's variables to reload. Example with
                        // MaxPageNumber 2: Case "1-2",":1" reloads page-1 variables, then Case
                        // "Finish",":2" reloads page-2 variables.
                        if (VarName != "")
                        {
                            this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + VarName + " = " + CommandLine;
                            SourceCodeRowNumber = SourceCodeRowNumber + 1;
                            if (MaxPageNumber != -1)
                            {
                                this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + "Select Case  Wizard.GetCPN(" + VarName + ")";
                                SourceCodeRowNumber = SourceCodeRowNumber + 1;
                                for (int i = 0; i <= MaxPageNumber - 1; i++)
                                {
                                    int CurPageNumber = i + 1;
                                    if (i < MaxPageNumber - 1)
                                    {
                                        int NextPageNumber = CurPageNumber + 1;
                                        this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + "    Case \"" + CurPageNumber.ToString() + "-" + NextPageNumber.ToString() + "\",\":" + CurPageNumber.ToString() + "\"";
                                        SourceCodeRowNumber = SourceCodeRowNumber + 1;
                                    }
                                    else
                                    {
                                        this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + "    Case \"Finish\",\":" + CurPageNumber.ToString() + "\"";
                                        SourceCodeRowNumber = SourceCodeRowNumber + 1;
                                    }
                                    // Only variables recorded for this page are reloaded under its
                                    // Case; rows stored with page -1 match none.
                                    DataRow[] DR = this.WizardVariablesForVBS.Select("[PageNumber]='" + CurPageNumber.ToString() + "'");
                                    for (int ii = 0; ii < DR.Length; ii++)
                                    {
                                        this.SourceCode = this.SourceCode + "\r\n" + Indention + "        " + DR[ii][0].ToString() + " = Wizard.GetVariableResult(\"" + DR[ii][0].ToString() + "\")";
                                        SourceCodeRowNumber = SourceCodeRowNumber + 1;
                                    }
                                }
                                this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + "End Select";
                                SourceCodeRowNumber = SourceCodeRowNumber + 1;
                            }
                        }
                        else
                        {
                            // Without a variable there is no page test: every recorded wizard
                            // variable is reloaded after the command.
                            this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + CommandLine;
                            SourceCodeRowNumber = SourceCodeRowNumber + 1;
                            for (int i = 0; i < this.WizardVariablesForVBS.Rows.Count; i++)
                            {
                                this.SourceCode = this.SourceCode + "\r\n" + Indention + this.WizardVariablesForVBS.Rows[i][0].ToString() + " = Wizard.GetVariableResult(\"" + this.WizardVariablesForVBS.Rows[i][0].ToString() + "\")";
                                SourceCodeRowNumber = SourceCodeRowNumber + 1;
                            }
                        }
                        // The save call passes the variable and its vartype, or an empty string
                        // when there is no variable.
                        this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\"," + (VarName != "" ? VarName + ",vartype(" + VarName + ")" : "\"\"") + ") Then halt";
                        SourceCodeRowNumber = SourceCodeRowNumber + 1;
                        #endregion
                        break;
                    default:
                        #region - form other commands -
                        if (VarName.Trim() != "")
                        {
                            // IsCommandReturnsTable also matches .GetDataTableSelectedRows, so a
                            // wizard row using it with a variable takes this Tables.Table form.
                            if (IsCommandReturnsTable(CommandLine))
                            {
                                this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + "Tables.Table = " + CommandLine + "\r\n" + Indention +
                                                     "Tables.SetTableName(\"" + VarName + "\")\r\n" +
                                                     Indention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\",\"\") Then halt";
                                SourceCodeRowNumber = SourceCodeRowNumber + 3;
                            }
                            else
                            {
                                // The variable's name is injected into the call's arguments; for
                                // example Wizard.Cmd(1) with variable v becomes v =
                                // Wizard.Cmd("v",1).
                                this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + (VarName.Trim() != "" ? VarName + " = " : "") +
                                                      InsertVariableNameInParameter(CommandLine, VarName) + "\r\n" +
                                                      Indention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\"," + VarName + ",vartype(" + VarName + ")) Then halt";
                                SourceCodeRowNumber = SourceCodeRowNumber + 2;
                            }
                        }
                        else
                        {
                            // The grid style text is stored in the Stream column as UTF-16 bytes.
                            // Its double quotes are doubled so it can sit inside a VBScript string
                            // literal, and "\r" and "\n" are removed so the literal stays on one line. For
                            // example, Wizard.TableGridDefaultStyle("") becomes
                            // Wizard.TableGridDefaultStyle "content".
                            if (CommandLine.ToUpper().IndexOf("TABLEGRIDDEFAULTSTYLE") != -1 && StreamFeld != null)
                            {
                                string Content = System.Text.Encoding.Unicode.GetString(StreamFeld);
                                if (Content.Trim() != "")
                                {
                                    Content = Content.Replace("\"", "\"\"").Replace("\r", "").Replace("\n", "");
                                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention +
                                                            RemoveBreakets(CommandLine).Replace("\"\"", "") + "\"" + Content + "\" \r\n" +
                                                            Indention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\",\"\") Then halt";
                                }
                                else
                                {
                                    // Empty or whitespace-only content leaves the call as written,
                                    // only converted to statement form.
                                    this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + RemoveBreakets(CommandLine) + "\r\n" +
                                                            Indention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\",\"\") Then halt";
                                }
                            }
                            else
                            {
                                this.SourceCode = (this.SourceCode == "" ? "" : this.SourceCode + "\r\n") + Indention + RemoveBreakets(CommandLine) + "\r\n" +
                                                        Indention + "IF Tables.SaveVariableValue(" + RowNumber.ToString() + ",\"" + VarName + "\",\"\") Then halt";
                            }
                            // Each path in this block writes exactly two lines.
                            SourceCodeRowNumber = SourceCodeRowNumber + 2;
                        }
                        #endregion
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Scans WizardVariablesForVBS for the highest PageNumber; an empty table gives -1, and
        /// rows stored with -1 count like any other value.
        /// </summary>
        private int GetMaxPageNumber()
        {
            int MaxNumber = -1;
            for (int i = 0; i < this.WizardVariablesForVBS.Rows.Count; i++)
            {
                if (int.Parse(this.WizardVariablesForVBS.Rows[i]["PageNumber"].ToString()) > MaxNumber)
                {
                    MaxNumber = int.Parse(this.WizardVariablesForVBS.Rows[i]["PageNumber"].ToString());
                }
            }
            return MaxNumber;
        }
        /// <summary>
        /// Injects the variable name as a quoted argument. A Wizard.GetVariableResult( call,
        /// matched case-sensitively, is returned unchanged. Wizard.Message( gets the name as the
        /// last argument, with the final character taken to be the closing bracket, any other call
        /// gets it as the first argument, and a line with no "(" is unchanged. Example:
        /// Wizard.Message("Hi") with r gives Wizard.Message("Hi","r").
        /// </summary>
        private string InsertVariableNameInParameter(string CommandLine, string VaruableName)
        {
            int StartIndex = CommandLine.IndexOf("(");
            if (CommandLine.IndexOf("Wizard.GetVariableResult(") != -1)
            {
                return CommandLine;
            }
            else if (CommandLine.ToUpper().IndexOf("WIZARD.MESSAGE(") != -1)
            {
                return CommandLine.Substring(0, CommandLine.Length - 1) + ",\"" + VaruableName.Trim() + "\")";
            }
            else if (StartIndex != -1)
            {
                return CommandLine.Substring(0, StartIndex + 1) + "\"" + VaruableName.Trim() + "\"," + CommandLine.Substring(StartIndex + 1);
            }
            else
            {
                return CommandLine;
            }
        }
        /// <summary>
        /// Inserts RowIndex as the first argument after removing every space from the line. Example
        /// with RowIndex 5: "F ( )" becomes "F(5)" and "F(a, b)" becomes "F(5,a,b)". Without any
        /// bracket the original line comes back, spaces included.
        /// </summary>
        private string InsertRowNumberInParameter(string CommandLine, int RowIndex)
        {
            string NewComLine = CommandLine.Replace(" ", "");
            int StartIndex = NewComLine.IndexOf("(");
            int EndIndex = NewComLine.IndexOf(")");
            if (EndIndex == StartIndex + 1)
            {
                return NewComLine.Substring(0, StartIndex + 1) + RowIndex.ToString() + NewComLine.Substring(StartIndex + 1);
            }
            else if (StartIndex != -1)
            {
                return NewComLine.Substring(0, StartIndex + 1) + RowIndex.ToString() + "," + NewComLine.Substring(StartIndex + 1);
            }
            else
            {
                return CommandLine;
            }
        }
        //Get Wizard Command
        private string GetWizardCommand(string CommandLine, ref string resultVariableName, ref int PageNumber)
        {
            // Parses Wizard.Name(first, second, ...). The text between "Wizard." and the first "("
            // becomes the upper-cased command, the first argument without quotes becomes
            // resultVariableName, and the second becomes PageNumber if it parses as an integer. A
            // failed parse leaves PageNumber as the caller set it, and without a "(" the command
            // is empty. Example: Wizard.Cmd("a,b", 2) gives CMD, a,b and 2.
            String WizardCommand = "";
            resultVariableName = "";
            //length = "WIZARD.".Length = 7
            int SP = CommandLine.ToUpper().IndexOf("WIZARD.") + 7;
            int BrIndex = CommandLine.IndexOf("(", SP);
            if (BrIndex != -1)
            {
                WizardCommand = CommandLine.ToUpper().Substring(SP, BrIndex - SP).Trim().ToUpper();
                int EndIndex = GetEndIndex_OmmitDoubleApostrophe(CommandLine, BrIndex);
                if (EndIndex != -1)
                {
                    resultVariableName = CommandLine.Substring(BrIndex + 1, EndIndex - BrIndex - 1).Replace("\"", "").Trim();
                    SP = EndIndex;
                    EndIndex = GetEndIndex_OmmitDoubleApostrophe(CommandLine, SP);
                    if (EndIndex != -1)
                    {
                        try
                        {
                            PageNumber = int.Parse(CommandLine.Substring(SP + 1, EndIndex - SP - 1).Trim());
                        }
                        catch { }
                    }
                }
            }
            // Every parsed row can raise MaxPageNumber, whichever pass calls this.
            if (PageNumber > MaxPageNumber)
            {
                MaxPageNumber = PageNumber;
            }
            return WizardCommand;
        }
        /// <summary>
        /// Finds the comma or ")" that ends the argument after StartIndex. If a double quote comes
        /// before that delimiter, the search restarts after the closing quote, so commas inside a
        /// string literal are skipped. Example: from the "(" of Wizard.Cmd("a,b", 2) it skips the
        /// comma inside "a,b" and returns the one before 2.
        /// </summary>
        private int GetEndIndex_OmmitDoubleApostrophe(string CommandLine, int StartIndex)
        {
            int EndIndex = CommandLine.IndexOf(",", StartIndex + 1);
            if (EndIndex == -1) { EndIndex = CommandLine.IndexOf(")", StartIndex + 1); }

            // A missing quote gives -1, which is below any delimiter found; the code then falls
            // back to StartIndex and searches again from there, reaching the same delimiter.
            int DobApostrIndex = CommandLine.IndexOf('"', StartIndex);
            if (DobApostrIndex < EndIndex)
            {
                if (DobApostrIndex != -1) { DobApostrIndex = CommandLine.IndexOf('"', DobApostrIndex + 1); }
                if (DobApostrIndex == -1) { DobApostrIndex = StartIndex; }
                EndIndex = CommandLine.IndexOf(",", DobApostrIndex + 1);
                if (EndIndex == -1) { EndIndex = CommandLine.IndexOf(")", DobApostrIndex + 1); }
            }
            return EndIndex;
        }
        /// <summary>
        /// True when the line, trimmed and with spaces collapsed, begins with REPORT. in any letter
        /// case.
        /// </summary>
        private bool IsReport(string SommandLine)
        {
            string comLine = RemoveRerundantSimbols(SommandLine.Trim());
            int len = comLine.Length;
            //length = "REPORT.".Length = 7
            if (len >= 7 && comLine.ToUpper().Substring(0, 7) == "REPORT.") { return true; }
            return false;
        }
        /// <summary>
        /// Same test with WIZARD.; leading spaces are trimmed, so an indented wizard call still
        /// counts.
        /// </summary>
        private bool IsWizard(string SommandLine)
        {
            string comLine = RemoveRerundantSimbols(SommandLine.Trim());
            int len = comLine.Length;
            //length = "WIZARD.".Length = 7
            if (len >= 7 && comLine.ToUpper().Substring(0, 7) == "WIZARD.") { return true; }
            return false;
        }
        /// <summary>
        /// The appended space lets a bare CALL match "CALL ", while a word such as CALLER does not.
        /// </summary>
        public bool IsVBStatement(string CommandLine)
        {
            string comLine = RemoveRerundantSimbols(CommandLine).Trim().ToUpper() + " ";
            int len = comLine.Length;
            //length = "CALL ".Length = 5
            if (len >= 5 && comLine.Substring(0, 5) == "CALL ") { return true; }
            return false;
        }
        /// <summary>
        /// Only a line that is exactly HALT after trimming, in any case, qualifies; HALT followed
        /// by arguments does not.
        /// </summary>
        public bool IsHALT(string CommandLine)
        {
            string comLine = RemoveRerundantSimbols(CommandLine).Trim();
            int len = comLine.Length;
            if (len == 4 && comLine.ToUpper() == "HALT") { return true; }
            return false;
        }
        /// <summary>
        /// Any dot in the name counts as an object property target, for example obj.Value.
        /// </summary>
        public bool IsObjectSetPropery(string VariableName)
        {
            if (VariableName.IndexOf('.') != -1) { return true; }
            return false;
        }
        /// <summary>
        /// Flags lines built with Split, Array or Filter, or marked with a leading VBS, after
        /// upper-casing and removing spaces. ISARRAY( hides ARRAY(, so a line containing IsArray is
        /// not flagged for Array even if it also calls Array. With the default argument, structural
        /// keyword lines count as well.
        /// </summary>
        public bool IsCommandUnBReakable(string CommandLine, bool CheckCommandWithoutVariable = true)
        {
            if (CheckCommandWithoutVariable)
            {
                if (IsCommandWithoutVariable(CommandLine)) { return true; }
            }
            string comLine = RemoveRerundantSimbols(CommandLine).Trim().ToUpper() + " ";
            if (comLine.Replace(" ", "").IndexOf("SPLIT(") != -1) { return true; }
            if (comLine.Replace(" ", "").IndexOf("ISARRAY(") == -1 && comLine.Replace(" ", "").IndexOf("ARRAY(") != -1) { return true; }
            if (comLine.Replace(" ", "").IndexOf("FILTER(") != -1) { return true; }
            if (comLine.ToUpper().StartsWith("VBS ")) { return true; }
            return false;
        }
        /// <summary>
        /// Recognises VBScript block and declaration keywords at the start of the line. The
        /// appended space lets bare keywords match, so NEXT, LOOP or END IF alone count, and
        /// collapsed spaces let END  IF match too; MSGBOX. is matched as an object prefix.
        /// </summary>
        public bool IsCommandWithoutVariable(string CommandLine)
        {
            string comLine = RemoveRerundantSimbols(CommandLine).Trim().ToUpper() + " ";
            if (comLine.StartsWith("SELECT CASE ")) { return true; }
            if (comLine.StartsWith("CASE ")) { return true; }
            if (comLine.StartsWith("END SELECT ")) { return true; }
            if (comLine.StartsWith("FOR ")) { return true; }
            if (comLine.StartsWith("EXIT FOR ")) { return true; }
            if (comLine.StartsWith("NEXT ")) { return true; }
            if (comLine.StartsWith("DO WHILE ")) { return true; }
            if (comLine.StartsWith("EXIT DO ")) { return true; }
            if (comLine.StartsWith("LOOP ")) { return true; }
            if (comLine.StartsWith("DIM ")) { return true; }
            if (comLine.StartsWith("OPTION EXPLICIT ")) { return true; }
            if (comLine.StartsWith("CALL ")) { return true; }
            if (comLine.StartsWith("SUB ")) { return true; }
            if (comLine.StartsWith("END SUB ")) { return true; }
            if (comLine.StartsWith("FUNCTION ")) { return true; }
            if (comLine.StartsWith("END FUNCTION ")) { return true; }
            if (comLine.StartsWith("IF ")) { return true; }
            if (comLine.StartsWith("ELSE ")) { return true; }
            if (comLine.StartsWith("ELSEIF ")) { return true; }
            if (comLine.StartsWith("END IF ")) { return true; }
            if (comLine.StartsWith("MSGBOX.")) { return true; }
            return false;
        }
        /// <summary>
        /// Trims and collapses runs of spaces to one; the loop repeats because a single Replace
        /// pass only halves a run, so four spaces become two, then one.
        /// </summary>
        private string RemoveRerundantSimbols(string SommandLine)
        {
            string comLine = SommandLine.Trim();
            while (comLine.IndexOf("  ") != -1) { comLine = comLine.Replace("  ", " "); }
            return comLine;
        }
        /// <summary>
        /// Looks for .GETDATATABLE anywhere in the line, ignoring spaces and case, so longer member
        /// names that start with it match too.
        /// </summary>
        public bool IsCommandReturnsTable(string SommandLine)
        {
            if (SommandLine.Replace(" ", "").ToUpper().IndexOf(".GETDATATABLE") > -1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same test for .GETDATASET.
        /// </summary>
        private bool IsCommandReturnsDataset(string SommandLine)
        {
            if (SommandLine.Replace(" ", "").ToUpper().IndexOf(".GETDATASET") > -1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates the two columns on first use and otherwise empties the rows, so the table is
        /// reused across calls; it also resets MaxPageNumber before the wizard pass.
        /// </summary>
        private void ClearWizardVariablesForVBS()
        {
            MaxPageNumber = 1;
            if (this.WizardVariablesForVBS.Columns.Count == 0)
            {
                this.WizardVariablesForVBS.Columns.Add("VariableName", typeof(String));
                this.WizardVariablesForVBS.Columns.Add("PageNumber", typeof(Int32));
            }
            if (this.WizardVariablesForVBS.Rows.Count != 0) { this.WizardVariablesForVBS.Clear(); }
        }
        /// <summary>
        /// Same lazy schema setup for the declaration table; it resets MaxPageNumber too, and the
        /// wizard pass resets it again.
        /// </summary>
        private void ClearSubOrFunctionVariables()
        {
            MaxPageNumber = 1;
            if (this.SubOFunctionVariables.Columns.Count == 0)
            {
                this.SubOFunctionVariables.Columns.Add("Name", typeof(String));
                this.SubOFunctionVariables.Columns.Add("VariablesDeclaration", typeof(String));
            }
            if (this.SubOFunctionVariables.Rows.Count != 0) { this.SubOFunctionVariables.Clear(); }
        }
        /// <summary>
        /// Same lazy setup with a single Name column.
        /// </summary>
        private void ClearAllVariables()
        {
            if (this.AllVariables.Columns.Count == 0)
            {
                this.AllVariables.Columns.Add("Name", typeof(String));
            }
            if (this.AllVariables.Rows.Count != 0) { this.AllVariables.Clear(); }
        }
        /// <summary>
        /// Maps a line of the generated script to a source row index by running CreateVBSCode in
        /// error mode; -1 means a null table or a line beyond the script. The line number must not
        /// be -1, because CreateVBSCode then returns the script text and int.Parse throws.
        /// </summary>
        public int CalculateSourceDataTableIndex(DataTable SourceDT, Tables pMyTables, int SourceCodeLineNumber)
        {
            if (SourceDT == null) { return -1; }
            return int.Parse(CreateVBSCode(SourceDT, pMyTables, SourceCodeLineNumber));
        }
        /// <summary>
        /// Expects an upper-cased line. On SUB or FUNCTION it stores the routine name through the
        /// ref argument and returns true; otherwise the argument is left untouched.
        /// </summary>
        private bool IsCommanSubOrFuncion(string ComLine, ref string SubOrFuncionName)
        {
            int len = ComLine.Length;
            //length = "SUB ".Length = 4
            if (len >= 4 && ComLine.Substring(0, 4) == "SUB ")
            {
                SubOrFuncionName = GetSubOrFuncion(ComLine, 4);
                return true;
            }
            //length = "FUNCTION ".Length = 9
            if (len >= 9 && ComLine.Substring(0, 9) == "FUNCTION ")
            {
                SubOrFuncionName = GetSubOrFuncion(ComLine, 9);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the text between the keyword and the first "(", or up to the end when there is
        /// none. Example: SUB FOO(A) with startpoz 4 gives FOO.
        /// </summary>
        private string GetSubOrFuncion(string ComLine, int startpoz)
        {
            int BrIndex = ComLine.IndexOf("(");
            if (BrIndex != -1) { return ComLine.Substring(startpoz, BrIndex - startpoz); }
            return ComLine.Substring(startpoz);
        }
        /// <summary>
        /// Also expects upper case; no trailing space is required, so any line starting with END
        /// SUB or END FUNCTION matches.
        /// </summary>
        private bool IsCommanSubOrFuncionEnd(string ComLine)
        {
            int len = ComLine.Length;
            //length = "END SUB".Length = 7
            if (len >= 7 && ComLine.Substring(0, 7) == "END SUB") { return true; }
            //length = "END FUNCTION".Length = 12
            if (len >= 12 && ComLine.Substring(0, 12) == "END FUNCTION") { return true; }
            return false;
        }
        /// <summary>
        /// Skips a variable named like the routine and adds each (routine, variable) pair once; the
        /// stored name is trimmed.
        /// </summary>
        private void AddVariableForSubOrFuncion(string SubOrFunctionName, string VariableName)
        {
            if (SubOrFunctionName.Trim().ToUpper() == VariableName.Trim().ToUpper()) { return; }
            DataRow[] DR = this.SubOFunctionVariables.Select("Name='" + SubOrFunctionName + "' AND VariablesDeclaration='" + VariableName + "'");
            if (DR.Length == 0) { this.SubOFunctionVariables.Rows.Add(SubOrFunctionName, VariableName.Trim()); }
        }
        /// <summary>
        /// Builds one DIM line per declaration stored under the routine name and adds one to
        /// SourceCodeRowNumber per line. Global declarations are joined without a leading break
        /// because the header already ends with one; routine declarations each start with a break
        /// because they follow the SUB or FUNCTION line.
        /// </summary>
        private string InsertVariablesDeclarations(string SubOrFunctionName, ref int SourceCodeRowNumber, bool IsGlobalVariables)
        {
            string VariablesDeclaration = "";
            DataRow[] MyRows = this.SubOFunctionVariables.Select("Name='" + SubOrFunctionName + "'");
            if (MyRows.Length != 0)
            {
                for (int i = 0; i < MyRows.Length; i++)
                {
                    SourceCodeRowNumber = SourceCodeRowNumber + 1;
                    if (IsGlobalVariables)
                    {
                        VariablesDeclaration = VariablesDeclaration + (VariablesDeclaration == "" ? "" : "\r\n") + "DIM " + MyRows[i]["VariablesDeclaration"].ToString();
                    }
                    else
                    {
                        VariablesDeclaration = VariablesDeclaration + "\r\nDIM " + MyRows[i]["VariablesDeclaration"].ToString();
                    }
                }
            }
            return VariablesDeclaration;
        }
        /// <summary>
        /// Passes the recorded names to MyTables.AddVariable sorted by name; a name assigned in
        /// several rows is passed once per row.
        /// </summary>
        private void SaveAllVariables()
        {
            DataRow[] MyRows = this.AllVariables.Select("", "[Name]");
            for (int i = 0; i < MyRows.Length; i++)
            {
                this.MyTables.AddVariable(MyRows[i]["Name"].ToString());
            }
        }
    }
}
