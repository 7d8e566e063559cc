/*
 * Writes one RFID record for each tag number in a list, all pointing at a single assignee: an
 * INVENTRY, STATION or ItemSerial. On Update each tag is looked up, optionally removed first
 * through RfidTagUnassigner, created when missing, filled from the assignee and saved in the
 * shared transaction. Validation rules on the tag list and the assignee block a missing assignee
 * or several tags on a serial, and warn about several tags on a station or a station or serial
 * that already has a tag. Tags are added through AddTag, which raises the change events itself
 * because the list is changed in place.
 */
namespace ValviVik.PrireZa.BOL.Util
{
    using Csla;
    using Csla.Serialization;
    using Csla.WORMapper.Util;
    using System;
    using System.Collections.Generic;
    using Csla.WORMapper;
    using ValviVik.PrireZa.Data;
    using Csla.Validation;
    using ValviVik.PrireZa.Data.Util;

    [Serializable]
    [Obsolete("Replaced by RFIDTagCaptureObject")]
    public class RfidTagAssigner : TransactionableObject<RfidTagAssigner>
    {
        private RfidTagAssigner()
        {
            // The list is created here, so AddTag and the rules can use it without checking for
            // null.
            this.RFIDTagNumbers = new List<string>();
        }

        public override void Update(TransactionContext transaction)
        {
            // Tags are handled one at a time. An exception on a later tag stops the loop after
            // earlier tags were already updated in the transaction.
            foreach (string tagNumber in this.RFIDTagNumbers)
            {
                RFID token = RFID.GetFirst("RFID={0}", "RFID", tagNumber);
                // With DeleteExistingAssignments set, an existing record is removed and token is
                // set to null, so a new record is built. Example: tag "T1" exists, is deleted by
                // the unassigner, and a new RFID with RFIDMember "T1" is created.
                if (this.DeleteExistingAssignments && token != null)
                {
                    var unassigner = RfidTagUnassigner.Create();
                    unassigner.RFIDRecord = token;
                    unassigner.Update(transaction);
                    token = null;
                }

                if (token == null)
                {
                    // New tag
                    token = RFID.Create();
                    token.RFIDMember = tagNumber;
                }

                // An existing record that already has an EmployeeID stops the whole update with an
                // exception.
                if (!string.IsNullOrEmpty(token.EmployeeID))
                {
                    throw new NotSupportedException("Reassignment of EMPLOYEE tags not supported");
                }

                // Set the token info depending  on what we are assigning to it.
                string itemNumber = null;
                // An INVENTRY gives only the item number. A STATION also gives CribBin, and an
                // ItemSerial also gives SerialID. Any other assignee leaves itemNumber null.
                if (this.Assignee is INVENTRY)
                {
                    itemNumber = ((INVENTRY)this.Assignee).ItemNumber;
                }
                else if (this.Assignee is STATION)
                {
                    var station = ((STATION)this.Assignee);
                    itemNumber = station.Item;
                    token.CribBin = station.CribBin;
                }
                else if (this.Assignee is ItemSerial)
                {
                    var serial = ((ItemSerial)this.Assignee);
                    itemNumber = serial.ItemNumber;
                    token.SerialID = serial.SerialID; // set the serialID
                }

                // the INVENTRY, STATION and ItemSerial
                // keys are all overlapping fields in the RFID table
                // so copy the data over
                token.ItemNumber = itemNumber;
                // Lot, crib, status and time are set the same way for every assignee type.
                token.LotNo = 0;
                token.LastCrib = this.Crib;
                token.Status = 1;
                token.LastTransaction = DateTimeHelper.Now;

                token.Update(transaction);
            }
        }

        public List<string> RFIDTagNumbers
        {
            get { return this.GetProperty(RFIDTagNumbersProperty); }
            private set { this.SetProperty(RFIDTagNumbersProperty, value); }
        }

