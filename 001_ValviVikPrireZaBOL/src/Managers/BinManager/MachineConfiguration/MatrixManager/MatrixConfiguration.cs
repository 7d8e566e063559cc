/*
 * Builds an in-memory grid of one crib's bins from its station records or from an XML project
 * file, plans where items go, and writes the result back as stations. The constructor reads the
 * crib's stations. It works out a height for each non-jumbo bin from the column gaps in its
 * drawer, gives each bin a size code, and groups occupied bins into ItemList. AssignItems then
 * applies each item's pending Reconfiguration. Removals run first and are gathered in PurgeList,
 * then additions and new items; if any item fails, the earlier BinList snapshot is put back.
 * Update then runs the purges, creates the crib if it does not exist, saves each sized bin as a
 * station, and rebuilds ItemList from storage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text;

using Csla;
using Csla.WORMapper;

using ValviVik.PrireZa;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;


namespace ValviVik.PrireZa.BOL.Managers.BinManager.MachineConfiguration.MatrixManager
{
    /// <summary>
    /// Size codes run from 0 to 12. They are the keys of SizingDictionary and come from
    /// GetMatrixSizeValue, except that LoadFromXML sets jumbo codes directly and the constructor
    /// sets -1 for empty drawer bins.
    /// </summary>
    [Serializable]
    public class MatrixConfiguration : TransactionableObject<MatrixConfiguration>
    {
        #region Layouts
        /// <summary>
        /// Used as a two-digit prefix in station keys: crib 3 and bin "5-2-4" give "03-5-2-4".
        /// </summary>
        public int CribNumber 
        {
            get;
            set;
        }

        public int TotalBins 
        { 
            get
            {
                return BinList.Count;
            }
        }

        public int OccupiedBins 
        {
            get
            {
                // Counts bins of any SizeType. EmptyBins leaves out negative size codes, so
                // OccupiedBins plus EmptyBins can be less than TotalBins.
                return BinList.Where(x => !String.IsNullOrEmpty(x.Item)).Count();
            }

        }
        public int EmptyBins 
        {
            get
            {
                return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType >= 0).Count();
            }
        
        }

        /// <summary>
        /// Each Available_ property counts empty bins with exactly one size code, matching the
        /// SizingDictionary key; for example, Available_2x3 counts code 5.
        /// </summary>
        public int Available_1x1 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 0).Count(); } }
        public int Available_1x2 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 1).Count(); } }
        public int Available_1x3 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 2).Count(); } }
        public int Available_1x4 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 3).Count(); } }
        public int Available_1x5 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 4).Count(); } }
        public int Available_2x3 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 5).Count(); } }
        public int Available_2x4 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 6).Count(); } }
        public int Available_3x3 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 7).Count(); } }
        public int Available_2x6 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 8).Count(); } }
        public int Available_4x3 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 9).Count(); } }
        public int Available_J9 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 10).Count(); } }
        public int Available_J6 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 11).Count(); } }
        public int Available_J4 { get { return BinList.Where(x => String.IsNullOrEmpty(x.Item) && x.SizeType == 12).Count(); } }
        
        #endregion

        /// <summary>
        /// After BuildItemList there is one entry per distinct item number. Callers may add IsNew
        /// entries before AssignItems, and CheckForDupes merges repeated item numbers.
        /// </summary>
        public List<MatrixItem> ItemList 
        {
            get;
            set;
        }

        /// <summary>
        /// AssignItems replaces the whole list with its snapshot when any item fails, so anything
        /// holding the old list object stops seeing changes.
        /// </summary>
        private List<MatrixBin> BinList 
        {
            get;
            set;
        }

        /// <summary>
        /// Holds clones of bins emptied by RemoveItem until DoPurges runs during Update.
        /// AssignItems clears it at the start of each run.
        /// </summary>
        private List<MatrixBin> PurgeList
        {
            get;
            set;
        }

        public Dictionary<int, string> SizingDictionary 
        {
            get;
            set;
        }

        /// <summary>
        /// The sizing labels are created first, so SizingDictionary exists even for a crib with no
        /// stations. In that case BinList and ItemList stay empty.
        /// </summary>
        public MatrixConfiguration(int crib)
        {
            CribNumber = crib;
            BinList = new List<MatrixBin>();
            ItemList = new List<MatrixItem>();
            PurgeList = new List<MatrixBin>();

            CreateSizingEntries();
            WORMapperBusinessListBase<STATION> binList = STATION.GetList("CRIB={0}", "BIN", new object[] { crib });
            if (binList != null && binList.Count > 0)
            {
                Dictionary<int, Dictionary<int, int>> drawerStackSettings = new Dictionary<int,Dictionary<int,int>>();
                //load DDS Sizes
                List<string> binIDs = binList.Select(x => x.Bin).ToList();
                // Bin IDs are grouped by the text before the first dash, which is the drawer key
                // used for the per-drawer width table below.
                var binsByDDS = binIDs.GroupBy(x => x.Split('-')[0]);

                // Throws InvalidOperationException before any bin is built if an ID does not pass
                // ParseMatrixBin.
                CheckBinListForErrors(binIDs);
                // Set only once, from the first drawer that yields any rows, and then used as the
                // right edge for every later drawer.
                int totalColumns = 0;
                foreach (var ddsOrder in binsByDDS)
                {
                    int intKey = 0;
                    // Groups whose key is not an integer get no table entry, so their non-jumbo
                    // bins keep their loaded height and size.
                    if(int.TryParse(ddsOrder.Key, out intKey))
                    {
                        Dictionary<int, int> rowHeight = new Dictionary<int, int>();
                        List<int> columnsFound = new List<int>();
                        List<int> rowsFound = new List<int>();
                        foreach(string bin in ddsOrder)
                        {
                            int column = 0;
                            int top = 0;
                            string[] spiltBin = bin.Split('-');
                            // The third segment is read as a column from 1 to 11 and the second as
                            // a top row from 1 to 18. An optional fourth segment gives the height.
                            // If that segment fails to parse, TryParse sets height to 0, which
                            // makes bottom equal to top minus 1. For example, "4-10-3-2" gives
                            // column 3, top 10, height 2 and bottom 11.
                            if (spiltBin.Length >= 3 && int.TryParse(spiltBin[2], out column) && column > 0 && column <= 11)
                            {
                                if (!columnsFound.Contains(column)) 
                                    columnsFound.Add(column);
                                if (int.TryParse(spiltBin[1], out top) && top > 0 && top <= 18)
                                {
                                    int height = 1;
                                    if(spiltBin.Length > 3)
                                        int.TryParse(spiltBin[3], out height);

                                    int bottom = top + (height - 1);
                                    if (!rowsFound.Contains(bottom))
                                        rowsFound.Add(bottom);
                                }
                            }
                        }
                        
                        //only do this once per Crib
                        //This check assumes that a DDS is fully stocked
                        if (totalColumns == 0 && rowsFound.Count > 0)
                            totalColumns = (rowsFound.Max() > 12) ? 11 : 8;

                        // Columns are sorted so that each width can be taken as the gap to the
                        // next found column. A lowest row beyond 12 chose an 11-column crib above;
                        // otherwise the crib has 8 columns.
                        columnsFound = columnsFound.OrderBy(x => x).ToList();
                        // Example in an 8-column crib with columns 1, 3 and 6 found: the widths
                        // are 3-1=2 and 6-3=3, and the last column gets 8-6=2. A last column equal
                        // to totalColumns gets 1.
                        for(int i = 0; i < columnsFound.Count; i++)
                        {
                            int width = 0;
                            if (i == columnsFound.Count - 1)//last item
                            {
                                if (totalColumns == columnsFound[i])
                                    width = 1;
                                else
                                //the last entry reaches to the edge of an 8 or 11 column crib
                                    width = totalColumns - columnsFound[i];
                            }
                            else
                                width = columnsFound[i + 1] - columnsFound[i]; 

                            // columnsFound holds distinct values, so Add never meets a duplicate
                            // key here.
                            rowHeight.Add(columnsFound[i], width);
                        }
                        drawerStackSettings.Add(intKey, rowHeight);
                    }
                }

                foreach (STATION station in binList)
                {
                    MatrixBin bin = new MatrixBin(station);
                    // The table is keyed by column number but looked up with bin.Row, and its
                    // value becomes Height. GetMatrixSizeValue throws for any height and width
                    // pair it does not list, and that aborts construction.
                    if (!bin.JumboBin && drawerStackSettings.ContainsKey(bin.DrawerNumber) && drawerStackSettings[bin.DrawerNumber].ContainsKey(bin.Row))
                    {
                        bin.Height = drawerStackSettings[bin.DrawerNumber][bin.Row];
                        bin.SizeType = GetMatrixSizeValue(bin.Height, bin.Width);
                    }
                    else if(bin.JumboBin)
                    {
                        // The jumbo size comes from how many stations have IDs starting with this
                        // drawer number: 9 stations give code 10, 6 give 11 and 4 give 12. Any
                        // other count leaves SizeType as it is. Only stations whose first dash
                        // segment equals this drawer number are counted.
                        int jBinCount = binList.Where(x => x.Bin.Split('-')[0] == bin.DrawerNumber.ToString()).Count();

                        if(jBinCount == 9)
                            bin.SizeType = GetMatrixSizeValue(6, 4);

                        if (jBinCount == 6)
                            bin.SizeType = GetMatrixSizeValue(9, 4);

                        if (jBinCount == 4)
                            bin.SizeType = GetMatrixSizeValue(9, 5);
                    }
                    else if (bin.EmptyDrawerBin)
                    {
                        // -1 keeps empty drawer bins out of EmptyBins, the Available_ counts and
                        // the station save loop in Update.
                        bin.SizeType = -1;
                    }
                    BinList.Add(bin);
                }

                // Runs after BinList is filled, because BuildItemList looks up each item's
                // smallest size code in BinList.
                BuildItemList(binList);
            }//end if(binList.Count > 0)
        }

        /// <summary>
        /// Labels are keyed by size code. Adding a code here also needs a matching case in
        /// GetMatrixSizeValue to produce it.
        /// </summary>
        private void CreateSizingEntries()
        {
            SizingDictionary = new Dictionary<int, string>();
            SizingDictionary.Add(0,  "1 x 1 (50mm x 50mm)");
            SizingDictionary.Add(1,  "1 x 2 (50mm x 100mm)");
            SizingDictionary.Add(2,  "1 x 3 (50mm x 150mm)");
            SizingDictionary.Add(3,  "1 x 4 (50mm x 200mm)");
            SizingDictionary.Add(4,  "1 x 5 (50mm x 250mm)");
            SizingDictionary.Add(5,  "2 x 3 (100mm x 150mm)");
            SizingDictionary.Add(6,  "2 x 4 (100mm x 200mm)");
            SizingDictionary.Add(7,  "3 x 3 (150mm x 150mm)");
            SizingDictionary.Add(8,  "2 x 6 (100mm x 300mm)");
            SizingDictionary.Add(9,  "4 x 3 (200mm x 150mm)");
            SizingDictionary.Add(10, "Jumbo 9 (300mm x 165mm)");
            SizingDictionary.Add(11, "Jumbo 6 (450mm x 165mm)");
            SizingDictionary.Add(12, "Jumbo 4 (450mm x 260mm)");
        }
        /// <summary>
        /// Creates one MatrixItem per distinct non-empty item, with Locations equal to its station
        /// count. BinSize is the smallest non-negative size code among its bins, or -1 if it has
        /// none. Min and Max come from the first station with BinType 2 or 0, and First throws if
        /// no such station exists.
        /// </summary>
        private void BuildItemList(IEnumerable<STATION> bins)
        {
            // Cleared so that the reload at the end of Update replaces the entries instead of
            // adding to them.
            ItemList.Clear();
            var itemGroups = bins.Where(x => !String.IsNullOrEmpty(x.Item)).GroupBy(x => x.Item);
            foreach (var matrixItem in itemGroups)
            {
                MatrixItem item = new MatrixItem();
                item.ItemNumber = matrixItem.Key;
                item.Locations = matrixItem.Count();
                item.IsReconfiguring = true;
                item.Reconfiguration = new ReconfigurationAction(matrixItem.Count());
                item.Description = matrixItem.First().Description1;

                var sizedBin = BinList.Where(x => x.Item == matrixItem.Key && x.SizeType >= 0).OrderBy(x => x.SizeType).FirstOrDefault();
                if (sizedBin != null)
                    item.BinSize = sizedBin.SizeType;
                else
                    item.BinSize = -1;

                item.BinCapacity = matrixItem.First().BinCapacity ?? 1;
                item.Min = matrixItem.First(x => x.BinType == 2 || x.BinType == 0).OverrideOrderPoint ?? 0;
                item.Max = matrixItem.First(x => x.BinType == 2 || x.BinType == 0).Maximum ?? 0;
                // Called after every field is set, once loading has finished.
                item.MakeClean();

                ItemList.Add(item);
            }
        }
        /// <summary>
        /// Counts Matrix nodes under Project/Net. With XmlResolver null, no external resources are
        /// fetched while loading.
        /// </summary>
        public int ReadXMLMachineCount(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            return doc.SelectNodes("Project/Net/Matrix").Count;
        }
        /// <summary>
        /// Only the first Matrix node is read. Each ElementType becomes a drawer numbered Order +
        /// 1. Each Cell's first three children are read by position as the bin code, the zero-based
        /// column and the zero-based row.
        /// </summary>
        public void LoadFromXML(string path)
        {
            BinList.Clear();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            foreach (XmlNode element in doc.SelectNodes("Project/Net/Matrix")[0].SelectNodes("ElementType"))
            {
                int drawerNbr = Convert.ToInt32(element.SelectSingleNode("Order").InnerText) + 1;
                foreach (XmlNode cell in element.SelectNodes("Drawer/DrawerType/Cell"))
                {
                    MatrixBin newBin = new MatrixBin();

                    string bin = cell.ChildNodes[0].InnerText;
                    string column = cell.ChildNodes[1].InnerText;
                    string row = cell.ChildNodes[2].InnerText;

                    int idxc = (Convert.ToInt16(column) + 1);
                    int idxy = (Convert.ToInt16(row) + 1);
                    int Jwidth = 0;
                    int Jheight = 0;
    
                  // For a code starting with J, the digit at index 3 picks jumbo code 10, 11 or
                  // 12; any other digit leaves SizeType unchanged. The text from index 4 is split
                  // on uppercase X into height and width in millimetres, and each is divided by 50
                  // to give grid units.
                  if (bin.StartsWith("J", StringComparison.CurrentCultureIgnoreCase)) 
                  {
                      string[] Jdims = bin.Substring(4).Split("X".ToCharArray());
                      Jheight = Convert.ToInt32(Jdims[0]) / 50;
                      Jwidth = Convert.ToInt32(Jdims[1]) / 50;
                      newBin.JumboBin = true; 
                      switch (Convert.ToInt32(bin.Substring(3,1)))
                      {
                          case 9:
                              newBin.SizeType = 10; //Jumbo 9
                              break;
                          case 6:
                              newBin.SizeType = 11; //Jumbo 6
                              break;
                          case 4:
                              newBin.SizeType = 12; //Jumbo 4
                              break;
                      }
                  }
                  else
                  {
                      // Example: the code "A100X150" gives "100X150", so height 2 and width 3 give
                      // code 5. Any code not listed in GetMatrixSizeValue throws.
                      string[] dims = bin.Substring(1).Split("X".ToCharArray());
                      Jheight = Convert.ToInt32(dims[0]) / 50;
                      Jwidth = Convert.ToInt32(dims[1]) / 50;
                      newBin.SizeType = GetMatrixSizeValue(Jheight, Jwidth);
                      // Moves Row up to the top row of a multi-row bin. For example, a height-2
                      // cell at zero-based row 5 gets one-based row 6 minus 1, which is 5. Jumbo
                      // rows are not moved.
                      if (Jheight > 1) idxy -= (Jheight - 1);
                  }
                  newBin.DrawerNumber = drawerNbr;
                  newBin.Column = idxc;
                  newBin.Row = idxy;
                  newBin.Width = Jwidth;
                  newBin.Height = Jheight;
                  BinList.Add(newBin);
                }
            }
        }


        /// <summary>
        /// Formats the crib as at least two digits: crib 7 and "3-1-2" give "07-3-1-2".
        /// </summary>
        private string GetCribbin(string bin)
        {
            return String.Format("{0:00}-{1}", CribNumber, bin);
        }
        /// <summary>
        /// Adds up Locations across entries that share an item number. The total goes onto the
        /// first entry with BinSize above -1, and entries whose Locations differ from the total are
        /// removed. For example, entries with 2 and 3 locations leave one entry with 5.
        /// </summary>
        private void CheckForDupes()
        {
            var dupes = ItemList.GroupBy(x => x.ItemNumber).Where(x => x.Count() > 1);
            if (dupes.Count() > 0)
            {
                foreach (var dupe in dupes)
                {
                    int totalQty = 0;
                    foreach (var d in dupe)
                    {
                        totalQty += d.Locations;
                    }
                    ItemList.FirstOrDefault(x => (x.ItemNumber == dupe.Key) && x.BinSize > -1).Locations = totalQty;
                    ItemList.RemoveAll(x => (x.ItemNumber == dupe.Key) && x.Locations != totalQty);
                }
            }
        }
        /// <summary>
        /// Returns false, with BinList put back to its state on entry, when any item ends with
        /// FailedAssignment set. Otherwise it returns true and leaves the changes for Update to
        /// save.
        /// </summary>
        public bool AssignItems()
        {

            PurgeList.Clear();
            CheckForDupes();
            var originalBinList = new List<MatrixBin>();
            // The snapshot is taken before any removal or addition, so every change made in this
            // run is undone together on failure.
            BinList.ForEach(x => originalBinList.Add(x.Clone()));
            // Removed items
            foreach (MatrixItem removal in ItemList.Where(x => x.Reconfiguration != null && x.Reconfiguration.ReconfigureQtyPending && (int)x.Reconfiguration.ActionType != 0).OrderByDescending(x => x.BinSize))
            {
                // Removals run before additions so that the bins they free can be reused by the
                // added items. Larger bin sizes go first. FailedAssignment is reset after each
                // removal, so only the reference check below can fail the item here.
                RemoveItem(removal, removal.Reconfiguration.differenceQty);
                removal.FailedAssignment = false;
                removal.AssignmentDetails = String.Empty;
                foreach (MatrixBin bin in PurgeList.Where(x => x.Item == removal.ItemNumber))
                {
                    string cribbin = GetCribbin(bin.ToString());
                    // Checks each purged bin whose station cannot be deleted. A required reference
                    // from another table counts, except through a PrimaryCribbin column; the first
                    // one found fails the item and ends the scan for that bin.
                    if (STATION.Exists(cribbin) && !STATION.CanDeleteKey(cribbin))
                    {
                        StringBuilder foreignReferences = new StringBuilder();
                        foreach (var reference in STATION.Get(cribbin).GetReferenceList())
                        {
                            if (reference.IsRequired 
                                && !reference.Table.Equals("STATION", StringComparison.OrdinalIgnoreCase) 
                                && !reference.RelatedColumn.Equals("PrimaryCribbin", StringComparison.OrdinalIgnoreCase))
                            {
                                foreignReferences.AppendLine(String.Format("{0} : ({1}:{2} - {3}.{4}) ", cribbin, reference.KeyName, reference.KeyValue, reference.Table, reference.RelatedColumn));
                                removal.FailItem(String.Format("Item locations cannot be removed. The following references must be resolved:\r\n{0}", foreignReferences.ToString()));
                                break;
                            }
                        }
                    }
                }

            }

            //added items and added locations of existing items
            foreach (MatrixItem item in ItemList.Where(x => x.Reconfiguration != null && x.Reconfiguration.ReconfigureQtyPending && x.Reconfiguration.ActionType == ReconfigurationAction.ReconfigurationTypeAction.Add).OrderByDescending(x => x.BinSize))
            {
                // differenceQty is the change in count for items that already have bins. New items
                // below are placed with their full Locations.
                AddItem(item, item.Reconfiguration.differenceQty);
            }

            foreach (MatrixItem item in ItemList.Where(x => x.IsNew).OrderByDescending(x => x.BinSize))
            {
                AddItem(item, item.Locations);
            }

            // A single failed item rolls back the whole grid, including assignments that succeeded
            // for other items.
            if (ItemList.Where(x => x.FailedAssignment).Count() > 0)
            {
                BinList = originalBinList;
                return false;
            }            
            return true;
        }

        /// <summary>
        /// Places all of quantity or none. It fills the first empty bins in drawer, row, column
        /// order whose size code is at least item.BinSize, so a larger bin can hold a smaller item.
        /// For example, quantity 2 with BinSize 5 needs two empty bins with codes 5 to 12.
        /// </summary>
        private void AddItem(MatrixItem item, int quantity)
        {
            if (BinList.Where(x => String.IsNullOrEmpty(x.Item) && (x.SizeType >= item.BinSize)).Count() >= quantity)
            {
                foreach (MatrixBin emptyBin in BinList.Where(x => String.IsNullOrEmpty(x.Item) && (x.SizeType >= item.BinSize)).OrderBy(x => x.DrawerNumber).ThenBy(x => x.Row).ThenBy(x => x.Column).Take(quantity))
                {
                    // The lookup runs on every pass. Each newly filled bin points PrimaryBin at
                    // the item's bin flagged Primary if one exists; the Primary flag itself is not
                    // set here.
                    MatrixBin primaryBin = BinList.Where(x => x.Item == item.ItemNumber && x.Primary).FirstOrDefault();
                    if (primaryBin != null)
                    {
                        emptyBin.PrimaryBin = primaryBin.ToString();
                    }
                    emptyBin.Item = item.ItemNumber;
                }
                item.AssignmentDetails = String.Empty;
                item.FailedAssignment = false;
            }
            else
            {
                item.FailItem(String.Format("Cannot allocate space for {0} items", quantity));
            }
        }

        /// <summary>
        /// Handles three cases. If remainder equals all of the item's bins, every bin is purged. If
        /// there are enough non-primary sized bins, those are purged, starting with the highest row
        /// and column in the lowest drawer. Otherwise all sized bins are purged when their count is
        /// at most remainder, and the shortfall is taken from negative-size bins.
        /// </summary>
        private void RemoveItem(MatrixItem item, int quantity)
        {
            int remainder = Math.Abs(quantity);//quantity should be negative
            var existingBins = BinList.Where(x => x.Item == item.ItemNumber && x.SizeType >= 0).OrderBy(x => x.DrawerNumber).ThenByDescending(x => x.Row).ThenByDescending(x => x.Column);
            var existingJumbos = BinList.Where(x => x.Item == item.ItemNumber && x.SizeType < 0);

            // Example: 3 sized bins, one of them primary, plus 1 negative-size bin, with remainder
            // 3. The total of 4 is not 3, and the 2 non-primary bins are not enough. So all 3
            // sized bins are purged and no negative-size bin is touched.
            if (existingBins.Count() + existingJumbos.Count() == remainder)
            {
                foreach (MatrixBin existingBin in existingBins)
                {
                    // The clone is taken before PurgeBin, so PurgeList keeps the bin's item and
                    // position for the checks in AssignItems and for DoPurges.
                    PurgeList.Add(existingBin.Clone());
                    existingBin.PurgeBin();
                }
                foreach (MatrixBin existingBin in existingJumbos)
                {
                    PurgeList.Add(existingBin.Clone());
                    existingBin.PurgeBin();
                }
            }
            else if (existingBins.Where(x => !x.Primary).Count() >= remainder)
            {
                foreach (MatrixBin existingBin in existingBins.Where(x => !x.Primary).Take(remainder))
                {
                    PurgeList.Add(existingBin.Clone());
                    existingBin.PurgeBin();
                }

            }
            else
            {
                // Counted before purging, because the query runs again against the current bin
                // contents each time it is enumerated.
                int sizedCount = existingBins.Count();
                if (sizedCount <= remainder)
                {
                    foreach (MatrixBin existingBin in existingBins)
                    {
                        PurgeList.Add(existingBin.Clone());
                        existingBin.PurgeBin();
                    }
                }
                if (sizedCount < remainder)
                {
                    int jumbosToRemove = remainder - sizedCount;
                    foreach (MatrixBin existingBin in existingJumbos.Take(jumbosToRemove))
                    {
                        PurgeList.Add(existingBin.Clone());
                        existingBin.PurgeBin();
                    }
                }

            }
        }

        /// <summary>
        /// Creates and saves one purge record per queued bin, with option 2 for sized bins and 1
        /// for negative-size bins. Non-primary bins go first, because OrderBy puts false before
        /// true, and the queue is emptied afterwards.
        /// </summary>
        private void DoPurges(TransactionContext transaction)
        {
            if (PurgeList.Count > 0)
            {
                foreach (MatrixBin bin in PurgeList.OrderBy(x => x.Primary))
                {
                    STATION station = STATION.Get(String.Format("{0:00}-{1}", CribNumber, bin.ToString()));
                    BinPurgeObject purgeBin = BinPurgeObject.Create();
                    purgeBin.CribBin = station.CribBin;                    
                    if (bin.SizeType >= 0)
                    {
                        purgeBin.BinOption = 2;
                    }
                    else
                    {
                        purgeBin.BinOption = 1;
                    }
                    purgeBin.Save();
                }
                PurgeList.Clear();
            }
        }

        /// <summary>
        /// Purges run before stations are saved, so a removed location is purged before the save
        /// loop writes any station.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            DoPurges(transaction);

            if (!Crib.Exists(CribNumber))
            {
                Crib newCrib = Crib.Create();
                newCrib.CribMember = (short)CribNumber;
                newCrib.Name = "Matrix Crib ";
                newCrib.ItemCentricOption = (byte)1;
                newCrib.Update(transaction);
            }

            // Only sized bins are saved. Ordering by item with the primary first writes each
            // item's primary station before its secondaries. Empty bins get only their Bin value
            // set.
            foreach (MatrixBin bin in BinList.Where(x => x.SizeType >= 0).OrderBy(x => x.Item).ThenByDescending(x => x.Primary))
            {
                STATION existingStation = STATION.Get(String.Format("{0:00}-{1}", CribNumber, bin.ToString()));
                if (existingStation == null)
                {
                    existingStation = STATION.Create(CribNumber);
                }
                existingStation.Bin = bin.ToString();
                if (!String.IsNullOrEmpty(bin.Item))
                {
                    MatrixItem item = ItemList.FirstOrDefault(x => x.ItemNumber == bin.Item);
                    existingStation.Item = bin.Item;
                    existingStation.BinCapacity = item.BinCapacity;
                    if (bin.Primary)
                    {
                        // The primary station gets BinType 2 and carries the item's Min and Max.
                        // Secondary stations get BinType 3, point to the primary's crib bin and
                        // have their order point and maximum cleared.
                        existingStation.BinType = (byte)2;
                        existingStation.OverrideOrderPoint = item.Min;
                        existingStation.Maximum = item.Max;
                    }
                    else
                    {
                        existingStation.BinType = (byte)3;
                        existingStation.PrimaryCribBin = this.GetCribbin(bin.PrimaryBin);
                        existingStation.OverrideOrderPoint = null;
                        existingStation.Maximum = null;
                    }
                }
                existingStation.Update(transaction);                
            }
            // ItemList is reloaded from the stored stations, so it reflects what was written
            // rather than the planned grid.
            BuildItemList(STATION.GetList("CRIB={0}", "BIN", new object[] { CribNumber}));
        }

        /// <summary>
        /// Takes height and width in 50 mm grid units. Any pair with both values at most 1,
        /// including zero, gives 0; for example, 2 by 3 gives 5. A pair not listed throws.
        /// </summary>
        private int GetMatrixSizeValue(int height, int width)
        {
            if (height <= 1 && width <= 1)
            {
                return 0;
            }
            else if (height == 1 && width == 2)
            {
                return 1;
            }
            else if (height == 1 && width == 3)
            {
                return 2;
            }
            else if (height == 1 && width == 4)
            {
                return 3;
            }
            else if (height == 1 && width == 5)
            {
                return 4;
            }
            else if (height == 2 && width == 3)
            {
                return 5;
            }
            else if (height == 2 && width == 4)
            {
                return 6;
            }
            else if (height == 3 && width == 3)
            {
                return 7;
            }
            else if (height == 2 && width == 6)
            {
                return 8;
            }
            else if (height == 4 && width == 3)
            {
                return 9;
            }
            else if (height == 6 && width == 4)
            {
                return 10;
            }
            else if (height == 9 && width == 4)
            {
                return 11;
            }
            else if (height == 9 && width == 5)
            {
                return 12;
            }
            else
            {
                throw new Exception(String.Format("Invalid Size specified {0}x{1}", height, width));
            }
        }

        /// <summary>
        /// Returns true when the first segment parses to a drawer above 0. With three or more
        /// segments, the second and third are read as column and row; if either fails, both are set
        /// back to 0. For example, "12" returns true with only drawer 12 set, "3-x-4" returns true
        /// with column and row 0, and "A-1-2" returns false.
        /// </summary>
        public static bool ParseMatrixBin(string bin, out int drawer, out int column, out int row)
        {
            string[] values = bin.Split('-');
            drawer = 0;
            column = 0;
            row = 0;
            int.TryParse(values[0], out drawer);
            if (values.Length >= 3)
                if (!int.TryParse(values[1], out column) || !int.TryParse(values[2], out row))
                {
                    column = 0;//will only happen if the bin ends up matching X-X pattern
                    row = 0;
                }
            return drawer > 0;

        }

        /// <summary>
        /// Only checks the format; the parsed values are discarded.
        /// </summary>
        public static bool ParseMatrixBin(string bin)
        {
            int drawer = 0;
            int column = 0;
            int row = 0;
            return ParseMatrixBin(bin, out drawer, out column, out row);
        }

        /// <summary>
        /// Collects every ID that fails ParseMatrixBin and throws a single
        /// InvalidOperationException listing them with the crib prefix.
        /// </summary>
        private void CheckBinListForErrors(IEnumerable<string> binIDs)
        {
            //should match either Drawer (##) or Drawer-Column-Row
            
            List<string> failed = new List<string>();
            foreach (string id in binIDs)
                if (!ParseMatrixBin(id))
                    failed.Add(id);

            if (failed.Count > 0)
            {
                int maxFails = 10;
                StringBuilder bldr = new StringBuilder();
                bldr.AppendLine("Crib contains bins that do not conform to Flip Top configuration:");
                // With 13 failures, for example, the first 10 are listed, followed by "and 3
                // more...".
                if (failed.Count > maxFails)//set at 10 items.  Any more, set error message
                {
                    foreach(string failedBin in failed.Take(maxFails))
                        bldr.AppendLine(GetCribbin(failedBin));
                    bldr.AppendLine(String.Format("and {0} more...", failed.Count - maxFails));
                }
                else
                {
                    foreach (string failedBin in failed)
                        bldr.AppendLine(GetCribbin(failedBin));
                }
                throw new InvalidOperationException(bldr.ToString());
            }
        }

    }
}
