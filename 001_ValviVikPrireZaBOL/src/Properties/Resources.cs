/*
 * Serves localized text as static read-only string properties, one per resource key, for code that
 * needs labels, captions and messages without touching the resource store itself. Each getter
 * passes its own key, spelled the same as the property name, together with the shared
 * resourceCulture to the shared ResourceManager, and returns whatever GetString produces. No
 * property stores its result, so every read does a fresh lookup and reflects the resourceCulture
 * value in force at that moment. The properties share no other state and need no particular call
 * order; each only requires ResourceManager and resourceCulture to be usable when the getter runs.
 */
namespace ValviVik.PrireZa.BOL.Properties {
    
    
    public partial class Resources {
        
        /// <summary>
        /// GetString searches for the key starting at the culture it is given and then walks up
        /// through parent cultures to the neutral resources. For example, with resourceCulture set
        /// to fr-CA and an entry only in the neutral resources, the lookup tries fr-CA, then fr,
        /// then neutral, and returns the neutral text.
        /// </summary>
        public static string IDS_SERIALITEMCOST {
            get {
                return ResourceManager.GetString("IDS_SERIALITEMCOST", resourceCulture);
            }
        }
        
        /// <summary>
        /// If no culture on the fallback chain holds this key, GetString returns null instead of
        /// throwing. Code that concatenates, measures or formats the result should therefore be
        /// ready for a null value, not an empty string.
        /// </summary>
        public static string IDS_SERIALIZED {
            get {
                return ResourceManager.GetString("IDS_SERIALIZED", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is matched case-sensitively unless the ResourceManager has IgnoreCase turned on.
        /// A literal such as "IDS_SerializedItemMustBeIndividually" would therefore not find this
        /// entry and would come back as null.
        /// </summary>
        public static string IDS_SERIALIZEDITEMMUSTBEINDIVIDUALLY {
            get {
                return ResourceManager.GetString("IDS_SERIALIZEDITEMMUSTBEINDIVIDUALLY", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_SERIALIZEDNO and IDS_SERIALIZEDYES below are separate keys with separate entries.
        /// The getters return only display text, so any mapping to or from a boolean value happens
        /// in the caller.
        /// </summary>
        public static string IDS_SERIALIZEDNO {
            get {
                return ResourceManager.GetString("IDS_SERIALIZEDNO", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same lookup as the getter above, but with its own key. Editing one of these two entries
        /// has no effect on the other.
        /// </summary>
        public static string IDS_SERIALIZEDYES {
            get {
                return ResourceManager.GetString("IDS_SERIALIZEDYES", resourceCulture);
            }
        }
        
        /// <summary>
        /// When resourceCulture is null, GetString uses the calling thread's CurrentUICulture. Two
        /// threads with different UI cultures can then read different text from this same property
        /// at the same time.
        /// </summary>
        public static string IDS_SERIALNUMBER {
            get {
                return ResourceManager.GetString("IDS_SERIALNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter is static, so callers read it with no instance of Resources. Every read goes
        /// through the one shared ResourceManager rather than a per-object copy.
        /// </summary>
        public static string IDS_SERIALPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_SERIALPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        /// resourceCulture is read on every call, not captured once. Assigning a new culture
        /// changes what later reads return, while strings already held by callers stay as they
        /// were.
        /// </summary>
        public static string IDS_SERVERCOMPUTER {
            get {
                return ResourceManager.GetString("IDS_SERVERCOMPUTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_SERVERHARDWAREID and IDS_SERVERHARDWAREIDS differ only by the trailing S. Each is
        /// its own entry, and swapping the two literals would quietly show the wrong text rather
        /// than fail.
        /// </summary>
        public static string IDS_SERVERHARDWAREID {
            get {
                return ResourceManager.GetString("IDS_SERVERHARDWAREID", resourceCulture);
            }
        }
        
        public static string IDS_SERVERHARDWAREIDS {
            get {
                return ResourceManager.GetString("IDS_SERVERHARDWAREIDS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each getter ties exactly one property to one key. Adding or removing entries in the
        /// resource data does not change which key this property asks for.
        /// </summary>
        public static string IDS_SERVERREJECTEDEMAIL {
            get {
                return ResourceManager.GetString("IDS_SERVERREJECTEDEMAIL", resourceCulture);
            }
        }
        
        public static string IDS_SERVERREJECTEDFAX {
            get {
                return ResourceManager.GetString("IDS_SERVERREJECTEDFAX", resourceCulture);
            }
        }
        
        /// <summary>
        /// The string literal, not the property name, is what binds the property to the resource
        /// data. Renaming only the property keeps the lookup working, but changing only the literal
        /// breaks it, and GetString then returns null with no error.
        /// </summary>
        public static string IDS_SERVICEDOOROPEN {
            get {
                return ResourceManager.GetString("IDS_SERVICEDOOROPEN", resourceCulture);
            }
        }
        
        public static string IDS_SERVICEMODE {
            get {
                return ResourceManager.GetString("IDS_SERVICEMODE", resourceCulture);
            }
        }
        
        public static string IDS_SERVICEPANELOPEN {
            get {
                return ResourceManager.GetString("IDS_SERVICEPANELOPEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned text is not cached here. A caller that reads this property many times in a
        /// tight loop can keep the value in a local, though that copy will not follow a later
        /// change of resourceCulture.
        /// </summary>
        public static string IDS_SERVICEREQUESTPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_SERVICEREQUESTPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        /// A missing key yields null, but if no usable resource set can be found for the neutral
        /// culture, GetString throws MissingManifestResourceException. That exception surfaces from
        /// this getter, not from the code that first set up the ResourceManager.
        /// </summary>
        public static string IDS_SETCOMMSTATEERROR {
            get {
                return ResourceManager.GetString("IDS_SETCOMMSTATEERROR", resourceCulture);
            }
        }
        
        public static string IDS_SETPOINT {
            get {
                return ResourceManager.GetString("IDS_SETPOINT", resourceCulture);
            }
        }
        
        /// <summary>
        /// If an entry exists under this key but holds a non-string object, such as an image or a
        /// byte array, GetString throws InvalidOperationException instead of converting it.
        /// </summary>
        public static string IDS_SETPOINTMUSTBESPECIFIED {
            get {
                return ResourceManager.GetString("IDS_SETPOINTMUSTBESPECIFIED", resourceCulture);
            }
        }
        
        public static string IDS_SETSTATUS {
            get {
                return ResourceManager.GetString("IDS_SETSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_SETTINGDEFAULTORDERQUANTITIES {
            get {
                return ResourceManager.GetString("IDS_SETTINGDEFAULTORDERQUANTITIES", resourceCulture);
            }
        }
        
        public static string IDS_SETTINGDEFAULTSUGGESTEDQUANTITIES {
            get {
                return ResourceManager.GetString("IDS_SETTINGDEFAULTSUGGESTEDQUANTITIES", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns raw text. If that text contains composite-format placeholders, the
        /// caller must fill them with string.Format, and supplying fewer arguments than the highest
        /// placeholder index needs makes string.Format throw FormatException.
        /// </summary>
        public static string IDS_SETTINGQUANTITYFORITEMDOFD {
            get {
                return ResourceManager.GetString("IDS_SETTINGQUANTITYFORITEMDOFD", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_SETTINGQUANTITYFORRECOVERYBIN and the neighbouring IDS_SETTING... keys share a
        /// prefix but are matched as whole strings. GetString does no prefix or partial matching,
        /// so each needs its own entry.
        /// </summary>
        public static string IDS_SETTINGQUANTITYFORRECOVERYBIN {
            get {
                return ResourceManager.GetString("IDS_SETTINGQUANTITYFORRECOVERYBIN", resourceCulture);
            }
        }
        
        public static string IDS_SETTINGSUGGESTEDQUANTITYFORITEMDOFD {
            get {
                return ResourceManager.GetString("IDS_SETTINGSUGGESTEDQUANTITYFORITEMDOFD", resourceCulture);
            }
        }
        
        public static string IDS_SETUPMODE {
            get {
                return ResourceManager.GetString("IDS_SETUPMODE", resourceCulture);
            }
        }
        
        public static string IDS_SETUPREQUIRED {
            get {
                return ResourceManager.GetString("IDS_SETUPREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_SETUPWIZARD {
            get {
                return ResourceManager.GetString("IDS_SETUPWIZARD", resourceCulture);
            }
        }
        
        /// <summary>
        /// Long key names are passed to GetString exactly as written, with no truncation or
        /// normalization. The whole literal has to match the resource entry character for
        /// character.
        /// </summary>
        public static string IDS_SGROUPCANBETRACKEDBUTNOTTRANSFERREDINTOCRIBBINS {
            get {
                return ResourceManager.GetString("IDS_SGROUPCANBETRACKEDBUTNOTTRANSFERREDINTOCRIBBINS", resourceCulture);
            }
        }
        
        public static string IDS_SHARINGVIOLATION {
            get {
                return ResourceManager.GetString("IDS_SHARINGVIOLATION", resourceCulture);
            }
        }
        
        public static string IDS_SHELFBEINGACCESSEDFROMANOTHERACCESSPOINT {
            get {
                return ResourceManager.GetString("IDS_SHELFBEINGACCESSEDFROMANOTHERACCESSPOINT", resourceCulture);
            }
        }
        
        public static string IDS_SHELFEMPTY {
            get {
                return ResourceManager.GetString("IDS_SHELFEMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern again: one fixed literal key and the shared culture. Any value inserted
        /// into the message is added by the caller after this getter returns.
        /// </summary>
        public static string IDS_SHELFERRORINVALIDSHELFNUMBERINLOADIMBALANCEDEVICE {
            get {
                return ResourceManager.GetString("IDS_SHELFERRORINVALIDSHELFNUMBERINLOADIMBALANCEDEVICE", resourceCulture);
            }
        }
        
        public static string IDS_SHELFFULL {
            get {
                return ResourceManager.GetString("IDS_SHELFFULL", resourceCulture);
            }
        }
        
        public static string IDS_SHELFINUSE {
            get {
                return ResourceManager.GetString("IDS_SHELFINUSE", resourceCulture);
            }
        }
        
        public static string IDS_SHELFISINANOTHERACCESSPOINT {
            get {
                return ResourceManager.GetString("IDS_SHELFISINANOTHERACCESSPOINT", resourceCulture);
            }
        }
        
        public static string IDS_SHELFISINCORRECTLYPOSITIONED {
            get {
                return ResourceManager.GetString("IDS_SHELFISINCORRECTLYPOSITIONED", resourceCulture);
            }
        }
        
        public static string IDS_SHELFISNOTINTHEACCESSPOINT {
            get {
                return ResourceManager.GetString("IDS_SHELFISNOTINTHEACCESSPOINT", resourceCulture);
            }
        }
        
        public static string IDS_SHELFISOVERLOADED {
            get {
                return ResourceManager.GetString("IDS_SHELFISOVERLOADED", resourceCulture);
            }
        }
        
        public static string IDS_SHELFMOTORERROR {
            get {
                return ResourceManager.GetString("IDS_SHELFMOTORERROR", resourceCulture);
            }
        }
        
        public static string IDS_SHELFMOTOROVERLOADNOTIFYADMINISTRATOR {
            get {
                return ResourceManager.GetString("IDS_SHELFMOTOROVERLOADNOTIFYADMINISTRATOR", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_SHELFMUSTBEPULLEDOUT and IDS_SHELFMUSTBEPUSHEDIN below are independent entries. A
        /// translation missing from one falls back on its own without affecting the other.
        /// </summary>
        public static string IDS_SHELFMUSTBEPULLEDOUT {
            get {
                return ResourceManager.GetString("IDS_SHELFMUSTBEPULLEDOUT", resourceCulture);
            }
        }
        
        public static string IDS_SHELFMUSTBEPUSHEDIN {
            get {
                return ResourceManager.GetString("IDS_SHELFMUSTBEPUSHEDIN", resourceCulture);
            }
        }
        
        public static string IDS_SHELFNOTPRESENT {
            get {
                return ResourceManager.GetString("IDS_SHELFNOTPRESENT", resourceCulture);
            }
        }
        
        public static string IDS_SHELFNOTVALID {
            get {
                return ResourceManager.GetString("IDS_SHELFNOTVALID", resourceCulture);
            }
        }
        
        public static string IDS_SHELFOCCUPIED {
            get {
                return ResourceManager.GetString("IDS_SHELFOCCUPIED", resourceCulture);
            }
        }
        
        public static string IDS_SHORTAGE {
            get {
                return ResourceManager.GetString("IDS_SHORTAGE", resourceCulture);
            }
        }
        
        public static string IDS_SHOULDARRIVEONORBEFORE {
            get {
                return ResourceManager.GetString("IDS_SHOULDARRIVEONORBEFORE", resourceCulture);
            }
        }
        
        public static string IDS_SHOWSUMMARYFOOTER {
            get {
                return ResourceManager.GetString("IDS_SHOWSUMMARYFOOTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_SHUTTLE, IDS_SHUTTLE_OPTIONS and IDS_SHUTTLEFRAME are three distinct keys. The
        /// underscore is part of the key, so "IDS_SHUTTLEOPTIONS" would not match the entry used
        /// below.
        /// </summary>
        public static string IDS_SHUTTLE {
            get {
                return ResourceManager.GetString("IDS_SHUTTLE", resourceCulture);
            }
        }
        
        public static string IDS_SHUTTLE_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_SHUTTLE_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_SHUTTLEFRAME {
            get {
                return ResourceManager.GetString("IDS_SHUTTLEFRAME", resourceCulture);
            }
        }
        
        public static string IDS_SHUTTLETRAYSECONDS {
            get {
                return ResourceManager.GetString("IDS_SHUTTLETRAYSECONDS", resourceCulture);
            }
        }
        
        public static string IDS_SHUTTLETRAYSECONDSRETURN {
            get {
                return ResourceManager.GetString("IDS_SHUTTLETRAYSECONDSRETURN", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore in IDS_SHUTTLEUK_OPTIONS sits in the same place as in
        /// IDS_SHUTTLE_OPTIONS. The two keys stay separate entries all the same.
        /// </summary>
        public static string IDS_SHUTTLEUK_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_SHUTTLEUK_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_SHUTTLEUKFRAME {
            get {
                return ResourceManager.GetString("IDS_SHUTTLEUKFRAME", resourceCulture);
            }
        }
        
        public static string IDS_SIDCANNOTRETURNTOALTCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_SIDCANNOTRETURNTOALTCRIBBIN", resourceCulture);
            }
        }
        
        public static string IDS_SIDCANRETURNEDCRIB {
            get {
                return ResourceManager.GetString("IDS_SIDCANRETURNEDCRIB", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used as it stands; the getter neither checks nor changes its spelling. A
        /// near-miss in the literal reads back as null rather than failing when the code is built.
        /// </summary>
        public static string IDS_SISNOTAVALIDSID {
            get {
                return ResourceManager.GetString("IDS_SISNOTAVALIDSID", resourceCulture);
            }
        }
        
        public static string IDS_SITE {
            get {
                return ResourceManager.GetString("IDS_SITE", resourceCulture);
            }
        }
        
        public static string IDS_SITEGROUPNUM {
            get {
                return ResourceManager.GetString("IDS_SITEGROUPNUM", resourceCulture);
            }
        }
        
        public static string IDS_SITEID {
            get {
                return ResourceManager.GetString("IDS_SITEID", resourceCulture);
            }
        }
        
        public static string IDS_SITEIDENTIFICATION {
            get {
                return ResourceManager.GetString("IDS_SITEIDENTIFICATION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the text is returned; no date or other value is attached here. Anything combined
        /// with this message is put together by the caller from its own data.
        /// </summary>
        public static string IDS_SITELICENSEMUSTBEREFRESHEDBY {
            get {
                return ResourceManager.GetString("IDS_SITELICENSEMUSTBEREFRESHEDBY", resourceCulture);
            }
        }
        
        public static string IDS_SITENAME {
            get {
                return ResourceManager.GetString("IDS_SITENAME", resourceCulture);
            }
        }
        
        public static string IDS_SITENO {
            get {
                return ResourceManager.GetString("IDS_SITENO", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_SITEPROFILE_SITEGROUPID has an underscore inside the key, while IDS_SITEGROUPNUM
        /// does not. Lookups depend on that exact spelling, since GetString does not fold
        /// underscores.
        /// </summary>
        public static string IDS_SITEPROFILE_SITEGROUPID {
            get {
                return ResourceManager.GetString("IDS_SITEPROFILE_SITEGROUPID", resourceCulture);
            }
        }
        
        public static string IDS_SITEPROFILEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_SITEPROFILEPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_SITETRANSFERNO {
            get {
                return ResourceManager.GetString("IDS_SITETRANSFERNO", resourceCulture);
            }
        }
        
        public static string IDS_SITETRANSFERSYNCHRONIZATION {
            get {
                return ResourceManager.GetString("IDS_SITETRANSFERSYNCHRONIZATION", resourceCulture);
            }
        }
        
        public static string IDS_SIZE {
            get {
                return ResourceManager.GetString("IDS_SIZE", resourceCulture);
            }
        }
        
        public static string IDS_SKIP {
            get {
                return ResourceManager.GetString("IDS_SKIP", resourceCulture);
            }
        }
        
        public static string IDS_SMALLCRITICALALERTMESSAGEINCLUDESITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_SMALLCRITICALALERTMESSAGEINCLUDESITEMNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter in this class, this returns a string reference from the resource
        /// store. Callers need not dispose or release anything after reading it.
        /// </summary>
        public static string IDS_SMERGEDINTOSINTABLES {
            get {
                return ResourceManager.GetString("IDS_SMERGEDINTOSINTABLES", resourceCulture);
            }
        }
        
        public static string IDS_SOMEBUTNOTALLTRACKINGTRANSFERSAREOPEN {
            get {
                return ResourceManager.GetString("IDS_SOMEBUTNOTALLTRACKINGTRANSFERSAREOPEN", resourceCulture);
            }
        }
        
        public static string IDS_SOURCE {
            get {
                return ResourceManager.GetString("IDS_SOURCE", resourceCulture);
            }
        }
        
        public static string IDS_SOURCEDESTBINSMUSTBEDIFFERENT {
            get {
                return ResourceManager.GetString("IDS_SOURCEDESTBINSMUSTBEDIFFERENT", resourceCulture);
            }
        }
        
        public static string IDS_SPACENOTINCURRENTAREA {
            get {
                return ResourceManager.GetString("IDS_SPACENOTINCURRENTAREA", resourceCulture);
            }
        }
        
        public static string IDS_SPECIAL {
            get {
                return ResourceManager.GetString("IDS_SPECIAL", resourceCulture);
            }
        }
        
        public static string IDS_SPECIALCURRENT {
            get {
                return ResourceManager.GetString("IDS_SPECIALCURRENT", resourceCulture);
            }
        }
        
        public static string IDS_SPECIFY {
            get {
                return ResourceManager.GetString("IDS_SPECIFY", resourceCulture);
            }
        }
        
        public static string IDS_SPINSTRUCTION {
            get {
                return ResourceManager.GetString("IDS_SPINSTRUCTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is passed as written, leading S included. Dropping or adding that letter would
        /// point at a different, probably absent, entry and yield null.
        /// </summary>
        public static string IDS_SPRESSOKTOCANCELTRANSACTION {
            get {
                return ResourceManager.GetString("IDS_SPRESSOKTOCANCELTRANSACTION", resourceCulture);
            }
        }
        
        public static string IDS_SQLCHANGETRACKINGAUTOCLEANUP {
            get {
                return ResourceManager.GetString("IDS_SQLCHANGETRACKINGAUTOCLEANUP", resourceCulture);
            }
        }
        
        public static string IDS_SQLCHANGETRACKINGOPTIONS {
            get {
                return ResourceManager.GetString("IDS_SQLCHANGETRACKINGOPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_SQLCHANGETRACKINGRETENTIONDAYS {
            get {
                return ResourceManager.GetString("IDS_SQLCHANGETRACKINGRETENTIONDAYS", resourceCulture);
            }
        }
        
        public static string IDS_SQLSCRIPTEXECUTIONHASNOTBEENAUTHORIZED {
            get {
                return ResourceManager.GetString("IDS_SQLSCRIPTEXECUTIONHASNOTBEENAUTHORIZED", resourceCulture);
            }
        }
        
        public static string IDS_SRENAMEDTOSINTABLES {
            get {
                return ResourceManager.GetString("IDS_SRENAMEDTOSINTABLES", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal contains the spelling as it stands. Correcting it in the code alone would
        /// stop the lookup from finding the existing entry, so the key and the resource data must
        /// be changed together.
        /// </summary>
        public static string IDS_SSCANYOUEMPLOYEEIDORSELECTFROMTHELIST {
            get {
                return ResourceManager.GetString("IDS_SSCANYOUEMPLOYEEIDORSELECTFROMTHELIST", resourceCulture);
            }
        }
        
        public static string IDS_SSELECTYOUREMPLOYEEIDFROMTHELIST {
            get {
                return ResourceManager.GetString("IDS_SSELECTYOUREMPLOYEEIDFROMTHELIST", resourceCulture);
            }
        }
        
        public static string IDS_SSSTATIONSBINS {
            get {
                return ResourceManager.GetString("IDS_SSSTATIONSBINS", resourceCulture);
            }
        }
        
        public static string IDS_SSTATIONSBINSSERIALS {
            get {
                return ResourceManager.GetString("IDS_SSTATIONSBINSSERIALS", resourceCulture);
            }
        }
        
        public static string IDS_SSTATIONUBINSS {
            get {
                return ResourceManager.GetString("IDS_SSTATIONUBINSS", resourceCulture);
            }
        }
        
        public static string IDS_SSTHROUGHS {
            get {
                return ResourceManager.GetString("IDS_SSTHROUGHS", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_STARFIFO and IDS_STARNEW are separate keys. The getter supplies only their text, and
        /// callers decide where each is shown.
        /// </summary>
        public static string IDS_STARFIFO {
            get {
                return ResourceManager.GetString("IDS_STARFIFO", resourceCulture);
            }
        }
        
        public static string IDS_STARNEW {
            get {
                return ResourceManager.GetString("IDS_STARNEW", resourceCulture);
            }
        }
        
        public static string IDS_STARTTIME {
            get {
                return ResourceManager.GetString("IDS_STARTTIME", resourceCulture);
            }
        }
        
        public static string IDS_STATE {
            get {
                return ResourceManager.GetString("IDS_STATE", resourceCulture);
            }
        }
        
        public static string IDS_STATIC_DAYSBEFOREWODUE {
            get {
                return ResourceManager.GetString("IDS_STATIC_DAYSBEFOREWODUE", resourceCulture);
            }
        }
        
        public static string IDS_STATIONCRIB {
            get {
                return ResourceManager.GetString("IDS_STATIONCRIB", resourceCulture);
            }
        }
        
        public static string IDS_STATIONNUMBERANDBIN {
            get {
                return ResourceManager.GetString("IDS_STATIONNUMBERANDBIN", resourceCulture);
            }
        }
        
        public static string IDS_STATIONTYPE {
            get {
                return ResourceManager.GetString("IDS_STATIONTYPE", resourceCulture);
            }
        }
        
        public static string IDS_STATIONU {
            get {
                return ResourceManager.GetString("IDS_STATIONU", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_STATUS, IDS_STATUSS and IDS_STATUST below are three different keys. A one-letter
        /// slip among them returns another entry's text rather than null, so it is easy to miss in
        /// testing.
        /// </summary>
        public static string IDS_STATUS {
            get {
                return ResourceManager.GetString("IDS_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IDS_STATUS_ group uses an underscore after STATUS, which sets these keys apart from
        /// IDS_STATUSDATE and similar names without one.
        /// </summary>
        public static string IDS_STATUS_CLOSED {
            get {
                return ResourceManager.GetString("IDS_STATUS_CLOSED", resourceCulture);
            }
        }
        
        public static string IDS_STATUS_CLOSEDSHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_CLOSEDSHORT", resourceCulture);
            }
        }
        
        public static string IDS_STATUS_CRIB {
            get {
                return ResourceManager.GetString("IDS_STATUS_CRIB", resourceCulture);
            }
        }
        
        public static string IDS_STATUS_DATASOURCE {
            get {
                return ResourceManager.GetString("IDS_STATUS_DATASOURCE", resourceCulture);
            }
        }
        
        public static string IDS_STATUS_DEFERRED {
            get {
                return ResourceManager.GetString("IDS_STATUS_DEFERRED", resourceCulture);
            }
        }
        
        public static string IDS_STATUS_PARTIAL {
            get {
                return ResourceManager.GetString("IDS_STATUS_PARTIAL", resourceCulture);
            }
        }
        
        public static string IDS_STATUS_UNFILLED {
            get {
                return ResourceManager.GetString("IDS_STATUS_UNFILLED", resourceCulture);
            }
        }
        
        public static string IDS_STATUSDATE {
            get {
                return ResourceManager.GetString("IDS_STATUSDATE", resourceCulture);
            }
        }
        
        public static string IDS_STATUSISINCONSISTENTWITHRECORDED {
            get {
                return ResourceManager.GetString("IDS_STATUSISINCONSISTENTWITHRECORDED", resourceCulture);
            }
        }
        
        /// <summary>
        /// Very long keys cost no more to look up than short ones. GetString still needs the full
        /// name to match an entry exactly.
        /// </summary>
        public static string IDS_STATUSOFSERIALIDSINCRIBBINSISSANDCANNOTBEISSUED {
            get {
                return ResourceManager.GetString("IDS_STATUSOFSERIALIDSINCRIBBINSISSANDCANNOTBEISSUED", resourceCulture);
            }
        }
        
        public static string IDS_STATUSS {
            get {
                return ResourceManager.GetString("IDS_STATUSS", resourceCulture);
            }
        }
        
        public static string IDS_STATUST {
            get {
                return ResourceManager.GetString("IDS_STATUST", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup runs the same way whatever the key describes. Any decision based on this
        /// text, such as whether to show it, is made outside this getter.
        /// </summary>
        public static string IDS_STIDESIGNER_WS_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_STIDESIGNER_WS_NOT_SUPPORTED", resourceCulture);
            }
        }
        
        public static string IDS_STKFM {
            get {
                return ResourceManager.GetString("IDS_STKFM", resourceCulture);
            }
        }
        
        public static string IDS_STOCKFROMBINDOESNOTEXIST {
            get {
                return ResourceManager.GetString("IDS_STOCKFROMBINDOESNOTEXIST", resourceCulture);
            }
        }
        
        public static string IDS_STOCKFROMCRIB {
            get {
                return ResourceManager.GetString("IDS_STOCKFROMCRIB", resourceCulture);
            }
        }
        
        public static string IDS_STOCKFROMCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_STOCKFROMCRIBBIN", resourceCulture);
            }
        }
        
        public static string IDS_STOPISSUE {
            get {
                return ResourceManager.GetString("IDS_STOPISSUE", resourceCulture);
            }
        }
        
        public static string IDS_STOPORDERING {
            get {
                return ResourceManager.GetString("IDS_STOPORDERING", resourceCulture);
            }
        }
        
        public static string IDS_STORAGEARTICLESPROTRUDING {
            get {
                return ResourceManager.GetString("IDS_STORAGEARTICLESPROTRUDING", resourceCulture);
            }
        }
        
        public static string IDS_STORAGEARTICLESTOOHIGH {
            get {
                return ResourceManager.GetString("IDS_STORAGEARTICLESTOOHIGH", resourceCulture);
            }
        }
        
        public static string IDS_STORAGESPACE {
            get {
                return ResourceManager.GetString("IDS_STORAGESPACE", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_STRING40941 and IDS_STRING7304 are passed as opaque keys. The digits are part of the
        /// name and are not parsed or used as a numeric resource ID here.
        /// </summary>
        public static string IDS_STRING40941 {
            get {
                return ResourceManager.GetString("IDS_STRING40941", resourceCulture);
            }
        }
        
        public static string IDS_STRING7304 {
            get {
                return ResourceManager.GetString("IDS_STRING7304", resourceCulture);
            }
        }
        
        public static string IDS_SUBKIT {
            get {
                return ResourceManager.GetString("IDS_SUBKIT", resourceCulture);
            }
        }
        
        public static string IDS_SUBTRACT {
            get {
                return ResourceManager.GetString("IDS_SUBTRACT", resourceCulture);
            }
        }
        
        public static string IDS_SUBTRACTFROMS {
            get {
                return ResourceManager.GetString("IDS_SUBTRACTFROMS", resourceCulture);
            }
        }
        
        public static string IDS_SUGGESTEDQUANTITY {
            get {
                return ResourceManager.GetString("IDS_SUGGESTEDQUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned text depends on resourceCulture and not on the system's date settings. Day
        /// names obtained this way can differ from those produced by CultureInfo.DateTimeFormat for
        /// the same culture.
        /// </summary>
        public static string IDS_SUNDAY {
            get {
                return ResourceManager.GetString("IDS_SUNDAY", resourceCulture);
            }
        }
        
        public static string IDS_SUPERVISOR {
            get {
                return ResourceManager.GetString("IDS_SUPERVISOR", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIER {
            get {
                return ResourceManager.GetString("IDS_SUPPLIER", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERISNOTDEFINEDFORTHISPO {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERISNOTDEFINEDFORTHISPO", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERITEMNO {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERITEMNO", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_SUPPLIERITEMNO1 is a separate key from IDS_SUPPLIERITEMNO above and
        /// IDS_SUPPLIERITEMNUMBER below. Each resolves to its own entry, and none falls back to
        /// another.
        /// </summary>
        public static string IDS_SUPPLIERITEMNO1 {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERITEMNO1", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERITEMNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERLOGIN {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERLOGIN", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERNAME {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERNAME", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERNOTFOUND {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERNOTFOUND", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERNUMBER {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        /// When a culture has no translation for this key, fallback reaches the neutral entry, so
        /// the text may appear in the neutral language while neighbouring strings are translated.
        /// </summary>
        public static string IDS_SUPPLIERNUMBERCURRENT {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERNUMBERCURRENT", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERPO {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERPO", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERPOBUILDTIME {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERPOBUILDTIME", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_SUPPLIERS {
            get {
                return ResourceManager.GetString("IDS_SUPPLIERS", resourceCulture);
            }
        }
        
        public static string IDS_SUPPO {
            get {
                return ResourceManager.GetString("IDS_SUPPO", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _0_ in the key name is part of the literal only; the getter does not format
        /// anything. If the stored text has a {0} placeholder, the caller supplies the argument
        /// through string.Format.
        /// </summary>
        public static string IDS_SUPPORTFORTRANSACTION_0_ISNOTIMPLEMENTED {
            get {
                return ResourceManager.GetString("IDS_SUPPORTFORTRANSACTION_0_ISNOTIMPLEMENTED", resourceCulture);
            }
        }
        
        public static string IDS_SURPLUSBIN {
            get {
                return ResourceManager.GetString("IDS_SURPLUSBIN", resourceCulture);
            }
        }
        
        public static string IDS_SURPLUSCRIB {
            get {
                return ResourceManager.GetString("IDS_SURPLUSCRIB", resourceCulture);
            }
        }
        
        public static string IDS_SYNCHRONIZATIONRUN {
            get {
                return ResourceManager.GetString("IDS_SYNCHRONIZATIONRUN", resourceCulture);
            }
        }
        
        public static string IDS_SYNTAXERRORINRECEIVEDDATARECORD {
            get {
                return ResourceManager.GetString("IDS_SYNTAXERRORINRECEIVEDDATARECORD", resourceCulture);
            }
        }
        
        public static string IDS_SYSTAT_BATCHTRANSACTIONS {
            get {
                return ResourceManager.GetString("IDS_SYSTAT_BATCHTRANSACTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Repeated reads of this property from different threads all call the same static
        /// ResourceManager. Nothing in the getter itself locks or keeps per-thread state.
        /// </summary>
        public static string IDS_SYSTEMBUSY {
            get {
                return ResourceManager.GetString("IDS_SYSTEMBUSY", resourceCulture);
            }
        }
        
        public static string IDS_SYSTEMERROR {
            get {
                return ResourceManager.GetString("IDS_SYSTEMERROR", resourceCulture);
            }
        }
        
        public static string IDS_SYSTEMERRORMALFUNCTIONOFMP0ACONTROLSYSTEMDUETONOISEFIELDS {
            get {
                return ResourceManager.GetString("IDS_SYSTEMERRORMALFUNCTIONOFMP0ACONTROLSYSTEMDUETONOISEFIELDS", resourceCulture);
            }
        }
        
        public static string IDS_SYSTEMREADY {
            get {
                return ResourceManager.GetString("IDS_SYSTEMREADY", resourceCulture);
            }
        }
        
        public static string IDS_SYSTEMRESETTING {
            get {
                return ResourceManager.GetString("IDS_SYSTEMRESETTING", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_TAB and IDS_TABT are separate keys that differ only by the trailing T. Each read
        /// returns only its own entry.
        /// </summary>
        public static string IDS_TAB {
            get {
                return ResourceManager.GetString("IDS_TAB", resourceCulture);
            }
        }
        
        public static string IDS_TABLEDOESNOTEXIST {
            get {
                return ResourceManager.GetString("IDS_TABLEDOESNOTEXIST", resourceCulture);
            }
        }
        
        public static string IDS_TABLENAME {
            get {
                return ResourceManager.GetString("IDS_TABLENAME", resourceCulture);
            }
        }
        
        public static string IDS_TABT {
            get {
                return ResourceManager.GetString("IDS_TABT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the spelling CURRENLTY exactly as written. Changing it in the literal
        /// without changing the resource entry makes the lookup return null.
        /// </summary>
        public static string IDS_TAG_0_ISCURRENLTYASSIGNEDTOANEMPLOYEEID {
            get {
                return ResourceManager.GetString("IDS_TAG_0_ISCURRENLTYASSIGNEDTOANEMPLOYEEID", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same key spelling as above, with more placeholders suggested by the name. Whatever
        /// indices the stored text uses, the caller's string.Format call must pass at least that
        /// many arguments, or FormatException is thrown.
        /// </summary>
        public static string IDS_TAG_0_ISCURRENLTYASSIGNEDTOITEM_1BUTTAGISENCODEDWITHITEMNUMBER_2 {
            get {
                return ResourceManager.GetString("IDS_TAG_0_ISCURRENLTYASSIGNEDTOITEM_1BUTTAGISENCODEDWITHITEMNUMBER_2", resourceCulture);
            }
        }
        
        public static string IDS_TASK {
            get {
                return ResourceManager.GetString("IDS_TASK", resourceCulture);
            }
        }
        
        public static string IDS_TASKCOMMENT {
            get {
                return ResourceManager.GetString("IDS_TASKCOMMENT", resourceCulture);
            }
        }
        
        public static string IDS_TASKCOST {
            get {
                return ResourceManager.GetString("IDS_TASKCOST", resourceCulture);
            }
        }
        
        public static string IDS_TASKDESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_TASKDESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_TASKDURATION {
            get {
                return ResourceManager.GetString("IDS_TASKDURATION", resourceCulture);
            }
        }
        
        public static string IDS_TASKID {
            get {
                return ResourceManager.GetString("IDS_TASKID", resourceCulture);
            }
        }
        
        public static string IDS_TASKINFORMATION {
            get {
                return ResourceManager.GetString("IDS_TASKINFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_TASKITEMSPAGE_TITLE and IDS_TASKPAGE_TITLE are distinct entries. Editing one title
        /// does not change the other.
        /// </summary>
        public static string IDS_TASKITEMSPAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_TASKITEMSPAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_TASKNO {
            get {
                return ResourceManager.GetString("IDS_TASKNO", resourceCulture);
            }
        }
        
        public static string IDS_TASKNUMBER {
            get {
                return ResourceManager.GetString("IDS_TASKNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_TASKPAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_TASKPAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_TASKPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_TASKPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this one does a full lookup on each access, including culture
        /// fallback. A result of null means no culture on the chain holds the key, while an
        /// exception points to missing resource data or a non-string entry.
        /// </summary>
        public static string IDS_TASKSASSIGNEDTOCMSERVERFORPROCESSING {
            get {
                return ResourceManager.GetString("IDS_TASKSASSIGNEDTOCMSERVERFORPROCESSING", resourceCulture);
            }
        }
    }
}
