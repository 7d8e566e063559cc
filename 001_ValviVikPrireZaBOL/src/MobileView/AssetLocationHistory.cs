/*
 * Holds one historical location reading for an asset as a CSLA business object whose values are
 * all assigned from outside, mostly through plain get/set on managed fields. The reading keeps
 * temperature in Celsius, Fahrenheit and Kelvin side by side. Temperature picks one of them by
 * TemperatureUnit the first time it is read and stores that choice. TemperatureUnit itself
 * defaults from the thread's UI culture, so the raw temperature fields and the unit should be set
 * before Temperature is first read.
 */
using System;
using Csla;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.MobileView
{
	[Serializable]
	public class AssetLocationHistory : TransactionableObject<AssetLocationHistory>
	{
		/// <summary>
		/// Registered CSLA managed fields. Each property below reads and writes its own key, and
		/// Temperature and TemperatureUnit check FieldExists on theirs to know whether a value is
		/// already stored.
		/// </summary>
		private static PropertyInfo<string> AssetNameProperty = RegisterProperty<string>(new PropertyInfo<string>("AssetName"));
		private static PropertyInfo<DateTime> LocationDateProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("LocationDate"));
		private static PropertyInfo<string> LocationProperty = RegisterProperty<string>(new PropertyInfo<string>("Location"));
		private static PropertyInfo<float?> HumidityProperty = RegisterProperty<float?>(new PropertyInfo<float?>("Humidity"));
		private static PropertyInfo<long> IdProperty = RegisterProperty<long>(new PropertyInfo<long>("Id"));
		private static PropertyInfo<int> MessageExciterIdProperty = RegisterProperty<int>(new PropertyInfo<int>("MessageExciterId"));
		private static PropertyInfo<int> MessageNumberProperty = RegisterProperty<int>(new PropertyInfo<int>("MessageNumber"));
		private static PropertyInfo<string> TagDeviceIdProperty = RegisterProperty<string>(new PropertyInfo<string>("TagDeviceId"));
		private static PropertyInfo<bool> TamperedProperty = RegisterProperty<bool>(new PropertyInfo<bool>("Tampered"));
		private static PropertyInfo<string> TelemetryProperty = RegisterProperty<string>(new PropertyInfo<string>("Telemetry"));
		private static PropertyInfo<float?> TemperatureCelsiusProperty = RegisterProperty<float?>(new PropertyInfo<float?>("TemperatureCelsius"));
		private static PropertyInfo<float?> TemperatureFahrenheitProperty = RegisterProperty<float?>(new PropertyInfo<float?>("TemperatureFahrenheit"));
		private static PropertyInfo<float?> TemperatureKelvinProperty = RegisterProperty<float?>(new PropertyInfo<float?>("TemperatureKelvin"));
		private static PropertyInfo<float?> TemperatureProperty = RegisterProperty<float?>(new PropertyInfo<float?>("Temperature"));
		private static PropertyInfo<MobileViewManager.TemperatureUnits> TemperatureUnitProperty = RegisterProperty<MobileViewManager.TemperatureUnits>(new PropertyInfo<MobileViewManager.TemperatureUnits>("TemperatureUnit"));

		public AssetLocationHistory()
		{
			DisableIEditableObject = true;
		}
		/// <summary>
		/// Create 
		/// </summary>
		public static AssetLocationHistory Create()
		{
			// Creation goes through the CSLA data portal rather than the public constructor.
			return DataPortal.Create<AssetLocationHistory>();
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

		public DateTime LocationDate
		{
			get
			{
				return GetProperty(LocationDateProperty);
			}
			set
			{
				SetProperty(LocationDateProperty, value);
			}
		}

		public string Location
		{
			get
			{
				return GetProperty(LocationProperty);
			}
			set
			{
				SetProperty(LocationProperty, value);
			}
		}

		public float? Humidity
		{
			get
			{
				return GetProperty(HumidityProperty);
			}
			set
			{
				SetProperty(HumidityProperty, value);
			}
		}

		public long Id
		{
			get
			{
				return GetProperty(IdProperty);
			}
			set
			{
				SetProperty(IdProperty, value);
			}
		}

		public int MessageExciterId
		{
			get
			{
				return GetProperty(MessageExciterIdProperty);
			}
			set
			{
				SetProperty(MessageExciterIdProperty, value);
			}
		}

		public int MessageNumber
		{
			get
			{
				return GetProperty(MessageNumberProperty);
			}
			set
			{
				SetProperty(MessageNumberProperty, value);
			}
		}

		public string TagDeviceId
		{
			get
			{
				return GetProperty(TagDeviceIdProperty);
			}
			set
			{
				SetProperty(TagDeviceIdProperty, value);
			}
		}

		public Boolean Tampered
		{
			get
			{
				return GetProperty(TamperedProperty);
			}
			set
			{
				SetProperty(TamperedProperty, value);
			}
		}

		public string Telemetry
		{
			get
			{
				return GetProperty(TelemetryProperty);
			}
			set
			{
				SetProperty(TelemetryProperty, value);
			}
		}

		public float? TemperatureCelsius
		{
			get
			{
				return GetProperty(TemperatureCelsiusProperty);
			}
			set
			{
				SetProperty(TemperatureCelsiusProperty, value);
			}
		}

		public float? TemperatureFahrenheit
		{
			get
			{
				return GetProperty(TemperatureFahrenheitProperty);
			}
			set
			{
				SetProperty(TemperatureFahrenheitProperty, value);
			}
		}

		public float? TemperatureKelvin
		{
			get
			{
				return GetProperty(TemperatureKelvinProperty);
			}
			set
			{
				SetProperty(TemperatureKelvinProperty, value);
			}
		}

		public float? Temperature
		{
			get
			{
				// Any unit other than Fahrenheit or Kelvin falls to Celsius, so a value is always
				// loaded here. Example: with unit Kelvin and TemperatureKelvin 295.15, this
				// returns 295.15; setting TemperatureKelvin to 300 afterwards still returns
				// 295.15, because the first value was stored.
				if (!this.FieldManager.FieldExists(TemperatureProperty))
				{
					if (this.TemperatureUnit == MobileViewManager.TemperatureUnits.Farenheit)
					{
						this.LoadProperty(TemperatureProperty, this.TemperatureFahrenheit);
					}
					else if (this.TemperatureUnit == MobileViewManager.TemperatureUnits.Kelvin)
					{
						this.LoadProperty(TemperatureProperty, this.TemperatureKelvin);
					}
					else
					{
						this.LoadProperty(TemperatureProperty, this.TemperatureCelsius);
					}
				}
				return this.GetProperty(TemperatureProperty);
			}
			set
			{
				// An explicit assignment creates the field, so later reads return it instead of
				// choosing by unit.
				this.SetProperty(TemperatureProperty, value);
			}

		}

		public MobileViewManager.TemperatureUnits TemperatureUnit
		{
			get
			{
				if (!this.FieldManager.FieldExists(TemperatureUnitProperty))
				{
					// Fahrenheit only for an en-US UI culture (case ignored), Celsius for every
					// other culture; fixed at first read, and Kelvin only when set explicitly.
					this.LoadProperty(TemperatureUnitProperty, System.Threading.Thread.CurrentThread.CurrentUICulture.Name.Equals("en-US", StringComparison.InvariantCultureIgnoreCase) ? MobileViewManager.TemperatureUnits.Farenheit : MobileViewManager.TemperatureUnits.Celsius);
				}
				return this.GetProperty(TemperatureUnitProperty);
			}
			set
			{
				this.SetProperty(TemperatureUnitProperty, value);
			}
		}
	}
}
