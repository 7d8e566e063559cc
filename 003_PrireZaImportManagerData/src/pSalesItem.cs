/*
 * Holds one sales item record as a persistable object on PersistBase<pSalesItem>. Each public
 * property compares the new value with its field and, only on a real change, calls
 * OnPropertyChanging with the old value and the field's name, assigns, then calls
 * OnPropertyChanged. The IObjectHelper indexer reads and writes the same fields by their
 * underscore names and skips those calls. GetPrimaryKeyMember returns one of those keys, so the
 * two must stay in step. CompareTo orders items by their numeric ID alone.
 */
using System;
using System.Xml.Serialization;
using Csla.WORMapper;
using Csla;
using WelsaZa;
using System.ComponentModel;

using ValviVik.PrireZa.Util;


namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// This is a BizObject class.
	/// </summary>
	/// 

	[Serializable]
	[DataObject(true)]
	public partial class pSalesItem : PersistBase<pSalesItem>, IObjectHelper, IComparable<pSalesItem>
	{
		#region Variable Declarations
		/// <summary>
		/// Primary key value: GetPrimaryKeyValue returns it boxed, and CompareTo sorts on it.
		/// </summary>
		int _salesItemID;

		string _manufacturerName;

		string _mfrPartNumber;

		string _supplierPartNumber;

		string _description1;

		string _annualUsage;

		string _issueUoM;

		string _issueUoMPkgQtyRate;

		string _issueUoMWeight;

		string _anticipatedUsageReduction;

		/// <summary>
		/// The three weekly figures are nullable ints, while the usage and unit fields above are
		/// strings, so a missing weekly figure is null rather than 0.
		/// </summary>
		int? _weeklyUsage;

		int? _weeklyMaxStockingReplenishment;

		int? _biWeeklyMaxStockingReplenishment;
		#endregion

		#region Property Declarations
		
		/// <summary>
		/// DataObjectField(true, true) marks this property as both primary key and identity for
		/// data-binding tools.
		/// </summary>
		[DataObjectField(true, true)]

		public 
		int SalesItemID
		{
			get {return _salesItemID;}
			set
			{ 
				if (_salesItemID != value)
				{
					OnPropertyChanging("SalesItemID", _salesItemID, "_salesItemID");
					_salesItemID = value;
					OnPropertyChanged("SalesItemID");
				}			
			}
		}

		/// <summary>
		/// DisplayColumn pairs a heading with an index; the indexes run from 0 to 11 in declaration
		/// order, one per property below, and SalesItemID has none.
		/// </summary>
		[DisplayColumn("Manufacturer Name", 0)]

		public 
		string ManufacturerName
		{
			get {return _manufacturerName;}
			set
			{ 
				// String != compares contents. An equal string from another source raises no
				// events, and null to null also counts as equal.
				if (_manufacturerName != value)
				{
					OnPropertyChanging("ManufacturerName", _manufacturerName, "_manufacturerName");
					_manufacturerName = value;
					OnPropertyChanged("ManufacturerName");
				}			
			}
		}

		[DisplayColumn("Manufacturer Part Number", 1)]

		public 
		string MfrPartNumber
		{
			get {return _mfrPartNumber;}
			set
			{ 
				if (_mfrPartNumber != value)
				{
					OnPropertyChanging("MfrPartNumber", _mfrPartNumber, "_mfrPartNumber");
					_mfrPartNumber = value;
					OnPropertyChanged("MfrPartNumber");
				}			
			}
		}

		[DisplayColumn("Supplier Part Number", 2)]

		public 
		string SupplierPartNumber
		{
			get {return _supplierPartNumber;}
			set
			{ 
				if (_supplierPartNumber != value)
				{
					OnPropertyChanging("SupplierPartNumber", _supplierPartNumber, "_supplierPartNumber");
					_supplierPartNumber = value;
					OnPropertyChanged("SupplierPartNumber");
				}			
			}
		}

		[DisplayColumn("Description", 3)]

		public 
		string Description1
		{
			get {return _description1;}
			set
			{ 
				if (_description1 != value)
				{
					OnPropertyChanging("Description1", _description1, "_description1");
					_description1 = value;
					OnPropertyChanged("Description1");
				}			
			}
		}

		[DisplayColumn("Annual Usage", 4)]

		public 
		string AnnualUsage
		{
			get {return _annualUsage;}
			set
			{ 
				if (_annualUsage != value)
				{
					OnPropertyChanging("AnnualUsage", _annualUsage, "_annualUsage");
					_annualUsage = value;
					OnPropertyChanged("AnnualUsage");
				}			
			}
		}

		[DisplayColumn("Issue UOM (each, pair, pack)", 5)]

		public 
		string IssueUoM
		{
			get {return _issueUoM;}
			set
			{ 
				if (_issueUoM != value)
				{
					OnPropertyChanging("IssueUoM", _issueUoM, "_issueUoM");
					_issueUoM = value;
					OnPropertyChanged("IssueUoM");
				}			
			}
		}

		[DisplayColumn("Issue UOM Pkg Qty - Rate", 6)]

		public 
		string IssueUoMPkgQtyRate
		{
			get {return _issueUoMPkgQtyRate;}
			set
			{ 
				if (_issueUoMPkgQtyRate != value)
				{
					OnPropertyChanging("IssueUoMPkgQtyRate", _issueUoMPkgQtyRate, "_issueUoMPkgQtyRate");
					_issueUoMPkgQtyRate = value;
					OnPropertyChanged("IssueUoMPkgQtyRate");
				}			
			}
		}

		[DisplayColumn("Issue UOM Weight lbs.", 7)]

		public 
		string IssueUoMWeight
		{
			get {return _issueUoMWeight;}
			set
			{ 
				if (_issueUoMWeight != value)
				{
					OnPropertyChanging("IssueUoMWeight", _issueUoMWeight, "_issueUoMWeight");
					_issueUoMWeight = value;
					OnPropertyChanged("IssueUoMWeight");
				}			
			}
		}

		[DisplayColumn("Anticipated Usage Reduction", 8)]

		public 
		string AnticipatedUsageReduction
		{
			get {return _anticipatedUsageReduction;}
			set
			{ 
				if (_anticipatedUsageReduction != value)
				{
					OnPropertyChanging("AnticipatedUsageReduction", _anticipatedUsageReduction, "_anticipatedUsageReduction");
					_anticipatedUsageReduction = value;
					OnPropertyChanged("AnticipatedUsageReduction");
				}			
			}
		}

		[DisplayColumn("Weekly Usage", 9)]

		public 
		int? WeeklyUsage
		{
			get {return _weeklyUsage;}
			set
			{ 
				// The lifted != on int? treats two nulls as equal but null as different from 0, so
				// changing 0 to null does raise both events.
				if (_weeklyUsage != value)
				{
					OnPropertyChanging("WeeklyUsage", _weeklyUsage, "_weeklyUsage");
					_weeklyUsage = value;
					OnPropertyChanged("WeeklyUsage");
				}			
			}
		}

		[DisplayColumn("Weekly Max Stocking Replenishment", 10)]

		public 
		int? WeeklyMaxStockingReplenishment
		{
			get {return _weeklyMaxStockingReplenishment;}
			set
			{ 
				if (_weeklyMaxStockingReplenishment != value)
				{
					OnPropertyChanging("WeeklyMaxStockingReplenishment", _weeklyMaxStockingReplenishment, "_weeklyMaxStockingReplenishment");
					_weeklyMaxStockingReplenishment = value;
					OnPropertyChanged("WeeklyMaxStockingReplenishment");
				}			
			}
		}

		[DisplayColumn("2x Weekly Max Stocking Replenishment", 11)]

		public 
		int? BiWeeklyMaxStockingReplenishment
		{
			get {return _biWeeklyMaxStockingReplenishment;}
			set
			{ 
				if (_biWeeklyMaxStockingReplenishment != value)
				{
					OnPropertyChanging("BiWeeklyMaxStockingReplenishment", _biWeeklyMaxStockingReplenishment, "_biWeeklyMaxStockingReplenishment");
					_biWeeklyMaxStockingReplenishment = value;
					OnPropertyChanged("BiWeeklyMaxStockingReplenishment");
				}			
			}
		}


		#endregion

		#region Constructors
		public pSalesItem() : base()
		{
		}
		
		/// <summary>
		/// Passes startTracking straight to the matching base constructor; the parameterless form
		/// relies on the base default.
		/// </summary>
		public pSalesItem(bool startTracking) : base(startTracking)
		{
		}
		#endregion

		#region Primary Key Methods

		public override object GetPrimaryKeyValue()
		{
			return _salesItemID;
		}

		#endregion

		#region GetPrimaryKeyMember()
		/// <summary>
		/// Must match the indexer's case for the ID field exactly, because it names the field
		/// "_salesItemID" and not the property "SalesItemID".
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_salesItemID";
		}
		
		#endregion

		#region IObjectHelper Members
		/// <summary>
		/// Lets mapping code read and write fields by their case-sensitive underscore names without
		/// going through the properties, so no change events are raised. An unknown name throws in
		/// both directions.
		/// </summary>
		object IObjectHelper.this[string memberName]
		{
			get
			{
				switch(memberName) 
				{
					// Values come back boxed; an empty nullable field boxes to a plain null.
					case "_salesItemID":
						return _salesItemID;
					case "_manufacturerName":
						return _manufacturerName;
					case "_mfrPartNumber":
						return _mfrPartNumber;
					case "_supplierPartNumber":
						return _supplierPartNumber;
					case "_description1":
						return _description1;
					case "_annualUsage":
						return _annualUsage;
					case "_issueUoM":
						return _issueUoM;
					case "_issueUoMPkgQtyRate":
						return _issueUoMPkgQtyRate;
					case "_issueUoMWeight":
						return _issueUoMWeight;
					case "_anticipatedUsageReduction":
						return _anticipatedUsageReduction;
					case "_weeklyUsage":
						return _weeklyUsage;
					case "_biWeeklyMaxStockingReplenishment":
						return _biWeeklyMaxStockingReplenishment;
					case "_weeklyMaxStockingReplenishment":
						return _weeklyMaxStockingReplenishment;
				}
				// Reached only when no case matched, so each new field needs a case here and in
				// the setter.
				throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
			}
			set
			{
				// While IsLoading is true, a null value returns early and leaves the field as it
				// was; for example, _salesItemID stays 0. Outside loading, null goes on to the
				// casts below.
				if (value == null  &&  IsLoading)
					return;
				switch(memberName) 
				{
					case "_salesItemID":
						// Unboxing needs exactly a boxed int. A null here outside loading throws
						// NullReferenceException, and a boxed long throws InvalidCastException.
						_salesItemID = (int)value;
						break;
					case "_manufacturerName":
						_manufacturerName = (string)value;
						break;
					case "_mfrPartNumber":
						_mfrPartNumber = (string)value;
						break;
					case "_supplierPartNumber":
						_supplierPartNumber = (string)value;
						break;
					case "_description1":
						_description1 = (string)value;
						break;
					case "_annualUsage":
						_annualUsage = (string)value;
						break;
					case "_issueUoM":
						_issueUoM = (string)value;
						break;
					case "_issueUoMPkgQtyRate":
						_issueUoMPkgQtyRate = (string)value;
						break;
					case "_issueUoMWeight":
						_issueUoMWeight = (string)value;
						break;
					case "_anticipatedUsageReduction":
						_anticipatedUsageReduction = (string)value;
						break;
					case "_weeklyUsage":
						// Casting to int? accepts null or a boxed int, so outside loading a null
						// clears the field; any other boxed type throws InvalidCastException.
						_weeklyUsage = (int?)value;
						break;
					case "_biWeeklyMaxStockingReplenishment":
						_biWeeklyMaxStockingReplenishment = (int?)value;
						break;
					case "_weeklyMaxStockingReplenishment":
						_weeklyMaxStockingReplenishment = (int?)value;
						break;
					default:
						throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}
		#endregion

		#region IComparable implementation
		
 
		/// <summary>
		/// Compares the IDs with == and &gt; rather than subtracting them, so int.MinValue against
		/// int.MaxValue cannot overflow. For example, 5 against 9 returns -1. other must not be
		/// null, because its field is read directly.
		/// </summary>
		public int CompareTo(pSalesItem other)
		{
			if (this._salesItemID == other._salesItemID)
				return 0;
			else if (this._salesItemID > other._salesItemID)
				return 1;
			else
				return -1;
		}
		
		#endregion
	}
}
