/*
 * Holds one RFID tag string to be assigned to the item described by an RFIDTagCaptureObject
 * ancestor. The RFID text drives a lazily resolved RFID data record (RFIDObject), and CachedRFID
 * remembers the last text that was looked up so the database is queried again only when the text
 * changes. On Update the capture ancestor is found, an RFID record is reused or created, its item,
 * bin, serial, lot and employee fields are copied across, crib and transaction fields are added
 * for the CMVend and AccuCheck roles, and the record is saved in the given transaction. A
 * validation rule on RFID warns when the tag is already assigned.
 */
namespace ValviVik.PrireZa.BOL.Util
{
    using Csla;
    using Csla.Serialization;
    using Csla.Validation;
    using Csla.WORMapper;
    using Csla.WORMapper.Util;
    using System;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;

    [Serializable]
    public class RFIDTagAssignment : TransactionableObject<RFIDTagAssignment>
    {
        internal static RFIDTagAssignment Create()
        {
            return TransactionableObject<RFIDTagAssignment>.Create();
        }
        
        public string RFID
        {
            get { return GetProperty(RFIDProperty); }
            set { SetProperty(RFIDProperty, value); }
        }
        
        public bool AssignOverrideCrib
        {
            get { return GetProperty(AssignOverrideCribProperty); }
            set { SetProperty(AssignOverrideCribProperty, value); }
        }

        private string CachedRFID
        {
            get { return GetProperty(CachedRFIDProperty); }
        }
        
        public RFID RFIDObject
        {
            get
            {
                var value = GetProperty(RFIDObjectProperty);
                
                // The stored record is used as is only when it exists and its RFIDMember matches
                // the current text; otherwise it is cleared or looked up again.
                if (value == null || !string.Equals(this.RFID, value.RFIDMember))
                {
                    // See if we need to clear the RFID cache
                    if (string.IsNullOrEmpty(this.RFID))
                    {
                        // Clear the rfid cache
                        if (value != null)
                        {
                            // Only loaded when something is stored, so an already empty property
                            // is not touched.
                            LoadProperty(RFIDObjectProperty, (RFID)null); 
                        }
                        return null;
                    }

                    // Are we asking for a different RFID then the one cached?
                    if (!string.Equals(this.RFID, CachedRFID))
                    {
                        RFID result = ValviVik.PrireZa.Data.RFID.GetFirst("RFID={0}", "RFIDNO", RFID);
                        LoadProperty<string>(CachedRFIDProperty, RFID);
                        // When both the query result and the stored value are null, the load is
                        // skipped.
                        if (result != null || value != null)
                        {
                            LoadProperty<RFID>(RFIDObjectProperty, result); // otherwise we get exceptions
                        }

                        value = result;
                    }
                }
                return value;
            }
            set
            {
                // Record, cache and text are set together, so a later get sees matching RFIDMember
                // and CachedRFID and does no lookup. RFID goes through SetProperty, so it is
                // marked changed and its rules run.
                LoadProperty(RFIDObjectProperty, value);
                LoadProperty<string>(CachedRFIDProperty, value == null ? null : value.RFIDMember);
                this.RFID = value == null ? null : value.RFIDMember;
            }
        }

        /// <summary>
        /// A token is required for every application role except AccuCheck.
        /// </summary>
        protected override bool TokenRequired => ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.AccuCheck;

        public override void Update(TransactionContext transaction)
        {
            // go up the tree and find the RFIDTagCaptureObject
            // to get our assignment target
            RFIDTagCaptureObject captureObject = this.GetAncestor(typeof(RFIDTagCaptureObject)) as RFIDTagCaptureObject;
            if (captureObject == null)
            {
                // Update cannot work without the capture ancestor, because every assignment field
                // is copied from it.
                throw new InvalidOperationException();
            }

            var newToken = this.RFIDObject;
            
            // New assignment
            if (newToken == null)
            {
                // A new child record is created with the current tag text and is stored back
                // through the RFIDObject setter, so the cache matches it.
                newToken = ValviVik.PrireZa.Data.RFID.CreateChild();
                newToken.RFIDMember = this.RFID;
                this.RFIDObject = newToken;
            }
            else
            {
                // Changing assignment, clear out old info
                newToken.ClearAssignment();
            }

            // These fields are copied for both new and existing records, after any ClearAssignment
            // call.
            newToken.ItemNumber = captureObject.ItemNumber;
            newToken.CribBin = captureObject.CribBin;
            newToken.SerialID = captureObject.SerialID;
            newToken.LotNo = captureObject.LotNo;
            newToken.EmployeeID = captureObject.EmployeeID;

            // Set transaction info if this is a VOLT/Estation call
            if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMVend || ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.AccuCheck)
            {
                // Only CMVend records last crib, time and employee. Both roles can set
                // OverrideCrib, but only when AssignOverrideCrib is true and the current crib is
                // found.
                if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMVend)
                {
                    newToken.LastCrib = ContextHelper.CurrentCrib;
                    newToken.LastTransaction = DateTimeHelper.Now;
                    newToken.LastEmployee = EMPLOYEE.GetCurrentUserId();
                }

                Crib crib = Crib.Get(ContextHelper.CurrentCrib);
                if (crib != null && this.AssignOverrideCrib)
                {
                    newToken.OverrideCrib = crib.CribMember;
                }
            }
            // The record is saved inside the caller's transaction, not on its own.
            newToken.Update(transaction);
        }

        private int RFIDIsAssigned(out string OldContext)
        {
            return ValviVik.PrireZa.Data.RFID.RFIDIsAssigned(this.RFIDObject, out OldContext);
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // The rule is tied to RFIDProperty, so it runs again whenever the tag text changes.
            this.ValidationRules.AddRule<RFIDTagAssignment>(WarnExistingAssignment, RFIDProperty);
        }

        protected static bool WarnExistingAssignment(RFIDTagAssignment target, RuleArgs e)
        {
            bool result = true;
            string msg;

            // An empty tag or an unknown tag skips the assignment check and passes.
            if (!String.IsNullOrEmpty(target.RFID) && target.RFIDObject != null)
            {
                // Only a result of 2 from RFIDIsAssigned gives a warning. A warning does not make
                // the object invalid, and the message is the text returned through OldContext.
                if (target.RFIDIsAssigned(out msg) == 2)
                {
                    e.Description = msg;
                    e.Severity = RuleSeverity.Warning;
                    result = false;
                }
            }
            return result;
        }
        

        private static PropertyInfo<string> RFIDProperty = RegisterProperty<string>(new PropertyInfo<string>("RFID"));
        private static PropertyInfo<bool> AssignOverrideCribProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AssignOverrideCrib"));
        private static PropertyInfo<string> CachedRFIDProperty = RegisterProperty<string>(new PropertyInfo<string>("CachedRFID"));
        private static PropertyInfo<RFID> RFIDObjectProperty = RegisterProperty<RFID>(new PropertyInfo<RFID>("RFIDObject"));
    }
}
