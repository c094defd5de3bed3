/*
 * Validates and balances one transaction's entries, where a main entry is followed by non-main
 * entries whose totals it must mirror. Non-main rows are checked for one-sided debit or credit,
 * and the main row's nominal and equivalent amounts are compared with the running totals.
 * Depending on EnableCorrectDisbalance and the row's "Action in case disbalance", a mismatch is
 * reported through ActiveDatabase.ErrorAdd, the main row is overwritten with mirrored totals, or
 * the gap is spread proportionally over the non-main rows. DetectRate and
 * SetIsRateFixedAndDetectDiffCurrency raise the shared ExistsRateFixInNonMaimEntry and
 * isDiffCurrency flags that steer these choices, and Fill_EntriesDataTable copies EntriesListView
 * into EntriesDataTable.
 */
using System;
using System.Data;
using System.Linq;
using GalmeBex;

namespace OA_BusinessObject
{
	public partial class Transaction: IDisposable
	{
		/// <summary>
		/// Keeps every non-main row on one side through the by-ref MainDebitMustBeExists flag: 0
		/// means no side seen yet, 1 means a credit equivalent was seen, and 2 means a debit
		/// equivalent was seen. A row on the other side from the recorded one raises error 51050
		/// and returns false. The flag is later passed to CheckDebitCreditExistance and read by
		/// DisbalanceAction.
		/// </summary>
		private bool CheckDebitCreditExistanceInNonMainEntries(DataRow DR, ref int MainDebitMustBeExists, int i)
		{

			// Rows with a fixed rate, a zero Rate and calculation type 2 pass at once and leave
			// the flag unchanged.
			if (MyDORVOTRO_Tools.GetBooleanValue(DR["Is rate fixed"].ToString()) && (MyDORVOTRO_Tools.GetDoubleValue(DR["Rate"].ToString(), 8) == 0) && (MyDORVOTRO_Tools.GetIntValue(DR["Amount calculation type"].ToString()) == 2))
			{ //исключить из контроля нумераторы которые используются как коэфф. но не указывать курс
				return true;
			}

			// i is zero-based, while the message shows a one-based sequence number.
			int MyIndex = i + 1;
			// For example, once an earlier row set the flag to 1 with a credit equivalent, a later
			// row with a non-zero debit equivalent fails here.
			if (((MainDebitMustBeExists == 1) && (MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) != 0)) ||
				((MainDebitMustBeExists == 2) && (MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) != 0)))
			{
				ActiveDatabase.ErrorAdd(51050, "", "<T>Simultaneously existance debit and credit values discarded in non main entries.</T>" + TransactionMessage() + "\n<T>Entry sequence number</T>=" + MyIndex,
					"", ErrorTypeENUM.ErrorType_Error,
					System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckDebitCreditExistanceInNonMainEntries",
					"JaldaDor", 0);
				return false;
			}

