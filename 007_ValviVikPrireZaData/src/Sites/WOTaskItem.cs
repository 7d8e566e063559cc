using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// An item a work order task needs: the quantity asked for and used, and whether it is complete.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class WOTaskItem : PersistBase<WOTaskItem>,
        WelsaZa.IObjectHelper
    {
        #region WOTaskItemNo

        /// <summary>
        /// Gets or sets the value for <see cref="WOTaskItemNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.WOTaskItemNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 WOTaskItemNo
        {
            get { return _wOTaskItemNo; }
            set
            {
                if (_wOTaskItemNo != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDWOTASKITEMNO_PROP, _wOTaskItemNo, "_wOTaskItemNo");
                    _wOTaskItemNo = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDWOTASKITEMNO_PROP);
                }
            }
        }

        #endregion

        #region WONo

        /// <summary>
        /// Gets or sets the value for <see cref="WONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.WONo"/>.
        /// </summary>
        [DataMember]
        public Int32? WONo
        {
            get { return _wONo; }
            set
            {
                if (_wONo != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDWONO_PROP, _wONo, "_wONo");
                    _wONo = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDWONO_PROP);
                }
            }
        }

        #endregion

        #region TaskItemNo

        /// <summary>
        /// Gets or sets the value for <see cref="TaskItemNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.TaskItemNo"/>.
        /// </summary>
        [DataMember]
        public Int32? TaskItemNo
        {
            get { return _taskItemNo; }
            set
            {
                if (_taskItemNo != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDTASKITEMNO_PROP, _taskItemNo, "_taskItemNo");
                    _taskItemNo = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDTASKITEMNO_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 0)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region TaskQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="TaskQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.TaskQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 1)]
        public Int32? TaskQuantity
        {
            get { return _taskQuantity; }
            set
            {
                if (_taskQuantity != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDTASKQUANTITY_PROP, _taskQuantity, "_taskQuantity");
                    _taskQuantity = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDTASKQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region ActualQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="ActualQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.ActualQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Used", 2)]
        public Int32? ActualQuantity
        {
            get { return _actualQuantity; }
            set
            {
                if (_actualQuantity != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDACTUALQUANTITY_PROP, _actualQuantity, "_actualQuantity");
                    _actualQuantity = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDACTUALQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region WOTIComplete

        /// <summary>
        /// Gets or sets the value for <see cref="WOTIComplete"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.WOTIComplete"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Complete", 3)]
        public Boolean? WOTIComplete
        {
            get { return _wOTIComplete; }
            set
            {
                if (_wOTIComplete != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDWOTICOMPLETE_PROP, _wOTIComplete, "_wOTIComplete");
                    _wOTIComplete = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDWOTICOMPLETE_PROP);
                }
            }
        }

        #endregion

        #region WOTIStatusDate

        /// <summary>
        /// Gets or sets the value for <see cref="WOTIStatusDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WOTaskItemSchema.WOTIStatusDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? WOTIStatusDate
        {
            get { return _wOTIStatusDate; }
            set
            {
                if (_wOTIStatusDate != value)
                {
                    OnPropertyChanging(WOTaskItemSchema.FIELDWOTISTATUSDATE_PROP, _wOTIStatusDate, "_wOTIStatusDate");
                    _wOTIStatusDate = value;
                    PropertyHasChanged(WOTaskItemSchema.FIELDWOTISTATUSDATE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _wOTaskItemNo;//: IntegerField;
        private Int32? _wONo;//: IntegerField;
        private Int32? _taskItemNo;//: IntegerField;
        private String _itemNumber;//: StringField;
        private Int32? _taskQuantity;//: IntegerField;
        private Int32? _actualQuantity;//: IntegerField;
        private Boolean? _wOTIComplete;//: FlagField;
        private DateTime? _wOTIStatusDate;//: AnsiDateTimeField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _wOTaskItemNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_wOTaskItemNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_wOTaskItemNo":
                        return _wOTaskItemNo;
                    case "_wONo":
                        return _wONo;
                    case "_taskItemNo":
                        return _taskItemNo;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_taskQuantity":
                        return _taskQuantity;
                    case "_actualQuantity":
                        return _actualQuantity;
                    case "_wOTIComplete":
                        return _wOTIComplete;
                    case "_wOTIStatusDate":
                        return _wOTIStatusDate;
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
                    case "_wOTaskItemNo":
                        _wOTaskItemNo = Convert.ToInt32(value);
                        break;
                    case "_wONo":
                        _wONo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_taskItemNo":
                        _taskItemNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_taskQuantity":
                        _taskQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_actualQuantity":
                        _actualQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_wOTIComplete":
                        _wOTIComplete = (Boolean?)value;
                        break;
                    case "_wOTIStatusDate":
                        _wOTIStatusDate = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public WOTaskItem()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="WOTaskItem"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class WOTaskItemSchema
    {
        public const string FIELDWOTASKITEMNO_PROP = "WOTaskItemNo";
        public const string FIELDWONO_PROP = "WONo";
        public const string FIELDTASKITEMNO_PROP = "TaskItemNo";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDTASKQUANTITY_PROP = "TaskQuantity";
        public const string FIELDACTUALQUANTITY_PROP = "ActualQuantity";
        public const string FIELDWOTICOMPLETE_PROP = "WOTIComplete";
        public const string FIELDWOTISTATUSDATE_PROP = "WOTIStatusDate";
    }
}
