/*
 * Holds one issue transaction: the employee, six user field values, an optional work order and
 * reservation, and a list of bins to issue. Uncommitted bins are saved in a single transaction.
 * Setting EmployeeID resolves the employee record and copies its user fields. Setting WONo or WOID
 * keeps the number and text in step and switches the user field context between Issue and Kit, and
 * each of these changes raises an event. CSLA rules check the employee, the reservation status,
 * the work order text and, when enabled, weekly, monthly and yearly red flag limits. Static
 * helpers build SQL filters for items and bins and print issue labels.
 */
using Csla;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data.Validation;
using ValviVik.PrireZa.Util;
using WORMapper = Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
	{
	/// <summary>
	/// Serializable so the data portal can move it between sides; the event handler fields below
	/// are split so that only handlers that can be serialized travel with it.
	/// </summary>
	[Serializable]
	public class IssueManager : TransactionableObject<IssueManager>, IUserValuePrefix, IUserTableContext, IUserTableDataCache, IBatchId, IEmployeeIDContext
		{
		#region Setup

		/// <summary>
		/// Managed CSLA property behind BatchId; it is read and written through GetProperty and
		/// SetProperty rather than a plain field.
		/// </summary>
		private static PropertyInfo<int?> BatchIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BatchId"));

		/// <summary>
		/// Managed property holding an optional limit override. When it is valid, all six red flag
		/// rules pass even with a limit exceeded. When it is dirty, Update writes it in the same
		/// transaction as the bins.
		/// </summary>
		private static PropertyInfo<ItemLimitOverride> ItemLimitOverrideProperty = RegisterProperty<ItemLimitOverride>(new PropertyInfo<ItemLimitOverride>("ItemLimitOverride"));

		/// <summary>
		/// Created lazily by BinList, which also gives the list its back-reference to this manager;
		/// go through BinList rather than this field.
		/// </summary>
		IssuePickList _binList;

		/// <summary>
		/// Protected so instances come only from Create or the data portal fetch.
		/// </summary>
		protected IssueManager()
		{ /* Require use of factory method */
		}

		#region Factory Methods

		/// <summary>
		/// RunLocal makes creation run on the calling side without a data portal round trip;
		/// nothing beyond the base creation is done.
		/// </summary>
		[RunLocal]
		protected override void DataPortal_Create()
		{
			base.DataPortal_Create();
		}

		/// <summary>
		/// Fetch criteria copied onto the manager by DataPortal_Fetch: the employee, six user field
		/// values, an optional crib list and a work order number.
		/// </summary>
		[Serializable]
		public class Criteria
			{
			public string EmployeeID { get; set; }
			public string User1 { get; set; }
			public string User2 { get; set; }
			public string User3 { get; set; }
			public string User4 { get; set; }
			public string User5 { get; set; }
			public string User6 { get; set; }
			public List<int> CribList { get; set; }
			public int? WONo { get; set; }

			/// <summary>
			/// Equal when the employee, all six user values and the work order number match, and
			/// the crib lists are both null or have the same count with each crib of the other list
			/// found in this one. Order is ignored, so [1, 2] equals [2, 1]. Repeats are checked
			/// only through the count, so [1, 1, 2] against [1, 2, 2] also gives true.
			/// </summary>
			public override bool Equals(object obj)
				{
				// A null argument or any other type is never equal.
				if (!(obj is Criteria))
					return false;

				Criteria crit = (Criteria)obj;

				bool result = (EmployeeID == crit.EmployeeID &&
					User1 == crit.User1 && User2 == crit.User2 && User3 == crit.User3 && User4 == crit.User4 && User5 == crit.User5 && User6 == crit.User6 &&
					WONo == crit.WONo);
				// Crib lists are compared only after every scalar field already matched.
				if (result)
					{
					if (CribList == null && crit.CribList == null)
						return result;
					if (CribList == null && crit.CribList != null)
						{
						result = false;
						}
					else if (CribList != null && crit.CribList == null)
						{
						result = false;
						}
					else if (CribList.Count != crit.CribList.Count)
						{
						result = false;
						}
					else
						{
						// The first crib of the other list that is missing here ends the loop with
						// false.
						foreach (int nCrib in crit.CribList)
							{
							if (!CribList.Exists(x => x == nCrib))
								{
								result = false;
								break;
								}
							}
						}
					}
				return result;
				}
			}

		/// <summary>
		/// Progress channel: Update invokes it once for each bin it saves, passing the bin and a
		/// percentage of the list.
		/// </summary>
		public class EventProxy : EventProxy<IssueBin>
			{
			}

		/// <summary>
		/// Copies the criteria through the property setters, in order. EmployeeID comes first: it
		/// resolves the employee and copies that employee's user fields into User1 to User6. The
		/// criteria's own user values then overwrite them, null included. WONo is set last, which
		/// brings WOID and the user field context into step and raises WorkOrderChanged. Any other
		/// criteria type throws.
		/// </summary>
		protected override void DataPortal_Fetch(Object criteria)
			{
			if (criteria is Criteria)
				{
				Criteria crit = (Criteria)criteria;
				this.EmployeeID = crit.EmployeeID;
				this.User1 = crit.User1;
				this.User2 = crit.User2;
				this.User3 = crit.User3;
				this.User4 = crit.User4;
				this.User5 = crit.User5;
				this.User6 = crit.User6;
				this.CribList = crit.CribList;
				this.WONo = crit.WONo;
				}
			else
				throw new System.InvalidOperationException(
					String.Format("Invalid criteria class: {0}", criteria.GetType()));
			}

		/// <summary>
		/// Creates a new instance of <see cref="IssueManager"/>
		/// </summary>
		/// <returns></returns>
		public static IssueManager Create()
			{
			// only PrireZa and the API use this
			if (!ContextHelper.ApplicationAllowsCribTransactions)
				{
				// Creation is refused when the running application's role does not allow crib
				// transactions; the message names that role.
				throw new System.InvalidOperationException(
					string.Format(Resources.IDS_APPLICATIONROLE_0_DOESNOTALLOWOPERATION,
						ContextHelper.ApplicationRole));
				}

			// After the data portal creates the object, its rules are checked at once, so a new
			// manager starts out with broken rules such as the missing EmployeeID already listed.
			IssueManager manager = DataPortal.Create<IssueManager>();
			manager.ValidationRules.CheckRules();
			return manager;
			}

		#endregion Factory Methods
		#endregion Setup

		#region Business Rules

		/// <summary>
		/// Adds the common business rules.
		/// </summary>
		protected override void AddBusinessRules()
			{
			base.AddBusinessRules();

			// EmployeeID rules run by priority: required and existence checks at the default 0,
			// the inactive check at 1, the working hours check at 2. ValidEmployee and
			// InactivedEmployee set StopProcessing. An unknown employee therefore skips the
			// inactive and time checks, and an inactive one skips the time check.
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "EmployeeID");
			ValidationRules.AddRule<IssueManager>(
			ValidEmployee,
			new Csla.Validation.RuleArgs("EmployeeID"));

			ValidationRules.AddRule<IssueManager>(
			InactivedEmployee,
			new Csla.Validation.RuleArgs("EmployeeID"), 1);

			// Rechecked each time ReservationNo changes; see ReservationStatusValid.
			ValidationRules.AddRule<IssueManager>(
			ReservationStatusValid,
			new Csla.Validation.RuleArgs("ReservationNo"));

			ValidationRules.AddRule<IssueManager>(
			EmployeeBeginEndTimeCheck,
			new Csla.Validation.RuleArgs("EmployeeID"), 2);

			// Outside the API, one rule at priority 1 is added for each of the first six entries
			// of the global user table list. The API adds its user field rules per instance in
			// AddInstanceBusinessRules instead.
			if (!ContextHelper.IsAPI)
				{
				for (int nIndex = 0; nIndex < 6; nIndex++)
					{
					UserTableInfo info = UserTableInfoList.GlobalList[nIndex];
					ValidationRules.AddRule(
						UserFieldRules.ValidateUserField,
						new UserFieldRuleArgs(
						info.FieldName,
						info,
						UserTableInfo.context.Issue | UserTableInfo.context.Kit) { InactiveSeverity = Csla.Validation.RuleSeverity.Error },
						1 // bump back for server-side rules
						);
					// For a used field, a change of UserTableContext reruns that field's rule. The
					// WONo setter raises that change when the context flips between Issue and Kit.
					if (info.IsUsed())
						ValidationRules.AddDependentProperty("UserTableContext", info.FieldName);
					}
				}

			// Dynamic filtering rules for the Issue and Kit contexts, tied to EmployeeID.
			UserFieldRules.AddDynamicFilteringValidationRules(this, ValidationRules, UserTableInfo.context.Issue | UserTableInfo.context.Kit, "EmployeeID");
			// Flags WOID text that did not resolve to a work order number; see ValidWOID.
			ValidationRules.AddRule<IssueManager>(
				ValidWOID,
				new Csla.Validation.RuleArgs("WOID"));
			}

		/// <summary>
		/// Rules built for each instance, because they depend on whether the caller is the API and
		/// on a global setting read when the rules are built.
		/// </summary>
		protected override void AddInstanceBusinessRules()
			{
			if (ContextHelper.IsAPI)
				{
				UserTableInfoList fieldsUsed;
				// With EnforceUDFOverrides the field list comes from the current crib via
				// GetUserTableInfo instead of the global list.
				if (this.EnforceUDFOverrides)
					{
					fieldsUsed = Crib.CurrentCrib.GetUserTableInfo();
					}
				else
					{
					fieldsUsed = UserTableInfoList.GlobalList;
					}

				foreach (UserTableInfo info in fieldsUsed)
					{
					ValidationRules.AddRule(
						UserFieldRules.ValidateUserField,
						new UserFieldRuleArgs(
						info.FieldName,
						info,
						UserTableInfo.context.Issue | UserTableInfo.context.Kit) { InactiveSeverity = Csla.Validation.RuleSeverity.Error },
						1 // bump back for server-side rules
					);
					if (info.IsUsed())
						ValidationRules.AddDependentProperty("UserTableContext", info.FieldName);
					}
				}

			// Red flag rules are added only when Options/EnableRedFlagLimits is true, which
			// defaults to false. Weekly, monthly and yearly rules sit at priorities 10, 20 and 30,
			// for the employee and for every used field among the first six user fields.
			if (GlobalSettingsCache.Get("Options", "EnableRedFlagLimits", false))
				{
				ValidationRules.AddInstanceRule<IssueManager>(
				ValidateEmployeeWeeklyRedFlagLimit,
				new Csla.Validation.RuleArgs("EmployeeID"), 10);
				ValidationRules.AddInstanceRule<IssueManager>(
				ValidateEmployeeMonthlyRedFlagLimit,
				new Csla.Validation.RuleArgs("EmployeeID"), 20);
				ValidationRules.AddInstanceRule<IssueManager>(
				ValidateEmployeeYearlyRedFlagLimit,
				new Csla.Validation.RuleArgs("EmployeeID"), 30);

				ValidationRules.AddInstanceDependentProperty("ItemLimitOverride", "EmployeeID");  //Make this revalidate when item override changes as well

				for (int nIndex = 0; nIndex < 6; nIndex++)
					{
					UserTableInfo info = UserTableInfoList.GlobalList[nIndex];
					if (info.IsUsed())
						{
						ValidationRules.AddInstanceRule<IssueManager, UserFieldRuleArgs>(
						ValidateUserFieldWeeklyRedFlagLimit,
						new UserFieldRuleArgs(
							info.FieldName,
							info,
							UserTableInfo.context.Issue | UserTableInfo.context.Kit) { InactiveSeverity = Csla.Validation.RuleSeverity.Error }, 10);
						ValidationRules.AddInstanceRule<IssueManager, UserFieldRuleArgs>(
							ValidateUserFieldMonthlyRedFlagLimit,
							new UserFieldRuleArgs(
							info.FieldName,
							info,
							UserTableInfo.context.Issue | UserTableInfo.context.Kit) { InactiveSeverity = Csla.Validation.RuleSeverity.Error }, 20);
						ValidationRules.AddInstanceRule<IssueManager, UserFieldRuleArgs>(
							ValidateUserFieldYearlyRedFlagLimit,
							new UserFieldRuleArgs(
							info.FieldName,
							info,
							UserTableInfo.context.Issue | UserTableInfo.context.Kit) { InactiveSeverity = Csla.Validation.RuleSeverity.Error }, 30);

						ValidationRules.AddInstanceDependentProperty("ItemLimitOverride", info.FieldName);  //Make this revalidate when item override changes as well
						}
					}

				// With ProcessThroughPriority at int.MaxValue, rules of every priority still run
				// after an earlier rule breaks. All exceeded limits are then reported together,
				// not only the first.
				ValidationRules.ProcessThroughPriority = int.MaxValue;
				}
			}

		#region Validation Rules

		/// <summary>
		/// Passes when no reservation is linked, since ReservationNo 0 makes GetReservation return
		/// null, or when the reservation is Available or PartialAvailable. Any other status fails;
		/// the message names the reservation number and the status description.
		/// </summary>
		protected static bool ReservationStatusValid(IssueManager target, Csla.Validation.RuleArgs e)
			{
			bool result = true;
			var reservation = target.GetReservation();
			if (reservation != null
				&& !reservation.IsReservationStatus(
					ReservationStatus.Statuses.Available)
				&& !reservation.IsReservationStatus(
					ReservationStatus.Statuses.PartialAvailable))
				{
				e.Description = String.Format(Resources.IDS_MSG_RESERVATIONSTATUSCANNOTISSUE, reservation.ReservationNo,
					ReservationStatusList.GetDescription(reservation.ReservationStatus));
					result = false;
				}
			return result;
			}

		/// <summary>
		/// Validates the Employee exists.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool ValidEmployee(IssueManager target, Csla.Validation.RuleArgs e)
			{
			// Fails only when an ID was entered but did not resolve to a record. An empty ID is
			// left to the StringRequired rule. Stopping keeps the later EmployeeID rules from
			// running without a record.
			if (!string.IsNullOrEmpty(target.EmployeeID) && target._employee == null)
				{
				e.Description = string.Format(Resources.IDS_INVALIDMISSINGEMPLOYEEIDS, target.EmployeeID);
				e.StopProcessing = true;
				return false;
				}
			return true;
			}

		/// <summary>
		/// Inactiveds the employee.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="e">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		protected static bool InactivedEmployee(IssueManager target, Csla.Validation.RuleArgs e)
			{
			// Fails for a resolved employee whose EmployeeInactive flag equals the Inactive value;
			// an unresolved employee passes this rule.
			if (target._employee != null && target.Employee.EmployeeInactive == (byte)EMPLOYEE.EmployeeInactiveFlag.Inactive)
				{
				e.Description = String.Format(Resources.IDS_MSG_EMPLOYEEINACTIVE, target.EmployeeID);
				e.StopProcessing = true;
				return false;
				}
			return true;
			}

		/// <summary>
		/// Employees the begin end time check.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="e">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		protected static bool EmployeeBeginEndTimeCheck(IssueManager target, Csla.Validation.RuleArgs e)
			{
			bool result = true;
			if (target._employee != null)
				{
				DateTime? beginTime = target._employee.BeginTimeValue;
				DateTime? endTime = target._employee.EndTimeValue;

				bool bTimeOK = false;
				// The window is checked only when both times are set and not both at midnight;
				// otherwise any time passes. Whole DateTime values are compared, dates included.
				// When begin is before end, the current time must lie between them. Otherwise the
				// window wraps: with begin 22:00, end 06:00 and the current time all on one date,
				// 23:00 and 05:00 pass and 12:00 fails.
				if (beginTime.HasValue && endTime.HasValue && !(beginTime.Value.TimeOfDay == TimeSpan.Zero && endTime.Value.TimeOfDay == TimeSpan.Zero))
					{
					DateTime curTime = WORMapper.Util.DateTimeHelper.CurrentTime;

					if (beginTime.Value < endTime.Value)
						{
						if (curTime >= beginTime.Value && curTime <= endTime.Value)
							bTimeOK = true;
						}
					else
						{
						if (curTime >= beginTime.Value || curTime <= endTime.Value)
							bTimeOK = true;
						}
					}
				else
					bTimeOK = true;

				if (!bTimeOK)
					{
					e.Description = Resources.IDS_THESELECTEDEMPLOYEECANNOT;
					result = false;
					}
				}
			return result;
			}

		protected static bool ValidWOID(IssueManager target, Csla.Validation.RuleArgs e)
			{
			// Fails when text was entered but no work order number resulted (WONo null or 0). This
			// happens with a WOID that neither parses to an existing number nor matches a stored
			// WOID.
			if (!string.IsNullOrEmpty(target.WOID) && target.WONo.GetValueOrDefault(0) == 0)
			    {
			    e.Description = string.Format(Resources.IDS_INVALIDWORKORDERS, target.WOID);
			    return false;   // invalid WOID
			    }
			return true; // valid condition
		    }

		/// <summary>
		/// Builds the name used in red flag messages: name Dept with id 42 gives Dept '42', and an
		/// empty name gives the bare id.
		/// </summary>
		private static string GetRedFlagLabel(string name, string id)
			{
			if (string.IsNullOrEmpty(name))
				return id;

			return string.Format("{0} '{1}'", name, id);
			}

		/// <summary>
		/// Validates the user field weekly red flag limit.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="args">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		public static bool ValidateUserFieldWeeklyRedFlagLimit(IssueManager target, Csla.Validation.RuleArgs args)
			{
			// The rule args carry the user field; its TableIndex picks that field's entry from the
			// manager's user table data cache. With no entry, the rule passes.
			UserFieldRuleArgs ufargs = (UserFieldRuleArgs)args;
			IUserTableData data = ((IUserTableDataCache)target).UserTableDataCache[ufargs.FieldInfo.TableIndex] as IUserTableData;
			bool result = true;
			if (data != null)
				{
				// Breaks only when the week-to-date amount is strictly above the weekly limit and
				// no valid override exists. With a limit of 100, a week-to-date of 100 passes and
				// 120 fails unless ItemLimitOverride is set and valid.
				if (data.WeeklyRedFlag < data.WeekToDate)
					{
					if (target.ItemLimitOverride == null || target.ItemLimitOverride.IsValid == false)
						{
						ufargs.Description = string.Format(Resources.IDS_MSG_REDFLAGEXCEEDED, Resources.IDS_WEEKLY,
							data.WeeklyRedFlag, GetRedFlagLabel(ufargs.FieldInfo.Name, data.Id), data.WeekToDate);
						result = false;
						}
					}
				}
			return result;
			}

		/// <summary>
		/// Validates the user field monthly red flag limit.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="args">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		public static bool ValidateUserFieldMonthlyRedFlagLimit(IssueManager target, Csla.Validation.RuleArgs args)
			{
			UserFieldRuleArgs ufargs = (UserFieldRuleArgs)args;
			IUserTableData data = ((IUserTableDataCache)target).UserTableDataCache[ufargs.FieldInfo.TableIndex] as IUserTableData;
			bool result = true;
			if (data != null)
				{
				// Same test as the weekly rule, against the monthly limit and month-to-date
				// amount.
				if (data.MonthlyRedFlag < data.MonthToDate)
					{
					if (target.ItemLimitOverride == null || target.ItemLimitOverride.IsValid == false)
						{
						ufargs.Description = string.Format(Resources.IDS_MSG_REDFLAGEXCEEDED, Resources.IDS_MONTHLY,
							data.MonthlyRedFlag, GetRedFlagLabel(ufargs.FieldInfo.Name, data.Id), data.MonthToDate);
						result = false;
						}
					}
				}
			return result;
			}

		/// <summary>
		/// Validates the user field yearly red flag limit.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="args">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		public static bool ValidateUserFieldYearlyRedFlagLimit(IssueManager target, Csla.Validation.RuleArgs args)
			{
			UserFieldRuleArgs ufargs = (UserFieldRuleArgs)args;
			IUserTableData data = ((IUserTableDataCache)target).UserTableDataCache[ufargs.FieldInfo.TableIndex] as IUserTableData;
			bool result = true;
			if (data != null)
				{
				// Same test against the yearly limit and year-to-date amount.
				if (data.YearlyRedFlag < data.YearToDate)
					{
					if (target.ItemLimitOverride == null || target.ItemLimitOverride.IsValid == false)
						{
						ufargs.Description = string.Format(Resources.IDS_MSG_REDFLAGEXCEEDED, Resources.IDS_YEARLY,
							data.YearlyRedFlag, GetRedFlagLabel(ufargs.FieldInfo.Name, data.Id), data.YearToDate);
						result = false;
						}
					}
				}
			return result;
			}

		/// <summary>
		/// Validates the employee weekly red flag limit.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="args">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		public static bool ValidateEmployeeWeeklyRedFlagLimit(IssueManager target, Csla.Validation.RuleArgs args)
			{
			bool result = true;
			EMPLOYEE employee = target.Employee;
			// Same strict comparison, applied to the resolved employee's own totals and labelled
			// with the employee resource; with no resolved employee the rule passes.
			if (employee != null)
				{
				if (employee.WeeklyRedFlag < employee.WeekToDate)
					{
					if (target.ItemLimitOverride == null || target.ItemLimitOverride.IsValid == false)
						{
						args.Description = string.Format(Resources.IDS_MSG_REDFLAGEXCEEDED, Resources.IDS_WEEKLY,
							employee.WeeklyRedFlag, GetRedFlagLabel(Resources.IDS_EMPLOYEE, employee.Id), employee.WeekToDate);
						result = false;
						}
					}
				}
			return result;
			}

		/// <summary>
		/// Validates the employee monthly red flag limit.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="args">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		public static bool ValidateEmployeeMonthlyRedFlagLimit(IssueManager target, Csla.Validation.RuleArgs args)
			{
			bool result = true;
			EMPLOYEE employee = target.Employee;
			if (employee != null)
				{
				// Monthly version of the employee check.
				if (employee.MonthlyRedFlag < employee.MonthToDate)
					{
					if (target.ItemLimitOverride == null || target.ItemLimitOverride.IsValid == false)
						{
						args.Description = string.Format(Resources.IDS_MSG_REDFLAGEXCEEDED, Resources.IDS_MONTHLY,
							employee.MonthlyRedFlag, GetRedFlagLabel(Resources.IDS_EMPLOYEE, employee.Id), employee.MonthToDate);
						result = false;
						}
					}
				}
			return result;
			}

		/// <summary>
		/// Validates the employee yearly red flag limit.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="args">The <see cref="Csla.Validation.RuleArgs"/> instance containing the event data.</param>
		/// <returns></returns>
		public static bool ValidateEmployeeYearlyRedFlagLimit(IssueManager target, Csla.Validation.RuleArgs args)
			{
			bool result = true;
			EMPLOYEE employee = target.Employee;
			if (employee != null)
				{
				// Yearly version of the employee check.
				if (employee.YearlyRedFlag < employee.YearToDate)
					{
					if (target.ItemLimitOverride == null || target.ItemLimitOverride.IsValid == false)
						{
						args.Description = string.Format(Resources.IDS_MSG_REDFLAGEXCEEDED, Resources.IDS_YEARLY,
							employee.YearlyRedFlag, GetRedFlagLabel(Resources.IDS_EMPLOYEE, employee.Id), employee.YearToDate);
						result = false;
						}
					}
				}
			return result;
			}

		/// <summary>
		/// Exposes the current EmployeeID to code that works through IEmployeeIDContext.
		/// </summary>
		string IEmployeeIDContext.GetEmployeeID()
			{
			return EmployeeID;
			}

		#endregion Validation Rules

		#endregion Business Rules

		#region Properties

		#region Employee Information

		/// <summary>
		/// Null when the entered ID matched no record; the EmployeeID setter keeps this in step
		/// with _employeeID.
		/// </summary>
		EMPLOYEE _employee;        // the key to the Employee table
		/// <summary>
		/// The record's own Id when resolved, otherwise the raw entered text.
		/// </summary>
		String _employeeID;

		/// <summary>
		/// Gets/Sets object for the Employee record
		/// </summary>
		/// <value>The Employee Data object</value>
		public EMPLOYEE Employee
			{
			get { return _employee; }
			// Assigning a record raises the Employee change and then passes its Id through
			// EmployeeID. That setter finds the same record already held and skips the lookup.
			// Assigning null sets EmployeeID to an empty string.
			set
				{
				if (value != _employee)
					{
					_employee = value;
					PropertyHasChanged("Employee");
					EmployeeID = _employee == null ? String.Empty : _employee.Id;
					}
				}
			}

		/// <summary>
		/// Gets/Sets the Employee Number
		/// </summary>
		/// <value>The Employee ID.</value>
		public string EmployeeID
			{
			get { return _employeeID; }
			set
				{
				if (value == _employeeID)
					return;

				// The entered value is matched against the held record's Id using the database's
				// case rules. On a case-insensitive provider, 'e100' matches a record whose Id is
				// 'E100', and no new lookup is made.
				StringComparison comparison;
				if (WORMapper.DatabaseHelper.GetProvider(DatabaseKey).IsOracleProvider)
					{
					// Oracle is case sensitive
					comparison = StringComparison.CurrentCulture;
					}
				else
					{
					// SQL Server/SQL Compact is not case sensitive
					comparison = StringComparison.CurrentCultureIgnoreCase;
					}

				// A lookup runs only when no record is held or the value names a different one;
				// ResolveEmployee overwrites _employee, possibly with null.
				if (_employee == null || !string.Equals(value, _employee.Id, comparison))
					{
					EMPLOYEE.ResolveEmployee(out _employee, value);
					}
				// Storing the record's Id makes EmployeeID read 'E100' even when 'e100' was
				// entered and resolved to that record.
				if (_employee == null)
					_employeeID = value;
				else
					_employeeID = _employee.Id;
				PropertyHasChanged("EmployeeID");   // EmployeeID

				if (_employee != null)
					{
					try
						{
						// While this counter is above zero, OnUserFieldContextChanged raises
						// nothing while the employee's user fields are copied in. The finally
						// block lowers it even if the copy throws, so later user field edits still
						// raise events.
						_userFieldChangedLockout++;
						UserTableInfo.CopyUserFields(_employee, this, UserTableContext);
						}
					finally
						{
						_userFieldChangedLockout--;
						}
					}

				// raise the events
				OnEmployeeChanged();
				}
			}

		/// <summary>
		/// True only when running as the API.
		/// </summary>
		public bool EnforceUDFOverrides
			{
			get { return ContextHelper.IsAPI; }
			}

		#region Event EmployeeChanged

		/// <summary>
		/// Handlers on a public method of a serializable type, or on a public static method, go to
		/// the serialized field below. All others go to this NonSerialized field, so serializing
		/// the manager never tries to carry something like a form's handler. After a serialization
		/// round trip only the first group is still attached. Neither field takes part in undo.
		/// </summary>
		[NotUndoable]
		[NonSerialized]
		private EventHandler _nonSerializableEmployeeChangedHandlers;

		[NotUndoable]
		private EventHandler _serializableEmployeeChangedHandlers;

		public event EventHandler EmployeeChanged
			{
			add
				{
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
					_serializableEmployeeChangedHandlers = (EventHandler)Delegate.Combine(_serializableEmployeeChangedHandlers, value);
				else
					_nonSerializableEmployeeChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableEmployeeChangedHandlers, value);
				}
			remove
				{
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
					_serializableEmployeeChangedHandlers = (EventHandler)Delegate.Remove(_serializableEmployeeChangedHandlers, value);
				else
					_nonSerializableEmployeeChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableEmployeeChangedHandlers, value);
				}
			}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		protected void OnEmployeeChanged()
			{
			// if any events are registered, raise them.
			EventArgs e = EventArgs.Empty;
			// Non-serializable handlers are raised before serializable ones.
			if (_nonSerializableEmployeeChangedHandlers != null)
				_nonSerializableEmployeeChangedHandlers(this, e);
			if (_serializableEmployeeChangedHandlers != null)
				_serializableEmployeeChangedHandlers(this, e);
			}

		#endregion Event EmployeeChanged

		/// <summary>
		/// Empty when no employee record is resolved.
		/// </summary>
		public string EmployeeName
			{ get { return (_employee == null) ? string.Empty : _employee.Name; } }


		#region UserTableInfo Constants

		String _User1;
		/// <summary>
		/// All six user field properties share one pattern. Only a real change stores the value,
		/// reports the property change so its rules rerun, and raises UserFieldContextChanged; the
		/// event is skipped while the lockout counter is above zero.
		/// </summary>
		public string User1
			{
			get { return _User1; }
			set
				{
				if (_User1 != value)
					{
					_User1 = value;
					PropertyHasChanged("User1");
					OnUserFieldContextChanged();
					}
				}
			}

		String _User2;
		public string User2
			{
			get { return _User2; }
			set
				{
				if (_User2 != value)
					{
					_User2 = value;
					PropertyHasChanged("User2");
					OnUserFieldContextChanged();
					}
				}
			}

		String _User3;
		public string User3
			{
			get { return _User3; }
			set
				{
				if (_User3 != value)
					{
					_User3 = value;
					PropertyHasChanged("User3");
					OnUserFieldContextChanged();
					}
				}
			}

		String _User4;
		public string User4
			{
			get { return _User4; }
			set
				{
				if (_User4 != value)
					{
					_User4 = value;
					PropertyHasChanged("User4");
					OnUserFieldContextChanged();
					}
				}
			}

		String _User5;
		public string User5
			{
			get { return _User5; }
			set
				{
				if (_User5 != value)
					{
					_User5 = value;
					PropertyHasChanged("User5");
					OnUserFieldContextChanged();
					}
				}
			}

		String _User6;
		public string User6
			{
			get { return _User6; }
			set
				{
				if (_User6 != value)
					{
					_User6 = value;
					PropertyHasChanged("User6");
					OnUserFieldContextChanged();
					}
				}
			}

		/// <summary>
		/// Created on first access; IsCacheLoaded reports true, so callers never need to preload
		/// the cache.
		/// </summary>
		private UserTableDataCache _userTableDataCache;
		UserTableDataCache IUserTableDataCache.UserTableDataCache
			{
			get
				{
				if (this._userTableDataCache == null)
					this._userTableDataCache = new ValviVik.PrireZa.Data.Util.UserTableDataCache();
				return this._userTableDataCache;
				}
			}

		bool IUserTableDataCache.IsCacheLoaded
			{
			get
				{
				return true;    // we autoload on demand
				}
			}

		#region Event UserFieldContextChanged

		[NotUndoable]
		[NonSerialized]
		private EventHandler _nonSerializableUserFieldContextChangedHandlers;

		[NotUndoable]
		private EventHandler _serializableUserFieldContextChangedHandlers;

		/// <summary>
		/// Same split of handlers into serializable and non-serializable fields as EmployeeChanged.
		/// </summary>
		public event EventHandler UserFieldContextChanged
			{
			add
				{
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
					_serializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Combine(_serializableUserFieldContextChangedHandlers, value);
				else
					_nonSerializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableUserFieldContextChangedHandlers, value);
				}
			remove
				{
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
					_serializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Remove(_serializableUserFieldContextChangedHandlers, value);
				else
					_nonSerializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableUserFieldContextChangedHandlers, value);
				}
			}

		/// <summary>
		/// A nesting counter, not a flag. The EmployeeID setter raises and lowers it in pairs, and
		/// events fire only at zero.
		/// </summary>
		int _userFieldChangedLockout;
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		protected void OnUserFieldContextChanged()
			{
			if (_userFieldChangedLockout == 0)
				{
				// if any events are registered, raise them.
				EventArgs e = EventArgs.Empty;
				if (_nonSerializableUserFieldContextChangedHandlers != null)
					_nonSerializableUserFieldContextChangedHandlers(this, e);
				if (_serializableUserFieldContextChangedHandlers != null)
					_serializableUserFieldContextChangedHandlers(this, e);
				}
			}
		#endregion Event UserFieldContextChanged

		#endregion UserTableInfo Constants

		#endregion Employee Information

		/// <summary>
		/// Read from Options/IssueOtherCribs on each access; true when the setting is absent.
		/// </summary>
		public static bool AllowIssueFromOtherCribs
			{
			get
				{
				return GlobalSettingsCache.Get("Options", "IssueOtherCribs", true);
				}
			}

		public bool IsExcludeUnrestricted()
			{
			return UserTableInfo.IsExcludeUnrestricted(this);
			}

		/// <summary>
		/// Bit flags that can be combined, for example fAllCribs | fRecentlyIssued gives 0x5.
		/// </summary>
		[Flags]
		public enum FilterOptions
			{
			fNone = 0x0,
			fAllCribs = 0x1,
			fAllBins = 0x2,
			fRecentlyIssued = 0x4,
			fRestricted = 0x8,
			}
		FilterOptions _filterFlags;
		public FilterOptions FilterFlags
			{
			get
				{
				// With true as the second argument, CanReadProperty and CanWriteProperty throw
				// when the current user may not read or write the property.
				CanReadProperty("FilterFlags", true);
				return _filterFlags;
				}
			set
				{
				CanWriteProperty("FilterFlags", true);
				if (!_filterFlags.Equals(value))
					{
					_filterFlags = value;
					PropertyHasChanged("FilterFlags");
					}
				}
			}

		/// <summary>
		/// True when any bit of nFlag is also set in nOptions.
		/// </summary>
		static bool IsFlagSet(FilterOptions nOptions, FilterOptions nFlag)
			{
			return ((nOptions & nFlag) != 0);
			}

		/// <summary>
		/// Gets the item filter.
		/// </summary>
		/// <param name="nOptions">The n options.</param>
		/// <returns></returns>
		public WORMapper.SQLFilterBuilder GetItemFilter(FilterOptions nOptions)
			{
			// Builds a WHERE fragment on items. Unless fAllBins is set, it starts with the
			// employee's access code filter in parentheses. Then comes either the user field
			// existence clause or, when that clause is empty and fRestricted is set, RESTRICTED=1.
			// With access filter A, clause U and no fRestricted, the result reads (A) AND
			// ((Restricted IS NULL OR Restricted = 0) OR U). When nothing applies, the fragment is
			// empty.
			WORMapper.SQLFilterBuilder filter = new WORMapper.SQLFilterBuilder();
			if (!IsFlagSet(nOptions, FilterOptions.fAllBins) && Employee != null)
				{
				filter.Append('(');
				filter.Append(this.Employee.AccessCodeFilter);
				filter.Append(')');
				}

			WORMapper.SQLFilterBuilder userTablesInfoExistClause = UserTableInfo.BuildExistenceClause(this, "INVENTRY.ITEMNUMBER");
			if (!userTablesInfoExistClause.IsEmpty)
				{
				if (filter.Length > 0)
					{
					filter.Append(" AND ");
					}

				// unrestricted items are shown as well unless they are excluded
				bool includeUnrestricted = false;
				// fRestricted also prevents the widening to unrestricted items, leaving only items
				// that satisfy the existence clause.
				if (!IsFlagSet(nOptions, FilterOptions.fRestricted) && !UserTableInfo.IsExcludeUnrestricted(this))
					{
					includeUnrestricted = true;
					}
				if (includeUnrestricted)
					{
					filter.Append("((Restricted IS NULL OR Restricted = 0) OR ");
					}
				filter.Append(userTablesInfoExistClause);
				if (includeUnrestricted)
					{
					filter.Append(')');
					}
				}
			else if (IsFlagSet(nOptions, FilterOptions.fRestricted))
				{
				// Without a user field clause, fRestricted narrows the result to restricted items
				// only.
				if (filter.Length > 0)
					{
					filter.Append(" AND ");
					}
				filter.Append("RESTRICTED=1");
				}

			return filter;
			}

		#region Global Item Filter

		/// <summary>
		/// Excludes rows with no item, rows whose item matches '!' followed by the database
		/// helper's LIKE character, and rows with BinType 1; the string is rebuilt on each read.
		/// </summary>
		static public string DefaultItemFilter
			{
			get
				{
				return string.Format("ITEM IS NOT NULL AND NOT (ITEM LIKE '!{0}') AND  (BinType IS NULL OR BinType <> 1) ",
					WORMapper.DatabaseHelper.LikeCharacter);
				}
			}

		List<int> _CribList;
		/// <summary>
		/// Null lets the current crib area decide which bins appear; a list limits bins to those
		/// cribs. DataPortal_Fetch sets it from the criteria.
		/// </summary>
		public List<int> CribList
			{
			get { return _CribList; }
			set { _CribList = value; }
			}

		/// <summary>
		/// Get a filter on the Bin table that is specific to Issue.
		/// This is used to filter the BinList
		/// </summary>
		/// <param name="nOptions">Options used to control the filter.</param>
		/// <returns></returns>
		public WORMapper.SQLFilterBuilder GetBinItemFilter(FilterOptions nOptions)
			{
			// Starts from a copy of the item filter, adds DefaultItemFilter, then always ANDs a
			// crib condition, so the result is never empty.
			WORMapper.SQLFilterBuilder filter = new WORMapper.SQLFilterBuilder(GetItemFilter(nOptions));

			filter.AppendWhereSQL("AND",
				DefaultItemFilter);

			filter.Append(" AND ");
			// With fAllCribs, bins qualify in the current crib or in any crib whose CribType is
			// null or 0, plus cribs of the current area when one is set. The result reads (CRIB=n
			// OR EXISTS (SELECT * FROM CRIB WHERE CRIB.CRIB = STATION.CRIB AND (CribType IS NULL
			// OR CribType = 0 OR CRIBAREA = a))). The three parentheses opened are closed together
			// afterwards.
			if (IsFlagSet(nOptions, FilterOptions.fAllCribs))
				{
				// not filtered by Crib - all Cribs may be chosen
				string cribarea = Crib.GetCurrentArea();
				filter.AppendFormat("(CRIB={0} OR EXISTS (SELECT * FROM CRIB WHERE CRIB.CRIB = STATION.CRIB AND (CribType IS NULL OR CribType = 0",
					Crib.CurrentCribNo); // local crib
				if (!string.IsNullOrEmpty(cribarea))
					{
					filter.AppendFormat(" OR CRIBAREA = {0}", cribarea);
					}

				filter.Append(")))");
				}
			else
				{
				if (_CribList == null)
					filter.Append(Crib.GetCurrentAreaFilter());
				else
					filter.Append(Crib.GetCribListFilter(_CribList, "CRIB"));
				}
			// fRecentlyIssued keeps only items with an ISSUE or ISSRT transaction to this employee
			// dated after today minus Options/PrevIssueTime days, which defaults to 30. The user
			// field transaction clause is ANDed inside the same EXISTS. With no employee, the
			// option adds nothing.
			if (IsFlagSet(nOptions, FilterOptions.fRecentlyIssued))
				{
				DateTime CalendarMetric = WORMapper.Util.DateTimeHelper.CurrentDate.AddDays(-GlobalSettingsCache.Get("Options", "PrevIssueTime", 30));

				if (Employee != null)
					{
					filter.Append(" AND ");
					filter.AppendFormat("(EXISTS (SELECT * FROM TRANS WHERE Trans.Item = Station.Item AND TRANSDATE > {0} AND (TYPEDESCRIPTION = 'ISSUE' OR TYPEDESCRIPTION = 'ISSRT') AND ISSUEDTO = {1}",
						CalendarMetric, Employee.Id);

					WORMapper.SQLFilterBuilder userTablesInfoClause = UserTableInfo.BuildTransactionClause(this);
					if (!userTablesInfoClause.IsEmpty)
						{
						filter.Append(" AND ");
						filter.Append(userTablesInfoClause);
						}
					filter.Append("))");
					}
				}
			return filter;
			}

		#endregion Global Item Filter

		#region WO

		Int32? _woNo;
		public Int32? WONo
			{
			get
				{
				CanReadProperty("WONo", true);
				return _woNo;
				}
			set
				{
				CanWriteProperty("WONo", true);
				// On a real change, the work order is looked up again. A found order's WOID is
				// written straight to _WOID, which avoids re-entering the WOID setter's lookup; a
				// missing order clears WOID through its setter. WODescription and UserTableContext
				// are then reported changed, since both derive from the order, and
				// WorkOrderChanged is raised.
				if (!_woNo.Equals(value))
					{
					_woNo = value;
					PropertyHasChanged("WONo");
					WO wo = GetWO();
					if (wo != null)
						{
						if (!string.Equals(wo.WOID, _WOID))
							{
							_WOID = wo.WOID;
							PropertyHasChanged("WOID");
							}
						}
					else
						WOID = null;    // raise associated events
					PropertyHasChanged("WODescription");

					PropertyHasChanged("UserTableContext");
					OnWorkOrderChanged();
					}
				}
			}

		String _WOID;
		public String WOID
			{
			get
				{
				CanReadProperty("WOID", true);
				return _WOID;
				}
			set
				{
				// An empty value clears WONo as well. Otherwise the text is first read as a work
				// order number: '123' with an existing order 123 takes that order's WOID and
				// number. Failing that, WONo is looked up by a stored WOID equal to the text,
				// giving null when none matches. The entered text is kept either way, and
				// ValidWOID then flags an unmatched one.
				if (!string.Equals(value, WOID))
					{
					if (string.IsNullOrEmpty(value))
						{
						WONo = null;
						_WOID = value;
						}
					else
						{
						// CAUTION: value contains the *input* if it is invalid
						int woNo = 0;
						bool found = false;
						if (Int32.TryParse(value, out woNo))
							{
							if (WO.Exists(woNo))
								{
								var WO = GetWO(woNo);
								_WOID = WO.WOID;
								this.WONo = woNo;
								found = true;
								}
							}
						if (!found)
							{
							// try to resolve the ID
							_WOID = value;
							WONo = WO.GetField<int?>("WONo", "WOID", value);
							_WOID = value;
							}
						}
					PropertyHasChanged("WOID");
					}
				}
			}

		/// <summary>
		/// Empty when no work order is linked.
		/// </summary>
		public string WODescription
			{
			get
				{
				CanReadProperty("WODescription", true);
				WO wo = GetWO();
				if (wo != null)
					return wo.WODescription;
				return string.Empty;

				}
			}

		/// <summary>
		/// A null WONo is treated as 0, meaning no work order.
		/// </summary>
		public WO GetWO()
			{
			return GetWO(this.WONo.GetValueOrDefault(0));
			}

		/// <summary>
		/// Number 0 returns null without touching the cache; other numbers go through a
		/// SingleObjectCache created on first use.
		/// </summary>
		public WO GetWO(int nWONo)
			{
			if (nWONo == 0)
				return null;
			if (_wo == null)
				_wo = new WORMapper.Util.SingleObjectCache<WO>();

			return _wo.GetObject(nWONo);
			}

		WORMapper.Util.SingleObjectCache<WO> _wo;

		#region Event WorkOrderChanged

		[NotUndoable]
		[NonSerialized]
		private EventHandler _nonSerializableWorkOrderChangedHandlers;

		[NotUndoable]
		private EventHandler _serializableWorkOrderChangedHandlers;

		/// <summary>
		/// Same split of handlers into serializable and non-serializable fields as EmployeeChanged.
		/// </summary>
		public event EventHandler WorkOrderChanged
			{
			add
				{
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
					_serializableWorkOrderChangedHandlers = (EventHandler)Delegate.Combine(_serializableWorkOrderChangedHandlers, value);
				else
					_nonSerializableWorkOrderChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableWorkOrderChangedHandlers, value);
				}
			remove
				{
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
					_serializableWorkOrderChangedHandlers = (EventHandler)Delegate.Remove(_serializableWorkOrderChangedHandlers, value);
				else
					_nonSerializableWorkOrderChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableWorkOrderChangedHandlers, value);
				}
			}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		protected void OnWorkOrderChanged()
			{
			// if any events are registered, raise them.
			EventArgs e = EventArgs.Empty;
			if (_nonSerializableWorkOrderChangedHandlers != null)
				_nonSerializableWorkOrderChangedHandlers(this, e);
			if (_serializableWorkOrderChangedHandlers != null)
				_serializableWorkOrderChangedHandlers(this, e);
			}
		#endregion Event WorkOrderChanged

		#endregion WO

		#region Reservation Data

		int _ReservationNo;
		/// <summary>
		/// 0 means no reservation. A change reruns ReservationStatusValid through
		/// PropertyHasChanged.
		/// </summary>
		public int ReservationNo
			{
			get
				{
				CanReadProperty("ReservationNo", true);
				return _ReservationNo;
				}
			set
				{
				CanWriteProperty("ReservationNo", true);
				if (!_ReservationNo.Equals(value))
					{
					_ReservationNo = value;
					PropertyHasChanged("ReservationNo");
					}
				}
			}

		WORMapper.Util.SingleObjectCache<Reservation> _Reservation;
		/// <summary>
		/// Returns null for 0; otherwise the reservation comes from a cache created on first use.
		/// </summary>
		public Reservation GetReservation()
			{
			if (this.ReservationNo == 0)
				return null;
			if (_Reservation == null)
				_Reservation = new WORMapper.Util.SingleObjectCache<Reservation>();

			return _Reservation.GetObject(ReservationNo);
			}
		#endregion Reservation Data

		#endregion Properties

		#region IUserValuePrefix Members

		/// <summary>
		/// Always empty for the manager.
		/// </summary>
		public String UserValuePrefix
			{
			get { return String.Empty; }
			}

		#endregion

		#region User Table Info

		/// <summary>
		/// get which context we are dealing with for User Fields
		/// </summary>
		public UserTableInfo.context UserTableContext
			{
			// Kit when a work order is linked, Issue otherwise. The WONo setter reports this
			// property changed so the dependent user field rules rerun.
			get
				{
				if (this.GetWO() == null)
					return UserTableInfo.context.Issue;
				else
					return UserTableInfo.context.Kit;
				}
			}
		/// <summary>
		/// Print issue labels based on the GlobalSettings
		/// </summary>
		/// <param name="PickList"></param>
		/// <param name="batchID"></param>
		public static void PrintIssueLabels(IList<IssueBin> PickList, int batchID, Action<string, int> printAction)
			{
			// Calls the per-crib overload once for each distinct crib among the pick list's bins,
			// committed or not; that overload does the further filtering.
			foreach (int nCrib in (from x in PickList select STATION.CribOf(x.CribBin)).Distinct())
				{
				PrintIssueLabels(PickList, nCrib, batchID, printAction);
				}
			}

		/// <summary>
		/// Prints the issue labels.
		/// </summary>
		/// <param name="PickList">The pick list.</param>
		/// <param name="CribBeingIssuedFrom">The crib being issued from.</param>
		/// <param name="batchID">The batch ID.</param>
		/// <param name="printAction">The print action.</param>
		public static void PrintIssueLabels(IList<IssueBin> PickList, int CribBeingIssuedFrom, int batchID, Action<string, int> printAction)
			{
			bool printIssueLabels = true;
			if (batchID == 0)
				{
				return; // don't print anything.
				}
			// Options/IssueLabels: 0, the default, prints nothing; 2 limits printing by item type;
			// any other positive value prints whenever the pick list is not empty.
			int IssueLabels = GlobalSettingsCache.Get("Options", "IssueLabels", 0);
			// Doubled braces produce literal ones, so batch 42 and crib 3 give {Trans.BatchId} =
			// 42 AND {Trans.Crib} = 3.
			string parameters = String.Format("{{Trans.BatchId}} = {0} AND {{Trans.Crib}} = {1}", batchID, CribBeingIssuedFrom);
			if (PickList.Count > 0 && IssueLabels > 0)
				{
				if (IssueLabels == 2)
					{
					// check for custom configuration
					int nItemTypes = 0; // each bit corresponds item type
					// Builds a bit mask of the item types among committed bins of this crib: types
					// 0 and 2 give 0b101 = 5.
					for (int nPick = 0; nPick < PickList.Count; nPick++)
						{
						IssueBin bin = PickList[nPick];
						if (bin.IsCommitted && STATION.CribOf(bin.CribBin) == CribBeingIssuedFrom)
							{
							int nBit = 0x1 << (int)bin.ItemType; // take advantage of item type ordinal numbers
							nItemTypes |= nBit; // OR in correct bit
							}
						}
					// check for specific item types selected to generate labels for!
					bool bFirst = false;
					// For item types 0 to 4, an enabled Options/IssueLabelTypeN adds the type to
					// the parameters and a disabled one clears its bit in the mask. With only
					// types 0 and 1 enabled, the string gains AND ({Inventry.ItemType} = 0 OR
					// {Inventry.ItemType} = 1), the closing parenthesis added after the loop. Mask
					// 5 with type 2 disabled drops to 1 and printing goes ahead. Bits for types
					// above 4 are never cleared here.
					for (int nItemType = 0; nItemType <= 4; nItemType++)
						{
						string search = string.Empty;
						if (GlobalSettingsCache.Get("Options", String.Format("IssueLabelType{0}", nItemType), false))
							{
							if (bFirst)
								{
								// not our first item type
								search = String.Format(" OR {{Inventry.ItemType}} = {0}", nItemType);
								}
							else
								{
								bFirst = true;
								search = String.Format(" AND ({{Inventry.ItemType}} = {0}", nItemType);
								}
							parameters += search;
							}
						else
							{
							nItemTypes &= ~(0x1 << nItemType); // turn off bit
							}
						}
					if (bFirst)
						{
						parameters += ")";
						}
					// When no bit is left in the mask, no label is printed.
					if (nItemTypes == 0)
						printIssueLabels = false;
					}
				if (printIssueLabels)
					{
					printAction(parameters, CribBeingIssuedFrom);
					}
				}
			}
		#endregion User Table Info

		#region Actions


		#region Transactional

		#region Scalar variables

		public int? BatchId
			{
			get { return GetProperty<Int32?>(BatchIdProperty); }
			set { SetProperty<Int32?>(BatchIdProperty, value); }
			}

		public ItemLimitOverride ItemLimitOverride
			{
			get { return GetProperty<ItemLimitOverride>(ItemLimitOverrideProperty); }
			set { SetProperty<ItemLimitOverride>(ItemLimitOverrideProperty, value); }
			}

		#endregion

		/// <summary>
		/// True when every bin carries the Committed flag, including for an empty collection; the
		/// loop stops at the first uncommitted bin.
		/// </summary>
		public static bool AllItemsCommitted(ICollection<IssueBin> bins)
			{
			bool result = true;
			foreach (IssueBin bin in bins)
				{
				if ((bin.Flags & IssueBinFlags.Committed) != IssueBinFlags.Committed)
					// item is not committed or not validated
					{ result = false; break; } // must have at least one bin not committed to be dirty
				}
			return result;
			}
		/// <summary>
		/// Clearing Committed makes Update and CreateReservation treat the bins as pending again.
		/// </summary>
		public static void ResetCommitFlag(ICollection<IssueBin> bins)
			{
			foreach (IssueBin bin in bins)
				{
				bin.Flags &= ~IssueBinFlags.Committed;
				}
			}

		public enum OverdueOptionType
			{
			Ignore = 0,
			Warn = 1,
			Block = 2,
			}

		/// <summary>
		/// Read from Options/OverdueItems as an integer and cast; Ignore when the setting is
		/// absent. A stored value outside 0 to 2 is cast unchanged.
		/// </summary>
		public static OverdueOptionType OverdueOption
			{
			get { return (OverdueOptionType)ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get(
				"Options", "OverdueItems", (int)OverdueOptionType.Ignore); }
			}

		/// <summary>
		/// True when any committed bin carries the FODTransaction flag; uncommitted bins do not
		/// count.
		/// </summary>
		public bool IsFODTransaction()
			{
			bool result = false;
			for (int nIndex = 0; nIndex < BinList.Count; nIndex++)
				{
				IssueBin bin = BinList[nIndex];
				if (bin.IsCommitted && (bin.Flags & IssueBinFlags.FODTransaction) != 0)
					{
					result = true;
					break;
					}
				}
			return result;
			}

		#region SingleBin property
		/// <summary>
		/// Simplifies dealing with a single IssueBin. The default scenario is a single IssueItem.
		/// Getting the value returns the zeroth bin, if any.
		/// Setting the value clears the bin list and then adds the new item.
		/// </summary>
		public IssueBin SingleBin
			{
			get { return (BinList.Count > 0) ? BinList[0] : null; }
			set
				{
				BinList.Clear();
				Add(value);
				}
			}
		#endregion SingleBin property

		#region BinList Utility methods

		void Add(IssueBin bin)
			{
			BinList.Add(bin);
			}

		/// <summary>
		/// Get the list of IssueBin objects waiting to be issued.
		/// </summary>
		public IssuePickList BinList
			{
			get
				{
				if (_binList == null)
					{
					_binList = new IssuePickList();
					// The back-reference lets the list reach this manager.
					_binList.Manager = this;
					}
				return _binList;
				}
			}
		#endregion BinList Utility methods

		/// <summary>
		/// Called prior to performing a transaction.
		/// </summary>
		protected override void OnBeginTrans()
			{
			// The base step runs first; then each bin in the list prepares itself, in list order
			// and committed ones included.
			base.OnBeginTrans();

			foreach (IssueBin bin in BinList)
				{
				bin.PrepareTransaction();
				}
			}

		/// <summary>
		/// Determines whether the current object is dirty.
		/// </summary>
		/// <value></value>
		public override bool IsDirty
			{
			get
				{
				// If we've got any dirty bins, the whole object needs to be saved
				foreach (IssueBin bin in BinList)
					{
					if ((bin.Flags & IssueBinFlags.Committed) == 0)
						// item is not committed or not validated
						return true; // must have at least one bin not committed to be dirty	
					}

				return true;   // otherwise, we can't determine otherwise!
				}
			}


		/// <summary>
		/// Valid only when the manager's own rules and the bin list both pass; Update checks
		/// validity before writing anything.
		/// </summary>
		public override bool IsValid
			{
			// Return the property and BinList status
			get { return base.IsValid && BinList.IsValid; }
			}
		#endregion Transactional

		/// <summary>
		/// Replaces any bins with this one and saves. The object returned by Save is passed back,
		/// not this instance.
		/// </summary>
		public IssueManager IssueSingleBin(IssueBin bin)
			{
			SingleBin = bin;
			return this.Save();
			}
		#region functions for saving one or more bins to the database
		/// <summary>
		/// Saves the IssueBin items
		/// </summary>
		/// <param name="transaction">transactioncontext</param>
		public override void Update(WORMapper.TransactionContext transaction)
			{
			this.CheckIsValid();

			// A dirty override is written in the same transaction, before any bin.
			if (ItemLimitOverride != null && ItemLimitOverride.IsDirty)
				{
				ItemLimitOverride.Update(transaction);
				}

			// make sure that the Employee is freshly read from the database
			// This assumes that the UpdateTotals has not occurred yet, e.g.,
			// that the call to the method is deferred until this method is finished
			_employee = _employee.Refresh();

			// percent counts the bins saved so far. Progress is that count times 100 divided by
			// the number of all bins, committed ones included, in integer arithmetic. Four pending
			// bins report 25, 50, 75 and 100; if one of the four was already committed, the last
			// report is 75.
			int percent = 0;
			foreach (IssueBin bin in BinList)
				{
				if ((bin.Flags & IssueBinFlags.Committed) == 0)
					// item is not committed or not Validated yet - VALIDATED prevents BIN modes that we can't Issue from
					{
					percent++;
					bin.Save(this, transaction);
					EventProxy.Invoke(this, new EventProxy.TransactionEventArgs(bin, percent * 100 / BinList.Count));
					}
				}
			} // Save

		/// <summary>
		/// Updates the totals in the EMPLOYEE and USERTABLEDATAnn tables to reflect this issue.
		/// </summary>
		/// <param name="totalCost"></param>
		internal void UpdateTotals(WORMapper.TransactionContext context, decimal totalCost, bool bAllowNegative)
			{
			// A positive cost always updates totals and a zero never does. A negative cost does
			// only with bAllowNegative: -5 is skipped when it is false and applied when it is
			// true. Without an employee, only the user field totals change.
			if ((totalCost > 0.0M) ||
				(bAllowNegative && (totalCost != 0.0M)))
				{
				// update the employee totals
				if ((this.Employee != null))
					{
					this.Employee.UpdateTotals(context, totalCost);
					}
				UpdateUserFieldTotals(context, totalCost);
				} // if
			} // UpdateTotals

		private void UpdateUserFieldTotals(WORMapper.TransactionContext context, decimal totalCost)
			{
			UserTableInfo.UpdateUserFieldTotals(context, this, totalCost);
			}
		#endregion functions for saving one or more bins to the database
		#endregion Actions

		#region Gauge Calibration Status

		public int GaugeCalibrationStatusCount
			{
			get
				{
				// Returns 0 without creating the list when it has never been read.
				if (!this.FieldManager.FieldExists(GaugeCalibrationStatusListProperty))
					return 0; // we are NOT using serial
				return this.GaugeCalibrationStatusList.Count;
				}
			}

		public GaugeCalibrationStatusList GaugeCalibrationStatusList
			{
			get
				{
				// The list is created and loaded into the field manager on first read.
				if (!this.FieldManager.FieldExists(GaugeCalibrationStatusListProperty))
					this.LoadProperty(GaugeCalibrationStatusListProperty, GaugeCalibrationStatusList.Create());
				return this.GetProperty(GaugeCalibrationStatusListProperty);
				}
			}

		private static PropertyInfo<GaugeCalibrationStatusList> GaugeCalibrationStatusListProperty = RegisterProperty<GaugeCalibrationStatusList>(new PropertyInfo<GaugeCalibrationStatusList>("GaugeCalibrationStatusList"));

		internal void OnPostIssueGauge(string serialID, DateTime? nextCertifyDate, bool bActivated)
			{
			// Options/ShowGaugeStatusOnIssue, Disabled when absent, decides whether a gauge's
			// status is recorded. Always records every gauge; Activated records only gauges that
			// were activated.
			int showStatus = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Options", "ShowGaugeStatusOnIssue", (int)ShowGaugeStatus.Disabled);
			if (showStatus == (int)ShowGaugeStatus.Always ||
				(showStatus == (int)ShowGaugeStatus.Activated && bActivated))
				{
				GaugeCalibrationStatusList.AddStatus(serialID, nextCertifyDate, bActivated);
				}
			}

		#endregion

		/// <summary>
		/// Builds an unsaved reservation: the employee and user fields are copied, and each
		/// uncommitted bin becomes an Available detail with an actual quantity of zero. A temporary
		/// bin throws, and no reservation is returned. Each detail's Tag holds its bin's unique id
		/// so that SaveReservation can match them up.
		/// </summary>
		public Reservation CreateReservation()
			{
			Reservation result = null;
			STATION info = null;
			IssueBin bin;

			result = Reservation.Create();

			#region Copy IssueMasgager fields to Reservation fields

			result.ReservedForEmployee = this.EmployeeID;
			UserTableInfo.CopyUserFields(this, result);

			#endregion

			#region IssueBins to reservationdetails

			foreach (IssueBin issueBin in BinList)
				{
				bin = issueBin;
				if (!bin.IsCommitted)
					{
					// get details from the BIN table
					info = bin.StationObject;
					if (info.IsBinType(STATION.BinTypes.TemporaryBin))
						{
						throw new WxException(String.Format(Properties.Resources.IDS_MSG_OPNOTVALIDFORTEMPORARYBINS, bin.CribBin));
						}
					else
						{
						ReservationDetail detail = result.ReservationDetailList.AddNew();
						detail.ReservationCrib = info.Crib;
						detail.ReservationCribBin = info.CribBin;
						detail.ReservationItemNumber = info.Item;
						detail.ReservationSerialID = bin.SerialID;
						detail.ReservationQuantity = bin.Quantity;
						detail.ReservationActualQuantity = 0;
						detail.UsageType = (byte)bin.UsageType;
						detail.UsageCribBin = bin.UsageCribBin;
						detail.UsageItemNumber = bin.UsageItemNumber;
						detail.ReservationDetailStatus = (byte)ReservationDetailStatus.Statuses.Available;
						detail.Tag = bin.GetUniqueId();
						}
					}
				}
			#endregion
			return result;
			}

		public Reservation SaveReservation(Reservation r)
			{
			// The reservation returned by Save replaces the one passed in, and its number is
			// stored on the manager.
			r = r.Save();
			this.ReservationNo = r.ReservationNo;
			// Link IssueBins to their corresponding ReservationDetails,
			// using the tags that were set up.
			foreach (ReservationDetail detail in r.ReservationDetailList)
				{
				// The Tag set in CreateReservation links each saved detail to its bin, which then
				// records the detail number. Marking the bin Committed afterwards makes Update and
				// a later CreateReservation skip it.
				IssueBin bin = BinList.Find(x => x.GetUniqueId().Equals(detail.Tag));
				bin.ReservationDetailNo = detail.ReservationDetailNo;

				// this finds "not committed" bins and sets the reservation fields
				STATION.DelayedUpdateBin(bin.CribBin, DelayedUpdateFlags.IssuedFlag | DelayedUpdateFlags.IssuedUpdate);

				//Set flag such that the next issue should not create another reservation [copy]
				bin.Flags |= IssueBinFlags.Committed;
				}
			return r;
			}
		}
	}
