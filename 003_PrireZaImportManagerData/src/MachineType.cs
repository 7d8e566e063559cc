/*
 * Maps one row of a machine-type lookup table, a byte number and a description, and can turn
 * itself into an Int16-keyed name-value pair for lists. The mapper reaches the fields through the
 * IObjectHelper indexer by their underscore-prefixed names and identifies the row by _machineNo,
 * and a referential-integrity rule links the class to the Machine table's MachineNo column.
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
    public class MachineType : PersistBase<MachineType>, INameValueBase<short,string>, IObjectHelper, IComparable<MachineType>
    {
        public NameValueListBase<Int16, string>.NameValuePair ToNameValuePair()
        {
            // The byte key widens to Int16 without loss, since 0 to 255 fits.
            return new NameValueListBase<Int16, string>.NameValuePair((Int16)_machineNo, _machineDescription);
        }

        #region Business Rules


		private static void AddClassReferentialIntegrityRules()
		{
            // Registers the Machine table's MachineNo column as related, with IntegrityRule.Abort.
            IMPLEMENT_RELATEDTABLEEX("Machine", "MachineNo", Csla.WORMapper.Util.IntegrityRule.Abort);
		}

		protected override void AddReferentialIntegrityRules()
		{
			AddClassReferentialIntegrityRules();
		}

		#endregion

        private byte _machineNo;
        [DataObjectField(true,false)]
        [ReadOnly(true)]
        public byte MachineNo
        {
            get
            {
                return _machineNo;
            }
            // Internal setter: outside this assembly the number can only be read, in line with the
            // ReadOnly attribute seen by designers and data binding.
            internal set { 
                if(_machineNo != value) 
                {
                    OnPropertyChanging("MachineNo", _machineNo, "_machineNo");
                    _machineNo = value; 
                    this.OnPropertyChanged("MachineNo"); 
                } 
            }
        }

        private string _machineDescription;
        [ReadOnly(true)]
        public string MachineDescription
        {
            get
            {
                return _machineDescription;
            }
            internal set {
                if(_machineDescription != value) 
                { 
                    OnPropertyChanging("MachineDescription", _machineDescription, "_machineDescription");
                    _machineDescription = value; 
                    this.OnPropertyChanged("MachineDescription"); 
                } 
            }
        }


        protected MachineType() { }

        public override object GetPrimaryKeyValue()
        {
            return _machineNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_machineNo";
        }

        #region IObjectHelper

        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_machineNo": return _machineNo;
                    case "_machineDescription": return _machineDescription;
                    default: throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
                }
            }
            set
            {
                if (value == null && IsLoading) return; // skip since our member variables are initialized with a default value
                switch (memberName)
                {
                    // Unboxing to byte needs a boxed byte exactly; a boxed int or short here
                    // throws InvalidCastException.
                    case "_machineNo": _machineNo = (byte)value; break;
                    case "_machineDescription": _machineDescription = (string)value; break;
                    default: throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
                }
            }
        }

        #endregion

        #region IComparable Members

        public int CompareTo(MachineType other)
        {
			// Numeric order on the byte key: 3 against 7 gives -1, 7 against 3 gives 1; other must
			// not be null.
			return _machineNo == other._machineNo ? 0 : (_machineNo > other._machineNo ? 1 : -1);

        }

        #endregion
    }
}
