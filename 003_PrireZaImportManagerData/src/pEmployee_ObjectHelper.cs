/*
 * Gives pEmployee name-keyed access to its 27 raw fields through an explicit IObjectHelper
 * indexer, whose keys are the field-name strings its setters pass to OnPropertyChanging. Reads and
 * writes hit the fields directly and bypass the setters. No change notification fires, and a write
 * to _firstName or _lastName does not itself touch Name.
 */
using System;
using System.Data.SqlClient;
using Csla;
using WelsaZa;
using Csla.WORMapper;
using Csla.Validation;

namespace PrireZa.ImportManager.Data
{
	public partial class pEmployee : IObjectHelper
	{
		#region IObjectHelper Members

		/// <summary>
		/// Return or Set a Member value given its name. 
		/// </summary>
		object IObjectHelper.this[string memberName]
		{
		
			get
			{
				// Matching is exact and case-sensitive, so "_empID" or "EmpId" would reach
				// default.
				switch (memberName)
				{
					case "_recordID":
						return this._recordID;
					case "_jobID":
						return this._jobID;
					case "_empId":
						return this._empId;
					case "_lastName":
						return this._lastName;
					case "_firstName":
						return this._firstName;
					case "_name":
						return this._name;
					case "_employeePassword":
						return this._employeePassword;
					case "_category":
						return this._category;
					case "_user1":
						return this._user1;
					case "_user3":
						return this._user3;
					case "_user4":
						return this._user4;
					case "_user2":
						return this._user2;
					case "_accessCode":
						return this._accessCode;
					case "_beginTime":
						return this._beginTime;
					case "_endTime":
						return this._endTime;
					case "_costLimit":
						return this._costLimit;
					case "_costPerIssue":
						return this._costPerIssue;
					case "_monthlyRedFlag":
						return this._monthlyRedFlag;
					case "_yearlyRedFlag":
						return this._yearlyRedFlag;
					case "_weeklyRedFlag":
						return this._weeklyRedFlag;
					case "_user5":
						return this._user5;
					case "_user6":
						return this._user6;
					case "_employeeEMailAddress":
						return this._employeeEMailAddress;
					case "_supervisor":
						return this._supervisor;
					case "_employeeSiteID":
						return this._employeeSiteID;
					case "_employeeLocalID":
						return this._employeeLocalID;
					case "_pendingRecStatusNo":
						return this._pendingRecStatusNo;
					default:
						// Unknown keys throw a plain Exception carrying the requested name.
						throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
			
				}
			}
			set
			{
				// A null during loading is dropped and the field keeps its current value, so a
				// string field set earlier is not cleared.
				if(value == null && this.IsLoading) return;
				switch (memberName)
				{
					case "_recordID":
						// Unboxing requires an exact boxed int; a null outside loading or a boxed
						// long throws, here and for _jobID.
						this._recordID = (int)value;
						break;
					case "_jobID":
						this._jobID = (int)value;
						break;
					case "_empId":
						// String casts accept null, so outside loading a null clears these fields.
						this._empId = (string)value;
						break;
					case "_lastName":
						this._lastName = (string)value;
						break;
					case "_firstName":
						this._firstName = (string)value;
						break;
					case "_name":
						this._name = (string)value;
						break;
					case "_employeePassword":
						this._employeePassword = (string)value;
						break;
					case "_category":
						this._category = (string)value;
						break;
					case "_user1":
						this._user1 = (string)value;
						break;
					case "_user3":
						this._user3 = (string)value;
						break;
					case "_user4":
						this._user4 = (string)value;
						break;
					case "_user2":
						this._user2 = (string)value;
						break;
					case "_accessCode":
						this._accessCode = (string)value;
						break;
					case "_beginTime":
						this._beginTime = (string)value;
						break;
					case "_endTime":
						this._endTime = (string)value;
						break;
					case "_costLimit":
						this._costLimit = (string)value;
						break;
					case "_costPerIssue":
						this._costPerIssue = (string)value;
						break;
					case "_monthlyRedFlag":
						this._monthlyRedFlag = (string)value;
						break;
					case "_yearlyRedFlag":
						this._yearlyRedFlag = (string)value;
						break;
					case "_weeklyRedFlag":
						this._weeklyRedFlag = (string)value;
						break;
					case "_user5":
						this._user5 = (string)value;
						break;
					case "_user6":
						this._user6 = (string)value;
						break;
					case "_employeeEMailAddress":
						this._employeeEMailAddress = (string)value;
						break;
					case "_supervisor":
						this._supervisor = (string)value;
						break;
					case "_employeeSiteID":
						this._employeeSiteID = (string)value;
						break;
					case "_employeeLocalID":
						this._employeeLocalID = (string)value;
						break;
					case "_pendingRecStatusNo":
						// Outside loading a null becomes a null status, and a boxed byte unboxes
						// into the nullable.
						this._pendingRecStatusNo = (Nullable<byte>)value;
						break;
					default:
						// Fails the same way as reading, so a field added to pEmployee is
						// reachable by name only once it has a case in both switches.
						throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
			
				}
			}
		}

		#endregion
	}
}
