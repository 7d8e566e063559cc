/*
 * Swaps two RFID numbers across checkout records inside one transaction. Every CHECKOUT row
 * carrying the source number gets the destination number, and every row carrying the destination
 * number gets the source. DoExchange builds the object through the two-number factory and saves
 * it. A validation rule rejects equal numbers.
 */
using System;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.ATR
{
    public class RFIDTagExchange : TransactionableObject<RFIDTagExchange>
    {
        public static void DoExchange(int sourceRFIDNo, int destinationRFIDNo)
        {
            RFIDTagExchange exchange = RFIDTagExchange.Create(sourceRFIDNo, destinationRFIDNo);
            exchange.Save();
        }
        #region Factory Methods

        /// <summary>
        /// Blocks creation without the two RFID numbers; the static two-argument Create must be
        /// used instead.
        /// </summary>
        protected RFIDTagExchange Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The destination is set after the source, so the rule on DestinationRFIDNo, which runs
        /// when that property changes, compares against a source that is already in place.
        /// </summary>
        public static RFIDTagExchange Create(int sourceRFIDNo, int destinationRFIDNo)
        {
            RFIDTagExchange returnValue = DataPortal.Create<RFIDTagExchange>();
            returnValue.SourceRFIDNo = sourceRFIDNo;
            returnValue.DestinationRFIDNo = destinationRFIDNo;
            return returnValue;
        }
        #endregion

        #region Business Methods

        #region SourceRFIDNo Member
        private static PropertyInfo<int> SourceRFIDNoProperty = RegisterProperty<int>(new PropertyInfo<int>("SourceRFIDNo"));
        public int SourceRFIDNo
        {
            get
            {
                return GetProperty<int>(SourceRFIDNoProperty);
            }
            set
            {
                SetProperty<int>(SourceRFIDNoProperty, value);
            }
        }

        #endregion

        #region DestinationRFIDNo Member
        private static PropertyInfo<int> DestinationRFIDNoProperty = RegisterProperty<int>(new PropertyInfo<int>("DestinationRFIDNo"));
        public int DestinationRFIDNo
        {
            get
            {
                return GetProperty<int>(DestinationRFIDNoProperty);
            }
            set
            {
                SetProperty<int>(DestinationRFIDNoProperty, value);
            }
        }
        #endregion


        /// <summary>
        /// Both lists are loaded before either is written, so the second query still sees the
        /// original destination rows. Saving the source changes first would make the second query
        /// pick up the rows just moved and swap them back. Example: with source 5 and destination
        /// 9, rows with 5 become 9 and rows with 9 become 5.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            WORMapperBusinessListBase<CHECKOUT> sourceCheckoutList = WORMapperBusinessBase<CHECKOUT>.GetList("CHECKOUTRFIDNO={0}", string.Empty, SourceRFIDNo);
            foreach (CHECKOUT checkout in sourceCheckoutList)
            {
                checkout.CheckOutRFIDNo = DestinationRFIDNo;
            }

            WORMapperBusinessListBase<CHECKOUT> destinationCheckoutList = WORMapperBusinessBase<CHECKOUT>.GetList("CHECKOUTRFIDNO={0}", string.Empty, DestinationRFIDNo);

            foreach (CHECKOUT checkout in destinationCheckoutList)
            {
                checkout.CheckOutRFIDNo = SourceRFIDNo;
            }
            sourceCheckoutList.Update(transaction);
            destinationCheckoutList.Update(transaction);
        }

        #endregion

        #region BusinessRules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule<RFIDTagExchange>(
                new RuleHandler<RFIDTagExchange, RuleArgs>(DestinationValueMustBeDifferent),
                DestinationRFIDNoProperty);
        }


        /// <summary>
        /// Fails with a message when both numbers are equal, since swapping a number with itself
        /// would change nothing.
        /// </summary>
        protected static bool DestinationValueMustBeDifferent(RFIDTagExchange target, RuleArgs e)
        {
            bool returnValue = true;
            if (target.SourceRFIDNo == target.DestinationRFIDNo)
            {
                e.Description = "Destination RFIDNo must be different than source RFIDNo";
                returnValue = false;
            }
            return returnValue;
        }
        #endregion
    }

}
