#pragma warning disable CS0168, CS0649
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Web;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Returns true only after every step whose result it tests has succeeded. It returns false
        /// at the first such step that fails, so every later step is skipped. This method does not
        /// undo the steps that already ran. Steps whose result it does not test never end it early.
        /// </summary>
        private bool UpgradeTo_7_0_0_8850()
		{
			// Nothing tests the result of this call, so the method goes on to the column steps
			// whatever happens here. The table must come first because the Name column and the
			// index below are placed on it.
			Upgrade_AddRemoveTables("OA_DocumentTypes",true,false,true);
			// In the document block, a failed column step is not fatal. The error is cleared on
			// ActiveDatabase and the method moves to the next step. Name is the only column in
			// this file given a quoted literal as its fifth argument; every other column passes an
			// empty string there.
			if(!Upgrade_AddRemoveTableFields("OA_DocumentTypes","Name","nvarchar(255)","true","''",true,false))
			{
				// Clears the error state that the failed column step left on ActiveDatabase, so it
				// does not carry over into the next helper call.
				ActiveDatabase.ErrorClear();
			}
			// Comes after the Name column step because an index can only cover a column that
			// already exists. Its result is not tested, so a failure here does not stop the
			// upgrade.
			Upgrade_AddRemoveIndexes("OA_DocumentTypes","IndxOA_DocumentTypes1","Name",true,true);
			// OA_Documents receives eight columns below, each using the same clear-and-continue
			// pattern. The last of them, OA_DocumentTypesID, is the one the foreign key then uses.
			Upgrade_AddRemoveTables("OA_Documents",true,false,true);
			if(!Upgrade_AddRemoveTableFields("OA_Documents","Date","datetime","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			if(!Upgrade_AddRemoveTableFields("OA_Documents","Number","nvarchar(50)","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			if(!Upgrade_AddRemoveTableFields("OA_Documents","Subject","nvarchar(255)","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			// Description is the only ntext column in this file. Every other text column here is a
			// bounded nvarchar.
			if(!Upgrade_AddRemoveTableFields("OA_Documents","Description","ntext","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			// TermOfValidityFrom and TermOfValidityTo are added as a pair of nullable-style
			// datetime columns with the same arguments. Nothing here relates the two values to
			// each other.
			if(!Upgrade_AddRemoveTableFields("OA_Documents","TermOfValidityFrom","datetime","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			if(!Upgrade_AddRemoveTableFields("OA_Documents","TermOfValidityTo","datetime","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			if(!Upgrade_AddRemoveTableFields("OA_Documents","Comment","nvarchar(255)","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			// This int column must exist before the reference step below, which names it as the
			// referencing column. If this step failed and its error was cleared, the reference
			// step is the one that fails and ends the method.
			if(!Upgrade_AddRemoveTableFields("OA_Documents","OA_DocumentTypesID","int","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			// Reference steps are fatal, unlike the column steps above: a false result returns
			// false at once. The call needs both OA_DocumentTypes, handled first in this method,
			// and the OA_DocumentTypesID column to be in place.
			if(!Upgrade_AddRemoveReference("OA_Documents","FK_OA_Documents_OA_DocumentTypes","OA_DocumentTypesID","OA_DocumentTypes",true))
			{
				return false;
			}
			// The linking table gets three int columns. Two of them, OA_DocumentsID and
			// OA_DebitorCreditorID, are later used by foreign keys, and the third is
			// SequenceNumber.
			Upgrade_AddRemoveTables("OA_DocumentLinkedPersons",true,false,true);
			if(!Upgrade_AddRemoveTableFields("OA_DocumentLinkedPersons","OA_DocumentsID","int","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			if(!Upgrade_AddRemoveTableFields("OA_DocumentLinkedPersons","OA_DebitorCreditorID","int","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			if(!Upgrade_AddRemoveTableFields("OA_DocumentLinkedPersons","SequenceNumber","int","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			// OA_DebitorCreditor is not handled anywhere in this method, so this reference relies
			// on that table already being in the database. A failure returns false before the
			// second reference is attempted.
			if(!Upgrade_AddRemoveReference("OA_DocumentLinkedPersons","FK_OA_DocumentLinkedPersons_OA_DebitorCreditor","OA_DebitorCreditorID","OA_DebitorCreditor",true))
			{
				return false;
			}
			// Placed after the OA_Documents table and its columns, and after the OA_DocumentsID
			// column on this table, so both ends of the key are present when it runs.
			if(!Upgrade_AddRemoveReference("OA_DocumentLinkedPersons","FK_OA_DocumentLinkedPersons_OA_Documents","OA_DocumentsID","OA_Documents",true))
			{
				return false;
			}
			// OA_BinaryDocuments is not passed to Upgrade_AddRemoveTables in this method; only the
			// new OA_DocumentsID column is requested for it. This step uses the same
			// clear-and-continue pattern as the other document-block columns.
			if(!Upgrade_AddRemoveTableFields("OA_BinaryDocuments","OA_DocumentsID","int","true","",true,false))
			{
				ActiveDatabase.ErrorClear();
			}
			// Exposes the new OA_DocumentsID column in ViewOA_BinaryDocuments. Nothing tests the
			// result, unlike the salary view-field calls near the end, which return false on
			// failure. The GUID and the other arguments are passed through unchanged.
			Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments","","OA_DocumentsID","OA_DocumentsID","90c4674e-54f2-4faa-b53d-1689773bc14f",false,false,false,false,"","","","",false,"",0,false,true,true,"-1");
			// All six AddUpdateView calls run after every table, column and reference step in the
			// document block, so any of these views can use the new columns. The first failing
			// view ends the method with false, and the views after it are not attempted.
			if(!AddUpdateView("ViewOA_DocumentTypes",true))
			{
				return false;
			}
			if(!AddUpdateView("ViewOA_Documents",true))
			{
				return false;
			}
			if(!AddUpdateView("ViewOA_DocumentLinkedPersons",true))
			{
				return false;
			}
			if(!AddUpdateView("ViewOA_OrganizationStructure",true))
			{
				return false;
			}
			if(!AddUpdateView("ViewOA_AgreementItemsAnalyse",true))
			{
				return false;
			}
			if(!AddUpdateView("ViewOA_BinaryDocumentsAnalyse",true))
			{
				return false;
			}
			// Macro steps pass only a name plus empty second and third arguments, except
			// MaternityAccruedReport further down. Each one stops the method with false on
			// failure.
			if(!Upgrade_Macro("FormSupplyOperations_UploadVAT","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormTransferOperations_UploadWaybill","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormEmployeeDocuments_DrillDownButton1","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormOrganizationStructure_DrillDownButton1","","",false))
            {
                return false;
            }
			// From here to the ab724ae8 call, the Upgrade_Task calls form linked runs. Each call's
			// second argument repeats the first id of the call just before it. Keep the calls in
			// this order when editing, so each id is handled after the one it names.
			if(!Upgrade_Task("6a14c286-18d1-4369-88f2-322317ede15b","d88dc312-5f14-4abb-9097-21b0190c9d8d","",false))
            {
                return false;
            }
			// This call leaves the second argument empty and names the previous call's id in the
			// third position instead. The same form appears again for c178e315, a6ed91c1 and
			// 20b5b1dc.
			if(!Upgrade_Task("9f265f64-079c-46ef-a231-8c3d16e420d0","","6a14c286-18d1-4369-88f2-322317ede15b",false))
            {
                return false;
            }
			if(!Upgrade_Task("97bee633-9d4b-4c81-8213-4c20fd2407f6","9f265f64-079c-46ef-a231-8c3d16e420d0","",false))
            {
                return false;
            }
			if(!Upgrade_Task("a5fa3a2c-3448-49c6-86c9-a1d87e039906","97bee633-9d4b-4c81-8213-4c20fd2407f6","",false))
            {
                return false;
            }
			if(!Upgrade_Task("7a83ef44-cf33-4062-b8dd-57e774459a7a","a5fa3a2c-3448-49c6-86c9-a1d87e039906","",false))
            {
                return false;
            }
			if(!Upgrade_Task("ff1d6f4b-e380-42cb-816e-37e88c86dd6f","7a83ef44-cf33-4062-b8dd-57e774459a7a","",false))
            {
                return false;
            }
			if(!Upgrade_Task("64A9B051-3FD3-4F7A-ACE3-EDE53CABAC59","ff1d6f4b-e380-42cb-816e-37e88c86dd6f","",false))
            {
                return false;
            }
			// 64A9B051 is named by two neighbouring calls. c178e315 names it in the third
			// position, and d62c80ff names it in the second. The next run then continues from
			// d62c80ff in the same way.
			if(!Upgrade_Task("c178e315-c236-40a3-89fc-318250022289","","64A9B051-3FD3-4F7A-ACE3-EDE53CABAC59",false))
            {
                return false;
            }
			if(!Upgrade_Task("d62c80ff-5a7c-4884-9a15-303f7f5fa9bc","64A9B051-3FD3-4F7A-ACE3-EDE53CABAC59","",false))
            {
                return false;
            }
			if(!Upgrade_Task("a6ed91c1-fb7c-41fe-b78a-f35e9558995e","","d62c80ff-5a7c-4884-9a15-303f7f5fa9bc",false))
            {
                return false;
            }
			if(!Upgrade_Task("1b8cff5e-afbd-46d3-8815-cbb90363a75c","d62c80ff-5a7c-4884-9a15-303f7f5fa9bc","",false))
            {
                return false;
            }
			if(!Upgrade_Task("20b5b1dc-0511-4716-bbb7-b9bde8b0589b","","1b8cff5e-afbd-46d3-8815-cbb90363a75c",false))
            {
                return false;
            }
			if(!Upgrade_Task("fcb0b51b-075c-48a3-9604-0ca8a2ff348c","20b5b1dc-0511-4716-bbb7-b9bde8b0589b","",false))
            {
                return false;
            }
			if(!Upgrade_Task("fb41f0ae-86d3-4cbb-844c-8f88b343f3e7","fcb0b51b-075c-48a3-9604-0ca8a2ff348c","",false))
            {
                return false;
            }
			if(!Upgrade_Task("ed995c52-ffe1-4d0a-a866-560d87594eec","fb41f0ae-86d3-4cbb-844c-8f88b343f3e7","",false))
            {
                return false;
            }
			if(!Upgrade_Task("6e4f01b5-5f18-4f70-a500-99c42b458e75","ed995c52-ffe1-4d0a-a866-560d87594eec","",false))
            {
                return false;
            }
			if(!Upgrade_Task("ee80e8f3-0f95-41ad-8189-92e5a64971ee","6e4f01b5-5f18-4f70-a500-99c42b458e75","",false))
            {
                return false;
            }
			if(!Upgrade_Task("6d1877c5-539d-4347-ac9f-fbc056873930","ee80e8f3-0f95-41ad-8189-92e5a64971ee","",false))
            {
                return false;
            }
			if(!Upgrade_Task("413f86f9-c481-4172-a76f-6de1fc0725e0","6d1877c5-539d-4347-ac9f-fbc056873930","",false))
            {
                return false;
            }
			if(!Upgrade_Task("9e6638f8-1b66-4935-9303-21e25875a098","413f86f9-c481-4172-a76f-6de1fc0725e0","",false))
            {
                return false;
            }
			if(!Upgrade_Task("14dfff61-50d8-48f5-9e43-517579b9e23a","9e6638f8-1b66-4935-9303-21e25875a098","",false))
            {
                return false;
            }
			if(!Upgrade_Task("bf01a153-a9e9-41d1-9321-4953a861cfe6","14dfff61-50d8-48f5-9e43-517579b9e23a","",false))
            {
                return false;
            }
			if(!Upgrade_Task("9e7f2d2c-23eb-4852-af78-a06e0eca7439","bf01a153-a9e9-41d1-9321-4953a861cfe6","",false))
            {
                return false;
            }
			// These two drill-down macro names match the ViewOA_BinaryDocumentsAnalyse view
			// rebuilt earlier in this method.
			if(!Upgrade_Macro("ViewOA_BinaryDocumentsAnalyse_DrillDownButton1","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("ViewOA_BinaryDocumentsAnalyse_DrillDownButton2","","",false))
            {
                return false;
            }
			// Starts a new three-call run from d9ad79f5, an id that no earlier call in this method
			// passes as its first argument. It goes ebeb9838, then 99afc3cf naming it in the third
			// position, then ab724ae8 naming 99afc3cf in the second.
			if(!Upgrade_Task("ebeb9838-f632-4b6b-97fb-24ea6bb3e6c9","d9ad79f5-4622-437d-882d-17353c3c809a","",false))
            {
                return false;
            }
			if(!Upgrade_Task("99afc3cf-9f7a-4c54-83ed-b69a30cc0625","","ebeb9838-f632-4b6b-97fb-24ea6bb3e6c9",false))
            {
                return false;
            }
			if(!Upgrade_Task("ab724ae8-6ac0-40a6-9beb-4b9ca904cd49","99afc3cf-9f7a-4c54-83ed-b69a30cc0625","",false))
            {
                return false;
            }
			// Every Upgrade_Style call in this file passes StyleOris and GridStyle, so only the
			// first argument changes. A false result stops the method.
			if(!Upgrade_Style("FormBinaryDocuments","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormDocuments","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormOrganizationStructure","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormDocumentTypes","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			// Some targets are slash-separated paths rather than single form names, such as this
			// one and the BudgetTransactionEntries targets. Each path is passed as written.
			if(!Upgrade_Style("FormDocumentsUpdate/ViewOA_DocumentLinkedPersons","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("ViewOA_BinaryDocumentsAnalyse","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormBudgetEntries","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			// The /0, /1 and /2 targets of BudgetTransactionEntries each get their own call. The
			// PurchasePlanTransactionEntries targets below take /0 and /1 in the same way.
			if(!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/0","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/1","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/2","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormPurchasePlanEntries","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormPurchasePlanTransactionUpdate/PurchasePlanTransactionEntries/0","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormPurchasePlanTransactionUpdate/PurchasePlanTransactionEntries/1","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormAgreements","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormAgreementsUpdate/AgreementItems","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("ViewOA_AgreementsAnalyse","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("ViewOA_AgreementItemsAnalyse","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormBudgetTransactions","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormBudgetResults","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Macro("FormSupplyOperations_waybillBulkUpload","","",false))
            {
                return false;
            }
			// A single task that names 635cd5cf, an id not given as a first argument anywhere in
			// this method.
			if(!Upgrade_Task("2781690c-21cd-4c66-b6a6-43a88d43718f","635cd5cf-9d23-40ed-827e-eb7dc2a4beaf","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormInventoryOperations_InventoryReport_Quantuty","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormInventoryOperations_InventoryReport","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormPurchasePlanResults_Modified","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormPurchasePlanResults_Approved","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormPurchasePlanResults_Agreement","","",false))
            {
                return false;
            }
			// These three tasks all leave the second argument empty and share 99b800f3 as their
			// third. None of them names another, so their order among themselves is not tied by
			// these arguments.
			if(!Upgrade_Task("bf7b7145-0a0a-4e74-a75f-35aa448615a7","","99b800f3-5a2d-465a-841c-a42e2a5ac501",false))
            {
                return false;
            }
			if(!Upgrade_Task("2e6d06ee-e7ea-4f4b-9d90-7c7279a8fd26","","99b800f3-5a2d-465a-841c-a42e2a5ac501",false))
            {
                return false;
            }
			if(!Upgrade_Task("b67c82dd-10da-443c-afc5-8f6ef1a0325a","","99b800f3-5a2d-465a-841c-a42e2a5ac501",false))
            {
                return false;
            }
			if(!Upgrade_Macro("ViewOA_AgreementsAnalyse_Payment","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("ViewOA_AgreementsAnalyse_AcceptOperation","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("ViewOA_AgreementsAnalyse_Commitment","","",false))
            {
                return false;
            }
			// The same shape again: three tasks sharing 9110704a as their third argument. The four
			// tasks below do likewise with 84DE8539.
			if(!Upgrade_Task("172eba5e-3276-4ff3-97b3-d8b13ce4a7c8","","9110704a-942c-4001-9416-b55d8c2fac32",false))
            {
                return false;
            }
			if(!Upgrade_Task("abf93c88-adcc-4d04-8aee-7867697f4564","","9110704a-942c-4001-9416-b55d8c2fac32",false))
            {
                return false;
            }
			if(!Upgrade_Task("0ae75c91-719a-4225-bd84-7d2181219572","","9110704a-942c-4001-9416-b55d8c2fac32",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormBudgetResults_Actual","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormBudgetResults_Approved","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormBudgetResults_Modified","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormBudgetResults_Commitment","","",false))
            {
                return false;
            }
			if(!Upgrade_Task("c1cf28af-c679-4f0b-b8f9-2488ca60f024","","84DE8539-2302-4F42-A290-452A2953AFCD",false))
            {
                return false;
            }
			if(!Upgrade_Task("7df767f4-8127-428e-ab8f-d4095fbde7b2","","84DE8539-2302-4F42-A290-452A2953AFCD",false))
            {
                return false;
            }
			if(!Upgrade_Task("81521efd-c0dd-4c1d-bd7f-c81fd9aadbd1","","84DE8539-2302-4F42-A290-452A2953AFCD",false))
            {
                return false;
            }
			if(!Upgrade_Task("c55ba57d-b2bc-4ef7-84d7-9c3ae061eb5f","","84DE8539-2302-4F42-A290-452A2953AFCD",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormAcceptOperations_VATBulkDownload","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormAcceptOperations_VATDownload","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormSupplyOperations_UploadVAT","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("FormTransferOperations_UploadWaybill","","",false))
            {
                return false;
            }
			// The three _Sakaso macro names are passed exactly as written, like every other macro
			// name here.
			if(!Upgrade_Macro("PensionDeclarationSimple_Sakaso","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("PensionDeclarationDetailed_Sakaso","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("SalaryPaymentInformation_Sakaso","","",false))
            {
                return false;
            }
			// The salary block is stricter than the document block: a failed column step returns
			// false at once instead of clearing the error. Each MAT_ column then goes through
			// three steps in the same order: table column, then view field, then catalog row.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_A","datetime","true","",true,false))
            {
                return false;
            }
			// All eight ViewOA_SalaryAccrueds calls pass the same C805223B GUID. The
			// ViewOA_SalaryResults calls pass C706FDB3 instead, so new fields must take the GUID
			// that belongs to their view. This is the view-field step that returns false on
			// failure.
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_A","MAT_A","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			// The N prefix makes both values Unicode literals, which lets the Georgian Declaration
			// text keep its characters in a non-Unicode collation. Both the SQL Server Compact and
			// SQL Server connection and transaction objects from ActiveDatabase are passed in. No
			// result from RunSQLCommand is tested, so the method goes on whatever the insert does.
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_A',N'დეკრეტის დაწყების თარიღი','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// MAT_B is the second datetime column, following MAT_A. It is handled with the same
			// column, view and catalog sequence.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_B","datetime","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_B","MAT_B","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_B',N'დეკრეტის დასრულების თარიღი (მდე)','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// MAT_C and MAT_D are bit columns in OA_SalaryAccrueds. Their catalog rows also set
			// RepeatableField to 'False'.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_C","bit","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_C","MAT_C","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_C',N'შევიყვანოთ დეკრეტის პირველ თვეში დაზღვევა','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_D","bit","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_D","MAT_D","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_D',N'შევიყვანოთ დეკრეტის ბოლო თვეში დაზღვევა','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// A numeric(38, 8) column holds up to 38 digits, 8 of them after the decimal point.
			// That leaves 30 before it: for example, 123.456789019 is rounded to 123.45678902.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_E","numeric(38, 8)","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_E","MAT_E","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_E',N'დეკრეტულის სახელმწიფო დახმარება','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// MAT_F and MAT_G are int columns here, added with the same three steps.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_F","int","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_F","MAT_F","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_F',N'დეკრეტული კალენდარული დღეები მიმდ.თვეში','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_G","int","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_G","MAT_G","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_G',N'დეკრეტული სამუშო დღეები მიმდ. თვეში','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// MAT_H is the last OA_SalaryAccrueds column and, like MAT_E, is numeric(38, 8).
			if(!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds","MAT_H","numeric(38, 8)","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds","","MAT_H","MAT_H","C805223B-BA2D-49BA-B202-63BF832285A4",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'MAT_H',N'თვის დარიცხული დეკრეტული','False')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// The OA_SalaryResults block repeats the three-step pattern with the C706FDB3 view
			// GUID. Its catalog rows go to OA_SalaryResultFields and set EnablePrint to 'True'
			// rather than RepeatableField.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryResults","MAT_A","datetime","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults","","MAT_A","MAT_A","C706FDB3-4C09-4BF5-AC39-F22FBD165C48",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'MAT_A',N'დეკრეტის დაწყების თარიღი','True')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			if(!Upgrade_AddRemoveTableFields("OA_SalaryResults","MAT_B","datetime","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults","","MAT_B","MAT_B","C706FDB3-4C09-4BF5-AC39-F22FBD165C48",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'MAT_B',N'დეკრეტის დასრულების თარიღი (მდე)','True')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// Names are shared with OA_SalaryAccrueds but types are not. MAT_C is int here but bit
			// there, so do not copy a type across the two tables by name.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryResults","MAT_C","int","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults","","MAT_C","MAT_C","C706FDB3-4C09-4BF5-AC39-F22FBD165C48",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'MAT_C',N'დეკრეტული კალენდარული დღეები','True')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			if(!Upgrade_AddRemoveTableFields("OA_SalaryResults","MAT_D","int","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults","","MAT_D","MAT_D","C706FDB3-4C09-4BF5-AC39-F22FBD165C48",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'MAT_D',N'დეკრეტული სამუშო დღეები','True')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			if(!Upgrade_AddRemoveTableFields("OA_SalaryResults","MAT_E","numeric(38, 8)","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults","","MAT_E","MAT_E","C706FDB3-4C09-4BF5-AC39-F22FBD165C48",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'MAT_E',N'დეკრეტულის სახელმწიფო დახმარება','True')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// MAT_F is numeric(38, 8) in this table but int in OA_SalaryAccrueds. It is the last
			// of the six OA_SalaryResults columns.
			if(!Upgrade_AddRemoveTableFields("OA_SalaryResults","MAT_F","numeric(38, 8)","true","",true,false))
            {
                return false;
            }
			if(!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults","","MAT_F","MAT_F","C706FDB3-4C09-4BF5-AC39-F22FBD165C48",false,false,false,false,"","","","",false,"",0,false,false,true,"-1"))
            {
                return false;
            }
			MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'MAT_F',N'დეკრეტული ანაზღაურება','True')"
				,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,false,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,0,"","",0,false);
			// The only macro call in this method with a non-empty third argument, "Salary"; every
			// other macro call passes two empty strings.
			if(!Upgrade_Macro("MaternityAccruedReport","","Salary",false))
            {
                return false;
            }
			if(!Upgrade_Macro("SalaryAccruedReport","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("SalaryAccruedEntries","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("SalaryPaymentEntries","","",false))
            {
                return false;
            }
			// These grid-style targets cover the salary and employee-document forms.
			// FormEmployeeDocuments is styled both on its own and through its
			// DataTableEmployeeDocuments path.
			if(!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormSalaryResults","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormSalaryResultsArchive","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormSalaryAccruedsArchive","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormEmployeeDocuments","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Style("FormEmployeeDocuments/DataTableEmployeeDocuments","StyleOris",VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }
			if(!Upgrade_Macro("BulletinAccruedReport","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("IIICategory","","",false))
            {
                return false;
            }
			if(!Upgrade_Macro("IVCategory","","",false))
            {
                return false;
            }
			// Reached only when no tested step returned false. Steps whose results are not tested,
			// such as the catalog inserts and the table and index calls, do not affect this
			// result.
			return true;
		}
	}
}
