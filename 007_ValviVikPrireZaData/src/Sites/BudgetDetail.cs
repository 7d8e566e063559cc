/*
 * Maps a row with an integer key and one optional integer onto a persistent object. Property
 * setters notify the PersistBase base class around each field change. The IObjectHelper indexer
 * lets the mapper read and write the two private fields by name, without notification. TransNumber
 * is the key, and its field name string is shared by GetPrimaryKeyMember, the setter's
 * OnPropertyChanging call and the indexer cases.
 */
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
    /// A counter row kept by number (TRANSNUMBER), as the licence manager stores its counts.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class BudgetDetail : PersistBase<BudgetDetail>,
        WelsaZa.IObjectHelper
    {
        #region TransNumber

        /// <summary>
        /// Gets or sets the value for <see cref="TransNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BudgetDetailSchema.TransNumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public Int32 TransNumber
        {
            get { return _transNumber; }
            set
            {
                if (_transNumber != value)
                {
                    OnPropertyChanging(BudgetDetailSchema.FIELDTRANSNUMBER_PROP, _transNumber, "_transNumber");
                    _transNumber = value;
                    PropertyHasChanged(BudgetDetailSchema.FIELDTRANSNUMBER_PROP);
                }
            }
        }

        #endregion

        #region BudgetTransNumber

        /// <summary>
        /// Gets or sets the value for <see cref="BudgetTransNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BudgetDetailSchema.BudgetTransNumber"/>.
        /// </summary>
        [DataMember]
        public Int32? BudgetTransNumber
        {
            get { return _budgetTransNumber; }
            set
            {
                // This is an Int32? comparison: 5 to 5 or null to null skips notification, while
                // null to 0 counts as a change because null and 0 differ.
                if (_budgetTransNumber != value)
                {
                    OnPropertyChanging(BudgetDetailSchema.FIELDBUDGETTRANSNUMBER_PROP, _budgetTransNumber, "_budgetTransNumber");
                    _budgetTransNumber = value;
                    PropertyHasChanged(BudgetDetailSchema.FIELDBUDGETTRANSNUMBER_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _transNumber;//: IntegerField;
        private Int32? _budgetTransNumber;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the same field that GetPrimaryKeyMember names and the indexer handles as
        /// "_transNumber"; renaming the field means changing all three places.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _transNumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_transNumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_transNumber":
                        return _transNumber;
                    case "_budgetTransNumber":
                        return _budgetTransNumber;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // A null while loading leaves both fields unchanged, for example 0 and null on a
                // new object, so a null column never reaches Convert.ToInt32 here.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_transNumber":
                        _transNumber = Convert.ToInt32(value);
                        break;
                    case "_budgetTransNumber":
                        // This branch receives null only outside loading, where it clears the
                        // value. Otherwise Convert.ToInt32 turns a boxed short 5 or long 5 into 5,
                        // and it throws OverflowException past the Int32 range.
                        _budgetTransNumber = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public BudgetDetail()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="BudgetDetail"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class BudgetDetailSchema
    {
        /// <summary>
        /// The values must match the property names, because the setters pass them as the name of
        /// the changed property.
        /// </summary>
        public const string FIELDTRANSNUMBER_PROP = "TransNumber";
        public const string FIELDBUDGETTRANSNUMBER_PROP = "BudgetTransNumber";
    }
}
