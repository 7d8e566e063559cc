/*
 * Rewrites sections of INI configuration text so that per-store keys match the crib's user table
 * list. Each public patch method loads the text with SharpConfig, runs the private patchers over
 * named sections, and returns either the text or the Configuration. Each private patcher walks
 * UserTableInfoList in order and writes key STORE{offset+i}, creating a missing key through
 * SetOrCreateValue. The list is loaded on first use from the crib number given to the constructor
 * and then kept. The offset is shared instance state: the AMS path sets it to 3, and that value
 * holds for later calls on the same object.
 */
using System;
using System.Configuration;
using System.IO;
using SharpConfig;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Diagnostics;

namespace ValviVik.PrireZa.BOL.Mobile
{
    public sealed class IniPatcher
    {
        /// <summary>
        /// Crib number used only to load the table list on first access.
        /// </summary>
        int _crib;

        /// <summary>
        /// First STORE number written: with 4, table index 0 becomes STORE4 and index 1 becomes
        /// STORE5. GetPatchedAMSServiceConfig replaces it with 3.
        /// </summary>
        int _UserTableOffset = 4;
        UserTableInfoList _userTableInfoList;

        /// <summary>
        /// The table list is loaded lazily from the crib number passed to the constructor.
        /// </summary>
        public UserTableInfoList UserTableInfoList
        {
            get
            {
                if (_userTableInfoList is null)
                {
                    _userTableInfoList = Crib.GetUserTableInfo(_crib);
                }
                return _userTableInfoList;
            }
            // Setting null makes the next read load the list again from the crib.
            set { _userTableInfoList = value; }
        }

        /// <summary>
        /// The current crib number is read once, when the object is constructed.
        /// </summary>
        public IniPatcher() : this(Crib.CurrentCribNo)
        {
        }

        public IniPatcher(int nCrib)
        {
            _crib = nCrib;
        }

        public int UserTableOffset
        {
            get
            {
                return _UserTableOffset;
            }
            set
            {
                _UserTableOffset = value;
            }
        }
        /// <summary>
        /// Both required sections get the same 0/1/2 flags, and labels and triggers go to the BATCH
        /// sections. Throws InvalidOperationException if any of the four sections is missing,
        /// because each patcher requires its section.
        /// </summary>
        public string PatchMobileServiceINI(Stream input)
        {
            var cfg = SharpConfig.Configuration.Load(input, ParseFlags.Trim);
            PatchRequiredIssue(cfg, "REQUIRED ISSUE");
            PatchRequiredIssue(cfg, "REQUIRED BULK");

            PatchLabels(cfg, "BATCH LABELS");
            PatchTriggers(cfg, "BATCH TRIGGERS");

            return cfg.GetText();
        }
        public string PatchAMSServiceINI(Stream input)
        {
            return GetPatchedAMSServiceConfig(input).GetText();
        }
        public SharpConfig.Configuration GetPatchedAMSServiceConfig(Stream input)
        {
            var cfg = SharpConfig.Configuration.Load(input, ParseFlags.Trim);
            return GetPatchedAMSServiceConfig(cfg);
        }
        /// <summary>
        /// Patches an already loaded configuration in place and returns the same object. Unlike the
        /// mobile path, it uses LABELS and TRIGGERS without the BATCH prefix and also updates the
        /// status interval.
        /// </summary>
        public SharpConfig.Configuration GetPatchedAMSServiceConfig(SharpConfig.Configuration config)
        {
            // This overwrites the instance field, so any later call on this object, including
            // PatchMobileServiceINI, also starts at STORE3.
            _UserTableOffset = 3;

            PatchRequiredIssue(config, "REQUIRED ISSUE");
            PatchLabels(config, "LABELS");
            PatchTriggers(config, "TRIGGERS");
            PatchStatusReportInterval(config);

            return config;
        }

