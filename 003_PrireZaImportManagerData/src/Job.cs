/*
 * Defines the Job record as a business object on PersistBase<Job>, holding eight private fields,
 * each exposed through a property. Every setter compares the new value with the field. Only on a
 * real change does it call OnPropertyChanging with the property name, old value and field name,
 * assign the value, and then call OnPropertyChanged. The other partial parts of Job supply
 * name-keyed field access, ordering by _jobID, creation defaults and two validation rules. The key
 * reported here as "_jobID" is one of the names that field access accepts.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.WORMapper;
using Csla.Validation;

namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// This is a generated <see cref="Job"/> business object.
	/// </summary>
	[Serializable]
	[DataObject(true)]
	public partial class Job : PersistBase<Job>
	{
		#region Event Handlers
		#endregion

		#region Event Callers
		#endregion

		#region Business Properties and Methods
		
		/// <summary>
		/// Primary key. DataObjectField(true, true) marks it as key and identity for data-source
		/// binding, and ReadOnly(true) marks it read-only for designers, though the setter stays
		/// public.
		/// </summary>
		private int _jobID = default(int);
		[ReadOnly(true)]
		[DataObjectField(true, true)]
		public int JobID
		{
			get
			{
				return _jobID;
			}
			set
			{
				// Skipping equal values keeps an unchanged assignment from raising
				// OnPropertyChanging or OnPropertyChanged; every setter below uses the same guard.
				if (_jobID != value)
				{
					this.OnPropertyChanging("JobID", _jobID, "_jobID");
					this._jobID = value;
					this.OnPropertyChanged("JobID");
				}
			}
		}

		/// <summary>
		/// Starts at DateTime.MinValue, which DataPortal_Create treats as unset and replaces with
		/// the current time.
		/// </summary>
		private DateTime _jobdate = default(DateTime);
		public DateTime JobDate
		{
			get
			{
				return _jobdate;
			}
			set
			{
				if (_jobdate != value)
				{
					this.OnPropertyChanging("JobDate", _jobdate, "_jobdate");
					this._jobdate = value;
					this.OnPropertyChanged("JobDate");
				}
			}
		}

		private string _name = default(string);
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name != value)
				{
					this.OnPropertyChanging("Name", _name, "_name");
					this._name = value;
					this.OnPropertyChanged("Name");
				}
			}
		}

		private string _siteID = default(string);
		public string SiteID
		{
			get
			{
				return _siteID;
			}
			set
			{
				if (_siteID != value)
				{
					this.OnPropertyChanging("SiteID", _siteID, "_siteID");
					this._siteID = value;
					this.OnPropertyChanged("SiteID");
				}
			}
		}

		private string _jobDescription = default(string);
		public string JobDescription
		{
			get
			{
				return _jobDescription;
			}
			set
			{
				if (_jobDescription != value)
				{
					this.OnPropertyChanging("JobDescription", _jobDescription, "_jobDescription");
					this._jobDescription = value;
					this.OnPropertyChanged("JobDescription");
				}
			}
		}

		/// <summary>
		/// Left null until DataPortal_Create fills it from the current employee's Id.
		/// </summary>
		private string _employeeID = default(string);
		public string EmployeeID
		{
			get
			{
				return _employeeID;
			}
			set
			{
				if (_employeeID != value)
				{
					this.OnPropertyChanging("EmployeeID", _employeeID, "_employeeID");
					this._employeeID = value;
					this.OnPropertyChanged("EmployeeID");
				}
			}
		}

		/// <summary>
		/// Lifted != treats null and a value as different and two nulls as equal, so setting null
		/// over null raises nothing.
		/// </summary>
		private Nullable<byte> _jobStatus = default(Nullable<byte>);
		public Nullable<byte> JobStatus
		{
			get
			{
				return _jobStatus;
			}
			set
			{
				if (_jobStatus != value)
				{
					this.OnPropertyChanging("JobStatus", _jobStatus, "_jobStatus");
					this._jobStatus = value;
					this.OnPropertyChanged("JobStatus");
				}
			}
		}

		private string _jobOwner = default(string);
		public string JobOwner
		{
			get
			{
				return _jobOwner;
			}
			set
			{
				if (_jobOwner != value)
				{
					this.OnPropertyChanging("JobOwner", _jobOwner, "_jobOwner");
					this._jobOwner = value;
					this.OnPropertyChanged("JobOwner");
				}
			}
		}

		#endregion

		#region Standard Base Overrides
		/// <summary>
		/// Returns the Job primary key value.
		/// </summary>
		public override object GetPrimaryKeyValue()
		{
			return this._jobID;
		}

		/// <summary>
		/// Returns the field name, not the property name, and it matches the "_jobID" key that the
		/// IObjectHelper indexer accepts.
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_jobID";
		}

		#endregion
	}
}
