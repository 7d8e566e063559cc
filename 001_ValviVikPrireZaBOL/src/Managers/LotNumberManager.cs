using System;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Keeps the lot a bin transaction works on: SetLotNumber (or LotNumberObject) picks the lot,
    /// AdjustLotNumber stamps a transaction with it and moves the lot by the transaction.
    /// </summary>
    [Serializable]
    public class LotNumberManager : TransactionableObject<LotNumberManager>
    {
        private LotNumber _lotNumberObject;

        public LotNumberManager()
        {
        }

        /// <summary>The lot's number, 0 when no lot is set.</summary>
        public int LotNo
        {
            get { return _lotNumberObject == null ? 0 : _lotNumberObject.LotNo; }
        }

        /// <summary>The lot worked on (null when none).</summary>
        public LotNumber LotNumberObject
        {
            get { return _lotNumberObject; }
            set { _lotNumberObject = value; }
        }

        /// <summary>Reads lot lotNo; false when no such lot exists.</summary>
        public bool SetLotNumber(int lotNo)
        {
            _lotNumberObject = LotNumber.Get(lotNo);
            return _lotNumberObject != null;
        }

        /// <summary>Stamps the transaction with the lot and moves the lot by it, in context.</summary>
        public void AdjustLotNumber(TransactionContext context, TRANS trans)
        {
            AdjustLotNumber(context, trans, true);
        }

        /// <summary>
        /// Stamps the transaction with the lot; with adjustLot the lot is moved by the transaction
        /// and saved in context, without it (the receiving half of a transfer, whose lot total did
        /// not change) the transaction is only tied to the lot.
        /// </summary>
        public void AdjustLotNumber(TransactionContext context, TRANS trans, bool adjustLot)
        {
            if (_lotNumberObject == null || trans == null)
            {
                return;
            }
            trans.LotNo = _lotNumberObject.LotNo;
            if (adjustLot)
            {
                _lotNumberObject.AdjustLotNumber(trans);
                if (_lotNumberObject.IsDirty)
                {
                    _lotNumberObject.Update(context);
                }
            }
        }
    }
}
