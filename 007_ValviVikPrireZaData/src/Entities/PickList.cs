using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A line of the pick list a crib employee prints for an employee: the item (and the kit it is a component of), the quantity, and the user fields of the source with their descriptions.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class PickList : PersistBase<PickList>,
        WelsaZa.IObjectHelper
    {
        #region PickListNo

        /// <summary>
        /// Gets or sets the value for <see cref="PickListNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.PickListNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 PickListNo
        {
            get { return _pickListNo; }
            set
            {
                if (_pickListNo != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDPICKLISTNO_PROP, _pickListNo, "_pickListNo");
                    _pickListNo = value;
                    PropertyHasChanged(PickListSchema.FIELDPICKLISTNO_PROP);
                }
            }
        }

        #endregion

        #region CribEmplNumber

        /// <summary>
        /// Gets or sets the value for <see cref="CribEmplNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.CribEmplNumber"/>.
        /// </summary>
        [DataMember]
        public String CribEmplNumber
        {
            get { return _cribEmplNumber; }
            set
            {
                if (_cribEmplNumber != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDCRIBEMPLNUMBER_PROP, _cribEmplNumber, "_cribEmplNumber");
                    _cribEmplNumber = value;
                    PropertyHasChanged(PickListSchema.FIELDCRIBEMPLNUMBER_PROP);
                }
            }
        }

        #endregion

        #region CribEmplName

        /// <summary>
        /// Gets or sets the value for <see cref="CribEmplName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.CribEmplName"/>.
        /// </summary>
        [DataMember]
        public String CribEmplName
        {
            get { return _cribEmplName; }
            set
            {
                if (_cribEmplName != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDCRIBEMPLNAME_PROP, _cribEmplName, "_cribEmplName");
                    _cribEmplName = value;
                    PropertyHasChanged(PickListSchema.FIELDCRIBEMPLNAME_PROP);
                }
            }
        }

        #endregion

        #region EmployeeNumber

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.EmployeeNumber"/>.
        /// </summary>
        [DataMember]
        public String EmployeeNumber
        {
            get { return _employeeNumber; }
            set
            {
                if (_employeeNumber != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDEMPLOYEENUMBER_PROP, _employeeNumber, "_employeeNumber");
                    _employeeNumber = value;
                    PropertyHasChanged(PickListSchema.FIELDEMPLOYEENUMBER_PROP);
                }
            }
        }

        #endregion

        #region EmployeeName

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.EmployeeName"/>.
        /// </summary>
        [DataMember]
        public String EmployeeName
        {
            get { return _employeeName; }
            set
            {
                if (_employeeName != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDEMPLOYEENAME_PROP, _employeeName, "_employeeName");
                    _employeeName = value;
                    PropertyHasChanged(PickListSchema.FIELDEMPLOYEENAME_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(PickListSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ItemName

        /// <summary>
        /// Gets or sets the value for <see cref="ItemName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.ItemName"/>.
        /// </summary>
        [DataMember]
        public String ItemName
        {
            get { return _itemName; }
            set
            {
                if (_itemName != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDITEMNAME_PROP, _itemName, "_itemName");
                    _itemName = value;
                    PropertyHasChanged(PickListSchema.FIELDITEMNAME_PROP);
                }
            }
        }

        #endregion

        #region KitItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="KitItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.KitItemNumber"/>.
        /// </summary>
        [DataMember]
        public String KitItemNumber
        {
            get { return _kitItemNumber; }
            set
            {
                if (_kitItemNumber != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDKITITEMNUMBER_PROP, _kitItemNumber, "_kitItemNumber");
                    _kitItemNumber = value;
                    PropertyHasChanged(PickListSchema.FIELDKITITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(PickListSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region User1

        /// <summary>
        /// Gets or sets the value for <see cref="User1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User1"/>.
        /// </summary>
        [DataMember]
        public String User1
        {
            get { return _user1; }
            set
            {
                if (_user1 != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER1_PROP, _user1, "_user1");
                    _user1 = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER1_PROP);
                }
            }
        }

        #endregion

        #region User2

        /// <summary>
        /// Gets or sets the value for <see cref="User2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User2"/>.
        /// </summary>
        [DataMember]
        public String User2
        {
            get { return _user2; }
            set
            {
                if (_user2 != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER2_PROP, _user2, "_user2");
                    _user2 = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER2_PROP);
                }
            }
        }

        #endregion

        #region User3

        /// <summary>
        /// Gets or sets the value for <see cref="User3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User3"/>.
        /// </summary>
        [DataMember]
        public String User3
        {
            get { return _user3; }
            set
            {
                if (_user3 != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER3_PROP, _user3, "_user3");
                    _user3 = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER3_PROP);
                }
            }
        }

        #endregion

        #region User4

        /// <summary>
        /// Gets or sets the value for <see cref="User4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User4"/>.
        /// </summary>
        [DataMember]
        public String User4
        {
            get { return _user4; }
            set
            {
                if (_user4 != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER4_PROP, _user4, "_user4");
                    _user4 = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER4_PROP);
                }
            }
        }

        #endregion

        #region User5

        /// <summary>
        /// Gets or sets the value for <see cref="User5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User5"/>.
        /// </summary>
        [DataMember]
        public String User5
        {
            get { return _user5; }
            set
            {
                if (_user5 != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER5_PROP, _user5, "_user5");
                    _user5 = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER5_PROP);
                }
            }
        }

        #endregion

        #region User6

        /// <summary>
        /// Gets or sets the value for <see cref="User6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User6"/>.
        /// </summary>
        [DataMember]
        public String User6
        {
            get { return _user6; }
            set
            {
                if (_user6 != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER6_PROP, _user6, "_user6");
                    _user6 = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER6_PROP);
                }
            }
        }

        #endregion

        #region User1Desc

        /// <summary>
        /// Gets or sets the value for <see cref="User1Desc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User1Desc"/>.
        /// </summary>
        [DataMember]
        public String User1Desc
        {
            get { return _user1Desc; }
            set
            {
                if (_user1Desc != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER1DESC_PROP, _user1Desc, "_user1Desc");
                    _user1Desc = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER1DESC_PROP);
                }
            }
        }

        #endregion

        #region User2Desc

        /// <summary>
        /// Gets or sets the value for <see cref="User2Desc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User2Desc"/>.
        /// </summary>
        [DataMember]
        public String User2Desc
        {
            get { return _user2Desc; }
            set
            {
                if (_user2Desc != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER2DESC_PROP, _user2Desc, "_user2Desc");
                    _user2Desc = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER2DESC_PROP);
                }
            }
        }

        #endregion

        #region User3Desc

        /// <summary>
        /// Gets or sets the value for <see cref="User3Desc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User3Desc"/>.
        /// </summary>
        [DataMember]
        public String User3Desc
        {
            get { return _user3Desc; }
            set
            {
                if (_user3Desc != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER3DESC_PROP, _user3Desc, "_user3Desc");
                    _user3Desc = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER3DESC_PROP);
                }
            }
        }

        #endregion

        #region User4Desc

        /// <summary>
        /// Gets or sets the value for <see cref="User4Desc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User4Desc"/>.
        /// </summary>
        [DataMember]
        public String User4Desc
        {
            get { return _user4Desc; }
            set
            {
                if (_user4Desc != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER4DESC_PROP, _user4Desc, "_user4Desc");
                    _user4Desc = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER4DESC_PROP);
                }
            }
        }

        #endregion

        #region User5Desc

        /// <summary>
        /// Gets or sets the value for <see cref="User5Desc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User5Desc"/>.
        /// </summary>
        [DataMember]
        public String User5Desc
        {
            get { return _user5Desc; }
            set
            {
                if (_user5Desc != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER5DESC_PROP, _user5Desc, "_user5Desc");
                    _user5Desc = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER5DESC_PROP);
                }
            }
        }

        #endregion

        #region User6Desc

        /// <summary>
        /// Gets or sets the value for <see cref="User6Desc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PickListSchema.User6Desc"/>.
        /// </summary>
        [DataMember]
        public String User6Desc
        {
            get { return _user6Desc; }
            set
            {
                if (_user6Desc != value)
                {
                    OnPropertyChanging(PickListSchema.FIELDUSER6DESC_PROP, _user6Desc, "_user6Desc");
                    _user6Desc = value;
                    PropertyHasChanged(PickListSchema.FIELDUSER6DESC_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _pickListNo;
        private String _cribEmplNumber;
        private String _cribEmplName;
        private String _employeeNumber;
        private String _employeeName;
        private String _itemNumber;
        private String _itemName;
        private String _kitItemNumber;
        private Int32? _quantity;
        private String _user1;
        private String _user2;
        private String _user3;
        private String _user4;
        private String _user5;
        private String _user6;
        private String _user1Desc;
        private String _user2Desc;
        private String _user3Desc;
        private String _user4Desc;
        private String _user5Desc;
        private String _user6Desc;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _pickListNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_pickListNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_pickListNo":
                        return _pickListNo;
                    case "_cribEmplNumber":
                        return _cribEmplNumber;
                    case "_cribEmplName":
                        return _cribEmplName;
                    case "_employeeNumber":
                        return _employeeNumber;
                    case "_employeeName":
                        return _employeeName;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_itemName":
                        return _itemName;
                    case "_kitItemNumber":
                        return _kitItemNumber;
                    case "_quantity":
                        return _quantity;
                    case "_user1":
                        return _user1;
                    case "_user2":
                        return _user2;
                    case "_user3":
                        return _user3;
                    case "_user4":
                        return _user4;
                    case "_user5":
                        return _user5;
                    case "_user6":
                        return _user6;
                    case "_user1Desc":
                        return _user1Desc;
                    case "_user2Desc":
                        return _user2Desc;
                    case "_user3Desc":
                        return _user3Desc;
                    case "_user4Desc":
                        return _user4Desc;
                    case "_user5Desc":
                        return _user5Desc;
                    case "_user6Desc":
                        return _user6Desc;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_pickListNo":
                        _pickListNo = (Int32)value;
                        break;
                    case "_cribEmplNumber":
                        _cribEmplNumber = (String)value;
                        break;
                    case "_cribEmplName":
                        _cribEmplName = (String)value;
                        break;
                    case "_employeeNumber":
                        _employeeNumber = (String)value;
                        break;
                    case "_employeeName":
                        _employeeName = (String)value;
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_itemName":
                        _itemName = (String)value;
                        break;
                    case "_kitItemNumber":
                        _kitItemNumber = (String)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_user1":
                        _user1 = (String)value;
                        break;
                    case "_user2":
                        _user2 = (String)value;
                        break;
                    case "_user3":
                        _user3 = (String)value;
                        break;
                    case "_user4":
                        _user4 = (String)value;
                        break;
                    case "_user5":
                        _user5 = (String)value;
                        break;
                    case "_user6":
                        _user6 = (String)value;
                        break;
                    case "_user1Desc":
                        _user1Desc = (String)value;
                        break;
                    case "_user2Desc":
                        _user2Desc = (String)value;
                        break;
                    case "_user3Desc":
                        _user3Desc = (String)value;
                        break;
                    case "_user4Desc":
                        _user4Desc = (String)value;
                        break;
                    case "_user5Desc":
                        _user5Desc = (String)value;
                        break;
                    case "_user6Desc":
                        _user6Desc = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public PickList()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="PickList"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class PickListSchema
    {
        public const string FIELDPICKLISTNO_PROP = "PickListNo";
        public const string FIELDCRIBEMPLNUMBER_PROP = "CribEmplNumber";
        public const string FIELDCRIBEMPLNAME_PROP = "CribEmplName";
        public const string FIELDEMPLOYEENUMBER_PROP = "EmployeeNumber";
        public const string FIELDEMPLOYEENAME_PROP = "EmployeeName";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDITEMNAME_PROP = "ItemName";
        public const string FIELDKITITEMNUMBER_PROP = "KitItemNumber";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDUSER1_PROP = "User1";
        public const string FIELDUSER2_PROP = "User2";
        public const string FIELDUSER3_PROP = "User3";
        public const string FIELDUSER4_PROP = "User4";
        public const string FIELDUSER5_PROP = "User5";
        public const string FIELDUSER6_PROP = "User6";
        public const string FIELDUSER1DESC_PROP = "User1Desc";
        public const string FIELDUSER2DESC_PROP = "User2Desc";
        public const string FIELDUSER3DESC_PROP = "User3Desc";
        public const string FIELDUSER4DESC_PROP = "User4Desc";
        public const string FIELDUSER5DESC_PROP = "User5Desc";
        public const string FIELDUSER6DESC_PROP = "User6Desc";
        public const string PickListNo = "PICKLISTNO";
        public const string CribEmplNumber = "CRIBEMPLNUMBER";
        public const string CribEmplName = "CRIBEMPLNAME";
        public const string EmployeeNumber = "EMPLOYEENUMBER";
        public const string EmployeeName = "EMPLOYEENAME";
        public const string ItemNumber = "ITEMNUMBER";
        public const string ItemName = "ITEMNAME";
        public const string KitItemNumber = "KITITEMNUMBER";
        public const string Quantity = "QUANTITY";
        public const string User1 = "USER1";
        public const string User2 = "USER2";
        public const string User3 = "USER3";
        public const string User4 = "USER4";
        public const string User5 = "USER5";
        public const string User6 = "USER6";
        public const string User1Desc = "USER1DESC";
        public const string User2Desc = "USER2DESC";
        public const string User3Desc = "USER3DESC";
        public const string User4Desc = "USER4DESC";
        public const string User5Desc = "USER5DESC";
        public const string User6Desc = "USER6DESC";
    }
}
