/*
 * Defines pItem, a persistable item row on PersistBase<pItem>, keyed by ItemID and tied to a
 * Machine through MachineID, with quantity, slot, price and coil settings. Setters share the
 * change-only notification pattern of the other records, while the QtyPerBin and TotalBins getters
 * substitute 1 for any stored value of zero or less. One validation rule, keyed to DesiredSlot,
 * rejects even slots when CoilType is non-zero, and one referential integrity rule links MachineID
 * to Machine.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Validation;

namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// This is a generated <see cref="pItem"/> business object.
	/// </summary>
	[Serializable]
	[DataObject(true)]
	public partial class pItem : PersistBase<pItem>
	{
		#region Business Properties and Methods
		
		private int _itemID = default(int);
		/// <summary>
		/// Primary key, marked as key and identity by DataObjectField(true, true), and read by
		/// GetPrimaryKeyValue.
		/// </summary>
		[DataObjectField(true, true)]
		public int ItemID
		{
			get
			{
				return _itemID;
			}
			set
			{
				if (_itemID != value)
				{
					this.OnPropertyChanging("ItemID", _itemID, "_itemID");
					this._itemID = value;
					this.OnPropertyChanged("ItemID");
				}
			}
		}

		private int _machineID = default(int);
		public int MachineID
		{
			get
			{
				return _machineID;
			}
			set
			{
				if (_machineID != value)
				{
					this.OnPropertyChanging("MachineID", _machineID, "_machineID");
					this._machineID = value;
					this.OnPropertyChanged("MachineID");
				}
			}
		}

		private string _itemNumber = default(string);
		public string ItemNumber
		{
			get
			{
				return _itemNumber;
			}
			set
			{
				if (_itemNumber != value)
				{
					this.OnPropertyChanging("ItemNumber", _itemNumber, "_itemNumber");
					this._itemNumber = value;
					this.OnPropertyChanged("ItemNumber");
				}
			}
		}

		private int _qtyPerBin = default(int);
		public int QtyPerBin
		{
			get
			{
                // A stored 0 or -5 reads as 1 and 12 reads as 12; the raw field, which the
                // IObjectHelper indexer returns, can still be 0 or negative.
                if (_qtyPerBin == 0 || _qtyPerBin < 0) return 1;
				return _qtyPerBin;
			}
			set
			{
				// Compares with the raw field, not the getter. Setting 1 over a stored 0 still
				// changes the field and raises notifications, although the getter returned 1 both
				// before and after.
				if (_qtyPerBin != value)
				{
					this.OnPropertyChanging("QtyPerBin", _qtyPerBin, "_qtyPerBin");
					this._qtyPerBin = value;
					this.OnPropertyChanged("QtyPerBin");
				}
			}
		}

        private int _TotalBins = default(int);
        public int TotalBins
        {
            get
            {
                // Same floor as QtyPerBin: a stored value of zero or less reads as 1.
                if (_TotalBins == 0 || _TotalBins < 0) return 1;
                return _TotalBins;
            }
            set
            {
                if (_TotalBins != value)
                {
                    this.OnPropertyChanging("TotalBins", _TotalBins, "_TotalBins");
                    this._TotalBins = value;
                    this.OnPropertyChanged("TotalBins");
                }
            }
        }


		/// <summary>
		/// SlotSize, MIN and MAX have no floor or range check, and MIN is not compared with MAX
		/// here.
		/// </summary>
		private int _SlotSize = default(int);
		public int SlotSize
		{
			get
			{
				return _SlotSize;
			}
			set
			{
				if (_SlotSize != value)
				{
					this.OnPropertyChanging("SlotSize", _SlotSize, "_SlotSize");
					this._SlotSize = value;
					this.OnPropertyChanged("SlotSize");
				}
			}
		}

		private int _min = default(int);
		public int MIN
		{
			get
			{
				return _min;
			}
			set
			{
				if (_min != value)
				{
					this.OnPropertyChanging("MIN", _min, "_min");
					this._min = value;
					this.OnPropertyChanged("MIN");
				}
			}
		}

		private int _max = default(int);
		public int MAX
		{
			get
			{
				return _max;
			}
			set
			{
				if (_max != value)
				{
					this.OnPropertyChanging("MAX", _max, "_max");
					this._max = value;
					this.OnPropertyChanged("MAX");
				}
			}
		}

		/// <summary>
		/// Decimal keeps prices in exact decimal digits, and the indexer expects a boxed decimal
		/// for it.
		/// </summary>
		private decimal _issuePrice = default(decimal);
		public decimal IssuePrice
		{
			get
			{
				return _issuePrice;
			}
			set
			{
				if (_issuePrice != value)
				{
					this.OnPropertyChanging("IssuePrice", _issuePrice, "_issuePrice");
					this._issuePrice = value;
					this.OnPropertyChanged("IssuePrice");
				}
			}
		}

		/// <summary>
		/// Any non-zero CoilType triggers the odd-slot requirement in CheckCoilCompatability.
		/// </summary>
		private byte _coilType = default(byte);
		public byte CoilType
		{
			get
			{
				return _coilType;
			}
			set
			{
				if (_coilType != value)
				{
					this.OnPropertyChanging("CoilType", _coilType, "_coilType");
					this._coilType = value;
					this.OnPropertyChanged("CoilType");
				}
			}
		}

		private byte _coilPitch = default(byte);
		public byte CoilPitch
		{
			get
			{
				return _coilPitch;
			}
			set
			{
				if (_coilPitch != value)
				{
					this.OnPropertyChanging("CoilPitch", _coilPitch, "_coilPitch");
					this._coilPitch = value;
					this.OnPropertyChanged("CoilPitch");
				}
			}
		}

		private byte _desiredRow = default(byte);
		public byte DesiredRow
		{
			get
			{
				return _desiredRow;
			}
			set
			{
				if (_desiredRow != value)
				{
					this.OnPropertyChanging("DesiredRow", _desiredRow, "_desiredRow");
					this._desiredRow = value;
					this.OnPropertyChanged("DesiredRow");
				}
			}
		}

		private byte _desiredSlot = default(byte);
		public byte DesiredSlot
		{
			get
			{
				return _desiredSlot;
			}
			set
			{
				if (_desiredSlot != value)
				{
					this.OnPropertyChanging("DesiredSlot", _desiredSlot, "_desiredSlot");
					this._desiredSlot = value;
					this.OnPropertyChanged("DesiredSlot");
				}
			}
		}

		private bool _groupCoils = default(bool);
		public bool GroupCoils
		{
			get
			{
				return _groupCoils;
			}
			set
			{
				if (_groupCoils != value)
				{
					this.OnPropertyChanging("GroupCoils", _groupCoils, "_groupCoils");
					this._groupCoils = value;
					this.OnPropertyChanged("GroupCoils");
				}
			}
		}

		#endregion
		#region Constructor
		public pItem() : 
                base()
		{
		}
		#endregion

		#region Reference Property Getters

		#endregion

		#region Child Property Getters

		#endregion

		#region Common Rules And Methods

		#region Business & Validation Rules
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			// Keyed only to DesiredSlot; CoilType carries no rule of its own.
			ValidationRules.AddRule<pItem>(CheckCoilCompatability, "DesiredSlot");
		}

        protected static bool CheckCoilCompatability(pItem target, RuleArgs e)
        {
            bool result = true;
            // CoilType 0 always passes; otherwise an even DesiredSlot such as 4 or 0 fails, and 5
            // passes.
            if (target.CoilType != 0)
            {
                if (target.DesiredSlot % 2 == 0)
                {
                    result = false;
                    // Severity is set to Error here, unlike Job's rules, which set only a
                    // description.
                    e.Severity = RuleSeverity.Error;
                    e.Description = "Large/Dual coils must use odd numbered slots";
                }
            }
            return result;
        }

		#endregion

		#region Standard Base Overrides
		/// <summary>
		/// Returns the pItem primary key value.
		/// </summary>
		public override object GetPrimaryKeyValue()
		{
			return this._itemID;
		}

		/// <summary>
		/// Returns the field name, which matches the "_itemID" key of the IObjectHelper indexer.
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_itemID";
		}

		#endregion

		#region ReferentialIntegrity
		protected override void AddReferentialIntegrityRules()
		{
			AddClassReferentialIntegrityRules();
		}

		private static void AddClassReferentialIntegrityRules()
		{
			// Registers the only referential integrity rule here: MachineID against Machine, with
			// EnsureChildRecord.
			var match_MachineID = AddRefIntRule(typeof(Machine), "MachineID", IntegrityRule.EnsureChildRecord);
		}
		#endregion

		#endregion

	}
}
