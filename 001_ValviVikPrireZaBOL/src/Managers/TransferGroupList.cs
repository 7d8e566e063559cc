using System;
using System.Collections.Generic;
using Csla;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// The transfer groups: transfers made together share a TRANSFERBATCHID. Each pair holds the
    /// group number (the batch id) and a name for it: the reason (WHY) of the group's first
    /// transfer, or the group number with the date it was ordered.
    /// </summary>
    [Serializable]
    public class TransferGroupList : NameValueListBase<int, string>
    {
        private TransferGroupList()
        {
        }

        /// <summary>The groups of the TRANSFERS rows, in group number order.</summary>
        public static TransferGroupList GetList()
        {
            TransferGroupList list = new TransferGroupList();
            list.Load();
            return list;
        }

        private void Load()
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            HashSet<int> seen = new HashSet<int>();
            foreach (Transfers t in Transfers.GetList("TRANSFERBATCHID IS NOT NULL", "TRANSFERBATCHID, COUNTER"))
            {
                int group = t.TransferBatchId.Value;
                if (!seen.Add(group))
                {
                    continue;
                }
                string name = !string.IsNullOrEmpty(t.Why)
                    ? t.Why
                    : (t.DateOrdered.HasValue
                        ? string.Format("{0} ({1:g})", group, t.DateOrdered.Value)
                        : group.ToString());
                Add(new NameValuePair(group, name));
            }
            IsReadOnly = true;
            RaiseListChangedEvents = raise;
        }
    }
}
