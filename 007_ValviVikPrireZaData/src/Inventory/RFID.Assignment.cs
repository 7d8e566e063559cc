using System;
using System.ComponentModel;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of RFID: what a tag may be assigned to and the rows it points at.
    /// </summary>
    public partial class RFID
    {
        /// <summary>
        /// What the tag is assigned to, stored as a byte in TagType. Several names are kept for
        /// the same kind.
        /// </summary>
        public enum TagTypes
        {
            UnknownOrInactive = 0,
            STATION = 1,
            Bin = STATION,
            ITEM = 2,
            Item = ITEM,
            ITEM_SERIAL = 3,
            Serial = ITEM_SERIAL,
            SerialId = ITEM_SERIAL,
            Tool = 4,
            Employee = 5,
            Crib = 6,
            RFIDKey = 7
        }

        /// <summary>
        /// Status of a bin tag (stored in Status): whether its bin's stock is in the bin.
        /// </summary>
        public enum BinCheckInStatus
        {
            IN_USE = 0,
            AVAILABLE = 1
        }

        [Browsable(false)]
        public STATION BinObject
        {
            get { return string.IsNullOrEmpty(_cribBin) ? null : STATION.Get(_cribBin); }
        }

        [Browsable(false)]
        public ItemSerial ItemSerialObject
        {
            get { return string.IsNullOrEmpty(_serialID) ? null : ItemSerial.Get(_serialID); }
        }

        [Browsable(false)]
        public INVENTRY ItemObject
        {
            get
            {
                string itemNumber = GetEffectiveItemNumber();
                return string.IsNullOrEmpty(itemNumber) ? null : INVENTRY.Get(itemNumber);
            }
        }

        /// <summary>
        /// The item of the tag: its own item number, else that of its serial ID, else that of its
        /// bin.
        /// </summary>
        public string GetEffectiveItemNumber()
        {
            if (!string.IsNullOrEmpty(_itemNumber))
            {
                return _itemNumber;
            }
            ItemSerial s = ItemSerialObject;
            if (s != null)
            {
                return s.ItemNumber;
            }
            STATION b = BinObject;
            return b == null ? null : b.Item;
        }

        /// <summary>
        /// The serial ID of the tag, or null for a tag not assigned to one.
        /// </summary>
        public string ResolveSerialID()
        {
            return string.IsNullOrEmpty(_serialID) ? null : _serialID;
        }

        /// <summary>
        /// Removes the tag's assignment; the tag itself stays.
        /// </summary>
        public void ClearAssignment()
        {
            TagType = TagTypes.UnknownOrInactive;
            CribBin = null;
            ItemNumber = null;
            SerialID = null;
            EmployeeID = null;
            LotNo = null;
        }

        /// <summary>
        /// The check-out made with this tag, or else the one of its serial ID, for the employee.
        /// </summary>
        public CHECKOUT ResolveCheckOutRecord(int crib, string employeeId)
        {
            CHECKOUT c = CHECKOUT.GetFirst("CHECKOUTRFIDNO={0} AND EMPLOYEE={1}", "ID", _rFIDNo, employeeId);
            if (c == null && !string.IsNullOrEmpty(_serialID))
            {
                c = CHECKOUT.GetFirst("SERIALID={0} AND EMPLOYEE={1}", "ID", _serialID, employeeId);
            }
            return c;
        }

        /// <summary>
        /// Deletes the check-outs made with this tag.
        /// </summary>
        public void PurgeCheckOutRecord(TransactionContext context)
        {
            foreach (CHECKOUT c in CHECKOUT.GetList("CHECKOUTRFIDNO={0}", "ID", _rFIDNo))
            {
                c.Delete(context);
            }
        }

        /// <summary>
        /// Whether the tag number of rfid is already given to something: 0 when no other live
        /// row has it, 2 when one has (oldContext then names what it is assigned to).
        /// </summary>
        public static int RFIDIsAssigned(RFID rfid, out string oldContext)
        {
            oldContext = string.Empty;
            if (rfid == null || string.IsNullOrEmpty(rfid.RFIDMember))
            {
                return 0;
            }
            RFID other = RFID.GetFirst("RFID={0} AND RFIDNO<>{1} AND TAGTYPE IS NOT NULL AND TAGTYPE<>{2}", "RFIDNO",
                rfid.RFIDMember, rfid.RFIDNo, (byte)TagTypes.UnknownOrInactive);
            if (other == null)
            {
                return 0;
            }
            oldContext = string.Format("Tag {0} is already assigned to {1} {2}", rfid.RFIDMember, other.TagType, other.DescribeAssignee());
            return 2;
        }

        /// <summary>
        /// True when a live tag is already assigned to the bin or serial ID.
        /// </summary>
        public static bool TagAlreadyAssigned(object assignee)
        {
            STATION bin = assignee as STATION;
            if (bin != null)
            {
                return RFID.Count("CRIBBIN={0} AND TAGTYPE={1}", bin.CribBin, (byte)TagTypes.STATION) > 0;
            }
            ItemSerial serial = assignee as ItemSerial;
            if (serial != null)
            {
                return RFID.Count("SERIALID={0} AND TAGTYPE={1}", serial.SerialID, (byte)TagTypes.ITEM_SERIAL) > 0;
            }
            return false;
        }

        private string DescribeAssignee()
        {
            switch (TagType)
            {
                case TagTypes.STATION: return _cribBin;
                case TagTypes.ITEM_SERIAL: return _serialID;
                case TagTypes.Employee: return _employeeID;
                default: return _itemNumber;
            }
        }
    }
}