        public void AddTag(string tagNumber)
        {
            // A duplicate tag number is ignored and raises no events.
            if (!this.RFIDTagNumbers.Contains(tagNumber))
            {
                // The list is changed in place, so SetProperty never sees the change and the
                // notifications are raised here by hand.
                this.OnPropertyChanging("RFIDTagNumbers");
                this.RFIDTagNumbers.Add(tagNumber);
                this.OnPropertyChanged("RFIDTagNumbers");
            }
        }

        public IAcceptRfidAssignment Assignee
        {
            get { return this.GetProperty(AssigneeProperty); }
            set { this.SetProperty(AssigneeProperty, value); }
        }

        public int Crib
        {
            get { return this.GetProperty(CribProperty); }
            set { this.SetProperty(CribProperty, value); }
        }

        public bool DeleteExistingAssignments
        {
            get { return GetProperty(DeleteExistingAssignmentsProperty); }
            set { SetProperty(DeleteExistingAssignmentsProperty, value); }
        }

        protected 
            override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // The dependency is bidirectional, so a change to either the tag list or the assignee
            // runs the rules of the other. This is why rules attached to AssigneeProperty can
            // count tags.
            this.ValidationRules.AddDependentProperty(RFIDTagNumbersProperty, AssigneeProperty, true);
            
            this.ValidationRules.AddRule<RfidTagAssigner>(
                delegate(RfidTagAssigner target, RuleArgs e)
                {
                    // An error makes the object invalid when an ItemSerial would get more than one
                    // tag.
                    if (target.Assignee is ItemSerial && target.RFIDTagNumbers.Count > 1)
                    {
                        e.Severity = RuleSeverity.Error;
                        e.Description = "A Serial ID was selected.  You cannot assign multiple tags to a Serial ID.  The assignment will not be completed";
                        return false;
                    }
                    return true;
                }, 
                RFIDTagNumbersProperty);

            this.ValidationRules.AddRule<RfidTagAssigner>(
                delegate(RfidTagAssigner target, RuleArgs e)
                {
                    if (target.Assignee == null)
                    {
                        e.Severity = RuleSeverity.Error;
                        e.Description = "Nothing was selected to which to assign a tag.  The assignment will not be completed";
                        return false;
                    }
                    return true;
                },
                AssigneeProperty);

            this.ValidationRules.AddRule<RfidTagAssigner>(
                delegate(RfidTagAssigner target, RuleArgs e)
                {
                    // Two or more tags on a STATION is only a warning and does not block the save.
                    if (target.Assignee is STATION && target.RFIDTagNumbers.Count > 1)
                    {
                        e.Severity = RuleSeverity.Warning;
                        e.Description = "Normally only one tag is assigned to a CribBin.";
                        return false;
                    }
                    return true;
                },
                AssigneeProperty);

            this.ValidationRules.AddRule<RfidTagAssigner>(ExistingAssignmentWarning, AssigneeProperty);
        }

        private static bool ExistingAssignmentWarning(RfidTagAssigner target, RuleArgs e)
        {
            // The check applies only to a STATION or ItemSerial with exactly one tag. A serial
            // with several tags is already an error, and a station with several tags is already a
            // warning.
            if (target.Assignee is STATION || target.Assignee is ItemSerial)
            {
                if (target.RFIDTagNumbers.Count == 1)
                {
                    if (RFID.TagAlreadyAssigned(target.Assignee))
                    {
                        e.Severity = RuleSeverity.Warning;
                        e.Description = string.Format("A tag is already assigned to {0} {1}. The tag relationship will be changed", target.Assignee.FriendlyTypeName, target.Assignee.GetId());
                        return false;
                    }
                }
            }

            return true;
        }

        private static PropertyInfo<List<string>> RFIDTagNumbersProperty = RegisterProperty<List<string>>(new PropertyInfo<List<string>>("RFIDTagNumbers"));
        private static PropertyInfo<IAcceptRfidAssignment> AssigneeProperty = RegisterProperty<IAcceptRfidAssignment>(new PropertyInfo<IAcceptRfidAssignment>("Assignee"));
        private static PropertyInfo<int> CribProperty = RegisterProperty<int>(new PropertyInfo<int>("Crib"));
        private static PropertyInfo<bool> DeleteExistingAssignmentsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("DeleteExistingAssignments"));
    }
}
