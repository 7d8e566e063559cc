/*
 * Holds one machine row of an import job as six typed fields, with primary key MachineID. Each
 * setter raises changing and changed events only when the value differs. The IObjectHelper indexer
 * reads and writes the same fields by their private field names without any event. Machines sort
 * by MachineID.
 */
using System;
using System.ComponentModel;
using Csla;
using WelsaZa;

namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// A machine (vending machine sheet) of an import job: its staged items (pItem) refer to it
	/// by MachineID, and ImportingObject names the crib it becomes after the job's crib number.
	/// </summary>
	[Serializable]
	[DataObject(true)]
	public class Machine : PersistBase<Machine>, IObjectHelper, IComparable<Machine>
	{
		#region Business Properties and Methods

		private int _machineID = default(int);
		/// <summary>
		/// Marks MachineID as primary key and identity for data-bound designers and data sources.
		/// </summary>
		[DataObjectField(true, true)]
		public int MachineID
		{
			get
			{
				return _machineID;
			}
			set
			{
				// The equality test keeps an unchanged assignment from raising events;
				// OnPropertyChanging gets the old value and the field name before the write.
				if (_machineID != value)
				{
					this.OnPropertyChanging("MachineID", _machineID, "_machineID");
					this._machineID = value;
					this.OnPropertyChanged("MachineID");
				}
			}
		}

		private int _jobID = default(int);
		public int JobID
		{
			get
			{
				return _jobID;
			}
			set
			{
				if (_jobID != value)
				{
					this.OnPropertyChanging("JobID", _jobID, "_jobID");
					this._jobID = value;
					this.OnPropertyChanged("JobID");
				}
			}
		}

		private string _machineName = default(string);
		public string MachineName
		{
			get
			{
				return _machineName;
			}
			set
			{
				if (_machineName != value)
				{
					this.OnPropertyChanging("MachineName", _machineName, "_machineName");
					this._machineName = value;
					this.OnPropertyChanged("MachineName");
				}
			}
		}

		private Nullable<byte> _machineType = default(Nullable<byte>);
		public Nullable<byte> MachineType
		{
			get
			{
				return _machineType;
			}
			set
			{
				// Lifted comparison: null equals null, but null against 0 is unequal, so clearing
				// a type of 0 to null does raise the events.
				if (_machineType != value)
				{
					this.OnPropertyChanging("MachineType", _machineType, "_machineType");
					this._machineType = value;
					this.OnPropertyChanged("MachineType");
				}
			}
		}

		private short _cribNumber = default(short);
		public short CribNumber
		{
			get
			{
				return _cribNumber;
			}
			set
			{
				if (_cribNumber != value)
				{
					this.OnPropertyChanging("CribNumber", _cribNumber, "_cribNumber");
					this._cribNumber = value;
					this.OnPropertyChanged("CribNumber");
				}
			}
		}

		private byte _processingStatus = default(byte);
		public byte ProcessingStatus
		{
			get
			{
				return _processingStatus;
			}
			set
			{
				if (_processingStatus != value)
				{
					this.OnPropertyChanging("ProcessingStatus", _processingStatus, "_processingStatus");
					this._processingStatus = value;
					this.OnPropertyChanged("ProcessingStatus");
				}
			}
		}

		#endregion

		#region Constructor
		public Machine() :
				base()
		{
		}
		#endregion

		#region Standard Base Overrides
		public override object GetPrimaryKeyValue()
		{
			return this._machineID;
		}

		/// <summary>
		/// This name is the key the IObjectHelper indexer accepts for the id field; the two must
		/// stay the same string.
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_machineID";
		}
		#endregion

		#region IObjectHelper Members
		object IObjectHelper.this[string memberName]
		{
			get
			{
				// Keys are field names, not property names: "MachineID" lands in the default
				// branch and throws.
				switch (memberName)
				{
					case "_machineID":
						return this._machineID;
					case "_jobID":
						return this._jobID;
					case "_machineName":
						return this._machineName;
					case "_machineType":
						return this._machineType;
					case "_cribNumber":
						return this._cribNumber;
					case "_processingStatus":
						return this._processingStatus;
					default:
						throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
				}
			}
			set
			{
				switch (memberName)
				{
					case "_machineID":
						// Unboxing casts need the exact boxed type: a boxed long 5 or a null
						// throws here, and only a boxed int 5 is accepted.
						this._machineID = (int)value;
						break;
					case "_jobID":
						this._jobID = (int)value;
						break;
					case "_machineName":
						this._machineName = (string)value;
						break;
					case "_machineType":
						// This is the one field that accepts null; a boxed byte is also accepted.
						this._machineType = (Nullable<byte>)value;
						break;
					case "_cribNumber":
						this._cribNumber = (short)value;
						break;
					case "_processingStatus":
						this._processingStatus = (byte)value;
						break;
					default:
						throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}
		#endregion

		public int CompareTo(Machine other)
		{
			// Sorts ascending by id: for example, 3 against 7 gives a negative number. A null
			// other throws.
			return this._machineID.CompareTo(other._machineID);
		}
	}
}
