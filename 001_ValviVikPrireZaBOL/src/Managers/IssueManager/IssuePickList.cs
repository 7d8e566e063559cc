/*
 * Keeps the pick list of IssueBin entries being issued and exposes its validity and commit state
 * through IBusinessObjectCollection. Adding a station either creates a new bin or adds the
 * station's default quantity to the bin that already holds its crib bin. Every new bin is created
 * through one private AddBin, which raises OnAddBin. Serial IDs are attached to an open bin of the
 * same item or to a newly added bin. All item, crib-bin and serial lookups rest on one linear Find
 * that scans from a start index and reports the index of the hit.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using Csla;
using Csla.WORMapper;
using Csla.Validation;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	[Serializable()]
    public class IssuePickList : Csla.WORMapper.TransactionalObjectEditableRootListBase<IssuePickList, IssueBin>, IBusinessObjectCollection
	{
        #region Business Methods
        /// <summary>
        /// True when no bin is invalid, so an empty list counts as valid.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                IssueBin child = this.FirstOrDefault(child2 => !child2.IsValid);
                return child == null;
            }
        }
	    /// <summary>
	    /// Returns the bin at the index unchanged; nothing is persisted by this override.
	    /// </summary>
	    public override IssueBin SaveItem(int index)
	    {
	        return this[index];
	    }

	    /// <summary>
	    /// Refreshes the station of bin i, then passes that station object to the next later bin
	    /// with the same crib bin only. With crib bins [A,B,A,A] and i=0, only index 2 is updated,
	    /// because the loop breaks after the first match.
	    /// </summary>
	    public void PostTransactionRefresh(int i)
	    {
            IssueBin bin = this[i];
            STATION.Refresh(bin.CurrentStation);

            for (int j = i + 1; j < Count; j++)
            {
                // Ordinal, case-sensitive comparison of crib bins.
                if (string.Equals(this[j].CribBin, bin.CribBin))
                {
                    this[j].CurrentStation = bin.CurrentStation;
                    break;
                }
            }
	    }

	    /// <summary>
	    /// True when every bin is committed, including when the list is empty; the interface
	    /// IsDirty is its negation.
	    /// </summary>
	    public bool AllItemsCommitted
	    {
	        get
	        {
	            IssueBin bin = this.FirstOrDefault(bin2 => !bin2.IsCommitted);
	            return bin == null;
	        }
	    }

	    /// <summary>
	    /// With bSetExisting, the serial goes onto the first bin whose SerialID is empty and whose
	    /// item number matches case-insensitively. If no bin is found and the serial has a station,
	    /// a bin is added for that station. Returns null when neither applies.
	    /// </summary>
	    public IssueBin AddSerialId(ItemSerial sid, bool bSetExisting)
	    {
            IssueBin bin = null;
            if (bSetExisting)
            {
                foreach (IssueBin bin2 in this)
                {
                    if (string.IsNullOrEmpty(bin2.SerialID) && string.Equals(sid.ItemNumber, bin2.ItemNumber, StringComparison.OrdinalIgnoreCase))
                    {
                        bin2.SerialID = sid.SerialID;
                        bin = bin2;
                        break;
                    }
                }
            }

            // AddBin(STATION) returns the merged bin when the station is not serialized and its
            // crib bin is already listed, so the serial is then written to that shared bin.
            if (bin == null && sid.Station != null)
            {
                bin = AddBin(sid.Station);
                bin.SerialID = sid.SerialID;
            }
            return bin;
	        
	    }

	    #region New Bins
        /// <summary>
        /// Keeps subscribers out of the list's serialized form.
        /// </summary>
        [field: NonSerialized()]
        public event AddBinEventHandler OnAddBin;
        public class AddBinEventArgs : EventArgs
        {
            public AddBinEventArgs(IssueBin newObject)
            {
                NewObject = newObject;
            }

            public IssueBin NewObject { get; protected set; }
        }
        public delegate void AddBinEventHandler(object sender, AddBinEventArgs args);



	    /// <summary>
	    /// AddNew creates and appends the bin before Initialize runs, so OnAddBin handlers receive
	    /// a bin that is already in the list and already initialized.
	    /// </summary>
	    private IssueBin AddBin(STATION s, int quantity, IssueBinFlags flags, Actions action)
	    {
	        IssueBin newIssueBin = AddNew();
	        newIssueBin.Initialize(s, quantity, flags, action);

	        if (OnAddBin != null)
                OnAddBin(this, new AddBinEventArgs(newIssueBin));


	        return newIssueBin;
	        
	    }


	    public IssueBin AddBin(STATION s)
	    {
            return AddBin(s, false);
	    }

	    /// <summary>
	    /// Serialized stations and forced calls always get a new bin with quantity 1. Other
	    /// stations merge by crib bin: with EffectiveDefaultQty 5 and an existing bin holding 5,
	    /// the bin becomes 10 and no event is raised.
	    /// </summary>
	    public IssueBin AddBin(STATION s, bool bForceIndividual)
	    {
            if (s.IsSerialized || bForceIndividual)
            {
                return AddBin(s, 1, IssueBinFlags.None, Actions.IssueIt);
            }


            IssueBin existingBin = FindCribBin(s);

            if (existingBin != null)
            {
                existingBin.Quantity += s.EffectiveDefaultQty;
            }
            else
            {
                existingBin = AddBin(s, s.EffectiveDefaultQty, IssueBinFlags.None, Actions.IssueIt);
            }

            return existingBin;




	    }

        public IssueBin FindCribBin(STATION s)
        {
            return FindCribBin(s.CribBin);
        }

        /// <summary>
        /// Returns the first bin whose crib bin matches under string.Compare, which is
        /// case-sensitive and culture-aware.
        /// </summary>
        public IssueBin FindCribBin(string CribBin)
        {
            IssueBin b = this.Find(bin => string.Compare(CribBin, bin.CribBin) == 0);
            return b;
        }

        /// <summary>
        /// Walks every bin of the item in order, starting at index 0 because i begins at -1. With
        /// true it returns the first bin that has a serial, and with false the first bin that has
        /// none. The loop ends when FindItem returns null.
        /// </summary>
        public IssueBin FindSerializedItem(string ItemNumber, bool bIsSerialIDSpecified)
        {
            int i = -1;
            IssueBin bin = null;

            while ((bin = FindItem(ItemNumber, i + 1, out i)) != null)
            {
               
                if ((bIsSerialIDSpecified && ! string.IsNullOrEmpty(bin.SerialID)) ||
                    ( ! bIsSerialIDSpecified && string.IsNullOrEmpty(bin.SerialID)))
                {
                    return bin;
                }
            }
            return null;



        }

	    /// <summary>
	    /// string.Compare treats two nulls as equal, so a null SerialId matches the first bin that
	    /// has no serial.
	    /// </summary>
	    public IssueBin FindSerialId(string SerialId)
	    {
	        return this.Find(bin => string.Compare(SerialId, bin.SerialID) == 0);
	    }

        /// <summary>
        /// Sums Quantity over the bins with this crib bin. For bins of 3 and 4 in it, the result is
        /// 7.
        /// </summary>
        public int GetTotalCribBinIssueQty(string CribBin)
        {
            return GetTotalIssueQty(bin => 
                string.Equals(CribBin, bin.CribBin) ? bin.Quantity : 0);
        }
        
	    /// <summary>
	    /// Projects every bin through choose and adds the values; an empty list gives 0.
	    /// </summary>
	    public int GetTotalIssueQty(Func<IssueBin, int> choose)
	    {
            return this.Select(choose).Sum();
	    }

	    public IssueBin FindItem(string ItemNumber)
        {
            int i;
            
            return FindItem(ItemNumber, 0, out i);
        }

        /// <summary>
        /// The item number match here is case-sensitive, unlike the match in AddSerialId.
        /// </summary>
        public IssueBin FindItem(string ItemNumber, int nStart, out int nIndex)
        {

            return Find(x => string.Equals(x.ItemNumber, ItemNumber), nStart, out nIndex);
            
        }
	    public IssueBin Find(Func<IssueBin, bool> decide)
        {
            int nIndex;
            return Find(decide, 0, out nIndex);
        }
        /// <summary>
        /// nIndex stays -1 when nothing matches or nStart is at or past Count. nStart must not be
        /// negative, because the indexer would then be called with it.
        /// </summary>
        public IssueBin Find(Func<IssueBin, bool> decide, int nStart, out int nIndex)
        {
            nIndex = -1;

            if (nStart < this.Count)
            {
                for (int i = nStart; i < this.Count; i++)
                {
                    if (decide(this[i]))
                    {
                        nIndex = i;
                        return this[i];
                    }
                }
                
            }

            return null;
        }

        /// <summary>
        /// After each bin rechecks itself, a Reset notification makes bound views reread the whole
        /// list.
        /// </summary>
        public void Recheck()
        {
            foreach (IssueBin bin in this)
            {
                bin.Recheck();
            }
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1)); 
        }
        #endregion
        #endregion

	    #region Manager Property
        private IssueManager _manager = null;
        /// <summary>
        /// The value is stored only when it differs, and no change notification is raised either
        /// way.
        /// </summary>
        public IssueManager Manager
        {
            get { return _manager; }
            set
            {
                if (!Object.Equals(_manager, value))
                {
                    _manager = value;
                }
            }
        }
	    #endregion
        #region IBusinessObjectCollection Members

	    IBusinessObject IBusinessObjectCollection.this[int nIndex]
	    {
	        get { return this[nIndex]; }
	    }

	    bool IBusinessObjectCollection.IsDirty
	    {
	        get { return ! AllItemsCommitted; }
	    }

	    /// <summary>
	    /// Applies the same test as the public IsValid: false at the first invalid bin.
	    /// </summary>
	    bool IBusinessObjectCollection.IsValid
	    {
	        get
	        {
                foreach (IssueBin bin in this)
                {
                    if (!bin.IsValid)
                        return false;
                }
                return true;
	        }
	    }

	    int IBusinessObjectCollection.Count
	    {
	        get { return this.Count; }
	    }


        #endregion
    }
}
