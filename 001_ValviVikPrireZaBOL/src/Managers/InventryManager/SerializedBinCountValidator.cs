using System;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.InventryManager
{
	/// <summary>
	/// Validate the count of serialized parts in a crib bin
	/// </summary>
	[Serializable()]
	public class SerializedBinCountValidator
		:
		TransactionableObject<SerializedBinCountValidator>
	{
		/// <summary>
		/// Create the validator
		/// </summary>
		/// <param name="cribBin">Crib bin that we are counting items for</param>
		/// <returns>The validator</returns>
		public static SerializedBinCountValidator Create(string cribBin)
		{
			// Going through DataPortal runs DataPortal_Create first, so its defaults are set
			// before CribBin is assigned.
			var ret = DataPortal.Create<SerializedBinCountValidator>();
			ret.CribBin = cribBin;
			return ret;
		}

		#region Overrides for DataPortal
		protected override void DataPortal_Create()
		{
			base.DataPortal_Create();
			// The count defaults to today's date and to marking the counted serials valid; callers
			// can change either before saving.
			ReferenceDate = DateTimeHelper.CurrentDate;
			CountFlags = InventoryManager.RecordSerialIDCountFlag.MarkValid;
		}
		#endregion

		#region Properties

		private static PropertyInfo<string> CribBinProperty = RegisterProperty(new PropertyInfo<string>("CribBin"));
		/// <summary>
		/// The Crib Bin
		/// </summary>
		public string CribBin
		{
			get { return GetProperty(CribBinProperty); }
			set { SetProperty(CribBinProperty, value); }
		}

		/// <summary>
		/// Registered as "BinObject" to match the public property name; the station is looked up
		/// from the CribBin value.
		/// </summary>
		private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = RegisterProperty(new DependencyPropertyInfo<STATION, string>("BinObject"));
		/// <summary>
		/// The Station object with the given crib bin
		/// </summary>
		[Browsable(false)]
		public STATION BinObject
		{
			get { return GetDependencyProperty(STATIONObjectProperty, CribBin); }
			set { SetDependencyProperty(STATIONObjectProperty, value, CribBinProperty); }
		}

		private static PropertyInfo<System.DateTime> ReferenceDateProperty = RegisterProperty(new PropertyInfo<System.DateTime>("ReferenceDate"));
		/// <summary>
		/// The effective date to count as of
		/// </summary>
		public System.DateTime ReferenceDate
		{
			get { return GetProperty(ReferenceDateProperty); }
			set { SetProperty(ReferenceDateProperty, value); }
		}

		private static PropertyInfo<InventoryManager.RecordSerialIDCountFlag> CountFlagsProperty = RegisterProperty(new PropertyInfo<InventoryManager.RecordSerialIDCountFlag>("CountFlags"));
		/// <summary>
		/// How the serial ID is to be affected - default to MarkValid
		/// </summary>
		public InventoryManager.RecordSerialIDCountFlag CountFlags
		{
			get { return GetProperty(CountFlagsProperty); }
			set { SetProperty(CountFlagsProperty, value); }
		}


		/// <summary>
		/// Count can only be set from within this class or a subclass, and is filled in only by
		/// Update, so it reads as zero until a save has run.
		/// </summary>
		private static PropertyInfo<int> CountProperty = RegisterProperty(new PropertyInfo<int>("Count"));
		/// <summary>
		/// The item count
		/// </summary>
		public int Count
		{
			get { return GetProperty(CountProperty); }
			protected set { SetProperty(CountProperty, value); }
		}

		#endregion
		
		#region Override to update database
		/// <summary>
		/// Saving here performs the count rather than storing this object; the flags decide whether
		/// the counted serials are also marked.
		/// </summary>
		public override void Update(TransactionContext transaction)
		{
			Count = InventoryManager.CheckSerializedBinCount(BinObject, ReferenceDate, CountFlags, transaction);
		}
		#endregion
		#region Business Rules
		/// <summary>
		/// A save is blocked unless a station exists for the given CribBin, so the count never runs
		/// against an unknown bin.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();

			//Crib Bin must exist
			ValidationRules.AddRule<SerializedBinCountValidator, Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs>(
				Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, 
				new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinProperty, STATIONObjectProperty));
		}
		#endregion
	}
}
