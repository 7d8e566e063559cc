using System;

namespace ValviVik.PrireZa.BOL.Options
{
    /// <summary>
    /// Describes one row of the options tree (see OptionManager's arrays): its type and display
    /// flags, the resource id of its label, where its value is stored (section and key), its
    /// default, the permission needed to change it, and the hooks a node of this row runs.
    /// </summary>
    public class OptionInfo
    {
        private readonly OptionFlags _flags;
        private readonly string _labelResourceID;
        private readonly string _section;
        private readonly string _key;
        private readonly object _defaultValue;
        private readonly string _permission;
        private readonly string _defaultText;

        public OptionInfo(OptionFlags flags, string labelResourceID, string section, string key)
            : this(flags, labelResourceID, section, key, null, null, null)
        {
        }

        public OptionInfo(OptionFlags flags, string labelResourceID, string section, string key, object defaultValue)
            : this(flags, labelResourceID, section, key, defaultValue, null, null)
        {
        }

        public OptionInfo(OptionFlags flags, string labelResourceID, string section, string key, object defaultValue, string permission)
            : this(flags, labelResourceID, section, key, defaultValue, permission, null)
        {
        }

        /// <param name="permission">Permission ("Group:Function") needed to change the option; null for none.</param>
        /// <param name="defaultText">The default as text; when given it wins over defaultValue (for a
        /// radio group, the index of the button chosen by default).</param>
        public OptionInfo(OptionFlags flags, string labelResourceID, string section, string key, object defaultValue, string permission, string defaultText)
        {
            _flags = flags;
            _labelResourceID = labelResourceID;
            _section = section;
            _key = key;
            _defaultValue = defaultValue;
            _permission = permission;
            _defaultText = defaultText;
        }

        #region Properties
        public OptionFlags Flags
        {
            get { return _flags; }
        }

        /// <summary>The type code of the row (the low four bits of Flags).</summary>
        public OptionFlags OptionTypeFlag
        {
            get { return _flags & OptionFlags.OIF_TYPEMASK; }
        }

        public string LabelResourceID
        {
            get { return _labelResourceID; }
        }

        public string Section
        {
            get { return _section; }
        }

        public string Key
        {
            get { return _key; }
        }

        public object DefaultValue
        {
            get { return _defaultValue; }
        }

        public string DefaultText
        {
            get { return _defaultText; }
        }

        public string Permission
        {
            get { return _permission; }
        }

        /// <summary>Whether the row stores a value (it names a section and a key).</summary>
        public bool HasValue
        {
            get { return !string.IsNullOrEmpty(_section) && !string.IsNullOrEmpty(_key); }
        }

        public bool IsEnterprise
        {
            get { return (_flags & OptionFlags.OIF_ENTERPRISE) != 0; }
        }

        /// <summary>Stored on this machine rather than in the database.</summary>
        public bool IsLocal
        {
            get { return (_flags & (OptionFlags.OIF_LOCAL | OptionFlags.OIF_LOCALONLY)) != 0; }
        }

        public bool IsFlagsValue
        {
            get { return (_flags & OptionFlags.OIF_FLAGSVALUE) != 0; }
        }
        #endregion

        #region Hooks
        /// <summary>Adds the instance rules of a node of this row (called when the node is set up).</summary>
        public Action<OptionTreeObject> AddInstanceRulesHandler { get; set; }

        /// <summary>Runs after a node of this row has been saved.</summary>
        public Action<OptionTreeObject> OnSaved { get; set; }

        /// <summary>Runs when the value of a node of this row changes.</summary>
        public Action<OptionTreeObject> ValueChanged { get; set; }

        /// <summary>Gives the command to execute, in the save's transaction, when a node of this row is saved changed.</summary>
        public Func<OptionTreeObject, Csla.CommandBase> GetExecuteCommand { get; set; }
        #endregion

        /// <summary>
        /// The position of this row among the rows of the same list that share its section and key
        /// and its kind (radio buttons of one choice, or flag check boxes of one value); 0 when
        /// the row is alone.
        /// </summary>
        public int GetGroupIndex()
        {
            OptionInfo[] list = FindOwnerList();
            if (list == null)
                return 0;
            int index = 0;
            foreach (OptionInfo info in list)
            {
                if (ReferenceEquals(info, this))
                    return index;
                if (IsSameGroup(info))
                    index++;
            }
            return 0;
        }

        /// <summary>The first row of this row's radio group (this row when alone).</summary>
        public OptionInfo GetGroupLeader()
        {
            OptionInfo[] list = FindOwnerList();
            if (list != null)
            {
                foreach (OptionInfo info in list)
                {
                    if (ReferenceEquals(info, this) || IsSameGroup(info))
                        return info;
                }
            }
            return this;
        }

        private bool IsSameGroup(OptionInfo other)
        {
            return other.OptionTypeFlag == OptionTypeFlag
                && other.IsFlagsValue == IsFlagsValue
                && string.Equals(other.Section, Section, StringComparison.OrdinalIgnoreCase)
                && string.Equals(other.Key, Key, StringComparison.OrdinalIgnoreCase);
        }

        private OptionInfo[] FindOwnerList()
        {
            foreach (OptionManager.CategoryType type in new[] {
                OptionManager.CategoryType.Configuration, OptionManager.CategoryType.Ordering,
                OptionManager.CategoryType.PM, OptionManager.CategoryType.Performance,
                OptionManager.CategoryType.CNS })
            {
                OptionInfo[] list = OptionManager.GetOptionList(type);
                if (Array.IndexOf(list, this) >= 0)
                    return list;
            }
            return null;
        }

        public override string ToString()
        {
            return _labelResourceID;
        }
    }
}
