/*
 * Maps one job-status row, a byte key and a description, to a persisted object that also serves as
 * a name-value entry with a short key. The mapping layer reads and writes the two backing fields
 * by name through the IObjectHelper indexer, and GetPrimaryKeyMember names the key field so the
 * two stay in step. The internal property setters raise change notifications only when a value
 * differs. AddReferentialIntegrityRules registers a cascade to Job rows, and CompareTo orders
 * statuses by number.
 */
using System;
using Csla;
using System.ComponentModel;
using WelsaZa;
using Csla.WORMapper.Util;
using Csla.WORMapper;
using System.Xml.Serialization;

namespace PrireZa.ImportManager.Data
{
	[Serializable]
	[DataObject(true)]
	public class JobStatus : PersistBase<JobStatus>, INameValueBase<short, string>, IObjectHelper, IComparable<JobStatus>
	{
		#region NameValue
		/// <summary>
		/// Returns a NameValuePair bullet-proof INameValueBase implementation.
		/// </summary>
		/// <returns>NameValuePair</returns>
		public NameValueListBase<short, string>.NameValuePair ToNameValuePair() {
			// The byte key widens implicitly to short for the pair, so a status number of 5
			// becomes key 5 with no loss.
			return new Csla.NameValueListBase<short, string>.NameValuePair(_jobStatusNo, _jobStatusDescription);
		}
		#endregion

		#region Methods
		private static void AddClassReferentialIntegrityRules()
		{
			// Jobs refer to their status by their JobStatus column; deleting a status cascades to
			// the jobs in that status.
			WORMapperBusinessBase<JobStatus>.IMPLEMENT_RELATEDTABLEEX("Job", "JobStatus", IntegrityRule.Cascade);
		}
		
		protected override void AddReferentialIntegrityRules() {
			AddClassReferentialIntegrityRules();
		}
		#endregion
	
		#region Properties
		/// <summary>
		/// The field is a byte even though the name-value interface is typed on short; its range
		/// stays 0 to 255.
		/// </summary>
		private byte _jobStatusNo;
		[DataObjectField(true, false), ReadOnly(true)]
		public byte JobStatusNo
		{
			get { return _jobStatusNo; }
			internal set
			{
				// Equal values are skipped, so reassigning the current number raises no change
				// events.
				if (_jobStatusNo != value)
				{
					OnPropertyChanging("JobStatusNo", _jobStatusNo,"_jobStatusNo");
					_jobStatusNo = value;
                    this.OnPropertyChanged("JobStatusNo");
				}
			}
		}
		private string _jobStatusDescription;
		[ReadOnly(true)]
		public string JobStatusDescription
		{
			get { return _jobStatusDescription; }
			internal set
			{
				if (_jobStatusDescription != value)
				{
					// Passes the old description and the backing-field name that the indexer also
					// switches on.
					OnPropertyChanging("JobStatusDescription", _jobStatusDescription,"_jobStatusDescription");
					_jobStatusDescription = value;
                    this.OnPropertyChanged("JobStatusDescription");
				}
			}
		}
		#endregion

		#region Constructors
		protected JobStatus()
		{
		}
		#endregion

		#region Framework Code	
		public override object GetPrimaryKeyValue() { return _jobStatusNo; }
		
		/// <summary>
		/// This string must equal the indexer's key case, because the key is located by its field
		/// name.
		/// </summary>
		protected override string GetPrimaryKeyMember() { return "_jobStatusNo"; }
		
		// Explicit interface implementation, not visible to public API surface
		object IObjectHelper.this[string memberName]
		{
			get {
				switch (memberName) {
					case "_jobStatusNo":
						return _jobStatusNo;
					case "_jobStatusDescription":
						return _jobStatusDescription;
				} 
				throw new Exception(String.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
			}
			set
			{
				// A null column value during loading is ignored and leaves the field at its
				// default of 0 or null.
				if (value == null && IsLoading)
					return;
				switch (memberName) {
					case "_jobStatusNo":
						// The boxed value must be exactly a byte; a boxed short or int would fail
						// to unbox.
						_jobStatusNo = (byte)value;
						break;
					case "_jobStatusDescription":
						_jobStatusDescription = (string)value;
						break;
					default:
						throw new Exception(String.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}
		#endregion

		#region IComparable<JobStatus> Members

		public int CompareTo(JobStatus other)
		{
			// other must not be null. For example, status 1 compared with status 4 gives -1.
			return _jobStatusNo == other._jobStatusNo ? 0 : ( _jobStatusNo > other._jobStatusNo ? 1 : -1);
		}

		#endregion

    }
}
