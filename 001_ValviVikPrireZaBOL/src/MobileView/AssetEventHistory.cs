/*
 * Holds one telemetry event for an asset as a CSLA business object: the asset's identity, the
 * reporting tag, sensor readings, event details, zones and map. Most properties are plain managed
 * fields read and written through GetProperty and SetProperty. Temperature, TemperatureUnit and
 * Location instead build their value on the first read when the field does not exist yet, then
 * store it with LoadProperty so later reads return that stored value. Temperature depends on
 * TempCelsius and TemperatureUnit, and Location on Zones and Map, so those inputs should be filled
 * before the derived values are first read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Reflection;
using System.Threading;

using Csla;
using Csla.Serialization;
using Csla.Serialization.Mobile;

using Newtonsoft.Json;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.MobileView
{
    /// <summary>
    /// DTO for telemetry event history.
    /// </summary>
    [Serializable]
    public class AssetEventHistory : TransactionableObject<AssetEventHistory>
    {
        #region
        /// <summary>
        /// Constructor to disable IEditableObject behavior.
        /// </summary>
        public AssetEventHistory()
        {
            // Disable the IEditableObject implementation so that we can raise PropertyChanged events
            // within edit transactions.  Without this, CoreEdit closes the current edit and we no longer
            // have the PropertyChanged registrations those controls.
            DisableIEditableObject = true;
        }

        /// <summary>
        /// Creates a new AssetEventHistory to view telemetry data.
        /// </summary>
        public static AssetEventHistory Create()
        {
            // Instances come from the CSLA data portal rather than a direct new, so the portal's
            // create path runs and the constructor still sets DisableIEditableObject on the new
            // object.
            return DataPortal.Create<AssetEventHistory>();
        }
        #endregion

        #region Business Properties/Methods
        /// <summary>
        /// Asset ID.
        /// </summary>
        public long AssetID
        {
            get { return GetProperty<long>(AssetIDProperty); }
            set { SetProperty<long>(AssetIDProperty, value); }
        }
        /// <summary>
        /// Registration gives the property a field in the CSLA field manager. The name string has
        /// to match the property name for the field to bind to the property.
        /// </summary>
        static PropertyInfo<long> AssetIDProperty = RegisterProperty<long>(new PropertyInfo<long>("AssetID"));


        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber
        {
            get { return GetProperty<string>(SerialNumberProperty); }
            set { SetProperty<string>(SerialNumberProperty, value); }
        }
        static PropertyInfo<string> SerialNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialNumber"));


        /// <summary>
        /// Asset type.
        /// </summary>
        public Type AssetType
        {
            get
            {
                // A null or empty serial number has no prefix, so no type can be chosen.
                if (string.IsNullOrEmpty(SerialNumber))
                    return null;

                // The text before the first colon picks the type. "Crib:12" splits into two parts,
                // with upper bound 1, and goes on to the prefix checks. "Crib" alone splits into
                // one part, with upper bound 0, and returns null.
                var codes = SerialNumber.Split(':');
                if (codes.GetUpperBound(0) == 0)
                    return null;

                // Prefixes are compared whole and without regard to case, so "crib:7" gives Crib.
                // "CribBin:3" does not match "Crib" and falls through to the STATION branch, which
                // also accepts "STATION".
                if (codes[0].Equals("Crib", StringComparison.InvariantCultureIgnoreCase))
                    return typeof(Crib);
                else if (codes[0].Equals("Employee", StringComparison.InvariantCultureIgnoreCase))
                    return typeof(EMPLOYEE);
                else if (codes[0].Equals("CribBin", StringComparison.InvariantCultureIgnoreCase) || codes[0].Equals("STATION", StringComparison.InvariantCultureIgnoreCase))
                    return typeof(STATION);
                else if (codes[0].Equals("SERIALID", StringComparison.InvariantCultureIgnoreCase))
                    return typeof(ItemSerial);
                else if (codes[0].Equals("ASSET", StringComparison.InvariantCultureIgnoreCase))
                    return typeof(Asset);

                // An unrecognised prefix such as "Tool:4" yields null, the same as a serial number
                // without a colon.
                return null;
            }
        }
        static PropertyInfo<Type> TypeProperty = RegisterProperty<Type>(new PropertyInfo<Type>("AssetType"));


        /// <summary>
        /// Asset name.
        /// </summary>
        public string AssetName
        {
            get { return GetProperty<string>(AssetNameProperty); }
            set { SetProperty<string>(AssetNameProperty, value); }
        }
        static PropertyInfo<string> AssetNameProperty = RegisterProperty<string>(new PropertyInfo<string>("AssetName"));


        /// <summary>
        /// Device ID of the tag reporting event.
        /// </summary>
        public string TagDeviceId
        {
            get { return GetProperty<string>(TagDeviceIdProperty); }
            set { SetProperty<string>(TagDeviceIdProperty, value); }
        }
        static PropertyInfo<string> TagDeviceIdProperty = RegisterProperty<string>(new PropertyInfo<string>("TagDeviceId"));


        /// <summary>
        /// Temperature.
        /// </summary>
        public float? Temperature
        {
            get 
            {
                // The converted value is worked out only while the field is absent. For example, a
                // TempCelsius of 25 with unit Fahrenheit gives 25 * 1.8 + 32 = 77, with Kelvin
                // gives 298.15, and with Celsius stays 25.
                if (!FieldManager.FieldExists(TemperatureProperty))
                {
                    // A missing Celsius reading stays null through the conversion, so an unknown
                    // temperature is reported as null in every unit.
                    var tmpVal = TempCelsius;

                    // Convert temperature units as necessary.
                    if (TemperatureUnit == MobileViewManager.TemperatureUnits.Farenheit)
                        tmpVal = (float?)(tmpVal * 1.8 + 32);
                    else if (TemperatureUnit == MobileViewManager.TemperatureUnits.Kelvin)
                        tmpVal = (float?)(tmpVal + 273.15);

                    // Once stored, the value is kept, so changing TempCelsius or TemperatureUnit
                    // after the first read does not change Temperature.
                    LoadProperty(TemperatureProperty, tmpVal);
                }
                // Returns either the value stored just above or a value assigned earlier through
                // the setter.
                return GetProperty<float?>(TemperatureProperty);
            }
            // Assigning a value creates the field, so the getter returns that value as given and
            // skips the Celsius conversion entirely.
            set { SetProperty<float?>(TemperatureProperty, value); }
        }
        static PropertyInfo<float?> TemperatureProperty = RegisterProperty<float?>(new PropertyInfo<float?>("Temperature"));


        /// <summary>
        /// Raw reading in degrees Celsius and the only source for the converted Temperature. A null
        /// here gives a null Temperature in every unit.
        /// </summary>
        public float? TempCelsius
        {
            get { return GetProperty<float?>(TempCelsiusProperty); }
            set { SetProperty<float?>(TempCelsiusProperty, value); }
        }
        static PropertyInfo<float?> TempCelsiusProperty = RegisterProperty<float?>(new PropertyInfo<float?>("TempCelsius"));

        /// <summary>
        /// Temperature unit type.
        /// </summary>
        public MobileViewManager.TemperatureUnits TemperatureUnit
        {
            get
            {
                // The unit is chosen on the first read only. Temperature calls this getter, so
                // reading Temperature also fixes the unit.
                if (!FieldManager.FieldExists(TemperatureUnitProperty))
                {
                    // The current thread's UI culture decides the default. "en-US" in any letter
                    // case gives Fahrenheit, and any other culture, such as "en-GB" or "de-DE",
                    // gives Celsius. The thread that first reads the property decides the result.
                    LoadProperty(TemperatureUnitProperty, Thread.CurrentThread.CurrentUICulture.Name.Equals("en-US", StringComparison.InvariantCultureIgnoreCase) ? MobileViewManager.TemperatureUnits.Farenheit : MobileViewManager.TemperatureUnits.Celcius);
                }
                return GetProperty<MobileViewManager.TemperatureUnits>(TemperatureUnitProperty);
            }
            // Setting the unit after Temperature has been read leaves the stored Temperature in
            // the old unit, so set the unit first.
            set { SetProperty<MobileViewManager.TemperatureUnits>(TemperatureUnitProperty, value); }
        }
        static PropertyInfo<MobileViewManager.TemperatureUnits> TemperatureUnitProperty = RegisterProperty<MobileViewManager.TemperatureUnits>(new PropertyInfo<MobileViewManager.TemperatureUnits>("TemperatureUnit"));


        /// <summary>
        /// Humidity.
        /// </summary>
        public float? Humidity
        {
            get { return GetProperty<float?>(HumidityProperty); }
            set { SetProperty<float?>(HumidityProperty, value); }
        }
        static PropertyInfo<float?> HumidityProperty = RegisterProperty<float?>(new PropertyInfo<float?>("Humidity"));


        /// <summary>
        /// Category of the event.
        /// </summary>
        public string CategoryName
        {
            get { return GetProperty<string>(CategoryNameProperty); }
            set { SetProperty<string>(CategoryNameProperty, value); }
        }
        static PropertyInfo<string> CategoryNameProperty = RegisterProperty<string>(new PropertyInfo<string>("CategoryName"));


        /// <summary>
        /// The date on which the event occured.
        /// </summary>
        public DateTime EventDate
        {
            get { return GetProperty<DateTime>(EventDateProperty); }
            set { SetProperty<DateTime>(EventDateProperty, value); }
        }
        static PropertyInfo<DateTime> EventDateProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("EventDate"));


        /// <summary>
        /// Location of the event.
        /// </summary>
        public string AssetLocation
        {
            get { return GetProperty<string>(AssetLocationProperty); }
            set { SetProperty<string>(AssetLocationProperty, value); }
        }
        static PropertyInfo<string> AssetLocationProperty = RegisterProperty<string>(new PropertyInfo<string>("AssetLocation"));


        /// <summary>
        /// Location of previous event. Empty if there is no previous event.
        /// </summary>
        public string AssetPreviousLocation
        {
            get { return GetProperty<string>(AssetPreviousLocationProperty); }
            set { SetProperty<string>(AssetPreviousLocationProperty, value); }
        }
        static PropertyInfo<string> AssetPreviousLocationProperty = RegisterProperty<string>(new PropertyInfo<string>("AssetPreviousLocation"));


        /// <summary>
        /// Name of the event.
        /// </summary>
        public string EventName
        {
            get { return GetProperty<string>(EventNameProperty); }
            set { SetProperty<string>(EventNameProperty, value); }
        }
        static PropertyInfo<string> EventNameProperty = RegisterProperty<string>(new PropertyInfo<string>("EventName"));


        /// <summary>
        /// Type of the event.
        /// </summary>
        public string EventType
        {
            get { return GetProperty<string>(EventTypeProperty); }
            set { SetProperty<string>(EventTypeProperty, value); }
        }
        static PropertyInfo<string> EventTypeProperty = RegisterProperty<string>(new PropertyInfo<string>("EventType"));


        /// <summary>
        /// Telemetry data.
        /// </summary>
        public string Telemetry
        {
            get { return GetProperty<string>(TelemetryProperty); }
            set { SetProperty<string>(TelemetryProperty, value); }
        }
        static PropertyInfo<string> TelemetryProperty = RegisterProperty<string>(new PropertyInfo<string>("Telemetry"));


        /// <summary>
        /// Hierarchical order of zones for the tag location.
        /// </summary>
        public ZoneDTO[] Zones
        {
            // The order of this array decides the order of the segments in Location, which lists
            // the zones in reverse.
            get { return GetProperty<ZoneDTO[]>(ZonesProperty); }
            set { SetProperty<ZoneDTO[]>(ZonesProperty, value); }
        }
        static PropertyInfo<ZoneDTO[]> ZonesProperty = RegisterProperty<ZoneDTO[]>(new PropertyInfo<ZoneDTO[]>("Zones"));


        /// <summary>
        /// Map for the tag location.  Null if there's no map.
        /// </summary>
        public MapDTO Map
        {
            get { return GetProperty<MapDTO>(MapProperty); }
            set { SetProperty<MapDTO>(MapProperty, value); }
        }
        static PropertyInfo<MapDTO> MapProperty = RegisterProperty<MapDTO>(new PropertyInfo<MapDTO>("Map"));


        /// <summary>
        /// Gets a translated version of the tag location based on the zones.
        /// </summary>
        public string Location
        {
            get {
                // The path is built once from Zones and Map as they are at the first read. Later
                // changes to either do not rebuild it.
                if (!FieldManager.FieldExists(LocationProperty))
                {
                    // An empty builder stays empty when there are no zones and no map area, so
                    // Location is then an empty string rather than null.
                    var builder = new StringBuilder();
                    if (Zones != null)
                    {
                        // Each zone is inserted at the front of the builder, so the last zone in
                        // the array comes first. For Zones [A, B], the builder ends with "/B/A".
                        foreach (var zone in Zones)
                        {
                            builder.Insert(0, string.Format("/{0}", zone.name));
                        }
                    }

                    // The map's area name goes in front of all zone names, and only when both Map
                    // and its area are present.
                    if (Map != null && Map.area != null)
                    {
                        // With map area M and Zones [A, B], the final path is "/M/B/A". Every
                        // segment starts with a slash.
                        builder.Insert(0, string.Format("/{0}", Map.area.name));
                    }

                    // Stores the built path without going through SetProperty, so this first read
                    // does not count as a user edit of Location.
                    LoadProperty(LocationProperty, builder.ToString());
                }
                return GetProperty<string>(LocationProperty); 
            }
            // An assigned value replaces the path built from the zones, and later reads return it
            // unchanged.
            set { SetProperty<string>(LocationProperty, value); }
        }
        static PropertyInfo<string> LocationProperty = RegisterProperty<string>(new PropertyInfo<string>("Location"));

        #endregion


    }
}
