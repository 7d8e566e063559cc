/*
 * Copies one import job's staged rows into the live tables. JobId selects the job; Update runs
 * eight passes in fixed order, stations, employees, then User1 to User6, each loading that job's
 * staged rows with status 0, 1 or null, updating the matching live record or creating one, and
 * setting the staged row to 3 so later runs skip it. Live records are written through the
 * transaction enlisted for this object, staged rows through the transaction passed in. Only
 * stations are validated, and ResolveBrokenCribbinRules tries to repair Crib and PrimaryCribbin
 * rule failures before a station is saved.
 */
using System;
using System.Collections.Generic;
using Csla.WORMapper;
using Csla;

using ValviVik.PrireZa.Data;
using PrireZa.ImportManager.Data.Util;
// Both the data layer and the import manager have a Utilities class; the copy methods used here are the import manager's.
using Utilities = PrireZa.ImportManager.Data.Util.Utilities;


namespace PrireZa.ImportManager.Data
{
  [Serializable]
  public class ImportingObject : ValviVik.PrireZa.Data.Util.TransactionableObject<ImportingObject>
  {

    #region Business Rules

    /// <summary>
    /// CSLA managed property; it is the only value tying every staged-row query in Update to one
    /// import job.
    /// </summary>
    private static PropertyInfo<int> JobIdProperty = RegisterProperty<int>(new PropertyInfo<int>("JobId"));
        public int JobId
        {
            get { return GetProperty<int>(JobIdProperty); }
            set { SetProperty<int>(JobIdProperty, value); }
        }

    #endregion
        private List<pStation> _stationList;
        public List<pStation> StationList { get { return _stationList; } set { _stationList = value; } }
        private List<pEmployee> _employeeList;
        public List<pEmployee> EmployeeList { get { return _employeeList; } set { _employeeList = value; } }
        private List<pUser1> _user1List;
        public List<pUser1> User1List { get { return _user1List; } set { _user1List = value; } }
        private List<pUser2> _user2List;
        public List<pUser2> User2List { get { return _user2List; } set { _user2List = value; } }
        private List<pUser3> _user3List;
        public List<pUser3> User3List { get { return _user3List; } set { _user3List = value; } }
        private List<pUser4> _user4List;
        public List<pUser4> User4List { get { return _user4List; } set { _user4List = value; } }
        private List<pUser5> _user5List;
        public List<pUser5> User5List { get { return _user5List; } set { _user5List = value; } }
        private List<pUser6> _user6List;
        public List<pUser6> User6List { get { return _user6List; } set { _user6List = value; } }

        protected override bool TokenRequired { get { return false; } }

        protected override string DatabaseKey { get { return "Pending"; } }

        /// <summary>
        /// Each list starts empty, so no list property is null after construction unless a caller
        /// assigns null.
        /// </summary>
        protected ImportingObject()
        {
            _stationList = new List<pStation>();
            _employeeList = new List<pEmployee>();
            _user1List = new List<pUser1>();
            _user2List = new List<pUser2>();
            _user3List = new List<pUser3>();
            _user4List = new List<pUser4>();
            _user5List = new List<pUser5>();
            _user6List = new List<pUser6>();
        }

        override public void Update(TransactionContext transaction)
        {
            // base.DatabaseKey reads the base class's value, not the "Pending" override. Live
            // records go through t and staged rows through the caller's transaction; an exception
            // in any pass propagates and the later passes do not run.
            TransactionContext t = TransactionContext.Enlist(base.DatabaseKey, transaction);
            STATIONImport(transaction, t);
            EMPLOYEEImport(transaction, t);
            User1Import(transaction, t);
            User2Import(transaction, t);
            User3Import(transaction, t);
            User4Import(transaction, t);
            User5Import(transaction, t);
            User6Import(transaction, t);
        }