        /// <summary>
        /// Writes one flag per table: 1 when the table is required for issue, otherwise 2 when it
        /// is used, otherwise 0. Example at offset 4: a used but optional third table gives
        /// STORE6=2.
        /// </summary>
        private void PatchRequiredIssue(SharpConfig.Configuration config, string section)
        {
             var requiredIssueSection = config[section];
            if (!(requiredIssueSection is null))
            {
                for (int i = 0; i < UserTableInfoList.Count; i++)
                {
                    string strKey = string.Format("STORE{0}", UserTableOffset + i);
                    var userTableInfo = UserTableInfoList[i];
                    string strRequired;
                    if (userTableInfo.IsRequired(UserTableInfo.context.Issue))
                    {
                        strRequired = "1";
                    }
                    else if (userTableInfo.IsUsed())
                    {
                        strRequired = "2";     // special mobile designation
                    }
                    else
                    {
                        strRequired = "0";
                    }
                    SetOrCreateValue(requiredIssueSection, strKey, strRequired);
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format("{0} section not found in .INI file", section));
            }
        }

        /// <summary>
        /// Writes each used table's name, and unused ones get a 1-based placeholder. For example,
        /// unused index 2 at offset 4 becomes STORE6=USER 3.
        /// </summary>
        private void PatchLabels(SharpConfig.Configuration config, string section)
        {
            var labelsSection = config[section];
            if (!(labelsSection is null))
            {
                for (int i = 0; i < UserTableInfoList.Count; i++)
                {
                    string strKey = string.Format("STORE{0}", UserTableOffset + i);
                    string strValue = UserTableInfoList[i].IsUsed() ? UserTableInfoList[i].Name : "USER " + (i + 1).ToString();
                    SetOrCreateValue(labelsSection, strKey, strValue);
                }
            }
            else
            {
                throw new InvalidOperationException(section + "section not found in .INI file");
            }
        }

        /// <summary>
        /// The trigger is the table's bar code character. It is empty when the table is unused or
        /// the character is the null char or whitespace, so an existing key is cleared rather than
        /// left with an old value.
        /// </summary>
        private void PatchTriggers(SharpConfig.Configuration config, string section)
        {
            var triggersSection = config[section];
            if (!(triggersSection is null))
            {
                for (int i = 0; i < UserTableInfoList.Count; i++)
                {
                    var key = string.Format("STORE{0}", UserTableOffset + i);
                    var value = string.Empty;
                    if (UserTableInfoList[i].IsUsed())
                    {
                        var barCodeChar = UserTableInfoList[i].BarCodeCharacter;
                        if (barCodeChar != default(char))
                        {
                            if (!char.IsWhiteSpace(barCodeChar))
                            {
                                value = barCodeChar.ToString();
                            }
                        }
                    }
                    SetOrCreateValue(triggersSection, key, value);
                }
            }
            else
            {
                throw new InvalidOperationException(section + "section not found in .INI file");
            }
        }

        /// <summary>
        /// Runs only when NetStatFrequencyType reads as 1, and writes NetStatInterval multiplied by
        /// 60, so 60 becomes 3600. A missing OPTIONS section is skipped silently, unlike the
        /// sections the other patchers require.
        /// </summary>
        private void PatchStatusReportInterval(SharpConfig.Configuration config)
        {
            if (GlobalSettingsCache.Get("ATR", "NetStatFrequencyType", 1) == 1)
            {
                var statusFreqSection = config["OPTIONS"];
                if (!(statusFreqSection is null))
                {
                    SetOrCreateValue(statusFreqSection, "STATUSINTERVAL", (GlobalSettingsCache.Get("ATR", "NetStatInterval", 60) * 60).ToString());
                }
                
            }
        }
        /// <summary>
        /// Adds LANGUAGE to MODES only when the key is absent, so an existing value is kept. With
        /// no MODES section nothing is added and the loaded text is returned.
        /// </summary>
        public string PatchLanguage(Stream input, string locale)
        {
            var cfg = SharpConfig.Configuration.Load(input, ParseFlags.Trim);
            var modesSection = cfg["MODES"];
            if (!(modesSection is null))
            {
                if (modesSection["LANGUAGE"] is null)
                {
                    SetOrCreateValue(modesSection, "LANGUAGE", locale);
                }
            }
            return cfg.GetText();
        }

        /// <summary>
        /// Updates an existing setting in place, or appends a new one at the end of the section
        /// when the lookup returns null.
        /// </summary>
        private static void SetOrCreateValue(SettingCategory category, string label, string value)
        {
            var setting = category[label];
            if (setting is null)
            {
                setting = new Setting(label, value);
                category.Settings.Add(setting);
            }
            else
            {
                setting.Value = value;
            }
        }
    }
}
