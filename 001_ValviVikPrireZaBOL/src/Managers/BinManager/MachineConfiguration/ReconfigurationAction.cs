/*
 * Records a pending change of a quantity: the constructor stores the starting quantity,
 * SetReconfigurationMode derives the difference, the action and the target, and the read-only
 * properties report them. For example, 10 changed to 4 gives difference 6, Subtract and target 4,
 * while 10 changed to 0 gives Purge and target 0.
 */
using System;

namespace ValviVik.PrireZa.BOL.Managers.BinManager.MachineConfiguration
{
    [Serializable]
    public class ReconfigurationAction
    {
        private int Difference;
        private int originalQty;
        private int newQuantity;
        public ReconfigurationTypeAction ActionType;

        /// <summary>
        /// True whenever the last SetReconfigurationMode call saw a different quantity, and false
        /// before any call.
        /// </summary>
        public bool ReconfigureQtyPending
        {
            get
            {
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
                    return "Item is pending removal from the machine...";
                return String.Format("Reconfiguration from {0} to {1} is pending...", originalQty, newQuantity);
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

        /// <summary>
        /// Equal quantities give difference 0 and keep the previous ActionType, which is Add on a
        /// fresh object, so the target then equals the start.
        /// </summary>
        public void SetReconfigurationMode(int changeQty)
        {
            Difference = Math.Abs(originalQty - changeQty);
            if (changeQty == 0)
                ActionType = ReconfigurationTypeAction.Purge;
            else if (originalQty > changeQty)
                ActionType = ReconfigurationTypeAction.Subtract;
            if (originalQty < changeQty)
                ActionType = ReconfigurationTypeAction.Add;

            if (ActionType == ReconfigurationTypeAction.Purge)
                newQuantity = 0;
            if (ActionType == ReconfigurationTypeAction.Subtract)
                newQuantity = originalQty - Difference;
            if (ActionType == ReconfigurationTypeAction.Add)
                newQuantity = originalQty + Difference;
        }

        public enum ReconfigurationTypeAction { Add, Subtract, Purge };
    }
}
