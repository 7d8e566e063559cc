/*
 * Defines pEmployee, a persistable employee row on PersistBase<pEmployee>, keyed by an integer
 * RecordID and carrying a JobID plus contact, limit and user-defined text fields. Every property
 * uses one pattern: a private field, a getter that returns it, and a setter that, only on a
 * change, calls OnPropertyChanging with name, old value and field name, assigns, and then calls
 * OnPropertyChanged. A validation rule keyed to FirstName and LastName rewrites Name from them, so
 * Name is derived rather than entered. Partial parts supply name-keyed field access and ordering
 * by _recordID.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.WORMapper;
using Csla.Validation;
using ValviVik.PrireZa.Util;

namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// This is a generated <see cref="pEmployee"/> business object.
	/// </summary>
	[Serializable]
	[DataObject(true)]
	public partial class pEmployee : PersistBase<pEmployee>, PrireZa.ImportManager.Data.Interfaces.IRecordID, PrireZa.ImportManager.Data.Interfaces.IJobID
	{
		#region Business Properties and Methods
		
		/// <summary>
		/// Primary key, flagged as key and identity for data binding by DataObjectField(true,
		/// true); GetPrimaryKeyValue and CompareTo both read this field.
		/// </summary>
		private int _recordID = default(int);
		[DataObjectField(true, true)]
		public int RecordID
		{
			get
			{
				return _recordID;
			}
			set
			{
				// Unchanged assignments return without any notification, and every setter below
				// has the same guard.
				if (_recordID != value)
				{
					this.OnPropertyChanging("RecordID", _recordID, "_recordID");
					this._recordID = value;
					this.OnPropertyChanged("RecordID");
				}
			}
		}

		private int _jobID = default(int);
		/// <summary>
		/// DisplayColumn ranks run 0 to 10 from Status through User6, while JobID shares -1 with
		/// EmployeeSiteID and EmployeeLocalID.
		/// </summary>
		[DisplayColumn("JobID", -1)]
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

		/// <summary>
		/// The field name differs in case from its display label "Id", and the IObjectHelper key is
		/// exactly "_empId".
		/// </summary>
		private string _empId = default(string);
		[DisplayColumn("Id", 1)]
		public string EmpId
		{
			get
			{
				return _empId;
			}
			set
			{
				if (_empId != value)
				{
					this.OnPropertyChanging("EmpId", _empId, "_empId");
					this._empId = value;
					this.OnPropertyChanged("EmpId");
				}
			}
		}

		/// <summary>
		/// LastName and FirstName feed SyncNameWithFirstAndLast, so Name follows them whenever
		/// their rules are checked.
		/// </summary>
		private string _lastName = default(string);
		[DisplayColumn("Last", 2)]
		public string LastName
		{
			get
			{
				return _lastName;
			}
			set
			{
				if (_lastName != value)
				{
					this.OnPropertyChanging("LastName", _lastName, "_lastName");
					this._lastName = value;
					this.OnPropertyChanged("LastName");
				}
			}
		}

		private string _firstName = default(string);
		[DisplayColumn("First", 3)]
		public string FirstName
		{
			get
			{
				return _firstName;
			}
			set
			{
				if (_firstName != value)
				{
					this.OnPropertyChanging("FirstName", _firstName, "_firstName");
					this._firstName = value;
					this.OnPropertyChanged("FirstName");
				}
			}
		}

		/// <summary>
		/// Overwritten by SyncNameWithFirstAndLast whenever the FirstName or LastName rules run, so
		/// a Name set directly is replaced at those checks.
		/// </summary>
		private string _name = default(string);
		[DisplayColumn("Name", 4)]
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

		private string _employeePassword = default(string);
		public string EmployeePassword
		{
			get
			{
				return _employeePassword;
			}
			set
			{
				if (_employeePassword != value)
				{
					this.OnPropertyChanging("EmployeePassword", _employeePassword, "_employeePassword");
					this._employeePassword = value;
					this.OnPropertyChanged("EmployeePassword");
				}
			}
		}

		private string _category = default(string);
		public string Category
		{
			get
			{
				return _category;
			}
			set
			{
				if (_category != value)
				{
					this.OnPropertyChanging("Category", _category, "_category");
					this._category = value;
					this.OnPropertyChanged("Category");
				}
			}
		}

		private string _user1 = default(string);
		[DisplayColumn("User1", 5)]
		public string User1
		{
			get
			{
				return _user1;
			}
			set
			{
				if (_user1 != value)
				{
					this.OnPropertyChanging("User1", _user1, "_user1");
					this._user1 = value;
					this.OnPropertyChanged("User1");
				}
			}
		}

		/// <summary>
		/// User3 and User4 are declared before User2, but their DisplayColumn numbers, 7 and 8,
		/// still follow User2's 6.
		/// </summary>
		private string _user3 = default(string);
		[DisplayColumn("User3", 7)]
		public string User3
		{
			get
			{
				return _user3;
			}
			set
			{
				if (_user3 != value)
				{
					this.OnPropertyChanging("User3", _user3, "_user3");
					this._user3 = value;
					this.OnPropertyChanged("User3");
				}
			}
		}

		private string _user4 = default(string);
		[DisplayColumn("User4", 8)]
		public string User4
		{
			get
			{
				return _user4;
			}
			set
			{
				if (_user4 != value)
				{
					this.OnPropertyChanging("User4", _user4, "_user4");
					this._user4 = value;
					this.OnPropertyChanged("User4");
				}
			}
		}

		private string _user2 = default(string);
		[DisplayColumn("User2", 6)]
		public string User2
		{
			get
			{
				return _user2;
			}
			set
			{
				if (_user2 != value)
				{
					this.OnPropertyChanging("User2", _user2, "_user2");
					this._user2 = value;
					this.OnPropertyChanged("User2");
				}
			}
		}

		private string _accessCode = default(string);
		public string AccessCode
		{
			get
			{
				return _accessCode;
			}
			set
			{
				if (_accessCode != value)
				{
					this.OnPropertyChanging("AccessCode", _accessCode, "_accessCode");
					this._accessCode = value;
					this.OnPropertyChanged("AccessCode");
				}
			}
		}

		/// <summary>
		/// Times, cost limits and red-flag values are kept as strings, with no parsing or range
		/// checks in this class.
		/// </summary>
		private string _beginTime = default(string);
		public string BeginTime
		{
			get
			{
				return _beginTime;
			}
			set
			{
				if (_beginTime != value)
				{
					this.OnPropertyChanging("BeginTime", _beginTime, "_beginTime");
					this._beginTime = value;
					this.OnPropertyChanged("BeginTime");
				}
			}
		}

		private string _endTime = default(string);
		public string EndTime
		{
			get
			{
				return _endTime;
			}
			set
			{
				if (_endTime != value)
				{
					this.OnPropertyChanging("EndTime", _endTime, "_endTime");
					this._endTime = value;
					this.OnPropertyChanged("EndTime");
				}
			}
		}

		private string _costLimit = default(string);
		public string CostLimit
		{
			get
			{
				return _costLimit;
			}
			set
			{
				if (_costLimit != value)
				{
					this.OnPropertyChanging("CostLimit", _costLimit, "_costLimit");
					this._costLimit = value;
					this.OnPropertyChanged("CostLimit");
				}
			}
		}

		private string _costPerIssue = default(string);
		public string CostPerIssue
		{
			get
			{
				return _costPerIssue;
			}
			set
			{
				if (_costPerIssue != value)
				{
					this.OnPropertyChanging("CostPerIssue", _costPerIssue, "_costPerIssue");
					this._costPerIssue = value;
					this.OnPropertyChanged("CostPerIssue");
				}
			}
		}

		private string _monthlyRedFlag = default(string);
		public string MonthlyRedFlag
		{
			get
			{
				return _monthlyRedFlag;
			}
			set
			{
				if (_monthlyRedFlag != value)
				{
					this.OnPropertyChanging("MonthlyRedFlag", _monthlyRedFlag, "_monthlyRedFlag");
					this._monthlyRedFlag = value;
					this.OnPropertyChanged("MonthlyRedFlag");
				}
			}
		}

		private string _yearlyRedFlag = default(string);
		public string YearlyRedFlag
		{
			get
			{
				return _yearlyRedFlag;
			}
			set
			{
				if (_yearlyRedFlag != value)
				{
					this.OnPropertyChanging("YearlyRedFlag", _yearlyRedFlag, "_yearlyRedFlag");
					this._yearlyRedFlag = value;
					this.OnPropertyChanged("YearlyRedFlag");
				}
			}
		}

		private string _weeklyRedFlag = default(string);
		public string WeeklyRedFlag
		{
			get
			{
				return _weeklyRedFlag;
			}
			set
			{
				if (_weeklyRedFlag != value)
				{
					this.OnPropertyChanging("WeeklyRedFlag", _weeklyRedFlag, "_weeklyRedFlag");
					this._weeklyRedFlag = value;
					this.OnPropertyChanged("WeeklyRedFlag");
				}
			}
		}

		private string _user5 = default(string);
		[DisplayColumn("User5", 9)]
		public string User5
		{
			get
			{
				return _user5;
			}
			set
			{
				if (_user5 != value)
				{
					this.OnPropertyChanging("User5", _user5, "_user5");
					this._user5 = value;
					this.OnPropertyChanged("User5");
				}
			}
		}

		private string _user6 = default(string);
		[DisplayColumn("User6", 10)]
		public string User6
		{
			get
			{
				return _user6;
			}
			set
			{
				if (_user6 != value)
				{
					this.OnPropertyChanging("User6", _user6, "_user6");
					this._user6 = value;
					this.OnPropertyChanged("User6");
				}
			}
		}

		private string _employeeEMailAddress = default(string);
		public string EmployeeEMailAddress
		{
			get
			{
				return _employeeEMailAddress;
			}
			set
			{
				if (_employeeEMailAddress != value)
				{
					this.OnPropertyChanging("EmployeeEMailAddress", _employeeEMailAddress, "_employeeEMailAddress");
					this._employeeEMailAddress = value;
					this.OnPropertyChanged("EmployeeEMailAddress");
				}
			}
		}

		private string _supervisor = default(string);
		public string Supervisor
		{
			get
			{
				return _supervisor;
			}
			set
			{
				if (_supervisor != value)
				{
					this.OnPropertyChanging("Supervisor", _supervisor, "_supervisor");
					this._supervisor = value;
					this.OnPropertyChanged("Supervisor");
				}
			}
		}

		private string _employeeSiteID = default(string);
		[DisplayColumn("Site ID", -1)]
		public string EmployeeSiteID
		{
			get
			{
				return _employeeSiteID;
			}
			set
			{
				if (_employeeSiteID != value)
				{
					this.OnPropertyChanging("EmployeeSiteID", _employeeSiteID, "_employeeSiteID");
					this._employeeSiteID = value;
					this.OnPropertyChanged("EmployeeSiteID");
				}
			}
		}

		private string _employeeLocalID = default(string);
		[DisplayColumn("Local ID", -1)]
		public string EmployeeLocalID
		{
			get
			{
				return _employeeLocalID;
			}
			set
			{
				if (_employeeLocalID != value)
				{
					this.OnPropertyChanging("EmployeeLocalID", _employeeLocalID, "_employeeLocalID");
					this._employeeLocalID = value;
					this.OnPropertyChanged("EmployeeLocalID");
				}
			}
		}

		/// <summary>
		/// Nullable status with display rank 0; lifted != makes both null-to-value and
		/// value-to-null real changes.
		/// </summary>
		private Nullable<byte> _pendingRecStatusNo = default(Nullable<byte>);
		[DisplayColumn("Status", 0)]
		public Nullable<byte> PendingRecStatusNo
		{
			get
			{
				return _pendingRecStatusNo;
			}
			set
			{
				if (_pendingRecStatusNo != value)
				{
					this.OnPropertyChanging("PendingRecStatusNo", _pendingRecStatusNo, "_pendingRecStatusNo");
					this._pendingRecStatusNo = value;
					this.OnPropertyChanged("PendingRecStatusNo");
				}
			}
		}

		#endregion
		#region Constructor
		/// <summary>
		/// Goes through PersistBase(), which sets the schema category to Pending.
		/// </summary>
		public pEmployee() : 
                base()
		{
		}
		
		/// <summary>
		/// PersistBase(bool) leaves the schema category at the enum default instead of Pending.
		/// </summary>
		public pEmployee(bool startTracking) :
		        base(startTracking)
		{
		}
		#endregion

		#region Reference Property Getters

		#endregion

		#region Child Property Getters

		#endregion

		#region Common Rules And Methods

		#region Business & Validation Rules
		/// <summary>
		/// Registers the same sync rule under both name properties, so checks on either property
		/// rebuild Name.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			ValidationRules.AddRule<pEmployee>(SyncNameWithFirstAndLast, "FirstName");
			ValidationRules.AddRule<pEmployee>(SyncNameWithFirstAndLast, "LastName");
		}

		//Sync Name with First and Last name
		protected static bool SyncNameWithFirstAndLast(pEmployee target, RuleArgs e)
		{ 
			// Builds "Last, First" with null or empty parts replaced by "". LastName "X" and
			// FirstName "Y" give "X, Y"; LastName "X" with FirstName null gives "X, "; both empty
			// give ", ". The assignment uses the Name setter, so a changed Name raises
			// notifications.
			target.Name = (String.IsNullOrEmpty(target.LastName)?string.Empty:target.LastName) + ", " + (String.IsNullOrEmpty(target.FirstName)?string.Empty:target.FirstName) ;
			// Always true, so this rule never marks the object invalid; its effect is the
			// assignment above.
			return true;
		}

		#endregion

		#region Standard Base Overrides
		/// <summary>
		/// Returns the pEmployee primary key value.
		/// </summary>
		public override object GetPrimaryKeyValue()
		{
			// Boxes the int key as object; a row whose RecordID was never set reports 0.
			return this._recordID;
		}

		/// <summary>
		/// Returns the field name, not the property name, and it matches the "_recordID" key of the
		/// IObjectHelper indexer.
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_recordID";
		}

		#endregion

		#region ReferentialIntegrity
		/// <summary>
		/// Delegates to a static registrar whose body adds no rules, so no referential integrity
		/// rule is registered here.
		/// </summary>
		protected override void AddReferentialIntegrityRules()
		{
			AddClassReferentialIntegrityRules();
		}

		private static void AddClassReferentialIntegrityRules()
		{
		}
		#endregion

		#endregion

	}
}
