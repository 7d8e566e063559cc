/*
 * Looks up the status of RFID tags read at a port, filters the result, and records sightings along
 * the way. GetVRFIDStatusListArgs carries the read tag values and the port's settings.
 * GetVRFIDStatusList runs through the data portal, reads status rows for those tag values, and
 * builds the returned list. While building it, the command may check tags into last-seen history
 * and may log an event for a foreign fugitive serial ID, whether or not that item is returned.
 */
using System.Collections.Generic;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using System;
using ValviVik.PrireZa.BOL.Diagnostics;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.ATR
{
    public class VRFIDStatusManager
    {
        /// <summary>
        /// Serializable so that it can travel with the command through the data portal; the
        /// constructor sets every value, and each one stays settable.
        /// </summary>
        [Serializable]
        public class GetVRFIDStatusListArgs
        {
            private string _currentEmployee;
            private int _currentCrib;
            private int _clientCrib;
            private bool _RFIDReportMyTagsOnly;
            private bool _updateLastSeenHistory;
            private bool _reportForeignFugitives;
            private string _currentPortState;
            private IEnumerable<string> _tagValues;
            public string CurrentEmployee
            {
                get { return _currentEmployee; }
                set { _currentEmployee = value; }
            
            }
            public int CurrentCrib
            {
                get { return _currentCrib; }
                set { _currentCrib = value; }

            }
            public int ClientCrib
            {
                get{ return _clientCrib; }
                set { _clientCrib = value; }

            }
            public bool RFIDReportMyTagsOnly
            {
                get { return _RFIDReportMyTagsOnly; }
                set { _RFIDReportMyTagsOnly = value; }
            }
            public bool UpdateLastSeenHistory
            {
                get { return _updateLastSeenHistory; }
                set { _updateLastSeenHistory = value; }
            }
            public bool ReportForeignFugitives
            {
                get { return _reportForeignFugitives; }
                set { _reportForeignFugitives = value; }
            }
            public string CurrentPortState
            {
                get { return _currentPortState; }
                set { _currentPortState = value; }
            }
            public IEnumerable<string> TagValues
            {
                get { return _tagValues; }
                set { _tagValues = value; }
            }
            public GetVRFIDStatusListArgs(IEnumerable<string> tagvalues, string currentemployee, int currentcrib, int clientcrib, bool rfidreportmytagsonly, bool updateLastSeenHistory, bool reportforeignfugitives, string currentportstate)
            {
                this._currentEmployee = currentemployee;
                this._currentCrib=  currentcrib;
                this._clientCrib=  clientcrib;
                this._RFIDReportMyTagsOnly= rfidreportmytagsonly;
                this._updateLastSeenHistory= updateLastSeenHistory;
                this._reportForeignFugitives=reportforeignfugitives;
                this._currentPortState = currentportstate;
                this._tagValues=tagvalues;
            }
        }
        [Serializable]
        public class GetVRFIDStatusList : CommandWithArg<List<VRFIDSTATUS>, GetVRFIDStatusList, GetVRFIDStatusListArgs>
        {
            protected override void DataPortal_Execute()
            {
                GetVRFIDStatusListArgs arg = this._arg;
                _result = new List<VRFIDSTATUS>();
                foreach (VRFIDSTATUS item in WORMapperBusinessBase<VRFIDSTATUS>.GetReadOnlyList(arg.TagValues, "RFID"))
                {
                    // Null rows and UnknownOrInactive tags are dropped before any history or event
                    // work.
                    if (item != null && item.TAGTYPE != RFID.TagTypes.UnknownOrInactive)
                    {
                        bool addItem = true;
                        // The last-seen and filtering logic runs only when one of these two
                        // options is on; otherwise every known tag is returned.
                        if (arg.RFIDReportMyTagsOnly || arg.UpdateLastSeenHistory)
                        {
                            bool needsRefresh = false;
                            if (item.TAGTYPE == RFID.TagTypes.Crib || item.TAGTYPE == RFID.TagTypes.Tool)
                            {
                                // A crib or tool tag is foreign when neither CRIB nor HOMECRIB
                                // equals CurrentCrib, with null read as 0. For CurrentCrib 5, a
                                // tool at crib 7 with home crib 7 is foreign; one with home crib 5
                                // is not.
                                if ((item != null) && (!(item.CRIB.GetValueOrDefault() == arg.CurrentCrib || item.HOMECRIB.GetValueOrDefault() == arg.CurrentCrib)))
                                {
                                    needsRefresh = true;
                                }
                            }
                            else if (item.TAGTYPE == RFID.TagTypes.RFIDKey)
                            {
                                // Every RFIDKey tag needs a refresh, whatever its crib.
                                needsRefresh = true;
                            }
                            string controllId = string.Format("ATR{0}", arg.ClientCrib);
                            string locationInfo = string.Format("{0} Crib {1}", arg.CurrentPortState, arg.CurrentCrib);
                            // Refreshed tags are always checked into last-seen, but are left out
                            // of the result when RFIDReportMyTagsOnly is set.
                            if (needsRefresh)
                            {
                                addItem = !arg.RFIDReportMyTagsOnly;
                                RFID.CheckIntoLastSeen(item.RFIDNO, controllId, locationInfo, arg.ClientCrib);
                            }
                            else if (arg.UpdateLastSeenHistory && item.TAGTYPE == RFID.TagTypes.Tool)
                            {
                                // Local tool tags are recorded only when UpdateLastSeenHistory is
                                // on; local crib tags are never recorded.
                                RFID.CheckIntoLastSeen(item.RFIDNO, controllId, locationInfo, arg.ClientCrib);
                            }
                        }
                        // Runs independently of addItem, so a fugitive event is logged even for a
                        // tag left out of the result.
                        if (arg.ReportForeignFugitives && item.TAGTYPE == RFID.TagTypes.Tool && item.SerialIDIsForeignFugitive(arg.CurrentCrib))
                        {
                            EventLog.LogAnEvent(string.Format("Fugitive Tagged Serial ID {0} Detected in AccuPort {1} Accompanied by Employee {2}", item.SERIALID, arg.CurrentCrib, arg.CurrentEmployee), EventLogTypes.RFIDReader, "ATR FUGITIVE", item.SERIALID);
                        }
                        if (addItem)
                        {
                            _result.Add(item);
                        }
                    }
                }
            }
        }
    }
}
