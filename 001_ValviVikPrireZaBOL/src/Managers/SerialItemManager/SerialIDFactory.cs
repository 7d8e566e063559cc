/*
 * Declares two nested types for building a list of serial IDs; the outer class itself holds no
 * state. NewSerialID is a child row with a serial ID, a crib-bin and a gap flag. NewSerialIDList
 * adds such rows one per crib-bin call. Each NewSerialID property checks read or write permission
 * through CanReadProperty or CanWriteProperty. A setter raises PropertyHasChanged only when the
 * value actually differs. The constructor taking an ItemSerial copies its serial ID and crib-bin,
 * then marks the row old so it stands for an existing record.
 */
using System;

using Csla;
using Csla.WORMapper;

using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    ///  Serial ID factory used to generate a collection of serial ids.
    ///</summary>
    [Serializable]
    public class SerialIDFactory
    {
        #region Constructor

        public SerialIDFactory()
        {
        }

        #endregion

        #region Child Entity Factory

        [Serializable]
        public class NewSerialID : TransactionableObject<NewSerialID>
        {
            protected NewSerialID()
            { }

            /// <summary>
            /// The values go through the setters, so the write checks and change notifications run
            /// here too.
            /// </summary>
            public NewSerialID(string serialID, string cribBin)
            {
                this.SerialID = serialID;
                this.CribBin = cribBin;
            }

            /// <summary>
            /// MarkOld clears the new and dirty state that the setters just raised, so the row
            /// counts as existing and unchanged.
            /// </summary>
            public NewSerialID(ItemSerial sid) : this(sid.SerialID, sid.CribBin)
            {
                MarkOld();
            }

            /// <summary>
            /// This starts as an empty string rather than null; rows made by AddForCribBin keep it
            /// until a caller sets it.
            /// </summary>
            private string _serialID = string.Empty;
            /// <summary>
            /// Gets and sets the ITEMSERIAL.SERIALID that represents a new serial id
            /// </summary>
            [DisplayColumn("Serial ID", 0)]
            public string SerialID
            {
                get
                {
                    CanReadProperty("SerialID", true);
                    return _serialID;
                }
                set
                {
                    CanWriteProperty("SerialID", true);
                    // The static string.Equals handles null on either side. Assigning the same
                    // value raises no change and does not mark the row dirty.
                    if (!string.Equals(_serialID, value))
                    {
                        _serialID = value;
                        PropertyHasChanged("SerialID");
                    }
                }
            }

            private string _cribBin = string.Empty;
            /// <summary>
            /// Gets and sets the STATION.CRIBBIN that represents the cribbin for the Item of new serial id.
            /// </summary>
            [DisplayColumn("Crib-Bin", 1)]
            public string CribBin
            {
                get
                {
                    CanReadProperty("CribBin", true);
                    return _cribBin;
                }
                set
                {
                    CanWriteProperty("CribBin", true);
                    if (!string.Equals(_cribBin, value))
                    {
                        _cribBin = value;
                        PropertyHasChanged("CribBin");
                    }
                }
            }

            private bool _isGap;
            /// <summary>
            /// Gets and sets the ITEMSERIAL.GAP, whether that the serial id is at the end of gap column.
            /// </summary>
            [DisplayColumn("Gap", 2)]
            public bool IsGap
            {
                get
                {
                    CanReadProperty("IsGap", true);
                    return _isGap;
                }
                set
                {
                    CanWriteProperty("IsGap", true);
                    // This is a plain value comparison, so setting the same flag again raises no
                    // notification.
                    if (value != _isGap)
                    {
                        _isGap = value;
                        PropertyHasChanged("IsGap");
                    }
                }
            }

        }



        #endregion

        #region Child Collection Factory, Lists and accessors

        [Serializable]
        public class NewSerialIDList : TransactionalObjectBusinessList<NewSerialIDList, NewSerialID>
        {

            /// <summary>
            /// Creates a child row, sets its crib-bin before adding it to the list, and returns it
            /// so the caller can fill in SerialID and IsGap.
            /// </summary>
            public NewSerialID AddForCribBin(string CribBin)
            {
                NewSerialID newItem = NewSerialID.CreateChild();
                newItem.CribBin = CribBin;
                Add(newItem);
                return newItem;
            }
        }


        #endregion


    }
}
