/*
 * Builds SQL WHERE fragments that limit table queries to the sites and cribs the current employee
 * may see, or to one chosen site and its child sites. The manager's constructor builds one
 * SiteFilter per table, and each entry carries up to three format strings. In FilterString and
 * CribFilterString the {0} takes an employee id; in InFilterString it takes a site id. Global
 * returns the shared manager, which is also stored in the web session. GetSQLFilterBuilder chooses
 * which strings apply from the filtering flags and the CribSecurity setting. GetList adds the
 * result to a caller's filter before loading a list, and ChildFilterEventHandler does the same for
 * child lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using static ValviVik.PrireZa.Data.Security.SecurityMgrProxy;
using ValviVik.PrireZa.BOL.Util;
using System.Web;

namespace ValviVik.PrireZa.BOL.Managers
{
    public class SiteFilterManager
    {
        #region SiteFilter
        /// <summary>
        /// One table's rule: the table, the column that links it to a site or crib, and an optional
        /// foreign table through which the site is reached.
        /// </summary>
        public class SiteFilter
        {
            /// <summary>
            /// Fills in whatever the caller left out, in this order: foreign table and key, then
            /// the site column, then the crib filter, then the employee and site filters. An object
            /// initializer runs after this body, so any strings it sets replace the ones generated
            /// here.
            /// </summary>
            public SiteFilter(string table, string key = null, string siteIdField=null, string foreignTable=null, string foreignKey=null, string filterString = null)
            {
                // A supplied filterString also becomes InFilterString, unless an initializer sets
                // InFilterString separately later.
                var inFilterString = filterString;
                Table = table;
                Key = key;
                if (string.IsNullOrEmpty(foreignTable) || string.IsNullOrEmpty(foreignKey))
                {
                    // Finds a foreign-key rule that starts from this table's key column. With a
                    // null key no rule can match, because string.Equals(null, ...) is false, so
                    // tables such as PO get no foreign table.
                    var rule = ReferentialIntegrityRules.GetForeignKeyRules(table)
                        .FirstOrDefault(q => q.ForeignKeyTable.Equals(table, StringComparison.OrdinalIgnoreCase) && q.ForeignColumnName.Equals(key, StringComparison.OrdinalIgnoreCase));
                    if (rule != null)
                    {
                        foreignTable = rule.PrimaryKeyTable;
                        foreignKey = rule.DisplayPrimaryColumn;
                    }
                }
                ForeignTable = foreignTable;
                ForeignKey = foreignKey;

                if (string.IsNullOrEmpty(siteIdField))
                {
                    if (siteProfileRules == null)
                    {
                        siteProfileRules = ReferentialIntegrityRules.GetRules("SiteProfile", true);
                    }
                    // Without SiteProfile rules no site column can be found for any table, so
                    // building the filter fails here.
                    if (siteProfileRules.Count == 0) throw new Exception("No Site Profile Rules");

                    // Searches the foreign table if there is one, otherwise the table itself, for
                    // a column that references SiteProfile.SiteID. If none matches, the key column
                    // is taken to hold the site id.
                    var siteRule = siteProfileRules
                        .FirstOrDefault(q => q.ForeignKeyTable.Equals(string.IsNullOrEmpty(foreignTable) ? table : foreignTable, StringComparison.OrdinalIgnoreCase) && q.DisplayPrimaryColumn.Equals("SiteID", StringComparison.OrdinalIgnoreCase));
                    if (siteRule != null)
                    {
                        siteIdField = siteRule.ForeignColumnName;
                    }
                    else
                    {
                        siteIdField = key;
                    }
                        
                }

                // SiteIDField ends up empty only when both the resolved column and the key are
                // empty.
                SiteIDField = string.IsNullOrEmpty(siteIdField)?key:siteIdField;

                // A crib filter is made only when the key or the foreign key is a CRIB or CRIBBIN
                // column. Otherwise CribFilterString stays null, and callers fall back to
                // FilterString.
                if ("CRIBBIN".Equals(key, StringComparison.OrdinalIgnoreCase) || "CRIB".Equals(key, StringComparison.OrdinalIgnoreCase)
                    || "CRIBBIN".Equals(foreignKey, StringComparison.OrdinalIgnoreCase) || "CRIB".Equals(foreignKey, StringComparison.OrdinalIgnoreCase))
                {
                    CribFilterString = SiteFilterManager.CreateCribFilter(table, key, foreignTable, foreignKey);
                }

                // Generation happens only when no filterString was passed in. CreateSiteFilter
                // returns an empty string while CribSecurity is off, whereas CreateInSiteFilter
                // always returns text.
                if (string.IsNullOrEmpty(filterString))
                {
                    inFilterString = CreateInSiteFilter(table, key, SiteIDField, foreignTable, foreignKey);
                    filterString = CreateSiteFilter(table, key, SiteIDField, foreignTable, foreignKey);
                }
                
                InFilterString = inFilterString;
                FilterString = filterString;
                
            }

            /// <summary>
            /// The SiteProfile rules that the constructor reads when no site column was given.
            /// </summary>
            List<ReferentialIntegrityRule> siteProfileRules = null;

            public string Table { get; private set; }

            public string Key { get; private set; }

            public string SiteIDField { get; private set; }

            public string ForeignTable { get; private set; }

            public string ForeignKey { get; private set; }


            /// <summary>
            /// Employee-scoped filter whose {0} takes an employee id. It is empty when CribSecurity
            /// was off at construction and no filter was supplied.
            /// </summary>
            public String FilterString { get; set; }

            /// <summary>The filter's format string ({0}: a site id), so that a SiteFilter reads as its text.</summary>
            public static implicit operator string(SiteFilter filter)
            {
                return filter == null ? null : filter.FilterString;
            }

            /// <summary>
            /// Site-scoped filter whose {0} takes a site id. It matches rows of that site or of any
            /// site whose PARENTSITEID is that site.
            /// </summary>
            public String InFilterString { get; set; }

            /// <summary>
            /// Crib-scoped employee filter. When set, GetSQLFilterBuilder and
            /// ChildFilterEventHandler use it instead of FilterString under crib security.
            /// </summary>
            public String CribFilterString { get; set; }
        }

        /// <summary>
        /// Holds the one shared manager. The explicit static constructor stops C# from initializing
        /// the field before this class is first used.
        /// </summary>
        class SingletonManager
        {
            static SingletonManager() { }

            internal static readonly SiteFilterManager _manager = new SiteFilterManager();
        }
        /// <summary>
        /// One entry per table name. Lookups ignore case and take the first entry that matches.
        /// </summary>
        private List<SiteFilter> _siteFilterList;
        #endregion

        /// <summary>
        /// Object returned is always associated with current web request, if in web context, otherwise uses static instance
        /// </summary>
        /// <summary>The manager of the current web request (Global), as the web base names it.</summary>
        public static SiteFilterManager GlobalManager
        {
            get { return Global; }
        }

        /// <summary>
        /// Outside a web request, or when there is no session, it returns the static instance.
        /// Inside a session it stores that same instance under "SiteFilterManager" on first use and
        /// afterwards returns whatever that key holds.
        /// </summary>
        public static SiteFilterManager Global
        {
            get
            {
                if (HttpContext.Current == null || HttpContext.Current.Session == null)
                {
                    return SingletonManager._manager;
                }
                if (HttpContext.Current.Session["SiteFilterManager"] == null)
                {
                    HttpContext.Current.Session["SiteFilterManager"] = SingletonManager._manager;
                }
                return HttpContext.Current.Session["SiteFilterManager"] as SiteFilterManager;
            }
        }

        

        /// <summary>
        /// Computes every table's filter strings once, using the CribSecurity setting and the
        /// referential-integrity rules as they are at that moment.
        /// </summary>
        public SiteFilterManager()
        {
            if (_siteFilterList == null)
            {
                _siteFilterList = new List<SiteFilter>();

                //add tables with non-standard structures.
                _siteFilterList.Add(new SiteFilter("CRIB", "CRIB"));

                // Only the table name is given for these tables. The site column comes from the
                // SiteProfile rules, and without a CRIB key no crib filter is made.
                _siteFilterList.Add(new SiteFilter("PO", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("EMPLOYEE", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("USER1", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("USER2", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("USER3", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("USER4", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("USER5", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("USER6", null, null, null, null, null));
                _siteFilterList.Add(new SiteFilter("RECOVERYBILL", null, null, null, null, null));

                _siteFilterList.Add(new SiteFilter("BLANKETPO", null, null, null, null, null));

                // SiteProfile is filtered on its own SiteID and PARENTSITEID, so the hand-written
                // strings replace the generated ones.
                _siteFilterList.Add(new SiteFilter("SITEPROFILE", "SITEID")
                    {
                        FilterString = "EXISTS(SELECT * FROM VEMPLOYEESITE t2 WHERE siteprofile.SiteID=t2.SITEID AND t2.employeeid={0} AND t2.siteaccessoption <> 0)",
                        InFilterString = "(siteprofile.SiteID={0} OR siteprofile.PARENTSITEID={0})"
                    });
                
                // The site column is passed in, so no SiteProfile lookup is done for CRAFTCODE.
                _siteFilterList.Add(new SiteFilter("CRAFTCODE", "CRAFTCODE", "CRAFTCODESITEID"));
                _siteFilterList.Add(new SiteFilter("STATION", "CRIB"));
                _siteFilterList.Add(new SiteFilter("TRANS", "CRIB"));
                // CHECKOUT reaches its site through STATION and then CRIB, but the generators
                // build only one join, so both site strings are written out by hand. Its crib
                // filter is still generated. With CribSecurity on it reads "EXISTS (SELECT * FROM
                // STATION WHERE STATION.CRIBBIN=CHECKOUT.CRIBBIN AND EXISTS (...
                // STATION.crib=t2.crib ...))".
                _siteFilterList.Add(new SiteFilter("CHECKOUT", "CRIBBIN", null, "STATION", "CRIBBIN") 
                    { 
                        FilterString = "(EXISTS (SELECT * FROM STATION INNER JOIN Crib ON STATION.Crib=CRIB.Crib WHERE  CHECKOUT.CRIBBIN=STATION.CRIBBIN AND EXISTS (select * from VEMPLOYEESITE t2 where CRIB.SITEID=t2.siteid AND t2.employeeid={0} AND t2.siteaccessoption <> 0)))", 
                        InFilterString="(EXISTS (SELECT * FROM STATION INNER JOIN Crib ON STATION.Crib=CRIB.Crib INNER JOIN SITEPROFILE ON CRIB.SiteID=SITEPROFILE.SITEID WHERE STATION.CRIBBIN=CHECKOUT.CRIBBIN AND (CRIB.SiteID={0} OR SITEPROFILE.PARENTSITEID={0})))"
                    });

                _siteFilterList.Add(new SiteFilter("PODETAIL", "CRIB"));
                // The key name differs from the foreign key: RESERVATIONDETAIL.RESERVATIONCRIB
                // links to CRIB.CRIB. Because the foreign key is CRIB, a crib filter is built on
                // RESERVATIONDETAIL.RESERVATIONCRIB.
                _siteFilterList.Add(new SiteFilter("RESERVATIONDETAIL", "RESERVATIONCRIB", null, "CRIB", "CRIB"));
                _siteFilterList.Add(new SiteFilter("EMPLOYEECRIB", "CRIB", null, "CRIB", "CRIB"));
                _siteFilterList.Add(new SiteFilter("ITEMINVENTORY", "CRIB", null, "CRIB", "CRIB"));
                // A transfer matches when either its source crib or its destination crib
                // qualifies. That is why all three strings test both CRIBFROM and CRIBTO rather
                // than the single key.
                _siteFilterList.Add(new SiteFilter("TRANSFERS", "CRIBFROM", null, "CRIB", "CRIB") 
                {
                    CribFilterString = "EXISTS (select * from vemployeesitecrib t2 where (TRANSFERS.cribfrom=t2.crib OR TRANSFERS.cribto=t2.crib) AND t2.employeeid={0} AND t2.siteaccessoption <> 0 AND t2.CribAccessOption<> 0)",
                    FilterString="EXISTS (SELECT * FROM CRIB WHERE  (CRIB.CRIB=TRANSFERS.CRIBFROM OR CRIB.CRIB=TRANSFERS.CRIBTO)  AND EXISTS (select * from VEMPLOYEESITE t2 where CRIB.SiteID=t2.siteid AND t2.employeeid={0} AND t2.siteaccessoption <> 0))",
                    InFilterString = "EXISTS (SELECT * FROM CRIB INNER JOIN SITEPROFILE ON CRIB.SiteID=SITEPROFILE.SITEID WHERE (CRIB.CRIB=TRANSFERS.CRIBFROM OR CRIB.CRIB=TRANSFERS.CRIBTO) AND (CRIB.SiteID={0} OR SITEPROFILE.PARENTSITEID={0}))" 
                });

                _siteFilterList.Add(new SiteFilter("VCRIBITEMSUMMARY", "CRIB", null, "CRIB", "CRIB"));
                // Serials with no home crib pass all three filters; every other serial is tested
                // through its HomeCrib.
                _siteFilterList.Add(new SiteFilter("ITEMSERIAL", "HOMECRIB", null, "CRIB", "CRIB") 
                {
                    CribFilterString = "(ITEMSERIAL.HomeCrib IS NULL  OR EXISTS (SELECT * from vemployeesitecrib t2 WHERE T2.Crib=ItemSerial.HomeCrib AND t2.employeeid={0} AND t2.siteaccessoption <> 0 AND t2.CribAccessOption<> 0))",
                    FilterString = "(ITEMSERIAL.HomeCrib IS NULL  OR EXISTS (SELECT * FROM CRIB INNER JOIN ItemSerial ON ITEMSERIAL.HomeCrib=CRIB.CRIB " +
						                        "WHERE EXISTS (SELECT * from VEMPLOYEESITE t2 " +
                                               "WHERE CRIB.SiteID=t2.SITEID AND t2.employeeid={0} AND t2.siteaccessoption <> 0)))",
                    InFilterString = "(ITEMSERIAL.HomeCrib IS NULL OR EXISTS (SELECT * FROM CRIB INNER JOIN SITEPROFILE ON CRIB.SiteID=SITEPROFILE.SITEID WHERE CRIB.CRIB=ITEMSERIAL.HOMECRIB AND (CRIB.SiteID={0} OR SITEPROFILE.PARENTSITEID={0})))"
                });
                
            }
        }

        #region SiteFilter Properties
        /// <summary>
        /// Full filtering is on for the web role every time, and elsewhere only when the setting is
        /// enabled and EmployeeAccessLevel is below 3.
        /// </summary>
        public static bool IsSiteFilteringActive
        {
            get
            {
                return ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.Web ||
                    (GlobalSettingsCache.EnableSiteFiltering && ContextHelper.EmployeeAccessLevel < 3);
            }
        }

        /// <summary>
        /// This is true whenever IsSiteFilteringActive is true, because it drops the access-level
        /// test. GetSQLFilterBuilder relies on it to apply the site-id filter on its own.
        /// </summary>
        public static bool IsSimpleSiteFilteringActive
        {
            get
            {
                return ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.Web || (GlobalSettingsCache.EnableSiteFiltering);
            }
        }
        public List<SiteFilterManager.SiteFilter> SiteFilterList
        {
            get { return _siteFilterList; }
            private set { }
        }
        #endregion

        #region Static Helpers
        /// <summary>
        /// Returns an empty string unless CribSecurity is on. {{0}} leaves a literal {0} for the
        /// employee id to be filled in later. A CRIBBIN key reads the crib column of the table
        /// itself, or of the foreign table joined on foreignKey. Any other key column is matched
        /// directly, so ("STATION","CRIB") gives "...where STATION.CRIB=t2.crib AND
        /// t2.employeeid={0}...".
        /// </summary>
        public static string CreateCribFilter(string table, string key = "CRIB", string foreignTable = "", string foreignKey = "")
        {
            string cribFilter = String.Empty;
            if (GlobalSettingsCache.CribSecurity)
            {
                if (String.IsNullOrEmpty(key))
                {
                    key = "CRIB";
                }
                if ("CRIBBIN".Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(foreignTable) || table.Equals(foreignTable, StringComparison.OrdinalIgnoreCase))
                    {
                        cribFilter = String.Format("EXISTS (select * from vemployeesitecrib t2 where {0}.crib=t2.crib AND t2.employeeid={{0}} AND t2.siteaccessoption <> 0 AND t2.CribAccessOption<> 0)",
                                                    table);

                    }
                    else
                    {
                        cribFilter = String.Format(
                            "EXISTS (SELECT * FROM {0} WHERE {0}.{1}={2}.{3} AND EXISTS (select * from vemployeesitecrib t2 where {0}.crib=t2.crib AND t2.employeeid={{0}} AND t2.siteaccessoption <> 0 AND t2.CribAccessOption<> 0))",
                            foreignTable, foreignKey, table, key);
                    }
                }
                else
                {
                    cribFilter = String.Format("EXISTS (select * from vemployeesitecrib t2 where {0}.{1}=t2.crib AND t2.employeeid={{0}} AND t2.siteaccessoption <> 0 AND t2.CribAccessOption<> 0)",
                                                table, key);
                }
            }
            return cribFilter;
        }

        /// <summary>
        /// Returns an empty string unless CribSecurity is on. When a foreign table is given, the
        /// site column is read there. For example, ("ITEMINVENTORY","CRIB","SITEID","CRIB","CRIB")
        /// gives "EXISTS (SELECT * FROM CRIB WHERE CRIB.CRIB=ITEMINVENTORY.CRIB AND EXISTS (...
        /// CRIB.SITEID=t2.siteid ...))".
        /// </summary>
        public static string CreateSiteFilter(string table, string key = "SITEID", string siteIDField = "SITEID", string foreignTable = "", string foreignKey = "")
        {
            String siteFilter = String.Empty;
            if (GlobalSettingsCache.CribSecurity)
            {
                if (String.IsNullOrEmpty(key))
                {
                    key = "SITEID";
                }
                if (String.IsNullOrEmpty(siteIDField))
                {
                    siteIDField = "SITEID";
                }

                if (string.IsNullOrEmpty(foreignTable) || table.Equals(foreignTable, StringComparison.OrdinalIgnoreCase))
                {
                    siteFilter = String.Format("EXISTS (select * from VEMPLOYEESITE t2 where {0}.{1}=t2.siteid AND t2.employeeid={{0}} AND t2.siteaccessoption <> 0)",
                                                table, siteIDField);
                }
                else
                {
                    siteFilter = String.Format("EXISTS (SELECT * FROM {0} WHERE {0}.{1}={2}.{3} AND EXISTS (select * from VEMPLOYEESITE t2 where {0}.{4}=t2.siteid AND t2.employeeid={{0}} AND t2.siteaccessoption <> 0))",
                                                foreignTable, foreignKey, table, key, siteIDField);
                }
            }
            return siteFilter;
        }

        /// <summary>
        /// Built whether or not CribSecurity is on, and it matches the site or its children. For
        /// example, ("PO","SITEID") gives "(PO.SITEID={0} OR EXISTS (SELECT * FROM SITEPROFILE
        /// WHERE SITEPROFILE.SITEID=PO.SITEID AND SITEPROFILE.PARENTSITEID={0}))".
        /// </summary>
        public static string CreateInSiteFilter(string table, string key = "SITEID", string siteIDField = "SITEID", string foreignTable = "", string foreignKey = "")
        {
            if (String.IsNullOrEmpty(key))
            {
                key = "SITEID";
            }
            if (String.IsNullOrEmpty(siteIDField))
            {
                siteIDField = "SITEID";
            }

            string siteFilter;
            if (string.IsNullOrEmpty(foreignTable) || table.Equals(foreignTable, StringComparison.OrdinalIgnoreCase))
            {
                siteFilter = String.Format("({0}.{1}={{0}} OR EXISTS (SELECT * FROM SITEPROFILE WHERE SITEPROFILE.SITEID={0}.{1} AND SITEPROFILE.PARENTSITEID={{0}}))",
                                            table, siteIDField);

            }
            else
            {
                siteFilter = String.Format("(EXISTS (SELECT * FROM {0} INNER JOIN SITEPROFILE ON {0}.{4}=SITEPROFILE.SITEID WHERE {0}.{1}={2}.{3} AND ({0}.{4}={{0}} OR SITEPROFILE.PARENTSITEID={{0}})))",
                                            foreignTable, foreignKey, table, key, siteIDField);
            }
            return siteFilter;
        }
        #endregion


        /// <summary>
        /// Matches the type's short Name against the Table entries, ignoring case.
        /// </summary>
        public string GetSiteFilterString(Type type)
        {
            return GetSiteFilterString(type.Name);
        }

        /// <summary>
        /// Returns an empty string, not null, when the table has no entry.
        /// </summary>
        public string GetSiteFilterString(string tablename)
        {
            var siteFilter = _siteFilterList.FirstOrDefault(q => q.Table.Equals(tablename, StringComparison.OrdinalIgnoreCase));
            if (siteFilter != null)
            {
                return siteFilter.FilterString;
            }
            return string.Empty;
        }

        public SiteFilter GetSiteFilter(Type type)
        {
            return GetSiteFilter(type.Name);
        }

        /// <summary>
        /// Returns null when the table has no entry, and GetSQLFilterBuilder and
        /// ChildFilterEventHandler then add no site filter.
        /// </summary>
        public SiteFilter GetSiteFilter(string tablename)
        {
            return _siteFilterList.Find(q => q.Table.Equals(tablename, StringComparison.OrdinalIgnoreCase));
        }


        /// <summary>
        /// Splits the builder into its filter text and parameters; a null builder means the caller
        /// adds no filter of its own.
        /// </summary>
        public static IList GetList(Type aType, SQLFilterBuilder filter = null, string strSort = null, string filterBySiteId = null)
        {
            return GetList(aType, filterBySiteId, filter == null ? null : filter.GetFilterString(), strSort, filter == null ? null : filter.Parameters);
        }
        /// <summary>
        /// Wraps the caller's filter in parentheses so that its ORs stay inside the added AND, then
        /// appends the site filter; with no caller filter the site filter is appended on its own.
        /// An empty sort uses the type's default order. If ServerModeRecommended accepts the
        /// criteria against ServerModeThreshold, a paged editable list is returned; otherwise a
        /// read-only list is.
        /// </summary>
        public static IList GetList(Type objectType, string filterBySiteId, string strFilter = null, string strSort = null, params object[] parameters)
        {
            if (string.IsNullOrEmpty(strSort))
            {
                strSort = ObjectListFactory.GetDefaultSortOrder(objectType);
            }

            SQLFilterBuilder filter = new SQLFilterBuilder();
            if (!string.IsNullOrEmpty(strFilter))
            {
                filter.AppendWhereSQL("AND", string.Format("({0})", strFilter), parameters);
            }
            
            var siteFilter = SiteFilterManager.GetSQLFilterBuilder(objectType, filterBySiteId);

            if (siteFilter.Length > 0)
            {
                if (filter.Length > 0)
                {
                    filter.AppendWhereSQL("AND", siteFilter);
                }
                else
                {
                    filter.Append(siteFilter);
                }
            }

            var criteria = new ObjectQueryCriteria(filter.GetFilterString(), strSort);
            criteria.Parameters = filter.Parameters;

            if (ObjectListFactory.ServerModeRecommended(objectType, criteria, ObjectListFactory.ServerModeThreshold))
            {
                return ObjectListFactory.GetPagedEditableRootList(objectType, criteria);
            }
            return ObjectListFactory.GetReadOnlyList(objectType, filter.GetFilterString(), strSort, filter.Parameters);
        }


        /// <summary>
        /// Returns an empty builder when neither flag is on or the type has no SiteFilter. Under
        /// full filtering with CribSecurity, it adds the crib filter if one exists, else the
        /// employee filter. It then adds the site filter whenever a SiteId is known. With
        /// CribSecurity on and a SiteId given, both filters are ANDed together.
        /// </summary>
        public static SQLFilterBuilder GetSQLFilterBuilder(Type ObjectType, string SiteId=null, string UserId=null)
        {
            var filter = new SQLFilterBuilder();
            if (SiteFilterManager.IsSiteFilteringActive || SiteFilterManager.IsSimpleSiteFilteringActive)
            {
                var siteFilter = Global.GetSiteFilter(ObjectType);
                if (siteFilter != null)
                {
                    // CribSecurity is read through InMemoryCache under "CribSecurity", so this
                    // check may see a cached value rather than the value the SiteFilter strings
                    // were built with.
                    var security = (bool)InMemoryCache.Global.GetOrSet<object>("CribSecurity", () => GlobalSettingsCache.CribSecurity);
                    if (SiteFilterManager.IsSiteFilteringActive)
                    {
                        if (security)
                        {
                            if (string.IsNullOrEmpty(siteFilter.CribFilterString))
                            {
                                // AppendFormat writes the employee id into the text at {0},
                                // whereas InFilterString below receives SiteId as an argument of
                                // AppendWhereSQL.
                                filter.AppendFormat(siteFilter.FilterString, UserId ?? EMPLOYEE.GetCurrentUserId());
                            }
                            else
                            {
                                filter.AppendFormat(siteFilter.CribFilterString, UserId ?? EMPLOYEE.GetCurrentUserId());
                            }
                        }
                    }
                    // Without CribSecurity a site is required, so a missing SiteId is resolved
                    // here.
                    if (!security && string.IsNullOrEmpty(SiteId))
                    {
                        
                        // Fallback order: the selected site, then the context's site, then the
                        // current employee's own site; if all are empty, an exception is thrown.
                        if (!string.IsNullOrEmpty(ContextHelper.SelectedSiteID))
                        {
                            SiteId = ContextHelper.SelectedSiteID;
                        }
                        else if(!string.IsNullOrEmpty(ContextHelper.SiteID))
                        {
                            SiteId = ContextHelper.SiteID;
                        }
                        else
                        {
                            SiteId = SecurityMgr.CurrentEmployee.EmployeeSiteID;
                        }
                        if (string.IsNullOrEmpty(SiteId))
                        {
                            throw new Exception("Can not site filter list. SiteId has not been provided!");
                        }
                    }
                    if (!string.IsNullOrEmpty(SiteId))
                    {
                        filter.AppendWhereSQL("AND", siteFilter.InFilterString, SiteId);
                    }
                }
            }
            return filter;
        }

        /// <summary>
        /// Builds a user-dependency filter only for tables that UserTableInfoList marks as
        /// dependent items and whose GetFromIDType is not 7. In every other case it returns the
        /// empty builder.
        /// </summary>
        static SQLFilterBuilder GetUserFilter(Type aType)
        {
            string tableName = aType.Name;
            SQLFilterBuilder filter = (SQLFilterBuilder)string.Empty;

            UserTableInfo userDependency = UserTableInfoList.GlobalList[tableName];

            if (userDependency != null && userDependency.IsDependentItem)
            {
                int fromIDType = userDependency.GetFromIDType;

                if (fromIDType != 7)
                {
                    UserTableInfo.AppendUserDependencyFilter(filter, "0", fromIDType, userDependency.TableNumber);
                }
            }

            return filter;
        }


        /// <summary>
        /// Adds a site restriction to child-row queries, keyed by the rule's foreign-key table.
        /// Unlike GetSQLFilterBuilder, it acts only under full filtering and is skipped while the
        /// SUSPENDCHILDSITEFILTERING context flag is set. With CribSecurity, the crib or employee
        /// filter gets ContextHelper.UserID; without it, InFilterString gets the selected site.
        /// </summary>
        public static void ChildFilterEventHandler(object sender, FilterEventArgs args)
        {
            if (!AutoLocalContext<bool>.GetCurrent("SUSPENDCHILDSITEFILTERING"))
            {
                if (SiteFilterManager.IsSiteFilteringActive)
                {
                    var siteFilter = Global.GetSiteFilter(args.Rule.ForeignKeyTable);
                    if (siteFilter != null)
                    {
                        
                        // Requires a crib or employee filter, or, when CribSecurity is off, an
                        // InFilterString; otherwise AdditionalFilter is left as it was.
                        if (!string.IsNullOrEmpty(siteFilter.CribFilterString) || !string.IsNullOrEmpty(siteFilter.FilterString)
                            || (!GlobalSettingsCache.CribSecurity && !string.IsNullOrEmpty(siteFilter.InFilterString)))
                        {
                            if (GlobalSettingsCache.CribSecurity)
                            {
                                string filterString = string.IsNullOrEmpty(siteFilter.CribFilterString) ? siteFilter.FilterString : siteFilter.CribFilterString;
                                args.AdditionalFilter = new SQLFilterBuilder(filterString, ContextHelper.UserID);
                            }
                            else
                            {
                                args.AdditionalFilter = new SQLFilterBuilder(siteFilter.InFilterString, ContextHelper.SelectedSiteID);
                            }
                        }
                    }
                }
            }
        }
    }
}
