/*
 * Carries a crib-bin identifier, the quantity to set for it and an optional auto-save flag, and
 * gives the crib to code that works through ICribContext.
 */
namespace ValviVik.PrireZa.BOL.Managers
{
    #region using directives
    using Csla;
    using Csla.WORMapper;

    using System;

    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;
    using ValviVik.CPPNativeProxy;
    #endregion

    public class BinQuantityChangerArgs : ICribContext
    {
        public BinQuantityChangerArgs(String cribBin, int newQty)
            : this(cribBin, newQty, false)
        {
        }

        public BinQuantityChangerArgs(String cribBin, int newQty, bool autosave)
        {
            this.CribBin = cribBin;
            this.NewQuantity = newQty;
            this.AutoSave = autosave;
        }
        public String CribBin { get; private set; }
        public int NewQuantity { get; private set; }
        public bool AutoSave { get; private set; }
        /// <summary>
        /// Explicit interface member, so it is reached only through an ICribContext reference; the
        /// crib is recomputed from CribBin on every call.
        /// </summary>
        int ICribContext.GetCrib()
        {
            return STATION.CribOf(this.CribBin);
        }
    }
}
