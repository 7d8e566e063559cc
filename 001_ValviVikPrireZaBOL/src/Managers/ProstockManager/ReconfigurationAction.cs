/*
 * Records a pending quantity change for a stock item. The constructor fixes the starting quantity,
 * and SetReconfigurationMode compares a target with it to derive the absolute difference, the
 * action type and the resulting quantity. The read-only properties report the state left by the
 * latest call.
 */
using System;
using System.Linq;

namespace ValviVik.PrireZa.BOL.Managers.ProstockManager
{
    [Serializable()]
    public class ReconfigurationAction
    {
        private int Difference;
        private int originalQty;
        private int newQuantity;
        public ReconfigurationTypeAction ActionType;
        public bool ReconfigureQtyPending
        {
            get
            {
                // This stays false until SetReconfigurationMode records a nonzero difference, so
                // it is also false when the target equals the start.
                if (Difference > 0)
                    return true;

                return false;
            }
        }

        public string ReconfigurationInformation
        {
            get
            {
                if (ActionType == ReconfigurationTypeAction.Purge)
                    return "Item is pending removal from the ProStock...";

                return string.Format("Reconfiguration from {0} to {1} is pending...", originalQty, newQuantity);
            }
        }

        public int differenceQty
        {
            get { return Difference; }
        }


        public ReconfigurationAction(int QtyToStart)
        {
            originalQty = QtyToStart;
        }

        public void SetReconfigurationMode(int changeQty)
        {
            // The difference is unsigned, and ActionType carries the direction: 10 to 4 gives 6,
            // Subtract, and a new quantity of 10 - 6 = 4.
            Difference = Math.Abs(originalQty - changeQty);

            if (changeQty == 0)
                ActionType = ReconfigurationTypeAction.Purge;

            // A zero target stays Purge; Subtract applies only to a nonzero target.
            else if (originalQty > changeQty)
                ActionType = ReconfigurationTypeAction.Subtract;

            // An equal target matches no branch, so ActionType keeps its previous value, which is
            // Add by default.
            if (originalQty < changeQty)
                ActionType = ReconfigurationTypeAction.Add;

            if (ActionType == ReconfigurationTypeAction.Purge)
                newQuantity = 0;

            if (ActionType == ReconfigurationTypeAction.Subtract)
                newQuantity = originalQty - Difference;

            if (ActionType == ReconfigurationTypeAction.Add)
                newQuantity = originalQty + Difference;
        }

        public enum ReconfigurationTypeAction
        {
            Add,
            Subtract,
            Purge
        }
    }
}
