/*
 * Holds the settings for one recovery bill run and turns them into SQL filter builders that pick
 * stations in recovery-managed bins, meaning those whose ConsignmentOption is above zero. The
 * settings are a site, a vendor, a crib, a cycle window ending at creation time, and a
 * date-matching mode. CycleStartDate and CycleLength are kept in step through their setters, both
 * counted back from CycleEndDate. Changing the site pulls in that site's recovery vendor, and
 * validation checks that the vendor exists and is active and that the site has managed bins.
 * GenerateRecoveryBill copies the settings onto a new RecoveryBill, adds one detail line for each
 * positive per-station quantity it is given, and saves the bill.
 */
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using Csla.Core;
using static ValviVik.PrireZa.Data.Util.AverageCostComputers;
using log4net;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Only DataPortal_Create is overridden, and it is marked RunLocal, so a new generator is set
    /// up on the client with the 90-day window prepared there.
    /// </summary>
    [Serializable]
    public class RecoveryBillGenerator : TransactionableObject<RecoveryBillGenerator>
    {
        #region Constructors

        /// <summary>
        /// Private constructor prevents direct object instantiation
        /// </summary>
        protected RecoveryBillGenerator()
        {
            // Turns off CSLA's IEditableObject handling, so BeginEdit and CancelEdit calls from
            // data binding take no snapshots of this object.
            this.DisableIEditableObject = true;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// DataPortal method that returns a new instance of this class in a pre-initialized
        /// or valid state.
        /// </summary>
        /// <returns>A new instance of <see cref="RecoveryBillGenerator"/></returns>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            // Rules are checked before any value is assigned, so a new generator starts out broken
            // on the empty SiteID and VendorNumber until the caller fills them in.
            this.ValidationRules.CheckRules();
            // The end date has to be in place first, because the CycleLength setter below computes
            // the start by counting back from CycleEndDate.
            this.CycleEndDate = Csla.WORMapper.Util.DateTimeHelper.Now;
            // The stored length starts at 0, so 90 differs and goes through the setter, which
            // gives CycleStartDate as now minus 90 days. The start setter then computes 90 days
            // again, finds the length unchanged and stops.
            this.CycleLength = 90; // 90 days
        }

        #endregion

        #region Business Methods

        /// <summary>
        /// Gets or sets the value of VendorNumber.
        /// </summary>
        public string VendorNumber
        {
            get
            {
                return GetProperty(VendorNumberProperty);
            }
            set
            {
                SetProperty(VendorNumberProperty, value);
            }
        }
        /// <summary>
        /// Gets VENDOR.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public VENDOR VendorObject
        {
            get
            {
                // Resolves the VENDOR record for the current VendorNumber through the registered
                // dependency property. The result may be null, and VendorName and both custom
                // rules check for that.
                return this.GetDependencyProperty<VENDOR, string>(VENDORObjectProperty,
                    this.VendorNumber);
            }
        }
        /// <summary>
        /// Gets VendorName.
        /// </summary>
        public string VendorName
        {
            get
            {
                if (this.VendorObject != null)
                {
                    return this.VendorObject.VendorName;
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Set default vendor for current site
        /// </summary>
        private void SetDefaultVendor()
        {
            // Overwrites the vendor only when the site profile names a recovery vendor. Otherwise
            // the VendorNumber chosen earlier stays, even after the site changes.
            if (this.SiteProfile != null && !String.IsNullOrEmpty(this.SiteProfile.RecoveryVendorNumber))
            {
                this.VendorNumber = this.SiteProfile.RecoveryVendorNumber;
            }
        }
        /// <summary>
        /// Gets or sets the value of SiteID.
        /// </summary>
        public string SiteID
        {
            get
            {
                return GetProperty(SiteIDProperty);
            }
            set
            {
                // Acts only on a real change, so reassigning the same site does not reset a vendor
                // picked by hand. A new site replaces the vendor with the site's default when it
                // has one.
                if (!String.Equals(this.SiteID, value))
                {
                    SetProperty(SiteIDProperty, value);
                    this.SetDefaultVendor();
                }
            }
        }
        /// <summary>
        /// Gets the site profile.
        /// </summary>
        /// <value>The site profile.</value>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SiteProfile SiteProfile
        {
            get
            {
                // Read from the site profile cache on every access, keyed by the current SiteID;
                // nothing is kept on this object.
                return SiteProfile.SiteProfileCache.ReadCache(this.SiteID);
            }
        }
        /// <summary>
        /// Gets the description of the site.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string SiteDescription
        {
            get
            {
                if (this.SiteProfile != null)
                {
                    return this.SiteProfile.SiteDescription;
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Gets or sets the value of Crib.
        /// </summary>
        public int? Crib
        {
            get
            {
                return GetProperty(CribProperty);
            }
            set
            {
                SetProperty(CribProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the value of CycleStartDate.
        /// </summary>
        public DateTime CycleStartDate
        {
            get
            {
                return GetProperty(CycleStartDateProperty);
            }
            set
            {
                // Start and length feed each other: setting the start recomputes the whole days
                // back to CycleEndDate, and the length setter then recomputes the start.
                // TimeSpan.Days drops any part day, so a start 30.5 days before the end yields a
                // length of 30, and the start is moved to exactly 30 days before the end. The next
                // round finds both values unchanged and the loop ends.
                if (this.CycleStartDate != value)
                {
                    SetProperty(CycleStartDateProperty, value);
                    this.CycleLength = (this.CycleEndDate - this.CycleStartDate).Days;
                }
            }
        }
        /// <summary>
        /// Gets the value of CycleEndDate.
        /// </summary>
        public DateTime CycleEndDate
        {
            get
            {
                return GetProperty(CycleEndDateProperty);
            }
            // Assigning the end date leaves CycleStartDate and CycleLength as they were. Only this
            // class and its assembly can set it.
            internal set
            {
                SetProperty(CycleEndDateProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the value of CycleLength.
        /// </summary>
        public int CycleLength
        {
            get
            {
                return GetProperty(CycleLengthProperty);
            }
            set
            {
                // This equality guard, read through ReadProperty without the authorization check
                // GetProperty makes, is what ends the back-and-forth with the CycleStartDate
                // setter.
                if (value != ReadProperty(CycleLengthProperty))
                {
                    SetProperty(CycleLengthProperty, value);
                    // A length of 90 with an end at noon today gives a start at noon 90 days
                    // earlier. A negative length moves the start past the end and breaks the
                    // IntegerMinValue rule.
                    this.CycleStartDate = CycleEndDate.AddDays(-value);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of DateSelectType.
        /// </summary>
        public int DateSelectType
        {
            get
            {
                return GetProperty(DateSelectTypeProperty);
            }
            set
            {
                // Chooses which last-activity dates GetStationFilter compares with CycleStartDate:
                // 0 for receipt, 1 for issue, and any other value for both.
                SetProperty(DateSelectTypeProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the value of IncludeNullDates.
        /// </summary>
        public bool IncludeNullDates
        {
            get
            {
                return GetProperty(IncludeNullDatesProperty);
            }
            set
            {
                // When true, GetStationFilter also accepts stations whose compared date is NULL.
                SetProperty(IncludeNullDatesProperty, value);
            }
        }

        /// <summary>
        /// Return recovery managed bin SQL filter expression
        /// </summary>
        /// <returns></returns>
        public static string GetCribsWithManagedBinsFilter()
        {
            // Raw SQL fragment for queries over CRIB that keeps cribs having at least one station
            // with ConsignmentOption above zero. Unlike the site filters, it takes no values.
            return "EXISTS (SELECT * FROM STATION WHERE ConsignmentOption > 0 AND STATION.CRIB=CRIB.CRIB)";
        }

        /// <summary>
        /// Return recovery managed bin SQL filter builder
        /// </summary>
        /// <returns></returns>
        public static SQLFilterBuilder GetSiteManagedBinFilter(string siteID)
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();
            // Fragment for queries over STATION: the bin must be recovery-managed and its crib
            // must belong to the site. The site ID goes in through {0}, and
            // SiteMustHaveManagedBins passes the builder's Parameters along with
            // GetFilterString().
            builder.AppendFormat("ConsignmentOption > 0 AND EXISTS (SELECT * FROM CRIB WHERE STATION.CRIB = CRIB.CRIB AND CRIB.SITEID={0})", siteID);
            return builder;
        }

        /// <summary>
        /// Return recovery managed item SQL filter builder
        /// </summary>
        /// <returns></returns>
        public static SQLFilterBuilder GetSiteManagedItemFilter(string siteID)
        {
            // Wraps the site bin filter in an EXISTS over STATION matched on ITEM = ITEMNUMBER, so
            // an item qualifies when any of its stations sits in a managed bin at the site. The
            // ")" appended after the inner filter closes that EXISTS.
            SQLFilterBuilder builder = new SQLFilterBuilder("EXISTS (SELECT * FROM STATION WHERE ITEM = ITEMNUMBER AND ");
            builder.Append(GetSiteManagedBinFilter(siteID));
            builder.Append(")");
            return builder;
        }
        /// <summary>
        /// Return recovery managed bin filter builder
        /// </summary>
        /// <returns></returns>
        public SQLFilterBuilder GetSiteManagedBinFilter()
        {
            return GetSiteManagedBinFilter(this.SiteID);
        }
        /// <summary>
        /// Construct station selection filter based on internal properties
        /// </summary>
        /// <returns></returns>
        public SQLFilterBuilder GetStationFilter()
        {
            // Starts from the site's managed-bin filter, keeps only stations whose consigned
            // quantity is not zero, then adds a date test against CycleStartDate.
            SQLFilterBuilder builder = this.GetSiteManagedBinFilter();
            builder.Append(" AND ConsignedQuantity <> 0");
            // Without the IS NULL alternatives, a comparison with NULL is not true in SQL, so
            // stations missing the compared date drop out. For example, DateSelectType 1 with
            // IncludeNullDates false appends only "DateLastIssue < start", and a station with no
            // DateLastIssue is not selected.
            if (this.IncludeNullDates)
            {
                switch (this.DateSelectType)
                {
                    case 0: // recd
                        builder.AppendFormat(" AND (DateLastReceipt IS NULL OR DateLastReceipt < {0})", this.CycleStartDate);
                        break;
                    case 1: // issued
                        builder.AppendFormat(" AND (DateLastIssue IS NULL OR DateLastIssue < {0})", this.CycleStartDate);
                        break;
                    case 2: // both
                    // Any value other than 0 or 1 falls through to the combined test, where both
                    // dates must be earlier than the start.
                    default:
                        builder.AppendFormat(" AND (DateLastReceipt IS NULL OR DateLastReceipt < {0}) AND (DateLastIssue IS NULL OR DateLastIssue < {1})", this.CycleStartDate, this.CycleStartDate);
                        break;
                }
            }
            else
            {
                switch (this.DateSelectType)
                {
                    case 0: // recd
                        builder.AppendFormat(" AND DateLastReceipt < {0}", this.CycleStartDate);
                        break;
                    case 1: // issued
                        builder.AppendFormat(" AND DateLastIssue < {0}", this.CycleStartDate);
                        break;
                    case 2: // both
                    default:
                        builder.AppendFormat(" AND DateLastReceipt < {0} AND DateLastIssue < {1}", this.CycleStartDate, this.CycleStartDate);
                        break;
                }
            }
            return builder;
        }

        /// <summary>
        /// Generate recovery bill from selected station values
        /// </summary>
        /// <param name="ValueCache"></param>
        /// <returns></returns>
        public RecoveryBill GenerateRecoveryBill(Dictionary<Object, int> ValueCache)
        {
            // The bill header is filled from this generator's settings; Crib and IncludeNullDates
            // are not copied onto it.
            RecoveryBill recoveryBill = RecoveryBill.Create();
            recoveryBill.RecBillSiteID = this.SiteID;
            recoveryBill.RecBillStartDate = this.CycleStartDate;
            recoveryBill.RecBillEndDate = this.CycleEndDate;
            recoveryBill.RecBillVendorNumber = this.VendorNumber;
            recoveryBill.RecBillDateOption = (byte)this.DateSelectType;
            foreach (KeyValuePair<Object, int> pair in ValueCache)
            {
                // Each key is cast to STATION, so the dictionary has to be keyed by station
                // objects. Entries with zero or negative quantity add no line: for stationA 3 and
                // stationB 0, the bill gets a single line with RecoveryQuantity 3.
                if (pair.Value > 0)
                {
                    RecoveryBillDetail detail = RecoveryBillDetail.CreateChild((STATION)pair.Key);
                    detail.RecoveryQuantity = pair.Value;
                    recoveryBill.RecoveryBillDetailList.Add(detail);
                }
            }
            // CSLA's Save returns the saved object, and that returned instance is what callers
            // receive instead of recoveryBill.
            return recoveryBill.Save();
        }

        #region Inherited Methods

        /// <summary>
        /// Add rules for validation
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Priority-0 rules: SiteID and VendorNumber are required, CycleLength must be at least
            // 0, and VendorNumber must match an existing VENDOR.
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, SiteIDProperty);
            ValidationRules.AddRule(Csla.Validation.CommonRules.IntegerMinValue,
                new Csla.Validation.CommonRules.IntegerMinValueRuleArgs(CycleLengthProperty, 0));
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, VendorNumberProperty);
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(VendorNumberProperty, VENDORObjectProperty));
            // The two custom rules sit at priority 1, so they run after the priority-0 checks.
            // This keeps the vendor lookup and the station count query from running against values
            // already found broken.
            ValidationRules.AddRule<RecoveryBillGenerator>(ActiveVendorRequired, VendorNumberProperty, 1);
            ValidationRules.AddRule<RecoveryBillGenerator>(SiteMustHaveManagedBins, SiteIDProperty, 1);
            // A change to VendorNumber re-runs the SiteID rules as well, which
            // SiteMustHaveManagedBins needs because it counts stations only once a vendor
            // resolves.
            ValidationRules.AddDependentProperty(VendorNumberProperty.Name, SiteIDProperty.Name);
        }
        protected static bool ActiveVendorRequired(RecoveryBillGenerator target, RuleArgs e)
        {
            bool bResult = true;

            // A vendor that cannot be found passes this rule, leaving that case to the key-exists
            // rule. After an inactive vendor, StopProcessing halts the remaining VendorNumber
            // rules.
            if (target.VendorObject != null)
            {
                if (target.VendorObject.VendorInactive == true)
                {
                    e.Description = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_MSG_RECORDINACTIVE,
                            typeof(VENDOR).Name, target.VendorNumber);
                    e.StopProcessing = true;
                    bResult = false;
                }
            }

            return bResult;
        }
        protected static bool SiteMustHaveManagedBins(RecoveryBillGenerator target, RuleArgs e)
        {
            bool bResult = true;

            // No count is made while no vendor resolves. Otherwise each check runs a STATION.Count
            // query with the site filter text and its parameters, and a count of 0 breaks the
            // rule.
            if (target.VendorObject != null)
            {
                SQLFilterBuilder filter = target.GetSiteManagedBinFilter();
                if (STATION.Count(filter.GetFilterString(), filter.Parameters) == 0)
                {
                    e.Description = String.Format("Site '{0}' does not contain any recovery-managed bins", target.SiteID);
                    bResult = false;
                }
            }

            return bResult;
        }

        #endregion

        #endregion

        #region Member Variables

        /// <summary>
        /// VendorNumber property definition.
        /// </summary>
        private static PropertyInfo<string> VendorNumberProperty =
            RegisterProperty(
            new PropertyInfo<string>("VendorNumber"));
        /// <summary>
        /// VENDORObject property definition.
        /// </summary>
        private static DependencyPropertyInfo<VENDOR, string> VENDORObjectProperty =
            RegisterProperty(
            new DependencyPropertyInfo<VENDOR, string>("VendorObject"));
        /// <summary>
        /// SiteID property definition.
        /// </summary>
        private static PropertyInfo<string> SiteIDProperty =
            RegisterProperty(
            new PropertyInfo<string>("SiteID"));
        /// <summary>
        /// Crib property definition.
        /// </summary>
        private static PropertyInfo<int?> CribProperty =
            RegisterProperty(
            new PropertyInfo<int?>("Crib"));
        /// <summary>
        /// CycleStartDate property definition.
        /// </summary>
        private static PropertyInfo<DateTime> CycleStartDateProperty =
            RegisterProperty(
            new PropertyInfo<DateTime>("CycleStartDate"));
        /// <summary>
        /// CycleEndDate property definition.
        /// </summary>
        private static PropertyInfo<DateTime> CycleEndDateProperty =
            RegisterProperty(
            new PropertyInfo<DateTime>("CycleEndDate"));
        /// <summary>
        /// CycleLength property definition.
        /// </summary>
        private static PropertyInfo<int> CycleLengthProperty =
            RegisterProperty(
            new PropertyInfo<int>("CycleLength"));
        /// <summary>
        /// DateSelectType property definition.
        /// </summary>
        private static PropertyInfo<int> DateSelectTypeProperty =
            RegisterProperty(
            new PropertyInfo<int>("DateSelectType"));
        /// <summary>
        /// IncludeNullDates property definition.
        /// </summary>
        private static PropertyInfo<bool> IncludeNullDatesProperty =
            RegisterProperty(
            new PropertyInfo<bool>("IncludeNullDates"));

        #endregion
    }
}
