/*
 * Holds one employee record as a persisted business object, along with that employee's security
 * groups, extended grant and deny permissions, crib and site access, badge and ID lookup, and
 * validation rules. Permission bit arrays are built lazily from the child lists
 * EmployeeSecurityList and EmployeeSecurityExtList through FunctionNames, and
 * InvalidatePermissions clears them. Every group or extended-permission mutator therefore ends by
 * calling it. Child rows are mostly dropped by setting DeferredDelete, and the Add methods revive
 * such rows instead of adding duplicates. Crib checks pass through GetSecurityScope,
 * IsGlobalAccess, IsPerSiteSecurity and the global CribSecurity and EnableSiteFiltering settings.
 * Saving runs OnSave (pending password change, key generator sync) and then OnSaved (custom
 * fields, password reset), and Save raises EmployeeSaved when a different instance comes back.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Csla;
using Csla.Validation;

using WelsaZa;

using System.ComponentModel;

using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;


namespace ValviVik.PrireZa.Data
{
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowAdd, "Employee:Add Employee")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowDelete, "Employee:Delete Employee")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowEdit, "Employee:Edit Employee")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowRead, "Employee:View Employee")]
    [System.ComponentModel.DataObject(true)]
    public partial class EMPLOYEE : PersistBase<EMPLOYEE>,
        ISupportCustomFields,
        ValviVik.PrireZa.Data.Util.IUserValuePrefix,
        ValviVik.PrireZa.Data.Util.IPrimaryDescription,
        ValviVik.PrireZa.Data.Util.IRedFlagTotals,
        ValviVik.PrireZa.Data.Util.IUserTableDataCache,
        ValviVik.PrireZa.Data.Util.IActiveRecord,
        ValviVik.PrireZa.Data.Util.ISiteIDContext,
        ValviVik.PrireZa.Data.Util.IEmployeeIDContext,
        ValviVik.PrireZa.Data.Util.IAcceptRfidAssignment,
        ValviVik.PrireZa.Data.Util.ILocalID,
        ValviVik.PrireZa.Data.Util.ILinkedFiles,
        Csla.WORMapper.ISimpleTransaction,
        Csla.Core.ITrackStatus,
        WelsaZa.IObjectHelper,
        IComparable<EMPLOYEE>
    {
        /// <summary>
        /// Stored as a byte in EmployeeAccessLevel. The validation rules in AddBusinessRules keep
        /// that byte between Restricted (0) and Global (3). IsGlobalAccess compares the stored byte
        /// against Global only.
        /// </summary>
        public enum AccessOptions
        {
            Restricted = 0,
            Limited = 1,
            General = 2,
            Global = 3,
            /// <summary>
            /// Admin is an alias with the same value as Global (3), so every comparison against
            /// Global also covers Admin. No separate stored value exists for it.
            /// </summary>
            Admin = Global
        }

        /// <summary>
        /// Bit flags that CopyPermissionsFromEmployee tests one by one with a mask. Each member is
        /// a distinct power of two, so they combine with OR. For example, CopyGrant | CopyDeny =
        /// 0x0C copies both kinds of extended permission but no groups and no cribs.
        /// </summary>
        [Flags]
        public enum CopyPermissionFlags
        {
            /// <summary>
            /// When set, all of this employee's crib, site, group and extended-permission rows are
            /// flagged for deletion before anything is copied. Copied entries then revive matching
            /// rows rather than duplicating them.
            /// </summary>
            DeleteBeforeCopy = 0x01,
            CopyCrib = 0x02,
            CopyGrant = 0x04,
            CopyDeny = 0x08,
            CopySecurityGroup = 0x10,
        }

        /// <summary>
        /// Compared against the byte EmployeeFODControl by IsFODControl. YesField is an alias of
        /// FOD (1) and FODCanOnlyIssueFromPrimaryCrib is an alias of FODRestricted (2), so either
        /// name matches the same stored value.
        /// </summary>
        public enum FODOptions
        {
            None = 0,
            FOD = 1,
            YesField = FOD,
            FODRestricted = 2,
            FODCanOnlyIssueFromPrimaryCrib = FODRestricted
        }

        /// <summary>
        /// Lazily loaded list of this employee's primary-scope security groups. It is NonSerialized
        /// and NotUndoable, so it is not carried across the data portal and is not part of undo
        /// snapshots. For that reason UndoChangesComplete sets it back to null.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private WORMapperBusinessListBase<SecurityGrp> _primarySecurityGroupList;
        /// <summary>
        /// Secondary-scope counterpart of _primarySecurityGroupList. It is loaded, excluded and
        /// reset the same way.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private WORMapperBusinessListBase<SecurityGrp> _secondarySecurityGroupList;
        /// <summary>
        /// Cached permission bit arrays, indexed by function ordinal. Null means not yet computed.
        /// InvalidatePermissions resets all four together after any group or extended-permission
        /// change.
        /// </summary>
        private System.Collections.BitArray _permissions;
        /// <summary>
        /// Secondary-scope grant bits, built from groups with scope type 1.
        /// </summary>
        private System.Collections.BitArray _secondaryPermissions;
        /// <summary>
        /// Primary-scope deny bits, built only from extended-permission rows of type Deny.
        /// </summary>
        private System.Collections.BitArray _primaryDenyPermissions;
        /// <summary>
        /// Secondary-scope deny bits, built like _primaryDenyPermissions.
        /// </summary>
        private System.Collections.BitArray _secondaryDenyPermissions;
        /// <summary>
        /// Name of the stored procedure for custom badge resolution. CustomResolver fills it from
        /// global settings on first use, and _fCustomResolver records whether it has been read yet.
        /// </summary>
        private static string _strCustomResolver;

        /// <summary>
        /// Created on the first read of SupervisorName and reused afterwards to look up the
        /// supervisor's Name.
        /// </summary>
        private ValviVik.PrireZa.Data.Util.LightWeightDescription<EMPLOYEE> _supervisorDescription = null;



        #region KeyGen

        /// <summary>
        /// Set from the DisableKeyGen_EMPLOYEE app setting in AddBusinessRules. When true,
        /// GenerateKey leaves _id as the caller set it and OnSave does not move the key generator.
        /// The field is static, so once it is set it applies to every EMPLOYEE instance in the
        /// process.
        /// </summary>
        private static bool _disableKeyGen = false;

        /// <summary>
        /// Sets defaults on a new record before the base creation logic runs. The three
        /// spend-to-date totals start at zero, the employee is active, and the access level is 0
        /// (Restricted). When crib security is on and site filtering is off, the employee is placed
        /// at the site "DEFAULT".
        /// </summary>
        protected override void DataPortal_Create()
        {
            // new decimal(0, 0, 0, false, 1) is zero with a scale of one decimal place, so the
            // total starts as 0.0.
            this.WeekToDate = new decimal(0, 0, 0, false, 1);
            this.MonthToDate = new decimal(0, 0, 0, false, 1);
            this.YearToDate = new decimal(0, 0, 0, false, 1);
            this.EmployeeInactive = (byte)0;
            // 0 is AccessOptions.Restricted. AuthorizedAccessLevel only checks levels above 0, so
            // this default always passes that rule.
            EmployeeAccessLevel = (byte)0;

            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity
                && !ValviVik.PrireZa.Data.Util.GlobalSettingsCache.EnableSiteFiltering)
            {
                // Assigns the backing field directly, so no property-change notification and no
                // validation rule runs for this default.
                _employeeSiteID = "DEFAULT";
            }
            //set the record's create date and time here in case this
            //record is being imported.
            if (this.IsNew)
            {
                if (!EmployeeAdddate.HasValue)
                {
                    // Goes through the property setter, which strips milliseconds from the stored
                    // time.
                    EmployeeAdddate = DateTimeHelper.Now;
                }
            }
            // Called last so that the defaults above are in place before the base class finishes
            // creation.
            base.DataPortal_Create();
        }

        /// <summary>
        /// Returns false to keep the key as given when key generation is disabled. Otherwise it
        /// takes the next EMPLOYEE key from KeyGenerator and passes it to CacheValue under "_id",
        /// the member name GetPrimaryKeyMember reports.
        /// </summary>
        protected override bool GenerateKey()
        {
            if (_disableKeyGen)
            {
                return false;
            }
            _id = KeyGenerator.GetNextKey<EMPLOYEE>();
            CacheValue("_id", _id);
            return true;
        }

        ///<summary>
        ///Override of <see cref="Csla.WORMapper.PersistBase{T}.OnSave"/>. Note that this
        ///method begins a nested transaction.
        ///</summary>
        ///
        protected override void OnSave(TransactionContext transaction)
        {
            // A pending password change is written in the same transaction context as the employee
            // save. OnSaved clears it once the save has finished.
            if (_passwordChanger != null)
            {
                _passwordChanger.Update(transaction);
            }
            // Using the KeyGenerator allows user-specified ids to not conflict
            // with computer-generated ids
            if (this.IsNew && IsDirtyField("_id") && !_disableKeyGen)
            {
                // Skipped when key generation is disabled, because then no generated ids need to
                // be kept clear of user-entered ones. It applies only to new records whose _id
                // field is dirty.
                KeyGenerator.SetNextKey<EMPLOYEE>(this._id);
            }
        }

        /// <summary>
        /// Runs after the row has been saved. Custom field values are saved in the same
        /// transaction. A completed password change is then finalised: the changer is dropped and
        /// Password is re-seeded from the stored EmployeePassword, so IsPasswordChanged reports
        /// false afterwards.
        /// </summary>
        protected override void OnSaved(TransactionContext transaction)
        {
            SaveCustomFields(transaction);
            if (_passwordChanger != null)
            {
                _passwordChanger = null;
                Password = EmployeePassword;
            }
        }

        /// <summary>
        /// Static event shared by all EMPLOYEE instances. Handlers receive the saved object in the
        /// event arguments. Subscribers stay referenced by the static field until they unsubscribe.
        /// </summary>
        public static event ObjectEventHandler<EMPLOYEE> EmployeeSaved;
        /// <summary>
        /// Raises EmployeeSaved only when base.Save returns a different instance, and passes that
        /// returned instance. If the same instance comes back, no event is raised here. The caller
        /// must keep using the returned object.
        /// </summary>
        public override EMPLOYEE Save()
        {
            EMPLOYEE r = base.Save();
            if (r != this)
            {
                if (EmployeeSaved != null)
                {
                    EmployeeSaved(this, new ObjectEventArgs<EMPLOYEE>(r));
                }
            }
            return r;
        }

        /// <summary>
        /// On the server side of a remote data portal, raises EmployeeSaved with this object after
        /// an update or delete. Handlers registered in the server process therefore also see the
        /// change. On a local portal this path raises nothing.
        /// </summary>
        protected override void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e)
        {
            base.DataPortal_OnDataPortalInvokeComplete(e);
            if (e.Operation == Csla.DataPortalOperations.Delete ||
                e.Operation == Csla.DataPortalOperations.Update)
            {
                if (e.DataPortalContext.IsRemotePortal)
                {
                    if (EmployeeSaved != null)
                    {
                        EmployeeSaved(this, new ObjectEventArgs<EMPLOYEE>(this));
                    }
                }
            }
        }

        #endregion

        #region RelatedObjectAccess

        #region SecurityGroups

        [Browsable(false)]
        public WORMapperBusinessListBase<SecurityGrp> PrimarySecurityGroupList
        {
            get
            {
                // Loaded once and then reused. It is not re-queried when _id or the link rows
                // change; only UndoChangesComplete nulls it.
                if (this._primarySecurityGroupList == null)
                {
                    // Scope type 0 in EMPLOYEESECURITY is the primary scope, matching
                    // (byte)SecurityScope.Primary as it is used in FindSecurityGroup.
                    this._primarySecurityGroupList = WORMapperBusinessBase<SecurityGrp>.GetList("SECURITYGRPID IN (SELECT SECURITYGRPID FROM EMPLOYEESECURITY WHERE EMPLOYEEID={0} AND SCOPETYPE=0)", "", this._id);
                }
                return this._primarySecurityGroupList;
            }
        }

        [Browsable(false)]
        public WORMapperBusinessListBase<SecurityGrp> SecondarySecurityGroupList
        {
            get
            {
                if (this._secondarySecurityGroupList == null)
                {
                    // Same query as the primary list, but with scope type 1 (secondary).
                    this._secondarySecurityGroupList = WORMapperBusinessBase<SecurityGrp>.GetList("SECURITYGRPID IN (SELECT SECURITYGRPID FROM EMPLOYEESECURITY WHERE EMPLOYEEID={0} AND SCOPETYPE=1)", "", this._id);
                }
                return this._secondarySecurityGroupList;
            }
        }

        /// <summary>
        /// After an undo, drops the cached group lists and the site cache so they are rebuilt from
        /// the restored child lists on next access. These fields are NotUndoable, so the undo
        /// itself would leave them out of step.
        /// </summary>
        protected override void UndoChangesComplete()
        {
            this._primarySecurityGroupList = null;
            this._secondarySecurityGroupList = null;
            _employeeSiteCache = null; //refresh our site cache;
            base.UndoChangesComplete();
        }

        /// <summary>
        /// Linear search of EmployeeSecurityList by group id and scope byte. It returns the first
        /// match even if that row is flagged DeferredDelete, which is what lets AddSecurityGroup
        /// revive a removed link. It returns null when nothing matches.
        /// </summary>
        public EmployeeSecurity FindSecurityGroup(int nGroup, SecurityScope scope)
        {
            byte nScope = (byte)scope;

            foreach (EmployeeSecurity es in this.EmployeeSecurityList)
            {
                if ((es.SecurityGrpId == nGroup) && (es.ScopeType == nScope))
                    return es;
            }
            return null;
        }

        /// <summary>
        /// Forwards the group's id to the integer overload. A null g throws.
        /// </summary>
        protected EmployeeSecurity FindSecurityGroup(SecurityGrp g, SecurityScope scope)
        {
            return FindSecurityGroup(g.SecurityGrpId, scope);
        }

        /// <summary>
        /// Adds a new EmployeeSecurity link row when none exists, or clears DeferredDelete on a
        /// link that is pending removal. In both cases it also updates the cached group list
        /// through SecurityGrp.AddInternalSecurityGroup and invalidates the permission bits. An
        /// already live link is left as it is, so calling this twice adds the group once.
        /// </summary>
        public void AddSecurityGroup(int nGroup, SecurityScope scope)
        {
            EmployeeSecurity es = FindSecurityGroup(nGroup, scope);

            if (es == null)
            {
                es = EmployeeSecurityList.AddNew();
                es.EmployeeId = Id;
                es.SecurityGrpId = nGroup;
                es.ScopeType = (byte)scope;
                AddInternalSecurityGroup(nGroup, scope);
                InvalidatePermissions();
            }
            else if (es.DeferredDelete == true)
            {
                es.DeferredDelete = false;
                AddInternalSecurityGroup(nGroup, scope);
                InvalidatePermissions();
            }
        }

        public void AddSecurityGroup(SecurityGrp g, SecurityScope scope)
        {
            AddSecurityGroup(g.SecurityGrpId, scope);
            // Under crib security, an employee at access level 3 (Global) who gains a primary
            // group also gains the same group in secondary scope, which keeps both scopes in step.
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity && EmployeeAccessLevel == 3 && scope == SecurityScope.Primary)
            {
                AddSecurityGroup(g.SecurityGrpId, SecurityScope.Secondary);
            }
        }

        /// <summary>
        /// Passes this employee, the group id and the scope to
        /// SecurityGrp.AddInternalSecurityGroup.
        /// </summary>
        private void AddInternalSecurityGroup(int nGroup, SecurityScope scope)
        {
            SecurityGrp.AddInternalSecurityGroup(this, nGroup, scope);
        }

        /// <summary>
        /// Mirror of AddSecurityGroup(SecurityGrp, ...). Removing a primary group from a level-3
        /// employee under crib security also removes the secondary copy.
        /// </summary>
        public void RemoveSecurityGroup(SecurityGrp g, SecurityScope scope)
        {
            RemoveSecurityGroup(g.SecurityGrpId, scope);
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity && EmployeeAccessLevel == 3 && scope == SecurityScope.Primary)
            {
                RemoveSecurityGroup(g.SecurityGrpId, SecurityScope.Secondary);
            }
        }

        /// <summary>
        /// Walks backwards so that removing an element does not shift indices that are still to be
        /// visited. Every entry with the group id is removed, including duplicates.
        /// </summary>
        private void RemoveSecurityGroup(WORMapperBusinessListBase<SecurityGrp> list, int nGroup)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].SecurityGrpId == nGroup)
                {
                    list.Remove(list[i]);
                }
            }
        }

        /// <summary>
        /// Flags the link row DeferredDelete so it is deleted on save, removes the group from the
        /// cached list for that scope, and invalidates permissions. Nothing happens when no link
        /// row exists, including when the only row is already flagged and FindSecurityGroup returns
        /// it.
        /// </summary>
        public void RemoveSecurityGroup(int nGroup, SecurityScope scope)
        {
            EmployeeSecurity es = FindSecurityGroup(nGroup, scope);

            if (es != null)
            {
                es.DeferredDelete = true;
                if (scope == SecurityScope.Primary)
                {
                    RemoveSecurityGroup(PrimarySecurityGroupList, nGroup);
                }
                else
                {
                    RemoveSecurityGroup(SecondarySecurityGroupList, nGroup);
                }
                InvalidatePermissions();
            }
        }

        /// <summary>
        /// Clears the cached list for the scope and flags every link row of that scope
        /// DeferredDelete, including rows already flagged. Permissions are invalidated even when
        /// nothing matched.
        /// </summary>
        public void RemoveAllSecurityGroups(SecurityScope scope)
        {
            if (scope == SecurityScope.Primary)
            {
                this.PrimarySecurityGroupList.Clear();
            }
            else
            {
                this.SecondarySecurityGroupList.Clear();
            }
            foreach (EmployeeSecurity es in this.EmployeeSecurityList)
            {
                if (es.ScopeType == (byte)scope)
                {
                    es.DeferredDelete = true;
                }
            }
            InvalidatePermissions();
        }
        #endregion

        #region Permissions?

        ///<summary>
        ///Gets or sets the Permissions to be used to verify object security.
        ///</summary>
        ///<value>
        ///A <see cref="System.Collections.BitArray"/> containing the security 
        ///rights for this <see cref="EMPLOYEE"/> by function ordinal with a true indicating
        ///the employee has the permission and false indicating that the permission is not
        ///granted. The ordinal is a 0-based index derived from the order the function was
        ///added to the map. Using this as a direct index for each function provides a very
        ///fast lookup since the ordinal on the client and the server are maintained chronologically.
        ///</value>
        [Browsable(false)]
        public System.Collections.BitArray Permissions
        {
            get
            {
                // Built once by FunctionNames.GetPermissions from this employee for primary scope,
                // then reused until InvalidatePermissions sets it back to null.
                if (_permissions == null)
                {
                    _permissions = FunctionNames.GetPermissions(this, SecurityScope.Primary);
                }
                return _permissions;
            }
        }

        ///<summary>
        ///Gets or sets the secondary Permissions to be used to verify object security.
        ///</summary>
        ///<value>
        ///A <see cref="System.Collections.BitArray"/> containing the security 
        ///rights for this <see cref="EMPLOYEE"/> by function ordinal with a true indicating
        ///the employee has the permission and false indicating that the permission is not
        ///granted. The ordinal is a 0-based index derived from the order the function was
        ///added to the map. Using this as a direct index for each function provides a very
        ///fast lookup since the ordinal on the client and the server are maintained chronologically.
        ///</value>
        [Browsable(false)]
        public System.Collections.BitArray SecondaryPermissions
        {
            get
            {
                // Built and cached the same way as Permissions, but for secondary scope.
                if (_secondaryPermissions == null)
                {
                    _secondaryPermissions = FunctionNames.GetPermissions(this, SecurityScope.Secondary);
                }
                return _secondaryPermissions;
            }
        }

        /// <summary>
        /// Returns true at the first set bit of SecondaryPermissions. An empty array gives false.
        /// The result equals AnyPermissionSet(SecondaryPermissions).
        /// </summary>
        public bool HasAnySecondaryPermissions()
        {
            bool bHasAnySecondaryPermissions = false;
            for (int i = 0; i < SecondaryPermissions.Count; i++)
            {
                if (SecondaryPermissions[i])
                {
                    bHasAnySecondaryPermissions = true;
                    break;
                }
            }
            return bHasAnySecondaryPermissions;
        }

        [Browsable(false)]
        public System.Collections.BitArray PrimaryDenyPermissions
        {
            get
            {
                // Deny bits come only from extended-permission rows of type Deny, not from groups.
                // The grant checks in this file never read them.
                if (_primaryDenyPermissions == null)
                {
                    _primaryDenyPermissions = FunctionNames.GetPermissions(EmployeeSecurityExtList, ValviVik.PrireZa.Data.Security.ExtSecurityType.Deny, SecurityScope.Primary);
                }
                return _primaryDenyPermissions;
            }
        }

        [Browsable(false)]
        public System.Collections.BitArray SecondaryDenyPermissions
        {
            get
            {
                // Secondary-scope counterpart of PrimaryDenyPermissions, cached until the next
                // InvalidatePermissions.
                if (_secondaryDenyPermissions == null)
                {
                    _secondaryDenyPermissions = FunctionNames.GetPermissions(EmployeeSecurityExtList, ValviVik.PrireZa.Data.Security.ExtSecurityType.Deny, SecurityScope.Secondary);
                }
                return _secondaryDenyPermissions;
            }
        }

        #region Permission toggling


        ///<summary>
        ///Adds the extended permission.
        ///</summary>
        ///<param name="functionId">the Function Id.</param>
        ///<param name="sectype">the type of security.</param>
        ///<param name="scope">The scope of the permission (Primary or Secondary).</param>
        public void AddExtPermission(int functionId, ExtSecurityType sectype, SecurityScope scope)
        {
            // Scans backwards over every row for this function and scope. The row nearest the end
            // with the requested type is kept as pFound; every other row for the function and
            // scope is flagged DeferredDelete, whether it has the other type or is a duplicate.
            // Example: rows [Grant, Deny] for function 5 and a request for Deny keep the Deny row
            // and flag the Grant row.
            bool bFoundIt = false;
            EmployeeSecurityExt pFound = null;
            for (int i = this.EmployeeSecurityExtList.Count - 1; i >= 0; i--)
            {
                EmployeeSecurityExt pSecExt = this.EmployeeSecurityExtList[i];
                if (pSecExt.FunctionId == functionId && pSecExt.ScopeType == (byte)scope)
                {
                    if (pSecExt.SecurityType != (byte)sectype || bFoundIt)
                    {
                        // Remove duplicate or alternate sectype permissions
                        pSecExt.DeferredDelete = true;
                    }
                    else
                    {
                        bFoundIt = true;
                        pFound = pSecExt;
                    }
                }
            }

            // With no row of the requested type, a new one is appended. If the kept row was
            // pending removal, it is revived. Either way, one live row remains for this function
            // and scope.
            if (bFoundIt == false)
            {
                EmployeeSecurityExt pNewSec = this.EmployeeSecurityExtList.AddNew();
                pNewSec.SecurityType = (byte)sectype;
                pNewSec.ScopeType = (byte)scope;
                pNewSec.FunctionId = functionId;
                pNewSec.EmployeeId = this.Id;
            }
            else if (pFound.DeferredDelete)
            {
                pFound.DeferredDelete = false;
            }
            // Runs even when the permission was already present, so the next permission read
            // always rebuilds.
            InvalidatePermissions();
        }

        ///<summary>
        ///Finds the extended permission.
        ///</summary>
        ///<param name="functionId">the Function Id.</param>
        ///<param name="sectype">the type of security.</param>
        ///<param name="scope">The scope of the permission (Primary or Secondary).</param>
        ///<returns>The EmployeeSecurityExt object if found or null otherwise.</returns>
        public EmployeeSecurityExt FindExtPermission(int functionId, ExtSecurityType sectype, SecurityScope scope)
        {
            // Returns the first live matching row. Rows flagged DeferredDelete count as absent
            // here, unlike FindSecurityGroup.
            foreach (EmployeeSecurityExt es in this.EmployeeSecurityExtList)
            {
                if (es.FunctionId == functionId && es.ScopeType == (byte)scope && es.SecurityType == (byte)sectype)
                {
                    if (!es.DeferredDelete)
                    {
                        return es;
                    }
                }
            }
            return null;
        }

        ///<summary>
        ///Removes the extended permission.
        ///</summary>
        ///<param name="functionId">the Function Id.</param>
        ///<param name="sectype">the type of security.</param>
        ///<param name="scope">The scope of the permission (Primary or Secondary).</param>
        public int RemoveExtPermission(int functionId, ExtSecurityType sectype, SecurityScope scope)
        {
            // Flags every live row that matches the function, scope and type, and returns how many
            // were flagged. Caches are invalidated only if at least one row was flagged. A return
            // of 0 tells ToggleExtPermission that the permission was not present.
            int deletedCount = 0;
            for (int i = this.EmployeeSecurityExtList.Count - 1; i >= 0; i--)
            {
                EmployeeSecurityExt es = this.EmployeeSecurityExtList[i];
                if (es.FunctionId == functionId && es.ScopeType == (byte)scope && es.SecurityType == (byte)sectype)
                {
                    if (!es.DeferredDelete)
                    {
                        es.DeferredDelete = true;
                        deletedCount++;
                    }
                }
            }
            if (deletedCount > 0)
            {
                InvalidatePermissions();
            }
            return deletedCount;
        }

        ///<summary>
        ///Removes all extended permissions of a scope.
        ///</summary>
        ///<param name="scope">The scope of the permission (Primary or Secondary).</param>
        public int RemoveAllExtPermission(SecurityScope scope)
        {
            // Flags every live extended-permission row of the scope, whatever its function or
            // type, and returns the count. Caches are invalidated only when the count is above
            // zero.
            int deletedCount = 0;
            for (int i = this.EmployeeSecurityExtList.Count - 1; i >= 0; i--)
            {
                EmployeeSecurityExt es = this.EmployeeSecurityExtList[i];
                if (es.ScopeType == (byte)scope)
                {
                    if (!es.DeferredDelete)
                    {
                        es.DeferredDelete = true;
                        deletedCount++;
                    }
                }
            }
            if (deletedCount > 0)
            {
                InvalidatePermissions();
            }
            return deletedCount;
        }

        ///<summary>
        ///Toggles the security grant or deny of the specified permission.
        ///</summary>
        ///<param name="functionId">the Function Id.</param>
        ///<param name="sectype">the type of security.</param>
        ///<param name="scope">The scope of the permission (Primary or Secondary).</param>
        public void ToggleExtPermission(int functionId, ExtSecurityType sectype, SecurityScope scope)
        {
            // Removal is tried first. If it flagged nothing, the permission was absent and is
            // added, so present becomes absent and absent becomes present. Because
            // AddExtPermission flags rows of the other type, switching a Grant on for a function
            // that had a Deny replaces the Deny.
            if (RemoveExtPermission(functionId, sectype, scope) == 0)
            {
                AddExtPermission(functionId, sectype, scope);
            }
        }
        #endregion

        /// <summary>
        /// Drops all four cached arrays so the next read of any of them recomputes from the current
        /// child lists. Every group and extended-permission mutator in this file ends with this
        /// call.
        /// </summary>
        private void InvalidatePermissions()
        {
            this._permissions = null;
            this._secondaryPermissions = null;
            this._primaryDenyPermissions = null;
            this._secondaryDenyPermissions = null;
        }

        #endregion

        #region Copy Permissions

        /// <summary>
        /// Copies access from source according to flags, in this order: optional deletion of this
        /// employee's rows, source's primary groups, extended grants and denies, then either
        /// secondary groups with site and crib options (crib security on) or the crib list (crib
        /// security off). Additions go through AddSecurityGroup and AddExtPermission, so rows
        /// flagged in the deletion step are revived rather than duplicated.
        /// </summary>
        public void CopyPermissionsFromEmployee(EMPLOYEE source, CopyPermissionFlags flags)
        {
            // Delete the current permission before committing the copy
            if ((flags & CopyPermissionFlags.DeleteBeforeCopy) == CopyPermissionFlags.DeleteBeforeCopy)
            {
                foreach (EmployeeCrib ec in this.EmployeeCribList)
                {
                    ec.DeferredDelete = true;
                }
                foreach (EmployeeSite es in this.EmployeeSiteList)
                {
                    es.DeferredDelete = true;
                }
                foreach (EmployeeSecurity emps in this.EmployeeSecurityList)
                {
                    emps.DeferredDelete = true;
                }
                // The cached group lists are emptied to match the flagged link rows. Later
                // AddSecurityGroup calls repopulate them through AddInternalSecurityGroup.
                this.PrimarySecurityGroupList.Clear();
                this.SecondarySecurityGroupList.Clear();

                foreach (EmployeeSecurityExt emps in this.EmployeeSecurityExtList)
                {
                    emps.DeferredDelete = true;
                }
            }
            if ((flags & CopyPermissionFlags.CopySecurityGroup) == CopyPermissionFlags.CopySecurityGroup)
            {
                // Only the source's primary groups are copied here. Secondary groups are copied
                // below, and only under crib security.
                foreach (SecurityGrp g in source.PrimarySecurityGroupList)
                {
                    AddSecurityGroup(g.SecurityGrpId, SecurityScope.Primary);
                }
            }
            // Primary-scope extended permissions are always considered. Secondary-scope ones are
            // considered only under crib security. Each row is then copied only if its type's flag
            // is set; for example, with CopyGrant alone a source Deny row is skipped.
            foreach (EmployeeSecurityExt es in source.EmployeeSecurityExtList)
            {
                if ((es.ScopeType == (byte)SecurityScope.Primary)
                    || (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity && 
                        es.ScopeType == (byte)SecurityScope.Secondary))
                {
                    if ((es.SecurityType == (byte)ExtSecurityType.Grant && (flags & CopyPermissionFlags.CopyGrant) == CopyPermissionFlags.CopyGrant) ||
                        (es.SecurityType == (byte)ExtSecurityType.Deny && (flags & CopyPermissionFlags.CopyDeny) == CopyPermissionFlags.CopyDeny))
                    {
                        AddExtPermission(es.FunctionId, (ExtSecurityType)es.SecurityType, (SecurityScope)es.ScopeType);
                    }
                }
            }
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity)
            {
                if ((flags & CopyPermissionFlags.CopySecurityGroup) == CopyPermissionFlags.CopySecurityGroup)
                {
                    foreach (SecurityGrp g in source.SecondarySecurityGroupList)
                    {
                        AddSecurityGroup(g.SecurityGrpId, SecurityScope.Secondary);
                    }
                }
                if ((flags & CopyPermissionFlags.CopyCrib) == CopyPermissionFlags.CopyCrib)
                {
                    // The site cache is dropped so it is rebuilt against the current lists. Source
                    // site and crib rows pending deletion are skipped. The row EmployeeSiteCache
                    // returns for each site id or crib receives the source's access option.
                    _employeeSiteCache = null;
                    foreach (EmployeeSite es in source.EmployeeSiteList)
                    {
                        if(!es.DeferredDelete)
                        {
                            EmployeeSiteCache.GetNewOrExistingEmployeeSite(es.SiteID).SiteAccessOption = es.SiteAccessOption;
                        }
                    }
                    foreach (EmployeeCrib ec in source.EmployeeCribList)
                    {
                        if(!ec.DeferredDelete)
                        {
                            EmployeeSiteCache.GetNewOrExistingEmployeeCrib(ec.Crib).CribAccessOption = ec.CribAccessOption;
                        }
                    }
                }
            }
            else
            {
                // Without crib security, cribs are copied only when at least one site profile uses
                // per-crib access. AddCrib also forces PerCribAccess onto an existing row of this
                // employee.
                if (0 < WORMapperBusinessBase<SiteProfile>.Count(string.Format("SITECRIBACCESSOPTION={0}", (byte)CribAccessOption.PerCribAccess)))
                {
                    // Sites are enabled, therefore copy the cribs to the employee - whether data security enabled or not.
                    foreach (EmployeeCrib ec in source.EmployeeCribList)
                    {
                        AddCrib(ec.Crib);
                    }
                }
            }
            // Invalidates once more because crib and site changes above do not invalidate on their
            // own.
            InvalidatePermissions();
        }

        #endregion

        /// <summary>
        /// Builds the permission condition on EMPLOYEE.ID and puts an active-employee test in front
        /// of it. That test counts a NULL EMPLOYEEINACTIVE as active, the same way IsActiveRecord
        /// treats a null flag.
        /// </summary>
        public static SQLFilterBuilder GetPermissionFilter(string permission, int? crib)
        {
            SQLFilterBuilder filter = GetPermissionFilter("EMPLOYEE.ID", permission, crib);
            filter.Insert(0, "(EMPLOYEEINACTIVE=0 OR EMPLOYEEINACTIVE IS NULL) AND ");
            return filter;
        }

        /// <summary>
        /// Caches whether the VEmployeePermissions table exists. It is checked on the first call
        /// and reused by every later call in the process.
        /// </summary>
        private static bool? _bVEmployeePermissionsFound = null;
        /// <summary>
        /// Returns an EXISTS condition against VEMPLOYEEPERMISSIONS for the function named by
        /// permission. When the view is missing or the name is not in the FunctionNames cache, an
        /// empty builder is returned.
        /// </summary>
        public static SQLFilterBuilder GetPermissionFilter(string fieldName, string permission, int? crib)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            if (_bVEmployeePermissionsFound == null)
            {
                _bVEmployeePermissionsFound = DataHelper.Global.IsExistentTable("VEmployeePermissions");
            }
            FunctionNames.Cache.CacheObj c;
            if (_bVEmployeePermissionsFound.Value && FunctionNames.GetCache.StringLookupTable.TryGetValue(permission, out c))
            {
                int nFunctionId = c._cacheObj.FunctionId;

                if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity)
                {
                    // A null or 0 crib means the current crib, Crib.CurrentCribNo.
                    if (crib.GetValueOrDefault(0) == 0)
                    {
                        crib = Crib.CurrentCribNo;
                    }
                    // Under crib security, an employee qualifies with the function granted in
                    // secondary scope (1), or in primary scope (0) when the access level is 3
                    // (Global) or the crib appears in EMPLOYEECRIB. fieldName is a column
                    // expression, such as EMPLOYEE.ID from the overload above, and is placed in
                    // the text before formatting.
                    filter.AppendFormat("EXISTS (SELECT * FROM VEMPLOYEEPERMISSIONS t1 where t1.EMPLOYEEID = " + fieldName
                        + " AND FUNCTIONID={0} AND (SCOPETYPE=1 OR (SCOPETYPE=0 AND (EMPLOYEEACCESSLEVEL=3 OR EXISTS (SELECT * FROM EMPLOYEECRIB t2 WHERE t2.EMPLOYEEID = t1.EMPLOYEEID AND T2.CRIB={1})))))"
                        , nFunctionId
                        , crib
                    );
                }
                else
                {
                    // Without crib security, only primary-scope grants count.
                    filter.AppendFormat("EXISTS (SELECT * FROM VEMPLOYEEPERMISSIONS t1 where t1.EMPLOYEEID = " + fieldName
                        + " AND FUNCTIONID={0} AND SCOPETYPE=0)"
                        , nFunctionId
                    );
                }
            }
            return filter;
        }

        /// <summary>
        /// Returns true only when a live EmployeeCrib row for the crib exists and its option is
        /// PerCribAccess. The first live match decides, so a live row with any other option gives
        /// false.
        /// </summary>
        public bool IsAssignedCrib(int Crib)
        {
            bool bPerCribAccess = false;
            foreach (EmployeeCrib ec in EmployeeCribList)
            {
                if (ec.Crib == Crib && !ec.DeferredDelete)
                {
                    bPerCribAccess = (ec.CribAccessOption == (byte)CribAccessOption.PerCribAccess);
                    break;
                }
            }
            return bPerCribAccess;
        }

        ///<summary>
        ///Checks the FOD control option.
        ///</summary>
        ///<returns> whether the employee has FOD control over their items</returns>
        public bool IsFODControl(FODOptions option)
        {
            // A null EmployeeFODControl counts as 0, so it matches FODOptions.None.
            return (EmployeeFODControl.GetValueOrDefault() == (byte)option);
        }

        /// <summary>
        /// Global employees treat every crib as primary. Under per-site security, EmployeeSiteCache
        /// decides. With site filtering alone, the crib's site must be associated with the
        /// employee. With neither setting, every crib is primary.
        /// </summary>
        public bool IsPrimaryCrib(int Crib)
        {
            if (IsGlobalAccess()) return true;
            if (IsPerSiteSecurity())
            {
                return EmployeeSiteCache.IsPrimaryCribAccess(Crib);
            }
            else if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.EnableSiteFiltering)
            {
                return IsAssociatedSite(Crib);
            }
            return true; // Site Security not enabled
        }

        /// <summary>
        /// Resolves the crib to its site profile. If that site uses per-crib access, the employee
        /// must be assigned the crib. Otherwise the crib's site must be the employee's site, its
        /// parent site, or share a site group with the employee's site, which is counted in the
        /// database. An unknown crib, or a crib with no site, gives false.
        /// </summary>
        internal bool IsAssociatedSite(int Crib)
        {
            // This method is used to validate accessibility of a non-security enabled server site
            bool bIsAssociatedSite = false;
            Crib crib = ValviVik.PrireZa.Data.Crib.GetCachedCrib(Crib);
            if (crib != null)
            {
                SiteProfile sp = SiteProfile.Get(crib.SiteID);
                if (sp != null && sp.SiteCribAccessOption == (byte)CribAccessOption.PerCribAccess)
                {
                    bIsAssociatedSite = IsAssignedCrib(Crib);
                }
                else if (!string.IsNullOrEmpty(crib.SiteID))
                {
                    sp = SiteProfile.Get(crib.SiteID);
                    bIsAssociatedSite = (sp != null &&
                        (String.Equals(sp.SiteID, this.EmployeeSiteID) || String.Equals(sp.ParentSiteID, this.EmployeeSiteID) ||
                        (!String.IsNullOrEmpty(sp.SiteGroupID) && SiteProfile.Count("SITEID = {0} AND SITEGROUPID = {1}", EmployeeSiteID, sp.SiteGroupID) > 0)));
                }
            }
            return bIsAssociatedSite;
        }

        public bool IsPerSiteSecurity()
        {
            // True when crib security is on and the employee is not global. The per-site branches
            // elsewhere therefore never see a global employee.
            return PerCribSecurity && !IsGlobalAccess();
        }
        public bool IsGlobalAccess()
        {
            // A null level counts as 0 (Restricted), so a null level is never global.
            return EmployeeAccessLevel.GetValueOrDefault() == (byte)AccessOptions.Global;
        }
        public static bool PerCribSecurity
        {
            get
            {
                // Static shortcut to the global CribSecurity setting, so it is the same for every
                // employee.
                return ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity;
            }
        }

        /// <summary>
        /// Chooses the scope with GetSecurityScope and returns false straight away when that denies
        /// crib access. If the primary check fails for a non-global employee under crib security,
        /// the secondary set is tried as a fallback.
        /// </summary>
        public bool HasPermission(string functionName, int Crib)
        {
            SecurityScope scope;
            if (!GetSecurityScope(Crib, out scope))
            {
                return false;
            }
            bool bHas = HasPermission(functionName, scope);
            if (!bHas && PerCribSecurity && scope == SecurityScope.Primary && !IsGlobalAccess())
            {
                // If they don't have primary permissions fallback to secondary for per cribs security
                bHas = HasPermission(functionName, SecurityScope.Secondary);
            }
            return bHas;
        }

        /// <summary>
        /// Uses the same scope choice and fallback as HasPermission(string, int), but asks whether
        /// any bit at all is set instead of one function.
        /// </summary>
        public bool HasAnyPermission(int Crib)
        {
            SecurityScope scope;
            bool bHasAnyPermission = false;
            if (GetSecurityScope(Crib, out scope))
            {
                bHasAnyPermission = AnyPermissionSet(scope == SecurityScope.Primary ? this.Permissions : this.SecondaryPermissions);
                if (!bHasAnyPermission && scope == SecurityScope.Primary && PerCribSecurity && !IsGlobalAccess())
                {
                    // If they don't have primary permissions fallback to secondary for per cribs security
                    bHasAnyPermission = AnyPermissionSet(this.SecondaryPermissions);
                }
            }
            return bHasAnyPermission;
        }

        /// <summary>
        /// Chooses which permission set applies to a crib. A global employee gets Primary. Under
        /// per-site security, EmployeeSiteCache's access type decides: 0 returns false (no access),
        /// 1 gives Primary, and any other value gives Secondary. Every other case ends with Primary
        /// and true.
        /// </summary>
        public bool GetSecurityScope(int Crib, out SecurityScope scope)
        {
            scope = SecurityScope.Primary;
            if (IsGlobalAccess())
            {
                scope = SecurityScope.Primary;   // Access is global
            }
            else if (IsPerSiteSecurity())
            {
                int nCribAccessType = EmployeeSiteCache.GetCribAccessType(Crib);
                if (nCribAccessType == 0) // Has no site or crib access - deny the permission request
                {
                    return false;
                }
                else
                {
                    scope = nCribAccessType == 1 ? SecurityScope.Primary : SecurityScope.Secondary;
                }
            }
            else if (PerCribSecurity)
            {
                scope = IsPrimaryCrib(Crib) ? SecurityScope.Primary : SecurityScope.Secondary;
            }
            // else - Global (no per-crib) - Primary
            return true;
        }

        /// <summary>
        /// True as soon as the function is permitted on any crib in the list. An empty list gives
        /// false.
        /// </summary>
        public bool HasPermission(string functionName, System.Collections.Generic.List<int> cribs)
        {
            foreach (int Crib in cribs)
            {
                if (HasPermission(functionName, Crib))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests one function in the primary or secondary grant bits through FunctionNames. The
        /// deny arrays are not consulted.
        /// </summary>
        public bool HasPermission(string functionName, SecurityScope scope)
        {
            return FunctionNames.HasPermission(scope == SecurityScope.Primary ? this.Permissions : this.SecondaryPermissions, functionName);
        }

        /// <summary>
        /// Uses Secondary only when crib security is on and the crib is not primary. Unlike
        /// HasPermission(string, int), there is no access denial and no fallback to the other
        /// scope.
        /// </summary>
        public bool HasAllPermissions(string functionName, int Crib)
        {
            SecurityScope scope = (PerCribSecurity && !IsPrimaryCrib(Crib)) ?
                SecurityScope.Secondary : SecurityScope.Primary;
            return this.HasAllPermissions(functionName, scope);
        }

        /// <summary>
        /// True only when the function name is known and every child function's bit is set in that
        /// scope's array. An unknown name gives false. A known name with no children gives true,
        /// because the loop never clears the flag.
        /// </summary>
        public bool HasAllPermissions(string functionName, SecurityScope scope)
        {
            FunctionNames.Cache.CacheObj pCache;
            bool bFlag = false;
            if (FunctionNames.GetCache.StringLookupTable.TryGetValue(functionName, out pCache))
            {
                BitArray Perm = scope == SecurityScope.Primary ? this.Permissions : this.SecondaryPermissions;
                bFlag = true;
                foreach (FunctionNames.Cache.CacheObj child in pCache.ChildList)
                {
                    if (Perm[child._ordinal] == false)
                    {
                        bFlag = false;
                        break;
                    }
                }
            }
            return bFlag;
        }

        /// <summary>
        /// Requires every function listed in the report's security list to be granted in primary
        /// scope. A report with no entries is accessible. Secondary permissions are not considered.
        /// </summary>
        public bool HasPermission(Reports report)
        {
            bool bHasAccess = true;
            foreach (ReportSecurity repsec in report.ReportSecurityList)
            {
                int nOrd = FunctionNames.GetCache[repsec.FunctionId];
                if (Permissions[nOrd] == false)
                {
                    bHasAccess = false;
                    break;
                }
            }
            return bHasAccess;
        }

        public string BiometricRegistration
        {
            get
            {
                // Only a null template counts as not registered. An empty array is reported as
                // registered.
                if (this.FingerPrintTemplate != null)
                {
                    return Properties.Resource.BIOMETRICS_REGISTERED;
                }
                else
                {
                    return Properties.Resource.BIOMETRICS_NOT_REGISTERED;
                }
            }
        }

        /// <summary>
        /// Checks vending access in this order. Global employees always pass. Under crib security
        /// with the ATRTransSecurity option, the "Transaction:Issue Items" permission on the crib
        /// decides. Otherwise the crib's site profile decides: per-crib sites need a primary or
        /// assigned crib, other sites need association when site filtering is on and are open when
        /// it is off. An unknown crib or a missing profile gives false.
        /// </summary>
        public bool HasVendingAccess(int nCrib)
        {
            bool hasAccess = false;
            if (IsGlobalAccess())
            {
                hasAccess = true;
            }
            else if (PerCribSecurity && GlobalSettingsCache.Get("Options", "ATRTransSecurity", false))
            {
                if (HasPermission("Transaction:Issue Items", nCrib))
                {
                    hasAccess = true;
                }
            }
            else
            {
                Crib c = Crib.GetCachedCrib(nCrib);
                if (c != null)
                {
                    SiteProfile sp = c.SiteProfile;
                    if (sp != null)
                    {
                        if (sp.SiteCribAccessOption == (byte)CribAccessOption.PerCribAccess)
                        {
                            if (PerCribSecurity)
                            {
                                hasAccess = IsPrimaryCrib(nCrib);
                            }
                            else if (IsAssignedCrib(nCrib))
                            {
                                hasAccess = true;
                            }
                        }
                        else if (GlobalSettingsCache.EnableSiteFiltering)
                        {
                            hasAccess = IsAssociatedSite(nCrib);
                        }
                        else
                        {
                            hasAccess = true;
                        }
                    }
                }
            }
            return hasAccess;
        }
        #endregion // RelatedObjectAccess
            
        #region CraftCode

        ///<summary>
        ///This is a transaction list using the CSLA bindable collections.
        ///</summary>
        ///<remarks>
        ///This is a read-only list containing <see cref="TRANS"/> items,
        ///which are filtered to include only items of the current <see cref="EMPLOYEE"/>.
        ///Useable in the WPF UI.
        ///</remarks>
        [Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        public WORMapperReadOnlyListBase<TRANS> TransactionList
        {
            get
            {
                // Loaded on first read with every TRANS row where the employee is either EMPLOYEE
                // or ISSUEDTO, then stored in the managed property. Later reads reuse that list
                // without querying again.
                WORMapperReadOnlyListBase<TRANS> result = ReadProperty(TransactionListProperty);

                if (result == null)
                {
                    result = WORMapperBusinessBase<TRANS>.GetReadOnlyList("EMPLOYEE={0} OR ISSUEDTO={1}", string.Empty, Id, Id);
                    LoadProperty(TransactionListProperty, result);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the first EmployeeCraft row with the code, including rows flagged
        /// DeferredDelete, so AddCraftCode can revive them.
        /// </summary>
        protected EmployeeCraft FindCraftCode(CraftCode g)
        {
            foreach (EmployeeCraft rm in EmployeeCraftList)
            {
                if (rm.CraftCode == g.CraftCodeMember)
                {
                    return rm;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a new row or revives a flagged one. A live row is left untouched, so the code is
        /// never listed twice.
        /// </summary>
        public void AddCraftCode(CraftCode g)
        {
            EmployeeCraft rm = null;

            if ((rm = FindCraftCode(g)) == null)
            {
                rm = EmployeeCraftList.AddNew();
                rm.EmployeeID = Id;
                rm.CraftCode = g.CraftCodeMember;
            }
            else
            {
                if (rm.DeferredDelete)
                {
                    rm.DeferredDelete = false;
                }
            }
        }

        /// <summary>
        /// Flags the row for deletion on save. A missing code is ignored.
        /// </summary>
        public void RemoveCraftCode(CraftCode g)
        {
            EmployeeCraft rm = FindCraftCode(g);

            if (rm != null)
            {
                rm.DeferredDelete = true;
            }
        }
        #endregion // CraftCode

        #region Cribs

        /// <summary>
        /// Matches on crib number and returns rows flagged DeferredDelete too.
        /// </summary>
        protected EmployeeCrib FindCrib(Int16 nCrib)
        {
            foreach (EmployeeCrib rm in EmployeeCribList)
            {
                if (rm.Crib == nCrib)
                {
                    return rm;
                }
            }
            return null;
        }

        protected EmployeeCrib FindCrib(Crib g)
        {
            return FindCrib(g.CribMember);
        }

        /// <summary>
        /// A new row is added without setting CribAccessOption. An existing row is revived and
        /// forced to PerCribAccess, which IsAssignedCrib requires.
        /// </summary>
        public void AddCrib(Int16 nCrib)
        {
            EmployeeCrib rm;
            if ((rm = FindCrib(nCrib)) == null)
            {
                rm = EmployeeCribList.AddNew();
                rm.EmployeeID = Id;
                rm.Crib = nCrib;
            }
            else
            {
                if (rm.DeferredDelete)
                {
                    rm.DeferredDelete = false;
                }
                rm.CribAccessOption = (byte)CribAccessOption.PerCribAccess;
            }
        }

        public void AddCrib(Crib g)
        {
            AddCrib(g.CribMember);
        }

        /// <summary>
        /// Flags the crib row for deletion. An unknown crib is ignored.
        /// </summary>
        public void RemoveCrib(Int16 nCrib)
        {
            EmployeeCrib rm = FindCrib(nCrib);

            if (rm != null)
            {
                rm.DeferredDelete = true;
            }
        }

        public void RemoveCrib(Crib g)
        {
            RemoveCrib(g.CribMember);
        }

        /// <summary>
        /// Joins the live crib numbers with commas in list order. Example: cribs 3, 7 (flagged) and
        /// 9 give "3,9". With no live cribs the result is an empty string. The counter advances
        /// only for live rows, so the first number written has no leading comma.
        /// </summary>
        public string GetCribCSVList()
        {
            System.Text.StringBuilder sbCribs = new System.Text.StringBuilder();
            int i = 0;
            foreach (EmployeeCrib rm in EmployeeCribList)
            {
                if (!rm.DeferredDelete)
                {
                    if (i++ > 0)
                    {
                        sbCribs.Append(',');
                    }
                    sbCribs.Append(rm.Crib);
                }
            }
            return sbCribs.ToString();
        }
        #endregion // Cribs

        #region Buyer Groups

        /// <summary>
        /// Returns the first row with the buyer group id, including rows pending deletion.
        /// </summary>
        protected EmployeeBuyerGroup FindBuyerGroup(BuyerGroup g)
        {
            foreach (EmployeeBuyerGroup ebg in EmployeeBuyerGroupList)
            {
                if (ebg.BuyerGroupID == g.BuyerGroupID)
                {
                    return ebg;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the group or revives its flagged row. A live row is left as it is.
        /// </summary>
        public void AddBuyerGroup(BuyerGroup g)
        {
            EmployeeBuyerGroup rm;

            if ((rm = FindBuyerGroup(g)) == null)
            {
                rm = EmployeeBuyerGroupList.AddNew();
                rm.EmployeeID = Id;
                rm.BuyerGroupID = g.BuyerGroupID;
            }
            else
            {
                if (rm.DeferredDelete)
                {
                    rm.DeferredDelete = false;
                }
            }
        }

        /// <summary>
        /// Flags the row for deletion. A missing group is ignored.
        /// </summary>
        public void RemoveBuyerGroup(BuyerGroup g)
        {
            EmployeeBuyerGroup rm = FindBuyerGroup(g);

            if (rm != null)
            {
                rm.DeferredDelete = true;
            }
        }
        #endregion

        #region IUserValuePrefix Members
        [Browsable(false)]
        public string UserValuePrefix
        {
            // Employee user values carry no prefix, so this always returns an empty string.
            get { return string.Empty; }
        }
        #endregion

        #region IRedFlagTotals Members

        /// <summary>
        /// Adds the cost to the week, month and year totals, treating a null total as 0, then saves
        /// through Update in the caller's transaction. Example: WeekToDate null and cost 12.50
        /// gives 12.50. A negative cost lowers the totals, because no check is made.
        /// </summary>
        public void UpdateTotals(TransactionContext context, decimal totalCost)
        {
            this.WeekToDate = this.WeekToDate.GetValueOrDefault(0) + totalCost;
            this.MonthToDate = this.MonthToDate.GetValueOrDefault(0) + totalCost;
            this.YearToDate = this.YearToDate.GetValueOrDefault(0) + totalCost;
            this.Update(context);
        }

        #endregion

        #region Current values
        /// <summary>
        /// Replaceable static source of the current user's id, shared process-wide.
        /// GetCurrentUserId invokes it directly, so it must not be set to null.
        /// </summary>
        public static Func<string> CurrentUserIDProvider
        {
            get { return _UserIDProvider; }
            set { _UserIDProvider = value; }
        }

        public static string GetCurrentUserId()
        {
            return _UserIDProvider();
        }
        /// <summary>
        /// For an authenticated principal that is not an AdminPrincipal, returns IEmployeeID.UserID
        /// when the identity implements it, and the identity Name otherwise. Unauthenticated users
        /// and admin principals get an empty string.
        /// </summary>
        private static Func<string> _UserIDProvider = () =>
        {
            System.Security.Principal.IPrincipal principal = Csla.ApplicationContext.User;

            if ((principal != null) && principal.Identity.IsAuthenticated && !(principal is AdminPrincipal))
            {
                IEmployeeID i = principal.Identity as IEmployeeID;
                if (i != null)
                {
                    return i.UserID;
                }
                else
                {
                    // Fall back on authenticated windows user name
                    return principal.Identity.Name;
                }
            }
            return String.Empty;
        };


        /// <summary>
        /// Replaceable static source of the current user's display name. GetCurrentUserName invokes
        /// it directly, so it must not be null.
        /// </summary>
        public static Func<string> CurrentUserNameProvider
        {
            get { return _UserNameProvider; }
            set { _UserNameProvider = value; }
        }

        public static string GetCurrentUserName()
        {
            return _UserNameProvider();
        }
        /// <summary>
        /// Returns a name only for authenticated identities that implement IEmployeeID. Other
        /// identities, such as plain Windows ones, yield an empty string, unlike the id provider,
        /// which falls back to Name. AdminPrincipal is not excluded here.
        /// </summary>
        private static Func<string> _UserNameProvider = () =>
        {
            string userName = string.Empty;
            System.Security.Principal.IPrincipal principal = Csla.ApplicationContext.User;

            if ((principal != null) && principal.Identity.IsAuthenticated)
            {
                if (principal.Identity is IEmployeeID)
                {
                    userName = principal.Identity.Name;
                }
            }
            return userName;
        };


        /// <summary>
        /// Id used for audit stamping. It defaults to GetCurrentUserId, so replacing
        /// CurrentUserIDProvider also changes audit ids until this provider is replaced as well.
        /// </summary>
        public static Func<string> AuditUserIDProvider
        {
            get { return _AuditUserIDProvider; }
            set { _AuditUserIDProvider = value; }
        }

        public static string GetAuditUserId()
        {
            return _AuditUserIDProvider();
        }
        private static Func<string> _AuditUserIDProvider = () =>
        {
            return GetCurrentUserId();
        };
        #endregion

        #region Security History

        [Browsable(false)]
        public WORMapperReadOnlyListBase<VSecAuditHistory> SecurityHistory
        {
            get
            {
                // Loaded once, by this employee's id, the first time the field is absent. Later
                // reads reuse the loaded list.
                if (!FieldManager.FieldExists(SecurityHistoryProperty))
                {
                    LoadProperty(SecurityHistoryProperty, WORMapperBusinessBase<VSecAuditHistory>.GetReadOnlyList("EMPLOYEEID={0}", string.Empty, Id));
                }
                return GetProperty(SecurityHistoryProperty);
            }
        }
        #endregion

        #region Business Logic
        /// <summary>
        /// Called from the Id setter after the change is recorded, so that child rows' foreign keys
        /// follow the new id.
        /// </summary>
        private void OnIDChanged()
        {
            UpdateChildForeignKeys();
        }

        /// <summary>
        /// Registers the rule through the base overload, then records the columns to exclude when
        /// merging. The callers below pass them semicolon-joined, as in "SecurityGrpId;ScopeType".
        /// </summary>
        protected static ReferentialIntegrityRule IMPLEMENT_RELATEDTABLEEX(string ForeignTable, string PropertyName, IntegrityRule Flags, string mergeExcludeColumns)
        {
            ReferentialIntegrityRule rule = IMPLEMENT_RELATEDTABLEEX(ForeignTable, PropertyName, Flags);
            rule.SetMergeExclusionColumns(mergeExcludeColumns);
            return rule;
        }
        
        /// <summary>
        /// Declares, for each table that refers to an employee, which column holds the employee key
        /// and which IntegrityRule flags apply to it. Some tables are listed more than once, one
        /// entry per employee column.
        /// </summary>
        private static void AddClassReferentialIntegrityRules()
        {
            IMPLEMENT_RELATEDTABLEEX("Trans", "employee", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("Trans", "IssuedTo", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("CheckOut", "Employee", IntegrityRule.SqlCascade);
            IMPLEMENT_RELATEDTABLEEX("Transfers", "OrderingEmployee", IntegrityRule.SqlCascade);
            IMPLEMENT_RELATEDTABLEEX("EmployeeCraft", "EmployeeID", IntegrityRule.Cascade | IntegrityRule.UseBackendName);

            IMPLEMENT_RELATEDTABLEEX("WO", "CreatedByEmployee", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("WO", "AssignedToEmployee", IntegrityRule.SqlSetField | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("SerialStatusHistory", "EmployeeId", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("RunUnitsHistory", "RunUnitsEmployeeID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("WOStatusHistory", "WOEmployeeID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("WOLabor", "WOLaborEmployeeID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("WODef", "WODefOwner", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("ItemSerial", "SerialIdEmployee", IntegrityRule.SqlCascade);
            IMPLEMENT_RELATEDTABLEEX("SiteProfile", "SiteBuyerID", IntegrityRule.SqlCascade);
            IMPLEMENT_RELATEDTABLEEX("Reservation", "ApprovedByEmployee", IntegrityRule.SqlSetField | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("Reservation", "ReservedForEmployee", IntegrityRule.SqlCascade);
            IMPLEMENT_RELATEDTABLEEX("Reservation", "CreatedByEmployee", IntegrityRule.SqlSetField | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("EmployeeCrib", "EmployeeID", IntegrityRule.Cascade | IntegrityRule.UseBackendName | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("PO", "PORequestorID", IntegrityRule.SqlSetField | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("PO", "POApproverID", IntegrityRule.SqlSetField | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("EventLog", "EventLogUserID", IntegrityRule.SqlSetField);

            // Link rows for security groups are merged on delete or rename with SecurityGrpId and
            // ScopeType excluded from merging, which are the same keys FindSecurityGroup matches
            // on.
            IMPLEMENT_RELATEDTABLEEX("EmployeeSecurity", "EmployeeID",
                IntegrityRule.Cascade | IntegrityRule.UseBackendName,
                "SecurityGrpId;ScopeType");

            // Extended-permission rows exclude FunctionId and ScopeType from merging, matching the
            // keys AddExtPermission uses to find a row.
            IMPLEMENT_RELATEDTABLEEX("EmployeeSecurityExt", "EmployeeID",
                IntegrityRule.Cascade | IntegrityRule.UseBackendName,
                "FunctionId;ScopeType");

            IMPLEMENT_RELATEDTABLEEX("TransDetail", "TransDetailEmployeeID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("SerialStatusHistory", "SerialIdEmployee", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("EmployeeBuyerGroup", "EmployeeID",
                IntegrityRule.Cascade | IntegrityRule.UseBackendName | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("NamedSearch", "EmployeeID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("RFID", "EmployeeID", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("TableAuditHistory", "AuditUID", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("LoginHistory", "EmployeeID", IntegrityRule.Cascade);
            IMPLEMENT_RELATEDTABLEEX("SecAuditHistory", "EmployeeID", IntegrityRule.Cascade);
            IMPLEMENT_RELATEDTABLEEX("SecAuditHistory", "SecAuditUID", IntegrityRule.SqlRestrict);

            IMPLEMENT_RELATEDTABLEEX("PO", "POBuyerID", IntegrityRule.SqlRestrict);

            IMPLEMENT_RELATEDTABLEEX("ReservationHistory", "ReservationEmployeeId", IntegrityRule.SqlRestrict);

            IMPLEMENT_RELATEDTABLEEX("RFIDCountSession", "EmployeeID", IntegrityRule.SqlRestrict);

            // The property string holds the key column, then a newline and an extra condition.
            // TableType=1 matches LinkedTableType, so only linked-file rows of this record type
            // are tied to the employee.
            IMPLEMENT_RELATEDTABLEEX("LinkedFiles", "KeyName\nTableType=1",
                IntegrityRule.Cascade | IntegrityRule.DisableDefaultConstraint);

            // Self-reference: other employees' Supervisor column points at this employee's id.
            IMPLEMENT_RELATEDTABLEEX("EMPLOYEE", "Supervisor",
                IntegrityRule.SqlCascade | (IntegrityRule)0x4000);
            IMPLEMENT_RELATEDTABLEEX("BinaryImage", "EmployeeID", IntegrityRule.Cascade);
            IMPLEMENT_RELATEDTABLEEX("PO", "POCreatedByID", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("RecoveryBill", "RecBillApprovedByID", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("RecoveryBill", "RecBillCreatedByID", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("RecoveryBill", "RecBillInvoicedByID", IntegrityRule.SqlRestrict);

            // User table relations
            UserTableInfo.AppendRefIntRules(typeof(EMPLOYEE));

            // Uses the same newline-separated form as the LinkedFiles rule, limiting the rule to
            // rows with FromIDType 7.
            IMPLEMENT_RELATEDTABLEEX("UserXRef", "FromID\nFromIDType=7",
                IntegrityRule.Cascade | IntegrityRule.DisableDefaultConstraint
                );

            IMPLEMENT_RELATEDTABLEEX("Request", "ReqCreatedByID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("Request", "ReqRequestorID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("Request", "ReqApproverID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("Request", "ReqResearcherID", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("Request", "ReqAssignedToID", IntegrityRule.SqlRestrict);


            IMPLEMENT_RELATEDTABLEEX("RequestRemarkHistory", "ReqRemEmployeeID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("RequestStatusHistory", "ReqStatEmployeeID", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("RequestStatusHistory", "ReqStatAssignedToID", IntegrityRule.SqlRestrict);
            IMPLEMENT_RELATEDTABLEEX("EmployeeSite", "EmployeeID", IntegrityRule.Cascade | IntegrityRule.UseBackendName | IntegrityRule.DisableDefaultConstraint);
            IMPLEMENT_RELATEDTABLEEX("ItemInventory", "EmployeeNumber", IntegrityRule.SqlSetField);
            IMPLEMENT_RELATEDTABLEEX("ToolBag", "EmployeeID", IntegrityRule.Cascade);
        }

        protected override void AddReferentialIntegrityRules()
        {
            // Called by the base class when it needs this type's rules. It delegates to the static
            // list above.
            AddClassReferentialIntegrityRules();
        }

        /// <summary>
        /// For each audited table whose schema category is known, and that is in EMPLOYEE's schema
        /// (CNS tables only when the CNS Enable setting is on), registers rules on its add and
        /// update user columns. For example, table "PO" yields PO_AddUID and PO_UpdateUID. Tables
        /// with an unknown category are skipped.
        /// </summary>
        internal static void AddAuditReferentialIntegrityRules(System.Collections.Generic.IList<TableAudit> list)
        {
            foreach (TableAudit item in list)
            {
                SchemaCategory schemaCategory;
                if (Util.DatabaseSettingsInitializer.GetSchemaCategory(item.TableName, out schemaCategory))
                {
                    if (schemaCategory != SchemaCategory.CNS
                        || GlobalSettingsCache.Get("CNS", "Enable", false))
                    {
                        if (Util.DatabaseSettingsInitializer.InSameSchema(RetrieveBase<EMPLOYEE>.GetSchemaCategory(), schemaCategory))
                        {
                            string sForeignTable = item.TableName;
                            string sProp = (sForeignTable + "_AddUID");
                            IMPLEMENT_RELATEDTABLEEX(sForeignTable, sProp, IntegrityRule.SqlRestrict | (IntegrityRule)0x30000);
                            sProp = (sForeignTable + "_UpdateUID");
                            IMPLEMENT_RELATEDTABLEEX(sForeignTable, sProp, IntegrityRule.SqlRestrict | (IntegrityRule)0x30000);
                        }
                    }
                }
            }
        }

        protected override void DeleteReference(TransactionContext context, ReferentialIntegrityRule rule)
        {
            // Before the ToolBag rule is handled, deletes TOOLBAGDETAIL rows that belong to this
            // employee's tool bags, because those rows refer to the bag rather than to the
            // employee.
            if (rule.ForeignType == typeof(ToolBag))
            {
                context.ExecuteCommand("DELETE FROM TOOLBAGDETAIL WHERE EXISTS (SELECT * FROM TOOLBAG WHERE TOOLBAGDETAIL.TOOLBAGNO = TOOLBAG.TOOLBAGNO AND EMPLOYEEID={0})",
                    Id);
            }
            base.DeleteReference(context, rule);
        }

        /// <summary>
        /// Three states: -1 means the setting has not been read, 0 means no resolver is configured,
        /// and 1 means one is configured. It is volatile, so each read fetches the current value
        /// written by other threads.
        /// </summary>
        private static volatile int _fCustomResolver = -1;
        /// <summary>
        /// The first read loads the setting. Concurrent first reads may each load it, but they
        /// store the same value.
        /// </summary>
        public static string CustomResolver
        {
            get
            {

                if (_fCustomResolver == -1)
                {
                    _strCustomResolver = GlobalSettingsCache.Get(
                        "Advanced",
                        "CustomBadgeResolverSP", string.Empty);
                    // An empty or missing setting gives 0, which lets the resolvers below fall
                    // back to plain ID and badge lookup.
                    _fCustomResolver = string.IsNullOrEmpty(_strCustomResolver) ? 0 : 1;
                }
                return _strCustomResolver;
            }
        }

        /// <summary>
        /// Data-portal command that runs the configured stored procedure with the input id and one
        /// output string parameter. The result is the trimmed output, and it stays unset when the
        /// output is null.
        /// </summary>
        [Serializable()]
        private class CustomResolveEmployeeCommand : CommandWithArg<string, CustomResolveEmployeeCommand, string>
        {
            protected override void DataPortal_Execute()
            {
                // Guards direct use of the command. CustomResolveEmployee only executes it when a
                // resolver name is set.
                if (string.IsNullOrEmpty(EMPLOYEE.CustomResolver))
                {
                    throw new InvalidOperationException("No custom resolver provided");
                }
                SelectProcedure sp = new SelectProcedure((Type)null, EMPLOYEE.CustomResolver);
                sp.AddAnonymousParameter(_arg, ParameterDirection.Input);
                sp.AddAnonymousParameter(string.Empty, ParameterDirection.Output);

                TransactionContext.GetTransactionContext(EMPLOYEE.DatabaseKey).ExecuteProcedure(sp);
                if (sp.ParameterValue(1) != null)
                {
                    _result = sp.ParameterValue(1).ToString().Trim();
                }
            }
        }

        private static bool CustomResolveEmployee(string szID, out string resolved)
        {
            // Reading CustomResolver makes sure _strCustomResolver has been loaded before it is
            // tested on the next line.
            string custom = CustomResolver;
            resolved = string.Empty;
            // Returns true with the resolved text only when a resolver is configured and returns a
            // non-empty value. In every other case it returns false with an empty resolved.
            if (!string.IsNullOrEmpty(_strCustomResolver))
            {
                string result = CustomResolveEmployeeCommand.Execute(szID);
                if (!string.IsNullOrEmpty(result))
                {
                    resolved = result;
                    return true;
                }
            }
            return false;
        }

        public static bool ResolveEmployee(out EMPLOYEE r, string szID)
        {
            // Forwards with no extra filter.
            return ResolveEmployee(out r, szID, null);
        }

        /// <summary>
        /// Resolves an id or badge to an employee. A configured custom resolver is tried first, and
        /// if it fails the result is false. Otherwise the lookup is by ID, then by badge number
        /// when no resolver is configured. An empty szID gives null and false.
        /// </summary>
        public static bool ResolveEmployee(out EMPLOYEE r, string szID, SQLFilterBuilder szFilter)
        {
            if (!String.IsNullOrEmpty(szID))
            {
                string resolved;
                if (CustomResolveEmployee(szID, out resolved))
                {
                    szID = resolved;
                }
                else if (_fCustomResolver == 1)
                {
                    // The custom resolver failed
                    r = null;
                    return false;
                }
                SQLFilterBuilder f = new SQLFilterBuilder();
                // Because an ID may not be unique, the first row ordered by ID is taken and then
                // checked against szID below.
                f.AppendFormat("EMPLOYEE.ID={0}", szID); // ID can be non-unique
                if (szFilter != null)
                {
                    f.AppendWhereSQL("AND", szFilter);
                }
                // On the Oracle provider the comparison is case-sensitive; on other providers case
                // is ignored.
                bool bCaseSensitive = DatabaseHelper.GetProvider(EMPLOYEE.DatabaseKey).IsOracleProvider;

                r = EMPLOYEE.GetFirst(f.GetFilterString(), "ID", f.Parameters);
                // Example: szID "ab" against a row with Id "AB" matches on non-Oracle providers
                // but not on Oracle.
                bool match = r != null && String.Equals(r.Id, szID, bCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
                // After a successful custom resolution (_fCustomResolver is 1), only the ID lookup
                // is tried and the badge fallback is skipped.
                if (!match && _fCustomResolver != 1)
                {
                    f.Clear();
                    f.AppendFormat("EMPLOYEE.BADGENUMBER={0}", szID); // Search badge number
                    if (szFilter != null)
                    {
                        f.AppendWhereSQL("AND", szFilter);
                    }
                    r = EMPLOYEE.GetFirst(f.GetFilterString(), "ID", f.Parameters);
                    match = r != null && String.Equals(r.BadgeNumber, szID, bCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
                }
                return match;
            }
            else
            {
                r = null;
                return false;
            }
        }

        // Search Site and its parent for matching records. The priority of search fieldName: Badge Number, Local ID and Global ID.
        public static bool ResolveMGateEmployee(out EMPLOYEE emp, string barcode, string SiteID)
        {
            // emp is assigned before any return, so every path leaves it defined. An empty barcode
            // returns false at once.
            emp = null;
            if (String.IsNullOrEmpty(barcode))
            {
                return false;
            }
            string resolved;
            // As in ResolveEmployee, a configured resolver that returns nothing ends the search.
            if (CustomResolveEmployee(barcode, out resolved))
            {
                barcode = resolved;
            }
            else if (_fCustomResolver == 1)
            {
                // The custom resolver failed
                emp = null;
                return false;
            }
            List<string> SearchFieldnames = new List<string>();
            SearchFieldnames.Add("EMPLOYEE.BADGENUMBER={0}");
            SearchFieldnames.Add("EMPLOYEE.EMPLOYEELOCALID={0}");
            SearchFieldnames.Add("EMPLOYEE.ID={0}");
            List<string> SearchSite = new List<string>();
            // With site filtering and a site id, matches are limited to that site and its parent,
            // if it has one. Otherwise every site is searched.
            if (GlobalSettingsCache.EnableSiteFiltering && !string.IsNullOrEmpty(SiteID))
            {
                SearchSite.Add(SiteID);
                SiteProfile sp = SiteProfile.Get(SiteID);
                if (sp != null && !String.IsNullOrEmpty(sp.ParentSiteID))
                {
                    SearchSite.Add(sp.ParentSiteID);
                }
            }

            // Fields are tried in list order and the first row found wins. Unlike ResolveEmployee,
            // the returned row is not compared again against the barcode.
            foreach (string fieldName in SearchFieldnames)
            {
                SQLFilterBuilder f = new SQLFilterBuilder();
                f.AppendFormat(fieldName, barcode);
                if (SearchSite.Count > 0)
                {
                    f.Append(" AND EMPLOYEE.EMPLOYEESITEID IN (");
                    foreach (string s in SearchSite)
                    {
                        f.AppendFormat("{0},", s);
                    }
                    // Removes the trailing comma left by the loop, so "IN (x,y," becomes "IN
                    // (x,y)".
                    f.Remove(f.Length - 1, 1);
                    f.Append(')');
                }
                emp = WORMapperBusinessBase<EMPLOYEE>.GetFirst(f.GetFilterString(), "ID", f.Parameters);
                if (emp != null)
                {
                    break;
                }
            }
            return emp != null;
        }

        public bool HasAllPermissions(EMPLOYEE target)
        {
            // Determine if the logged in employee has the specified access.
            // If the logged in employee's permission set is a superset of the
            // specified employee's, access is allowed.
            // The Employees are cross-compared for Primary/Secondary access correctness.
            bool bCribSecurity = PerCribSecurity;
            // Misc:Security is a shortcut. A non-global employee under crib security needs it in
            // secondary scope; everyone else needs it in primary scope.
            if (bCribSecurity && !IsGlobalAccess())
            {
                if (HasPermission("Misc:Security", SecurityScope.Secondary))
                {
                    return true; // even if global, security always has full access when Per-Site is checked
                }
            }
            else
            {
                if (HasPermission("Misc:Security", SecurityScope.Primary))
                {
                    return true;
                }
            }

            // For a non-global employee under crib security, the candidate set is the union of
            // primary and secondary bits. It is built on a new BitArray because BitArray.Or
            // changes its receiver, which would otherwise alter the cached Permissions.
            BitArray r = this.Permissions;
            if (bCribSecurity && !IsGlobalAccess())
            {
                r = new BitArray(r).Or(this.SecondaryPermissions);
            }
            // First check: this employee's bits must cover the target's primary bits.
            bool bResult = HasAllPermissions(r, target.Permissions);
            // A global employee with secondary permissions is allowed to manipulate the Primary employee security
            if (bResult && bCribSecurity && !target.IsGlobalAccess())
            {
                // When a global account has no secondary access
                // promote the required level to Primary
                bResult = HasAllPermissions(IsGlobalAccess() ? this.Permissions : this.SecondaryPermissions, target.SecondaryPermissions);
            }
            // Under crib security with a non-global target, the target's secondary bits must also
            // be covered, by this employee's primary bits if global and by its secondary bits
            // otherwise.
            return bResult;
        }

        /// <summary>
        /// Do the candidate permission's share the same or greater permissions as the target bitarray?
        /// </summary>
        /// <returns>true if the permission set is a super set of the target</returns>
        private static bool HasAllPermissions(System.Collections.BitArray candidate, System.Collections.BitArray target)
        {
            // Arrays of different lengths never count as a superset and give false. Example:
            // candidate 1010 and target 1000 give true; candidate 1010 and target 0001 give false.
            if (candidate.Count == target.Count)
            {
                for (int i = 0; i < candidate.Count; i++)
                {
                    if (target[i] == true && candidate[i] == false)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True at the first set bit. An empty array gives false.
        /// </summary>
        public static bool AnyPermissionSet(System.Collections.BitArray Permissions)
        {
            foreach (bool b in Permissions)
            {
                if (b)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks at primary bits and then, under crib security, at secondary bits. It does not
        /// depend on any crib, so it only says whether some access exists anywhere.
        /// </summary>
        public bool HasAnyAccess()
        {
            bool bHas = false;

            if (AnyPermissionSet(this.Permissions))
            {
                bHas = true;
            }

            // If this is a per-crib employee and they have no permission on their primary crib - search crib permissions
            if (bHas == false && PerCribSecurity && AnyPermissionSet(this.SecondaryPermissions))
            {
                bHas = true;
            }
            return bHas;
        }

        [Browsable(false)]
        public string AccessCodeFilter
        {
            // Builds an SQL OR-list of the item access codes this employee may use. '-' and NULL
            // are always allowed. Single quotes in codes are doubled.
            get
            {
                StringBuilder sbFilter = new StringBuilder();
                if (GlobalSettingsCache.UseExtendedItemAccessCodes)
                {
                    sbFilter.Append("AccessCodeEx = '-' or AccessCodeEx IS NULL");
                    if (_accessCodeEx != null)
                    {
                        // The first and last pieces after splitting are skipped; they are empty
                        // for a value wrapped in commas, the form CanAccessItem searches for.
                        // Example: ",A,B," splits into "", "A", "B", "" and adds A and B.
                        string[] accessCodes = _accessCodeEx.Split(',');
                        for (int iCodes = 1; iCodes < accessCodes.Length - 1; iCodes++)
                        {
                            sbFilter.Append(" or AccessCodeEx = '");
                            sbFilter.Append(accessCodes[iCodes].Replace("'", "''"));
                            sbFilter.Append("'");
                        }
                    }
                }
                else
                {
                    sbFilter.Append("AccessCode = '-' or AccessCode IS NULL");

                    if (_accessCode != null)
                    {
                        // In the legacy form, each character of AccessCode is one code. Example:
                        // "AB" adds AccessCode = 'A' and AccessCode = 'B'.
                        foreach (char code in _accessCode)
                        {
                            sbFilter.Append(" or AccessCode = '");
                            sbFilter.Append(code.ToString().Replace("'", "''"));
                            sbFilter.Append("'");
                        }
                    }
                }
                return sbFilter.ToString();
            }
        }

        /// <summary>
        /// A null or empty item code, or one starting with '-', is always accessible. Otherwise the
        /// employee's codes must contain it.
        /// </summary>
        public bool CanAccessItem(string code)
        {
            if (GlobalSettingsCache.UseExtendedItemAccessCodes)
            {
                if (!string.IsNullOrEmpty(code) && code[0] != '-')
                {
                    // Extended codes need the exact comma-wrapped code, so ",A," does not match
                    // item code "AB".
                    if (string.IsNullOrEmpty(AccessCodeEx) || AccessCodeEx.IndexOf("," + code + ",") < 0)
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(code) && code[0] != '-')
                {
                    // Legacy codes compare only the item code's first character. Example:
                    // AccessCode "AB" with item code "BX" is allowed because 'B' is present.
                    if (string.IsNullOrEmpty(AccessCode) || AccessCode.IndexOf(code[0]) < 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds "fieldName IN (...)" over the cribs of the site. Under crib security, only cribs
        /// that have an EmployeeCrib row are kept; FindCrib also matches rows flagged
        /// DeferredDelete.
        /// </summary>
        public SQLFilterBuilder GetCribFilter(string siteID, string fieldName)
        {
            System.Collections.IList cribs = Crib.GetList("SITEID={0}", string.Empty, siteID);
            if (PerCribSecurity)
            {
                List<Crib> accessibleCribs = new List<Crib>();
                foreach (Crib crib in cribs)
                {
                    if (this.FindCrib(crib.CribMember) != null)
                    {
                        accessibleCribs.Add(crib);
                    }
                }
                cribs = accessibleCribs;
            }
            else
            {
                cribs = Crib.GetList("SITEID={0}", string.Empty, siteID);
            }
            SQLFilterBuilder cribFilter = new SQLFilterBuilder();
            cribFilter.Append(fieldName);
            cribFilter.Append(" IN (");
            // With no cribs the list becomes "IN (NULL)", which matches no row.
            if (cribs.Count < 1)
            {
                cribFilter.Append("NULL");
            }
            foreach (Crib crb in cribs)
            {
                cribFilter.AppendFormat("{0},", crb.CribMember);
            }
            // Removes the trailing comma left by the loop. After the NULL case, the last character
            // is not a comma and nothing is removed.
            if (cribFilter[cribFilter.Length - 1] == ',')
            {
                cribFilter.Remove(cribFilter.Length - 1, 1);
            }
            cribFilter.Append(')');
            return cribFilter;
        }

        /// <summary>
        /// Under crib security, a global employee gets no filter and a non-global one gets the
        /// sites in VEMPLOYEESITECRIB, limited to SITEACCESSOPTION 1 when it has no secondary
        /// permissions. Without crib security, global employees or those without site filtering get
        /// every cached site at once. The rest get their own site and its child sites. The
        /// employee's site-group sites are then added.
        /// </summary>
        public System.Collections.Generic.IList<SiteProfile> GetSiteProfileList()
        {
            List<SiteProfile> results = new List<SiteProfile>();
            if (PerCribSecurity)
            {
                // Add any site we can access
                SQLFilterBuilder f = new SQLFilterBuilder();
                if (!IsGlobalAccess())
                {
                    f.AppendFormat("EXISTS (SELECT * FROM VEMPLOYEESITECRIB WHERE EMPLOYEEID={0} AND VEMPLOYEESITECRIB.SITEID=SITEPROFILE.SITEID", Id);
                    if (!HasAnySecondaryPermissions())
                    {
                        f.AppendFormat(" AND SITEACCESSOPTION={0}", (byte)1);
                    }
                    f.Append(')');
                }
                results.AddRange(WORMapperBusinessBase<SiteProfile>.GetReadOnlyList(f.GetFilterString(), "SITEID", f.Parameters));
            }
            else
            {
                // Employee is not PerCrib restricted so if the the sites are enabled find any associated site
                if (IsGlobalAccess() || !GlobalSettingsCache.EnableSiteFiltering)
                {
                    results.AddRange(SiteProfile.SiteProfileCache.GetList());
                    return results;
                }
                foreach (SiteProfile sp in SiteProfile.SiteProfileCache.GetList())
                {
                    if (String.Equals(EmployeeSiteID, sp.SiteID) || String.Equals(EmployeeSiteID, sp.ParentSiteID))
                    {
                        results.Add(sp);
                    }
                }
            }
            // Skipped by the early return above, so site-group sites are added only on the
            // crib-security path and the site-filtered path.
            if (!string.IsNullOrEmpty(EmployeeSiteID))
            {
                // Ensure the sites of the employee's site group are included too
                SiteProfile sp = SiteProfile.SiteProfileCache.ReadCache(EmployeeSiteID);
                if (sp != null && !string.IsNullOrEmpty(sp.SiteGroupID))
                {
                    // Find all others in this group too
                    WORMapperReadOnlyListBase<SiteProfile> groupSites = WORMapperBusinessBase<SiteProfile>.GetReadOnlyList("SITEGROUPID={0} AND SITEID<>{1}", string.Empty, sp.SiteGroupID, EmployeeSiteID);
                    foreach (SiteProfile gsp in groupSites)
                    {
                        if (!results.Contains(gsp))
                        {
                            results.Add(gsp);
                        }
                    }
                    // Sorted by SiteID only when group sites were added, because the appended rows
                    // otherwise break the query or cache order.
                    if (groupSites.Count > 0)
                    {
                        // We can't rely on record order now
                        results.Sort(delegate(SiteProfile x, SiteProfile y) { return x.SiteID.CompareTo(y.SiteID); });
                    }
                }
            }
            return results;
        }
		#endregion

		#region Related To CHECKOUT

		[Browsable(false)]
		public int OverduePartCount
		{
			get
			{
				// Counts CHECKOUT rows for this employee whose due date is before the current
				// time. The query runs on every read.
				return WORMapperBusinessBase<CHECKOUT>.Count("EMPLOYEE = {0} AND DATEDUE < {1}",
					_id, DateTimeHelper.CurrentTime);
			}
		}
		#endregion

        #region Additional
        public string GetDefaultUserFieldFromIndex(int index)
        {
            // Maps a 0-based index to User1 through User6. Example: 2 returns User3. Any other
            // index returns an empty string.
            switch (index)
            {
                case 0: return this.User1;
                case 1: return this.User2;
                case 2: return this.User3;
                case 3: return this.User4;
                case 4: return this.User5;
                case 5: return this.User6;
                default: return string.Empty;
            }
        }
        #endregion

        #region EmployeeFODControlLevel
        public NameValueListBase<int, string>.NameValuePair EmployeeFODControlLevel
        {
            get
            {
                // Indexes the list by the stored byte, with null read as 0, so list position n
                // must hold the value n. The setter stores the pair's Key as a byte.
                NameValueListBase<int, string>.NameValuePair r = Csla.WORMapper.WORMapperNameValueListBase<int, string, SystemValue, global::ValviVik.PrireZa.Data.NameValueLists.EmployeeFODControlList>.GetList()[(int)_employeeFODControl.GetValueOrDefault(0)];
                return r;
            }
            set
            {
                EmployeeFODControl = (byte)value.Key;
            }
        }
        #endregion

        #region Timeframe
        public DateTime? BeginTimeValue
        {
            get
            {
                // BeginTime holds a time of day as HHMM, and this getter turns it into a DateTime
                // on today's date.
                if (BeginTime == null)
                    return null;
                return GetTime(BeginTime.Value);
            }
            set
            {
                // Only an actual change is written. Null clears the stored time, and other values
                // are truncated to hours and minutes. BeginTimeValue is reported changed in
                // addition to the notification from the BeginTime setter.
                if (BeginTimeValue != value)
                {
                    if (value == null)
                        BeginTime = null;
                    else
                        BeginTime = (short)SetTime(value.Value);
                    PropertyHasChanged("BeginTimeValue");
                }
            }
        }
        public DateTime? EndTimeValue
        {
            get
            {
                if (EndTime == null)
                    return null;
                return GetTime(EndTime.Value);
            }
            set
            {
                // Same conversion as BeginTimeValue. EndTime has an internal setter, so code
                // outside the assembly sets the end time through this property.
                if (EndTimeValue != value)
                {
                    if (value == null)
                        EndTime = null;
                    else
                        EndTime = (short)SetTime(value.Value);
                    PropertyHasChanged("EndTimeValue");
                }
            }
        }
        /// <summary>
        /// Splits HHMM into hours and minutes and adds them to today's midnight. Example: 1345
        /// gives hour 13 and minute 45, so 13:45 today. Minutes of 60 or more roll over: 1075 gives
        /// 10:00 plus 75 minutes, which is 11:15.
        /// </summary>
        public static DateTime GetTime(int Time)
        {
            DateTime dtTime = DateTime.Today;
            int nHour = Time / 100;
            int nMinute = (Time - nHour * 100);
            dtTime = dtTime.AddHours(nHour);
            dtTime = dtTime.AddMinutes(nMinute);
            return dtTime;
        }
        /// <summary>
        /// Inverse of GetTime, dropping seconds. Example: 13:45:30 gives 1345.
        /// </summary>
        public static int SetTime(DateTime Time)
        {
            return Time.Hour * 100 + Time.Minute;
        }
        #endregion
        #region SupervisorName
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string SupervisorName
        {
            get
            {
                if (_supervisorDescription == null)
                {
                    _supervisorDescription = new ValviVik.PrireZa.Data.Util.LightWeightDescription<EMPLOYEE>("Name");
                }
                // Looks up the Name of the employee whose id is in Supervisor, through the shared
                // LightWeightDescription.
                return _supervisorDescription.GetDescription(Supervisor);
            }
        }
        #endregion

        #region Password

        /// <summary>
        /// Working copy of the password that the user may have edited. It is null until first read,
        /// when it is seeded from the stored EmployeePassword.
        /// </summary>
        private string _password = null;
        /// <summary>
        /// Pending password-change object. OnSave writes it, and it is cleared in OnSaved or when
        /// Password is set back to the stored value.
        /// </summary>
        private ISimpleTransaction _passwordChanger = null;

        public string Password
        {
            get
            {
                // Lazy seeding means a freshly loaded record reports no password change.
                if (_password == null)
                {
                    _password = EmployeePassword;
                }
                return _password;
            }
            set
            {
                // Setting the stored value back discards any pending changer. PasswordChanged is
                // raised only when the new value differs from the stored one, so a revert does not
                // raise it.
                if (!string.Equals(_password, value))
                {
                    _password = value;
                    if (string.Equals(_password, EmployeePassword))
                    {
                        _passwordChanger = null;
                    }
                    PropertyHasChanged("Password");
                    if (PasswordChanged != null && !string.Equals(_password, EmployeePassword))
                    {
                        PasswordChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public delegate void PasswordChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Static event shared by all instances. The sender is the EMPLOYEE whose Password changed.
        /// </summary>
        public static event PasswordChangedEventHandler PasswordChanged;

        public ISimpleTransaction PasswordChanger
        {
            get
            {
                // The true argument makes the CSLA authorization check throw instead of returning
                // false when the property may not be read.
                CanReadProperty("PasswordChanger", true);
                return _passwordChanger;
            }
            set
            {
                CanWriteProperty("PasswordChanger", true);
                // Changing the changer re-runs the Password rule, through the dependency
                // registered in AddBusinessRules.
                if (!Object.Equals(value, _passwordChanger))
                {
                    _passwordChanger = value;
                    PropertyHasChanged("PasswordChanger");
                }
            }
        }

        public bool CurrentUserCanChangePassword()
        {
            bool bCanChangePassword = false;

            // Allowed when the current user has Misc:Security or Employee:Change Password, or is
            // this employee.
            if (ValviVik.PrireZa.Data.Security.SecurityMgrProxy.SecurityMgr.CurrentUserHasAccessTo("Misc:Security")
                || ValviVik.PrireZa.Data.Security.SecurityMgrProxy.SecurityMgr.CurrentUserHasAccessTo("Employee:Change Password")
                || Id == GetCurrentUserId())
            {
                bCanChangePassword = true;
            }
            else if (ValviVik.PrireZa.Data.Security.SecurityMgrProxy.SecurityMgr.CurrentUserHasAccessTo("Employee:Employee Access"))
            {
                // With only Employee:Employee Access, the current employee needs an access level
                // at least as high as this one, with null read as 0, and must hold every
                // permission this employee has, per HasAllPermissions(EMPLOYEE).
                EMPLOYEE Employee = ValviVik.PrireZa.Data.Security.SecurityMgrProxy.SecurityMgr.CurrentEmployee;
                if (Employee != null)
                {
                    if (Employee.EmployeeAccessLevel.GetValueOrDefault() >= this.EmployeeAccessLevel.GetValueOrDefault())
                    {
                        bCanChangePassword = Employee.HasAllPermissions(this);
                    }
                }
            }
            return bCanChangePassword;
        }

        public bool IsPasswordChanged()
        {
            // True while the working Password differs from the stored EmployeePassword. OnSaved
            // resets the two to equal.
            return !string.Equals(Password, EmployeePassword);
        }

        #endregion
        #region AuditDetails
        private ValviVik.PrireZa.Data.Util.AuditHistory AuditDetails
        {
            // Builds a new AuditHistory for this employee on each read. Nothing is cached.
            get { return new ValviVik.PrireZa.Data.Util.AuditHistory(this); }
        }
        #endregion
        #region ValviVik.PrireZa.Data.Util.IPrimaryDescription Members

        [Browsable(false)]
        public string PrimaryDescription
        {
            // Uses the combined "Last, First" Name that SyncNameWithFirstAndLast keeps up to date.
            get { return Name; }
        }

        #endregion

		#region ValidationRules
		protected override void AddBusinessRules()
		{
            // The base rules are registered first and this type's rules are added after them.
            base.AddBusinessRules();

            // Once true, _disableKeyGen stays true for the process, because nothing here sets it
            // back to false.
            if (System.Configuration.ConfigurationManager.AppSettings["DisableKeyGen_EMPLOYEE"] == "true")
            {
                _disableKeyGen = true;
            }

			// A rename is blocked for the logged-in user and, when a non-default option type is
			// set, produces a warning that the password will be reset.
			ValidationRules.AddRule<EMPLOYEE>(CannotRenameCurrentLoggedInUser, "Id");
            ValidationRules.AddRule<EMPLOYEE>(RenameEmployeeCausesPasswordReset, "Id");
            ValidationRules.AddRule(CommonRules.StringRequired, "FirstName");
            ValidationRules.AddRule(CommonRules.StringRequired, "LastName");
            // Name is rebuilt whenever the FirstName rules run. The dependency on the next line
            // re-runs them when LastName changes.
            ValidationRules.AddRule<EMPLOYEE>(SyncNameWithFirstAndLast, "FirstName");
			ValidationRules.AddDependentProperty("LastName", "FirstName");

            ValidationRules.AddRule<EMPLOYEE>(PasswordChangeConfirmationRequired, "Password");
            // Changing PasswordChanger re-checks the Password rule, so a valid changer clears the
            // error.
            ValidationRules.AddDependentProperty("PasswordChanger", "Password");

            // Adds the rules for user-defined fields. Each such field is made to depend on
            // EmployeeSiteID, so changing the site re-checks them.
            ValviVik.PrireZa.Data.Validation.UserFieldRules.AddValidationRules(this, ValidationRules
                , Util.UserTableInfo.context.fAny
                , f => ValidationRules.AddDependentProperty("EmployeeSiteID", f));

            ValviVik.PrireZa.Data.Validation.UserFieldRules.AddDynamicFilteringValidationRules(
                this,
                ValidationRules,
                Util.UserTableInfo.context.fAny,
                "Id");

            // Red-flag limits may be null, but a value must not be below 0.
            ValidationRules.AddRule(CustomRules.NullableMinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("MonthlyRedFlag", 0));
            ValidationRules.AddRule(CustomRules.NullableMinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("YearlyRedFlag", 0));
            ValidationRules.AddRule(CustomRules.NullableMinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("WeeklyRedFlag", 0));

            ValidationRules.AddRule<EMPLOYEE>(UniqueName, "WindowsUserName");

            ValidationRules.AddRule<EMPLOYEE>(CheckSiteIDRequired, "EmployeeSiteID");

            // Local ID and badge uniqueness depend on the site, so the dependencies below re-check
            // them when EmployeeSiteID changes.
            ValidationRules.AddRule<EMPLOYEE>(UniqueLocalID, "EmployeeLocalID");
            ValidationRules.AddRule<EMPLOYEE>(UniqueBatchNumber, "BadgeNumber");
            ValidationRules.AddRule<EMPLOYEE>(GrantSiteAccess, "EmployeeSiteID");

            ValidationRules.AddDependentProperty("EmployeeSiteID", "EmployeeLocalID");
            ValidationRules.AddDependentProperty("EmployeeSiteID", "BadgeNumber");
            ValidationRules.AddDependentProperty("EmployeeSiteID", "Id");
            ValidationRules.AddDependentProperty("EmployeeLocalID", "Id");

            // Bounds the stored level to 0 through 3. A null value is allowed by these rules.
            ValidationRules.AddRule(CustomRules.NullableMinValue<byte>, new CommonRules.MinValueRuleArgs<byte>("EmployeeAccessLevel", (byte)AccessOptions.Restricted));
            ValidationRules.AddRule(CustomRules.NullableMaxValue<byte>, new CommonRules.MaxValueRuleArgs<byte>("EmployeeAccessLevel", (byte)AccessOptions.Global));
            // The priority values place CompatibleAccessLevel before AuthorizedAccessLevel. The
            // former sets StopProcessing, so the latter is skipped when the former fails.
            ValidationRules.AddRule<EMPLOYEE>(CompatibleAccessLevel, "EmployeeAccessLevel", 1);
            ValidationRules.AddRule<EMPLOYEE>(AuthorizedAccessLevel, "EmployeeAccessLevel", 2);

            // Runs at priority 1 for PasswordExpiration. See ValidPasswordExpiration for the
            // range.
            ValidationRules.AddRule<EMPLOYEE>(ValidPasswordExpiration, "PasswordExpiration", 1);
		}

        /// <summary>
        /// Rebuilds Name as "Last, First", with null parts becoming empty. Example: LastName "B"
        /// and FirstName null give "B, ". The rule always passes.
        /// </summary>
        protected static bool SyncNameWithFirstAndLast(EMPLOYEE target, RuleArgs e)
        {
            target.Name = (String.IsNullOrEmpty(target.LastName) ? String.Empty : target.LastName)
                + ", " + (String.IsNullOrEmpty(target.FirstName) ? String.Empty : target.FirstName);
            return true;
        }

        /// <summary>
        /// While the working password differs from the stored one, a PasswordChanger must be
        /// present, must be a CSLA BusinessBase, and must be valid. Otherwise the rule fails with
        /// the confirmation message.
        /// </summary>
        protected static bool PasswordChangeConfirmationRequired(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;
            if (!String.Equals(target.Password, target.EmployeePassword))
            {
                if (target.PasswordChanger == null || !(target.PasswordChanger is Csla.Core.BusinessBase) || !((Csla.Core.BusinessBase)target.PasswordChanger).IsValid)
                {
                    e.Description = Properties.Resource.IDS_MSG_VALIDPASSWORDCHANGECONFIRMATIONREQUIRED;
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Fails when an existing record's _id has changed from the id of the logged-in user, so
        /// the current user cannot rename their own record.
        /// </summary>
        protected static bool CannotRenameCurrentLoggedInUser(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;

            object oldValue;
            if (!target.IsNew
                && target.IsDirtyField("_id", out oldValue)
                && object.Equals(EMPLOYEE.GetCurrentUserId(), oldValue))
            {
                e.Description = string.Format(Properties.Resource.IDS_MSG_EMPLOYEEWITHID_0_ISCURRENTLYLOGGEDINANDCANNOTBERENAMED, oldValue);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// For an existing record whose id really changed, and when the Database OptionType setting
        /// is not 0, the rule returns a Warning. It reports the change without adding an error.
        /// </summary>
        protected static bool RenameEmployeeCausesPasswordReset(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;
            object oldValue;
            if (!target.IsNew
                && target.IsDirtyField("_id", out oldValue)
                && Util.GlobalSettingsCache.Get("Database", "OptionType", 0) != 0
                && target.Id != (string)oldValue)
            {
                e.Description = string.Format("Employee '{0}' password will be reset to the new ID and set to expire immediately", oldValue);
                e.Severity = RuleSeverity.Warning;
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// The site is required only when site filtering or crib security is on. Otherwise any
        /// value passes.
        /// </summary>
        protected static bool CheckSiteIDRequired(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.EnableSiteFiltering
                || ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity)
            {
                flag = CommonRules.StringRequired(target, e);
            }
            return flag;
        }

        /// <summary>
        /// Fails when another employee (a different ID) in the same site, or in the same site group
        /// when the site has one, has this local ID. It also fails when such an employee has no
        /// local ID but an ID equal to it, since LocalOrGlobalID would give the same value. The
        /// check needs a local ID, a site, and a cached site profile.
        /// </summary>
        public static bool UniqueLocalID(EMPLOYEE target, RuleArgs e)
        {
            bool result = true;
            if (!String.IsNullOrEmpty(target.EmployeeLocalID)
                && !string.IsNullOrEmpty(target.EmployeeSiteID))
            {
                SiteProfile sp = SiteProfile.SiteProfileCache.ReadCache(target.EmployeeSiteID);
                if (sp != null)
                {
                    EMPLOYEE match = null;
                    if (!string.IsNullOrEmpty(sp.SiteGroupID))
                    {
                        // If the local ID is found in this group
                        match = WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                            "(EmployeeLocalID={0} OR (EmployeeLocalID IS NULL AND ID={1})) AND ID<>{2} AND EXISTS (SELECT * FROM " + 
                            "SITEPROFILE WHERE SITEID=EMPLOYEESITEID AND SITEGROUPID={3})",
                            "ID", target.EmployeeLocalID, target.EmployeeLocalID, target.Id, sp.SiteGroupID);
                    }
                    else
                    {
                        match = WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                            "(EmployeeLocalID={0} OR (EmployeeLocalID IS NULL AND ID={1})) AND ID<>{2} AND EMPLOYEESITEID={3}",
                            "ID", target.EmployeeLocalID, target.EmployeeLocalID, target.Id, target.EmployeeSiteID);
                    }
                    if (match != null)
                    {
                        result = false;
                        e.Description = string.Format(Properties.Resource.IDS_MSG_LOCALID_0_ISALREADYINUSEBYEMPLOYEE_1, target.EmployeeLocalID, (string)match.Id);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The reverse check: when this employee has no local ID, its ID must not be another
        /// employee's local ID in the same site or site group. It only runs with site filtering and
        /// a known site.
        /// </summary>
        public static bool EmployeeIDConflictWithLocalID(EMPLOYEE target, RuleArgs e)
        {
            bool bDef = true;
            if (!string.IsNullOrEmpty(target.Id) 
                && string.IsNullOrEmpty(target.EmployeeLocalID)
                && !string.IsNullOrEmpty(target.EmployeeSiteID)
                && GlobalSettingsCache.EnableSiteFiltering)
            {
                // Sites are not required if site filtering is disabled.
                SiteProfile sp = SiteProfile.SiteProfileCache.ReadCache(target.EmployeeSiteID);
                if (sp != null)
                {
                    EMPLOYEE match = null;
                    if (!string.IsNullOrEmpty(sp.SiteGroupID))
                    {
                        // If the local ID is found in this group
                        match = WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                            "EmployeeLocalID={0} AND ID<>{1} AND EXISTS (SELECT * FROM " +
                            "SITEPROFILE WHERE SITEID=EMPLOYEESITEID AND SITEGROUPID={2})",
                            "ID", target.Id, target.Id, sp.SiteGroupID);
                    }
                    else
                    {
                        match = WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                            "EmployeeLocalID={0} AND ID<>{1} AND EMPLOYEESITEID={2}",
                            "ID", target.Id, target.Id, target.EmployeeSiteID);
                    }
                    if (match != null)
                    {
                        bDef = false;
                        e.Description = string.Format(Properties.Resource.IDS_MSG_0_ISALREADYINUSEASTHELOCALIDFOREMPLOYEE_1, target.Id, (string)match.Id);
                    }
                }
            }
            return bDef;
        }
        
        /// <summary>
        /// With site filtering, only employees that have the same EmployeeSiteID are compared, and
        /// a missing or unknown site skips the check. Without site filtering, the badge must be
        /// unique among all employees. Records with the same ID are excluded.
        /// </summary>
        public static bool UniqueBatchNumber(EMPLOYEE target, RuleArgs e)
        {
            bool result = true;
            if (!String.IsNullOrEmpty(target.BadgeNumber))
            {
                EMPLOYEE match = null;
                if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.EnableSiteFiltering)
                {
                    if (!string.IsNullOrEmpty(target.EmployeeSiteID))
                    {
                        SiteProfile sp = SiteProfile.SiteProfileCache.ReadCache(target.EmployeeSiteID);
                        if (sp != null)
                        {
                            if (!string.IsNullOrEmpty(sp.SiteGroupID))
                            {
                                // If the badge number is found in this group
                                match = WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                                    "BadgeNumber={0} AND EmployeeSiteID={1} AND ID<>{2} AND EXISTS (SELECT * FROM " +
                                    "SITEPROFILE WHERE SITEID=EMPLOYEESITEID AND SITEGROUPID={3})",
                                    "ID", target.BadgeNumber, target.EmployeeSiteID, target.Id, sp.SiteGroupID);
                            }
                            else
                            {
                                match = WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                                    "BadgeNumber={0} AND EmployeeSiteID={1} AND ID<>{2}",
                                    "ID", target.BadgeNumber, target.EmployeeSiteID, target.Id);
                            }
                        }
                    }
                }
                else
                {
                    match = WORMapperBusinessBase<EMPLOYEE>.GetFirst("BadgeNumber={0} AND ID<>{1}", "ID", target.BadgeNumber, target.Id);
                }
                if (match != null)
                {
                    result = false;
                    e.Description = string.Format(Properties.Resource.IDS_MSG_BADGENUMBER_0_ISALREADYINUSEBYEMPLOYEE_1, target.BadgeNumber, (string)match.Id);
                }
            }
            return result;
        }

        /// <summary>
        /// When site filtering and per-site security are both on, and the employee is new with a
        /// site or its site changed, GrantAssignedSiteAccess is tried. If it grants access, the
        /// rule fails with Information severity, so the grant is reported to the user.
        /// </summary>
        protected static bool GrantSiteAccess(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.EnableSiteFiltering && target.IsPerSiteSecurity())
            {
                object oldValue;
                if (target.IsNew && !string.IsNullOrEmpty(target.EmployeeSiteID) || target.IsDirtyField("_employeeSiteID", out oldValue))
                {
                    if (!string.IsNullOrEmpty(target.EmployeeSiteID) && SiteProfile.Get(target.EmployeeSiteID) != null && target.GrantAssignedSiteAccess(target.EmployeeSiteID))
                    {
                        e.Description = string.Format(
                            ValviVik.PrireZa.Data.Util.GlobalSettingsCache.IsLegacyCompatible ? Properties.Resource.IDS_MSG_EMPLOYEEGRANTEDSECONDARYACCESSTOSITE : Properties.Resource.IDS_MSG_EMPLOYEEGRANTEDPRIMARYACCESSTOSITE,
                            target.Id, target.EmployeeSiteID);
                        e.Severity = RuleSeverity.Information;
                        flag = false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Acts only when there are zero or one site rows. It adds a row or reuses the single
        /// existing one, points it at siteID, and sets PerSiteAccess in legacy-compatible mode or
        /// GlobalAccess otherwise. With two or more rows nothing changes and the result is false.
        /// </summary>
        private bool GrantAssignedSiteAccess(string siteID)
        {
            if (EmployeeSiteList.Count() <= 1)
            {
                // No site access assigned - grant primary permission to the newly assigned employee's site
                EmployeeSite empSite;
                if (EmployeeSiteList.Count == 0)
                {
                    empSite = EmployeeSiteList.AddNew();
                }
                else // only one here
                {
                    empSite = EmployeeSiteList[0];
                }
                empSite.SiteID = siteID;
                empSite.SiteAccessOption = (byte)(ValviVik.PrireZa.Data.Util.GlobalSettingsCache.IsLegacyCompatible ? EmployeeSiteAccessOption.PerSiteAccess : EmployeeSiteAccessOption.GlobalAccess);
                return true;
            }
            return false;
        }

        /// <summary>
        /// For a level from 1 to 3 that is new or changed, the logged-in employee's level (null
        /// read as 0) must be at least as high. With nobody logged in, the rule passes. Level 0 is
        /// never checked.
        /// </summary>
        protected static bool AuthorizedAccessLevel(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;
            if (target.EmployeeAccessLevel > (byte)AccessOptions.Restricted && target.EmployeeAccessLevel <= (byte)AccessOptions.Global)
            {

                if (target.IsNew || target.IsDirtyField("_employeeAccessLevel"))
                {
                    EMPLOYEE logged_in_employee = SecurityMgrProxy.SecurityMgr.CurrentEmployee;
                    if (logged_in_employee != null && logged_in_employee.EmployeeAccessLevel.GetValueOrDefault() < target.EmployeeAccessLevel)
                    {
                        e.Description = string.Format(Properties.Resource.IDS_MSG_YOUARENOTAUTHORIZEDTOASSIGNACCESSLEVEL,
                            NameValueLists.EmployeeAccessLevelList.GetDescription(target.EmployeeAccessLevel.GetValueOrDefault(0)));
                        flag = false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Global is not allowed when legacy compatibility and crib security are both on.
        /// StopProcessing then skips the remaining EmployeeAccessLevel rules.
        /// </summary>
        protected static bool CompatibleAccessLevel(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;
            if (target.EmployeeAccessLevel == (byte)AccessOptions.Global)
            {
                if (target.IsNew || target.IsDirtyField("_employeeAccessLevel"))
                {
                    if (GlobalSettingsCache.IsLegacyCompatible && GlobalSettingsCache.CribSecurity)
                    {
                        e.Description = string.Format(Properties.Resource.IDS_MSG_INCOMPATIBLEACCESSLEVEL, AccessOptions.Global.ToString());
                        e.StopProcessing = true;
                        flag = false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// With an interval of N days above 0, an existing record must have an expiration no later
        /// than now plus N days. Example: N = 90 allows any date up to 90 days ahead; a null date
        /// fails. New records are not checked.
        /// </summary>
        protected static bool ValidPasswordExpiration(EMPLOYEE target, RuleArgs e)
        {
            bool flag = true;
            int iPwdExpirationInterval = GlobalSettingsCache.Get("Database", "PasswordExpirationInterval", 0);
            if (iPwdExpirationInterval > 0 && !target.IsNew)
            {
                DateTime dtPwdMaxExpiration = DateTimeHelper.Now.AddDays(iPwdExpirationInterval);
                if (target.PasswordExpiration == null || target.PasswordExpiration > dtPwdMaxExpiration)
                {
                    e.Description = string.Format(Properties.Resource.ID_MSG_PASSWORDEXPIRATIONOUTOFRANGE, dtPwdMaxExpiration.ToShortDateString());
                    e.Severity = RuleSeverity.Error;
                    flag = false;
                }
            }
            return flag;
        }
        #endregion

        #region ILocalID Members
        public string LocalOrGlobalID
        {
            get
            {
                // Returns the local ID when one is set, and the global Id otherwise. UniqueLocalID
                // checks both, so this value stays unique within a site or group.
                if (!string.IsNullOrEmpty(EmployeeLocalID))
                {
                    return EmployeeLocalID;
                }
                return Id;
            }
        }
        #endregion

        #region ILinkedFiles Members
        public int LinkedTableType
        {
            // 1 matches the TableType=1 condition in the LinkedFiles integrity rule.
            get { return 1; }
        }
        #endregion

        /// <summary>
        /// Per-object cache of user-table values. It stays null until first read through the
        /// interface.
        /// </summary>
        private ValviVik.PrireZa.Data.Util.UserTableDataCache _userTableDataCache = null;
        ValviVik.PrireZa.Data.Util.UserTableDataCache Util.IUserTableDataCache.UserTableDataCache
        {
            get
            {
                // The field is assigned before LoadUserTableDataCache(this) runs, so if the loader
                // reads this property it finds this instance instead of creating another.
                if (_userTableDataCache == null)
                {
                    _userTableDataCache = new ValviVik.PrireZa.Data.Util.UserTableDataCache();
                    Util.UserTableInfo.LoadUserTableDataCache(this);
                }
                return _userTableDataCache;
            }
        }

        bool Util.IUserTableDataCache.IsCacheLoaded
        {
            // True once the cache object exists. It does not report whether the loader filled it.
            get { return _userTableDataCache != null; }
        }

        #region IActiveRecord Members

        bool Util.IActiveRecord.IsActiveRecord
        {
            // A null EmployeeInactive counts as 0, so the record counts as active.
            get { return this._employeeInactive.GetValueOrDefault() == 0; }
        }

        #endregion

        #region IFriendlyTypeName Members

        public string FriendlyTypeName
        {
            // Constant display name for this type.
            get { return "Employee"; }
        }

        #endregion

        #region ISiteIDContext Members

        public string GetId()
        {
            // Returns the employee id as the context id.
            return this.Id;
        }

        public string GetSiteID()
        {
            // The site used for site-based context checks.
            return this.EmployeeSiteID;
        }

        #endregion

        #region IEmployeeIDContext Members

        string ValviVik.PrireZa.Data.Util.IEmployeeIDContext.GetEmployeeID()
        {
            // The employee itself is its own employee context.
            return this.Id;
        }

        #endregion

        #region PagedTransactionList

        [Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        public PagedEditableRootListBase<TRANS> PagedTransactionList
        {
            get
            {
                // The filter is rebuilt on every read, including TRANS.AppendTransactionFilter,
                // but it is used only when the property is missing or null. After that the loaded
                // list is reused.
                SQLFilterBuilder f = new SQLFilterBuilder();
                f.AppendFormat("EMPLOYEE={0} OR ISSUEDTO={1}", this.Id, this.Id);
                TRANS.AppendTransactionFilter(f);
                if (!FieldManager.FieldExists(PagedTransactionListProperty))
                    LoadProperty(PagedTransactionListProperty, PagedEditableRootListBase<TRANS>.Get(f.GetFilterString(), string.Empty, f.Parameters));
                else if (ReadProperty(PagedTransactionListProperty) == null)
                    LoadProperty(PagedTransactionListProperty, PagedEditableRootListBase<TRANS>.Get(f.GetFilterString(), string.Empty, f.Parameters));
                return GetProperty(PagedTransactionListProperty);
            }
        }

        #endregion

        #region CustomRenameProcessor

        /// <summary>
        /// Optional hook that runs after a rename. It is static, so one processor applies to every
        /// EMPLOYEE.
        /// </summary>
        private static Action<TransactionContext, EMPLOYEE, string> _customRenameProcessor;

        public static Action<TransactionContext, EMPLOYEE, string> CustomRenameProcessor
        {
            get { return _customRenameProcessor; }
            set { _customRenameProcessor = value; }
        }

        protected override void OnRenamed(TransactionContext transaction, object oldKey, object newKey)
        {
            // Called inside the rename transaction with the old key as a string. With no processor
            // set, a rename does nothing extra here.
            if (_customRenameProcessor != null)
            {
                _customRenameProcessor(transaction, this, oldKey.ToString());
            }
        }

        #endregion

        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.Id"/>.
        /// The size of the field is 16 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Empl. ID", 0)]
        public string Id
        {
            get { return _id; }
            set
            {
                // The generated setters share this pattern. Equal values are skipped.
                // OnPropertyChanging receives the old value and the backing-field name that
                // IsDirtyField is queried with. Then the field is assigned and PropertyHasChanged
                // re-runs rules. Id also calls OnIDChanged last, so child foreign keys follow the
                // new id.
                if (_id != value)
                {
                    OnPropertyChanging(Employee.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(Employee.FIELDID_PROP);
                    OnIDChanged();
                }
            }
        }

        #endregion

        #region LastName

        /// <summary>
        /// Gets or sets the value for <see cref="LastName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.LastName"/>.
        /// The size of the field is 32 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Last", 1)]
        public String LastName
        {
            get { return _lastName; }
            set
            {
                // A change re-runs the FirstName rules through the LastName dependency, which
                // rebuilds Name.
                if (_lastName != value)
                {
                    OnPropertyChanging(Employee.FIELDLASTNAME_PROP, _lastName, "_lastName");
                    _lastName = value;
                    PropertyHasChanged(Employee.FIELDLASTNAME_PROP);
                }
            }
        }

        #endregion

        #region FirstName

        /// <summary>
        /// Gets or sets the value for <see cref="FirstName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.FirstName"/>.
        /// The size of the field is 32 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("First", 2)]
        public String FirstName
        {
            get { return _firstName; }
            set
            {
                // A change re-runs SyncNameWithFirstAndLast and the StringRequired rule.
                if (_firstName != value)
                {
                    OnPropertyChanging(Employee.FIELDFIRSTNAME_PROP, _firstName, "_firstName");
                    _firstName = value;
                    PropertyHasChanged(Employee.FIELDFIRSTNAME_PROP);
                }
            }
        }

        #endregion

        #region Name

        /// <summary>
        /// Gets or sets the value for <see cref="Name"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.Name"/>.
        /// The size of the field is 68 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Name", -1)]
        public String Name
        {
            get { return _name; }
            set
            {
                // Also written by SyncNameWithFirstAndLast, so a direct value is overwritten the
                // next time the first or last name rules run.
                if (_name != value)
                {
                    OnPropertyChanging(Employee.FIELDNAME_PROP, _name, "_name");
                    _name = value;
                    PropertyHasChanged(Employee.FIELDNAME_PROP);
                }
            }
        }

        #endregion

        #region EmployeePassword

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeePassword"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeePassword"/>.
        /// The size of the field is 20 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public String EmployeePassword
        {
            get { return _employeePassword; }
            set
            {
                // The stored password. Edits made through Password do not touch it until a save;
                // PasswordChangeConfirmationRequired and IsPasswordChanged compare against it.
                if (_employeePassword != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEPASSWORD_PROP, _employeePassword, "_employeePassword");
                    _employeePassword = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEEPASSWORD_PROP);
                }
            }
        }

        #endregion

        #region Category

        /// <summary>
        /// Gets or sets the value for <see cref="Category"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.Category"/>.
        /// The size of the field is 8 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        public String Category
        {
            get { return _category; }
            set
            {
                if (_category != value)
                {
                    OnPropertyChanging(Employee.FIELDCATEGORY_PROP, _category, "_category");
                    _category = value;
                    PropertyHasChanged(Employee.FIELDCATEGORY_PROP);
                }
            }
        }

        #endregion

        #region User1

        /// <summary>
        /// Gets or sets the value for <see cref="User1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.User1"/>.
        /// The size of the field is 20 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("User1",4)]
        public String User1
        {
            get { return _user1; }
            set
            {
                // User1 through User6 can be read by index through GetDefaultUserFieldFromIndex,
                // where 0 is User1.
                if (_user1 != value)
                {
                    OnPropertyChanging(Employee.FIELDUSER1_PROP, _user1, "_user1");
                    _user1 = value;
                    PropertyHasChanged(Employee.FIELDUSER1_PROP);
                }
            }
        }

        #endregion

        #region User3

        /// <summary>
        /// Gets or sets the value for <see cref="User3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.User3"/>.
        /// The size of the field is 20 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("User3",6)]
        public String User3
        {
            get { return _user3; }
            set
            {
                if (_user3 != value)
                {
                    OnPropertyChanging(Employee.FIELDUSER3_PROP, _user3, "_user3");
                    _user3 = value;
                    PropertyHasChanged(Employee.FIELDUSER3_PROP);
                }
            }
        }

        #endregion

        #region User4

        /// <summary>
        /// Gets or sets the value for <see cref="User4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.User4"/>.
        /// The size of the field is 20 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("User4",7)]
        public String User4
        {
            get { return _user4; }
            set
            {
                if (_user4 != value)
                {
                    OnPropertyChanging(Employee.FIELDUSER4_PROP, _user4, "_user4");
                    _user4 = value;
                    PropertyHasChanged(Employee.FIELDUSER4_PROP);
                }
            }
        }

        #endregion

        #region User2

        /// <summary>
        /// Gets or sets the value for <see cref="User2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.User2"/>.
        /// The size of the field is 20 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("User2",5)]
        public String User2
        {
            get { return _user2; }
            set
            {
                if (_user2 != value)
                {
                    OnPropertyChanging(Employee.FIELDUSER2_PROP, _user2, "_user2");
                    _user2 = value;
                    PropertyHasChanged(Employee.FIELDUSER2_PROP);
                }
            }
        }

        #endregion

        #region AccessCode

        /// <summary>
        /// Gets or sets the value for <see cref="AccessCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.AccessCode"/>.
        /// The size of the field is 16 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        public String AccessCode
        {
            get { return _accessCode; }
            set
            {
                // Each character is one legacy access code, as read by AccessCodeFilter and
                // CanAccessItem.
                if (_accessCode != value)
                {
                    OnPropertyChanging(Employee.FIELDACCESSCODE_PROP, _accessCode, "_accessCode");
                    _accessCode = value;
                    PropertyHasChanged(Employee.FIELDACCESSCODE_PROP);
                }
            }
        }

        #endregion

        #region AccessCodeEx

        /// <summary>
        /// Gets or sets the value for <see cref="AccessCodeEx"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.AccessCodeEx"/>.
        /// The size of the field is 40 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        public String AccessCodeEx
        {
            get { return _accessCodeEx; }
            set
            {
                // Extended codes are read as a comma-separated list and searched as ",code,".
                if (_accessCodeEx != value)
                {
                    OnPropertyChanging(Employee.FIELDACCESSCODEEX_PROP, _accessCodeEx, "_accessCodeEx");
                    _accessCodeEx = value;
                    PropertyHasChanged(Employee.FIELDACCESSCODEEX_PROP);
                }
            }
        }

        #endregion

        #region BeginTime

        /// <summary>
        /// Gets or sets the value for <see cref="BeginTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.BeginTime"/>.
        /// To manage the values of this property, please consider using the wrapper
        /// property <see cref="BeginTimeValue"/> below.
        /// </summary>
        [DataMember]
        public Int16? BeginTime
        {
            get { return _beginTime; }
            set
            {
                // Raw HHMM value. BeginTimeValue converts it to and from DateTime.
                if (_beginTime != value)
                {
                    OnPropertyChanging(Employee.FIELDBEGINTIME_PROP, _beginTime, "_beginTime");
                    _beginTime = value;
                    PropertyHasChanged(Employee.FIELDBEGINTIME_PROP);
                }
            }
        }

        #endregion

        #region EndTime

        /// <summary>
        /// Gets or sets the value for <see cref="EndTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EndTime"/>.
        /// To manage the values of this property, please consider using the wrapper
        /// property <see cref="EndTimeValue"/> below.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        public Int16? EndTime
        {
            get { return _endTime; }
            internal set
            {
                // Raw HHMM value with an internal setter. Outside the assembly it is written
                // through EndTimeValue.
                if (_endTime != value)
                {
                    OnPropertyChanging(Employee.FIELDENDTIME_PROP, _endTime, "_endTime");
                    _endTime = value;
                    PropertyHasChanged(Employee.FIELDENDTIME_PROP);
                }
            }
        }

        #endregion

        #region CostLimit

        /// <summary>
        /// Gets or sets the value for <see cref="CostLimit"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.CostLimit"/>.
        /// </summary>
        [DataMember]
        public Decimal? CostLimit
        {
            get { return _costLimit; }
            set
            {
                if (_costLimit != value)
                {
                    OnPropertyChanging(Employee.FIELDCOSTLIMIT_PROP, _costLimit, "_costLimit");
                    _costLimit = value;
                    PropertyHasChanged(Employee.FIELDCOSTLIMIT_PROP);
                }
            }
        }

        #endregion

        #region CostPerIssue

        /// <summary>
        /// Gets or sets the value for <see cref="CostPerIssue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.CostPerIssue"/>.
        /// </summary>
        [DataMember]
        public Decimal? CostPerIssue
        {
            get { return _costPerIssue; }
            set
            {
                if (_costPerIssue != value)
                {
                    OnPropertyChanging(Employee.FIELDCOSTPERISSUE_PROP, _costPerIssue, "_costPerIssue");
                    _costPerIssue = value;
                    PropertyHasChanged(Employee.FIELDCOSTPERISSUE_PROP);
                }
            }
        }

        #endregion

        #region MonthToDate

        /// <summary>
        /// Gets or sets the value for <see cref="MonthToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.MonthToDate"/>.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [ValviVik.PrireZa.Util.DisplayColumn("Month To Date",-1)]
        public Decimal? MonthToDate
        {
            get { return _monthToDate; }
            set
            {
                // Increased by UpdateTotals, and starts at zero in DataPortal_Create.
                if (_monthToDate != value)
                {
                    OnPropertyChanging(Employee.FIELDMONTHTODATE_PROP, _monthToDate, "_monthToDate");
                    _monthToDate = value;
                    PropertyHasChanged(Employee.FIELDMONTHTODATE_PROP);
                }
            }
        }

        #endregion

        #region YearToDate

        /// <summary>
        /// Gets or sets the value for <see cref="YearToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.YearToDate"/>.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [ValviVik.PrireZa.Util.DisplayColumn("Year To Date",-1)]
        public Decimal? YearToDate
        {
            get { return _yearToDate; }
            set
            {
                // Increased by UpdateTotals together with the week and month totals.
                if (_yearToDate != value)
                {
                    OnPropertyChanging(Employee.FIELDYEARTODATE_PROP, _yearToDate, "_yearToDate");
                    _yearToDate = value;
                    PropertyHasChanged(Employee.FIELDYEARTODATE_PROP);
                }
            }
        }

        #endregion

        #region WeekToDate

        /// <summary>
        /// Gets or sets the value for <see cref="WeekToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.WeekToDate"/>.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [ValviVik.PrireZa.Util.DisplayColumn("Week To Date",-1)]
        public Decimal? WeekToDate
        {
            get { return _weekToDate; }
            set
            {
                // Increased by UpdateTotals, and starts at zero in DataPortal_Create.
                if (_weekToDate != value)
                {
                    OnPropertyChanging(Employee.FIELDWEEKTODATE_PROP, _weekToDate, "_weekToDate");
                    _weekToDate = value;
                    PropertyHasChanged(Employee.FIELDWEEKTODATE_PROP);
                }
            }
        }

        #endregion

        #region MonthlyRedFlag

        /// <summary>
        /// Gets or sets the value for <see cref="MonthlyRedFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.MonthlyRedFlag"/>.
        /// </summary>
        [DataMember]
        public Decimal? MonthlyRedFlag
        {
            get { return _monthlyRedFlag; }
            set
            {
                // Must be null or at least 0, per the NullableMinValue rule.
                if (_monthlyRedFlag != value)
                {
                    OnPropertyChanging(Employee.FIELDMONTHLYREDFLAG_PROP, _monthlyRedFlag, "_monthlyRedFlag");
                    _monthlyRedFlag = value;
                    PropertyHasChanged(Employee.FIELDMONTHLYREDFLAG_PROP);
                }
            }
        }

        #endregion

        #region YearlyRedFlag

        /// <summary>
        /// Gets or sets the value for <see cref="YearlyRedFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.YearlyRedFlag"/>.
        /// </summary>
        [DataMember]
        public Decimal? YearlyRedFlag
        {
            get { return _yearlyRedFlag; }
            set
            {
                // Must be null or at least 0.
                if (_yearlyRedFlag != value)
                {
                    OnPropertyChanging(Employee.FIELDYEARLYREDFLAG_PROP, _yearlyRedFlag, "_yearlyRedFlag");
                    _yearlyRedFlag = value;
                    PropertyHasChanged(Employee.FIELDYEARLYREDFLAG_PROP);
                }
            }
        }

        #endregion

        #region WeeklyRedFlag

        /// <summary>
        /// Gets or sets the value for <see cref="WeeklyRedFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.WeeklyRedFlag"/>.
        /// </summary>
        [DataMember]
        public Decimal? WeeklyRedFlag
        {
            get { return _weeklyRedFlag; }
            set
            {
                // Must be null or at least 0.
                if (_weeklyRedFlag != value)
                {
                    OnPropertyChanging(Employee.FIELDWEEKLYREDFLAG_PROP, _weeklyRedFlag, "_weeklyRedFlag");
                    _weeklyRedFlag = value;
                    PropertyHasChanged(Employee.FIELDWEEKLYREDFLAG_PROP);
                }
            }
        }

        #endregion

        #region LastYear

        /// <summary>
        /// Gets or sets the value for <see cref="LastYear"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.LastYear"/>.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        public Decimal? LastYear
        {
            get { return _lastYear; }
            internal set
            {
                // Internal setter, so it is written only within the assembly.
                if (_lastYear != value)
                {
                    OnPropertyChanging(Employee.FIELDLASTYEAR_PROP, _lastYear, "_lastYear");
                    _lastYear = value;
                    PropertyHasChanged(Employee.FIELDLASTYEAR_PROP);
                }
            }
        }

        #endregion

        #region SupplierLogin

        /// <summary>
        /// Gets or sets the value for <see cref="SupplierLogin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.SupplierLogin"/>.
        /// </summary>
        [DataMember]
        public Int16? SupplierLogin
        {
            get { return _supplierLogin; }
            set
            {
                if (_supplierLogin != value)
                {
                    OnPropertyChanging(Employee.FIELDSUPPLIERLOGIN_PROP, _supplierLogin, "_supplierLogin");
                    _supplierLogin = value;
                    PropertyHasChanged(Employee.FIELDSUPPLIERLOGIN_PROP);
                }
            }
        }

        #endregion

        #region User5

        /// <summary>
        /// Gets or sets the value for <see cref="User5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.User5"/>.
        /// The size of the field is 20 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("User5",8)]
        public String User5
        {
            get { return _user5; }
            set
            {
                if (_user5 != value)
                {
                    OnPropertyChanging(Employee.FIELDUSER5_PROP, _user5, "_user5");
                    _user5 = value;
                    PropertyHasChanged(Employee.FIELDUSER5_PROP);
                }
            }
        }

        #endregion

        #region User6

        /// <summary>
        /// Gets or sets the value for <see cref="User6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.User6"/>.
        /// The size of the field is 20 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("User6",9)]
        public String User6
        {
            get { return _user6; }
            set
            {
                if (_user6 != value)
                {
                    OnPropertyChanging(Employee.FIELDUSER6_PROP, _user6, "_user6");
                    _user6 = value;
                    PropertyHasChanged(Employee.FIELDUSER6_PROP);
                }
            }
        }

        #endregion

        #region EmployeeLaborRate

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeLaborRate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeLaborRate"/>.
        /// </summary>
        [DataMember]
        public Decimal? EmployeeLaborRate
        {
            get { return _employeeLaborRate; }
            set
            {
                if (_employeeLaborRate != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEELABORRATE_PROP, _employeeLaborRate, "_employeeLaborRate");
                    _employeeLaborRate = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEELABORRATE_PROP);
                }
            }
        }

        #endregion

        #region BadgeNumber

        /// <summary>
        /// Gets or sets the value for <see cref="BadgeNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.BadgeNumber"/>.
        /// The size of the field is 16 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Badge", 3)]
        public String BadgeNumber
        {
            get { return _badgeNumber; }
            set
            {
                // Checked for uniqueness by UniqueBatchNumber and used as a lookup key by
                // ResolveEmployee and ResolveMGateEmployee.
                if (_badgeNumber != value)
                {
                    OnPropertyChanging(Employee.FIELDBADGENUMBER_PROP, _badgeNumber, "_badgeNumber");
                    _badgeNumber = value;
                    PropertyHasChanged(Employee.FIELDBADGENUMBER_PROP);
                }
            }
        }

        #endregion

        #region EmployeeInactive

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeInactive"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeInactive"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Inactive",11)]
        public Byte? EmployeeInactive
        {
            get { return _employeeInactive; }
            set
            {
                // 0 or null means active, as read by IsActiveRecord and the active test in
                // GetPermissionFilter.
                if (_employeeInactive != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEINACTIVE_PROP, _employeeInactive, "_employeeInactive");
                    _employeeInactive = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEEINACTIVE_PROP);
                }
            }
        }

        #endregion

        #region PrintCode

        /// <summary>
        /// Gets or sets the value for <see cref="PrintCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.PrintCode"/>.
        /// </summary>
        [DataMember]
        public Int32? PrintCode
        {
            get { return _printCode; }
            set
            {
                if (_printCode != value)
                {
                    OnPropertyChanging(Employee.FIELDPRINTCODE_PROP, _printCode, "_printCode");
                    _printCode = value;
                    PropertyHasChanged(Employee.FIELDPRINTCODE_PROP);
                }
            }
        }

        #endregion

        #region FaxNumber

        /// <summary>
        /// Gets or sets the value for <see cref="FaxNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.FaxNumber"/>.
        /// The size of the field is 15 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        public String FaxNumber
        {
            get { return _faxNumber; }
            set
            {
                if (_faxNumber != value)
                {
                    OnPropertyChanging(Employee.FIELDFAXNUMBER_PROP, _faxNumber, "_faxNumber");
                    _faxNumber = value;
                    PropertyHasChanged(Employee.FIELDFAXNUMBER_PROP);
                }
            }
        }

        #endregion

        #region EmployeeEMailAddress

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeEMailAddress"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeEMailAddress"/>.
        /// The size of the field is 255 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Email Address",-1)]
        public String EmployeeEMailAddress
        {
            get { return _employeeEMailAddress; }
            set
            {
                if (_employeeEMailAddress != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEEMAILADDRESS_PROP, _employeeEMailAddress, "_employeeEMailAddress");
                    _employeeEMailAddress = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEEEMAILADDRESS_PROP);
                }
            }
        }

        #endregion

        #region Supervisor

        /// <summary>
        /// Gets or sets the value for <see cref="Supervisor"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.Supervisor"/>.
        /// The size of the field is 16 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supervisor",10)]
        public String Supervisor
        {
            get { return _supervisor; }
            set
            {
                // Holds another employee's id. SupervisorName resolves it, and the
                // self-referencing integrity rule covers it.
                if (_supervisor != value)
                {
                    OnPropertyChanging(Employee.FIELDSUPERVISOR_PROP, _supervisor, "_supervisor");
                    _supervisor = value;
                    PropertyHasChanged(Employee.FIELDSUPERVISOR_PROP);
                }
            }
        }

        #endregion

        #region EmployeeAdddate

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeAdddate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeAdddate"/>.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        public System.DateTime? EmployeeAdddate
        {
            get { return _employeeAdddate; }
            internal set
            {
                // Stored without milliseconds. DataPortal_Create stamps it only when it is unset.
                if (_employeeAdddate != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEADDDATE_PROP, _employeeAdddate, "_employeeAdddate");
                    _employeeAdddate = value;
                    Utilities.StripMilliseconds(ref _employeeAdddate);
                    PropertyHasChanged(Employee.FIELDEMPLOYEEADDDATE_PROP);
                }
            }
        }

        #endregion

        #region EmployeeAdduid

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeAdduid"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeAdduid"/>.
        /// The size of the field is 32 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        public String EmployeeAdduid
        {
            get { return _employeeAdduid; }
            internal set
            {
                if (_employeeAdduid != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEADDUID_PROP, _employeeAdduid, "_employeeAdduid");
                    _employeeAdduid = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEEADDUID_PROP);
                }
            }
        }

        #endregion

        #region EmployeeUpdatedate

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeUpdatedate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeUpdatedate"/>.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        public System.DateTime? EmployeeUpdatedate
        {
            get { return _employeeUpdatedate; }
            internal set
            {
                if (_employeeUpdatedate != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEUPDATEDATE_PROP, _employeeUpdatedate, "_employeeUpdatedate");
                    _employeeUpdatedate = value;
                    Utilities.StripMilliseconds(ref _employeeUpdatedate);
                    PropertyHasChanged(Employee.FIELDEMPLOYEEUPDATEDATE_PROP);
                }
            }
        }

        #endregion

        #region EmployeeUpdateuid

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeUpdateuid"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeUpdateuid"/>.
        /// The size of the field is 32 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        public String EmployeeUpdateuid
        {
            get { return _employeeUpdateuid; }
            internal set
            {
                if (_employeeUpdateuid != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEUPDATEUID_PROP, _employeeUpdateuid, "_employeeUpdateuid");
                    _employeeUpdateuid = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEEUPDATEUID_PROP);
                }
            }
        }

        #endregion

        #region EmployeeFODControl

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeFODControl"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeFODControl"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("FOD Control",12)]
        public Byte? EmployeeFODControl
        {
            get { return _employeeFODControl; }
            set
            {
                // Read by IsFODControl and EmployeeFODControlLevel, with null read as 0.
                if (_employeeFODControl != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEFODCONTROL_PROP, _employeeFODControl, "_employeeFODControl");
                    _employeeFODControl = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEEFODCONTROL_PROP);
                }
            }
        }

        #endregion

        #region PasswordExpiration

        /// <summary>
        /// Gets or sets the value for <see cref="PasswordExpiration"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.PasswordExpiration"/>.
        /// </summary>
        [DataMember]
        public System.DateTime? PasswordExpiration
        {
            get { return _passwordExpiration; }
            set
            {
                // Milliseconds are stripped. ValidPasswordExpiration bounds the value for existing
                // records.
                if (_passwordExpiration != value)
                {
                    OnPropertyChanging(Employee.FIELDPASSWORDEXPIRATION_PROP, _passwordExpiration, "_passwordExpiration");
                    _passwordExpiration = value;
                    Utilities.StripMilliseconds(ref _passwordExpiration);
                    PropertyHasChanged(Employee.FIELDPASSWORDEXPIRATION_PROP);
                }
            }
        }

        #endregion

        #region POApprovalLimit

        /// <summary>
        /// Gets or sets the value for <see cref="POApprovalLimit"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.POApprovalLimit"/>.
        /// </summary>
        [DataMember]
        public Decimal? POApprovalLimit
        {
            get { return _pOApprovalLimit; }
            set
            {
                if (_pOApprovalLimit != value)
                {
                    OnPropertyChanging(Employee.FIELDPOAPPROVALLIMIT_PROP, _pOApprovalLimit, "_pOApprovalLimit");
                    _pOApprovalLimit = value;
                    PropertyHasChanged(Employee.FIELDPOAPPROVALLIMIT_PROP);
                }
            }
        }

        #endregion

        #region LoginDisabled

        /// <summary>
        /// Gets or sets the value for <see cref="LoginDisabled"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.LoginDisabled"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Login Disabled",-1)]
        public Boolean? LoginDisabled
        {
            get { return _loginDisabled; }
            set
            {
                if (_loginDisabled != value)
                {
                    OnPropertyChanging(Employee.FIELDLOGINDISABLED_PROP, _loginDisabled, "_loginDisabled");
                    _loginDisabled = value;
                    PropertyHasChanged(Employee.FIELDLOGINDISABLED_PROP);
                }
            }
        }

        #endregion

        #region LastLoginActivityDate

        /// <summary>
        /// Gets or sets the value for <see cref="LastLoginActivityDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.LastLoginActivityDate"/>.
        /// </summary>
        [DataMember]
        public System.DateTime? LastLoginActivityDate
        {
            get { return _lastLoginActivityDate; }
            set
            {
                if (_lastLoginActivityDate != value)
                {
                    OnPropertyChanging(Employee.FIELDLASTLOGINACTIVITYDATE_PROP, _lastLoginActivityDate, "_lastLoginActivityDate");
                    _lastLoginActivityDate = value;
                    Utilities.StripMilliseconds(ref _lastLoginActivityDate);
                    PropertyHasChanged(Employee.FIELDLASTLOGINACTIVITYDATE_PROP);
                }
            }
        }

        #endregion

        #region GroupAccount

        /// <summary>
        /// Gets or sets the value for <see cref="GroupAccount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.GroupAccount"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Group Account",-1)]
        public Boolean? GroupAccount
        {
            get { return _groupAccount; }
            set
            {
                if (_groupAccount != value)
                {
                    OnPropertyChanging(Employee.FIELDGROUPACCOUNT_PROP, _groupAccount, "_groupAccount");
                    _groupAccount = value;
                    PropertyHasChanged(Employee.FIELDGROUPACCOUNT_PROP);
                }
            }
        }

        #endregion

        #region LastReportEMailAddress

        /// <summary>
        /// Gets or sets the value for <see cref="LastReportEMailAddress"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.LastReportEMailAddress"/>.
        /// The size of the field is 255 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        public String LastReportEMailAddress
        {
            get { return _lastReportEMailAddress; }
            set
            {
                if (_lastReportEMailAddress != value)
                {
                    OnPropertyChanging(Employee.FIELDLASTREPORTEMAILADDRESS_PROP, _lastReportEMailAddress, "_lastReportEMailAddress");
                    _lastReportEMailAddress = value;
                    PropertyHasChanged(Employee.FIELDLASTREPORTEMAILADDRESS_PROP);
                }
            }
        }

        #endregion

        #region WindowsUserName

        /// <summary>
        /// Gets or sets the value for <see cref="WindowsUserName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.WindowsUserName"/>.
        /// The size of the field is 100 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        public String WindowsUserName
        {
            get { return _windowsUserName; }
            set
            {
                if (_windowsUserName != value)
                {
                    OnPropertyChanging(Employee.FIELDWINDOWSUSERNAME_PROP, _windowsUserName, "_windowsUserName");
                    _windowsUserName = value;
                    PropertyHasChanged(Employee.FIELDWINDOWSUSERNAME_PROP);
                }
            }
        }

        #endregion

        #region EmployeeSiteID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeSiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeSiteID"/>.
        /// The size of the field is 40 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Site ID",-1)]
        public String EmployeeSiteID
        {
            get { return _employeeSiteID; }
            set
            {
                // Changing it re-checks the local ID, badge, id and user-field rules that were
                // registered as its dependents.
                if (_employeeSiteID != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEESITEID_PROP, _employeeSiteID, "_employeeSiteID");
                    _employeeSiteID = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEESITEID_PROP);
                }
            }
        }

        #endregion

        #region EmployeeLocalID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeLocalID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeLocalID"/>.
        /// The size of the field is 16 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Local ID", -1)]
        public String EmployeeLocalID
        {
            get { return _employeeLocalID; }
            set
            {
                // Checked by UniqueLocalID, and preferred over Id by LocalOrGlobalID.
                if (_employeeLocalID != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEELOCALID_PROP, _employeeLocalID, "_employeeLocalID");
                    _employeeLocalID = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEELOCALID_PROP);
                }
            }
        }

        #endregion

        #region DefaultLocale

        /// <summary>
        /// Gets or sets the value for <see cref="DefaultLocale"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.DefaultLocale"/>.
        /// The size of the field is 8 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Language",-1)]
        public String DefaultLocale
        {
            get { return _defaultLocale; }
            set
            {
                if (_defaultLocale != value)
                {
                    OnPropertyChanging(Employee.FIELDDEFAULTLOCALE_PROP, _defaultLocale, "_defaultLocale");
                    _defaultLocale = value;
                    PropertyHasChanged(Employee.FIELDDEFAULTLOCALE_PROP);
                }
            }
        }

        #endregion

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.VendorNumber"/>.
        /// The size of the field is 16 characters. This is a sufficient database field
        /// and control size for most user environments.
        /// </summary>
        [DataMember]
        public String VendorNumber
        {
            get { return _vendorNumber; }
            set
            {
                if (_vendorNumber != value)
                {
                    OnPropertyChanging(Employee.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(Employee.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region EmployeeAccessLevel

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeAccessLevel"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.EmployeeAccessLevel"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Access Level",13)]
        public Byte? EmployeeAccessLevel
        {
            get { return _employeeAccessLevel; }
            set
            {
                // Range 0 to 3, checked by CompatibleAccessLevel and AuthorizedAccessLevel on new
                // records or when it changes.
                if (_employeeAccessLevel != value)
                {
                    OnPropertyChanging(Employee.FIELDEMPLOYEEACCESSLEVEL_PROP, _employeeAccessLevel, "_employeeAccessLevel");
                    _employeeAccessLevel = value;
                    PropertyHasChanged(Employee.FIELDEMPLOYEEACCESSLEVEL_PROP);
                }
            }
        }
        #endregion

        #region FingerPrintTemplate

        /// <summary>
        /// Gets or sets the value for <see cref="FingerPrintTemplate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.Employee.FingerPrintTemplate"/>.
        /// </summary>
        [DataMember]
        public Byte[] FingerPrintTemplate
        {
            get { return _fingerPrintTemplate; }
            set
            {
                // != on a byte array compares references, so assigning a new array with the same
                // bytes still counts as a change.
                if (_fingerPrintTemplate != value)
                {
                    OnPropertyChanging(Employee.FIELDFINGERPRINTTEMPLATE_PROP, _fingerPrintTemplate, "_fingerPrintTemplate");
                    _fingerPrintTemplate = value;
                    PropertyHasChanged(Employee.FIELDFINGERPRINTTEMPLATE_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region ListProperty

        /// <summary>
        /// This is property holding the transactions which are filtered for the collection.
        /// </summary>
        private static PropertyInfo<WORMapperReadOnlyListBase<Data.TRANS>> TransactionListProperty =
            RegisterProperty<WORMapperReadOnlyListBase<TRANS>>(new PropertyInfo<WORMapperReadOnlyListBase<TRANS>>("TransactionList"));

        #endregion

        #region PersistentFields

        /// <summary>
        /// Backing fields named exactly as the IObjectHelper indexer, IsDirtyField, CacheValue and
        /// GetPrimaryKeyMember refer to them.
        /// </summary>
        private String _id;//: StringField;
        private String _lastName;//: StringField;
        private String _firstName;//: StringField;
        private String _name;//: StringField;
        private String _employeePassword;//: StringField;
        private String _category;//: StringField;
        private String _user1;//: StringField;
        private String _user3;//: StringField;
        private String _user4;//: StringField;
        private String _user2;//: StringField;
        private String _accessCode;//: StringField;
        private String _accessCodeEx;//: StringField;
        private Int16? _beginTime;//: ShortField;
        private Int16? _endTime;//: ShortField;
        private Decimal? _costLimit;//: DecimalField;
        private Decimal? _costPerIssue;//: DecimalField;
        private Decimal? _monthToDate;//: DecimalField;
        private Decimal? _yearToDate;//: DecimalField;
        private Decimal? _weekToDate;//: DecimalField;
        private Decimal? _monthlyRedFlag;//: DecimalField;
        private Decimal? _yearlyRedFlag;//: DecimalField;
        private Decimal? _weeklyRedFlag;//: DecimalField;
        private Decimal? _lastYear;//: DecimalField;
        private Int16? _supplierLogin;//: ShortField;
        private String _user5;//: StringField;
        private String _user6;//: StringField;
        private Decimal? _employeeLaborRate;//: DecimalField;
        private String _badgeNumber;//: StringField;
        private Byte? _employeeInactive;//: ByteField;
        private Int32? _printCode;//: IntegerField;
        private String _faxNumber;//: StringField;
        private String _employeeEMailAddress;//: StringField;
        private String _supervisor;//: StringField;
        private DateTime? _employeeAdddate;//: AnsiDateTimeField;
        private String _employeeAdduid;//: StringField;
        private DateTime? _employeeUpdatedate;//: AnsiDateTimeField;
        private String _employeeUpdateuid;//: StringField;
        private Byte? _employeeFODControl;//: ByteField;
        private DateTime? _passwordExpiration;//: AnsiDateTimeField;
        private Decimal? _pOApprovalLimit;//: DecimalField;
        private Boolean? _loginDisabled;//: FlagField;
        private DateTime? _lastLoginActivityDate;//: AnsiDateTimeField;
        private Boolean? _groupAccount;//: FlagField;
        private String _lastReportEMailAddress;//: StringField;
        private String _windowsUserName;//: StringField;
        private String _employeeSiteID;//: StringField;
        private String _employeeLocalID;//: StringField;
        private String _defaultLocale;//: StringField;
        private String _vendorNumber;//: StringField;
        private Byte? _employeeAccessLevel;//: ByteField;
        private Byte[] _fingerPrintTemplate;//: ImageField;

        #endregion PersistentFields

        #region RelatedPropertyFields

        #region SecurityGroups

        /// <summary>
        /// Per-object site and crib access cache. It is NonSerialized and NotUndoable, so it is
        /// rebuilt on demand after UndoChangesComplete or CopyPermissionsFromEmployee sets it back
        /// to null.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private ValviVik.PrireZa.Data.Security.EmployeeSiteCache _employeeSiteCache;

        #endregion

        #region ListProperty

        /// <summary>
        /// This is property holding the security history for the collection.
        /// </summary>
        private static PropertyInfo<WORMapperReadOnlyListBase<VSecAuditHistory>> SecurityHistoryProperty =
            RegisterProperty<WORMapperReadOnlyListBase<VSecAuditHistory>>(new PropertyInfo<WORMapperReadOnlyListBase<VSecAuditHistory>>("SecurityHistory"));

        #endregion

        private static PropertyInfo<PagedEditableRootListBase<TRANS>> PagedTransactionListProperty =
            RegisterProperty<PagedEditableRootListBase<TRANS>>(new PropertyInfo<PagedEditableRootListBase<TRANS>>("PagedTransactionList"));

        #endregion RelatedPropertyFields

        #endregion Fields

        #region RelatedValueProperties

        /// <summary>
        /// Registered managed property that backs EmployeeSiteList through GetRelatedChildList.
        /// </summary>
        private static PropertyInfo<WORMapperBusinessListBase<EmployeeSite>> EmployeeSiteListProperty =
            RegisterProperty<WORMapperBusinessListBase<EmployeeSite>>(new PropertyInfo<WORMapperBusinessListBase<EmployeeSite>>("EmployeeSiteList"));

        /// <summary>
        ///Contains a collection of <see cref="ValviVik.PrireZa.Data.EmployeeSite"/> related to this <see cref="EMPLOYEE"/>.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<EmployeeSite> EmployeeSiteList
        {
            get
            {
                // Returns the related site rows through the registered property.
                return GetRelatedChildList<EmployeeSite>(EmployeeSiteListProperty);
            }
        }

        public ValviVik.PrireZa.Data.Security.EmployeeSiteCache EmployeeSiteCache
        {
            get
            {
                // Created on first use and attached to this employee.
                if (_employeeSiteCache == null)
                {
                    _employeeSiteCache = new ValviVik.PrireZa.Data.Security.EmployeeSiteCache();
                    _employeeSiteCache.Attach(this);
                }
                return _employeeSiteCache;
            }
        }

        /// <summary>
        /// Returns 1 for full access and 0 for none; under per-site security it returns whatever
        /// the cache reports. Global employees get 1. With site filtering alone, only an
        /// unassociated crib gives 0. With neither setting, every crib gives 1.
        /// </summary>
        public byte GetSiteCribAccessType(int nCrib)
        {
            if (IsGlobalAccess())
            {
                return 1;
            }
            else if (IsPerSiteSecurity())
            {
                return EmployeeSiteCache.GetCribAccessType(nCrib);
            }
            else if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.EnableSiteFiltering)
            {
                if (!IsAssociatedSite(nCrib))
                {
                    return 0;
                }
            }
            return 1;
        }

        public byte GetSiteAccessType(string siteID)
        {
            // A global level gives 1. Under per-site security the cache decides for the site, and
            // otherwise every site gives 1.
            if (EmployeeAccessLevel == (byte)AccessOptions.Global)
            {
                return 1;
            }
            if (IsPerSiteSecurity())
            {
                // get Single site access option
                return EmployeeSiteCache.GetSiteAccessType(siteID);
            }
            else
            {
                return 1;
            }
        }

        #endregion

        #region TableRelationships

			#region EmployeeBuyerGroupList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<EmployeeBuyerGroup> EmployeeBuyerGroupList
			{
				get
				{
					// Each child list is loaded through its registered property.
					return GetRelatedChildList<EmployeeBuyerGroup>(EmployeeBuyerGroupListProperty);
				}
			}
            #endregion // EmployeeBuyerGroupList
			#region EmployeeCraftList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<EmployeeCraft> EmployeeCraftList
			{
				get
				{
					// Rows added by AddCraftCode and flagged by RemoveCraftCode.
					return GetRelatedChildList<EmployeeCraft>(EmployeeCraftListProperty);
				}
			}
            #endregion // EmployeeCraftList
			#region EmployeeCribList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<EmployeeCrib> EmployeeCribList
			{
				get
				{
					// Read by FindCrib, IsAssignedCrib and GetCribCSVList.
					return GetRelatedChildList<EmployeeCrib>(EmployeeCribListProperty);
				}
			}
			#endregion // EmployeeCribList
			#region EmployeeSecurityList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<EmployeeSecurity> EmployeeSecurityList
			{
				get
				{
					// Group link rows that FindSecurityGroup searches.
					return GetRelatedChildList<EmployeeSecurity>(EmployeeSecurityListProperty);
				}
			}
            #endregion // EmployeeSecurityList
			#region EmployeeSecurityExtList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<EmployeeSecurityExt> EmployeeSecurityExtList
			{
				get
				{
					// Grant and deny rows managed by the Ext permission methods.
					return GetRelatedChildList<EmployeeSecurityExt>(EmployeeSecurityExtListProperty);
				}
			}
			#endregion // EmployeeSecurityExtList
            #region LinkedFilesList (child)

            [Browsable(false)]
            [DataMemberAttribute()]
            public WORMapperBusinessListBase<LinkedFiles> LinkedFilesList
            {
                get
                {
                    // Linked-file rows, tied to this record by the TableType=1 integrity rule.
                    return GetRelatedChildList<LinkedFiles>(LinkedFilesListProperty);
                }
            }
            #endregion // LinkedFilesList

            #region LoginHistoryList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<LoginHistory> LoginHistory
			{
				get
				{
					// Login history rows related through the registered property.
					return GetRelatedChildList<LoginHistory>(LoginHistoryProperty);
				}
			}
            #endregion // LoginHistoryList
			#region AuditHistoryList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<TableAuditHistory> AuditHistory
			{
				get
				{
					// Matched through the KeyValue column rather than the default relation.
					return GetRelatedChildList<TableAuditHistory>(AuditHistoryProperty, "KeyValue");
				}
			}
			#endregion // AuditHistoryList

			#region ToolbagList (child)

			[Browsable(false)]
			public WORMapperBusinessListBase<ToolBag> Toolbag
			{
				get
				{
					// ToolBag rows. Deleting them goes through DeleteReference, which first
					// removes their detail rows.
					return GetRelatedChildList<ToolBag>(ToolbagProperty);
				}
			}
            #endregion // ToolbagList
			#region WOHistoryList (child)

			[Browsable(false)]
			[ReadOnly(true)]
			public WORMapperBusinessListBase<WO> WOHistoryList
			{
				get
				{
					// Work orders related through the registered property.
					return GetRelatedChildList<WO>(WOHistoryListProperty);
				}
			}

			#endregion // WOHistoryList

        #endregion

        #region Backing field(s)

        #region EmployeeBuyerGroupList

			/// <summary>
			/// Registered managed property info for each child list above.
			/// </summary>
			private static PropertyInfo<WORMapperBusinessListBase<EmployeeBuyerGroup>> EmployeeBuyerGroupListProperty =
				RegisterProperty<WORMapperBusinessListBase<EmployeeBuyerGroup>>(new PropertyInfo<WORMapperBusinessListBase<EmployeeBuyerGroup>>("EmployeeBuyerGroupList"));

        #endregion

        #region EmployeeCraftList

			private static PropertyInfo<WORMapperBusinessListBase<EmployeeCraft>> EmployeeCraftListProperty =
				RegisterProperty<WORMapperBusinessListBase<EmployeeCraft>>(new PropertyInfo<WORMapperBusinessListBase<EmployeeCraft>>("EmployeeCraftList"));

        #endregion

        #region EmployeeCribList

			private static PropertyInfo<WORMapperBusinessListBase<EmployeeCrib>> EmployeeCribListProperty =
				RegisterProperty<WORMapperBusinessListBase<EmployeeCrib>>(new PropertyInfo<WORMapperBusinessListBase<EmployeeCrib>>("EmployeeCribList"));

        #endregion

        #region EmployeeSecurityList

			private static PropertyInfo<WORMapperBusinessListBase<EmployeeSecurity>> EmployeeSecurityListProperty =
				RegisterProperty<WORMapperBusinessListBase<EmployeeSecurity>>(new PropertyInfo<WORMapperBusinessListBase<EmployeeSecurity>>("EmployeeSecurityList"));

        #endregion

        #region EmployeeSecurityExtList

			private static PropertyInfo<WORMapperBusinessListBase<EmployeeSecurityExt>> EmployeeSecurityExtListProperty =
				RegisterProperty<WORMapperBusinessListBase<EmployeeSecurityExt>>(new PropertyInfo<WORMapperBusinessListBase<EmployeeSecurityExt>>("EmployeeSecurityExtList"));

        #endregion

        #region LinkedFilesList

            private static PropertyInfo<WORMapperBusinessListBase<LinkedFiles>> LinkedFilesListProperty =
                RegisterProperty<WORMapperBusinessListBase<LinkedFiles>>(new PropertyInfo<WORMapperBusinessListBase<LinkedFiles>>("LinkedFilesList"));

        #endregion

        #region LoginHistoryList

			private static PropertyInfo<WORMapperBusinessListBase<LoginHistory>> LoginHistoryProperty =
				RegisterProperty<WORMapperBusinessListBase<LoginHistory>>(new PropertyInfo<WORMapperBusinessListBase<LoginHistory>>("LoginHistory"));

        #endregion

        #region AuditHistoryList

			private static PropertyInfo<WORMapperBusinessListBase<TableAuditHistory>> AuditHistoryProperty =
				RegisterProperty<WORMapperBusinessListBase<TableAuditHistory>>(new PropertyInfo<WORMapperBusinessListBase<TableAuditHistory>>("AuditHistory"));

        #endregion

        #region ToolbagList

			private static PropertyInfo<WORMapperBusinessListBase<ToolBag>> ToolbagProperty =
				RegisterProperty<WORMapperBusinessListBase<ToolBag>>(new PropertyInfo<WORMapperBusinessListBase<ToolBag>>("Toolbag"));


        #endregion

        #region WOHistoryList

			private static PropertyInfo<WORMapperBusinessListBase<WO>> WOHistoryListProperty =
				RegisterProperty<WORMapperBusinessListBase<WO>>(new PropertyInfo<WORMapperBusinessListBase<WO>>("WOHistoryList"));

        #endregion

        #endregion

        #region Primary key

        /// <summary>
        /// The key value is the raw _id, so it changes when the Id setter changes it.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _id;
        }

        protected override string GetPrimaryKeyMember()
        {
            // "_id" is the member name used with IsDirtyField and CacheValue.
            return "_id";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Maps a backing-field name to its value. Names not listed are passed to
        /// IObjectHelperUnknownGet.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_id":
                        return _id;
                    case "_lastName":
                        return _lastName;
                    case "_firstName":
                        return _firstName;
                    case "_name":
                        return _name;
                    case "_employeePassword":
                        return _employeePassword;
                    case "_category":
                        return _category;
                    case "_user1":
                        return _user1;
                    case "_user3":
                        return _user3;
                    case "_user4":
                        return _user4;
                    case "_user2":
                        return _user2;
                    case "_accessCodeEx":
                        return _accessCodeEx;
                    case "_accessCode":
                        return _accessCode;
                    case "_beginTime":
                        return _beginTime;
                    case "_endTime":
                        return _endTime;
                    case "_costLimit":
                        return _costLimit;
                    case "_costPerIssue":
                        return _costPerIssue;
                    case "_monthToDate":
                        return _monthToDate;
                    case "_yearToDate":
                        return _yearToDate;
                    case "_weekToDate":
                        return _weekToDate;
                    case "_monthlyRedFlag":
                        return _monthlyRedFlag;
                    case "_yearlyRedFlag":
                        return _yearlyRedFlag;
                    case "_weeklyRedFlag":
                        return _weeklyRedFlag;
                    case "_lastYear":
                        return _lastYear;
                    case "_supplierLogin":
                        return _supplierLogin;
                    case "_user5":
                        return _user5;
                    case "_user6":
                        return _user6;
                    case "_employeeLaborRate":
                        return _employeeLaborRate;
                    case "_badgeNumber":
                        return _badgeNumber;
                    case "_employeeInactive":
                        return _employeeInactive;
                    case "_printCode":
                        return _printCode;
                    case "_faxNumber":
                        return _faxNumber;
                    case "_employeeEMailAddress":
                        return _employeeEMailAddress;
                    case "_supervisor":
                        return _supervisor;
                    case "_employeeAdddate":
                        return _employeeAdddate;
                    case "_employeeAdduid":
                        return _employeeAdduid;
                    case "_employeeUpdatedate":
                        return _employeeUpdatedate;
                    case "_employeeUpdateuid":
                        return _employeeUpdateuid;
                    case "_employeeFODControl":
                        return _employeeFODControl;
                    case "_passwordExpiration":
                        return _passwordExpiration;
                    case "_pOApprovalLimit":
                        return _pOApprovalLimit;
                    case "_loginDisabled":
                        return _loginDisabled;
                    case "_lastLoginActivityDate":
                        return _lastLoginActivityDate;
                    case "_groupAccount":
                        return _groupAccount;
                    case "_lastReportEMailAddress":
                        return _lastReportEMailAddress;
                    case "_windowsUserName":
                        return _windowsUserName;
                    case "_employeeSiteID":
                        return _employeeSiteID;
                    case "_employeeLocalID":
                        return _employeeLocalID;
                    case "_defaultLocale":
                        return _defaultLocale;
                    case "_vendorNumber":
                        return _vendorNumber;
                    case "_employeeAccessLevel":
                        return _employeeAccessLevel;
                    case "_fingerPrintTemplate":
                        return _fingerPrintTemplate;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value is ignored and the field keeps its current value,
                // such as a default set earlier.
                if (value == null && IsLoading)
                {
                    return;
                }
                // Direct field writes skip change notification and rules. A wrongly typed value,
                // such as a boxed int for _beginTime (Int16?), throws InvalidCastException.
                switch (memberName)
                {
                    case "_id":
                        _id = (String)value;
                        break;
                    case "_lastName":
                        _lastName = (String)value;
                        break;
                    case "_firstName":
                        _firstName = (String)value;
                        break;
                    case "_name":
                        _name = (String)value;
                        break;
                    case "_employeePassword":
                        _employeePassword = (String)value;
                        break;
                    case "_category":
                        _category = (String)value;
                        break;
                    case "_user1":
                        _user1 = (String)value;
                        break;
                    case "_user3":
                        _user3 = (String)value;
                        break;
                    case "_user4":
                        _user4 = (String)value;
                        break;
                    case "_user2":
                        _user2 = (String)value;
                        break;
                    case "_accessCodeEx":
                        _accessCodeEx = (String)value;
                        break;
                    case "_accessCode":
                        _accessCode = (String)value;
                        break;
                    case "_beginTime":
                        _beginTime = (Int16?)value;
                        break;
                    case "_endTime":
                        _endTime = (Int16?)value;
                        break;
                    case "_costLimit":
                        _costLimit = (Decimal?)value;
                        break;
                    case "_costPerIssue":
                        _costPerIssue = (Decimal?)value;
                        break;
                    case "_monthToDate":
                        _monthToDate = (Decimal?)value;
                        break;
                    case "_yearToDate":
                        _yearToDate = (Decimal?)value;
                        break;
                    case "_weekToDate":
                        _weekToDate = (Decimal?)value;
                        break;
                    case "_monthlyRedFlag":
                        _monthlyRedFlag = (Decimal?)value;
                        break;
                    case "_yearlyRedFlag":
                        _yearlyRedFlag = (Decimal?)value;
                        break;
                    case "_weeklyRedFlag":
                        _weeklyRedFlag = (Decimal?)value;
                        break;
                    case "_lastYear":
                        _lastYear = (Decimal?)value;
                        break;
                    case "_supplierLogin":
                        _supplierLogin = (Int16?)value;
                        break;
                    case "_user5":
                        _user5 = (String)value;
                        break;
                    case "_user6":
                        _user6 = (String)value;
                        break;
                    case "_employeeLaborRate":
                        _employeeLaborRate = (Decimal?)value;
                        break;
                    case "_badgeNumber":
                        _badgeNumber = (String)value;
                        break;
                    case "_employeeInactive":
                        _employeeInactive = (Byte?)value;
                        break;
                    case "_printCode":
                        _printCode = (Int32?)value;
                        break;
                    case "_faxNumber":
                        _faxNumber = (String)value;
                        break;
                    case "_employeeEMailAddress":
                        _employeeEMailAddress = (String)value;
                        break;
                    case "_supervisor":
                        _supervisor = (String)value;
                        break;
                    case "_employeeAdddate":
                        _employeeAdddate = (DateTime?)value;
                        break;
                    case "_employeeAdduid":
                        _employeeAdduid = (String)value;
                        break;
                    case "_employeeUpdatedate":
                        _employeeUpdatedate = (DateTime?)value;
                        break;
                    case "_employeeUpdateuid":
                        _employeeUpdateuid = (String)value;
                        break;
                    case "_employeeFODControl":
                        _employeeFODControl = (Byte?)value;
                        break;
                    case "_passwordExpiration":
                        _passwordExpiration = (DateTime?)value;
                        break;
                    case "_pOApprovalLimit":
                        _pOApprovalLimit = (Decimal?)value;
                        break;
                    case "_loginDisabled":
                        _loginDisabled = (Boolean?)value;
                        break;
                    case "_lastLoginActivityDate":
                        _lastLoginActivityDate = (DateTime?)value;
                        break;
                    case "_groupAccount":
                        _groupAccount = (Boolean?)value;
                        break;
                    case "_lastReportEMailAddress":
                        _lastReportEMailAddress = (String)value;
                        break;
                    case "_windowsUserName":
                        _windowsUserName = (String)value;
                        break;
                    case "_employeeSiteID":
                        _employeeSiteID = (String)value;
                        break;
                    case "_employeeLocalID":
                        _employeeLocalID = (String)value;
                        break;
                    case "_defaultLocale":
                        _defaultLocale = (String)value;
                        break;
                    case "_vendorNumber":
                        _vendorNumber = (String)value;
                        break;
                    case "_employeeAccessLevel":
                        _employeeAccessLevel = (Byte?)value;
                        break;
                    case "_fingerPrintTemplate":
                        _fingerPrintTemplate = (Byte[])value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        #region IComparable<EMPLOYEE> Members

        /// <summary>
        /// Orders by id with culture-sensitive String.Compare. A null other throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(EMPLOYEE other)
        {
            return String.Compare(_id, other._id);
        }

        #endregion

        // ctors
        public EMPLOYEE()
		{

		}
    }
}
