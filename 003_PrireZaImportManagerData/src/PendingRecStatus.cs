/*
 * Maps one row of the pending-record status lookup, a byte number and a description, in the same
 * shape as MachineType: change-tracked properties with internal setters, field access through the
 * IObjectHelper indexer, and conversion to an Int16-keyed name-value pair. ImportingObject's
 * queries treat staged rows with status 0, 1 or null as pending and set them to 3 once they are
 * copied.
 */
using System;
using System.ComponentModel;
using WelsaZa;
using Csla;
using Csla.Serialization;
using Csla.WORMapper;

namespace PrireZa.ImportManager.Data
{
    [Serializable()]
    [DataObject(true)]
    public class PendingRecStatus : PersistBase<PendingRecStatus>, INameValueBase<Int16,string>, IObjectHelper, IComparable<PendingRecStatus>
    {
        public NameValueListBase<Int16, string>.NameValuePair ToNameValuePair()
        {
            // The byte number widens to Int16 without loss and is paired with its description.
            return new NameValueListBase<Int16, string>.NameValuePair((Int16)_pendingRecStatusNo, _pendingRecStatusDescription);
        }

        #region Business Rules


		private static void AddClassReferentialIntegrityRules()
		{
            // Registers the pEmployee table's PendingRecStatusNo column as related, with
            // IntegrityRule.Abort.
            IMPLEMENT_RELATEDTABLEEX("pEmployee", "PendingRecStatusNo", Csla.WORMapper.Util.IntegrityRule.Abort);
		}

		protected override void AddReferentialIntegrityRules()
		{
			AddClassReferentialIntegrityRules();
		}
		
		#endregion

        private byte _pendingRecStatusNo;
        [DataObjectField(true, false)]
        [ReadOnly(true)]
        public byte PendingRecStatusNo
        {
            get
            {
                return _pendingRecStatusNo;
            }
            internal set
            {
                // An equal value is ignored; otherwise OnPropertyChanging gets the old value and
                // field name before the write, and OnPropertyChanged runs after it.
                if (_pendingRecStatusNo != value)
                {
                    OnPropertyChanging("PendingRecStatusNo", _pendingRecStatusNo, "_pendingRecStatusNo");
                    _pendingRecStatusNo = value;
                    this.OnPropertyChanged("PendingRecStatusNo");
                }
            }
        }

        private string _pendingRecStatusDescription;
        [ReadOnly(true)]
        public string PendingRecStatusDescription
        {
            get
            {
                return _pendingRecStatusDescription;
            }
            internal set
            {
                if (_pendingRecStatusDescription != value)
                {
                    OnPropertyChanging("PendingRecStatusDescription", _pendingRecStatusDescription, "_pendingRecStatusDescription");
                    _pendingRecStatusDescription = value;
                    this.OnPropertyChanged("PendingRecStatusDescription");
                }
            }
        }


        protected PendingRecStatus() { }

        public override object GetPrimaryKeyValue()
        {
            return _pendingRecStatusNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_pendingRecStatusNo";
        }

        #region IObjectHelper

        /// <summary>
        /// Keys are field names and match GetPrimaryKeyMember; writes bypass the setters, so they
        /// raise no change notifications, and an unknown name throws.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_pendingRecStatusNo": return _pendingRecStatusNo;
                    case "_pendingRecStatusDescription": return _pendingRecStatusDescription;
                    default: throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
                }
            }
            set
            {
                if (value == null && IsLoading) return; // skip since our member variables are initialized with a default value
                switch (memberName)
                {
                    // Needs a boxed byte; any other boxed numeric type throws InvalidCastException
                    // when unboxed.
                    case "_pendingRecStatusNo": _pendingRecStatusNo = (byte)value; break;
                    case "_pendingRecStatusDescription": _pendingRecStatusDescription = (string)value; break;
                    default: throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
                }
            }
        }

        #endregion

        #region IComparable Members

        public int CompareTo(PendingRecStatus other)
        {
			// Orders by status number: 0 against 3 gives -1, equal numbers give 0; other must not
			// be null.
			return _pendingRecStatusNo == other._pendingRecStatusNo ? 0 : (_pendingRecStatusNo > other._pendingRecStatusNo ? 1 : -1);

        }

        #endregion
    }
}
