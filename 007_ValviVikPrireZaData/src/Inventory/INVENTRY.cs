using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Csla;
using Csla.Validation;

using WelsaZa;

using System.ComponentModel;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Item master row: one per item number, with its descriptions, type, price and the to-date usage totals.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class INVENTRY : PersistBase<INVENTRY>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ItemNumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 0)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(InventrySchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Description1

        /// <summary>
        /// Gets or sets the value for <see cref="Description1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Description1"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description 1", 1)]
        public String Description1
        {
            get { return _description1; }
            set
            {
                if (_description1 != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDDESCRIPTION1_PROP, _description1, "_description1");
                    _description1 = value;
                    PropertyHasChanged(InventrySchema.FIELDDESCRIPTION1_PROP);
                }
            }
        }

        #endregion

        #region Description2

        /// <summary>
        /// Gets or sets the value for <see cref="Description2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Description2"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description 2", 2)]
        public String Description2
        {
            get { return _description2; }
            set
            {
                if (_description2 != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDDESCRIPTION2_PROP, _description2, "_description2");
                    _description2 = value;
                    PropertyHasChanged(InventrySchema.FIELDDESCRIPTION2_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(InventrySchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region ShortDesc

        /// <summary>
        /// Gets or sets the value for <see cref="ShortDesc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ShortDesc"/>.
        /// </summary>
        [DataMember]
        public String ShortDesc
        {
            get { return _shortDesc; }
            set
            {
                if (_shortDesc != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDSHORTDESC_PROP, _shortDesc, "_shortDesc");
                    _shortDesc = value;
                    PropertyHasChanged(InventrySchema.FIELDSHORTDESC_PROP);
                }
            }
        }

        #endregion

        #region Special

        /// <summary>
        /// Gets or sets the value for <see cref="Special"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Special"/>.
        /// </summary>
        [DataMember]
        public String Special
        {
            get { return _special; }
            set
            {
                if (_special != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDSPECIAL_PROP, _special, "_special");
                    _special = value;
                    PropertyHasChanged(InventrySchema.FIELDSPECIAL_PROP);
                }
            }
        }

        #endregion

        #region AccessCode

        /// <summary>
        /// Gets or sets the value for <see cref="AccessCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.AccessCode"/>.
        /// </summary>
        [DataMember]
        public String AccessCode
        {
            get { return _accessCode; }
            set
            {
                if (_accessCode != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDACCESSCODE_PROP, _accessCode, "_accessCode");
                    _accessCode = value;
                    PropertyHasChanged(InventrySchema.FIELDACCESSCODE_PROP);
                }
            }
        }

        #endregion

        #region AccessCodeEx

        /// <summary>
        /// Gets or sets the value for <see cref="AccessCodeEx"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.AccessCodeEx"/>.
        /// </summary>
        [DataMember]
        public String AccessCodeEx
        {
            get { return _accessCodeEx; }
            set
            {
                if (_accessCodeEx != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDACCESSCODEEX_PROP, _accessCodeEx, "_accessCodeEx");
                    _accessCodeEx = value;
                    PropertyHasChanged(InventrySchema.FIELDACCESSCODEEX_PROP);
                }
            }
        }

        #endregion

        #region AltVendorNo

        /// <summary>
        /// Gets or sets the value for <see cref="AltVendorNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.AltVendorNo"/>.
        /// </summary>
        [DataMember]
        public Int32? AltVendorNo
        {
            get { return _altVendorNo; }
            set
            {
                if (_altVendorNo != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDALTVENDORNO_PROP, _altVendorNo, "_altVendorNo");
                    _altVendorNo = value;
                    PropertyHasChanged(InventrySchema.FIELDALTVENDORNO_PROP);
                }
            }
        }

        #endregion

        #region AutoScrapOption

        /// <summary>
        /// Gets or sets the value for <see cref="AutoScrapOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.AutoScrapOption"/>.
        /// </summary>
        [DataMember]
        public Byte? AutoScrapOption
        {
            get { return _autoScrapOption; }
            set
            {
                if (_autoScrapOption != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDAUTOSCRAPOPTION_PROP, _autoScrapOption, "_autoScrapOption");
                    _autoScrapOption = value;
                    PropertyHasChanged(InventrySchema.FIELDAUTOSCRAPOPTION_PROP);
                }
            }
        }

        #endregion

        #region BuyerGroupID

        /// <summary>
        /// Gets or sets the value for <see cref="BuyerGroupID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.BuyerGroupID"/>.
        /// </summary>
        [DataMember]
        public Int32? BuyerGroupID
        {
            get { return _buyerGroupID; }
            set
            {
                if (_buyerGroupID != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDBUYERGROUPID_PROP, _buyerGroupID, "_buyerGroupID");
                    _buyerGroupID = value;
                    PropertyHasChanged(InventrySchema.FIELDBUYERGROUPID_PROP);
                }
            }
        }

        #endregion

        #region CertifiedSystem

        /// <summary>
        /// Gets or sets the value for <see cref="CertifiedSystem"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.CertifiedSystem"/>.
        /// </summary>
        [DataMember]
        public Int32? CertifiedSystem
        {
            get { return _certifiedSystem; }
            set
            {
                if (_certifiedSystem != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDCERTIFIEDSYSTEM_PROP, _certifiedSystem, "_certifiedSystem");
                    _certifiedSystem = value;
                    PropertyHasChanged(InventrySchema.FIELDCERTIFIEDSYSTEM_PROP);
                }
            }
        }

        #endregion

        #region CheckOutTimeLimit

        /// <summary>
        /// Gets or sets the value for <see cref="CheckOutTimeLimit"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.CheckOutTimeLimit"/>.
        /// </summary>
        [DataMember]
        public Int16? CheckOutTimeLimit
        {
            get { return _checkOutTimeLimit; }
            set
            {
                if (_checkOutTimeLimit != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDCHECKOUTTIMELIMIT_PROP, _checkOutTimeLimit, "_checkOutTimeLimit");
                    _checkOutTimeLimit = value;
                    PropertyHasChanged(InventrySchema.FIELDCHECKOUTTIMELIMIT_PROP);
                }
            }
        }

        #endregion

        #region CINo

        /// <summary>
        /// Gets or sets the value for <see cref="CINo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.CINo"/>.
        /// </summary>
        [DataMember]
        public Int32? CINo
        {
            get { return _cINo; }
            set
            {
                if (_cINo != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDCINO_PROP, _cINo, "_cINo");
                    _cINo = value;
                    PropertyHasChanged(InventrySchema.FIELDCINO_PROP);
                }
            }
        }

        #endregion

        #region CINumber

        /// <summary>
        /// Gets or sets the value for <see cref="CINumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.CINumber"/>.
        /// </summary>
        [DataMember]
        public String CINumber
        {
            get { return _cINumber; }
            set
            {
                if (_cINumber != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDCINUMBER_PROP, _cINumber, "_cINumber");
                    _cINumber = value;
                    PropertyHasChanged(InventrySchema.FIELDCINUMBER_PROP);
                }
            }
        }

        #endregion

        #region CriticalItemOption

        /// <summary>
        /// Gets or sets the value for <see cref="CriticalItemOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.CriticalItemOption"/>.
        /// </summary>
        [DataMember]
        public Byte? CriticalItemOption
        {
            get { return _criticalItemOption; }
            set
            {
                if (_criticalItemOption != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDCRITICALITEMOPTION_PROP, _criticalItemOption, "_criticalItemOption");
                    _criticalItemOption = value;
                    PropertyHasChanged(InventrySchema.FIELDCRITICALITEMOPTION_PROP);
                }
            }
        }

        #endregion

        #region DefaultQty

        /// <summary>
        /// Gets or sets the value for <see cref="DefaultQty"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.DefaultQty"/>.
        /// </summary>
        [DataMember]
        public Int32? DefaultQty
        {
            get { return _defaultQty; }
            set
            {
                if (_defaultQty != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDDEFAULTQTY_PROP, _defaultQty, "_defaultQty");
                    _defaultQty = value;
                    PropertyHasChanged(InventrySchema.FIELDDEFAULTQTY_PROP);
                }
            }
        }

        #endregion

        #region InactiveItem

        /// <summary>
        /// Gets or sets the value for <see cref="InactiveItem"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.InactiveItem"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Inactive", 5)]
        public Boolean? InactiveItem
        {
            get { return _inactiveItem; }
            set
            {
                if (_inactiveItem != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDINACTIVEITEM_PROP, _inactiveItem, "_inactiveItem");
                    _inactiveItem = value;
                    PropertyHasChanged(InventrySchema.FIELDINACTIVEITEM_PROP);
                }
            }
        }

        #endregion

        #region IncludeReworked

        /// <summary>
        /// Gets or sets the value for <see cref="IncludeReworked"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.IncludeReworked"/>.
        /// </summary>
        [DataMember]
        public Int32? IncludeReworked
        {
            get { return _includeReworked; }
            set
            {
                if (_includeReworked != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDINCLUDEREWORKED_PROP, _includeReworked, "_includeReworked");
                    _includeReworked = value;
                    PropertyHasChanged(InventrySchema.FIELDINCLUDEREWORKED_PROP);
                }
            }
        }

        #endregion

        #region IssueUnitOfMeasure

        /// <summary>
        /// Gets or sets the value for <see cref="IssueUnitOfMeasure"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.IssueUnitOfMeasure"/>.
        /// </summary>
        [DataMember]
        public String IssueUnitOfMeasure
        {
            get { return _issueUnitOfMeasure; }
            set
            {
                if (_issueUnitOfMeasure != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDISSUEUNITOFMEASURE_PROP, _issueUnitOfMeasure, "_issueUnitOfMeasure");
                    _issueUnitOfMeasure = value;
                    PropertyHasChanged(InventrySchema.FIELDISSUEUNITOFMEASURE_PROP);
                }
            }
        }

        #endregion

        #region ItemClass

        /// <summary>
        /// Gets or sets the value for <see cref="ItemClass"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ItemClass"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Class", 4)]
        public String ItemClass
        {
            get { return _itemClass; }
            set
            {
                if (_itemClass != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDITEMCLASS_PROP, _itemClass, "_itemClass");
                    _itemClass = value;
                    PropertyHasChanged(InventrySchema.FIELDITEMCLASS_PROP);
                }
            }
        }

        #endregion

        #region ItemFODControl

        /// <summary>
        /// Gets or sets the value for <see cref="ItemFODControl"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ItemFODControl"/>.
        /// </summary>
        [DataMember]
        public Byte? ItemFODControl
        {
            get { return _itemFODControl; }
            set
            {
                if (_itemFODControl != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDITEMFODCONTROL_PROP, _itemFODControl, "_itemFODControl");
                    _itemFODControl = value;
                    PropertyHasChanged(InventrySchema.FIELDITEMFODCONTROL_PROP);
                }
            }
        }

        #endregion

        #region ItemStatusCode

        /// <summary>
        /// Gets or sets the value for <see cref="ItemStatusCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ItemStatusCode"/>.
        /// </summary>
        [DataMember]
        public String ItemStatusCode
        {
            get { return _itemStatusCode; }
            set
            {
                if (_itemStatusCode != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDITEMSTATUSCODE_PROP, _itemStatusCode, "_itemStatusCode");
                    _itemStatusCode = value;
                    PropertyHasChanged(InventrySchema.FIELDITEMSTATUSCODE_PROP);
                }
            }
        }

        #endregion

        #region ItemStockFromCrib

        /// <summary>
        /// Gets or sets the value for <see cref="ItemStockFromCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ItemStockFromCrib"/>.
        /// </summary>
        [DataMember]
        public Int16? ItemStockFromCrib
        {
            get { return _itemStockFromCrib; }
            set
            {
                if (_itemStockFromCrib != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDITEMSTOCKFROMCRIB_PROP, _itemStockFromCrib, "_itemStockFromCrib");
                    _itemStockFromCrib = value;
                    PropertyHasChanged(InventrySchema.FIELDITEMSTOCKFROMCRIB_PROP);
                }
            }
        }

        #endregion

        #region ItemType

        /// <summary>
        /// Gets or sets the value for <see cref="ItemType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ItemType"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Type", 3)]
        public Int16? ItemType
        {
            get { return _itemType; }
            set
            {
                if (_itemType != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDITEMTYPE_PROP, _itemType, "_itemType");
                    _itemType = value;
                    PropertyHasChanged(InventrySchema.FIELDITEMTYPE_PROP);
                }
            }
        }

        #endregion

        #region Locked

        /// <summary>
        /// Gets or sets the value for <see cref="Locked"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Locked"/>.
        /// </summary>
        [DataMember]
        public Int32? Locked
        {
            get { return _locked; }
            set
            {
                if (_locked != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDLOCKED_PROP, _locked, "_locked");
                    _locked = value;
                    PropertyHasChanged(InventrySchema.FIELDLOCKED_PROP);
                }
            }
        }

        #endregion

        #region Manufacturer

        /// <summary>
        /// Gets or sets the value for <see cref="Manufacturer"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Manufacturer"/>.
        /// </summary>
        [DataMember]
        public String Manufacturer
        {
            get { return _manufacturer; }
            set
            {
                if (_manufacturer != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDMANUFACTURER_PROP, _manufacturer, "_manufacturer");
                    _manufacturer = value;
                    PropertyHasChanged(InventrySchema.FIELDMANUFACTURER_PROP);
                }
            }
        }

        #endregion

        #region MfrNumber

        /// <summary>
        /// Gets or sets the value for <see cref="MfrNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.MfrNumber"/>.
        /// </summary>
        [DataMember]
        public String MfrNumber
        {
            get { return _mfrNumber; }
            set
            {
                if (_mfrNumber != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDMFRNUMBER_PROP, _mfrNumber, "_mfrNumber");
                    _mfrNumber = value;
                    PropertyHasChanged(InventrySchema.FIELDMFRNUMBER_PROP);
                }
            }
        }

        #endregion

        #region MonthToDate

        /// <summary>
        /// Gets or sets the value for <see cref="MonthToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.MonthToDate"/>.
        /// </summary>
        [DataMember]
        public Decimal? MonthToDate
        {
            get { return _monthToDate; }
            set
            {
                if (_monthToDate != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDMONTHTODATE_PROP, _monthToDate, "_monthToDate");
                    _monthToDate = value;
                    PropertyHasChanged(InventrySchema.FIELDMONTHTODATE_PROP);
                }
            }
        }

        #endregion

        #region WeekToDate

        /// <summary>
        /// Gets or sets the value for <see cref="WeekToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.WeekToDate"/>.
        /// </summary>
        [DataMember]
        public Decimal? WeekToDate
        {
            get { return _weekToDate; }
            set
            {
                if (_weekToDate != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDWEEKTODATE_PROP, _weekToDate, "_weekToDate");
                    _weekToDate = value;
                    PropertyHasChanged(InventrySchema.FIELDWEEKTODATE_PROP);
                }
            }
        }

        #endregion

        #region YearToDate

        /// <summary>
        /// Gets or sets the value for <see cref="YearToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.YearToDate"/>.
        /// </summary>
        [DataMember]
        public Decimal? YearToDate
        {
            get { return _yearToDate; }
            set
            {
                if (_yearToDate != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDYEARTODATE_PROP, _yearToDate, "_yearToDate");
                    _yearToDate = value;
                    PropertyHasChanged(InventrySchema.FIELDYEARTODATE_PROP);
                }
            }
        }

        #endregion

        #region NoInterSiteTransfers

        /// <summary>
        /// Gets or sets the value for <see cref="NoInterSiteTransfers"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.NoInterSiteTransfers"/>.
        /// </summary>
        [DataMember]
        public Boolean? NoInterSiteTransfers
        {
            get { return _noInterSiteTransfers; }
            set
            {
                if (_noInterSiteTransfers != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDNOINTERSITETRANSFERS_PROP, _noInterSiteTransfers, "_noInterSiteTransfers");
                    _noInterSiteTransfers = value;
                    PropertyHasChanged(InventrySchema.FIELDNOINTERSITETRANSFERS_PROP);
                }
            }
        }

        #endregion

        #region Price

        /// <summary>
        /// Gets or sets the value for <see cref="Price"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Price"/>.
        /// </summary>
        [DataMember]
        public Decimal? Price
        {
            get { return _price; }
            set
            {
                if (_price != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDPRICE_PROP, _price, "_price");
                    _price = value;
                    PropertyHasChanged(InventrySchema.FIELDPRICE_PROP);
                }
            }
        }

        #endregion

        #region PriceType

        /// <summary>
        /// Gets or sets the value for <see cref="PriceType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.PriceType"/>.
        /// </summary>
        [DataMember]
        public Int16? PriceType
        {
            get { return _priceType; }
            set
            {
                if (_priceType != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDPRICETYPE_PROP, _priceType, "_priceType");
                    _priceType = value;
                    PropertyHasChanged(InventrySchema.FIELDPRICETYPE_PROP);
                }
            }
        }

        #endregion

        #region ReceiveNewAsRework

        /// <summary>
        /// Gets or sets the value for <see cref="ReceiveNewAsRework"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ReceiveNewAsRework"/>.
        /// </summary>
        [DataMember]
        public Int32? ReceiveNewAsRework
        {
            get { return _receiveNewAsRework; }
            set
            {
                if (_receiveNewAsRework != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDRECEIVENEWASREWORK_PROP, _receiveNewAsRework, "_receiveNewAsRework");
                    _receiveNewAsRework = value;
                    PropertyHasChanged(InventrySchema.FIELDRECEIVENEWASREWORK_PROP);
                }
            }
        }

        #endregion

        #region RequiresInspection

        /// <summary>
        /// Gets or sets the value for <see cref="RequiresInspection"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.RequiresInspection"/>.
        /// </summary>
        [DataMember]
        public Byte? RequiresInspection
        {
            get { return _requiresInspection; }
            set
            {
                if (_requiresInspection != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDREQUIRESINSPECTION_PROP, _requiresInspection, "_requiresInspection");
                    _requiresInspection = value;
                    PropertyHasChanged(InventrySchema.FIELDREQUIRESINSPECTION_PROP);
                }
            }
        }

        #endregion

        #region ReworkedItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ReworkedItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.ReworkedItemNumber"/>.
        /// </summary>
        [DataMember]
        public String ReworkedItemNumber
        {
            get { return _reworkedItemNumber; }
            set
            {
                if (_reworkedItemNumber != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDREWORKEDITEMNUMBER_PROP, _reworkedItemNumber, "_reworkedItemNumber");
                    _reworkedItemNumber = value;
                    PropertyHasChanged(InventrySchema.FIELDREWORKEDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Serialized

        /// <summary>
        /// Gets or sets the value for <see cref="Serialized"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.Serialized"/>.
        /// </summary>
        [DataMember]
        public Int32? Serialized
        {
            get { return _serialized; }
            set
            {
                if (_serialized != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDSERIALIZED_PROP, _serialized, "_serialized");
                    _serialized = value;
                    PropertyHasChanged(InventrySchema.FIELDSERIALIZED_PROP);
                }
            }
        }

        #endregion

        #region TrackLotNumber

        /// <summary>
        /// Gets or sets the value for <see cref="TrackLotNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.TrackLotNumber"/>.
        /// </summary>
        [DataMember]
        public Boolean TrackLotNumber
        {
            get { return _trackLotNumber; }
            set
            {
                if (_trackLotNumber != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDTRACKLOTNUMBER_PROP, _trackLotNumber, "_trackLotNumber");
                    _trackLotNumber = value;
                    PropertyHasChanged(InventrySchema.FIELDTRACKLOTNUMBER_PROP);
                }
            }
        }

        #endregion

        #region UPCCode

        /// <summary>
        /// Gets or sets the value for <see cref="UPCCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.UPCCode"/>.
        /// </summary>
        [DataMember]
        public String UPCCode
        {
            get { return _uPCCode; }
            set
            {
                if (_uPCCode != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDUPCCODE_PROP, _uPCCode, "_uPCCode");
                    _uPCCode = value;
                    PropertyHasChanged(InventrySchema.FIELDUPCCODE_PROP);
                }
            }
        }

        #endregion

        #region UseInPlantQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="UseInPlantQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.UseInPlantQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? UseInPlantQuantity
        {
            get { return _useInPlantQuantity; }
            set
            {
                if (_useInPlantQuantity != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDUSEINPLANTQUANTITY_PROP, _useInPlantQuantity, "_useInPlantQuantity");
                    _useInPlantQuantity = value;
                    PropertyHasChanged(InventrySchema.FIELDUSEINPLANTQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventrySchema.VendorNumber"/>.
        /// </summary>
        [DataMember]
        public String VendorNumber
        {
            get { return _vendorNumber; }
            set
            {
                if (_vendorNumber != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(InventrySchema.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _itemNumber;//: StringField;
        private String _description1;//: StringField;
        private String _description2;//: StringField;
        private String _comments;//: StringField;
        private String _shortDesc;//: StringField;
        private String _special;//: StringField;
        private String _accessCode;//: StringField;
        private String _accessCodeEx;//: StringField;
        private Int32? _altVendorNo;//: IntegerField;
        private Byte? _autoScrapOption;//: ByteField;
        private Int32? _buyerGroupID;//: IntegerField;
        private Int32? _certifiedSystem;//: IntegerField;
        private Int16? _checkOutTimeLimit;//: ShortField;
        private Int32? _cINo;//: IntegerField;
        private String _cINumber;//: StringField;
        private Byte? _criticalItemOption;//: ByteField;
        private Int32? _defaultQty;//: IntegerField;
        private Boolean? _inactiveItem;//: FlagField;
        private Int32? _includeReworked;//: IntegerField;
        private String _issueUnitOfMeasure;//: StringField;
        private String _itemClass;//: StringField;
        private Byte? _itemFODControl;//: ByteField;
        private String _itemStatusCode;//: StringField;
        private Int16? _itemStockFromCrib;//: ShortField;
        private Int16? _itemType;//: ShortField;
        private Int32? _locked;//: IntegerField;
        private String _manufacturer;//: StringField;
        private String _mfrNumber;//: StringField;
        private Decimal? _monthToDate;//: DecimalField;
        private Decimal? _weekToDate;//: DecimalField;
        private Decimal? _yearToDate;//: DecimalField;
        private Boolean? _noInterSiteTransfers;//: FlagField;
        private Decimal? _price;//: DecimalField;
        private Int16? _priceType;//: ShortField;
        private Int32? _receiveNewAsRework;//: IntegerField;
        private Byte? _requiresInspection;//: ByteField;
        private String _reworkedItemNumber;//: StringField;
        private Int32? _serialized;//: IntegerField;
        private Boolean _trackLotNumber;//: FlagField;
        private String _uPCCode;//: StringField;
        private Int32? _useInPlantQuantity;//: IntegerField;
        private String _vendorNumber;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _itemNumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_itemNumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_itemNumber":
                        return _itemNumber;
                    case "_description1":
                        return _description1;
                    case "_description2":
                        return _description2;
                    case "_comments":
                        return _comments;
                    case "_shortDesc":
                        return _shortDesc;
                    case "_special":
                        return _special;
                    case "_accessCode":
                        return _accessCode;
                    case "_accessCodeEx":
                        return _accessCodeEx;
                    case "_altVendorNo":
                        return _altVendorNo;
                    case "_autoScrapOption":
                        return _autoScrapOption;
                    case "_buyerGroupID":
                        return _buyerGroupID;
                    case "_certifiedSystem":
                        return _certifiedSystem;
                    case "_checkOutTimeLimit":
                        return _checkOutTimeLimit;
                    case "_cINo":
                        return _cINo;
                    case "_cINumber":
                        return _cINumber;
                    case "_criticalItemOption":
                        return _criticalItemOption;
                    case "_defaultQty":
                        return _defaultQty;
                    case "_inactiveItem":
                        return _inactiveItem;
                    case "_includeReworked":
                        return _includeReworked;
                    case "_issueUnitOfMeasure":
                        return _issueUnitOfMeasure;
                    case "_itemClass":
                        return _itemClass;
                    case "_itemFODControl":
                        return _itemFODControl;
                    case "_itemStatusCode":
                        return _itemStatusCode;
                    case "_itemStockFromCrib":
                        return _itemStockFromCrib;
                    case "_itemType":
                        return _itemType;
                    case "_locked":
                        return _locked;
                    case "_manufacturer":
                        return _manufacturer;
                    case "_mfrNumber":
                        return _mfrNumber;
                    case "_monthToDate":
                        return _monthToDate;
                    case "_weekToDate":
                        return _weekToDate;
                    case "_yearToDate":
                        return _yearToDate;
                    case "_noInterSiteTransfers":
                        return _noInterSiteTransfers;
                    case "_price":
                        return _price;
                    case "_priceType":
                        return _priceType;
                    case "_receiveNewAsRework":
                        return _receiveNewAsRework;
                    case "_requiresInspection":
                        return _requiresInspection;
                    case "_reworkedItemNumber":
                        return _reworkedItemNumber;
                    case "_serialized":
                        return _serialized;
                    case "_trackLotNumber":
                        return _trackLotNumber;
                    case "_uPCCode":
                        return _uPCCode;
                    case "_useInPlantQuantity":
                        return _useInPlantQuantity;
                    case "_vendorNumber":
                        return _vendorNumber;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Nulls are ignored while loading, so fields keep the defaults set at construction
                // or creation instead of being cleared.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_description1":
                        _description1 = (String)value;
                        break;
                    case "_description2":
                        _description2 = (String)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_shortDesc":
                        _shortDesc = (String)value;
                        break;
                    case "_special":
                        _special = (String)value;
                        break;
                    case "_accessCode":
                        _accessCode = (String)value;
                        break;
                    case "_accessCodeEx":
                        _accessCodeEx = (String)value;
                        break;
                    case "_altVendorNo":
                        _altVendorNo = (Int32?)value;
                        break;
                    case "_autoScrapOption":
                        _autoScrapOption = (Byte?)value;
                        break;
                    case "_buyerGroupID":
                        _buyerGroupID = (Int32?)value;
                        break;
                    case "_certifiedSystem":
                        _certifiedSystem = (Int32?)value;
                        break;
                    case "_checkOutTimeLimit":
                        _checkOutTimeLimit = (Int16?)value;
                        break;
                    case "_cINo":
                        _cINo = (Int32?)value;
                        break;
                    case "_cINumber":
                        _cINumber = (String)value;
                        break;
                    case "_criticalItemOption":
                        _criticalItemOption = (Byte?)value;
                        break;
                    case "_defaultQty":
                        _defaultQty = (Int32?)value;
                        break;
                    case "_inactiveItem":
                        _inactiveItem = (Boolean?)value;
                        break;
                    case "_includeReworked":
                        _includeReworked = (Int32?)value;
                        break;
                    case "_issueUnitOfMeasure":
                        _issueUnitOfMeasure = (String)value;
                        break;
                    case "_itemClass":
                        _itemClass = (String)value;
                        break;
                    case "_itemFODControl":
                        _itemFODControl = (Byte?)value;
                        break;
                    case "_itemStatusCode":
                        _itemStatusCode = (String)value;
                        break;
                    case "_itemStockFromCrib":
                        _itemStockFromCrib = (Int16?)value;
                        break;
                    case "_itemType":
                        _itemType = (Int16?)value;
                        break;
                    case "_locked":
                        _locked = (Int32?)value;
                        break;
                    case "_manufacturer":
                        _manufacturer = (String)value;
                        break;
                    case "_mfrNumber":
                        _mfrNumber = (String)value;
                        break;
                    case "_monthToDate":
                        _monthToDate = (Decimal?)value;
                        break;
                    case "_weekToDate":
                        _weekToDate = (Decimal?)value;
                        break;
                    case "_yearToDate":
                        _yearToDate = (Decimal?)value;
                        break;
                    case "_noInterSiteTransfers":
                        _noInterSiteTransfers = (Boolean?)value;
                        break;
                    case "_price":
                        _price = (Decimal?)value;
                        break;
                    case "_priceType":
                        _priceType = (Int16?)value;
                        break;
                    case "_receiveNewAsRework":
                        _receiveNewAsRework = (Int32?)value;
                        break;
                    case "_requiresInspection":
                        _requiresInspection = (Byte?)value;
                        break;
                    case "_reworkedItemNumber":
                        _reworkedItemNumber = (String)value;
                        break;
                    case "_serialized":
                        _serialized = (Int32?)value;
                        break;
                    case "_trackLotNumber":
                        _trackLotNumber = (Boolean)value;
                        break;
                    case "_uPCCode":
                        _uPCCode = (String)value;
                        break;
                    case "_useInPlantQuantity":
                        _useInPlantQuantity = (Int32?)value;
                        break;
                    case "_vendorNumber":
                        _vendorNumber = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public INVENTRY()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="INVENTRY"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table INVENTRY.
    /// </summary>
    public static class InventrySchema
    {
        public const string TableName = "INVENTRY";

        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDDESCRIPTION1_PROP = "Description1";
        public const string FIELDDESCRIPTION2_PROP = "Description2";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDSHORTDESC_PROP = "ShortDesc";
        public const string FIELDSPECIAL_PROP = "Special";
        public const string FIELDACCESSCODE_PROP = "AccessCode";
        public const string FIELDACCESSCODEEX_PROP = "AccessCodeEx";
        public const string FIELDALTVENDORNO_PROP = "AltVendorNo";
        public const string FIELDAUTOSCRAPOPTION_PROP = "AutoScrapOption";
        public const string FIELDBUYERGROUPID_PROP = "BuyerGroupID";
        public const string FIELDCERTIFIEDSYSTEM_PROP = "CertifiedSystem";
        public const string FIELDCHECKOUTTIMELIMIT_PROP = "CheckOutTimeLimit";
        public const string FIELDCINO_PROP = "CINo";
        public const string FIELDCINUMBER_PROP = "CINumber";
        public const string FIELDCRITICALITEMOPTION_PROP = "CriticalItemOption";
        public const string FIELDDEFAULTQTY_PROP = "DefaultQty";
        public const string FIELDINACTIVEITEM_PROP = "InactiveItem";
        public const string FIELDINCLUDEREWORKED_PROP = "IncludeReworked";
        public const string FIELDISSUEUNITOFMEASURE_PROP = "IssueUnitOfMeasure";
        public const string FIELDITEMCLASS_PROP = "ItemClass";
        public const string FIELDITEMFODCONTROL_PROP = "ItemFODControl";
        public const string FIELDITEMSTATUSCODE_PROP = "ItemStatusCode";
        public const string FIELDITEMSTOCKFROMCRIB_PROP = "ItemStockFromCrib";
        public const string FIELDITEMTYPE_PROP = "ItemType";
        public const string FIELDLOCKED_PROP = "Locked";
        public const string FIELDMANUFACTURER_PROP = "Manufacturer";
        public const string FIELDMFRNUMBER_PROP = "MfrNumber";
        public const string FIELDMONTHTODATE_PROP = "MonthToDate";
        public const string FIELDWEEKTODATE_PROP = "WeekToDate";
        public const string FIELDYEARTODATE_PROP = "YearToDate";
        public const string FIELDNOINTERSITETRANSFERS_PROP = "NoInterSiteTransfers";
        public const string FIELDPRICE_PROP = "Price";
        public const string FIELDPRICETYPE_PROP = "PriceType";
        public const string FIELDRECEIVENEWASREWORK_PROP = "ReceiveNewAsRework";
        public const string FIELDREQUIRESINSPECTION_PROP = "RequiresInspection";
        public const string FIELDREWORKEDITEMNUMBER_PROP = "ReworkedItemNumber";
        public const string FIELDSERIALIZED_PROP = "Serialized";
        public const string FIELDTRACKLOTNUMBER_PROP = "TrackLotNumber";
        public const string FIELDUPCCODE_PROP = "UPCCode";
        public const string FIELDUSEINPLANTQUANTITY_PROP = "UseInPlantQuantity";
        public const string FIELDVENDORNUMBER_PROP = "VendorNumber";

        public const string ItemNumber = "ITEMNUMBER";
        public const string Description1 = "DESCRIPTION1";
        public const string Description2 = "DESCRIPTION2";
        public const string Comments = "COMMENTS";
        public const string ShortDesc = "SHORTDESC";
        public const string Special = "SPECIAL";
        public const string AccessCode = "ACCESSCODE";
        public const string AccessCodeEx = "ACCESSCODEEX";
        public const string AltVendorNo = "ALTVENDORNO";
        public const string AutoScrapOption = "AUTOSCRAPOPTION";
        public const string BuyerGroupID = "BUYERGROUPID";
        public const string CertifiedSystem = "CERTIFIEDSYSTEM";
        public const string CheckOutTimeLimit = "CHECKOUTTIMELIMIT";
        public const string CINo = "CINO";
        public const string CINumber = "CINUMBER";
        public const string CriticalItemOption = "CRITICALITEMOPTION";
        public const string DefaultQty = "DEFAULTQTY";
        public const string InactiveItem = "INACTIVEITEM";
        public const string IncludeReworked = "INCLUDEREWORKED";
        public const string IssueUnitOfMeasure = "ISSUEUNITOFMEASURE";
        public const string ItemClass = "ITEMCLASS";
        public const string ItemFODControl = "ITEMFODCONTROL";
        public const string ItemStatusCode = "ITEMSTATUSCODE";
        public const string ItemStockFromCrib = "ITEMSTOCKFROMCRIB";
        public const string ItemType = "ITEMTYPE";
        public const string Locked = "LOCKED";
        public const string Manufacturer = "MANUFACTURER";
        public const string MfrNumber = "MFRNUMBER";
        public const string MonthToDate = "MONTHTODATE";
        public const string WeekToDate = "WEEKTODATE";
        public const string YearToDate = "YEARTODATE";
        public const string NoInterSiteTransfers = "NOINTERSITETRANSFERS";
        public const string Price = "PRICE";
        public const string PriceType = "PRICETYPE";
        public const string ReceiveNewAsRework = "RECEIVENEWASREWORK";
        public const string RequiresInspection = "REQUIRESINSPECTION";
        public const string ReworkedItemNumber = "REWORKEDITEMNUMBER";
        public const string Serialized = "SERIALIZED";
        public const string TrackLotNumber = "TRACKLOTNUMBER";
        public const string UPCCode = "UPCCODE";
        public const string UseInPlantQuantity = "USEINPLANTQUANTITY";
        public const string VendorNumber = "VENDORNUMBER";
    }
}
