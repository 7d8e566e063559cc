/*
 * Holds one upload template record as a persistable object derived from PersistBase: a string
 * TemplateID key, short Tabs and HeaderRow values, an int JobID and the strings PrireZaTable and
 * TemplateName. Callers get an instance from GetNullEntry because the constructor is protected.
 * The public properties and the IObjectHelper indexer read and write the same six fields. Only the
 * properties call the change hooks, so access by field name changes state without any
 * notification. Instances sort by TemplateID through CompareTo.
 */
using System;
using System.ComponentModel;
using Csla.Server;
using PrireZa.ImportManager.Data.Util;
using WelsaZa;

namespace PrireZa.ImportManager.Data
{
    /// <summary>
    /// This is a generated <see cref="UploadTemplate"/> business object.
    /// This class is a root object.
    /// </summary>
    [Serializable]
    [DataObject(true)]
    public class UploadTemplate : PersistBase<UploadTemplate>, IObjectHelper, IComparable<UploadTemplate>
    {
        #region Attributes

        /// <summary>
        /// GetNullEntry hands back these defaults: null for the three strings and zero for the
        /// numeric fields. The field names also serve as string keys in the change hooks,
        /// GetPrimaryKeyMember and the IObjectHelper indexer, so renaming a field means updating
        /// every literal that spells it.
        /// </summary>
        private string _templateID = null;
        private short _tabs = 0;
        private short _headerRow = 0;
        private String _prireZaTable = null;
        private int _jobID = 0;
        private String _templateName = null;

        #endregion

        #region New Static

        /// <summary>
        /// Factory method. Creates a new <see cref="UploadTemplate"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="UploadTemplate"/> object.</returns>
        public static UploadTemplate GetNullEntry()
        {
            // Returns a fresh object with every field at its declared default; no data is read
            // here.
            return new UploadTemplate();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the TemplateID value.
        /// </summary>
        /// <value>The TemplateID value.</value>
        [global::System.ComponentModel.DataObjectField(true, false)]
        public string TemplateID
        {
            get
            {
                return _templateID;
            }
            set
            {
                // String inequality compares contents, so assigning an equal TemplateID calls
                // neither hook. When the value differs, OnPropertyChanging receives the old value
                // and the field name before the assignment, and OnPropertyChanged runs after it.
                // The other setters here follow the same order.
                if (_templateID != value)
                {
                    OnPropertyChanging("TemplateID", _templateID, "_templateID");
                    _templateID = value;
                    OnPropertyChanged("TemplateID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Tabs value.
        /// </summary>
        /// <value>The Tabs value.</value>
        public short Tabs
        {
            get
            {
                return _tabs;
            }
            set
            {
                if (_tabs != value)
                {
                    OnPropertyChanging("Tabs", _tabs, "_tabs");
                    _tabs = value;
                    OnPropertyChanged("Tabs");
                }
            }
        }

        /// <summary>
        /// Gets or sets the HeaderRow value.
        /// </summary>
        /// <value>The HeaderRow value.</value>
        public short HeaderRow
        {
            get
            {
                return _headerRow;
            }
            set
            {
                if (_headerRow != value)
                {
                    OnPropertyChanging("HeaderRow", _headerRow, "_headerRow");
                    _headerRow = value;
                    OnPropertyChanged("HeaderRow");
                }
            }
        }

        /// <summary>
        /// Gets or sets the PrireZaTable value.
        /// </summary>
        /// <value>The PrireZaTable value.</value>
        public String PrireZaTable
        {
            get
            {
                return _prireZaTable;
            }
            set
            {
                if (_prireZaTable != value)
                {
                    OnPropertyChanging("PrireZaTable", _prireZaTable, "_prireZaTable");
                    _prireZaTable = value;
                    OnPropertyChanged("PrireZaTable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobID value.
        /// </summary>
        /// <value>The JobID value.</value>
        [global::System.ComponentModel.DataObjectField(true, false)]
        public int JobID
        {
            // DataObjectField also flags JobID as a key field for data-binding tools, yet
            // GetPrimaryKeyValue reports only _templateID.
            get
            {
                return _jobID;
            }
            set
            {
                if (_jobID != value)
                {
                    OnPropertyChanging("JobID", _jobID, "_jobID");
                    _jobID = value;
                    OnPropertyChanged("JobID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the TemplateName value.
        /// </summary>
        /// <value>The TemplateName value.</value>
        public String TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                if (_templateName != value)
                {
                    OnPropertyChanging("TemplateName", _templateName, "_templateName");
                    _templateName = value;
                    OnPropertyChanged("TemplateName");
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadTemplate"/> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        protected UploadTemplate() { /* require use of factory method */ }

        #endregion

        #region Do not modify

        public override object GetPrimaryKeyValue()
        {
            // The key is the raw TemplateID string, which stays null on an object from
            // GetNullEntry until a value is assigned.
            return _templateID;
        }

        protected override string GetPrimaryKeyMember()
        {
            // Must name the same field that GetPrimaryKeyValue returns and that the indexer
            // accepts as a case.
            return "_templateID";
        }

        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Matching is exact and case-sensitive on field names, not property names:
                // "_templateID" matches, while "TemplateID" falls to the default and throws.
                switch (memberName)
                {
                    case "_templateID":
                        return _templateID;
                    case "_tabs":
                        return _tabs;
                    case "_headerRow":
                        return _headerRow;
                    case "_prireZaTable":
                        return _prireZaTable;
                    case "_jobID":
                        return _jobID;
                    case "_templateName":
                        return _templateName;
                    default:
                        throw new Exception(String.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
                }
            }
            set
            {
                // While loading, a null leaves the field at its current value instead of
                // overwriting it, so no null is ever unboxed into a short or int field. Outside
                // loading, a null is stored for the string members and throws on unboxing for the
                // value-type ones.
                if (value == null && IsLoading) return;
                switch (memberName)
                {
                    case "_templateID":
                        _templateID = (string)value;
                        break;
                    case "_tabs":
                        // Unboxing needs a boxed short exactly; a boxed int holding the same
                        // number throws InvalidCastException.
                        _tabs = (short)value;
                        break;
                    case "_headerRow":
                        _headerRow = (short)value;
                        break;
                    case "_prireZaTable":
                        _prireZaTable = (String)value;
                        break;
                    case "_jobID":
                        _jobID = (int)value;
                        break;
                    case "_templateName":
                        _templateName = (String)value;
                        break;
                    default:
                        throw new Exception(String.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
                }
            }
        }
        #endregion

        #region IComparable<UploadTemplate> Members

        public int CompareTo(UploadTemplate other)
        {
            // Culture-sensitive comparison of TemplateIDs, where a null ID sorts before any
            // non-null one. The other object must not be null, because its field is read directly.
            return string.Compare(_templateID, other._templateID);
        }

        #endregion
    }
}