        private void User6Import(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Selects this job's rows whose status is 0, 1 or null, ordered by User6Id, so rows
            // already at 3 are excluded; a row with no live match gets a new User6 from Create
            // before the copy.
            WORMapperEditableRootList<pUser6> pUser6Items = pUser6.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "User6Id", JobId);
            for (int i = 0; i < pUser6Items.Count; i++)
            {
                pUser6 spItem = pUser6Items[i];
                User6 dItem = User6.Get(spItem.User6ID);
                if (dItem == null)
                    dItem = User6.Create();

                Utilities.CopyUser6InfoData(spItem, dItem);
                // The staged row is set to 3 only after the live update, so if that update throws,
                // the row stays pending for the next run.
                dItem.Update(baseTransaction);
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);                
            }
        }

        private void User5Import(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Same pattern as User6Import, matched and ordered by User5Id.
            WORMapperEditableRootList<pUser5> pUser5Items = pUser5.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "User5Id", JobId);
            for (int i = 0; i < pUser5Items.Count; i++)
            {
                pUser5 spItem = pUser5Items[i];
                User5 dItem = User5.Get(spItem.User5ID);
                if (dItem == null)
                    dItem = User5.Create();

                Utilities.CopyUser5InfoData(spItem, dItem);
                dItem.Update(baseTransaction);
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);                
            }
        }

        private void User4Import(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Same pattern as User6Import, matched and ordered by User4Id.
            WORMapperEditableRootList<pUser4> pUser4Items = pUser4.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "User4Id", JobId);
            for (int i = 0; i < pUser4Items.Count; i++)
            {
                pUser4 spItem = pUser4Items[i];
                User4 dItem = User4.Get(spItem.User4ID);
                if (dItem == null)
                    dItem = User4.Create();

                Utilities.CopyUser4InfoData(spItem, dItem);
                dItem.Update(baseTransaction);
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);                
            }
        }

        private void User3Import(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Same pattern as User6Import, matched and ordered by User3Id.
            WORMapperEditableRootList<pUser3> pUser3Items = pUser3.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "User3Id", JobId);
            for (int i = 0; i < pUser3Items.Count; i++)
            {
                pUser3 spItem = pUser3Items[i];
                User3 dItem = User3.Get(spItem.User3ID);
                if (dItem == null)
                    dItem = User3.Create();

                Utilities.CopyUser3InfoData(spItem, dItem);
                dItem.Update(baseTransaction);
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);                
            }
        }

        private void User2Import(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Same pattern as User6Import, matched and ordered by User2Id.
            WORMapperEditableRootList<pUser2> pUser2Items = pUser2.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "User2Id", JobId);
            for (int i = 0; i < pUser2Items.Count; i++)
            {
                pUser2 spItem = pUser2Items[i];
                User2 dItem = User2.Get(spItem.User2ID);
                if (dItem == null)
                    dItem = User2.Create();

                Utilities.CopyUser2InfoData(spItem, dItem);
                dItem.Update(baseTransaction);
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);                
            }
        }

        private void User1Import(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Same pattern as User6Import, matched and ordered by User1Id.
            WORMapperEditableRootList<pUser1> pUser1Items = pUser1.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "User1Id", JobId);
            for (int i = 0; i < pUser1Items.Count; i++)
            {
                pUser1 spItem = pUser1Items[i];
                User1 dItem = User1.Get(spItem.User1ID);
                if (dItem == null)
                    dItem = User1.Create();

                Utilities.CopyUser1InfoData(spItem, dItem);
                dItem.Update(baseTransaction);
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);                
            }
        }

        private void EMPLOYEEImport(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Employees are matched and ordered by EmpId; the live type is the data layer's
            // EMPLOYEE, filled by CopyEmployeeData.
            WORMapperEditableRootList<pEmployee> pEmployeeItems = pEmployee.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "EmpId", JobId);
            for (int i = 0; i < pEmployeeItems.Count; i++)
            {
                pEmployee spItem = pEmployeeItems[i];
                ValviVik.PrireZa.Data.EMPLOYEE dItem = ValviVik.PrireZa.Data.EMPLOYEE.Get(spItem.EmpId);
                if (dItem == null)
                    dItem = ValviVik.PrireZa.Data.EMPLOYEE.Create();

                Utilities.CopyEmployeeData(spItem, dItem);
                dItem.Update(baseTransaction);
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);                
            }
        }

        private void STATIONImport(TransactionContext transaction, TransactionContext baseTransaction)
        {
            // Stations are ordered by bin type and then crib bin, and matched to live records by
            // CribBin.
            WORMapperEditableRootList<pStation> pStationItems = pStation.GetEditableRootList("JobId={0} and (PendingRecStatusNo = 1 or PendingRecStatusNo = 0 or PendingRecStatusNo is null)", "BINTYPE, CRIBBIN", JobId);

            for (int i = 0; i < pStationItems.Count; i++)
            {
                pStation spItem = pStationItems[i];
                ValviVik.PrireZa.Data.STATION dItem = ValviVik.PrireZa.Data.STATION.Get(spItem.CribBin);
                if (dItem == null)
                    dItem = ValviVik.PrireZa.Data.STATION.Create();

                Utilities.CopyStationData(spItem, dItem);
                // Unlike the other passes, a station is saved only if its business rules pass.
                if (dItem.IsValid)
                    dItem.Update(baseTransaction);
                else
                {
                    // Collects, per CribBin, the property names of unfixed rules with their
                    // descriptions; it belongs to this station only and is dropped after the call.
                    Dictionary<string, Dictionary<string, string>> brs = new Dictionary<string, Dictionary<string, string>>();
                    // A true return means at least one rule could not be fixed; the station is
                    // then left unsaved, and its staged row stays pending.
                    if (!ResolveBrokenCribbinRules(brs, dItem, true, JobId.ToString()))
                    {
                        // Rules are run again so that repairs made by ResolveBrokenCribbinRules
                        // count in the second validity check.
                        dItem.RecheckRules();
                        if (dItem.IsValid)
                            dItem.Update(baseTransaction);
                    }
                }
                // A station that is still invalid was not saved; its staged row keeps its
                // pending status so it is retried on the next run.
                if (!dItem.IsValid)
                    continue;
                spItem.PendingRecStatusNo = 3;
                spItem.Update(transaction);
            }
        }

        /// <summary>
        /// Walks the station's broken rules, tries to repair each one, and returns true if any rule
        /// remains unfixed. A rule on "Crib" counts as fixed, and when Importing is true a Crib
        /// numbered s.Crib is created and saved, named after this job's first Machine with that
        /// crib number if one exists. A rule on "PrimaryCribbin" counts as fixed only if a staged
        /// pStation with that crib bin exists and Importing is false; any other rule is unfixed.
        /// Example: Crib and PrimaryCribbin rules with Importing true save the Crib, record
        /// PrimaryCribbin, and return true.
        /// </summary>
        private static bool ResolveBrokenCribbinRules(Dictionary<string, Dictionary<string, string>> brs, STATION s, bool Importing, string JobID)
        {
            bool broken = false;
            foreach (Csla.Validation.BrokenRule br in s.BrokenRulesCollection)
            {
                // The entry for this CribBin is created at the first broken rule, before any
                // repair is tried.
                if (!brs.ContainsKey(s.CribBin))
                    brs[s.CribBin] = new Dictionary<string, string>();
                bool fixCanceled = true;

                if (string.Compare(br.Property, "Crib", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    fixCanceled = false;
                    if (Importing)
                    {
                        Crib c = ValviVik.PrireZa.Data.Crib.Create();
                        c.CribMember = s.Crib;
                        Machine m = Machine.GetFirst("JobID = {0} AND CribNumber = {1}", "", JobID,s.Crib);
                        if (m != null)
                            c.Name = m.MachineName;
                        // Saved on its own through Save, not through either TransactionContext
                        // used by Update, and kept even if another rule makes the method return
                        // true.
                        c.Save();
                    }

                }
                if (string.Compare(br.Property, "PrimaryCribbin", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The parent is looked up among the staged pStation rows by Cribbin alone,
                    // with no job filter.
                    pStation newParent = pStation.GetFirst("Cribbin = {0}", "", s.PrimaryCribBin);
                    if (newParent != null)
                    {
                        fixCanceled = false;
                        if (Importing)
                        {
                            //assume this has already been setup
                            fixCanceled = true;
                        }
                    }
                }
                if (fixCanceled)
                {
                    // If the same property name appears twice among the broken rules for one
                    // CribBin, the last description is kept.
                    brs[s.CribBin][br.Property] = br.Description;
                    broken = true;

                }

            }
            // With no unfixed rule, the station's entry gets key "CribBin" with value "Valid";
            // that entry exists only if the loop ran, so the station must have had at least one
            // broken rule.
            if (!broken)
                brs[s.CribBin].Add("CribBin", "Valid");
            return broken;
        }

    }
}
