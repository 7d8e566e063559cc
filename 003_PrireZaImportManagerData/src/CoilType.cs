/*
 * Maps one coil-type row, a byte key and a description, to a persisted object. The mapping layer
 * reads and writes the two backing fields by name through the IObjectHelper indexer, and
 * GetPrimaryKeyMember names the key field. The internal property setters raise change
 * notifications only when a value actually differs. AddReferentialIntegrityRules registers a
 * cascade from CoilType to Machine rows on their CoilTypeNo column. ToNameValuePair exposes the
 * key and description for name-value lists, and CompareTo orders instances by key.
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
	public class CoilType : PersistBase<CoilType>, IObjectHelper, IComparable<CoilType>, INameValueBase<byte, string>
	{
		#region Enums
		public enum Types
		{
			SMALL = 0,
			DUAL = 1,
			LARGE = 2,
		}
		#endregion

		#region NameValue
		/// <summary>
		/// Returns a NameValuePair bullet-proof INameValueBase implementation.
		/// </summary>
		/// <returns>NameValuePair</returns>
		public NameValueListBase<byte, string>.NameValuePair ToNameValuePair() {
			// The key is the coil-type number and the value is the description, so lists built
			// from these pairs show descriptions keyed by number.
			return new Csla.NameValueListBase<byte, string>.NameValuePair(_coilTypeNo, _Description);
		}
		#endregion

		#region Methods
		private static void AddClassReferentialIntegrityRules()
		{
            WORMapperBusinessBase<CoilType>.IMPLEMENT_RELATEDTABLEEX("Machine", "CoilTypeNo", IntegrityRule.Cascade);
		}
		
		protected override void AddReferentialIntegrityRules() {
			AddClassReferentialIntegrityRules();
		}
		#endregion
	
		#region Properties
		private byte _coilTypeNo;
		[DataObjectField(true, false), ReadOnly(true)]
		public byte CoilTypeNo
		{
			get { return _coilTypeNo; }
			internal set
			{
				// Skipping equal values means no change events fire when the same number is
				// assigned again.
				if (_coilTypeNo != value)
				{
					// Passes the old value and the backing-field name, which is the same name the
					// indexer switch uses.
					OnPropertyChanging("CoilTypeNo", _coilTypeNo,"_coilTypeNo");
					_coilTypeNo = value;
                    this.OnPropertyChanged("CoilTypeNo");
				}
			}
		}
		private string _Description;
		[ReadOnly(true)]
		public string Description
		{
			get { return _Description; }
			internal set
			{
				if (_Description != value)
				{
					OnPropertyChanging("Description", _Description,"_Description");
					_Description = value;
                    this.OnPropertyChanged("Description");
				}
			}
		}
		#endregion

		#region Constructors
		protected CoilType()
		{
		}
		#endregion

		#region Framework Code	
		public override object GetPrimaryKeyValue() { return _coilTypeNo; }
		
		/// <summary>
		/// Must match a case in the indexer below, because the key is identified by its field name
		/// rather than its property name.
		/// </summary>
		protected override string GetPrimaryKeyMember() { return "_coilTypeNo"; }
		
		// Explicit interface implementation, not visible to public API surface
		object IObjectHelper.this[string memberName]
		{
			get {
				switch (memberName) {
					case "_coilTypeNo":
						return _coilTypeNo;
					case "_Description":
						return _Description;
				} 
				throw new Exception(String.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
			}
			set
			{
				// During loading a null column value is ignored, which leaves the field at its
				// default of 0 or null.
				if (value == null && IsLoading)
					return;
				switch (memberName) {
					case "_coilTypeNo":
						// Unboxing requires a boxed byte; a boxed int such as 3 would throw
						// InvalidCastException.
						_coilTypeNo = (byte)value;
						break;
					case "_Description":
						_Description = (string)value;
						break;
					default:
						throw new Exception(String.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}
		#endregion

		#region IComparable<CoilType> Members

		public int CompareTo(CoilType other)
		{
			// other must not be null. For example, keys 2 and 0 give 1, and keys 0 and 2 give -1.
			return _coilTypeNo == other._coilTypeNo ? 0 : ( _coilTypeNo > other._coilTypeNo ? 1 : -1);
		}

		#endregion

    }
}
