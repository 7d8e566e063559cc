
/*
 * Declares the record status codes and the small contracts that import data types share:
 * interfaces for a job number, a record number, a schema category, custom fields reached by name,
 * a primary description, user table columns held as strings, and a value prefix. It holds no
 * logic, so classes that implement these interfaces supply all behaviour.
 */
namespace PrireZa.ImportManager.Data
{
  
	/// <summary>
	/// The enum is backed by short, and the explicit numbers keep each status code fixed even if
	/// the members are reordered.
	/// </summary>
	public enum PendingRecStatuses : short
	{
		New = 0,
		Valid = 1,
		Broken = 2,
		Imported = 3,
	}
	

}
namespace PrireZa.ImportManager.Data.Interfaces
{
	#region IJobID
	public interface IJobID
	{
		int JobID { get; set; }
	}

	#endregion IJobID

	#region IRecordID
	public interface IRecordID
	{
		int RecordID { get; set; }
	}

	#endregion IRecordID

	#region ISchemaCategory

	public interface ISchemaCategory
	{
		SchemaCategory GetSchemaCategory();
	}

	public enum SchemaCategory
	{
		Pending
	}

	#endregion ISchemaCategory

	#region IWxCustomFields
	public interface IWxCustomFields
	{
		/// <summary>
		/// The indexer is keyed by member name, and every custom field value is read and written as
		/// a string.
		/// </summary>
		string this[string memberName] { get; set; }

		int CustomFieldCount { get;}

		CustomFieldList FieldList { get;}
	}

	#endregion IWxCustomFields

}
namespace PrireZa.ImportManager.Data.Util
{
	#region IPrimaryDescription
	public interface IPrimaryDescription
	{
		string PrimaryDescription { get; }
	}

	#endregion IPrimaryDescription
	#region IUserTableData
	public interface IUserTableData
	{
		string  AssetNo { get; set; }
		string  Comments { get; set; }
		string  DynamicFilterOption { get; set; }
		string  ExcludeUnrestricted { get; set; }
		/// <summary>
		/// RecordID is a string here, unlike the int in IRecordID, so a class that implements both
		/// interfaces must implement one of them explicitly.
		/// </summary>
		string  RecordID { get; set; }
		string  Id { get; set; }
		string  LastYear { get; set; }
		string  MonthlyRedFlag { get; set; }
		string  MonthToDate { get; set; }
		string  Name { get; set; }
		string  UserInactive { get; set; }
		string  WeeklyRedFlag { get; set; }
		string  WeekToDate { get; set; }
		string  YearlyRedFlag { get; set; }
		string  YearToDate { get; set; }
		string  UserSiteID { get; set; }
		string  UserLocalID { get; set; }
	}

	#endregion IUserTableData

	#region IUserValuePrefix
    public interface IUserValuePrefix
    {
	string UserValuePrefix{ get;}
    }
#endregion
}
