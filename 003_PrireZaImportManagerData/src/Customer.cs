/*
 * Maps one Customer row to an object: two string columns exposed as change-tracked properties,
 * plus a pSiteProfile list that can only be set through the IObjectHelper indexer. The mapper base
 * reads and writes fields by their underscore-prefixed names through that indexer, and uses
 * GetPrimaryKeyMember and GetPrimaryKeyValue to identify the row by _customerID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WelsaZa;
using Csla;
using Csla.Validation;
using Csla.Security;
using Csla.Core;
using Csla.WORMapper;

namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// Corresponds to a single record in the Customer table in the database.
	/// </summary>
	[Serializable()]
	[DataObject(true)]
	public class Customer : PersistBase<Customer>, IObjectHelper, IComparable<Customer>
	{
		#region Business Methods

		/// <summary>
		/// Public properties are the columns in the corresponding database table.
		/// </summary>
		private string _customerID;
		[DataObjectField(true, false)]
		public string CustomerID
		{
			get { return _customerID; }
			// Assigning an equal value does nothing; otherwise OnPropertyChanging gets the
			// property name, the old value and the field name before the write, and
			// OnPropertyChanged runs after it.
			set { if(_customerID != value) { OnPropertyChanging("CustomerID", _customerID, "_customerID"); _customerID = value; this.OnPropertyChanged("CustomerID"); } }
		}

		private string _customerName;
		public string CustomerName
		{
			get { return _customerName; }
			set { if(_customerName != value) { OnPropertyChanging("CustomerName", _customerName, "_customerName"); _customerName = value; this.OnPropertyChanged("CustomerName"); } }
		}

        /// <summary>
        /// Has no setter and is not assigned in the constructor, so it stays null until the indexer
        /// stores a list under "_pSiteProfileList".
        /// </summary>
        private IList<pSiteProfile> _pSiteProfileList;
        public IList<pSiteProfile> PSiteProfileList
		{
            get { return _pSiteProfileList; }
        }

		protected Customer() { }		

		#endregion

		#region IObjectHelper Members

		public override object GetPrimaryKeyValue()
		{
			return _customerID;
		}

		protected override string GetPrimaryKeyMember()
		{
			return "_customerID";
		}

		#endregion
		#region IObjectHelper Members

		/// <summary>
		/// Keys are field names, not property names, and match the string from GetPrimaryKeyMember;
		/// writes here bypass the property setters, so they raise no change notifications. An
		/// unknown name throws.
		/// </summary>
		object IObjectHelper.this[string memberName]
		{
			get
			{
				switch (memberName)
				{
					case "_customerID": return _customerID;
					case "_customerName": return _customerName;
					case "_pSiteProfileList": return _pSiteProfileList;
					default: throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
				}
			}
			set
			{
				if(value == null && IsLoading) return; // skip since our member variables are initialized with a default value
				switch (memberName)
				{
					case "_customerID": _customerID = (string)value; break;
					case "_customerName": _customerName = (string)value; break;
					case "_pSiteProfileList": _pSiteProfileList = (IList<pSiteProfile>)value; break;
					default: throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}

		#endregion

		#region IComparable Members

		public int CompareTo(Customer other)
		{
            // string.Compare is culture-sensitive with the current culture, and a null id sorts
            // before any non-null one; other itself must not be null.
            return string.Compare(_customerID, other._customerID);
		}

		#endregion
	}
}