			//если транзакция еще не имеет записей main transaction
			if (MainDebitMustBeExists == 0)
			{
				// The first non-zero row fixes the side. If both equivalents are non-zero, the
				// credit test below runs last, so the flag ends at 1.
				if (MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) != 0)
				{
					MainDebitMustBeExists = 2;
				}
				if (MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) != 0)
				{
					MainDebitMustBeExists = 1;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks the main row against the side fixed by the non-main rows, so the main row sits on
		/// the opposite side. With flag 2 (non-main debits), a debit equivalent on the main row is
		/// rejected. With flag 1 (non-main credits), a credit equivalent is rejected. With flag 0,
		/// every row passes.
		/// </summary>
		private bool CheckDebitCreditExistance(DataRow DR, int MainDebitMustBeExists, int i)
		{
			int MyIndex = i + 1;
			// The insert case shows "New transaction" instead of the ID and index, because a new
			// transaction has no _ID yet.
			if ((MainDebitMustBeExists == 2) && (MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) != 0))
			{
				ActiveDatabase.ErrorAdd(51050, "", "<T>Debit main entry discarded in case debit equivalent value exists non main entry.</T>" + "\n" +
					(UpdateAction == ActionTypeENUM.ActionType_Insert ? "<T>New transaction</T>" : "OA_TransactionsID= " + _ID + "\n<T>Entry sequence number</T>=" + MyIndex),
					"", ErrorTypeENUM.ErrorType_Error,
					System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckDebitCreditExistance",
					"JaldaDor", 0);
				return false;
			}
			if ((MainDebitMustBeExists == 1) && (MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) != 0))
			{
				ActiveDatabase.ErrorAdd(51050, "", "<T>Credit main entry discarded in case credit equivalent value exists non main entry.</T>" + TransactionMessage() +
					"\n<T>Entry sequence number</T>=" + MyIndex, "", ErrorTypeENUM.ErrorType_Error,
					System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckDebitCreditExistance",
					"JaldaDor", 0);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Works from the non-main totals already held in DebitAmount, CreditAmount and the
		/// equivalent fields. The Main* fields are those totals plus this main row's own values,
		/// rounded to 8 decimals. Returns false only when correction is disabled and the nominal or
		/// first-equivalent pair does not mirror the totals. In every other case it rewrites rows
		/// as needed and returns true.
		/// </summary>
		private bool DisbalanceAction(DataRow DR, int MainEntryIndex, bool EnableCorrectDisbalance, int PrevMainEntryIndex)
		{
			//Случай когда итоги записей не равны итогу основной записи
			MainDebit = Math.Round(DebitAmount + MyDORVOTRO_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8), 8);
			MainCredit = Math.Round(CreditAmount + MyDORVOTRO_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8), 8);
			MainDebitEquivalente = Math.Round(DebitEquivalente + MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8), 8);
			MainCreditEquivalente = Math.Round(CreditEquivalente + MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8), 8);
			MainDebitEquivalente2 = Math.Round(DebitEquivalente2 + MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent2"].ToString(), 8), 8);
			MainCreditEquivalente2 = Math.Round(CreditEquivalente2 + MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent2"].ToString(), 8), 8);

			// MainEntryIndex is zero-based, and the message shows the one-based position.
			int MyIndex = MainEntryIndex + 1;

			//если все кроме главной записи была в одной валюте, то Сумма(Debit amount)=Credit(Amount) и Сумма(Credit amount)=Debit(Amount)
			if (isDiffCurrency == false && (SaveOA_CurrenciesID == MyDORVOTRO_Tools.GetIntValue(DR["OA_CurrenciesID"].ToString())) && ExistsRateFixInNonMaimEntry == false && !MyDORVOTRO_Tools.GetBooleanValue(DR["Is rate fixed"].ToString()))
			{
				// The nominal check applies only when all rows share the saved currency and no
				// fixed rate is involved. The main row's credit must equal the non-main debit
				// total and vice versa. For example, non-main debits of 100 need a main credit
				// amount of 100. With correction enabled, a mismatch falls through to the
				// equivalent checks.
				if (DebitAmount != MyDORVOTRO_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8) || CreditAmount != MyDORVOTRO_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8))
				{
					if (EnableCorrectDisbalance == false)
					{
						string MessageText = "";
						if (DebitAmount != MyDORVOTRO_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8))
						{
							MessageText = DR["Credit amount"] + " <> " + DebitAmount.ToString("G17");
						}
						if (CreditAmount != MyDORVOTRO_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8))
						{
							MessageText = DR["Debit amount"] + " <> " + CreditAmount.ToString("G17");
						}

						ActiveDatabase.ErrorAdd(51040, "", MessageText + "\n<T>Check main entry.</T> <T>Index</T> [" + MyIndex + "]. (<T>Off-balance entry is not involved in determining the balance</T>)" + TransactionMessage(), "", ErrorTypeENUM.ErrorType_Error,
							System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DisbalanceAction",
							"JaldaDor", 0);
						return false;
					}
				}
			}
			// The first equivalent pair must mirror the totals whatever the currency. The main
			// credit equivalent should equal DebitEquivalente, and the main debit equivalent
			// should equal CreditEquivalente.
			if (!(DR["Credit equivalent"].Equals(DebitEquivalente) && DR["Debit equivalent"].Equals(CreditEquivalente)))
			{
				if ((EnableCorrectDisbalance == false))
				{
					string MessageText = "";
					if (DebitEquivalente != MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8))
					{
						MessageText = DR["Credit equivalent"] + " <> " + DebitEquivalente.ToString("G17");
					}
					if (CreditEquivalente != MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8))
					{
						MessageText = DR["Debit equivalent"] + " <> " + CreditEquivalente.ToString("G17");
					}

					ActiveDatabase.ErrorAdd(51044, "", MessageText + "\n<T>Check main entry.</T> <T>Index</T> [" + MyIndex + "]. (<T>Off-balance entry is not involved in determining the balance</T>)" + TransactionMessage(), "", ErrorTypeENUM.ErrorType_Error,
						System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DisbalanceAction",
						"JaldaDor", 0);
					return false;
				}

				// SecondSetValue stays true while this block rewrites the rows, and it is cleared
				// at the end of the block.
				SecondSetValue = true;
				DR["Is reverse entry"] = 0;
				if (MyDORVOTRO_Tools.GetIntValue(DR["Action in case disbalance"].ToString()) == 0)
				{
					//Просто исправить
					if (DebitEquivalente != 0)
					{
						// Action 0 puts the whole non-main total on the opposite side of the main
						// row. A negative total marks the row as a reverse entry.
						DR["Credit equivalent"] = DebitEquivalente;
						DR["Debit equivalent"] = 0;
						if (DebitEquivalente < 0)
							DR["Is reverse entry"] = 1;
					}
					else if (CreditEquivalente != 0)
					{
						DR["Debit equivalent"] = CreditEquivalente;
						DR["Credit equivalent"] = 0;
						if (CreditEquivalente < 0)
							DR["Is reverse entry"] = 1;
					}
					else
					{
						DR["Debit equivalent"] = 0;
						DR["Credit equivalent"] = 0;
					}

				}
				else if (MyDORVOTRO_Tools.GetIntValue(DR["Action in case disbalance"].ToString()) == 1)
				{
					// Action 1 keeps the main row and rescales the non-main rows instead. dVal is
					// the gap between the main sides and dVal2 is the non-main total being scaled.
					double dVal = 0, dVal2 = 0;
					if (CreditEquivalente != 0)
					{//уменьшаем сумму эквиваленте в дебит транзакциях
						// For example, non-main credits of 90 against a main debit equivalent of
						// 100 give dVal = 100 - 90 = 10 and dVal2 = 90. The non-main rows are then
						// scaled up to total 100.
						dVal = Math.Round(MainDebitEquivalente - MainCreditEquivalente, 8);
						dVal2 = CreditEquivalente;
						DistributEquivalentDisbalance(MainEntryIndex, PrevMainEntryIndex, dVal, MainDebitEquivalente, dVal2, true);
					}
					else if (DebitEquivalente != 0)
					{
						dVal = Math.Round(MainCreditEquivalente - MainDebitEquivalente, 8);
						dVal2 = DebitEquivalente;
						DistributEquivalentDisbalance(MainEntryIndex, PrevMainEntryIndex, dVal, MainCreditEquivalente, dVal2, false);
					}
				}
				SecondSetValue = false;
			}

			//Исправление второй пары нумераторов
			if (DebitEquivalente2 != MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent2"].ToString(), 8) || CreditEquivalente2 != MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent2"].ToString(), 8))
			{

				// The second equivalent pair is compared and rewritten whether or not correction
				// is enabled, and it has no error path.
				SecondSetValue = true;
				if (MyDORVOTRO_Tools.GetIntValue(DR["Action in case disbalance"].ToString()) == 0)
				{
					//Просто исправить
					EnableChangeEquivalents = true;
					// When the main row is debited here, the reverse-entry flag is not set. It is
					// set only when a negative credit total moves to the debit side.
					if (DebitEquivalente2 != 0)
					{
						DR["Credit equivalent2"] = DebitEquivalente2;
						DR["Debit equivalent2"] = 0;
					}
					else if (CreditEquivalente2 != 0)
					{
						DR["Debit equivalent2"] = CreditEquivalente2;
						DR["Credit equivalent2"] = 0;
						if (CreditEquivalente2 < 0)
							DR["Is reverse entry"] = 1;
					}
					else
					{
						DR["Debit equivalent2"] = 0;
						DR["Credit equivalent2"] = 0;
					}

				}
				else if (MyDORVOTRO_Tools.GetIntValue(DR["Action in case disbalance"].ToString()) == 1)
				{
					// Same proportional spreading as the first pair, applied to the equivalent2
					// columns through DistributEquivalentDisbalance2.
					double dVal = 0, dVal2 = 0;
					if (CreditEquivalente2 != 0)
					{
						dVal = Math.Round(MainDebitEquivalente2 - MainCreditEquivalente2, 8);
						dVal2 = CreditEquivalente2;
						DistributEquivalentDisbalance2(MainEntryIndex, PrevMainEntryIndex, dVal, MainDebitEquivalente2, dVal2, true);
					}
					else if (DebitEquivalente2 != 0)
					{
						dVal = Math.Round(MainCreditEquivalente2 - MainDebitEquivalente2, 8);
						dVal2 = DebitEquivalente2;
						DistributEquivalentDisbalance2(MainEntryIndex, PrevMainEntryIndex, dVal, MainCreditEquivalente2, dVal2, false);
					}
				}
				SecondSetValue = false;
			}

			// Once the equivalents are settled, action 0 also derives the main row's nominal
			// amounts from them.
			if (EnableCorrectDisbalance)
			{
				if (MyDORVOTRO_Tools.GetIntValue(DR["Action in case disbalance"].ToString()) == 0)
				{
					//all currency are one, this is nominal transaction in Main currency 
					if (isDiffCurrency == false && ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
					{
						// With a single-currency licence and one currency across the rows, the
						// nominal amounts come straight from the equivalents.
						SetNominalValues(DR);
					}
					else if (isDiffCurrency == false &&
						((MyDORVOTRO_Tools.GetDoubleValue(DR["Rate"].ToString(), 8) == 0 && ExistsRateFixInNonMaimEntry) ||
						(DR["OA_CurrenciesID"].ToString() != ActiveDatabase.RegisterCurrenciesID.ToString() && DR["OA_CurrenciesID"].ToString() != ActiveDatabase.RegisterCurrenciesID2.ToString())))
					{

						// When the currency is neither register currency, or a fixed rate exists
						// while this row's Rate is 0, the main nominal amount is set to the net of
						// the non-main totals. For example, CreditAmount 150 and DebitAmount 100
						// with MainDebitMustBeExists 1 give a debit amount of 50.
						SecondSetValue = true;
						if (CreditAmount > DebitAmount && MainDebitMustBeExists == 1)
						{
							DR["Debit amount"] = Math.Round(CreditAmount - DebitAmount, 8);
						}
						if (DebitAmount > CreditAmount && MainDebitMustBeExists == 2)
						{
							DR["Credit amount"] = Math.Round(DebitAmount - CreditAmount, 8);
						}
						SecondSetValue = false;
					}
					else
					{
						// Every other action-0 case recomputes the nominal amounts and rates from
						// the equivalents.
						SetNominalValues(DR);
					}

				}
			}

			return true;

		}

		/// <summary>
		/// Derives the row's nominal amounts and Rate2 from its equivalents. The calculation
		/// depends on whether the row is in the first register currency.
		/// </summary>
		private void SetNominalValues(DataRow DR)
		{
			// The row takes its fixed-rate state from the non-main entries, not from its own
			// earlier value.
			DR["Is rate fixed"] = ExistsRateFixInNonMaimEntry;

			double dVal = 0;
			SecondSetValue = true; //разрешаем перезапись в записи о курсах
								   //pсоздаем курс записи
			if (DR["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID.ToString())
			{
				//валюта записи главная
				DR["Debit amount"] = DR["Debit equivalent"];
				DR["Credit amount"] = DR["Credit equivalent"];
				// In the register currency the amount equals the equivalent, so Rate is 1. Rate2
				// is the total of equivalent2 over the total amount. For example, a debit
				// equivalent of 200 with a debit equivalent2 of 100 gives Rate2 = 0.5.
				DR["Rate"] = 1;
				dVal = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8), 8);
				if (dVal != 0)
				{
					// Rate2 is left unchanged when the amounts sum to zero, which avoids dividing
					// by zero.
					DR["Rate2"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent2"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent2"].ToString(), 8)) / dVal, 8);
				}
			}
			else
			{
				// Without a rate the amounts cannot be derived, so they are cleared to zero.
				if (MyDORVOTRO_Tools.GetDoubleValue(DR["Rate"].ToString(), 8) == 0)
				{
					DR["Debit amount"] = 0;
					DR["Credit amount"] = 0;
				}
				else
				{
					//валюта записи не главная
					DR["Debit amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(DR["Rate"].ToString(), 8), 8);
					// Each amount is the equivalent divided by Rate. For example, an equivalent of
					// 300 at Rate 1.5 gives 200. Rate2 is then derived from these new amounts.
					DR["Credit amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(DR["Rate"].ToString(), 8), 8);
					dVal = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8), 8);
					if (dVal != 0)
					{
						DR["Rate2"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent2"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent2"].ToString(), 8)) / dVal, 8);
					}
				}
			}

			SecondSetValue = false;
		}

		/// <summary>
		/// Rescales the first-pair equivalents of the rows after the main entry, up to and
		/// including PrevMainEntryIndex, so their total matches SumEquivalent. Each row except the
		/// last is multiplied by 1 + Disbalance / SumDistribute. The last row takes what remains,
		/// so rounding never leaves a gap. If PrevMainEntryIndex is not past MainEntryIndex, no row
		/// changes.
		/// </summary>
		private void DistributEquivalentDisbalance(int MainEntryIndex, int PrevMainEntryIndex, double Disbalance, double SumEquivalent, double SumDistribute, bool MainAmountIsInDebit)
		{
			double dVal;
			// RestSum starts at the target total and loses each scaled row. With a target of 100
			// and rows of 60 and 30, the first becomes 66.66666667 and the last gets 33.33333333.
			double RestSum = SumEquivalent;

			//начиная со следующей записи после главной

			for (int i = MainEntryIndex + 1; i <= PrevMainEntryIndex; i++)
			{
				DataRow DR = EntriesListView.Rows[i];
				// The row at PrevMainEntryIndex is not scaled. It is always given the remaining
				// RestSum.
				if (i != PrevMainEntryIndex)
				{
					if (MainAmountIsInDebit)
					{
						// Each row keeps the side opposite the main amount, and the other side is
						// zeroed.
						dVal = DisbalanceValue(MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8), Disbalance, SumDistribute);
						DR["Debit equivalent"] = 0;
						DR["Credit equivalent"] = dVal;
						RestSum -= dVal;
						RestSum = Math.Round(RestSum, 8);
					}
					else
					{
						dVal = DisbalanceValue(MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8), Disbalance, SumDistribute);
						DR["Debit equivalent"] = dVal;
						DR["Credit equivalent"] = 0;
						RestSum -= dVal;
						RestSum = Math.Round(RestSum, 8);
					}
				}
				else if (MainAmountIsInDebit)
				{
					DR["Debit equivalent"] = 0;
					DR["Credit equivalent"] = RestSum;
				}
				else
				{
					DR["Debit equivalent"] = RestSum;
					DR["Credit equivalent"] = 0;
				}
			}
		}

		/// <summary>
		/// The same algorithm as DistributEquivalentDisbalance, applied to the "Debit equivalent2"
		/// and "Credit equivalent2" columns.
		/// </summary>
		private void DistributEquivalentDisbalance2(int MainEntryIndex, int PrevMainEntryIndex, double Disbalance, double SumEquivalent, double SumDistribute, bool MainAmountIsInDebit)
		{
			int i;
			double dVal;
			double RestSum = SumEquivalent;

			//начиная со следующей записи после главной

			for (i = MainEntryIndex + 1; i <= PrevMainEntryIndex; i++)
			{
				DataRow DR = EntriesListView.Rows[i];
				if (i != PrevMainEntryIndex)
				{
					if (MainAmountIsInDebit)
					{
						dVal = DisbalanceValue(MyDORVOTRO_Tools.GetDoubleValue(DR["Credit equivalent2"].ToString(), 8), Disbalance, SumDistribute);
						DR["Debit equivalent2"] = 0;
						DR["Credit equivalent2"] = dVal;
						RestSum -= dVal;
						RestSum = Math.Round(RestSum, 8);
					}
					else
					{
						dVal = DisbalanceValue(MyDORVOTRO_Tools.GetDoubleValue(DR["Debit equivalent2"].ToString(), 8), Disbalance, SumDistribute);
						DR["Debit equivalent2"] = dVal;
						DR["Credit equivalent2"] = 0;
						RestSum -= dVal;
						RestSum = Math.Round(RestSum, 8);
					}
				}
				else if (MainAmountIsInDebit)
				{
					DR["Debit equivalent2"] = 0;
					DR["Credit equivalent2"] = RestSum;
				}
				else
				{
					DR["Debit equivalent2"] = RestSum;
					DR["Credit equivalent2"] = 0;
				}
			}
		}

		/// <summary>
		/// Scales Amount by its share of the disbalance: Amount * (1 + Disbalance / SumBalance).
		/// For example, 60 with disbalance 10 over a sum of 90 gives 66.67.
		/// </summary>
		private double DisbalanceValue(double Amount, double Disbalance, double SumBalance)
		{
			if (SumBalance != 0)
			{
				return Amount + (Amount * Disbalance / SumBalance);
			}
			else
			{
				// A zero sum has no proportions to follow, so the row becomes 0. The remainder row
				// then absorbs the whole target.
				return 0;
			}
		}

		/// <summary>
		/// Validates one entry's rate and currency and raises the shared flags. The flags are only
		/// ever set to true here, never cleared.
		/// </summary>
		private bool DetectRate(DataRow DR, int EntryIndex)
		{
			// A row with no fixed rate and a zero Rate may not carry nominal amounts. If it does,
			// error 51046 is raised.
			if (MyDORVOTRO_Tools.GetBooleanValue(DR["Is rate fixed"].ToString()) == false && MyDORVOTRO_Tools.GetDoubleValue(DR["Rate"].ToString(), 8) == 0)
			{
				if (MyDORVOTRO_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8) != 0 || MyDORVOTRO_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8) != 0)
				{
					ActiveDatabase.ErrorAdd(51046, "", "<T>Check entry index</T>" + TransactionsID_AndEntryIndexMessage(DR), "", ErrorTypeENUM.ErrorType_Error,
						System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DetectRate",
						"JaldaDor", 0);
					return false;
				}
			}

			// Every entry must have a currency. Zero is treated as missing and raises error 51047.
			if (MyDORVOTRO_Tools.GetIntValue(DR["OA_CurrenciesID"].ToString()) == 0)
			{
				ActiveDatabase.ErrorAdd(51047, "", "<T>Check entry index</T>" + TransactionsID_AndEntryIndexMessage(DR), "", ErrorTypeENUM.ErrorType_Error,
						System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DetectRate",
						"JaldaDor", 0);
				return false;
			}

			// Only balance accounts count toward the fixed-rate flag, so off-balance rows are
			// ignored.
			if (MyDORVOTRO_Tools.GetBooleanValue(DR["Is rate fixed"].ToString()) && !MyDORVOTRO_Tools.GetBooleanValue(DR["Account nonbalance"].ToString()))
			{//выставлен фиксированный курс
				ExistsRateFixInNonMaimEntry = true;
			}
			//выставлен ли менеджер курса и есть ли смешение в записях по курсу
			if (SaveOA_CurrenciesID != 0 && SaveOA_CurrenciesID != MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[EntryIndex]["OA_CurrenciesID"].ToString()))
			{
				// The currency is read from EntriesListView.Rows[EntryIndex], not from DR. A saved
				// ID of 0 means no main currency has been recorded yet.
				isDiffCurrency = true;
			}
			return true;
		}

		/// <summary>
		/// Records DR's currency as the reference currency. It then scans forward to the next row
		/// flagged "Main entry" and stops there. Along the way it marks balance rows as fixed-rate
		/// when a fixed rate exists, and sets isDiffCurrency when a row's currency differs.
		/// </summary>
		private void SetIsRateFixedAndDetectDiffCurrency(DataRow DR, int EntryIndex)
		{
			SaveOA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DR["OA_CurrenciesID"].ToString());
			for (int i = EntryIndex + 1; i < EntriesListView.Rows.Count; i++)
			{
				DataRow DREntryIndex = EntriesListView.Rows[i];
				if (MyDORVOTRO_Tools.GetBooleanValue(DREntryIndex["Main entry"].ToString()))
				{
					return;
				}
				// Off-balance rows keep their own "Is rate fixed" value.
				if (ExistsRateFixInNonMaimEntry && !MyDORVOTRO_Tools.GetBooleanValue(DREntryIndex["Account nonbalance"].ToString())) DREntryIndex["Is rate fixed"] = true;
				if (SaveOA_CurrenciesID != 0 && SaveOA_CurrenciesID != MyDORVOTRO_Tools.GetIntValue(DREntryIndex["OA_CurrenciesID"].ToString()))
				{
					isDiffCurrency = true;
				}

			}
		}

		/// <summary>
		/// Copies EntriesListView into EntriesDataTable. An insert rebuilds the table from scratch.
		/// An update matches rows by OA_EntriesID, marks each matched row in FieldBoolean, and
		/// deletes every row left unmarked. It also rebuilds the comma-separated ID lists for
		/// budget, agreement and commitment links.
		/// </summary>
		public void Fill_EntriesDataTable()
		{
			CombBudgetIDs = "";
			CombAgreementsIDs = "";
			CombOA_AgreementsID = "";
			CombOA_ManagerialEntriesIDCommitment = "";

			DataRow DN; 
			DataRow DR;
			int EntryID = 0;
			// On update, FieldBoolean is cleared to DBNull on every row first, so any row not
			// visited below can be recognised later.
			if (UpdateAction == ActionTypeENUM.ActionType_Insert)
			{
				EntriesDataTable.Clear();
			}
			else
			{
				for (int i = 0; i < EntriesDataTable.Rows.Count; i++)
				{
					DN = EntriesDataTable.Rows[i];
					DN["FieldBoolean"] = DBNull.Value;
				}
			}

			int Index = 0;
			bool AddNew = false;
			// The sorted snapshot holds the table's own rows, so editing rows[FindIndex] changes
			// EntriesDataTable directly.
			DataRow[] rows = EntriesDataTable.Select("", "[OA_EntriesID]");
			for (int i = 0; i < EntriesListView.Rows.Count; i++)
			{
				DR = EntriesListView.Rows[i];
				AddNew = false;
				int FindIndex = -1;
				// Only updates with a positive OA_EntriesID are looked up. The previous match
				// position Index is passed to the search. A result of -1 means a new row is
				// needed.
				if (UpdateAction != ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(DR["OA_EntriesID"].ToString()) > 0) FindIndex = MyDORVOTRO_Tools.FindInDataTable(rows, "OA_EntriesID", DR["OA_EntriesID"].ToString(), Index, false);

				if (FindIndex == -1)
				{
					AddNew = true;
				}
				else
				{
					Index = FindIndex;
				}

				// A new row is filled by SetEntryOneRow before it is added, so it enters the table
				// already populated.
				if (AddNew) DN = EntriesDataTable.NewRow(); else DN = rows[FindIndex];
				SetEntryOneRow(DN, DR, i, ref EntryID);
				if (UpdateAction != ActionTypeENUM.ActionType_Insert) DN["FieldBoolean"] = true;
				if (AddNew) EntriesDataTable.Rows.Add(DN);

				//fill arrays Budget etc..
				if (MyDORVOTRO_Tools.GetIntValue(DR["OA_BudgetID"].ToString()) != 0)
				{
					// The ID lists are built without a leading comma. For example, IDs 5 and 7
					// give "5,7", and rows with ID 0 are skipped.
					CombBudgetIDs = CombBudgetIDs + (CombBudgetIDs == "" ? "" : ",") + DR["OA_BudgetID"];
				}

				//fill agreements
				if (MyDORVOTRO_Tools.GetIntValue(DR["OA_AgreementsID"].ToString()) != 0)
				{
					CombAgreementsIDs = CombAgreementsIDs + (CombAgreementsIDs == "" ? "" : ",") + DR["OA_AgreementsID"];
				}

				if (MyDORVOTRO_Tools.GetIntValue(DR["OA_ManagerialEntriesIDCommitment"].ToString()) != 0)
				{
					CombOA_ManagerialEntriesIDCommitment = CombOA_ManagerialEntriesIDCommitment + (CombOA_ManagerialEntriesIDCommitment == "" ? "" : ",") + DR["OA_ManagerialEntriesIDCommitment"];
				}

				if (MyDORVOTRO_Tools.GetIntValue(DR["OA_AgreementsID"].ToString()) != 0)
				{
					CombOA_AgreementsID = CombOA_AgreementsID + (CombOA_AgreementsID == "" ? "" : ",") + DR["OA_AgreementsID"];
				}
			}
			if (UpdateAction != ActionTypeENUM.ActionType_Insert)
			{
				AddNew = false;
				// Runs backwards so that rows removed by Delete do not shift the indices still to
				// be visited.
				for (int i = EntriesDataTable.Rows.Count - 1; i >= 0; i--)
				{
					DR = EntriesDataTable.Rows[i];
					if (DBNull.Value.Equals(EntriesDataTable.Rows[i]["FieldBoolean"]))
					{
						// Rows still DBNull were not matched to any list entry, so they are
						// deleted.
						EntriesDataTable.Rows[i].Delete();
					}
				}
			}

		}
	}
}
