/*
 * Checks RFID tag readings against the item, serial, bin and RFID tables, then creates or links
 * whatever records each tag needs. VerifyTagList runs TagInfo.Verify on each tag. Verify chains
 * four checks that stop at the first failure and record their findings as Create* and Assign*
 * flags on a VerificationEventArgs. Each result is raised through VerificationEvent and then
 * yielded. ProcessTagList passes those results to ProcessTag, which acts on the flags: it creates
 * or loads the RFID, item, serial and bin records, links them, and saves them in a fixed order.
 * Because verification is lazy, when ProcessTagList is given raw tags each tag is checked only
 * after the previous one has been processed, so later tags see records made for earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers;
using BOLRes= ValviVik.PrireZa.BOL.Properties.Resources;

namespace ValviVik.PrireZa.BOL.ATR
{
    public class RFIDDiscovery
    {

        #region VerificationEventArgs

        /// <summary>
        /// Carries one tag's verification result. TagOk and Message hold the verdict, the Create*
        /// and Assign* flags tell ProcessTag what to do, and ProcessTag sets the *Created flags to
        /// report what it actually made.
        /// </summary>
        [Serializable()]
        public class VerificationEventArgs : EventArgs
        {
            /// <summary>
            /// Crib is fixed here and can only be read afterwards. BinFormat starts as "00" until
            /// SetDrawerNumber replaces it.
            /// </summary>
            public VerificationEventArgs( int crib)
            {
                this.Crib = crib;
                this.BinFormat = "00";
            }

            public string Message { get; set; }
            public bool CreateItem { get; set; }
            public bool CreateItemSerial { get; set; }
            public bool CreateCribBin { get; set; }

            public bool ItemCreated { get; set; }
            public bool RFIDCreated { get; set; }
            public bool CribBinCreated { get; set; }
            public bool SerialIdCreated { get; set; }


            public bool CreateRFID { get; set; }

            public bool AssignItemToCribBin { get; set; }
            public bool AssignItemToSerialId { get; set; }

            public bool AssignCribBinToSerialId { get; set; }

            public bool AssignRfidToSerial { get; set; }
            public bool AssignRfidToCribBin { get; set; }
            public bool AssignRfidToItem { get; set; }

            /// <summary>
            /// True when the tag passed and no record needs creating or linking, meaning the
            /// database already matches the tag. ProcessTagList skips such results.
            /// </summary>
            public bool TagAlreadyProcessed
            {
                get
                {
                    return this.TagOk &&
                           (!this.CreateItem
                            && !this.CreateItemSerial
                            && !this.CreateCribBin
                            && !this.CreateRFID
                            && !this.AssignItemToCribBin
                            && !this.AssignItemToSerialId
                            && !this.AssignCribBinToSerialId
                            && !this.AssignRfidToSerial
                            && !this.AssignRfidToCribBin
                            && !this.AssignRfidToItem);

                }
            }

            public TagInfo Tag { get; set; }
            public int Crib { get; private set; }
            public bool TagOk { get; set; }

            public BinCreationOption CreationOption { get; set; }

            /// <summary>
            /// VerifyTagList calls this after verification, so the drawer label affects only the
            /// bin names ProcessTag builds later, not the checks.
            /// </summary>
            public void SetDrawerNumber(string middleValue)
            {
                this.BinFormat = middleValue;
            }

            private string BinFormat { get; set; }

            /// <summary>
            /// Builds a composite format whose placeholder still needs the bin number. For example,
            /// Crib 12 with drawer "00" gives "12-00-{0:0000}", which formats 7 as "12-00-0007". A
            /// crib of 0 yields an empty format.
            /// </summary>
            public string GetBinFormatString()
            {
                if (Crib == 0)
                {
                    return string.Empty;
                }
                // The doubled braces come through this first Format as a literal {0:0000}
                // placeholder for the second formatting step.
                return string.Format("{0}-{1}-{{0:0000}}", Crib, this.BinFormat);
            }
           
        }

        #endregion

        #region TagInfo

        /// <summary>
        /// Values read from one tag. CustomerItemNumber is not read from the tag: VerifyPartNumber
        /// fills it from the matching item record, and the later checks compare against it.
        /// </summary>
        [Serializable()]
        public class TagInfo
        {
            public string EPC { get; set; }
            public string PartNumber { get; set; }
            public string SerialId { get; set; }

            public string CustomerItemNumber { get; private set; }

            /// <summary>
            /// The checks are joined with &amp;&amp;, so each runs only if all before it passed.
            /// The order matters because VerifyPartNumber sets CustomerItemNumber, which VerifyRfid
            /// and VerifySerialId read. Flags set by a check that ran stay on the returned args
            /// even when a later check fails.
            /// </summary>
            internal VerificationEventArgs Verify(int myCrib, BinCreationOption creationOption)
            {
                VerificationEventArgs args = new VerificationEventArgs(myCrib);
                args.Message = string.Empty;
                args.Tag = this;
                args.CreationOption = creationOption;
                args.TagOk = this.VerifyEncodingInfo(ref args) &&
                             this.VerifyPartNumber(ref args) &&
                             this.VerifyRfid(ref args) && 
                             this.VerifySerialId(ref args);
                return args;
            }

            /// <summary>
            /// Passes when the tag has an EPC plus at least one of part number, customer item
            /// number or serial id.
            /// </summary>
            private bool VerifyEncodingInfo(ref VerificationEventArgs e)
            {
                string message = string.Empty;
                bool tagSuccess = !string.IsNullOrEmpty(this.EPC) &&
                       (!string.IsNullOrEmpty(this.PartNumber) ||
                        !string.IsNullOrEmpty(this.CustomerItemNumber) ||
                        !string.IsNullOrEmpty(this.SerialId));

                if (tagSuccess == false)
                {
                     if (string.IsNullOrEmpty(this.EPC))
                    {
                        message = BOLRes.IDS_NOEPCPROVIDED;
                    }
                    else
                    {
                        message = BOLRes.IDS_NOINFORMATIONENCODEDONTAG;
                    }
                }
                return tagSuccess;
            }

            /// <summary>
            /// Resolves the part number to an item. More than one item with that manufacturer
            /// number fails. Otherwise the first match by MfrNumber is used, then a lookup that
            /// treats the part number as the item key. A found item must be serialized when the tag
            /// carries a serial id. A missing part number or item fails with CreateItem set.
            /// </summary>
            private bool VerifyPartNumber(ref VerificationEventArgs e)
            {
                bool tagSuccess;
                string message = string.Empty;
                if (!string.IsNullOrEmpty(this.PartNumber))
                {
                    if (WORMapperBusinessBase<INVENTRY>.Count( "MfrNumber = {0}", PartNumber) > 1)
                    {
                        tagSuccess = false;
                        message = string.Format(BOLRes.IDS_MORETHANONEITEMEXISTSWITHMFRPARTNUMBER_0, this.PartNumber);
                    }
                    else
                    {
                        INVENTRY inventry = WORMapperBusinessBase<INVENTRY>.GetFirst("MfrNumber = {0}", "", PartNumber);
                        if (inventry == null)
                        {
                            inventry = WORMapperBusinessBase<INVENTRY>.Get(PartNumber);
                        }

                        if (inventry != null)
                    {
                            if (!string.IsNullOrEmpty(this.SerialId) && inventry.Serialized.GetValueOrDefault(0) == 0)
                            {
                                message= BOLRes.IDS_PARTNUMBERENCODEDONTHETAGISNOTSERIALIZEDITEMINTHEPRIREZADATABASE;
                                tagSuccess = false;
                            }
                            else
                            {
                                CustomerItemNumber = inventry.ItemNumber;
                                tagSuccess = true;
                            }
                        }
                        else
                        {
                            message = BOLRes.IDS_PARTNUMBERENCODEDONTAGISNOTASSOCIATEDWITHANYITEMSINTHEDATABASE;
                            e.CreateItem = true;
                            tagSuccess = false;
                        }
                        if (tagSuccess)
                        {
                            // In OneToMany mode a bin is requested only when the item has no bin
                            // in this crib yet, so existing bins are reused.
                            if (e.CreationOption == BinCreationOption.OneToMany)
                            {
                                IList<STATION> cribBins = STATION.GetBinsForItem(inventry.ItemNumber, e.Crib);
                                if (cribBins == null || cribBins.Count == 0)
                                {
                                    e.CreateCribBin = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    message = BOLRes.IDS_NOPARTNUMBERENCODEDONTAG;
                    e.CreateItem = true;
                    tagSuccess = false;
                }
                // Whatever message results, empty on success, replaces any earlier e.Message.
                e.Message = message;

                return tagSuccess;
            }

            /// <summary>
            /// Runs only for tags with a serial id; a tag without one passes unchanged. An existing
            /// serial must belong to the tag's item, or have no item, which raises
            /// AssignItemToSerialId, and must then pass the bin check. An unknown serial asks for
            /// both a new serial record and a new bin.
            /// </summary>
            private bool VerifySerialId(ref VerificationEventArgs e)
            {
                bool tagOk = true;
                if ( !string.IsNullOrEmpty(this.SerialId))
                {
                    ItemSerial serial = ItemSerial.Get(this.SerialId);
                    if (serial != null)
                    {
                        if (!string.IsNullOrEmpty(serial.ItemNumber))
                        {
                            //we only want to report an error if it is another item number or an empty
                            // item number
                            if (!string.IsNullOrEmpty(this.CustomerItemNumber))
                            {
                                //both serial id and tagnumber are associated with an item number
                                if (!this.CustomerItemNumber.Equals(serial.ItemNumber))
                                {
                                    e.Message = string.Format(BOLRes.IDS_SERIALID_0_ALREADYEXISTS, serial.SerialID, serial.ItemNumber , this.EPC , this.CustomerItemNumber);
                                    tagOk = false;
                                }

                            }
                            else
                            {
                                e.Message = string.Format(BOLRes.IDS_SERIALID_0_ALREADYEXISTSANDISASSOCIATEDWITHITEM_1_BUTTAG_2DOESNOTHAVEANEXISTINGITEMNUMBER, SerialId, serial.ItemNumber, EPC);
                                tagOk = false;
                            }
                        }
                        else
                        {
                            e.AssignItemToSerialId = true;
                        }
                        if (tagOk)
                        {
                            tagOk = this.CribBinCheck(ref e, serial);
                        }
                    }
                    else
                    {
                        e.CreateCribBin = true;
                        e.CreateItemSerial = true;
                    }
                }
                return tagOk;
            }


            /// <summary>
            /// Checks the bin stored on an existing serial record through the string overload. A
            /// serial without a bin just asks for one.
            /// </summary>
            private bool CribBinCheck(ref VerificationEventArgs e, ItemSerial serial)
            {
                bool tagOk = true;
                if (!string.IsNullOrEmpty(serial.CribBin))
                {
                    e.CreateCribBin = false;
                    tagOk = this.CribBinCheck(ref e, serial.CribBin, "Serial ID", this.SerialId);
                    // A new bin is requested when the existing bin is missing or fails the check. Note that
                    // a bin that passes clears any CreateCribBin raised earlier.
                    e.CreateCribBin = e.CreateCribBin || !tagOk;
                }
                else
                {
                    e.CreateCribBin = true;
                }
                return tagOk;
            }

            /// <summary>
            /// Checks an existing bin named by a serial record or an RFID record; formatType and
            /// formatValue only fill the messages, e.g. "RFID" and the EPC. A missing bin asks for
            /// creation, and a bin in another crib or holding another item fails. An empty bin asks
            /// for the item to be assigned, and a bin already holding this item passes with no
            /// flags.
            /// </summary>
            private bool CribBinCheck(ref VerificationEventArgs e,string cribBin, string formatType, string formatValue  )
            {
                bool tagOk = true;

                STATION cribBinRecord = STATION.Get(cribBin);
                if (cribBinRecord == null)
                {
                    e.CreateCribBin = true;
                }
                else
                {
                    if (cribBinRecord.Crib != e.Crib)
                    {
                        e.Message = string.Format(BOLRes.IDS_2_0_ALREADYEXISTSANDISASSOCIATEDWITHBIN_1WHICHISNOTINTHESPECIFIEDCRIB, formatValue, cribBin, formatType);
                        tagOk = false;
                    }
                    // bin exists without an item, set item number to this item
                    else if (string.IsNullOrEmpty(cribBinRecord.Item))
                    {
                        e.AssignItemToCribBin = true;
                        e.AssignItemToSerialId= true;
                    }
                    else if (!string.IsNullOrEmpty(this.CustomerItemNumber) && !cribBinRecord.Item.Equals(this.CustomerItemNumber))
                    {
                        tagOk = false;
                        e.Message = string.Format(BOLRes.IDS_4_0_ALREADYEXISTSANDISASSOCIATEDWITHBIN_1ASSOCIATEDWITHDIFFERENTITEM_2_THANONEENCODEDONTAG_3, formatValue, cribBinRecord.CribBin, cribBinRecord.Item, this.CustomerItemNumber, formatType);
                    }
                }
               return tagOk;

            }

            private bool CribBinCheck(ref VerificationEventArgs e)
            {
                return true;
            }

            /// <summary>
            /// Looks up RFID records for the EPC. No record means the tag is new, exactly one is
            /// checked by its TagType, and several fail outright.
            /// </summary>
            private bool VerifyRfid(ref VerificationEventArgs e)
            {
                bool tagOk = true;
                WORMapperEditableRootList<RFID> rfidMatches = RFID.GetEditableRootList("RFID = {0}", "RFID", this.EPC);
                if (rfidMatches != null && rfidMatches.Count > 0 )
                {
                    if (rfidMatches.Count == 1)
                    {
                        // only one match
                        RFID rfid = rfidMatches[0];
                        // Serial tags must carry the same serial id, Bin tags go through the bin
                        // check, Item tags must match the resolved item, and Employee tags always
                        // fail.
                        switch (rfid.TagType)
                        {

                            case RFID.TagTypes.Serial:
                                if (string.IsNullOrEmpty(this.SerialId))
                                {
                                    // the part does not have a serial id but the rfid does!
                                    e.Message= string.Format(BOLRes.IDS_RFID_0_ISCURRENTLYASSIGNEDTOSERIALID_1, this.EPC, rfid.SerialID);
                                    tagOk = false;
                                }
                                else
                                {
                                    if (!String.Equals(rfid.SerialID, this.SerialId))
                                    {
                                        e.Message= string.Format(BOLRes.IDS_RFID_0_ISCURRENTLYASSIGNEDTOSERIALID_1WHILETHETAGHASSERIALID_2, this.EPC, rfid.SerialID, this.SerialId);
                                        tagOk = false;

                                    }
                                }
                                break;

                            case RFID.TagTypes.Bin:
                                tagOk = this.CribBinCheck(ref e, rfid.CribBin,"RFID", this.EPC);
                                break;

                            case RFID.TagTypes.Item:
                                if (!rfid.ItemNumber.Equals(this.CustomerItemNumber))
                                {
                                    tagOk = false;
                                    e.Message = string.Format(BOLRes.IDS_TAG_0_ISCURRENLTYASSIGNEDTOITEM_1BUTTAGISENCODEDWITHITEMNUMBER_2, EPC, rfid.ItemNumber, CustomerItemNumber);
                                }
                                break;

                            case RFID.TagTypes.Employee:
                                tagOk = false;
                                e.Message = string.Format(BOLRes.IDS_TAG_0_ISCURRENLTYASSIGNEDTOANEMPLOYEEID, EPC);
                                break;
                                
                            // Any other tag type is handled like an unassigned record. The
                            // existing row is reused, so CreateRFID stays false, and it is linked
                            // the same way as in the no-record branch below.
                            default:
                                    e.CreateRFID = false;

                                    if (e.CreationOption == BinCreationOption.OneToOne && string.IsNullOrEmpty(this.SerialId))
                                    {
                                        e.CreateCribBin = true;
                                    }

                                    if (!string.IsNullOrEmpty(this.SerialId))
                                    {
                                        e.AssignRfidToSerial = true;
                                    }
                                    else if (!string.IsNullOrEmpty(this.CustomerItemNumber))
                                    {
                                        if (e.CreateCribBin && e.CreationOption == BinCreationOption.OneToOne)
                                        {
                                            e.AssignRfidToCribBin = true;
                                        }
                                        else
                                        {
                                            e.AssignRfidToItem = true;
                                        }

                                    }
                                break;

                        }

                    }
                    else
                    {
                        tagOk = false;
                        e.Message = string.Format(BOLRes.IDS_MULTIPLERFIDRECORDEXISTFORTAGNUMBER_0, EPC);

                    }
                    
                }
                else
                {
                    // create rfids
                    if (e.CreationOption == BinCreationOption.OneToOne && string.IsNullOrEmpty(this.SerialId))
                    {
                        e.CreateCribBin = true;
                    }

                    // A serial id wins the link. Otherwise, with a known item, OneToOne mode links
                    // the RFID to the new bin requested just above and OneToMany links it to the
                    // item. With neither, CreateRFID stays false and no RFID record is made.
                    // Example: OneToOne, no serial, known item gives CreateCribBin,
                    // AssignRfidToCribBin and CreateRFID.
                    if (!string.IsNullOrEmpty(this.SerialId))
                    {
                        e.AssignRfidToSerial = true;
                        e.CreateRFID = true;
                    }
                    else if (!string.IsNullOrEmpty(this.CustomerItemNumber))
                    {
                        if (e.CreateCribBin && e.CreationOption == BinCreationOption.OneToOne)
                        {
                            e.AssignRfidToCribBin = true;
                        }
                        else
                        {
                            e.AssignRfidToItem = true;
                        }
                        e.CreateRFID = true;

                    }
                }
                return tagOk;
            }


            /// <summary>
            /// Shows "&lt;null&gt;" for any field that is null or empty, e.g. "Tag E1 : Part Number
            /// &lt;null&gt; : Serial Id S9".
            /// </summary>
            public override string ToString()
            {
                return
                    string.Format("Tag {0} : Part Number {1} : Serial Id {2}",
                                    (!string.IsNullOrEmpty(this.EPC) ? this.EPC : "<null>"),
                                  ( !string.IsNullOrEmpty(this.PartNumber) ?this.PartNumber : "<null>"),
                                  (!string.IsNullOrEmpty(this.SerialId) ? this.SerialId : "<null>"));
            }
        }

        #endregion

        /// <summary>
        /// Nothing is verified until the result is enumerated. Each tag is verified, labelled and
        /// raised through VerificationEvent just before it is yielded, so handlers get the same
        /// args object the caller receives and may change it.
        /// </summary>
        public IEnumerable<VerificationEventArgs> VerifyTagList(IEnumerable<TagInfo> tags, int myCrib, string drawerLabel, BinCreationOption binCreation )
        {
            foreach (var tagInfo in tags)
            {
                VerificationEventArgs args= tagInfo.Verify(myCrib, binCreation);
                args.SetDrawerNumber(drawerLabel);
                if (this.VerificationEvent != null)
                {
                    this.VerificationEvent.Invoke(this, args);
                }
                yield return args;
            }

        }

        /// <summary>
        /// OneToOne makes a new bin for each tag without a serial id and links the RFID to that
        /// bin. OneToMany reuses an item's existing bin in the crib and creates one only when none
        /// exists.
        /// </summary>
        public enum BinCreationOption
        {
            OneToOne,
            OneToMany
        }

        /// <summary>
        /// Verifies and processes tags one at a time through the lazy VerifyTagList, so bins, items
        /// and serials created for one tag are already in the database when the next tag is
        /// checked.
        /// </summary>
        public void ProcessTagList(IEnumerable<TagInfo> tags, int myCrib,string drawerLabel, BinCreationOption binCreation)
        {
            ProcessTagList(this.VerifyTagList(tags, myCrib,drawerLabel, binCreation));
        }

        /// <summary>
        /// Processes only results that passed and still need work; failed and already-matching tags
        /// are left untouched. A result ProcessTag cannot finish gets TagOk false and a message on
        /// the same args object.
        /// </summary>
        public void ProcessTagList(IEnumerable<VerificationEventArgs> args)
        {
            foreach (VerificationEventArgs verificationEventArgs in args)
            {
                if (!verificationEventArgs.TagAlreadyProcessed && verificationEventArgs.TagOk)
                {
                    this.ProcessTag(verificationEventArgs);
                }

            }
        }

        /// <summary>
        /// Last bin sequence number used. It is reset from the database before each new bin, so its
        /// value carries no meaning between tags.
        /// </summary>
        private int _cribBinIncrement;

        /// <summary>
        /// Acts on the flags in a fixed order: RFID, item, serial, bin, then links, then saves with
        /// the RFID last. The item is required. If it can neither be created nor loaded, processing
        /// stops before any serial, bin or RFID is saved.
        /// </summary>
        private void ProcessTag(VerificationEventArgs args)
        {
            if (args != null &&
                args.Tag != null && 
                args.TagOk )
            {
                TagInfo info = args.Tag;
                RFID rfid;
                // A new RFID record exists only in memory here; it is saved at the end, once its
                // links are set.
                if (args.CreateRFID)
                {
                    rfid = RFID.Create();
                    rfid.RFIDMember = info.EPC;
                    args.RFIDCreated= true;
                }
                else
                {
                    rfid = RFID.GetFirst("RFID = {0}", "", info.EPC);
                }
                INVENTRY inventry;
                // New items get ItemType 2 and are marked serialized when the tag has a serial id.
                // The item number is taken from CustomerItemNumber only when one was resolved.
                if (args.CreateItem)
                {
                    inventry = INVENTRY.Create();
                    args.ItemCreated = true;
                    inventry.ItemType = 2;
                    if (!string.IsNullOrEmpty(info.SerialId))
                    {
                        inventry.Serialized = 1;
                    }
                    if (!string.IsNullOrEmpty(info.CustomerItemNumber))
                    {
                        inventry.ItemNumber = info.CustomerItemNumber;
                    }
                    inventry.MfrNumber = info.PartNumber;
                    inventry= inventry.Save() as INVENTRY;
                }
                else
                {
                    inventry= INVENTRY.Get( info.CustomerItemNumber);
                }
                if (inventry == null)
                {
                    args.TagOk = false;
                    args.Message = string.Format(BOLRes.IDS_ITEMDOESNOTEXISTFORITEM_0_ORMRF_1, info.CustomerItemNumber, info.PartNumber);
                    return;
                }
                ItemSerial itemSerial;
                if (args.CreateItemSerial)
                {
                    itemSerial = ItemSerial.Create();
                    args.SerialIdCreated = true;
                    itemSerial.SerialID = info.SerialId;
                    if (inventry != null)
                    {
                        itemSerial.ItemNumber = inventry.ItemNumber;
                    }
                    itemSerial = itemSerial.Save() as ItemSerial;
                }
                else
                {
                    itemSerial = ItemSerial.Get(info.SerialId);
                }

                STATION station;
                if (args.CreateCribBin)
                {
                    // Filling the placeholder with a string ignores the 0000 pattern and leaves
                    // the bin prefix, e.g. "12-00-". Appending the LIKE wildcard then matches
                    // every bin under that crib and drawer.
                    string cribFormat = string.Format(args.GetBinFormatString(), "");
                    string cribBinPattern = cribFormat + DatabaseHelper.LikeCharacter;
                    // In OneToMany mode an existing bin for this item under the prefix is reused,
                    // the first by name. Otherwise a new bin is numbered.
                    if (args.CreationOption == BinCreationOption.OneToMany &&
                        STATION.Count("CRIB = {0} AND ITEM = {1} AND CRIBBIN LIKE {2}", args.Crib,
                                      inventry.ItemNumber, cribBinPattern) >= 1)
                    {
                        station = STATION.GetFirst("CRIB = {0} AND ITEM = {1} AND CRIBBIN LIKE {2}", "CRIBBIN", args.Crib,
                                      inventry.ItemNumber, cribBinPattern);
                    }
                    else
                    {
                        station  = STATION.Create(args.Crib);
                        station.Item = inventry.ItemNumber;

                        // The highest bin under the prefix sets the next number. "12-00-0041"
                        // splits on '-' into three parts, the last parses as 41, and the new bin
                        // becomes "12-00-0042". Four-digit padding keeps descending name order in
                        // step with numeric order. No existing bin, or a suffix that does not
                        // parse, starts numbering at 1.
                        STATION lastStation = STATION.GetFirst("CRIBBIN LIKE {0}", "CRIBBIN DESC", cribBinPattern);

                        if (lastStation == null)
                        {
                            this._cribBinIncrement = 0;
                        }
                        else
                        {
                            string[] cribBinParts = lastStation.CribBin.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                            int.TryParse(cribBinParts[cribBinParts.Length - 1], out this._cribBinIncrement);
                        }
                        
                        ++this._cribBinIncrement;



                        string cribBin = string.Format(args.GetBinFormatString(), this._cribBinIncrement);
                        // Steps past any name that already exists so the new bin never takes an
                        // existing bin's name.
                        while (STATION.Exists(cribBin))
                        {
                            ++this._cribBinIncrement;
                            cribBin = string.Format(args.GetBinFormatString(), this._cribBinIncrement);
                        }
                        station.CribBin = cribBin;


                            station = station.Save() as STATION;
                            args.CribBinCreated = true;
                    }

                }
                else
                {
                    // Without a new bin, the item's first bin in the crib is used, or no bin at
                    // all.
                    IList<STATION> binCollection = STATION.GetBinsForItem(info.CustomerItemNumber, args.Crib, default(STATION.AreaOption), false);
                    if (binCollection.Count > 0)
                    {
                        station = binCollection[0];
                    }
                    else
                    {
                        station = null;
                    }

                }

                // Serial records always get this crib as home crib. The item link is set only when
                // verification asked for it.
                if (itemSerial != null)
                {
                    if (args.AssignItemToSerialId)
                    {
                        itemSerial.ItemNumber = inventry.ItemNumber;
                    }

                    if (args.AssignCribBinToSerialId && station != null )
                    {
                        itemSerial.CribBin = station.CribBin;
                    }
                    itemSerial.HomeCrib = args.Crib;
                }

                if (station != null && inventry != null)
                {
                    if ( args.AssignItemToCribBin )
                    {
                        station.Item = inventry.ItemNumber;
                    }

                    if (station != null)
                    {
                        // Serialized items reset the bin's plant quantity. Other items add the
                        // bin's effective default quantity, e.g. 5 on hand with a default of 2
                        // becomes 7.
                        if (inventry != null && inventry.IsSerialized)
                        {
                            station.ResetPlantQuantity();
                        }
                        else
                        {

                            BinQuantityChanger binChanger = BinQuantityChanger.Create(station);
                            station.BinQuantityChanger = binChanger;
                            binChanger.NewBinQuantity = station.BinQuantity.GetValueOrDefault(0) + station.EffectiveDefaultQty;
                        }

                    }

                }

                // The item is saved again so its MfrNumber matches the tag's part number even when
                // the item already existed.
                inventry.MfrNumber = info.PartNumber;
                inventry = inventry.Save() as INVENTRY;
                if (station != null)
                {
                    station = station.Save() as STATION;
                }

                // For some reason, I have to re-save these records because saving the RFID causes a 
                // save to the other two objects which have been saved and are in a dirty state.
                // The RFID, is the last saved and for some reason, I have to save after each one
                // as otherwise it saves blank into the database.

                if (itemSerial != null)
                {
                    // A serial with a bin is pointed at that bin and given status 1 before its
                    // save.
                    if (station != null)
                    {
                        itemSerial.CribBin = station.CribBin;
                        itemSerial.Status = 1;
                    }
                    itemSerial = itemSerial.Save() as ItemSerial;
                }

                // Only one link is applied, checked in this order: item, then serial, then bin.
                // The item and bin links clear the other two link fields; the serial link clears
                // only the bin. The record is always marked Found in this crib before its final
                // save.
                if (rfid != null)
                {
                    if ( args.AssignRfidToItem)
                    {
                        rfid.SerialID = string.Empty;
                        rfid.CribBin = string.Empty;
                        rfid.ItemNumber = inventry.ItemNumber;
                        rfid.OverrideCrib = args.Crib;
                    }
                    else if (itemSerial != null && args.AssignRfidToSerial)
                    {
                        rfid.CribBin = string.Empty;
                        rfid.SerialID = itemSerial.SerialID;
                    }
                    else if (args.AssignRfidToCribBin && station != null)
                    {
                        rfid.ItemNumber = string.Empty;
                        rfid.SerialID = string.Empty;
                        rfid.CribBin = station.CribBin;
                    }

                    rfid.SetStatus(RFIDStatus.Found, args.Crib);
                    rfid = rfid.Save() as RFID;
                }


            }

        }

        /// <summary>
        /// Raised once per tag by VerifyTagList, before that tag's result is yielded.
        /// </summary>
        public event EventHandler<VerificationEventArgs> VerificationEvent;
    }

}
