/*
 * Holds one tracked asset's latest position as a CSLA business object. It is fed by a location
 * record in LOCATION and a SerialNumber of the form "Type:Key". Most location getters copy a value
 * out of LOCATION into a managed field on first read and return that stored value afterwards, so
 * LOCATION must be set before they are first read. AssetType and Key decode SerialNumber; when it
 * has no colon, they instead look up the record carrying TagDeviceId in five tables. Both results
 * are cached in private fields, and KeyName, AssetTypeName and ItemOutStatus build on that
 * decoding.
 */
using System;
using System.Threading;
using Csla;
using ValviVik.PrireZa.BOL.ATR;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.MobileView
{
	[Serializable]
	public class AssetLocation : TransactionableObject<AssetLocation>
	{
		/// <summary>
		/// Each PropertyInfo registers a managed field with CSLA's field manager. The properties
		/// below read and write through GetProperty, SetProperty or LoadProperty on these keys. The
		/// lazy getters call FieldManager.FieldExists on them to tell whether a value has been
		/// stored yet.
		/// </summary>
		private static PropertyInfo<long> AssetIDProperty = RegisterProperty<long>(new PropertyInfo<long>("AssetID"));
		private static PropertyInfo<AssetState?> StatusProperty = RegisterProperty<AssetState?>(new PropertyInfo<AssetState?>("Status"));
		private static PropertyInfo<string> SerialNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialNumber"));
		private static PropertyInfo<Type> TypeProperty = RegisterProperty<Type>(new PropertyInfo<Type>("AssetType"));
		private static PropertyInfo<string> AssetNameProperty = RegisterProperty<string>(new PropertyInfo<string>("AssetName"));

		private static PropertyInfo<TagDTO[]> TagsProperty = RegisterProperty<TagDTO[]>(new PropertyInfo<TagDTO[]>("Tags"));
		private static PropertyInfo<LocationDTO> LOCATIONProperty = RegisterProperty<LocationDTO>(new PropertyInfo<LocationDTO>("LOCATION"));
		private static PropertyInfo<String> LocationPathProperty = RegisterProperty<String>(new PropertyInfo<String>("LocationPath"));
		private static PropertyInfo<String> TagDeviceIdProperty = RegisterProperty<String>(new PropertyInfo<String>("TagDeviceId"));
		private static PropertyInfo<float> LocationXProperty = RegisterProperty<float>(new PropertyInfo<float>("LocationX"));
		private static PropertyInfo<float> LocationYProperty = RegisterProperty<float>(new PropertyInfo<float>("LocationY"));
		private static PropertyInfo<long?> MapIDProperty = RegisterProperty<long?>(new PropertyInfo<long?>("MapID"));
		private static PropertyInfo<DateTime?> LocationDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("LocationDate"));
		private static PropertyInfo<String> MapNameProperty = RegisterProperty<String>(new PropertyInfo<String>("MapName"));
		private static PropertyInfo<float?> TemperatureProperty = RegisterProperty<float?>(new PropertyInfo<float?>("Temperature"));
		private static PropertyInfo<MobileViewManager.TemperatureUnits> TemperatureUnitProperty = RegisterProperty<MobileViewManager.TemperatureUnits>(new PropertyInfo<MobileViewManager.TemperatureUnits>("TemperatureUnit"));
		private static PropertyInfo<float?> HumidityProperty = RegisterProperty<float?>(new PropertyInfo<float?>("Humidity"));
		private static PropertyInfo<ItemsOutState?> ItemOutStatusProperty = RegisterProperty<ItemsOutState?>(new PropertyInfo<ItemsOutState?>("ItemOutStatus"));

		public enum AssetState
		{
			Disabled = 0,
			Enabled = 1
		}

		/// <summary>
		/// Result of GetItemsOutState: None when SerialNumber is not a "CRIB:&lt;number&gt;" value,
		/// otherwise AllIn or ItemsOut depending on the tags-out count.
		/// </summary>
		public enum ItemsOutState
		{
			None=0,
			AllIn=1,
			ItemsOut=2
		}
		#region Constructors

		public AssetLocation()
		{
			DisableIEditableObject = true;
		}

		#endregion
		/// <summary>
		/// Create 
		/// </summary>
		public static AssetLocation Create()
		{
			// Creation goes through the CSLA data portal rather than the public constructor.
			return DataPortal.Create<AssetLocation>();
		}

		public long AssetID
		{
			get
			{
				return GetProperty(AssetIDProperty);
			}
			set
			{
				SetProperty(AssetIDProperty, value);
			}
		}

		public AssetState? Status
		{
			get
			{
				return GetProperty(StatusProperty);
			}
			set
			{
				SetProperty(StatusProperty, value);
			}
		}

		public string SerialNumber
		{
			get
			{
				return GetProperty(SerialNumberProperty);
			}
			set
			{
				SetProperty(SerialNumberProperty, value);
			}
		}

		/// <summary>
		/// Cache filled as a side effect of AssetType and Key. Neither field is cleared when
		/// SerialNumber or TagDeviceId changes, so a resolved asset keeps its old type and key
		/// afterwards.
		/// </summary>
		private string _key;
		private Type _assettype;

		/// <summary>
		/// Joins the display type name and Key, e.g. SerialNumber "BIN:A12" gives AssetType
		/// STATION, AssetTypeName "CRIBBIN" and KeyName "CRIBBIN:A12". AssetTypeName runs the
		/// AssetType resolution, so Key then normally returns the cached _key. An unresolved type
		/// yields an empty string rather than a half-built key.
		/// </summary>
		public string KeyName
		{
			get
			{
				if (!String.IsNullOrEmpty(AssetTypeName))
				{
					return String.Format("{0}:{1}", AssetTypeName, Key);
				}
				else
				{
					return String.Empty;
				}
			}
		}

		/// <summary>
		/// Three types get fixed labels that differ from their class names. Any other resolved type
		/// uses its class name upper-cased, so Crib becomes "CRIB" and Asset "ASSET"; a null
		/// AssetType gives an empty string.
		/// </summary>
		public string AssetTypeName
		{
			get
			{
				string typename = String.Empty;
				if (AssetType == typeof(ValviVik.PrireZa.Data.INVENTRY))
				{
					typename = "ITEM";
				}
				else if (AssetType == typeof(ValviVik.PrireZa.Data.ItemSerial))
				{
					typename = "SERIALID";
				}
				else if (AssetType == typeof(ValviVik.PrireZa.Data.STATION))
				{
					typename = "CRIBBIN";
				}
				else if (AssetType != null)
				{
					typename = AssetType.Name.ToUpperInvariant();
				}
				return typename;
			}
		}

		public Type AssetType
		{
			get
			{
				// A non-null cached type skips the whole resolution. A null result is never
				// cached, so an unresolved asset repeats the decoding and database lookups on
				// every read.
				if (_assettype != null)
				{
					return _assettype;
				}
				_assettype = null;

				_key = null;
				// This goes through the SerialNumber setter, so a null serial becomes a real
				// property write of an empty string on first read.
				if (SerialNumber == null) { SerialNumber = String.Empty; }
				String[] parts = SerialNumber.Split(':');
				// With no colon, Split returns a single element (upper bound 0), including for the
				// empty string; only then is TagDeviceId used to find the owner.
				if (parts.GetUpperBound(0) == 0)
				{
					if (String.IsNullOrEmpty(TagDeviceId))
					{
						return null;
					}
					// The lookups run in a fixed order and the first hit wins: a tag id stored on
					// both a crib and an employee resolves to the crib. TagDeviceId is itself
					// lazily loaded from LOCATION, so LOCATION must be set before this runs.
					Crib cr = Crib.GetFirst("UDFMVTagId={0}", String.Empty, TagDeviceId);
					if (cr != null)
					{
						_assettype = typeof(Crib);
						_key = cr.CribMember.ToString();
						return _assettype;
					}
					EMPLOYEE em = EMPLOYEE.GetFirst("UDFMVTagId={0}", "Id", TagDeviceId);
					if (em != null)
					{
						_assettype = typeof(ValviVik.PrireZa.Data.EMPLOYEE);
						_key = em.Id;
						return _assettype;
					}
					STATION bin = STATION.GetFirst("UDFMVTagId={0}", "CribBin", TagDeviceId);
					if (bin != null)
					{
						_assettype = typeof(ValviVik.PrireZa.Data.STATION);
						_key = bin.CribBin;
						return _assettype;
					}
					ItemSerial serial = ItemSerial.GetFirst("UDFMVTagId={0}", "SerialID", TagDeviceId);
					if (serial != null)
					{
						_assettype = typeof(ValviVik.PrireZa.Data.ItemSerial);
						_key = serial.SerialID;
						return _assettype;
					}
					Asset asset = Asset.GetFirst("UDFMVTagId={0}", "AssetNo", TagDeviceId);
					if (asset != null)
					{
						_assettype = typeof(ValviVik.PrireZa.Data.Asset);
						_key = asset.AssetNo.ToString();
						return _assettype;
					}
					_assettype = null;
					return _assettype;
				}
				else
				{
					// With a colon, the text before it picks the type case-insensitively. The text
					// after it becomes the key even when the prefix is unknown. For "bin:A12:x"
					// the type is STATION and the key is "A12"; later segments are dropped.
					if (parts[0].Equals("Crib", StringComparison.InvariantCultureIgnoreCase))
					{
						_assettype = typeof(ValviVik.PrireZa.Data.Crib);
					}
					else if (parts[0].Equals("Employee", StringComparison.InvariantCultureIgnoreCase))
					{
						_assettype = typeof(ValviVik.PrireZa.Data.EMPLOYEE);
					}
					else if (parts[0].Equals("CribBin", StringComparison.InvariantCultureIgnoreCase)
						|| parts[0].Equals("BIN", StringComparison.InvariantCultureIgnoreCase)
						|| parts[0].Equals("STATION", StringComparison.InvariantCultureIgnoreCase))
					{
						_assettype = typeof(ValviVik.PrireZa.Data.STATION);
					}
					else if (parts[0].Equals("SERIALID", StringComparison.InvariantCultureIgnoreCase))
					{
						_assettype = typeof(ValviVik.PrireZa.Data.ItemSerial);
					}
					else if (parts[0].Equals("ASSET", StringComparison.InvariantCultureIgnoreCase))
					{
						_assettype = typeof(ValviVik.PrireZa.Data.Asset);
					}
					else
					{
						_assettype = null;
					}
					_key = parts[1];
					return _assettype;
				}
			}
		}

		/// <summary>
		/// Mirrors the AssetType resolution but returns the key. An empty cached key forces a fresh
		/// run, which first clears _assettype so both caches are refilled together.
		/// </summary>
		public string Key
		{
			get
			{
				if (!String.IsNullOrEmpty(_key))
				{
					return _key;
				}
				_assettype = null;
				
					_key = null;
					if (SerialNumber == null) { SerialNumber = String.Empty; }
					String[] parts = SerialNumber.Split(':');
					if (parts.GetUpperBound(0) == 0)
					{
						if (String.IsNullOrEmpty(TagDeviceId))
						{
							return null;
						}
						Crib cr = Crib.GetFirst("UDFMVTagId={0}", String.Empty, TagDeviceId);
						if (cr != null)
						{
							_assettype = typeof(Crib);
							_key = cr.CribMember.ToString();
							return _key;
						}
						EMPLOYEE em = EMPLOYEE.GetFirst("UDFMVTagId={0}", "Id", TagDeviceId);
						if (em != null)
						{
							_assettype = typeof(ValviVik.PrireZa.Data.EMPLOYEE);
							_key = em.Id;
							return _key;
						}
						STATION bin = STATION.GetFirst("UDFMVTagId={0}", "CribBin", TagDeviceId);
						if (bin != null)
						{
							_assettype = typeof(ValviVik.PrireZa.Data.STATION);
							_key = bin.CribBin;
							return _key;
						}
						ItemSerial serial = ItemSerial.GetFirst("UDFMVTagId={0}", "SerialID", TagDeviceId);
						if (serial != null)
						{
							_assettype = typeof(ValviVik.PrireZa.Data.ItemSerial);
							_key = serial.SerialID;
							return _key;
						}
						Asset asset = Asset.GetFirst("UDFMVTagId={0}", "AssetNo", TagDeviceId);
						if (asset != null)
						{
							_assettype = typeof(ValviVik.PrireZa.Data.Asset);
							_key = asset.AssetNo.ToString();
							return _key;
						}

					}
					else
					{
						if (parts[0].Equals("Crib", StringComparison.InvariantCultureIgnoreCase))
						{
							_assettype = typeof(ValviVik.PrireZa.Data.Crib);
						}
						else if (parts[0].Equals("Employee", StringComparison.InvariantCultureIgnoreCase))
						{
							_assettype = typeof(ValviVik.PrireZa.Data.EMPLOYEE);
						}
						else if (parts[0].Equals("CribBin", StringComparison.InvariantCultureIgnoreCase)
							|| parts[0].Equals("BIN", StringComparison.InvariantCultureIgnoreCase)
							|| parts[0].Equals("STATION", StringComparison.InvariantCultureIgnoreCase))
						{
							_assettype = typeof(ValviVik.PrireZa.Data.STATION);
						}
						else if (parts[0].Equals("SERIALID", StringComparison.InvariantCultureIgnoreCase))
						{
							_assettype = typeof(ValviVik.PrireZa.Data.ItemSerial);
						}
						else if (parts[0].Equals("ASSET", StringComparison.InvariantCultureIgnoreCase))
						{
							_assettype = typeof(ValviVik.PrireZa.Data.Asset);
						}
						else
						{
							_assettype = null;
						}
						_key = parts[1];
						return parts[1];
					}
				
				// Reached only when TagDeviceId matched no table, so the result is null.
				return _key;
			}
		}

		public string AssetName
		{
			get
			{
				return GetProperty(AssetNameProperty);
			}
			set
			{
				SetProperty(AssetNameProperty, value);
			}
		}

		public TagDTO[] Tags
		{
			get
			{
				return GetProperty(TagsProperty);
			}
			set
			{
				SetProperty(TagsProperty, value);
			}
		}

		public LocationDTO LOCATION
		{
			get
			{
				return GetProperty(LOCATIONProperty);
			}
			set
			{
				SetProperty(LOCATIONProperty, value);
			}
		}

		/// <summary>
		/// Snapshot of LOCATION.fullLocationPath taken on first read. If LOCATION is null then, an
		/// empty string is stored and kept even after LOCATION is set later. The same load-once
		/// rule applies to TagDeviceId, MapID, LocationDate, MapName, Humidity and Temperature.
		/// </summary>
		public string LocationPath
		{
			get
			{
				if (!FieldManager.FieldExists(LocationPathProperty))
				{
					LoadProperty(LocationPathProperty, LOCATION == null ? string.Empty : LOCATION.fullLocationPath);
				}
				return GetProperty(LocationPathProperty);
			}
			set
			{
				SetProperty(LocationPathProperty, value);
			}
		}

		public string TagDeviceId
		{
			get
			{
				if (!FieldManager.FieldExists(TagDeviceIdProperty))
				{
					// A null LOCATION or tag record gives an empty string, which makes AssetType
					// and Key return null when SerialNumber has no colon.
					LoadProperty(TagDeviceIdProperty, (LOCATION == null || LOCATION.tagDTO == null) ? string.Empty : LOCATION.tagDTO.deviceId);
				}
				return GetProperty(TagDeviceIdProperty);
			}
			set
			{
				SetProperty(TagDeviceIdProperty, value);
			}
		}

		/// <summary>
		/// Converts the point into map units by dividing by the map scale and adding the origin:
		/// origin.x 2, point.x 50, XScale 10 gives 2 + 50/10 = 7. It is computed on every read,
		/// unlike the lazy properties. The division is in float, so an XScale of 0 yields infinity
		/// or NaN rather than an exception.
		/// </summary>
		public float MapLocationX
		{
			get
			{
				if ((LOCATION == null) || (LOCATION.map == null))
				{
					return 0.0f;
				}

				return LOCATION.map.origin.x + LOCATION.point.x / (float)LOCATION.map.XScale;
			}
			set
			{
				SetProperty(LocationXProperty, value);
			}
		}

		public float MapLocationY
		{
			get
			{
				if ((LOCATION == null) || (LOCATION.map == null))
				{
					return 0.0f;
				}

				// Same conversion as MapLocationX with the sign flipped: origin.y 3, point.y 40,
				// YScale 20 gives -(3 + 40/20) = -5.
				return -1.0f * (LOCATION.map.origin.y + LOCATION.point.y / (float)LOCATION.map.YScale);
			}
			set
			{
				SetProperty(LocationYProperty, value);
			}
		}

		public Int64? MapID
		{
			get
			{
				if (!FieldManager.FieldExists(MapIDProperty))
				{
					LoadProperty(MapIDProperty, (LOCATION == null || LOCATION.map == null) ? (long?)null: (long?)LOCATION.map.id);
				}
				return GetProperty(MapIDProperty);
			}
			set
			{
				SetProperty(MapIDProperty, value);
			}
		}

		public DateTime? LocationDate
		{
			get
			{
				if (!FieldManager.FieldExists(LocationDateProperty))
				{
					LoadProperty(LocationDateProperty, LOCATION == null ? (DateTime?)null : LOCATION.dateCreated);
				}
				return GetProperty(LocationDateProperty);
			}
			set
			{
				SetProperty(LocationDateProperty, value);
			}
		}

		public string MapName
		{
			get
			{
				if (!FieldManager.FieldExists(MapNameProperty))
				{
					LoadProperty(MapNameProperty, (LOCATION == null || LOCATION.map == null) ? String.Empty : LOCATION.map.name);
				}
				return GetProperty(MapNameProperty);
			}
			set
			{
				SetProperty(MapNameProperty, value);
			}
		}

		public float? Temperature
		{
			get
			{
				// The value is chosen from LOCATION by TemperatureUnit only on first read and then
				// kept, so changing TemperatureUnit afterwards does not convert it. Assigning
				// Temperature before its first read bypasses the selection.
				if (!this.FieldManager.FieldExists(TemperatureProperty))
				{
					if (this.TemperatureUnit == MobileViewManager.TemperatureUnits.Farenheit)
					{
						this.LoadProperty(TemperatureProperty, (LOCATION == null) ? (float?)null : LOCATION.tempFahrenheit);
					}
					else if (this.TemperatureUnit == MobileViewManager.TemperatureUnits.Celsius)
					{
						this.LoadProperty(TemperatureProperty, (LOCATION == null) ? (float?)null : LOCATION.tempCelsius);
					}
					else if (this.TemperatureUnit == MobileViewManager.TemperatureUnits.Kelvin)
					{
						this.LoadProperty(TemperatureProperty, (LOCATION == null) ? (float?)null : LOCATION.tempKelvin);
					}
				}
				return this.GetProperty(TemperatureProperty);
			}
			set
			{
				this.SetProperty(TemperatureProperty, value);
			}

		}

		public MobileViewManager.TemperatureUnits TemperatureUnit
		{
			get
			{
				if (!this.FieldManager.FieldExists(TemperatureUnitProperty))
				{
					// Defaults to Fahrenheit only when the current thread's UI culture is en-US
					// (case ignored), and to Celsius otherwise; Kelvin is used only when set
					// explicitly. The culture at the moment of first read decides.
					this.LoadProperty(TemperatureUnitProperty, Thread.CurrentThread.CurrentUICulture.Name.Equals("en-US", StringComparison.InvariantCultureIgnoreCase) ? MobileViewManager.TemperatureUnits.Farenheit : MobileViewManager.TemperatureUnits.Celsius);
				}
				return this.GetProperty(TemperatureUnitProperty);
			}
			set
			{
				this.SetProperty(TemperatureUnitProperty, value);
			}
		}

		public float? Humidity
		{
			get
			{
				if (!this.FieldManager.FieldExists(HumidityProperty))
				{
					this.LoadProperty(HumidityProperty, (LOCATION == null) ? (float?)null : LOCATION.humidity);
				}
				return this.GetProperty(HumidityProperty);
			}
			set
			{
				this.SetProperty(HumidityProperty, value);
			}

		}

		/// <summary>
		/// Read-only and evaluated once from SerialNumber, so a later change in tags out is not
		/// reflected on the same instance.
		/// </summary>
		public ItemsOutState? ItemOutStatus
		{
			get
			{
				if (!this.FieldManager.FieldExists(ItemOutStatusProperty))
				{
					this.LoadProperty(ItemOutStatusProperty, GetItemsOutState(this.SerialNumber));
				}
				return this.GetProperty(ItemOutStatusProperty);
			}
		}

		private AssetLocation.ItemsOutState GetItemsOutState(string value)
		{
			// The prefix test is case-sensitive, unlike the AssetType parse, so "Crib:12" returns
			// None here while still resolving to a crib type.
			if (!string.IsNullOrEmpty(value) && value.StartsWith("CRIB:"))
			{
				int number;
				// Only a whole-integer key counts: "CRIB:12" checks crib 12, while "CRIB:A" or
				// "CRIB:" fall through to None.
				if (int.TryParse(value.Substring("CRIB:".Length), out number))
				{
					// Any positive count from GetTagsOut means ItemsOut; zero or a negative value
					// means AllIn.
					if (ItemsOutStatus.GetTagsOut(number, false, false) > 0)
					{
						return ItemsOutState.ItemsOut;
					}
					else
					{
						return ItemsOutState.AllIn;
					}
				}
			}
			return ItemsOutState.None;

		}

	}
}
