/*
 * Gives pItem name-keyed access to its 14 raw fields through an explicit IObjectHelper indexer,
 * whose keys equal the field names its setters pass to OnPropertyChanging. Access bypasses the
 * properties, so no notifications fire and QtyPerBin and TotalBins lose their floor of 1.
 */
using System;
using System.Data.SqlClient;
using Csla;
using WelsaZa;
using Csla.WORMapper;
using Csla.Validation;

namespace PrireZa.ImportManager.Data
{
	public partial class pItem : IObjectHelper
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
					case "_itemID":
						return this._itemID;
					case "_machineID":
						return this._machineID;
					case "_itemNumber":
						return this._itemNumber;
					case "_qtyPerBin":
						// Returns the stored value, so a 0 comes back as 0 here although QtyPerBin
						// reads it as 1.
						return this._qtyPerBin;
					// Keys keep the fields' mixed capitals, "_TotalBins" and "_SlotSize", not
					// "_totalBins".
					case "_TotalBins":
						return this._TotalBins;
					case "_SlotSize":
						return this._SlotSize;
					case "_min":
						return this._min;
					case "_max":
						return this._max;
					case "_issuePrice":
						return this._issuePrice;
					case "_coilType":
						return this._coilType;
					case "_coilPitch":
						return this._coilPitch;
					case "_desiredRow":
						return this._desiredRow;
					case "_desiredSlot":
						return this._desiredSlot;
					case "_groupCoils":
						return this._groupCoils;
					default:
						throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
			
				}
			}
			set
			{
				// A null while loading leaves the field untouched. Every pItem field except
				// _itemNumber is a value type, so outside loading a null throws in all other
				// cases.
				if(value == null && this.IsLoading) return;
				switch (memberName)
				{
					case "_itemID":
						this._itemID = (int)value;
						break;
					case "_machineID":
						this._machineID = (int)value;
						break;
					case "_itemNumber":
						this._itemNumber = (string)value;
						break;
					case "_qtyPerBin":
						this._qtyPerBin = (int)value;
						break;
					case "_TotalBins":
						this._TotalBins = (int)value;
						break;
					case "_SlotSize":
						this._SlotSize = (int)value;
						break;
					case "_min":
						this._min = (int)value;
						break;
					case "_max":
						this._max = (int)value;
						break;
					case "_issuePrice":
						this._issuePrice = (decimal)value;
						break;
					case "_coilType":
						// Unboxing needs the exact type, so a boxed int for a byte or bool field,
						// or a double for _issuePrice, throws InvalidCastException.
						this._coilType = (byte)value;
						break;
					case "_coilPitch":
						this._coilPitch = (byte)value;
						break;
					case "_desiredRow":
						this._desiredRow = (byte)value;
						break;
					case "_desiredSlot":
						this._desiredSlot = (byte)value;
						break;
					case "_groupCoils":
						this._groupCoils = (bool)value;
						break;
					default:
						throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
			
				}
			}
		}

		#endregion
	}
}
