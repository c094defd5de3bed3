/*
 * Maps an integer error code to a fixed English message for a COM-visible business object. A
 * caller creates an ErrorDescriptions instance, passes a code to GetErrorDescription and gets back
 * the matching text. A code with no matching case yields an empty string. The class holds no
 * fields, so calls can be repeated in any order on one instance. Disposing it releases nothing of
 * its own, but the Dispose pattern gives derived classes a place to release their own resources.
 */
namespace OA_BusinessObject
{
    using System;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible(true) exposes this class and its public members to COM clients through interop.
    /// COM activation needs a public parameterless constructor, which the class gets implicitly
    /// because it declares none. Renaming a public method or changing its parameters changes the
    /// surface that COM callers bind to, so keep the signature of GetErrorDescription stable if COM
    /// code calls it.
    /// </summary>
    [ComVisible(true)]
    public class ErrorDescriptions : IDisposable
    {
        /// <summary>
        /// Public entry of the standard dispose pattern. It routes to the virtual overload with
        /// disposing set to true, so a derived class that overrides Dispose(bool) has its cleanup
        /// run both from an explicit call and from the end of a using block.
        /// </summary>
        public void Dispose()
        {
            // The order matters: cleanup runs first through the virtual overload, then
            // finalization is suppressed. If Dispose(bool) throws, the next line is never reached
            // and finalization stays registered for the instance.
            this.Dispose(true);
            // Tells the garbage collector not to run a finalizer for this instance, because
            // cleanup has already gone through Dispose(true). Calling it here keeps derived
            // classes that add a finalizer from cleaning up twice.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override point for derived classes. By the pattern's convention, disposing is true when
        /// called from Dispose() and false when called from a finalizer, and only in the false case
        /// must managed objects be left untouched. This base implementation owns no resources, so
        /// it does nothing for either value. Calling Dispose more than once has no effect here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Gets its result from a single switch on the argument and returns the first matching
        /// literal. It uses no table, resource file or database, so the result depends only on
        /// ErrorNumber and is the same on every call. Changing a text here changes it for every
        /// caller that shows it. Adding a code means adding a case. A negative, zero or unlisted
        /// value does not throw; it falls through to the final return.
        /// </summary>
        public string GetErrorDescription(int ErrorNumber)
        {
            // The argument is copied into a local before the switch. Since int is a value type,
            // the local and the parameter are independent, and the switch sees exactly the value
            // that was passed in.
            int num = ErrorNumber;
            // The case labels mix hexadecimal and decimal literals, but they form one numbering
            // that rises by one per case. Codes 51000 to 51090 and 51100 to 51352 each have a
            // text, so a value such as 50999, 51095 or 51353 matches no label. When adding a code,
            // choose a number that is not already used, because a duplicate case label will not
            // compile.
            switch (num)
            {
                // This is the first code of the hexadecimal run. 0xc738 is 12×4096 + 7×256 + 3×16
                // + 8 = 51000, and each following label adds one, so 0xc73c is 51004.
                case 0xc738: return "Internal error!";
                case 0xc739: return "Parent does not exist!";
                case 0xc73a: return "Import data// is empty!";
                case 0xc73b: return "Column does not exist in import file!";
                case 0xc73c: return "Account does not exist!";
                case 0xc73d: return "Can not get category data!";
                case 0xc73e: return "Incorrect parent ID!";
                case 0xc73f: return "Incorrect account number!";
                // This label is written in decimal but sits in its hexadecimal slot. 0xc740 is
                // 199×256 + 64 = 51008, so the run from 0xc73f (51007) to 0xc741 (51009) stays
                // unbroken.
                case 51008: return "Incorrect Parent!";
                case 0xc741: return "Can't read parent account record!";
                case 0xc742: return "Incorrect [Nonbalance] property!";
                case 0xc743: return "Can't read record for check account number!";
                case 0xc744: return "Account already exists!";
                case 0xc745: return "Different account category!";
                case 0xc746: return "Can't delete account!";
                case 0xc747: return "Can't delete record!";
                case 0xc748: return "Incorrect user!";
                case 0xc749: return "Incorrect password!";
                case 0xc74a: return "Action denied!";
                case 0xc74b: return "Deny read!";
                case 0xc74c: return "Record does not exist!";
                case 0xc74d: return "Can not get data!";
                case 0xc74e: return "Register unit required!";
                // 0xc74f (51023) returns the same text as 0xc73c (51004). The message alone
                // therefore cannot tell which code produced it. Log or show the number as well
                // when the difference matters.
                case 0xc74f: return "Account does not exist!";
                case 0xc750: return "Start date must be less than transaction date!";
                case 0xc751: return "Start balance elready exists!";
                case 0xc752: return "Currency required!";
                case 0xc753: return "Account must be for item!";
                case 0xc754: return "Can't read record for account number!";
                case 0xc755: return "Account must be a leaf!";
                case 0xc756: return "Cost centre required!";
                case 0xc757: return "Start balance can not be negative value!";
                case 0xc758: return "Start equivalent can not be negative value!";
                case 0xc759: return "Start equivalent2 can not be negative value!";
                case 0xc75a: return "Import error!";
                // 0xc75b (51035) repeats the text of 0xc751 (51025), and 0xc778 (51064) later
                // repeats 0xc769 (51049). Turning a text back into its code is ambiguous for these
                // pairs.
                case 0xc75b: return "Start balance elready exists!";
                case 0xc75c: return "Cost centre group does not exist!";
                case 0xc75d: return "It is a start balance record!";
                case 0xc75e: return "Account is closed!";
                case 0xc75f: return "Account is not a leaf!";
                case 0xc760: return "Disbalance detected!";
                case 0xc761: return "Detected minus stock at the end of full period!";
                case 0xc762: return "Detected minus stock after transaction!";
                case 0xc763: return "Can not detect main entry!";
                case 0xc764: return "Disbalance detected in equivalent!";
                case 0xc765: return "Disbalance detected in equivalent2!";
                case 0xc766: return "Currency rate not determined!";
                case 0xc767: return "Currency not determined!";
                case 0xc768: return "Can not update field [OA_ItemsID]!";
                case 0xc769: return "Incorrect stock entry!";
                case 0xc76a: return "Error in transaction logic.";
                case 0xc76b: return "Record does not exist or read prohibited for user!";
                case 0xc76c: return "Cost Centre does not exist!";
                case 0xc76d: return "OA_CostCentreID does not exist!";
                case 0xc76e: return "OA_CostUnitID does not exist!";
                case 0xc76f: return "Cost Unit does not exist!";
                case 0xc770: return "Incorrect value!";
                case 0xc771: return "Incorrect debit value!";
                case 0xc772: return "Currency does not exist!";
                case 0xc773: return "CurrenciesID does not exist!";
                case 0xc774: return "Unit does not exist in item units list!";
                case 0xc775: return "Cash flow category does not exist!";
                case 0xc776: return "OA_CashflowCategoriesID does not exist!";
                // Texts can be long and can contain bracketed field names, but they have no
                // formatting placeholders. They are returned verbatim, so a caller that wants to
                // name a record or value has to append it itself.
                case 0xc777: return "Invoice relational field [Related document number] is NULL or Related invoice does not exist!";
                case 0xc778: return "Incorrect stock entry!";
                case 0xc779: return "Wrong field value!";
                case 0xc77a: return "Can not get FIFO/LIFO datatable!";
                case 0xc77b: return "Can not change/delete data when transaction has been documental confirmed!";
                case 0xc77c: return "Can update field!";
                case 0xc77d: return "Use leaf item only.";
                case 0xc77e: return "Transaction date must be more than start date!";
                case 0xc77f: return "Transaction date is out of operation period!";
                case 0xc780: return "Can not change operation period!";
                case 0xc781: return "Can not mark field [User can change operation period] for department!";
                case 0xc782: return "Update desable for own department!";
                case 0xc783: return "Can change field [User can change operation period] value!";
                case 0xc784: return "Period start date must be less than end date!";
                case 0xc785: return "Record (or its parent) already disable for parent department!";
                case 0xc786: return "Error in SQL Command!";
                case 0xc787: return "Action already disabled for parent department!";
                case 0xc788: return "Deny action!";
                case 0xc789: return "Can't change other user password!";
                case 0xc78a: return "Password and confirmed password is not equal!";
                case 0xc78b: return "Can't add new user in your department!";
                case 0xc78c: return "Can't delete yourself!";
                case 0xc78d: return "Can't delete user in your department!";
                case 0xc78e: return "Exists parent departments filter(condition)!";
                case 0xc78f: return "Can not convert XML string to Datatable!";
                case 0xc790: return "Initialisation object error!";
                case 0xc791: return "Wrong entry index!";
                // 0xc792 ends the hexadecimal run at 51000 + 0x5a = 51090.
                case 0xc792: return "Error in getting value!";
                // Decimal literals take over here, starting at 51100. The values 51091 to 51099,
                // between 0xc792 and this label, have no case, so they return the empty string
                // like any other unknown code.
                case 51100: return "Insert sub menu under separator is disable!";
                case 51101: return "Insert sub menu under Macro menu is disable!";
                case 51102: return "Insert sub menu under menu with MenuOptionType is disable!";
                // From 51100 on, each label is one greater than the label before it, up to 51352.
                // Appending new codes after the last one keeps this sequence easy to check when
                // editing.
                case 51103: return "Parent Account transaction detected!";
                case 51104: return "Parent Account start balance detected!";
                case 51105: return "Local database file does't exists!";
                case 51106: return "Error Local database connection!";
                case 51107: return "Error SQL database connection!";
                case 51108: return "HASP error!";
                case 51109: return "DORVOTRO_Tools internal error!";
                case 51110: return "Account required!";
                case 51111: return "Item does not exist!";
                case 51112: return "User does not exist!";
                case 51113: return "Transaction type does not exist!";
                case 51114: return "Action rejected on system table!";
                case 51115: return "Computer IP address is not in list of active users!";
                case 51116: return "Memorial can be used in non main entry!";
                case 51117: return "Single currency license detected!";
                case 51118: return "Updating debit stock is desable when exists credit quantity value!";
                case 51119: return "Updating credit stock is desable when exists debit quantity value!";
                case 51120: return "Unit does not exist!";
                case 51121: return "Debit stock and credit eqiuvalent values detected!";
                case 51122: return "Credit stock and debit eqiuvalent values detected!";
                case 51123: return "Period start date must be more than start date!";
                case 51124: return "Date must be more than start date!";
                case 51125: return "Add new sub account under item account is prohibited!";
                case 51126: return "Register unit detected in related units list!";
                case 51127: return "Item code already exists!";
                case 51128: return "DebitorCreditor code already exists!";
                case 51129: return "Currency already exists!";
                case 51130: return "Cost centre already exists!";
                case 51131: return "Cost centre group already exists!";
                case 51132: return "Cost unit already exists!";
                case 51133: return "Unit already exists!";
                case 51134: return "Cashflow category already exists!";
                case 51135: return "[Is rate fixed] field must be 'checked'!";
                case 51136: return "Field does not exists!";
                case 51137: return "Code value required!";
                case 51138: return "Transaction type GUID already exists!";
                case 51139: return "Incorrect credit value!";
                // 51140's text is close to, but not the same as, the text of 0xc786 (51078). They
                // are distinct codes with distinct strings, so callers should match on the number
                // rather than on the wording.
                case 51140: return "Error in running SQL command!";
                case 51141: return "Item code required!";
                case 51142: return "Exists entry or start balance on account!";
                case 51143: return "Item account can not be parent!";
                case 51144: return "Cost unit required!";
                case 51145: return "The value needs to be clarified.";
                case 51146: return "Record does not exists!";
                case 51147: return "City does not exist!";
                case 51148: return "Debitor/Creditor does not exist!";
                case 51149: return "Person does not exist!";
                case 51150: return "Employee does not exist!";
                case 51151: return "Year not determined!";
                case 51152: return "Month not determined!";
                case 51153: return "[Working days in current month] column in salary accrued table not determined!";
                case 51154: return "Working days in current month not determined!";
                case 51155: return "Missing data.";
                case 51156: return "Item not specified in items list record.";
                case 51157: return "Total amount should be greater than 0.";
                case 51158: return "Items list is empty.";
                case 51159: return "Stock Unit does not exist!";
                case 51160: return "Stock unit required!";
                case 51161: return "Unit does not belong to item units!";
                case 51162: return "Item should be specified before specifying unit!";
                case 51163: return "Account not specified for the item.";
                case 51164: return "Seller not specified.";
                case 51165: return "Parent account for seller not specified.";
                case 51166: return "Payed VAT account not specified.";
                case 51167: return "Redistributable invoice expense differs from total expense amount in [invoice expenses items] list.";
                case 51168: return "Managerial sequence number from [invoice expenses items] does not exists in [Items list].";
                case 51169: return "Item from [invoice expenses items] does not match in managerial [Items list]. Recreate [invoice expenses items].";
                // The quoted option value is part of the literal. If that option's number or
                // wording is changed, this string has to be edited by hand, because nothing in the
                // method reads it from elsewhere.
                case 51170: return "Can not recalculate write-off values for main entry if field [ActionInCaseDisbalance] is not a '1 - Distribute disbalance to non main entries'.";
                case 51171: return "File import error!";
                case 51172: return "File delete error!";
                case 51173: return "Detected transaction with documental confirm!";
                case 51174: return "[Cost centre from] not specified !";
                case 51175: return "[Cost centre to] not specified !";
                case 51176: return "[Cost centre from] coincides to [Cost centre to] !";
                case 51177: return "Parent account duplicated!";
                case 51178: return "Parent department requred!";
                case 51179: return "negative sign error!";
                case 51180: return "Manufacturing order required!";
                case 51181: return "Manufacturing order does not exist!";
                case 51182: return "Work in process account required!";
                case 51183: return "Product not specified.";
                case 51184: return "Item account does not exist!";
                case 51185: return "Negative value prohibited!";
                // 51186 carries a completion text rather than a failure text. The method does not
                // distinguish kinds of message, so whether a code marks success or failure depends
                // on where the code is raised, not on this lookup.
                case 51186: return "Execution done!";
                case 51187: return "Material not specified.";
                case 51188: return "Account does not exist under parent account!";
                case 51189: return "This action can only be performed by the administrator!";
                case 51190: return "Property not found!";
                case 51191: return "Changing permission in own department is prohibited!";
                case 51192: return "License is [Single currency]. Property can not be changed!";
                case 51193: return "License is [Multy currency]. Property can not be changed!";
                case 51194: return "Register parent account required.";
                case 51195: return "No related records found in related table.";
                // 51196 returns the same text as 51123, another pair of codes that share one
                // message.
                case 51196: return "Period start date must be more than start date!";
                case 51197: return "DataBase version less than System version!";
                case 51198: return "DataBase version greater than System version!";
                case 51199: return "Service return not allowed !";
                case 51200: return "Not enough size for database connection!";
                case 51201: return "Bank name does not exist!";
                case 51202: return "Item related account already exist!";
                case 51203: return "Debitor/Creditor related account already exist!";
                case 51204: return "Days worked is more than work days.";
                case 51205: return "Limitation of Evaluation Copy.";
                case 51206: return "HASP driver version is wrong!";
                case 51207: return "This database does not full converted!";
                case 51208: return "Can not find values in [OA_SystemOptions] table! Contact to DORVOTRO Co.Ltd.";
                case 51209: return "Service can not be selected in transfer operaction!";
                case 51210: return "Parent required for item or debitor/credirot account.";
                case 51211: return "The year goes beyond the salary calculation period.";
                case 51212: return "Country does not exist!";
                case 51213: return "Sale unit does not exist in related units list of item!";
                case 51214: return "No license [Managerial accounting].";
                case 51215: return "Macro code protection password is incorect!";
                case 51216: return "Encrepted string must be less then 128 char!";
                case 51217: return "Cashflow accounts list is empty!";
                case 51218: return "Invalid property value";
                case 51219: return "Changing macro is denied.";
                case 51220: return "Debitor/Creditor group does not exist!";
                case 51221: return "All fields are empty!";
                case 51222: return "Debitor/Creditor group already exists!";
                case 51223: return "Debitor/Creditor already exists!";
                case 51224: return "Sale price type already exists!";
                case 51225: return "Employee position title does not belong to department!";
                case 51226: return "Sale price type does not exist!";
                case 51227: return "Incorrect answer!";
                case 51228: return "No license [Manufacturing].";
                case 51229: return "Material total cost can not be redistributed by cost driver!";
                case 51230: return "Inventory number already exists!";
                case 51231: return "Inventory number required!";
                case 51232: return "No license [API Programming].";
                case 51233: return "Comment1 already exists!";
                case 51234: return "Due date can not be less than document date!";
                case 51235: return "Debit amount does not equal debit equivalent!";
                case 51236: return "Credit amount does not equal credit equivalent!";
                case 51237: return "Circular reference detected in tree structure!";
                // The text states a rule: a code length of 7 when a weight or quantity flag is
                // set. This method only returns the wording and checks nothing, so the rule and
                // its wording can drift apart if one is changed without the other.
                case 51238: return "If item property [CodeContainsWeight] or [CodeContainsQuantity] is marked, code length must be 7!";
                case 51239: return "Action denied! The record is marked as default.";
                case 51240: return "Clock number already exists!";
                case 51241: return "Quantitative unit in a transaction is required!";
                case 51242: return "Register unit and transaction unit must be different!";
                case 51243: return "City already exists!";
                case 51244: return "Fill field [Debit stock]!";
                case 51245: return "Fill field [Credit stock]!";
                case 51246: return "Fill field [Quantity in register unit]!";
                case 51247: return "Excise unit does not exist in related units list of item!";
                case 51248: return "Fixed asset cost centre not match with operation cost centre!";
                case 51249: return "Many users will not be able to work with a single license!";
                case 51250: return "Can't delete item. A link(s) has been found!";
                case 51251: return "Can't delete Debitor/Creditor. A link(s) has been found!";
                case 51252: return "Can't find accrued year and month records in the import file. To import only employee information, delete its accrued records from import file.";
                case 51253: return "Record already marked for parent department!";
                case 51254: return "For a partial write-off, first perform the asset desintegration operation.";
                case 51255: return "To account for excees, select fixed asset with zero stock balance.";
                case 51256: return "Shortage is more than stock balance.";
                case 51257: return "Cost centre name required!";
                case 51258: return "Cost unit name required!";
                case 51259: return "The document number already exists in the specified year!";
                case 51260: return "Transaction type name already exists!";
                case 51261: return "Start balance entry does't exists!";
                case 51262: return "Bank account required!";
                case 51263: return "Receiver required!";
                case 51264: return "CorrAccount required!";
                case 51265: return "Entry not found!";
                // These three texts spell out accepted values: 0 or 1 for account type, and 0 to 3
                // for write-off method and category. The literals are not derived from those
                // values, so they must be updated by hand if the accepted set changes.
                case 51266: return "Incorrect account type! Must be 0,1";
                case 51267: return "Incorrect account write off method! Must be 0,1,2,3";
                case 51268: return "Incorrect AccountCategoryInt! Must be 0,1,2,3";
                case 51269: return "Scrap can not be a service!";
                case 51270: return "Scrap prime cost is not specified!";
                case 51271: return "Product prime cost value can not be negative!";
                case 51272: return "Cost unit code already exists!";
                case 51273: return "Item group CPV code already exists!";
                case 51274: return "Source of financing required!";
                case 51275: return "The start date of the diapason must be less than the end date!";
                case 51276: return "Transaction date out of budget period!";
                case 51277: return "Wrong split criteria!";
                case 51278: return "Minus budget resource detected!";
                case 51279: return "No license [Budget accounting].";
                case 51280: return "Commitment does not exist in managerial entries!";
                case 51281: return "The actual value exceeds the budget commitment!";
                case 51282: return "Budget transaction date not specified!";
                case 51283: return "OA_BudgetID is not specified!";
                case 51284: return "Budget name is not specified!";
                case 51285: return "Budget in entries and transaction is different!";
                case 51286: return "A transaction was detected whose date is out of budget period!";
                case 51287: return "Relation could not be found!";
                case 51288: return "Parent cannot be changed. A managerial entry was found for a cost unit or a subset of cost units!";
                case 51289: return "Property is read only!";
                case 51290: return "Commitment cost unit required!";
                case 51291: return "Changing the cost centre is prohibited. The record is related to budget!";
                case 51292: return "The budget is closed!";
                case 51293: return "OA_PurchasePlanID is not specified!";
                case 51294: return "Minus purchase plan resource detected!";
                case 51295: return "Minus purchase plan resource (quantity) detected!";
                case 51296: return "The purchase plan is closed!";
                case 51297: return "CPV item group required!";
                case 51298: return "CPV code required!";
                case 51299: return "Purchase plan is more than detailed budget!";
                case 51300: return "Agreement amount and the items total amounts is different!";
                case 51301: return "The total actual amount exceeds the agreement amount!";
                case 51302: return "Purchase plan not specified!";
                case 51303: return "Agreement required!";
                // The limit of 2 for the status field lives only in the wording. Like the other
                // range messages, it is reported here and enforced nowhere in this method.
                case 51304: return "Agreement OA_StatusID must not be more than 2!";
                case 51305: return "Changing the cost unit is prohibited. The record is related to commitment!";
                case 51306: return "Minus commitment detected!";
                case 51307: return "Invalid purchase plan type!";
                case 51308: return "Invalid budget transaction type!";
                case 51309: return "The chosen and the agreement in the commitment are different!";
                case 51310: return "Minus commitment amount detected!";
                case 51311: return "The item not found in the items list of agreement!";
                case 51312: return "The item accepted total amount is greater than item amount in agreement!";
                case 51313: return "The item accepted total quantity is greater than item quantity in agreement!";
                case 51314: return "Debtor/Creditor in Agreement and in accept operation is different!";
                case 51315: return "Budget commitment with this agreement has been detected!";
                case 51316: return "This agreement cannot be used in commitment!";
                case 51317: return "An entry with the specified budget and cost center was not found in the agreement!";
                case 51318: return "Budget required!";
                case 51319: return "Approved budget cost unit required!";
                case 51320: return "Delivery date can not be less than document date!";
                case 51321: return "Minus agreement resource detected!";
                case 51322: return "Parent account has related account!";
                case 51323: return "Transaction date out of purchase plan period!";
                case 51324: return "It is not allowed to have related accounts if different account have sub-accounts!";
                case 51325: return "Location name required!";
                case 51326: return "The approved budget article could not be found!";
                case 51327: return "The approved purchase plan article could not be found!";
                case 51328: return "Invalid transaction date!";
                case 51329: return "OA_ItemsID required!";
                case 51330: return "OA_DebitorCreditorIDPrevious required!";
                case 51331: return "OA_DebitorCreditorIDNext required!";
                case 51332: return "Previous and next person must be difference!";
                case 51333: return "Cost centre must null be for fixed asset!";
                case 51334: return "The price of the goods is less than the cost!";
                case 51335: return "Purchased item return account not specified.";
                case 51336: return "Expense account for item write off not specified.";
                case 51337: return "Expense account for fixed asset write off not specified.";
                case 51338: return "Employment start date must be less than end date!";
                case 51339: return "Another user has started updating the database! Wait until the process is complete.";
                // 51340 has no statements of its own, so control falls through to the next label,
                // and 51340 and 51341 share one return. C# permits this fall-through only for an
                // empty case section. Adding a statement here would require its own return or
                // break.
                case 51340:
                case 51341: return "Electronic license key error!";
                case 51342: return "Default image already exists!";
                case 51343: return "Supply operation has no accounting entries!";
                case 51344: return "The first entry in the supply transaction accounting must contain the debtor/creditor account.";
                case 51345: return "OA_DebitorCreditorID required!";
                case 51346: return "There are no settings defined for you!";
                case 51347: return "Quantity required!";
                case 51348: return "Dual currency license detected!";
                case 51349: return "The currency of budgets is different!";
                case 51350: return "A transaction has been detected with the current budget!";
                case 51351: return "The database is opened in read-only mode!";
                // 51352 returns the same text as the 51340/51341 pair through a separate return,
                // so three codes yield identical text.
                case 51352: return "Electronic license key error!";
            }
            // This return is reached for any code without a case, including zero and negative
            // numbers. An empty string comes back rather than null or an exception, so the result
            // can be concatenated or displayed without a null check.
            return "";
        }
    }
}
