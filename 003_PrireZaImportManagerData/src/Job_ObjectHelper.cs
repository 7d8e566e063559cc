/*
 * Gives Job name-keyed read and write access to its raw fields through an explicit IObjectHelper
 * indexer, using the same field-name strings the property setters pass to OnPropertyChanging.
 * Reads and writes touch the fields directly, so they skip the setters' equality check and
 * notifications.
 */
using System;
using System.Data.SqlClient;
using Csla;
using WelsaZa;
using Csla.WORMapper;
using Csla.Validation;

namespace PrireZa.ImportManager.Data
{
	public partial class Job : IObjectHelper
	{
		#region IObjectHelper Members

		/// <summary>
		/// Return or Set a Member value given its name. 
		/// </summary>
		object IObjectHelper.this[string memberName]
		{
		
			get
			{
				switch (memberName)
				{
					case "_jobID":
						return this._jobID;
					case "_jobdate":
						return this._jobdate;
					case "_name":
						return this._name;
					case "_siteID":
						return this._siteID;
					case "_jobDescription":
						return this._jobDescription;
					case "_employeeID":
						return this._employeeID;
					case "_jobStatus":
						return this._jobStatus;
					case "_jobOwner":
						return this._jobOwner;
					// Any name not listed, including a property name such as "JobID", throws a
					// plain Exception that carries the requested name.
					default:
						throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
			
				}
			}
			set
			{
				// While loading, a null leaves the field at its current value; outside loading a
				// null goes on to the casts.
				if(value == null && this.IsLoading) return;
				switch (memberName)
				{
					case "_jobID":
						// Unboxing needs the exact type, so a boxed long or a null here throws.
						this._jobID = (int)value;
						break;
					case "_jobdate":
						this._jobdate = (DateTime)value;
						break;
					case "_name":
						this._name = (string)value;
						break;
					case "_siteID":
						this._siteID = (string)value;
						break;
					case "_jobDescription":
						this._jobDescription = (string)value;
						break;
					case "_employeeID":
						this._employeeID = (string)value;
						break;
					case "_jobStatus":
						this._jobStatus = (Nullable<byte>)value;
						break;
					case "_jobOwner":
						this._jobOwner = (string)value;
						break;
					default:
						throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
			
				}
			}
		}

		#endregion
	}
}
