/*
 * Upgrades an existing database schema and settings for two versions, as methods of
 * DatabaseUpgrader that work on ActiveDatabase and pass its CE and server connection and
 * transaction objects to every MyORIS_Tools call. UpgradeTo_6_0_0_7046 chains Upgrade_* helpers,
 * each checked so the first false return aborts the step, with raw SQL from RunSQLCommand, some
 * batches of which are followed by an ErrorAnalizer check. In that step TransactionDate becomes
 * NOT NULL, HasEntries becomes a NOT NULL bit defaulting to 0, and OA_Country is introduced with
 * ID columns, lookup view fields and names copied from InitDatabase. UpgradeTo_6_0_0_6992 renames
 * option keys and sections in OA_SystemOptions through the small helpers at the end, which build
 * their SQL by string concatenation. In OA_SystemOptions, section rows carry SectionName (inserted
 * here with ParentID 0) and key rows point to their section row through ParentID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using OA_InterfaceOptions;
namespace MelroRo
{
	public partial class DatabaseUpgrader
	{
		/// <summary>
		/// Every Upgrade_* result is tested and a false return ends the method with false, so later
		/// steps in it never run; RunSQLCommand results are not tested one by one and only count at
		/// the ErrorAnalizer calls after them.
		/// </summary>
		private bool UpgradeTo_6_0_0_7046()
		{

		  MyORIS_Interface.Progress(-1);
		  MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.7046");

		  if (!Upgrade_AddRemoveTableFields("OA_Employee", "TypeOfConsumption", "int", "true", "", true))
		    return false;


      //არსებული თარიღები გადაიწერება TransactionDate ველში
      if (!Upgrade_AddRemoveIndexes("OA_Transactions", "TransactionDate", "TransactionDate", false, false))
        return false;

      // Copies DocumentDate into TransactionDate on rows where TransactionDate is NULL; the NOT
      // NULL change on the next line would fail while any such row remained, so this UPDATE must
      // come first.
      MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [TransactionDate]=[DocumentDate] WHERE [TransactionDate] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      // Both statements run even if the first one failed, because RunSQLCommand's outcome is not
      // inspected here.
      MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Transactions] ALTER COLUMN  [TransactionDate] [datetime] NOT NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

      // ErrorAnalizer on ActiveDatabase is the check for the UPDATE and ALTER above; a false
      // result stops the upgrade before the index is handled again and before any view change.
      if (!ErrorAnalizer(ActiveDatabase))
        return false;

      // The same index call as before the UPDATE, now with its last flag true, so the ALTER COLUMN
      // runs between the two index calls; SQL Server refuses to alter a column that an index
      // depends on.
      if (!Upgrade_AddRemoveIndexes("OA_Transactions", "TransactionDate", "TransactionDate", false, true))
        return false;



      //ViewOA_ManufacturingExecution

      if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Date", "DocumentDate", "71780d54-0ab5-4592-85c5-a58af055d01f", false, false, false, false, "", "", "", "", false, "", 40, false, false, false))
				return false;

      // Same view, field name Date and identifier as the call just above, but sourced from
      // TransactionDate with the last flag true, where the call above used DocumentDate and false;
      // together they move the Date column of ViewOA_ManufacturingExecution onto the now mandatory
      // TransactionDate.
      if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Date", "TransactionDate", "71780d54-0ab5-4592-85c5-a58af055d01f", false, false, false, false, "", "", "", "", false, "", 40, false, false, true))
        return false;



			// Each macro call passes only a name with empty strings and false, and is checked like
			// the other helpers, so a failure on any macro skips everything after it.
			if (!Upgrade_Macro("FormManufacturingExecutions_Parameters", "", "", false))
				return false;
			if (!Upgrade_Macro("FormReturnToSupplierOperations_Download waybill", "", "", false))
				return false;

      if (!Upgrade_Macro("FormReturnFromCustomers_UploadWaybill", "", "", false))
				return false;
			if (!Upgrade_Macro("FormSupplyOperations_PrintWeybill", "", "", false))
				return false;
			if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false))
				return false;
      if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false))
				return false;
      if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false))
				return false;
      if (!Upgrade_Task("6F197471-E5EF-46CB-A333-84683C685D7A", "32EA04F0-04B8-43CA-9A88-328F6DAC5BD1", "ddd76d39-7579-467c-b95b-395e55e224e7", false))
				return false;


			// ViewName and IsDefault are added to OA_TaskMenu ahead of the two Upgrade_Task calls
			// that follow.
			if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "ViewName", "nvarchar(100)", "True", "", true))
				return false;
			if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "IsDefault", "bit", "True", "", true))
				return false;

			if (!Upgrade_Task("b329c4e0-4e29-4a17-b9ae-4996edd5454d", "", "2c91a652-c4f5-47d6-aa43-11e24dff634f",false))
				return false;
			if (!Upgrade_Task("410e4186-6474-4c91-876c-36758bd28dd1", "", "22113f15-5366-4abf-968a-27240d18b7e4", false))
				return false;


      //დოკუმენტმა შეიძლება ჩანაწერები არ შეიცავდეს

      MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [HasEntries]=0 WHERE [HasEntries] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      // The NULL clean-up just above runs for both engines; only the way the default is attached
      // differs by engine.
      if (ActiveDatabase.isDBCompactEdition)
      {
        // Same NOT NULL change as in the other branch; it can succeed only because the UPDATE
        // above has already turned every NULL HasEntries into 0.
        MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Transactions] ALTER COLUMN  [HasEntries] [bit]  NOT NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        // SQL Server Compact accepts ALTER COLUMN ... SET DEFAULT, so here the default is set on
        // the column itself.
        MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Transactions] ALTER COLUMN  HasEntries SET  DEFAULT 0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        
      }
      else
      {
        MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Transactions] ALTER COLUMN  [HasEntries] [bit]  NOT NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        // Full SQL Server has no SET DEFAULT form, so the default 0 is attached as a named DEFAULT
        // constraint instead.
        MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Transactions] ADD CONSTRAINT DF_OA_Transactions_HasEntries DEFAULT ((0)) FOR HasEntries", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      }

      // Judges the UPDATE and the two ALTER statements of whichever branch ran; a false result
      // stops before OA_Country is created.
      if (!ErrorAnalizer(ActiveDatabase))
        return false;

      // OA_Country is created before its Name field, its index and ViewOA_Country, which all refer
      // to it.
      if (!Upgrade_AddRemoveTables("OA_Country", true, false, true))
        return false;
      if (!Upgrade_AddRemoveTableFields("OA_Country", "Name", "nvarchar(50)", "true", "", true))
        return false;
      if (!Upgrade_AddRemoveIndexes("OA_Country", "IndxOA_Country1", "Name", true, true))
        return false;

      // The same nullable-looking int OA_CountryID is added to five tables with identical
      // arguments; existing rows get no value here, and only OA_City rows are filled at the end of
      // the method.
      if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "OA_CountryID", "int", "true", "", true))
        return false;
      if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditorAddresses", "OA_CountryID", "int", "true", "", true))
        return false;
      if (!Upgrade_AddRemoveTableFields("OA_City", "OA_CountryID", "int", "true", "", true))
        return false;
      if (!Upgrade_AddRemoveTableFields("OA_Parameters", "OA_CountryID", "int", "true", "", true))
        return false;
      if (!Upgrade_AddRemoveTableFields("OA_OwnerAddresses", "OA_CountryID", "int", "true", "", true))
        return false;

      // ViewOA_Country is set up first, with its own ID and Name fields, ahead of the lookup
      // fields below that name it as their source view; "JaldaDor" is passed as it stands.
      if (!Upgrade_AddRemoveViews("ViewOA_Country", "OA_Country", "ViewOA_Country", true, "JaldaDor"))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_Country", "", "OA_CountryID", "OA_CountryID", "99a55972-9022-4507-8d7a-7cb2b6aa7e31", false, true, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_Country", "", "Name", "Name", "c79eae87-f253-4ded-8113-6bd158db29b6", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;

      // For each view the pattern is two fields: first the raw OA_CountryID, then a Country field
      // that resolves Name from OA_Country through ViewOA_Country, keyed on that OA_CountryID.
      if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "OA_CountryID", "OA_CountryID", "e693cfd9-4efb-4e12-a2f5-0fa33055d2f8", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "Country", "OA_CountryID", "594d5c58-0036-4bb2-a2e8-7dda69658c2e", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 0, false, false, true))
        return false;

      if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "OA_CountryID", "OA_CountryID", "29bd547f-4a3f-4bc8-8614-709f7cb17191", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "Country", "OA_CountryID", "63b58d18-7c03-4bed-aaec-03f85f68f05b", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 0, false, false, true))
        return false;

      if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "OA_CountryID", "OA_CountryID", "3b1cd255-2ae8-4e19-981d-6f29b4fd0d00", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "Country", "OA_CountryID", "543f9148-d067-4423-90a7-2d29b3a38ce0", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 0, false, false, true))
        return false;


      if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditorAddresses", "", "OA_CountryID", "OA_CountryID", "a2d51dd7-1efc-47f5-bc20-6e20154431fc", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditorAddresses", "", "Country", "OA_CountryID", "d133c506-2b14-4721-82f5-55ddf1471d5a", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 22, false, false, true))
        return false;


      if (!Upgrade_AddRemoveViewFields("ViewOA_City", "", "OA_CountryID", "OA_CountryID", "a8ca19ee-c573-4801-977f-bead1d54dc01", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_City", "", "Country", "OA_CountryID", "5c02f55f-a5ed-455b-b555-355de2f0ee9a", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 0, false, false, true))
        return false;

      // ViewOA_Employee has no OA_CountryID of its own: its OA_CountryID field is taken from
      // OA_DebitorCreditor through OA_DebitorCreditorID and ViewOA_Organizations, so an employee
      // shows the country of its linked debitor/creditor row, and the Country field below resolves
      // the name from that.
      if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "OA_CountryID", "OA_DebitorCreditorID", "e5f362b9-d9dc-4634-9e97-f34cff63fad5", false, false, false, false, "OA_CountryID", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Country", "OA_CountryID", "b3d79dcb-93c2-4043-b8cf-f57e06d78d45", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "OA_CityID", 0, false, false, true))
        return false;

      if (!Upgrade_AddRemoveViewFields("ViewOA_OwnerAddresses", "", "OA_CountryID", "OA_CountryID", "e32706af-bb54-4d24-b235-91dd25b706d8", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
        return false;
      if (!Upgrade_AddRemoveViewFields("ViewOA_OwnerAddresses", "", "Country", "OA_CountryID", "cbac2853-ec0a-4842-aca8-fe34c215b597", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 22, false, false, true))
        return false;

      // Upgrade_Style is called with StyleOris and GridStyle for each listed form, including the
      // new FormCountry, and each call is checked like the other helpers.
      if (!Upgrade_Style("FormCountry", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
        return false;
      if (!Upgrade_Style("FormCity", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
        return false;
      if (!Upgrade_Style("FormEmployeeAccrueds", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
        return false;
      if (!Upgrade_Style("FormDebitorCreditors", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
        return false;
      if (!Upgrade_Style("FormPerson", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
        return false;
      if (!Upgrade_Style("FormSupplyOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
        return false;

      // The Upgrade_Task calls in this method address tasks only by identifier strings, some of
      // them empty, and pass them on unchanged.
      if (!Upgrade_Task("807c1537-bcb8-4016-bf20-0990f8935fa3", "D5BE9FC2-9395-40ED-B2B8-04C0EF28B43E", "", false))
          return false;

      // Country names are read from InitDatabase, on its own connections and with null
      // transactions, and written into ActiveDatabase, so the lookup list comes from the initial
      // database rather than the one being upgraded.
      DataTable MyFill = new DataTable();
      MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Country] ORDER BY [Name]", MyFill, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, null, null);
      foreach (DataRow dtRow in MyFill.Rows)
      {
        // One INSERT per row, with single quotes doubled so names keep valid SQL literals; for
        // example, Cote d'Ivoire becomes N'Cote d''Ivoire'.
        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Country] (Name) VALUES (N'" + dtRow["Name"].ToString().Replace("'", "''") + "')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      }

		  // This default string is kept for any DatabaseLanguage other than "1" or "2", including
		  // null, since a switch on a null string matches no case; "1" selects "Georgia" and "2"
		  // selects the Russian spelling.
		  string GeorgiaName = "საქართველო";
		  switch (ActiveDatabase.DatabaseLanguage)
		  {
		    case "1":
		      GeorgiaName = "Georgia";
		      break;
		    case "2":
		      GeorgiaName = "Грузия";
		      break;
		  }
      // Looks up the ID of the chosen country name among the rows just copied; an empty result is
      // treated as not found, and the city update is then skipped.
      string OA_CountryID = MyORIS_Tools.GetValue("[OA_CountryID]", "OA_Country", "[Name]=N'" + GeorgiaName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      if (OA_CountryID != "")
      {
        // The ID is spliced in as a number, and only cities whose OA_CountryID is still NULL are
        // changed, so countries already set on a city are kept, for example when the step runs a
        // second time.
        MyORIS_Tools.RunSQLCommand("UPDATE [OA_City] SET [OA_CountryID] = "+OA_CountryID+" WHERE [OA_CountryID] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      }

      return true;
    }
    /// <summary>
    /// Renames keys, adds one flag key and renames the section for each OA_SystemOptions section in
    /// turn; the helpers return void, so this method has no failure path and always returns true.
    /// </summary>
    private bool UpgradeTo_6_0_0_6992()
    {
      #region UpgradeTo_6_0_0_6992

      MyORIS_Interface.Progress(-1);
      MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6992");

      /*
      ცვლილებები AcceptOperation

      ოპერაცია პარტნიორს - ოპერაციის წყვილი პარტნიორ კომპანიასთან(ანგარიში)
      ოპერაცია საგადასახადო ხაზს - გადახდილი დღგ-ის ანგარიში
      */
      ChangeOA_SystemOptionsKeyName("AcceptOperation", "ParentAccountForSupplier", "Parent account for seller");
      ChangeOA_SystemOptionsKeyName("AcceptOperation", "PayedVATAccount", "Payed VAT account");
      // NewKeyValue is spliced into the INSERT unquoted, so it is passed as a complete SQL
      // literal, "'False'", quotes included.
      AddOA_SystemOptionsKeyName("AcceptOperation", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      // The section is renamed last because the key renames and the key addition above find their
      // section by its old name, and would match nothing after the rename.
      ChangeOA_SystemOptionsSectionName("AcceptOperation", "Accept operations");

      /*
      ცვლილებები SupplyOperation

      ოპერაცია პარტნიორს - ოპერაციის წყვილი პარტნიორ კომპანიასთან(ანგარიში)
      ოპერაცია დანახარჯთან - ოპერაციის წყვილი ხარჯის ანგარიშთან
      ოპერაცია შემოსავალთან - ოპერაციის წყვილი შემოსავლის ანგარიშთან
      ოპერაცია გადასახადთან - გადასახდელი დღგ- ს ანგარიში მისაღები
      */
      ChangeOA_SystemOptionsKeyName("SupplyOperation", "ParentForBuyerAccount", "Parent account for buyer");
      ChangeOA_SystemOptionsKeyName("SupplyOperation", "IncomesAccountForSupply", "Incomes account for supply");
      ChangeOA_SystemOptionsKeyName("SupplyOperation", "ExpenseForWriteOffAccount", "Expense account for item write off");
      ChangeOA_SystemOptionsKeyName("SupplyOperation", "PayableVATAccount", "Payable VAT account");
      ChangeOA_SystemOptionsKeyName("SupplyOperation", "PayableExciseAccount", "Payable excise account");
      ChangeOA_SystemOptionsKeyName("SupplyOperation", "ExpenseAccountForFixedAssetWriteOff ", "Expense account for fixed asset write off");
      AddOA_SystemOptionsKeyName("SupplyOperation", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      // From here on, sections named SupplyOperation no longer exist; any later call that uses
      // that name would find no section.
      ChangeOA_SystemOptionsSectionName("SupplyOperation", "Supply operations");

      /*
      ცვლილებები BankTransfers

      მიმღების მშობელი ანგარიში - მიმღებ პარტნიორთან ოპერაციის წყვილი ანგარიში
      */
      ChangeOA_SystemOptionsKeyName("BankTransfers", "ReceiverParentAccount", "Receiver parent account");
      AddOA_SystemOptionsKeyName("BankTransfers", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      ChangeOA_SystemOptionsSectionName("BankTransfers", "Bank transfers");

      /*
      ცვლილებები BankTransfersForeigh

      მიმღების მშობელი ანგარიში - მიმღებ პარტნიორთან ოპერაციის წყვილი ანგარიში
      */
      ChangeOA_SystemOptionsKeyName("BankTransfersForeigh", "ReceiverParentAccount", "Receiver parent account");
      AddOA_SystemOptionsKeyName("BankTransfersForeigh", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      ChangeOA_SystemOptionsSectionName("BankTransfersForeigh", "Bank transfers (foreign currency)");

      /*
      ცვლილებები CashIncomeOrder

      დაბრუნების დოკუმენტის სალარო ანგარიში(ხურდა) - რეგისტრის ვალუტაში სალაროს ანგარიში
      უკან დაბრუნების თანხის ოპერაციის ანგარიში - სხვა ვალუტაში ანგარიში
      */
      ChangeOA_SystemOptionsKeyName("CashIncomeOrder", "TransactionReceiverCashAccountInRegisterCurrency", "Cash desk account in register currency");
      ChangeOA_SystemOptionsKeyName("CashIncomeOrder", "TransactionReceiverCashAccountInOtherCurrency", "Cash account in other currency");
      AddOA_SystemOptionsKeyName("CashIncomeOrder", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      ChangeOA_SystemOptionsSectionName("CashIncomeOrder", "Cash income orders");

      /*
      ცვლილებები CashOutLayOrder

      გამცემი ოპერაციის ანგარიში - რეგისტრის ვალუტაში სალაროს ანგარიში
      მიმღების მშობელი ანგარიში - სხვა ვალუტაში ანგარიში
      */
      ChangeOA_SystemOptionsKeyName("CashOutLayOrder", "TransactionReceiverCashAccountInRegisterCurrency", "Cash desk account in register currency");
      ChangeOA_SystemOptionsKeyName("CashOutLayOrder", "TransactionReceiverCashAccountInOtherCurrency", "Cash account in other currency");
      AddOA_SystemOptionsKeyName("CashOutLayOrder", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      ChangeOA_SystemOptionsSectionName("CashOutLayOrder", "Cash outlay orders");

      /*
      ცვლილებები WriteOffOperation

      ოპერაცია დანახარჯთან - ოპერაციის წყვილი ხარჯის ანგარიშთან
      */
      ChangeOA_SystemOptionsKeyName("WriteOffOperation", "ExpenseForWriteOffAccount", "Expense account for item write off");
      ChangeOA_SystemOptionsKeyName("WriteOffOperation", "ExpenseAccountForFixedAssetWriteOff", "Expense account for fixed asset write off");
      AddOA_SystemOptionsKeyName("WriteOffOperation", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      ChangeOA_SystemOptionsSectionName("WriteOffOperation", "Write off operations");

      /*
      ცვლილებები ReturnToSupplier
      
      ოპერაცია პარტნიორს - ოპერაციის წყვილი პარტნიორ კომპანიასთან(ანგარიში)
      შესყიდვის საქონლის დაბრუნება - ოპერაციის წყვილი ანგარიშთან
      ოპერაცია დანახარჯთან - ოპერაციის წყვილი ხარჯის ანგარიშთან
      ოპერაცია შემოსავალთან - ოპერაციის წყვილი შემოსავლის ანგარიშთან
      გადახდილი დღგ-ის ოპერაცია - ოპერაციის წყვილი გადასახდელი დღგ-ის ანგარიშთან
      */
      ChangeOA_SystemOptionsKeyName("ReturnToSupplier", "ParentAccountOfSupplier", "Parent account of supplier");
      ChangeOA_SystemOptionsKeyName("ReturnToSupplier", "PurchasedItemReturnAccount", "Purchased item return account");
      ChangeOA_SystemOptionsKeyName("ReturnToSupplier", "ExpenseForWriteOffAccount", "Expense account for item write off");
      ChangeOA_SystemOptionsKeyName("ReturnToSupplier", "ExpenseAccountForFixedAssetWriteOff", "Expense account for fixed asset write off");
      ChangeOA_SystemOptionsKeyName("ReturnToSupplier", "PayedVATAccount", "Payed VAT account");
      ChangeOA_SystemOptionsKeyName("ReturnToSupplier", "PayedExciseAccount", "Payed excise account");
      AddOA_SystemOptionsKeyName("ReturnToSupplier", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      ChangeOA_SystemOptionsSectionName("ReturnToSupplier", "Return to supplier operations");

      /*
      ცვლილებები ReturnFromCustomer
      
      ოპერაცია შემოსავალთან - ოპერაციის წყვილი შემოსავლის ანგარიშთან
      პროცენტით დაკლეული ოპერაცია - დაკლეული თანხისთვის ოპერაციის წყვილი შემოსავლის ანგარიშთან
      ოპერაცია დანაკლისთან - ოპერაციის წყვილი ანგარიშთან
      გადახდილი დღგ-ის ოპერაცია - გადახდილი დღგ-ის ანგარიში
      გადახდილი აქციზის ოპერაცია - გადახდილი აქციზის ანგარიში
      */
      ChangeOA_SystemOptionsKeyName("ReturnFromCustomer", "ParentAccountForBuyer", "Parent account for buyer");
      ChangeOA_SystemOptionsKeyName("ReturnFromCustomer", "IncomeAccountForEqualize", "Income account for equalize");
      ChangeOA_SystemOptionsKeyName("ReturnFromCustomer", "ReturnedGoodLossAccount", "Returned good loss account");
      ChangeOA_SystemOptionsKeyName("ReturnFromCustomer", "PayedVATAccount", "Payed VAT account");
      ChangeOA_SystemOptionsKeyName("ReturnFromCustomer", "PayedExciseAccount", "Payed excise account");
      AddOA_SystemOptionsKeyName("ReturnFromCustomer", "Always reflect information in accounting entries after performing a managerial operation", "'False'");
      ChangeOA_SystemOptionsSectionName("ReturnFromCustomer", "Return from customer operations");
      #endregion

      return true;
    }
    /// <summary>
    /// Renames a key only under the section rows with the given SectionName: the subquery collects
    /// their IDs and each key row is matched through ParentID; if several rows share the section
    /// name, keys under all of them are renamed, and if none match, nothing changes.
    /// </summary>
    private void ChangeOA_SystemOptionsKeyName(string SectionName, string OldKeyName, string NewKeyName)
    {
      MyORIS_Tools.RunSQLCommand("UPDATE [OA_SystemOptions] SET [KeyName]=N'" + NewKeyName + "' WHERE [KeyName]=N'" + OldKeyName + "' AND [ParentID] IN (SELECT [OA_SystemOptionsID] FROM [OA_SystemOptions] WHERE [SectionName]=N'" + SectionName + "')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
    }
    /// <summary>
    /// Renames every row that carries the old section name; key rows are untouched because they
    /// reference the section row by ID, which does not change.
    /// </summary>
    private void ChangeOA_SystemOptionsSectionName(string OldSectionName, string NewSectionName)
    {
      MyORIS_Tools.RunSQLCommand("UPDATE [OA_SystemOptions] SET [SectionName]=N'" + NewSectionName + "' WHERE [SectionName]=N'" + OldSectionName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
    }
    /// <summary>
    /// Inserts a top-level section row with ParentID 0 only when the ID lookup gives 0 through
    /// GetIntValue, so an existing section is never duplicated.
    /// </summary>
    private void AddOA_SystemOptionsSection(string SectionName)
    {
      string OA_SystemOptionsID = MyORIS_Tools.GetValue("SELECT [OA_SystemOptionsID] FROM [OA_SystemOptions] WHERE [SectionName]=N'" + SectionName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      if (MyORIS_Tools.GetIntValue(OA_SystemOptionsID) == 0)
      {
        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SystemOptions] ([SectionName],[ParentID]) VALUES (N'" + SectionName + "',0)", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      }
    }
    /// <summary>
    /// Adds a key under a section only when that section exists and has no key with that name yet,
    /// so running it again changes nothing; for example, with a section ID of 12 the INSERT ends
    /// VALUES (12,'Always reflect...','False').
    /// </summary>
    private void AddOA_SystemOptionsKeyName(string SectionName, string NewKeyName, string NewKeyValue = "'False'")
    {
      MyORIS_Interface.SetStatusBarLabel("AddOA_SystemOptionsKey: " + SectionName + " " + NewKeyName);
      string OA_SystemOptionsID = MyORIS_Tools.GetValue("SELECT [OA_SystemOptionsID] FROM [OA_SystemOptions] WHERE [SectionName]=N'" + SectionName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      // If the section is missing, the key is skipped without any error or status change beyond
      // the label.
      if (MyORIS_Tools.GetIntValue(OA_SystemOptionsID) != 0)
      {
        // Despite its name, KeyName receives the ID of an existing key row with this name under
        // the section, or a value that GetIntValue reads as 0 when no such key exists.
        string KeyName = MyORIS_Tools.GetValue("SELECT [OA_SystemOptionsID]  FROM [OA_SystemOptions] WHERE [KeyName]=N'" + NewKeyName + "' AND [ParentID] =" + OA_SystemOptionsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        if (MyORIS_Tools.GetIntValue(KeyName) == 0)
        {
          MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SystemOptions] ([ParentID],[KeyName],[ValueString]) VALUES (" + OA_SystemOptionsID + ",'" + NewKeyName + "'," + NewKeyValue + ")", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
      }
    }
    /// <summary>
    /// Changes the value only of a key that already exists under an existing section and never
    /// inserts one; unlike AddOA_SystemOptionsKeyName, the value is wrapped in N'...', so callers
    /// pass it without quotes.
    /// </summary>
    private void UpdateOA_SystemOptionsKeyValue(string SectionName, string NewKeyName, string NewKeyValue)
    {
      MyORIS_Interface.SetStatusBarLabel("AddOA_SystemOptionsKey: " + SectionName + " " + NewKeyName);
      string OA_SystemOptionsID = MyORIS_Tools.GetValue("SELECT [OA_SystemOptionsID] FROM [OA_SystemOptions] WHERE [SectionName]=N'" + SectionName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
      if (MyORIS_Tools.GetIntValue(OA_SystemOptionsID) != 0)
      {
        string KeyName = MyORIS_Tools.GetValue("SELECT [OA_SystemOptionsID]  FROM [OA_SystemOptions] WHERE [KeyName]=N'" + NewKeyName + "' AND [ParentID] =" + OA_SystemOptionsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        if (MyORIS_Tools.GetIntValue(KeyName) != 0)
        {
          // The row found above is updated by its own ID, so only that one key row changes, even
          // if other sections hold a key with the same name.
          MyORIS_Tools.RunSQLCommand("UPDATE [OA_SystemOptions] SET [ValueString]=N'" + NewKeyValue + "' WHERE [OA_SystemOptionsID]=" + KeyName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
      }
    }
	}
}
