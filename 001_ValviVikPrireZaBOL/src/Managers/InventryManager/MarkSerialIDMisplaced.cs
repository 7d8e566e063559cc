/*
 * Records one item serial as misplaced through a transactional business object. On create,
 * EmployeeID defaults to the current user's id. Callers set SerialID and CribBin, and the
 * ItemSerialObject and BinObject properties look up an item serial and a station keyed by those
 * values. Update passes the item serial, employee ID and station to
 * InventoryManager.MarkSerialIdMisplaced inside the caller's transaction. Only the serial ID has a
 * key-existence rule here; the crib bin has none.
 */
using System;
using System.ComponentModel;
using Csla;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;
using Csla.WORMapper.Validation;
using Csla.Validation;

namespace ValviVik.PrireZa.BOL.Managers.InventryManager
{
	/// <summary>
	/// Mark a serial number as misplaced
	/// </summary>
	[Serializable()]
	public class MarkSerialIDMisplaced
		:
		TransactionableObject<MarkSerialIDMisplaced>
	{
		#region Overrides for DataPortal

		protected override void DataPortal_Create()
		{
			// This is only a default, because the public setter lets a caller replace the employee
			// ID before saving.
			EmployeeID = EMPLOYEE.GetCurrentUserId();
		}

		#endregion

		#region Properties

		private static PropertyInfo<string> SerialIDProperty = RegisterProperty(new PropertyInfo<string>("SerialID"));
		/// <summary>
		/// The serial ID
		/// </summary>
		public string SerialID
		{
			get { return GetProperty(SerialIDProperty); }
			set { SetProperty(SerialIDProperty, value); }
		}

		private static DependencyPropertyInfo<ItemSerial, string> ItemSerialObjectProperty = RegisterProperty(new DependencyPropertyInfo<ItemSerial, string>("ItemSerialObject"));
		/// <summary>
		/// The item serial with the given Serial ID
		/// </summary>
		[Browsable(false)]
		public ItemSerial ItemSerialObject
		{
			// The lookup key is the current SerialID, so changing SerialID changes which item
			// serial this returns.
			get { return GetDependencyProperty(ItemSerialObjectProperty, SerialID); }
			set { SetDependencyProperty(ItemSerialObjectProperty, value, SerialIDProperty); }
		}

		private static PropertyInfo<string> CribBinProperty = RegisterProperty(new PropertyInfo<string>("CribBin"));
		/// <summary>
		/// The crib bin to move the serial ID to
		/// </summary>
		public string CribBin
		{
			get { return GetProperty(CribBinProperty); }
			set { SetProperty(CribBinProperty, value); }
		}

		/// <summary>
		/// The registered name is "BinObject", which matches the public property and not the field.
		/// </summary>
		private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = RegisterProperty(new DependencyPropertyInfo<STATION, string>("BinObject"));
		/// <summary>
		/// The station object with the given crib bin
		/// </summary>
		[Browsable(false)]
		public STATION BinObject
		{
			get { return GetDependencyProperty(STATIONObjectProperty, CribBin); }
			set { SetDependencyProperty(STATIONObjectProperty, value, CribBinProperty); }
		}

		private static PropertyInfo<string> EmployeeIDProperty = RegisterProperty(new PropertyInfo<string>("EmployeeID"));
		/// <summary>
		/// The employee ID to save
		/// </summary>
		public string EmployeeID
		{
			get { return GetProperty(EmployeeIDProperty); }
			set { SetProperty(EmployeeIDProperty, value); }
		}

		#endregion

		#region Override to update database
		public override void Update(TransactionContext transaction)
		{
			// Both lookups are read here, so SerialID and CribBin must be set before the update
			// runs.
			InventoryManager.MarkSerialIdMisplaced(ItemSerialObject, EmployeeID, BinObject, transaction);
		}
		#endregion
		#region Business Rules
		protected override void AddBusinessRules()
		{
			// The inherited rules are kept, and the serial-key rule is added after them.
			base.AddBusinessRules();

			//Primary Key must exist
			ValidationRules.AddRule<MarkSerialIDMisplaced, Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs>(
				Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
				new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(SerialIDProperty, ItemSerialObjectProperty));
		}
		#endregion
	}
}
