/*
 * Records a second employee's approval to exceed item issue limits, either for one IssueBin or for
 * an IssueManager with a free-text message. The factories initialize the object and check rules at
 * once, so a new override starts with broken rules until an approving employee ID and password are
 * entered. Rules on the ID require it and tie it to an employee object, then check that the
 * employee is active and holds the override permission for the relevant crib. When RequirePassword
 * is set, the password is then checked against that employee's stored password. Update only writes
 * an event-log entry and marks the object old.
 */
using System;
using System.ComponentModel;


using Csla;
using Csla.WORMapper;
using Csla.Validation;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;



namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    [Serializable()]
    public class ItemLimitOverride : ValviVik.PrireZa.Data.Util.TransactionableObject<ItemLimitOverride>
    {
        #region Factory Methods, Constructors
        
        /// <summary>
        /// RequirePassword starts true, so PasswordCheck applies unless a caller clears it.
        /// </summary>
        protected ItemLimitOverride()
        {
            DisableIEditableObject = true;
            RequirePassword = true;
        }

        /// <summary>
        /// CheckRules runs after Initialize so that broken rules reflect the empty approver ID from
        /// the start.
        /// </summary>
        public static ItemLimitOverride Create(IssueBin bin)
        {
            ItemLimitOverride itemLimitOverride;

            itemLimitOverride = new ItemLimitOverride();
            itemLimitOverride.Initialize(bin);
            itemLimitOverride.ValidationRules.CheckRules(); 

            return itemLimitOverride;
        }
        /// <summary>
        /// The bin must not be null, because CribBin and Quantity are read from it directly.
        /// Message is empty when the bin has no broken CheckItemLimits rule, and IssueToEmployee is
        /// empty when the bin has no manager.
        /// </summary>
        public void Initialize(IssueBin bin)
        {
            CribBin = bin.CribBin;
            Quantity = bin.Quantity;

            Message = GetItemLimitsMessage(bin);
            IssueToEmployee = GetIssueToEmployee(bin);


        }


        /// <summary>
        /// Leaves CribBin empty; the message alone satisfies CribBinOrMessageRequired.
        /// </summary>
        public static ItemLimitOverride Create(IssueManager mgr, string message)
        {
            ItemLimitOverride itemLimitOverride;

            itemLimitOverride = new ItemLimitOverride();
            itemLimitOverride.Initialize(mgr, message);
            itemLimitOverride.ValidationRules.CheckRules();

            return itemLimitOverride;
        }
        /// <summary>
        /// mgr must not be null, because its EmployeeID is read directly.
        /// </summary>
        public void Initialize(IssueManager mgr, string message)
        {
            Message = message;
            IssueToEmployee = mgr.EmployeeID;
        }
        #endregion 

        #region Validation
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();


            ValidationRules.AddRule<ItemLimitOverride>(CribBinOrMessageRequired,
                CribBinProperty);
            // The true flag links the properties both ways, so a change to either one reruns the
            // rules of the other.
            ValidationRules.AddDependentProperty(MessageProperty,
                OverrideEmployeePasswordProperty, true);

            ValidationRules.AddRule(
                CommonRules.StringRequired,
                OverrideEmployeeIDProperty);

            // Binds OverrideEmployeeID to OverrideEmployeeObject, the employee resolved from that
            // ID by GetDependencyProperty.
            ValidationRules.AddRule(
                Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(
                    OverrideEmployeeIDProperty,
                    OverrideEmployeeObjectProperty
                    )
                );

            // InactiveEmployeeCheck and UserAccessCheck set StopProcessing when they fail, so
            // later rules on the ID do not run. An inactive employee is therefore reported without
            // a permission error.
            ValidationRules.AddRule<ItemLimitOverride>(
                InactiveEmployeeCheck,
                OverrideEmployeeIDProperty);
            
            ValidationRules.AddRule<ItemLimitOverride>(
                UserAccessCheck,
                OverrideEmployeeIDProperty);


            ValidationRules.AddRule<ItemLimitOverride>(
                PasswordCheck,
                OverrideEmployeePasswordProperty
                );

            // A new approver ID or a change to RequirePassword reruns PasswordCheck, so a password
            // typed earlier is checked again for the new employee.
            ValidationRules.AddDependentProperty(OverrideEmployeeIDProperty, OverrideEmployeePasswordProperty, true);
            ValidationRules.AddDependentProperty(RequirePasswordProperty, OverrideEmployeePasswordProperty, true);
        }

        /// <summary>
        /// Passes when either CribBin or Message is set. Only when both are empty does it defer to
        /// StringRequired, which reports the failure on CribBin.
        /// </summary>
        protected static bool CribBinOrMessageRequired(ItemLimitOverride target, RuleArgs e)
        {
            bool retVal = true;

            if (string.IsNullOrEmpty(target.CribBin)
                && string.IsNullOrEmpty(target.Message))
            {
                retVal = CommonRules.StringRequired(target, e);
            }


            return retVal;
        }
        /// <summary>
        /// An EmployeeInactive value of 1 or more counts as inactive. A null employee passes, which
        /// leaves an unresolved ID to the dependency rule.
        /// </summary>
        protected static bool InactiveEmployeeCheck(ItemLimitOverride target, RuleArgs e)
        {
            bool retVal = true;

            if (target.OverrideEmployeeObject != null
                && target.OverrideEmployeeObject.EmployeeInactive >= 1)
            {
                e.Description = string.Format(Properties.Resources.IDS_MSG_EMPLOYEEINACTIVE, target.OverrideEmployeeObject.Id);
                e.StopProcessing = true;
                retVal = false;
            }


            return retVal;
        }

        /// <summary>
        /// Skipped when no password is required or the ID does not resolve. Otherwise the ID, the
        /// entered password and the stored password go to PasswordManager.ValidatePassword.
        /// </summary>
        protected static bool PasswordCheck(ItemLimitOverride target, RuleArgs e)
        {
            bool retVal = true;

            if (target.RequirePassword
                && target.OverrideEmployeeObject != null)
            {
                PasswordManager passwordManager = new PasswordManager();
                bool pwdOk;

                pwdOk = passwordManager.ValidatePassword(target.OverrideEmployeeID,
                    target.OverrideEmployeePassword,
                    target.OverrideEmployeeObject.EmployeePassword);

                if (!pwdOk)
                {
                    e.Description = Properties.Resources.IDS_MSG_INVALIDPASSWORD;
                    retVal = false;
                }
            }

            return retVal;
        }
        /// <summary>
        /// The permission is checked for the crib of CribBin when one is set. Overrides created
        /// from a message only are checked for Crib.CurrentCribNo.
        /// </summary>
        protected static bool UserAccessCheck(ItemLimitOverride target, RuleArgs e)
        {
            bool retVal = true;

            if (target.OverrideEmployeeObject != null
                )
            {

                if (!target.OverrideEmployeeObject.HasPermission("Transaction:Override Limits",
                    (!string.IsNullOrEmpty(target.CribBin)) ? STATION.CribOf(target.CribBin) : Crib.CurrentCribNo))
                {
                    e.Description = String.Format(Properties.Resources.IDS_MSG_NOTAUTHORIZED,
                        target.OverrideEmployeeID,
                        "Transaction:Override Limits");
                    e.StopProcessing = true;
                    retVal = false;
                }
            }
            

            return retVal;
        }
        #endregion 

        #region Property Definitions and Load/Save

        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        /// <summary>
        /// The setter is protected, so CribBin is only assigned through Initialize.
        /// </summary>
        public string CribBin
        {
            get    { return GetProperty<string>(CribBinProperty); }
            protected set { SetProperty<string>(CribBinProperty, value); }
        }

        private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
        public int Quantity
        {
            get { return GetProperty<int>(QuantityProperty); }
            set { SetProperty<int>(QuantityProperty, value); }
        }

        private static PropertyInfo<string> IssueToEmployeeProperty = RegisterProperty<string>(new PropertyInfo<string>("IssueToEmployee"));
        public string IssueToEmployee
        {
            get { return GetProperty<string>(IssueToEmployeeProperty); }
            set { SetProperty<string>(IssueToEmployeeProperty, value); }
        }

        private static PropertyInfo<string> OverrideEmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("OverrideEmployeeID"));
        public string OverrideEmployeeID
        {
            get { return GetProperty<string>(OverrideEmployeeIDProperty); }
            set { SetProperty<string>(OverrideEmployeeIDProperty, value); }
        }

        /// <summary>
        /// Resolved from OverrideEmployeeID on each read, and hidden from property grids by
        /// Browsable(false).
        /// </summary>
        private static DependencyPropertyInfo<EMPLOYEE, string> OverrideEmployeeObjectProperty =
             (DependencyPropertyInfo<EMPLOYEE, string>)RegisterProperty<EMPLOYEE>(new DependencyPropertyInfo<EMPLOYEE, string>("OverrideEmployeeObject"));
        [System.ComponentModel.BrowsableAttribute(false)]
        public EMPLOYEE OverrideEmployeeObject
        {
            get { return GetDependencyProperty<EMPLOYEE, string>(OverrideEmployeeObjectProperty, OverrideEmployeeID); }
        }
        /// <summary>
        /// Empty string when the ID does not resolve to an employee.
        /// </summary>
        public string OverrideEmployeeName
        {
            get
            {
                if (OverrideEmployeeObject != null)
                    return OverrideEmployeeObject.Name;
                else
                    return string.Empty;
            }
        }

        private static PropertyInfo<string> OverrideEmployeePasswordProperty = RegisterProperty<string>(new PropertyInfo<string>("OverrideEmployeePassword"));
        public string OverrideEmployeePassword
        {
            get { return GetProperty<string>(OverrideEmployeePasswordProperty); }
            set { SetProperty<string>(OverrideEmployeePasswordProperty, value); }
        }

        private static PropertyInfo<string> MessageProperty = RegisterProperty<string>(new PropertyInfo<string>("Message"));
        public string Message
        {
            get { return GetProperty<string>(MessageProperty); }
            set { SetProperty<string>(MessageProperty, value); }
        }
        /// <summary>
        /// Chooses between the two log formats in Update.
        /// </summary>
        private static PropertyInfo<string> EventLogMessageProperty = RegisterProperty<string>(new PropertyInfo<string>("EventLogMessage"));
        public string EventLogMessage
        {
            get { return GetProperty<string>(EventLogMessageProperty); }
            set { SetProperty<string>(EventLogMessageProperty, value); }
        }


        private static PropertyInfo<bool> RequirePasswordProperty = RegisterProperty<bool>(new PropertyInfo<bool>("RequirePassword"));
        public bool RequirePassword
        {
            get { return GetProperty<bool>(RequirePasswordProperty); }
            set { SetProperty<bool>(RequirePasswordProperty, value); }
        }

        private static PropertyInfo<string> TransReasonProperty = RegisterProperty<string>(new PropertyInfo<string>("TransReason"));
        public string TransReason
        {
            get { return GetProperty<string>(TransReasonProperty); }
            set { SetProperty<string>(TransReasonProperty, value); }
        }
        #endregion 

        /// <summary>
        /// Finds the broken rule named CheckItemLimits on the bin and returns its description, or
        /// an empty string when the bin is null or the rule is absent.
        /// </summary>
        public static string GetItemLimitsMessage(IssueBin bin)
        {
            String message = string.Empty;

            if (bin != null)
            {
                BrokenRule rule = Csla.WORMapper.Validation.BrokenRulesAnalyzer.FindBrokenRule(bin.BrokenRulesCollection, "CheckItemLimits", string.Empty);
                if (rule != null)
                {
                    message = rule.Description;
                }
            }

            return message;
        } 

        /// <summary>
        /// Empty string when the bin or its manager is null.
        /// </summary>
        public static string GetIssueToEmployee(IssueBin bin)
        {
            if (bin != null)
            {
                IssueManager mgr = bin.Manager;

                if (mgr != null)
                {
                    return mgr.EmployeeID;
                }
            }

            return string.Empty;
        }


        #region Update

        /// <summary>
        /// With no EventLogMessage, the entry is built from the item number looked up for CribBin,
        /// the approver, the recipient, the quantity and the crib bin. Otherwise the message is
        /// formatted here with the approver and recipient, and the recipient is passed alongside
        /// it.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            
           
            if (string.IsNullOrEmpty(EventLogMessage))
            {
                String ItemNumber = STATION.GetField<string>("Item", CribBin);
                EventLog.LogAnEvent("Employee '{0}' approved limit override for '{1}', {2} from '{3}'",
                    EventLogTypes.UserTransaction,
                    "Item Limit Override",
                    ItemNumber,
                    OverrideEmployeeID,
                    IssueToEmployee,
                    Quantity,
                    CribBin);
            }
            else
            {
                EventLog.LogAnEvent(String.Format("Employee '{0}' approved limit override for '{1}: {2}'",
                    OverrideEmployeeID,
                    IssueToEmployee,
                    EventLogMessage),
                    EventLogTypes.UserTransaction,
                    "Item Limit Override",
                    IssueToEmployee);
            }


            // Clears the new and dirty state, so the override is not treated as pending once
            // logged.
            MarkOld();
           

           
        }
        #endregion
    }
}
