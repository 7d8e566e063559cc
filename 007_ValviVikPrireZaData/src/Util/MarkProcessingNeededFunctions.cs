using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Marks work the server agent must do later (a SERVERJOB row per mark), and bin updates
    /// part done now and part left to the agent.
    /// </summary>
    public static class MarkProcessingNeededFunctions
    {
        /// <summary>
        /// Queues a job of that code with its two whole-number, one decimal and one text parameter.
        /// </summary>
        public static void MarkProcessingNeeded(ProcessingCodes code, long longParam, long longParam2, double doubleParam, string stringParam)
        {
            ServerJobXMLRequest r = ServerJobXMLRequest.Create(code, longParam);
            r.LongParam2 = longParam2;
            r.DoubleParam = doubleParam;
            r.StringParam = stringParam;
            r.Save();
        }

        /// <summary>
        /// Brings the bin up to date: the columns the flags name are worked out again
        /// (STATION.DelayedUpdateBin; ChangeBinQuantity names the bin quantity's columns, which the
        /// caller has changed already) and the bin is written, in the transaction in progress when
        /// there is one. With
        /// MarkProcessingNeeded or AddPendingReworkTransaction the rest is queued for the server
        /// agent (code DelayedUpdateBin: the flags, the quantity and the crib bin).
        /// </summary>
        public static void DelayedUpdateBin(string cribBin, int quantity, DelayedUpdateFlags flags)
        {
            if (string.IsNullOrEmpty(cribBin))
            {
                return;
            }
            TransactionContext context = TransactionContext.IsTransactionInProgress(STATION.DatabaseKey)
                ? TransactionContext.GetTransactionContext(STATION.DatabaseKey)
                : null;
            STATION s = context != null ? STATION.Get(context, cribBin) : STATION.Get(cribBin);
            if (s != null)
            {
                s.DelayedUpdateBin(flags);
                if (context != null)
                {
                    s.Update(context);
                }
                else
                {
                    s.Save();
                }
            }
            if ((flags & (DelayedUpdateFlags.MarkProcessingNeeded | DelayedUpdateFlags.AddPendingReworkTransaction)) != 0)
            {
                MarkProcessingNeeded(ProcessingCodes.DelayedUpdateBin, (long)flags, quantity, 0, cribBin);
            }
        }
    }
}
