/*
 * Holds, reads and saves the value of one node of the options tree. A node gets its OptionInfo row
 * from DataPortal_Fetch. ReadValue then loads the value from the global or local settings cache,
 * with the row's type flags choosing the .NET type. Setting OptionValue converts the input to that
 * type and marks the node changed against the value read. Update writes the value back, then runs
 * the row's command and its OnSaved hook. Radio buttons of one choice share one stored index, and
 * flag check boxes share one stored number with a bit each; both rely on OptionInfo's group index
 * and leader. ParentList links the sibling nodes so that choosing a radio clears the others and
 * rules can be rechecked across nodes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Options
{
    /// <summary>
    /// One node of the options tree (OptionTreeObjectList): the row it shows (NodeData), its place
    /// in the tree (NodeID, ParentNodeID) and its value. The value is read from the installation's
    /// settings (GLOBALSETTINGS through GlobalSettingsCache) or, for a local option, from this
    /// machine's appSettings, and is written back to the same place when the list is saved.
    /// Check boxes hold a bool, radio buttons a bool (chosen or not; the choice is stored as the
    /// index of the chosen button), flag check boxes a bool (one bit of the stored number), values
    /// an int, a decimal or a string.
    /// </summary>
    [Serializable]
    public class OptionTreeObject : TransactionableObject<OptionTreeObject>
    {
        /// <summary>
        /// The row of this node, set only by DataPortal_Fetch. OptionValue must not be set before
        /// that, because its setter reads the row's type.
        /// </summary>
        private OptionInfo _nodeData;
        private int _nodeID;
        private int _parentNodeID;
        /// <summary>
        /// The current value, already converted by ConvertValue or LoadValue, so it is a bool, int,
        /// decimal or string that matches what LoadValue returns for the same row.
        /// </summary>
        private object _optionValue;
        /// <summary>
        /// The value at the last ReadValue or successful Update. IsChanged compares it with the
        /// current value through Equals, so both must have the same boxed type: an int 5 and a
        /// decimal 5 would count as changed.
        /// </summary>
        private object _originalValue;

        /// <summary>
        /// Not serialized, so after the object crosses the data portal this is null. Radio clearing
        /// and RecheckOptionBusinessRules then do nothing until the list is set again.
        /// </summary>
        [NotUndoable, NonSerialized]
        private IEnumerable<OptionTreeObject> _parentList;

        protected OptionTreeObject()
        {
        }

        #region Properties
        public OptionInfo NodeData
        {
            get { return _nodeData; }
        }

        public int NodeID
        {
            get { return _nodeID; }
            set { _nodeID = value; }
        }

        public int ParentNodeID
        {
            get { return _parentNodeID; }
            set { _parentNodeID = value; }
        }

        /// <summary>The nodes of the same tree (queryable, for looking up sibling options).</summary>
        public IEnumerable<OptionTreeObject> ParentList
        {
            // Each get wraps the stored sequence again; a null list stays null.
            get { return _parentList == null ? null : _parentList.AsQueryable(); }
            set { _parentList = value; }
        }

        public bool IsLocal
        {
            get { return _nodeData != null && _nodeData.IsLocal; }
        }

        /// <summary>Whether the current user may change this option (its permission, when it has one).</summary>
        public bool CanEdit
        {
            get
            {
                // A row without both a section and a key, such as a heading, is never editable.
                if (_nodeData == null || !_nodeData.HasValue)
                    return false;
                if (string.IsNullOrEmpty(_nodeData.Permission))
                    return true;
                // A super user may change any option whatever its permission.
                return SecurityManager.Global.CurrentIsSuperUser || SecurityManager.Global.CurrentUserHasAccessTo(_nodeData.Permission);
            }
        }

        public object OptionValue
        {
            get { return _optionValue; }
            set
            {
                // Conversion comes first, so "1", 1 and true all compare equal to a stored true
                // for a check box, and an equal value raises no change.
                object newValue = ConvertValue(value);
                if (!Equals(_optionValue, newValue))
                {
                    _optionValue = newValue;
                    PropertyHasChanged("OptionValue");

                    // Choosing a radio button clears the other buttons of its choice.
                    if (_nodeData.OptionTypeFlag == OptionFlags.OIF_RADIO && true.Equals(newValue) && _parentList != null)
                    {
                        foreach (OptionTreeObject other in _parentList)
                        {
                            if (!ReferenceEquals(other, this) && other.IsSameChoice(this) && true.Equals(other._optionValue))
                            {
                                other._optionValue = false;
                                other.PropertyHasChanged("OptionValue");
                            }
                        }
                    }

                    // Runs only on a real change, after any sibling buttons have been cleared.
                    if (_nodeData.ValueChanged != null)
                    {
                        _nodeData.ValueChanged(this);
                    }
                }
            }
        }

        /// <summary>Whether the value differs from the one read (or last saved).</summary>
        public bool IsChanged()
        {
            return !Equals(_optionValue, _originalValue);
        }
        #endregion

        #region Rules
        /// <summary>Sets up the rules of this node (the row's AddInstanceRulesHandler).</summary>
        public void InitializeInstanceBusinessRules()
        {
            if (_nodeData != null && _nodeData.AddInstanceRulesHandler != null)
            {
                _nodeData.AddInstanceRulesHandler(this);
            }
        }

        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName)
        {
            ValidationRules.AddInstanceRule<T>(handler, propertyName);
        }

        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, RuleArgs args)
        {
            ValidationRules.AddInstanceRule<T>(handler, args);
        }

        public void AddInstanceRule(RuleHandler handler, string propertyName)
        {
            ValidationRules.AddInstanceRule(handler, propertyName);
        }

        public void AddInstanceRule(RuleHandler handler, RuleArgs args)
        {
            ValidationRules.AddInstanceRule(handler, args);
        }

        /// <summary>Checks again the rules of the node of the tree whose label is labelResourceID.</summary>
        public void RecheckOptionBusinessRules(string labelResourceID)
        {
            if (_parentList == null)
                return;
            // Takes the first node whose label matches exactly (case-sensitive).
            OptionTreeObject node = _parentList.FirstOrDefault(x => x._nodeData != null && labelResourceID.Equals(x._nodeData.LabelResourceID));
            if (node != null)
            {
                node.ValidationRules.CheckRules("OptionValue");
            }
        }
        #endregion

        #region Reading and writing the value
        /// <summary>Reads the value from where the option is stored; the node is clean after.</summary>
        public void ReadValue()
        {
            // Marking the node old keeps a freshly read value from being saved back.
            _optionValue = LoadValue();
            _originalValue = _optionValue;
            MarkOld();
        }

        private object LoadValue()
        {
            OptionInfo info = _nodeData;
            if (info == null || !info.HasValue)
                return null;

            switch (info.OptionTypeFlag)
            {
                case OptionFlags.OIF_CHECKBOX:
                    if (info.IsFlagsValue)
                    {
                        // Example: a stored 5 (binary 101) gives true at group index 2 (bit 4) and
                        // false at index 1 (bit 2). DefaultText wins over DefaultValue throughout.
                        int flags = Read<int>(ToInt(info.DefaultText ?? info.DefaultValue));
                        return (flags & (1 << info.GetGroupIndex())) != 0;
                    }
                    return Read<bool>(ToBool(info.DefaultText ?? info.DefaultValue));
                case OptionFlags.OIF_RADIO:
                    OptionInfo leader = info.GetGroupLeader();
                    // The default comes from the group leader, so every button of a choice uses
                    // the same default. Example: a stored 2 makes the third button true and the
                    // others false.
                    int chosen = Read<int>(ToInt(leader.DefaultText ?? leader.DefaultValue));
                    return chosen == info.GetGroupIndex();
                default:
                    if ((info.Flags & OptionFlags.OIF_INTEGER) != 0)
                        return Read<int>(ToInt(info.DefaultText ?? info.DefaultValue));
                    if ((info.Flags & OptionFlags.OIF_FLOAT) != 0)
                        return Read<decimal>(ToDecimal(info.DefaultText ?? info.DefaultValue));
                    return Read<string>(ToText(info.DefaultText ?? info.DefaultValue));
            }
        }

        private T Read<T>(T defaultValue)
        {
            // Local options come from this machine's settings; all others come from the
            // installation's settings.
            if (IsLocal)
                return LocalSettingsCache.Get<T>(_nodeData.Section, _nodeData.Key, defaultValue);
            return GlobalSettingsCache.Get<T>(_nodeData.Section, _nodeData.Key, defaultValue);
        }

        private void Write<T>(T value)
        {
            if (IsLocal)
            {
                // The key is "Section\Key", bools are written as 1 or 0, and other values are
                // written in the invariant culture. Example: true gives "1" and 2.5 gives "2.5".
                WriteLocal(_nodeData.Section + "\\" + _nodeData.Key, Convert.ToString(value is bool ? (object)((bool)(object)value ? 1 : 0) : value, CultureInfo.InvariantCulture));
            }
            else
            {
                GlobalSettingsCache.Write<T>(_nodeData.Section, _nodeData.Key, value);
            }
        }

        /// <summary>Stores a local option in this application's appSettings (read by LocalSettingsCache).</summary>
        private static void WriteLocal(string name, string text)
        {
            // In a web request this opens the site's root web.config; otherwise it opens the
            // executable's configuration file.
            System.Configuration.Configuration config = System.Web.HttpContext.Current != null
                ? System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~")
                : ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            KeyValueConfigurationElement element = config.AppSettings.Settings[name];
            if (element == null)
                config.AppSettings.Settings.Add(name, text);
            else
                element.Value = text;
            // Only modified entries are saved, and the refresh makes the next appSettings read see
            // the new text.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Writes the value (when it changed) and runs the row's command and OnSaved hook, in the
        /// transaction of the list's save.
        /// </summary>
        public override void Update(TransactionContext context)
        {
            OptionInfo info = _nodeData;
            // A node with no storage, or one whose value is unchanged, is only marked clean:
            // nothing is written and no command or hook runs.
            if (info == null || !info.HasValue || !IsChanged())
            {
                MarkOld();
                return;
            }
            // The permission is checked at save time and throws before anything is written for
            // this node.
            if (!CanEdit)
            {
                throw new System.Security.SecurityException(string.Format("Permission {0} is required to change this option.", info.Permission));
            }

            switch (info.OptionTypeFlag)
            {
                case OptionFlags.OIF_CHECKBOX:
                    if (info.IsFlagsValue)
                    {
                        // This reads, changes and writes the number so the other bits of the same
                        // value are kept. Example: a stored 5 with index 1 switched on gives 7;
                        // the same 5 with index 2 switched off gives 1.
                        int bit = 1 << info.GetGroupIndex();
                        int flags = Read<int>(ToInt(info.DefaultText ?? info.DefaultValue));
                        Write<int>(true.Equals(_optionValue) ? (flags | bit) : (flags & ~bit));
                    }
                    else
                    {
                        Write<bool>(true.Equals(_optionValue));
                    }
                    break;
                case OptionFlags.OIF_RADIO:
                    // The chosen button writes the choice; the others of the choice write nothing.
                    if (true.Equals(_optionValue))
                    {
                        // The stored choice is the chosen button's position, which LoadValue
                        // compares with each button's group index.
                        Write<int>(info.GetGroupIndex());
                    }
                    break;
                default:
                    if ((info.Flags & OptionFlags.OIF_INTEGER) != 0)
                        Write<int>(ToInt(_optionValue));
                    else if ((info.Flags & OptionFlags.OIF_FLOAT) != 0)
                        Write<decimal>(ToDecimal(_optionValue));
                    else
                        Write<string>(ToText(_optionValue));
                    break;
            }

            // Every changed non-radio row runs its command. For a radio choice only the button now
            // chosen runs it, not the buttons just cleared.
            if (info.GetExecuteCommand != null && (info.OptionTypeFlag != OptionFlags.OIF_RADIO || true.Equals(_optionValue)))
            {
                Csla.CommandBase command = info.GetExecuteCommand(this);
                if (command != null)
                {
                    DataPortal.Execute(command);
                }
            }

            // This comes after the write and the command, so if either throws, the node still
            // counts as changed.
            _originalValue = _optionValue;
            MarkOld();

            // The hook runs after the node is clean, so it sees IsChanged as false.
            if (info.OnSaved != null)
            {
                info.OnSaved(this);
            }
        }
        #endregion

        #region Helpers
        private bool IsSameChoice(OptionTreeObject other)
        {
            // Locality must match too, so a local and a global radio with the same section and key
            // are separate choices.
            return _nodeData != null && other._nodeData != null
                && _nodeData.OptionTypeFlag == OptionFlags.OIF_RADIO
                && other._nodeData.OptionTypeFlag == OptionFlags.OIF_RADIO
                && IsLocal == other.IsLocal
                && string.Equals(_nodeData.Section, other._nodeData.Section, StringComparison.OrdinalIgnoreCase)
                && string.Equals(_nodeData.Key, other._nodeData.Key, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The value given, converted to the type this node holds.</summary>
        private object ConvertValue(object value)
        {
            OptionInfo info = _nodeData;
            if (info == null || !info.HasValue)
                return value;
            switch (info.OptionTypeFlag)
            {
                case OptionFlags.OIF_CHECKBOX:
                case OptionFlags.OIF_RADIO:
                    return ToBool(value);
                default:
                    if ((info.Flags & OptionFlags.OIF_INTEGER) != 0)
                        return value == null || (value is string && ((string)value).Trim().Length == 0) ? 0 : ToInt(value);
                    if ((info.Flags & OptionFlags.OIF_FLOAT) != 0)
                        return value == null || (value is string && ((string)value).Trim().Length == 0) ? 0M : ToDecimal(value);
                    return ToText(value);
            }
        }

        private static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool) return (bool)value;
            string s = value as string;
            if (s != null)
            {
                bool b;
                if (bool.TryParse(s.Trim(), out b)) return b;
                decimal d;
                // "true" and "False" parse as bools. Any other text counts as a number that is
                // true when non-zero: "1" is true, while "0" and "abc" are false.
                return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) && d != 0;
            }
            // Other types go through Convert.ToDecimal; for example an int 2 is true.
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0;
        }

        private static int ToInt(object value)
        {
            if (value == null) return 0;
            if (value is bool) return (bool)value ? 1 : 0;
            string s = value as string;
            if (s != null)
            {
                decimal d;
                // The text is parsed as a decimal with NumberStyles.Any in the invariant culture,
                // then truncated toward zero. Example: "1,000" gives 1000, "3.9" gives 3 and
                // "-2.5" gives -2; text that does not parse gives 0.
                return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
            // Convert.ToInt32 rounds to the nearest even number for fractional types, so a decimal
            // 2.5 gives 2, unlike the truncation of text above.
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        private static decimal ToDecimal(object value)
        {
            if (value == null) return 0M;
            if (value is bool) return (bool)value ? 1M : 0M;
            string s = value as string;
            if (s != null)
            {
                decimal d;
                return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0M;
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Text values: a string stays; a non-text default (false, 0) means empty.</summary>
        private static string ToText(object value)
        {
            if (value == null) return string.Empty;
            if (value is string) return (string)value;
            if (value is bool) return string.Empty;
            if (value is int && (int)value == 0) return string.Empty;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Data Access
        /// <summary>A node of the row given (DataPortal.Fetch&lt;OptionTreeObject&gt;(info)).</summary>
        protected override void DataPortal_Fetch(object criteria)
        {
            // This only attaches the row; the value stays unread until ReadValue is called.
            _nodeData = (OptionInfo)criteria;
        }
        #endregion

        public override string ToString()
        {
            // This shows the row's label resource id, or the base text when no row is attached.
            return _nodeData == null ? base.ToString() : _nodeData.LabelResourceID;
        }
    }
}
