/*
 * Wraps a MobileView server connection for asset and tag tracking. Connect creates a service
 * locator and fetches one API service per area (system, category, tag, asset, locator, area,
 * event), and most other methods go straight to one of those services. Query methods call Connect
 * again when the link is down. Results are mapped into local AssetLocation, AssetLocationHistory
 * and AssetEventHistory objects, usually as deferred LINQ queries. Settings come from the "MV"
 * section of GlobalSettingsCache. One static counter feeds both generated tag device ids and asset
 * application ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.MobileView
{
        public class MobileViewManager : IDisposable
        {
       

            #region Private Variables
            private Pen _colorPen = new Pen(Color.Green, 4);
            /// <summary>
            /// Id of the map last loaded by GetMap; -1 means no map has been loaded yet, so the
            /// first call always fetches.
            /// </summary>
            private long _lastMapId = -1;
            /// <summary>
            /// Cached map image that GetMap returns. It starts as a 1x1 bitmap, so a caller gets a
            /// blank image until a map has been loaded.
            /// </summary>
            private Image _mapImage = new Bitmap(1, 1);
            #endregion

            #region Enum

            public enum TemperatureUnits { Celsius, Farenheit, Kelvin };
            #endregion

            #region Declaration
            private AreaAPIService _areaApiService = null;
            private SystemAPIService _systemApiService = null;
            private CategoryAPIService _categoryApiService = null;
            private TagAPIService _tagApiService = null;
            private AssetAPIService _assetApiService = null;
            private LocatorAPIService _locatorApiService = null;
            private EventAPIService _eventApiService = null;
            private AeroScout.MobiView4.Api.Common.MobileViewServiceLocator serviceLocator;
            /// <summary>
            /// Format mask for a locator page link: {0} takes the host and {1} the value to search
            /// for.
            /// </summary>
            public const string MV_LOCATION_URL_MASK = @"http://{0}/asset-manager-web/pages/accessServlet?screenId=locator&searchValue={1}&hideTopMenu=true";
            /// <summary>
            /// Shared by NextMac and the asset overload of RegisterNewAsset, so each call to either
            /// moves the same counter on by one. It starts from the tick count at type load.
            /// </summary>
            protected static long Counter = DateTime.Now.Ticks; // Going to count in the low 3 byte segment.
            /// <summary>
            /// Fixed upper part of generated device ids; NextMac puts the counter's low 24 bits
            /// into the zeroed low six hex digits.
            /// </summary>
            protected static readonly long InitialMac = 0x111CCC000000;
            #endregion

            #region Properties
            /// <summary>
            /// Connection settings are read once, when the object is constructed. The properties
            /// below can override them before Connect is called.
            /// </summary>
            private string _host = GlobalSettingsCache.Get("MV", "Host", string.Empty);
            private int _port = GlobalSettingsCache.Get("MV", "Port", 80);
            private string _user = GlobalSettingsCache.Get("MV", "User", string.Empty);
            private string _password = GlobalSettingsCache.Get("MV", "Password", string.Empty);
            public bool IsConnected
        {
            get
            {
                // The locator is asked every time the property is read, so this reflects the live
                // link rather than whether Connect ran once.
                return (serviceLocator != null && serviceLocator.CheckConnectivity());
            }
        }

            private bool _isSecured = GlobalSettingsCache.Get("MV", "UseSecureConn", false);

            public string Host
            {
                get { return _host; }
                set { _host = value; }
            }
            public int Port
            {
                get { return _port; }
                set { _port = value; }
            }
            public string User
            {
                get { return _user; }
                set { _user = value; }
            }
            public string Password
            {
                get { return _password; }
                set { _password = value; }
            }
            public bool IsSecured
            {
                get { return _isSecured; }
                set { _isSecured = value; }
            }
            #endregion


            /// <summary>
            /// Page size for the bulk queries, with a floor of 1000. The default HistorySize of 100
            /// gives 1000; a setting of 5000 gives 5000. Each of those queries reads only page 1,
            /// so results beyond this many are not returned.
            /// </summary>
            private int FETCH_PAGE_SIZE = GlobalSettingsCache.Get("MV", "HistorySize", 100) > 1000 ? GlobalSettingsCache.Get("MV", "HistorySize", 100) : 1000;

            public bool Connect()
            {
                // Uses the stored settings, which come from GlobalSettingsCache unless the
                // properties were set.
                return Connect(_host, _port, _user, _password, _isSecured);
            }
            /// <summary>
            /// Either returns true or throws; any failure is rethrown as a plain Exception. The
            /// message names the Host and Port properties, not the host and port arguments passed
            /// here.
            /// </summary>
            public bool Connect(string host, int port, string user, string password, bool isSecured)
            {
                bool retVal = true;
                try
                {
                    // Each call replaces the locator and all service fields, so calling Connect
                    // again (as the query methods do) rebuilds every service.
                    serviceLocator = new AeroScout.MobiView4.Api.Common.MobileViewServiceLocator(host, port, user, password, isSecured);
                    if (serviceLocator == null)
                    {
                        throw new Exception(String.Format("Could not connect to MobileView server.\n Make sure you have access to {0}:{1}", Host, Port));
                    }
                    _systemApiService = serviceLocator.GetSystemAPIService();
                    _categoryApiService = serviceLocator.GetCategoryAPIService();
                    _tagApiService = serviceLocator.GetTagAPIService();
                    _assetApiService = serviceLocator.GetAssetAPIService();
                    _locatorApiService = serviceLocator.GetLocatorAPIService();
                    _areaApiService = serviceLocator.GetAreaAPIService();
                    _eventApiService = serviceLocator.GetEventAPIService();
                    // A round trip to the server. A bad host or bad credentials surface here as an
                    // exception instead of on the first real query.
                    _systemApiService.getMobileViewVersion();
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("Could not connect to MobileView server.\n Make sure you have access to {0}:{1}\n{2}", Host, Port, ex.Message));
                }
                return retVal;
            }

            /// <summary>
            /// Calls made through an IDisposable reference, including a using block, reach this
            /// method and not the public Dispose below. It releases five services and leaves the
            /// event and area services and the locator reference as they are.
            /// </summary>
            void IDisposable.Dispose()
            {
                if (_systemApiService != null) _systemApiService.Dispose();
                if (_categoryApiService != null) _categoryApiService.Dispose();
                if (_tagApiService != null) _tagApiService.Dispose();
                if (_assetApiService != null) _assetApiService.Dispose();
                if (_locatorApiService != null) _locatorApiService.Dispose();
            }

            #region Private Members
            /// <summary>
            /// Builds a 12-hex-digit device id. Example: if the low 24 bits of the counter are
            /// 0x00ABCD, the id is 0x111CCC000000 | 0x00ABCD, formatted as "111CCC00ABCD". Only the
            /// low 24 bits vary, so ids repeat after 16,777,216 calls.
            /// </summary>
            public static String NextMac()
            {
                long tmpMac = Counter++;
                tmpMac &= 0xFFFFFFL;
                long newMac = InitialMac | tmpMac;
                return string.Format("{0:X}", newMac);
            }
            #endregion

            /// <summary>
            /// Returns an active tag that has no asset attached yet. It scans the server's tags
            /// page by page and creates a new tag with a generated id if none is free. Needs a
            /// prior successful Connect, because it calls the tag service directly.
            /// </summary>
            public TagDTO GetAvailableTag()
            {
                TagCriteriaDTO tagCriteriaDto = new TagCriteriaDTO();
                TagDTO tag = null;
                // The criteria ask only for active tags with OK battery status and this fixed
                // device id value, sorted by networkId ascending, 10 per page.
                tagCriteriaDto.deviceId = "000CCC";
                tagCriteriaDto.tagType = TagTypeDTO.ACTIVE;
                tagCriteriaDto.batteryStatus = BatteryStatusDTO.OK;
                QueryDTO queryDto = new QueryDTO();
                queryDto.pageSize = 10;
                queryDto.pageNo = 1;
                OrderDTO orderDto = new OrderDTO();
                orderDto.ascending = true;
                orderDto.ignoreCase = true;
                orderDto.propertyName = "networkId";
                queryDto.orders = new OrderDTO[] { orderDto };
                PageDTO page;
                bool keepLooping = true;
                do
                {
                    TagQueryResultDTO tagQueryResultDto = _tagApiService.findTagsByCriteria(tagCriteriaDto, queryDto);
                    page = tagQueryResultDto.page;
                    TagDTO[] allTags = tagQueryResultDto.tags;
                    // Stops at the first tag on the page with no asset. An empty page leaves
                    // keepLooping true, so the next page is tried.
                    foreach (var t in allTags)
                    {
                        if (t.asset == null)
                        {
                            tag = t;
                            keepLooping = false;
                            break;
                        }
                    }
                    // Moves on to the next page only while pages remain. With noOfPages 3 the loop
                    // reads pages 1 to 3 and stops once pageNo becomes 4.
                    if (keepLooping)
                        keepLooping = ++queryDto.pageNo <= page.noOfPages;
                    else break;
                }
                while (keepLooping);
                long ttlResults = page.totalRssults;
                int noOfPages = page.noOfPages;

                // No free tag was found on any page, so a new active tag is created on the server
                // with a NextMac id. The server's copy is returned.
                if (tag == null)
                {
                    tag = new TagDTO();
                    tag.deviceId = NextMac();
                    tag.tagType = TagTypeDTO.ACTIVE;
                    tag = _tagApiService.createTag(tag);
                }
                return tag;
            }

            /// <summary>
            /// Returns false when the asset id is unknown, meaning null or id 0. The name changes
            /// only if newName is non-empty, but the serial number is always replaced, even with an
            /// empty string; RemoveSerialNumber relies on that to clear it.
            /// </summary>
            public bool UpdateAsset(long AssetId, string newSerialNumber, string newName)
            {
                AssetDTO foundAsset = _assetApiService.findPopulatedAssetById(AssetId);
                if (foundAsset == null || foundAsset.id == 0)
                    return false;
                if(!string.IsNullOrEmpty(newName))
                    foundAsset.name = newName;
                foundAsset.serialNo = newSerialNumber;
                foundAsset = _assetApiService.updateAsset(foundAsset);
                // Success means the server's returned copy carries the requested serial number.
                if (foundAsset.serialNo == newSerialNumber)
                    return true;
                return false;
            }

            /// <summary>
            /// Creates an asset for the tag, or updates the asset the tag already has. Returns
            /// false when the root category tree has no children, because nothing is created or
            /// updated in that case.
            /// </summary>
            public bool RegisterNewAsset(TagDTO tag, string serialNumber, string assetName)
            {
                AssetDTO createdAsset = null;
                AssetDTO newAsset = new AssetDTO();
                if (string.IsNullOrEmpty(assetName))
                    newAsset.name = "TAG " + tag.deviceId.Substring(8, 4);
                else
                    newAsset.name = assetName;
                // Takes the next value of the shared counter as the application id, which also
                // moves NextMac's sequence on.
                newAsset.applicationId = (Counter++).ToString();
                newAsset.activityStatus = ActivityStatusDTO.ACTIVE;
                newAsset.serialNo = serialNumber;
                CategoryDTO[] availableCategories = _categoryApiService.findRootCategoryTree().children;
                if (availableCategories.Length > 0)
                {
                    // The first child of the root category becomes both the primary category and
                    // the only category.
                    CategoryDTO category = availableCategories[0];
                    newAsset.primaryCategory = category;
                    newAsset.categories = new CategoryDTO[] { category };
                    newAsset.attachedTags = new TagDTO[] { tag };
                    // When the tag already belongs to an asset, newAsset is not sent. The existing
                    // asset is loaded and updated only when a non-empty serial number differs from
                    // the stored one, and then its name also changes if assetName is non-empty.
                    if (tag.asset != null)
                    {
                        createdAsset = _assetApiService.findPopulatedAssetById(tag.asset.id);
                        if (!string.IsNullOrEmpty(serialNumber) && createdAsset.serialNo != serialNumber)
                        {
                            createdAsset.serialNo = serialNumber;
                            if(!string.IsNullOrEmpty(assetName))
                                createdAsset.name = assetName;
                            _assetApiService.updateAsset(createdAsset);
                        }
                    }
                    else
                    {
                        createdAsset = _assetApiService.createAsset(newAsset);
                    }
                    long id = createdAsset.id;
                }
                return (createdAsset != null && createdAsset.id != 0);
            }


            /// <summary>
            /// Looks up assets by trimmed name, on page 1 of 10 sorted by name. Returns null
            /// instead of an empty array when nothing matches. assetName must not be null, because
            /// Trim is called on it.
            /// </summary>
            public AssetDTO[] RetrieveNewAsset( string assetName)
            {
                AssetDTO[] createdAssets = null;
                 AssetEntitiesLayout assetLayout = new AssetEntitiesLayout();
                 AssetSearchCriteriaDTO searchCriteriaDto = new AssetSearchCriteriaDTO();
                 searchCriteriaDto.name = assetName.Trim();

                QueryDTO queryDto = new QueryDTO();
                queryDto.pageSize = 10;
                queryDto.pageNo = 1;
                OrderDTO orderDto = new OrderDTO();
                orderDto.propertyName = "name";
                queryDto.orders = new OrderDTO[] { orderDto };
                orderDto.ignoreCase = true;
                AssetQueryResultDTO assetQueryResult = _assetApiService.findAssetsBySearchCriteria(searchCriteriaDto, assetLayout, queryDto);
                if (assetQueryResult.assets.Length > 0)
                {
                    createdAssets = assetQueryResult.assets;
                }

                return createdAssets;
            }

            /// <summary>
            /// Returns null when the locator service is missing or the asset has no current
            /// location. A location without a map is returned as is.
            /// </summary>
            public LocationDTO GetAssetCurrentLocation(long assetId)
            {
                LocationDTO foundLocation = null;
                // Reconnects first when the link is down. Connect throws on failure, so a broken
                // connection shows up here as an exception.
                if (!IsConnected)
                    Connect();
                if (_locatorApiService != null)
                {
                    foundLocation = _locatorApiService.findAssetCurrentLocation(assetId);
                    if (foundLocation == null || foundLocation.map == null)
                        return foundLocation;
                    var mapName = foundLocation.map.name;
                }

                return foundLocation;
            }

            public TagDTO RegisterTag(TagDTO tag)
            {
                return _tagApiService.createTag(tag);
            }

            public TagDTO FindTag(string TagDeviceId)
            {
                // The tag is looked up by network id, and the id passed in is used as that network
                // id.
                return _tagApiService.findPopulatedTagByNetworkId(TagDeviceId);
            }

            public AssetDTO FindAssetByTag(string TagDeviceId)
            {
                return _assetApiService.findPopulatedAssetByTagNetworkId(TagDeviceId);
            }

            /// <summary>
            /// Clears the serial number only when the tag exists and its asset currently holds
            /// exactly this serial number. Otherwise it returns false and changes nothing.
            /// </summary>
            public bool RemoveSerialNumber(string TagID, string SerialNumber)
            {
                bool retVal = false;
                TagDTO foundTag = FindTag(TagID);
                if (foundTag == null || foundTag.id == 0)
                    return retVal;
                if (foundTag.asset != null && foundTag.asset.serialNo == SerialNumber)
                {
                    // Empty strings clear the serial number but keep the name, because UpdateAsset
                    // skips an empty name.
                    retVal = UpdateAsset(foundTag.asset.id, string.Empty, string.Empty);
                }
                return retVal;
            }

            /// <summary>
            /// Finds or creates the tag, then creates an asset when the tag has none, or updates
            /// the attached asset's serial number and name when it has one.
            /// </summary>
            public bool RegisterNewAsset(string TagID, string SerialNumber, string AssetName)
            {
                bool retval = false;
                TagDTO createdTag = RegisterTag(TagID);
                if (createdTag != null && createdTag.asset == null)
                    retval = RegisterNewAsset(createdTag, SerialNumber, AssetName);
                else
                    retval = UpdateAsset(createdTag.asset.id, SerialNumber, AssetName);
                return retval;
            }

            /// <summary>
            /// Find-or-create: a tag that is missing or has id 0 is created on the server as an
            /// active tag with the given device id.
            /// </summary>
            public TagDTO RegisterTag(string TagId)
            {
                TagDTO tag = FindTag(TagId);
                if (tag == null || tag.id == 0)
                {
                    tag = new TagDTO();
                    tag.deviceId = TagId;
                    tag.tagType = TagTypeDTO.ACTIVE;
                    tag = _tagApiService.createTag(tag);
                }
                return tag;
            }

            public IEnumerable<AssetLocation> GetAllAssets()
            {
                // An empty serial number means no serial filter, so every asset on the first page
                // is returned.
                return GetAssetsBySerialNumber(string.Empty);
            }

            /// <summary>
            /// Returns null when no asset matches. The result is a deferred query: each enumeration
            /// calls the locator service once per asset to read its current location, so a caller
            /// that enumerates twice makes those calls twice.
            /// </summary>
            public IEnumerable<AssetLocation> GetAssetsBySerialNumber(string SerialNumber)
            {
                // Resets the shared result field so that an empty search returns null rather than
                // the previous call's result.
                _listAssetLocation = null;
                if (!IsConnected)
                {
                    // Connect throws rather than returning false, so this early return is reached
                    // only if it returns normally.
                    if (!Connect())
                        return null;
                }

                AssetSearchCriteriaDTO searchCriteriaDto = new AssetSearchCriteriaDTO();
                if (!string.IsNullOrEmpty(SerialNumber))
                    searchCriteriaDto.serialNo = SerialNumber;

                AssetEntitiesLayout assetLayout = new AssetEntitiesLayout();
                assetLayout.fetchTags = true;
                QueryDTO queryDto = new QueryDTO();
                queryDto.pageSize = FETCH_PAGE_SIZE;
                queryDto.pageNo = 1;
                OrderDTO orderDto = new OrderDTO();
                orderDto.propertyName = "name";
                orderDto.ignoreCase = true;
                orderDto.ascending = true;
                queryDto.orders = new OrderDTO[] { orderDto };
                // Only the first FETCH_PAGE_SIZE assets, sorted by name ignoring case, are read.
                AssetQueryResultDTO assetQueryResult = _assetApiService.findAssetsBySearchCriteria(searchCriteriaDto, assetLayout, queryDto);
                if (assetQueryResult.assets.Length > 0)
                {
                    // The server filter is followed by an exact, case-insensitive serial
                    // comparison, so only assets whose serial equals the one asked for remain.
                    if (!string.IsNullOrEmpty(SerialNumber))
                        _listAssetLocation = from q in assetQueryResult.assets where q.serialNo.Equals(SerialNumber, StringComparison.InvariantCultureIgnoreCase) select new AssetLocation() { AssetID = q.id, AssetName = q.name, SerialNumber = q.serialNo, LOCATION = _locatorApiService.findAssetCurrentLocation(q.id), Tags = q.attachedTags };
                    else
                        _listAssetLocation = from q in assetQueryResult.assets select new AssetLocation() { AssetID = q.id, AssetName = q.name, SerialNumber = q.serialNo, LOCATION = _locatorApiService.findAssetCurrentLocation(q.id), Tags = q.attachedTags };
                }

                return _listAssetLocation;
            }

            public IEnumerable<AssetLocation> GetAllbyLocation()
            {
                return GetAssetLocationsByTag(string.Empty);
            }
            /// <summary>
            /// Reads current locations straight from the locator service, filtered by tag device id
            /// when one is given, sorted by serialNo, first page only. Returns null when no
            /// location comes back.
            /// </summary>
            public IEnumerable<AssetLocation> GetAssetLocationsByTag(string TagId)
            {
                _listAssetLocation = null;
                if (!IsConnected)
                {
                    if (!Connect())
                        return null;
                }

                AssetSearchCriteriaDTO searchCriteriaDto = new AssetSearchCriteriaDTO();
                if (!string.IsNullOrEmpty(TagId))
                    searchCriteriaDto.tagDeviceId = TagId;

                AssetEntitiesLayout assetLayout = new AssetEntitiesLayout();
                assetLayout.fetchTags = true;

                QueryDTO queryDto = new QueryDTO();
                queryDto.pageSize = FETCH_PAGE_SIZE;
                queryDto.pageNo = 1;
                OrderDTO orderDto = new OrderDTO();
                orderDto.propertyName = "serialNo";
                orderDto.ascending = true;
                queryDto.orders = new OrderDTO[] { orderDto };
            
                LocatorQueryResultDTO locationsQueryResult = _locatorApiService.findAssetsCurrentLocationBySearchCriteria(searchCriteriaDto, assetLayout, queryDto);
                if (locationsQueryResult.locations.Length > 0)
                {
                    // Null entries are skipped; every other location must carry its asset, whose
                    // id, name and serial are copied. Tags are not set on these results.
                    _listAssetLocation = from q in locationsQueryResult.locations where q != null select new AssetLocation() { AssetID = q.asset.id, AssetName = q.asset.name, SerialNumber = q.asset.serialNo, LOCATION = q };
                }
                return _listAssetLocation;
            }
            public IEnumerable<AssetLocationHistory> GetAssetHistory(object AssetDTO) { return GetAssetHistory(AssetDTO, null, null); }
            /// <summary>
            /// Accepts any object and returns null unless it is an AssetDTO; otherwise it delegates
            /// by asset id.
            /// </summary>
            public IEnumerable<AssetLocationHistory> GetAssetHistory(object assetDto, DateTime? startTime, DateTime? endTime)
            {
                AssetDTO foundAsset = assetDto as AssetDTO;
                if (foundAsset == null)
                    return null;
                return GetAssetLocationHistory(foundAsset.id, startTime, endTime);
            }
            public IEnumerable<AssetLocationHistory> GetAssetLocationHistory(AssetLocation AssetLocation) { return GetAssetLocationHistory(AssetLocation.AssetID, null, null); }
            public IEnumerable<AssetLocationHistory> GetAssetLocationHistory(AssetLocation AssetLocation, DateTime? startTime, DateTime? endTime) { return GetAssetLocationHistory(AssetLocation.AssetID, startTime, endTime); }
            public IEnumerable<AssetLocationHistory> GetAssetLocationHistory(long AssetId) { return GetAssetLocationHistory(AssetId, null, null); }
            /// <summary>
            /// A missing start time means DateTime.MinValue and a missing end time means the
            /// current time from DateTimeHelper, so the plain overloads fetch the asset's whole
            /// history. Returns null when the service returns no array.
            /// </summary>
            public IEnumerable<AssetLocationHistory> GetAssetLocationHistory(long AssetId, DateTime? startTime, DateTime? endTime)
            {
                if (_locatorApiService == null || !IsConnected)
                {
                    if (!Connect())
                        return null;
                }
                LocationDTO[] locations = null;
                IEnumerable<AssetLocationHistory> allLocations = null;
                if (!startTime.HasValue)
                    startTime = DateTime.MinValue;
                if (!endTime.HasValue)
                    endTime = Csla.WORMapper.Util.DateTimeHelper.Now;
                locations = _locatorApiService.findAssetsHistoryLocation(startTime, endTime, AssetId);

                if (locations != null)
                {
                    // Each history row copies the location fields one to one; TagDeviceId is an
                    // empty string when the location has no tag.
                    allLocations = from q in locations select new AssetLocationHistory() { Id = q.id, Location = q.formattedLocationPath, LocationDate = q.dateCreated, Humidity = q.humidity, MessageExciterId = q.messageExciterId, MessageNumber = q.messageNumber, TagDeviceId = (q.tagDTO == null) ? string.Empty : q.tagDTO.deviceId, Tampered = q.tampered, Telemetry = q.telemetry, TemperatureCelsius = q.tempCelsius, TemperatureFahrenheit = q.tempFahrenheit, TemperatureKelvin = q.tempKelvin };
                }

                return allLocations;
            }
            public IEnumerable<AssetEventHistory> GetAssetEventHistory(object assetDto, DateTime? FromDate, long? AreaId, EventStatusDTO? EventStatus, string EventTypeName)
            {
                AssetDTO foundAsset = assetDto as AssetDTO;
                if (foundAsset == null)
                    return null;
                return GetAssetEventHistory(foundAsset.id, FromDate, AreaId, EventStatus, EventTypeName);
            }
            /// <summary>
            /// AssetId 0 returns events for all assets. Any other value keeps only that asset's
            /// events. Returns null when the service returns nothing or an empty array.
            /// </summary>
            public IEnumerable<AssetEventHistory> GetAssetEventHistory(long AssetId, DateTime? FromDate, long? AreaId, EventStatusDTO? EventStatus, string EventTypeName)
            {
                if (_eventApiService == null || !IsConnected)
                {
                    if (!Connect())
                        return null;
                }
                IEnumerable<AssetEventHistory> allEvents = null;
                IEnumerable<EventDTO> allQueriedEvents = null;
                EventSearchCriteriaDTO eventSearchCriteria = new EventSearchCriteriaDTO();
                eventSearchCriteria.areaId = AreaId;
                eventSearchCriteria.eventStatus = EventStatus;
                eventSearchCriteria.eventTypeName = EventTypeName;
                // A null FromDate leaves the criteria's fromDate at its default.
                if (FromDate != null)
                    eventSearchCriteria.fromDate = FromDate.Value;
                OrderDTO orderDto = new OrderDTO();
                orderDto.propertyName = "dateCreated";
                // Newest events first. Only the first FETCH_PAGE_SIZE events are read, so older
                // events fall outside the result.
                orderDto.ascending = false;

                QueryDTO queryDto = new QueryDTO();
                queryDto.orders = new OrderDTO[] { orderDto };
                queryDto.pageSize = FETCH_PAGE_SIZE;
                queryDto.pageNo = 1;
                EventEntitiesLayout eventLayout = new EventEntitiesLayout();
                eventLayout.fetchAsset = true;
                eventLayout.fetchEventSpec = true;
                eventLayout.fetchMap = true;
                eventLayout.fetchZones = true;
                EventQueryResultDTO eventQueryResult = _eventApiService.findEventsBySearchCriteria(eventSearchCriteria, queryDto, eventLayout);
                if (eventQueryResult != null && eventQueryResult.events.Length > 0)
                {
                    // The asset filter is applied here, after the page is fetched, because the
                    // search criteria carry no asset id; an asset whose events are not on that
                    // page gets an empty result.
                    if (AssetId != 0)
                        allQueriedEvents = eventQueryResult.events.Where(q => q.asset.id == AssetId);
                    else
                        allQueriedEvents = eventQueryResult.events;
                    // Asset, event spec, map and zones are read from each event. The layout above
                    // asks the server to include them.
                    allEvents = from q in allQueriedEvents select new AssetEventHistory() { AssetID = q.asset.id, AssetName = q.asset.name, SerialNumber = q.asset.serialNo, EventDate = q.dateCreated, EventType = q.eventSpec.eventType.name, EventName = q.eventSpec.name, TempCelsius = q.tempCelsius, Humidity = q.humidity, Telemetry = q.telemetry, Zones = q.zones, Map = q.map };
                }

                return allEvents;
	        }

            public ArrayList GetAllMaps()
            {
                ArrayList retval = new ArrayList();
                // The maps array from the area service is copied into a new ArrayList.
                retval = new ArrayList(_areaApiService.findAllMaps());
                return retval;
            }
            public Image GetMap(long MapId) { return GetMap(MapId, true); }
            /// <summary>
            /// Reloads from the server when the id changes or ForceReload is true; the one-argument
            /// overload always forces a reload. The same cached _mapImage instance is returned to
            /// every caller.
            /// </summary>
            public Image GetMap(long MapId, bool ForceReload)
            {
                Bitmap dummyImage = new Bitmap(1, 1);
                if (MapId != _lastMapId || ForceReload)
                {
                    //Update Static Image.
                    _lastMapId = MapId;
                    MapDTO foundMap = null;
                    if (!IsConnected)
                        Connect();
                    // If the area service is still null after the connect attempt, _mapImage keeps
                    // its previous contents, even though _lastMapId already names the new map.
                    if (_areaApiService != null)
                    {
                        foundMap = _areaApiService.findPopulatedMapById(MapId, true);
                        MemoryStream ms = new MemoryStream(foundMap.image);
                        dummyImage = new Bitmap(ms);
                        // The stream-based bitmap is copied into a new Bitmap, so the copy no
                        // longer needs the stream, which is closed right after.
                        _mapImage = new Bitmap(dummyImage);
                        ms.Close();
                    }
                }
                else
                {
                    dummyImage = new Bitmap(_mapImage);
                }
                return _mapImage;
            }
            
            /// <summary>
            /// Shared by GetAssetsBySerialNumber and GetAssetLocationsByTag; each call resets and
            /// overwrites it.
            /// </summary>
            private IEnumerable<AssetLocation> _listAssetLocation = null;

            /// <summary>
            /// Checks the local data records in a fixed order (Crib, EMPLOYEE, STATION, ItemSerial,
            /// Asset) for one whose UDFMVTagId equals the tag id. It returns "Kind:key" for the
            /// first match, for example "Employee:42", and null when nothing matches or the id is
            /// empty.
            /// </summary>
            public string IsTagAssociated(string TagDeviceId)
            {
                if (string.IsNullOrEmpty(TagDeviceId))
                    return null;
                Crib cCrib = ValviVik.PrireZa.Data.Crib.GetFirst("UDFMVTagId={0}", string.Empty, TagDeviceId);
                if (cCrib != null)
                    return string.Format("{0}:{1}", "Crib", cCrib.CribMember.ToString());
                EMPLOYEE cEmployee = EMPLOYEE.GetFirst("UDFMVTagId={0}", "Id", TagDeviceId);
                if (cEmployee != null)
                    return string.Format("{0}:{1}", "Employee", cEmployee.Id.ToString());
                STATION cStation = STATION.GetFirst("UDFMVTagId={0}", "CribBin", TagDeviceId);
                if (cStation != null)
                    return string.Format("{0}:{1}", "Crib/Bin", cStation.CribBin.ToString());
                ItemSerial cItemSerial = ValviVik.PrireZa.Data.ItemSerial.GetFirst("UDFMVTagId={0}", "SerialID", TagDeviceId);
                if (cItemSerial != null)
                    return string.Format("{0}:{1}", "Serial ID", cItemSerial.SerialID.ToString());
                Asset cAsset = ValviVik.PrireZa.Data.Asset.GetFirst("UDFMVTagId={0}", "AssetNo", TagDeviceId);
                if (cAsset != null)
                    return string.Format("{0}:{1}", "Asset", cAsset.AssetNo.ToString());
                return null;
            }

            /// <summary>
            /// Releases all seven services and drops the locator, so IsConnected is false
            /// afterwards. The service fields keep their disposed instances until Connect replaces
            /// them.
            /// </summary>
            public void Dispose()
            {
                if (_eventApiService != null) _eventApiService.Dispose();
                if (_areaApiService != null) _areaApiService.Dispose();
                if (_systemApiService != null) _systemApiService.Dispose();
                if (_categoryApiService != null) _categoryApiService.Dispose();
                if (_tagApiService != null) _tagApiService.Dispose();
                if (_assetApiService != null) _assetApiService.Dispose();
                if (_locatorApiService != null) _locatorApiService.Dispose();

                serviceLocator = null;
            }
        }
}
