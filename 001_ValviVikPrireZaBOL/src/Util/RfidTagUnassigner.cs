/*
 * Deletes one RFID tag record. When DeleteResolvedBatchRecords is set, it first deletes that tag's
 * BatchLog rows whose status code is 1. Validation blocks the delete while checkout rows exist, or
 * while batch rows have a missing, 0 or 2 status. It warns when only status-1 rows exist, which
 * are the rows Update removes. RfidTagAssigner uses this class to clear an existing tag before
 * recreating it.
 */
namespace ValviVik.PrireZa.BOL.Util
{
    using System;
    using Csla;
    using Csla.Serialization;
    using Csla.Validation;
    using Csla.WORMapper;
    using Csla.WORMapper.Util;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;
    using System.Linq;

    [Serializable]
    public class RfidTagUnassigner : TransactionableObject<RfidTagUnassigner>
    {
        public RFID RFIDRecord
        {
            get { return GetProperty(RFIDRecordProperty); }
            set { SetProperty(RFIDRecordProperty, value); }
        }

        public bool DeleteResolvedBatchRecords
        {
            get { return GetProperty(DeleteResolvedBatchRecordsProperty); }
            set { SetProperty(DeleteResolvedBatchRecordsProperty, value); }
        }

        public override void Update(TransactionContext transaction)
        {
            // Batch rows with status 1 are deleted before the tag record so that no rows are
            // left pointing at a deleted tag.
            if (DeleteResolvedBatchRecords)
            {
                // Any failure of the bulk delete is reported as a new Exception that names the tag
                // number.
                try
                {
                    // Delete wherever status = 1
                    BatchLog.DeleteAllDirect("BatchRFIDNo = {0} AND BatchStatusCode = 1", RFIDRecord.RFIDNo);
                }
                catch
                {
                    throw new Exception(string.Format("Unable to delete BatchLog records for tag number {0}", RFIDRecord.RFIDMember));
                }
            }

            // Delete marks the record for deletion and Save carries that out.
            RFIDRecord.Delete();
            RFIDRecord.Save();
        }

        protected override void AddBusinessRules()
        {
            // Attempting to un-assign tag with open checkout records
            this.ValidationRules.AddRule<RfidTagUnassigner>(CheckoutRecordsExist, RFIDRecordProperty);

            // Attempting to un-assign tag with unresolved or resolved batachlog records - warning if resolved
            this.ValidationRules.AddRule<RfidTagUnassigner>(UnresolvedBatchRecords, RFIDRecordProperty);
        }

        private static bool CheckoutRecordsExist(RfidTagUnassigner target, RuleArgs e)
        {
            // A single checkout row that carries this tag number is enough to fail the rule.
            if (CHECKOUT.GetFirst("CheckOutRFIDNo = {0}", "CheckOutRFIDNo", target.RFIDRecord.RFIDNo) != null)
            {
                e.Severity = RuleSeverity.Error;
                e.Description = string.Format("Checkout records exist for tag {0}", target.RFIDRecord.RFIDMember);
                return false;
            }
            return true;
        }

        private static bool UnresolvedBatchRecords(RfidTagUnassigner target, RuleArgs e)
        {
            var batchlogList = BatchLog.GetReadOnlyList("BatchRFIDNo = {0}", "BatchRFIDNo", target.RFIDRecord.RFIDNo);
            
            if (batchlogList != null && batchlogList.Count > 0)
            {
                // Example: statuses [1, null, 2] give an unresolved count of 2 and an error.
                // Statuses [1, 1] give no unresolved rows and a warning for 2 resolved rows. A
                // status such as 3 is counted in neither group and passes.
                int unresolvedCount = batchlogList.Count(b => 
                        (!b.BatchStatusCode.HasValue || b.BatchStatusCode.Value == 0 || b.BatchStatusCode.Value == 2));

                if (unresolvedCount > 0)
                {
                    e.Severity = RuleSeverity.Error;
                    e.Description = string.Format("RFID tag {0} is associated with {1} unresolved batchlog transaction(s)", target.RFIDRecord.RFIDMember, unresolvedCount);
                    return false;
                }

                int resolvedCount = batchlogList.Count(b => b.BatchStatusCode.HasValue && b.BatchStatusCode.Value == 1);
                if (resolvedCount > 0)
                {
                    e.Severity = RuleSeverity.Warning;
                    e.Description = string.Format("RFID tag {0} is associated with {1} resolved batchlog transaction(s).  These batchlog entries will be deleted.", target.RFIDRecord.RFIDMember, resolvedCount);
                    return false;
                }

                // Rows exist, but none are unresolved or resolved, so the rule passes.
                return true;
            }
            return true;
        }
        private static PropertyInfo<RFID> RFIDRecordProperty = RegisterProperty<RFID>(new PropertyInfo<RFID>("RFIDRecord"));
        private static PropertyInfo<bool> DeleteResolvedBatchRecordsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("DeleteResolvedBatchRecords"));
    }
}
