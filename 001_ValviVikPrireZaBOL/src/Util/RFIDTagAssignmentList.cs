/*
 * Builds a child list of RFIDTagAssignment items, each one made from an RFID data record that is
 * passed in.
 */
namespace ValviVik.PrireZa.BOL.Util
{
    using System;
    using Csla;
    using Csla.Serialization;
    using Csla.WORMapper;
    using ValviVik.PrireZa.Data;

    [Serializable]
    public class RFIDTagAssignmentList : TransactionalObjectBusinessList<RFIDTagAssignmentList, RFIDTagAssignment, RFID>
    {
        internal static RFIDTagAssignmentList Create()
        {
            RFIDTagAssignmentList ret = TransactionalObjectBusinessList<RFIDTagAssignmentList, RFIDTagAssignment, RFID>.Create();
            ret.MarkAsChild();
            return ret;
        }

        public override RFIDTagAssignment CreateChild(RFID source)
        {
            RFIDTagAssignment child = RFIDTagAssignment.CreateChild();
            // Uses the RFIDObject setter, so the child's RFID text and cache are filled from the
            // record.
            child.RFIDObject = source;
            return child;
        }
    }
}
