/*
 * Defines the data-contract shapes the controllers send and receive, and maps most of them to and
 * from the data layer's entities. Each mapping class pairs two methods. ConvertTo writes onto an
 * entity passed by ref, creating it when null and setting its identity only then. ConvertFrom
 * copies an entity into the model and returns the model itself, so creation and filling fit in one
 * expression. ItemCard nests the Controllers namespace's Station for its bins, and CribCard
 * carries UDFInfo and PermissionInfo values. CribCard, UDFInfo, UDFRecord, DependentItem,
 * GlobalOptions, AzureConfig and StationAprroxQtyDto have no ConvertTo, so nothing here writes
 * them to an entity.
 */
namespace CMRestAPI.Models
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using CMRestBase.Models;
    using CMRestAPI.Controllers;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;

    /// <summary>A bin's sensor capacity and estimated quantity sent by a vending machine.</summary>
    public class StationAprroxQtyDto
    {
        public string cribbin { get; set; }
        /// <summary>
        /// Both counts are nullable, so a machine can send a bin with either value left out.
        /// </summary>
        public int? sensorcapacity { get; set; }
        public int? estbinquantity { get; set; }
    }

    //------------------------------------------------------------------
    // Crib: the crib record, and the card the crib list shows (with its counts).
    [DataContract]
    public class Crib : ICMMapping<Crib, ValviVik.PrireZa.Data.Crib>
    {
        [DataMember] public int cribmember { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string cribarea { get; set; }
        [DataMember] public int? cribtype { get; set; }
        [DataMember] public int? primarycrib { get; set; }
        [DataMember] public int? devicecrib { get; set; }
        [DataMember] public string siteid { get; set; }
        [DataMember] public string comments { get; set; }

        /// <summary>
        /// cribmember is copied only when a new entity is created, so an update never changes an
        /// existing crib's number. The explicit cast to short wraps values above 32767 in an
        /// unchecked context, for example 40000 becomes -25536, so cribmember must fit a short.
        /// </summary>
        public void ConvertTo(ref ValviVik.PrireZa.Data.Crib obj)
        {
            if (obj == null)
            {
                obj = ValviVik.PrireZa.Data.Crib.Create();
                obj.CribMember = (short)cribmember;
            }
            // Every other field is copied as is, nulls included, so a model that leaves a field
            // out sets that field to null on the entity.
            obj.Name = name;
            obj.CribArea = cribarea;
            obj.CribType = cribtype;
            obj.PrimaryCrib = primarycrib;
            obj.DeviceCrib = devicecrib;
            obj.SiteID = siteid;
            obj.Comments = comments;
        }

        /// <summary>
        /// obj is dereferenced at once, so it must not be null. Returning this lets new
        /// Crib().ConvertFrom(entity) build and fill the model in a single expression.
        /// </summary>
        public Crib ConvertFrom(ValviVik.PrireZa.Data.Crib obj)
        {
            cribmember = obj.CribMember;
            name = obj.Name;
            cribarea = obj.CribArea;
            cribtype = obj.CribType;
            primarycrib = obj.PrimaryCrib;
            devicecrib = obj.DeviceCrib;
            siteid = obj.SiteID;
            comments = obj.Comments;
            return this;
        }
    }

    /// <summary>
    /// This class has no mapping methods, so whatever builds it sets each field, including the
    /// counts, the primary crib's name, the UDF settings and the permissions.
    /// </summary>
    [DataContract]
    public class CribCard
    {
        [DataMember] public int cribmember { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string cribarea { get; set; }
        /// <summary>
        /// cribtype is a non-nullable short here, unlike Crib's int?, so a crib whose type is unset
        /// reads as 0 on the card.
        /// </summary>
        [DataMember] public short cribtype { get; set; }
        [DataMember] public int? primarycrib { get; set; }
        [DataMember] public string primarycribname { get; set; }
        [DataMember] public string siteid { get; set; }
        [DataMember] public string comments { get; set; }
        [DataMember] public int binscount { get; set; }
        [DataMember] public int openorders { get; set; }
        [DataMember] public int countsdue { get; set; }
        [DataMember] public List<UDFInfo> udfinfos { get; set; }
        [DataMember] public PermissionInfo permissions { get; set; }
    }

    //------------------------------------------------------------------
    // Employees: the full record and the short one of lists (with what the employee may do).
    //------------------------------------------------------------------
    // Items as cards (with their bins).
    [DataContract]
    public class ItemCard : ICMMapping<ItemCard, INVENTRY>
    {
        [DataMember] public string itemnumber { get; set; }
        [DataMember] public string description1 { get; set; }
        [DataMember] public string description2 { get; set; }
        [DataMember] public short? itemtype { get; set; }
        [DataMember] public bool isserialized { get; set; }
        [DataMember] public bool isreturnable { get; set; }
        [DataMember] public string upccode { get; set; }
        [DataMember] public List<CMRestAPI.Controllers.Station> bins { get; set; }

        /// <summary>
        /// itemnumber is set only on a new INVENTRY, so an existing item keeps its number.
        /// isserialized, isreturnable and bins are only read from the entity and are never written
        /// back.
        /// </summary>
        public void ConvertTo(ref INVENTRY obj)
        {
            if (obj == null)
            {
                obj = INVENTRY.Create();
                obj.ItemNumber = itemnumber;
            }
            obj.Description1 = description1;
            obj.Description2 = description2;
            obj.ItemType = itemtype;
            obj.UPCCode = upccode;
        }

        public ItemCard ConvertFrom(INVENTRY obj)
        {
            itemnumber = obj.ItemNumber;
            description1 = obj.Description1;
            description2 = obj.Description2;
            itemtype = obj.ItemType;
            isserialized = obj.IsSerialized;
            isreturnable = obj.IsReturnable;
            upccode = obj.UPCCode;
            // A fresh list is built on each call from every STATION in BinCollection, so an item
            // with no bins yields an empty list rather than null.
            bins = new List<CMRestAPI.Controllers.Station>();
            foreach (STATION s in obj.BinCollection)
            {
                // Each bin goes through the Controllers namespace's Station.ConvertFrom, so it
                // carries that mapping's derived flags such as istracklotnumber and isgaugeitem.
                bins.Add(new CMRestAPI.Controllers.Station().ConvertFrom(s));
            }
            return this;
        }
    }

    //------------------------------------------------------------------
    // What is checked out.
    [DataContract]
    public class Checkout : ICMMapping<Checkout, CHECKOUT>
    {
        [DataMember] public int id { get; set; }
        [DataMember] public string employee { get; set; }
        [DataMember] public string employeename { get; set; }
        [DataMember] public string item { get; set; }
        [DataMember] public string description1 { get; set; }
        [DataMember] public string cribbin { get; set; }
        [DataMember] public string serialid { get; set; }
        [DataMember] public int? lotno { get; set; }
        [DataMember] public int? quantity { get; set; }
        [DataMember] public decimal? cost { get; set; }
        [DataMember] public DateTime? dateissued { get; set; }
        [DataMember] public DateTime? datedue { get; set; }

        /// <summary>
        /// id, employeename and description1 are filled only by ConvertFrom. This method leaves
        /// them off the entity, so the model cannot change them.
        /// </summary>
        public void ConvertTo(ref CHECKOUT obj)
        {
            if (obj == null)
            {
                obj = CHECKOUT.Create();
            }
            obj.Employee = employee;
            obj.Item = item;
            obj.CribBin = cribbin;
            obj.SerialID = serialid;
            obj.LotNo = lotno;
            obj.Quantity = quantity;
            obj.Cost = cost;
            obj.DateIssued = dateissued;
            obj.DATEDUE = datedue;
        }

        public Checkout ConvertFrom(CHECKOUT obj)
        {
            id = obj.Id;
            employee = obj.Employee;
            employeename = obj.EmployeeName;
            item = obj.Item;
            description1 = obj.Description1;
            cribbin = obj.CribBin;
            serialid = obj.SerialID;
            lotno = obj.LotNo;
            quantity = obj.Quantity;
            cost = obj.Cost;
            dateissued = obj.DateIssued;
            datedue = obj.DATEDUE;
            return this;
        }
    }

}

// These models sit in the controllers' own namespace (which CMRestAPI.Models' files import): the
// data layer holds static classes ValviVik.PrireZa.Data.Station and ValviVik.PrireZa.Data.Employee
// (property and value names), and the controllers import both CMRestAPI.Models and
// ValviVik.PrireZa.Data, so only a type of their own namespace is named without ambiguity; and
// the options and UDF controllers, which name the data layer's Crib, need no CMRestAPI.Models.
namespace CMRestAPI.Controllers
{
    using System;
    using System.Runtime.Serialization;
    using ValviVik.PrireZa.Data.Util;
    using CMRestBase.Models;
    using ValviVik.PrireZa.Data;

    //------------------------------------------------------------------
    // Crib bin (STATION) as the devices see it.
    [DataContract]
    public class Station : ICMMapping<Station, STATION>
    {
        [DataMember] public string cribbin { get; set; }
        [DataMember] public int crib { get; set; }
        [DataMember] public string bin { get; set; }
        [DataMember] public string item { get; set; }
        [DataMember] public string description1 { get; set; }
        [DataMember] public string description2 { get; set; }
        [DataMember] public int? binquantity { get; set; }
        [DataMember] public int? quantity { get; set; }
        [DataMember] public short? itemtype { get; set; }
        [DataMember] public byte? bintype { get; set; }
        [DataMember] public string comments { get; set; }
        [DataMember] public DateTime? datelastcount { get; set; }
        [DataMember] public DateTime? datedue { get; set; }
        [DataMember] public bool isreturnable { get; set; }
        [DataMember] public bool isserialized { get; set; }
        [DataMember] public bool istracklotnumber { get; set; }
        [DataMember] public bool isgaugeitem { get; set; }
        [DataMember] public int effectivedefaultqty { get; set; }
        [DataMember] public int? sensorcapacity { get; set; }
        [DataMember] public int? approximatequantity { get; set; }
        [DataMember] public string siteid { get; set; }

        /// <summary>
        /// Copies the bin onto the entity; a new bin takes its key from crib and bin
        /// ("crib-bin") when no cribbin is given.
        /// </summary>
        public void ConvertTo(ref STATION obj)
        {
            if (obj == null)
            {
                obj = STATION.Create();
                // When cribbin is empty, the key is formatted from crib and bin: crib 3 with bin
                // "A1" gives "3-A1". A cribbin that is given is used unchanged.
                obj.CribBin = string.IsNullOrEmpty(cribbin) ? string.Format("{0}-{1}", crib, bin) : cribbin;
            }
            // The cast to short wraps crib numbers above 32767, so crib must fit a short. Unlike
            // the key, crib is rewritten on existing bins as well.
            obj.Crib = (short)crib;
            // With no bin given, Bin is taken from the entity's CribBin through STATION.BinOf, so
            // a model that carries only cribbin still fills Bin.
            obj.Bin = string.IsNullOrEmpty(bin) ? STATION.BinOf(obj.CribBin) : bin;
            obj.Item = item;
            obj.BinQuantity = binquantity;
            // Quantity falls back to binquantity when the model leaves it null: quantity null with
            // binquantity 12 stores 12 in both fields.
            obj.Quantity = quantity ?? binquantity;
            obj.BinType = bintype;
            obj.Comments = comments;
            obj.SensorCapacity = sensorcapacity;
            obj.ApproximateQuantity = approximatequantity;
        }

        /// <summary>
        /// datedue and siteid are never set here, so a mapped bin keeps them null. isgaugeitem and
        /// istracklotnumber are derived rather than copied.
        /// </summary>
        public Station ConvertFrom(STATION obj)
        {
            cribbin = obj.CribBin;
            crib = obj.Crib;
            bin = obj.Bin;
            item = obj.Item;
            description1 = obj.Description1;
            description2 = obj.Description2;
            binquantity = obj.BinQuantity;
            quantity = obj.Quantity;
            itemtype = obj.ItemType;
            bintype = obj.BinType;
            comments = obj.Comments;
            datelastcount = obj.DateLastCount;
            isreturnable = obj.IsReturnable;
            isserialized = obj.IsSerialized;
            effectivedefaultqty = obj.EffectiveDefaultQty;
            sensorcapacity = obj.SensorCapacity;
            approximatequantity = obj.ApproximateQuantity;
            INVENTRY inv = obj.InventoryItem;
            // A bin with no InventoryItem reports false here instead of failing.
            istracklotnumber = inv != null && inv.TrackLotNumber;
            // A null ItemType is read as 0 before it is compared with ItemTypes.Gauge.
            isgaugeitem = obj.ItemType.GetValueOrDefault() == (short)ItemTypes.Gauge;
            return this;
        }
    }

    [DataContract]
    public class Employee : ICMMapping<Employee, EMPLOYEE>
    {
        [DataMember] public string id { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string firstname { get; set; }
        [DataMember] public string lastname { get; set; }
        [DataMember] public string badgenumber { get; set; }
        [DataMember] public string employeelocalid { get; set; }
        [DataMember] public string siteid { get; set; }
        [DataMember] public byte? accesslevel { get; set; }
        [DataMember] public string supervisor { get; set; }
        [DataMember] public bool inactive { get; set; }

        /// <summary>
        /// id is set only on a new entity, and only when it is non-empty; otherwise the entity
        /// keeps whatever EMPLOYEE.Create gave it. name, accesslevel and inactive are read-only and
        /// are never written back.
        /// </summary>
        public void ConvertTo(ref EMPLOYEE obj)
        {
            if (obj == null)
            {
                obj = EMPLOYEE.Create();
                if (!string.IsNullOrEmpty(id))
                {
                    obj.Id = id;
                }
            }
            obj.FirstName = firstname;
            obj.LastName = lastname;
            obj.BadgeNumber = badgenumber;
            obj.EmployeeLocalID = employeelocalid;
            obj.EmployeeSiteID = siteid;
            obj.Supervisor = supervisor;
        }

        public Employee ConvertFrom(EMPLOYEE obj)
        {
            id = obj.Id;
            name = obj.Name;
            firstname = obj.FirstName;
            lastname = obj.LastName;
            badgenumber = obj.BadgeNumber;
            employeelocalid = obj.EmployeeLocalID;
            siteid = obj.EmployeeSiteID;
            accesslevel = obj.EmployeeAccessLevel;
            supervisor = obj.Supervisor;
            // EmployeeInactive is numeric: only 1 marks the employee inactive, while null, 0 or
            // any other value reads as active.
            inactive = obj.EmployeeInactive.GetValueOrDefault() == 1;
            return this;
        }
    }
    [DataContract]
    public class SimpleEmployee : ICMMapping<SimpleEmployee, EMPLOYEE>
    {
        /// <summary>
        /// permissionlist starts as an empty PermissionInfo rather than null. ConvertFrom never
        /// sets it, so a mapped employee carries that default until a caller fills it in.
        /// </summary>
        public SimpleEmployee()
        {
            permissionlist = new PermissionInfo();
        }

        [DataMember] public string id { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string badgenumber { get; set; }
        [DataMember] public string employeelocalid { get; set; }
        [DataMember] public string siteid { get; set; }
        [DataMember] public PermissionInfo permissionlist { get; set; }

        /// <summary>
        /// Only the badge number, local id and site id are written back. name comes only from the
        /// entity.
        /// </summary>
        public void ConvertTo(ref EMPLOYEE obj)
        {
            if (obj == null)
            {
                obj = EMPLOYEE.Create();
                if (!string.IsNullOrEmpty(id))
                {
                    obj.Id = id;
                }
            }
            obj.BadgeNumber = badgenumber;
            obj.EmployeeLocalID = employeelocalid;
            obj.EmployeeSiteID = siteid;
        }

        public SimpleEmployee ConvertFrom(EMPLOYEE obj)
        {
            id = obj.Id;
            name = obj.Name;
            badgenumber = obj.BadgeNumber;
            employeelocalid = obj.EmployeeLocalID;
            siteid = obj.EmployeeSiteID;
            return this;
        }
    }

    //------------------------------------------------------------------
    // User-defined fields (user tables 1..6).
    [DataContract]
    public class UDFInfo
    {
        [DataMember] public int tablenumber { get; set; }
        [DataMember] public string table { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string menuitemtext { get; set; }
        [DataMember] public bool isused { get; set; }
        [DataMember] public bool istableentry { get; set; }
        [DataMember] public bool isemployeetable { get; set; }
        [DataMember] public bool isdependentitem { get; set; }
        [DataMember] public int getfromidtype { get; set; }
        [DataMember] public string barcodecharacter { get; set; }

        /// <summary>
        /// This mapping is one-way: no ConvertTo exists, so these settings are never written back.
        /// isused comes from calling IsUsed(), not from a stored field.
        /// </summary>
        public UDFInfo ConvertFrom(UserTableInfo obj)
        {
            tablenumber = obj.TableNumber;
            table = obj.Table;
            name = obj.Name;
            menuitemtext = obj.MenuItemText;
            isused = obj.IsUsed();
            istableentry = obj.IsTableEntry;
            isemployeetable = obj.IsEmployeeTable;
            isdependentitem = obj.IsDependentItem;
            getfromidtype = obj.GetFromIDType;
            // A '\0' barcode character means there is none and is sent as null. Any other
            // character becomes a one-character string, so '#' becomes "#".
            barcodecharacter = obj.BarCodeCharacter == '\0' ? null : obj.BarCodeCharacter.ToString();
            return this;
        }
    }

    /// <summary>One row of a user table (User1..User6) with its red-flag limits and totals.</summary>
    [DataContract]
    public class UDFRecord
    {
        [DataMember] public string id { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string userlocalid { get; set; }
        [DataMember] public string siteid { get; set; }
        [DataMember] public string comments { get; set; }
        [DataMember] public decimal? weeklyredflag { get; set; }
        [DataMember] public decimal? weektodate { get; set; }
        [DataMember] public decimal? monthlyredflag { get; set; }
        [DataMember] public decimal? monthtodate { get; set; }
        [DataMember] public decimal? yearlyredflag { get; set; }
        [DataMember] public decimal? yeartodate { get; set; }

        /// <summary>
        /// The red-flag limits and the week, month and year totals come straight from
        /// IUserTableData. Only the text columns go through reflection.
        /// </summary>
        public UDFRecord ConvertFrom(IUserTableData obj)
        {
            id = obj.Id;
            // User1..User6 share these columns but no interface names them.
            name = Text(obj, "Name");
            userlocalid = Text(obj, "UserLocalID");
            siteid = Text(obj, "UserSiteID");
            comments = Text(obj, "Comments");
            weeklyredflag = obj.WeeklyRedFlag;
            weektodate = obj.WeekToDate;
            monthlyredflag = obj.MonthlyRedFlag;
            monthtodate = obj.MonthToDate;
            yearlyredflag = obj.YearlyRedFlag;
            yeartodate = obj.YearToDate;
            return this;
        }

        /// <summary>
        /// GetProperty finds only a public property whose name matches exactly. A missing property
        /// gives null, while a property whose value is null gives an empty string, because
        /// Convert.ToString turns a null object into string.Empty.
        /// </summary>
        private static string Text(object obj, string property)
        {
            System.Reflection.PropertyInfo p = obj.GetType().GetProperty(property);
            return p != null ? Convert.ToString(p.GetValue(obj, null)) : null;
        }
    }

    /// <summary>The values a dependent user table's rows depend on (the record's employee and user fields).</summary>
    public class DependentItem
    {
        /// <summary>
        /// This class has no mapping or checks, so each of these seven values is whatever the
        /// caller sends, and each is null when left out.
        /// </summary>
        public string employee { get; set; }
        public string user1 { get; set; }
        public string user2 { get; set; }
        public string user3 { get; set; }
        public string user4 { get; set; }
        public string user5 { get; set; }
        public string user6 { get; set; }
    }

    //------------------------------------------------------------------
    // Options.
    public class GlobalOptions
    {
        /// <summary>The password encryption option (Database/OptionType).</summary>
        public int PasswordEncryptionOption { get; set; }
    }

    public class AzureConfig
    {
        /// <summary>
        /// These four settings are plain strings with no mapping or validation, and each stays null
        /// until it is set.
        /// </summary>
        public string clientid { get; set; }
        public string tenant { get; set; }
        public string authority { get; set; }
        public string redirecturl { get; set; }
    }
}
