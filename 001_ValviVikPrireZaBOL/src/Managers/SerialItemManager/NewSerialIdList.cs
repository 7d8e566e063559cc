using System;
using System.Collections.Generic;

using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Validation;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    /// Business List for NewSerialIDs
    /// </summary>
    [Serializable]
    public class NewSerialIdList : TransactionalObjectBusinessList<NewSerialIdList, NewSerialId>
    {
        /// <summary>
        /// Checks whether if the crib-bin really exists in the list
        /// </summary>
        /// <param name="strCribBin">identifies the crib-bin in question</param>
        /// <returns>true if item exists; otherwise false</returns>
        public bool HasCribBinInList(string strCribBin)
        {
            // Plain equality, so the match is case sensitive, and a null argument matches entries
            // whose CribBin is null.
            bool isCribBinPresentedInList = false;
            foreach (NewSerialId item in this)
            {
                if (item.CribBin == strCribBin)
                {
                    isCribBinPresentedInList = true; break;
                }
            }
            return isCribBinPresentedInList;
        }
    }
}
