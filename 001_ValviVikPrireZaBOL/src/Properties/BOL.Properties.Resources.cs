/*
 * Exposes localized text entries as read-only static string properties. Each property fetches one
 * named entry from the class's ResourceManager, using resourceCulture at the moment it is read. No
 * property stores its result, so a change to resourceCulture or to the stored resources shows up
 * on the next read of any entry. The properties share only those two class members and never call
 * one another, so they can be read in any order and without creating an instance. Related entries
 * share a key prefix and differ by a suffix, such as a number, _DEF or _GLOBAL, and each variant
 * is looked up as its own key.
 */
namespace ValviVik.PrireZa.BOL.Properties {
    public partial class Resources {

        /// <summary>
        /// The property has only a getter, so callers cannot assign text to it. What it returns
        /// changes only through the stored resource for its key or through the culture used for the
        /// lookup. The ALL, NONE and ONE entries that follow are three unrelated keys as far as
        /// this code goes. Nothing here picks among them, so a caller that needs one of the three
        /// must reference that property directly.
        /// </summary>
        public static string IDS_OPTIONS_POEDITALL {
            get {
                // The string literal is the only link to the stored text, and it matches the
                // property name character for character. Renaming the property leaves the literal
                // untouched, and the lookup still finds the same entry. Editing the literal
                // without a stored entry of the same name changes what comes back. The getter adds
                // no default, trimming or fallback of its own when the lookup finds nothing.
                return ResourceManager.GetString("IDS_OPTIONS_POEDITALL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_POEDITNONE {
            get {
                // resourceCulture is read on every call rather than captured once. If it is set
                // before the first read, every entry returns text for that culture. If it changes
                // between two reads of the same property, the two results can be in different
                // languages, so a caller that keeps a returned string holds the text of the
                // earlier culture.
                return ResourceManager.GetString("IDS_OPTIONS_POEDITNONE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_POEDITONE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_POEDITONE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_POSTATUSONORDER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_POSTATUSONORDER", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry and IDS_OPTIONS_WARNISSUEINCOMPLETEASSEMBLY near the end of the class share
        /// every word except the first. They sit far apart because entries are ordered by their
        /// full key text. Related pairs that differ only in their first word are therefore never
        /// adjacent, and both places must be checked when one of them is changed.
        /// </summary>
        public static string IDS_OPTIONS_PREVENTISSUEINCOMPLETEASSEMBLY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PREVENTISSUEINCOMPLETEASSEMBLY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PRICING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PRICING", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PRINT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ONISSUE entry here and the ONRETURN entry below are two independent lookups. Adding
        /// a third variant means adding another getter with its own literal, since nothing here
        /// builds a key from a shared stem.
        /// </summary>
        public static string IDS_OPTIONS_PRINTCHECKLISTONISSUE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PRINTCHECKLISTONISSUE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PRINTCHECKLISTONRETURN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PRINTCHECKLISTONRETURN", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PRINTPREVIEW {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PRINTPREVIEW", resourceCulture);
            }
        }
        
        /// <summary>
        /// PRINTSERVER and PRINTUSER differ only in their last word and are read separately. Code
        /// that shows both reads two entries, and each read uses whatever culture is current at
        /// that moment.
        /// </summary>
        public static string IDS_OPTIONS_PRINTSERVER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PRINTSERVER", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PRINTUSER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PRINTUSER", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PROCESSUSAGE_FOR_DASHBOARD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROCESSUSAGE_FOR_DASHBOARD", resourceCulture);
            }
        }
        
        /// <summary>
        /// The plain PROMPTFORSTATUSRC key comes first, and the ALL and SPECIFIC variants follow
        /// it. A variant does not fall back to the plain key when its own entry is absent. Each of
        /// the three getters passes only its own literal.
        /// </summary>
        public static string IDS_OPTIONS_PROMPTFORSTATUSRC {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROMPTFORSTATUSRC", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PROMPTFORSTATUSRCALL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROMPTFORSTATUSRCALL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PROMPTFORSTATUSRCSPECIFIC {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROMPTFORSTATUSRCSPECIFIC", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PROMPTUSERTOINSTALL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROMPTUSERTOINSTALL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PROPHET21 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROPHET21", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PROPHET21_SERVER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROPHET21_SERVER", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PROTECTBADGENUMBER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PROTECTBADGENUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PURCH_ entries come before the PURCHASEREQUESTS entries. In this ordering an
        /// underscore sorts ahead of any letter. A plain ordinal comparison would reverse that: '_'
        /// is code 95 and 'A' is 65, so "PURCHA…" would come before "PURCH_…". The same rule places
        /// TRANS_READCOMMITTED before TRANSACTION_ENABLE and SAFETY_TITLE before the SAFETYSTOCK
        /// entries further down.
        /// </summary>
        public static string IDS_OPTIONS_PURCH_ALL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCH_ALL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCH_ALLOWMANUALOVROFAUTOPURCHASEDAYS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCH_ALLOWMANUALOVROFAUTOPURCHASEDAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCH_AUTOMONTHEND {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCH_AUTOMONTHEND", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCH_AUTOPRINT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCH_AUTOPRINT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCH_AUTORECEIVE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCH_AUTORECEIVE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCH_MANUAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCH_MANUAL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCH_SELECTED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCH_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        /// The plain PURCHASEREQUESTS key is followed by five suffixed keys: AUTOCLOSE, ENHANCED,
        /// FILTER, NONE and SIMPLE. Nothing in this code relates them beyond their shared prefix,
        /// so each one needs its own stored entry for every culture the program uses.
        /// </summary>
        public static string IDS_OPTIONS_PURCHASEREQUESTS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCHASEREQUESTS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCHASEREQUESTS_AUTOCLOSE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCHASEREQUESTS_AUTOCLOSE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCHASEREQUESTS_ENHANCED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCHASEREQUESTS_ENHANCED", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCHASEREQUESTS_FILTER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCHASEREQUESTS_FILTER", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCHASEREQUESTS_NONE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCHASEREQUESTS_NONE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCHASEREQUESTS_SIMPLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCHASEREQUESTS_SIMPLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_PURCHASING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PURCHASING", resourceCulture);
            }
        }
        
        /// <summary>
        /// ADJUST, COUNT and RETN each appear twice, once plain and once with a _DEF suffix, which
        /// makes six separate keys. Reading the plain property never consults the _DEF entry, or
        /// the reverse, so a missing translation in one does not borrow text from the other.
        /// </summary>
        public static string IDS_OPTIONS_REASON_ADJUST {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_ADJUST", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_ADJUST_DEF {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_ADJUST_DEF", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_CODES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_CODES", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_COUNT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_COUNT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_COUNT_DEF {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_COUNT_DEF", resourceCulture);
            }
        }
        
        /// <summary>
        /// DELETETRANSFER and RETNUNUSABLE share the REASON prefix but have no _DEF partner in this
        /// list. Their getters work exactly like the paired ones.
        /// </summary>
        public static string IDS_OPTIONS_REASON_DELETETRANSFER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_DELETETRANSFER", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_RETN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_RETN", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_RETN_DEF {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_RETN_DEF", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_RETNUNUSABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_RETNUNUSABLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_SCRAP_DEF {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_SCRAP_DEF", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REASON_SCRPR {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REASON_SCRPR", resourceCulture);
            }
        }
        
        /// <summary>
        /// RECEIVETOALTCRIBBIN has five suffixed keys: EMPTY, LIMITED, NO, TITLE and YES. The
        /// RETURNTOALTCRIBBIN group further down has four of them but not EMPTY. Code that serves
        /// both groups through one routine cannot ask this class for an EMPTY entry of the RETURN
        /// group.
        /// </summary>
        public static string IDS_OPTIONS_RECEIVETOALTCRIBBIN_EMPTY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RECEIVETOALTCRIBBIN_EMPTY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RECEIVETOALTCRIBBIN_LIMITED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RECEIVETOALTCRIBBIN_LIMITED", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RECEIVETOALTCRIBBIN_NO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RECEIVETOALTCRIBBIN_NO", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RECEIVETOALTCRIBBIN_TITLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RECEIVETOALTCRIBBIN_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RECEIVETOALTCRIBBIN_YES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RECEIVETOALTCRIBBIN_YES", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each key from here to RESERVATIONEXPIRYINTERVAL stands alone, with no suffixed variants.
        /// Its getter is the whole of its handling in this class.
        /// </summary>
        public static string IDS_OPTIONS_RECEIVETOCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RECEIVETOCALIBRATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REISSUERESETDUEDATE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REISSUERESETDUEDATE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REMOVEIDFROMASSEMTOCAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REMOVEIDFROMASSEMTOCAL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REQUIRECITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REQUIRECITEMNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REQUIREFODBADGESCAN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REQUIREFODBADGESCAN", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REQUIREPASSWORD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REQUIREPASSWORD", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_REQUIRERENAMECONFIRMATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_REQUIRERENAMECONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        /// RESERVATIONDUEDAYS comes before RESERVATIONEXPIRYINTERVAL because 'D' precedes 'E' at
        /// the first letter after the shared "RESERVATION". The two are unrelated lookups.
        /// </summary>
        public static string IDS_OPTIONS_RESERVATIONDUEDAYS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RESERVATIONDUEDAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RESERVATIONEXPIRYINTERVAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RESERVATIONEXPIRYINTERVAL", resourceCulture);
            }
        }
        
        /// <summary>
        /// RESERVE_AUTOPRINT and RESERVEAPPROVE_AUTOPRINT end in the same suffix. They are still
        /// different keys, so each needs its own stored text.
        /// </summary>
        public static string IDS_OPTIONS_RESERVE_AUTOPRINT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RESERVE_AUTOPRINT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RESERVEAPPROVE_AUTOPRINT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RESERVEAPPROVE_AUTOPRINT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RESTRICTINACTIVESTATUS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RESTRICTINACTIVESTATUS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nine keys start with RETAIN: ASN, AUDIT, CONNECTS, EVENTS, LOGINHISTORY, LOGINPASSWD,
        /// PURCHASING, RESERVATIONS and WOS. They are ordered by the text after the prefix, so a
        /// new RETAIN key belongs among them in that order to stay easy to find.
        /// </summary>
        public static string IDS_OPTIONS_RETAINASN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINASN", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINAUDIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINAUDIT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINCONNECTS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINCONNECTS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINEVENTS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINEVENTS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINLOGINHISTORY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINLOGINHISTORY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINLOGINPASSWD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINLOGINPASSWD", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINPURCHASING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINPURCHASING", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINRESERVATIONS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINRESERVATIONS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETAINWOS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETAINWOS", resourceCulture);
            }
        }
        
        /// <summary>
        /// RETENTIONPERIOD follows every RETAIN entry because the fourth letters differ: 'A' in
        /// "RETA" sorts before 'E' in "RETE". It shares no key text with the RETAIN group beyond
        /// "RET", and no getter here reads one on behalf of another.
        /// </summary>
        public static string IDS_OPTIONS_RETENTIONPERIOD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETENTIONPERIOD", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETOVERDUEASSEMGAUGES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETOVERDUEASSEMGAUGES", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETRYCONNECTION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETRYCONNECTION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETURNRECEIPT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETURNRECEIPT", resourceCulture);
            }
        }
        
        /// <summary>
        /// This RETURN group has LIMITED, NO, TITLE and YES, four keys, against five in the RECEIVE
        /// group above. Its getters follow the same lookup pattern with their own literals.
        /// </summary>
        public static string IDS_OPTIONS_RETURNTOALTCRIBBIN_LIMITED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETURNTOALTCRIBBIN_LIMITED", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETURNTOALTCRIBBIN_NO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETURNTOALTCRIBBIN_NO", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETURNTOALTCRIBBIN_TITLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETURNTOALTCRIBBIN_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RETURNTOALTCRIBBIN_YES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RETURNTOALTCRIBBIN_YES", resourceCulture);
            }
        }
        
        /// <summary>
        /// The heading key has an underscore between RFID and PRINTER, but the two RFIDPRINTER keys
        /// below do not. A text search for one form of the word will not find the other, so both
        /// forms must be searched when these entries are changed.
        /// </summary>
        public static string IDS_OPTIONS_RFID_PRINTER_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RFID_PRINTER_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RFIDPRINTER_EPCPREFIX {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RFIDPRINTER_EPCPREFIX", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_RFIDPRINTER_PREVENTCHANGEPREFIX {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_RFIDPRINTER_PREVENTCHANGEPREFIX", resourceCulture);
            }
        }
        
        /// <summary>
        /// SAFETY_TITLE sits ahead of the SAFETYSTOCK entries because of the underscore ordering
        /// described above. The three numbered entries that follow run from 1 to 3. There is no 0
        /// or 4 here, so a caller mapping a number onto them must stay in that range.
        /// </summary>
        public static string IDS_OPTIONS_SAFETY_TITLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SAFETY_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SAFETYSTOCKFOMULA1 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SAFETYSTOCKFOMULA1", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SAFETYSTOCKFOMULA2 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SAFETYSTOCKFOMULA2", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SAFETYSTOCKFOMULA3 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SAFETYSTOCKFOMULA3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The title key and the two SAFETYSTOCKRATIO keys that follow are read independently of
        /// the numbered entries above. Showing a title together with its choices therefore costs
        /// one lookup per property.
        /// </summary>
        public static string IDS_OPTIONS_SAFETYSTOCKFORMULA_TITLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SAFETYSTOCKFORMULA_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SAFETYSTOCKRATIO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SAFETYSTOCKRATIO", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SAFETYSTOCKRATIOCRITICAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SAFETYSTOCKRATIOCRITICAL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SALESTAX {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SALESTAX", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SCHEDULEPRICECHANGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SCHEDULEPRICECHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// There are twelve numbered entries, 0 through 11. They are listed as 0, 1, 10, 11, 2, 3
        /// and so on up to 9, because keys compare character by character: "SERIALSTATUS10" beats
        /// "SERIALSTATUS2" on its first digit, since '1' comes before '2'. No key is built from a
        /// number here. Status 10, for example, is reached only through the
        /// IDS_OPTIONS_SERIALSTATUS10 property, and there is no entry for 12 or above.
        /// </summary>
        public static string IDS_OPTIONS_SERIALSTATUS0 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS0", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS1 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS1", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS10 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS10", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS11 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS11", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS2 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS2", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS3 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS3", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS4 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS4", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS5 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS5", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS6 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS6", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS7 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS7", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS8 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS8", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SERIALSTATUS9 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SERIALSTATUS9", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SETPOTOORDEREDWHENPRINTED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SETPOTOORDEREDWHENPRINTED", resourceCulture);
            }
        }
        
        /// <summary>
        /// SETTINGSCACHE is the key for this entry only. The getter itself does not cache, and
        /// every read performs a fresh lookup.
        /// </summary>
        public static string IDS_OPTIONS_SETTINGSCACHE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SETTINGSCACHE", resourceCulture);
            }
        }
        
        /// <summary>
        /// SHOWALWAYS is followed by four more SHOW keys. Despite the common start, each is a
        /// separate lookup with nothing shared.
        /// </summary>
        public static string IDS_OPTIONS_SHOWALWAYS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SHOWALWAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SHOWCMLOGO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SHOWCMLOGO", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SHOWLOGINSTATUS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SHOWLOGINSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SHOWP21INTEGRATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SHOWP21INTEGRATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SHOWWARNINGS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SHOWWARNINGS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SMTPMAIL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SMTPMAIL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SOFTWAREUPDATEINSTALLOPTION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SOFTWAREUPDATEINSTALLOPTION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SQLEXECDIRECT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SQLEXECDIRECT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_SQLLOCKTIMEOUT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_SQLLOCKTIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        /// READCOMMITTED and READUNCOMMITED are two entries. A caller that lists both as choices
        /// reads both properties, and each read is its own lookup with its own literal.
        /// </summary>
        public static string IDS_OPTIONS_TRANS_READCOMMITTED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANS_READCOMMITTED", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRANS_READUNCOMMITED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANS_READUNCOMMITED", resourceCulture);
            }
        }
        
        /// <summary>
        /// ENABLE and LIMIT each appear plain and with a _GLOBAL suffix, which makes four keys. The
        /// plain getter never reads the _GLOBAL entry, so changing the text of one leaves the other
        /// as it was.
        /// </summary>
        public static string IDS_OPTIONS_TRANSACTION_ENABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANSACTION_ENABLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRANSACTION_ENABLE_GLOBAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANSACTION_ENABLE_GLOBAL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRANSACTION_LIMIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANSACTION_LIMIT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRANSACTION_LIMIT_GLOBAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANSACTION_LIMIT_GLOBAL", resourceCulture);
            }
        }
        
        /// <summary>
        /// TRANSACTIONDURATION and TRANSACTIONISOLATION follow the underscore-suffixed TRANSACTION
        /// keys because an underscore sorts ahead of letters. 'D' then comes before 'I'.
        /// </summary>
        public static string IDS_OPTIONS_TRANSACTIONDURATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANSACTIONDURATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRANSACTIONISOLATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANSACTIONISOLATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRANSFERADJUSTMENTREASONCODE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRANSFERADJUSTMENTREASONCODE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TREATESPACEZEROASNULL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TREATESPACEZEROASNULL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Six TRIGGERMODE keys follow: GROUP, LIST, OFF, ON, TRIGGERTABLESONLY and USELIST. They
        /// are ordered by suffix, so OFF precedes ON because 'F' comes before 'N'. Any mapping from
        /// a mode to its text must name the right property, since nothing here derives one from the
        /// other.
        /// </summary>
        public static string IDS_OPTIONS_TRIGGERMODE_GROUP {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRIGGERMODE_GROUP", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRIGGERMODE_LIST {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRIGGERMODE_LIST", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRIGGERMODE_OFF {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRIGGERMODE_OFF", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRIGGERMODE_ON {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRIGGERMODE_ON", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRIGGERMODE_TRIGGERTABLESONLY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRIGGERMODE_TRIGGERTABLESONLY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRIGGERMODE_USELIST {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRIGGERMODE_USELIST", resourceCulture);
            }
        }
        
        /// <summary>
        /// CRLN and CUSTOM share the TRUNCATECHARSEQ stem, and the ERRMSGBEFORECHARSEQ entry
        /// follows them. TRUNCCHARFIELDS has the shorter TRUNC stem and sorts after all three
        /// because "TRUNCC" comes after "TRUNCA".
        /// </summary>
        public static string IDS_OPTIONS_TRUNCATECHARSEQCRLN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRUNCATECHARSEQCRLN", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRUNCATECHARSEQCUSTOM {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRUNCATECHARSEQCUSTOM", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRUNCATEERRMSGBEFORECHARSEQ {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRUNCATEERRMSGBEFORECHARSEQ", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_TRUNCCHARFIELDS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_TRUNCCHARFIELDS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_UPDATEPATH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_UPDATEPATH", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_USEASN_PRICING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USEASN_PRICING", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_USECMPRINT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USECMPRINT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_USEDATABASETIME {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USEDATABASETIME", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_USEDIALUP {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USEDIALUP", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_USEEXTITEMACCESSCODES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USEEXTITEMACCESSCODES", resourceCulture);
            }
        }
        
        /// <summary>
        /// USEGLOBALOPTION and USELOCALSETTING are separate entries. Reading one says nothing about
        /// the other, and each follows the culture current at its own read.
        /// </summary>
        public static string IDS_OPTIONS_USEGLOBALOPTION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USEGLOBALOPTION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_USELOCALSETTING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USELOCALSETTING", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_USESUPPLIERCOST {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_USESUPPLIERCOST", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_VERIFYKIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_VERIFYKIT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_VIRTUALLIST {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_VIRTUALLIST", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_WARNISSUEINCOMPLETEASSEMBLY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_WARNISSUEINCOMPLETEASSEMBLY", resourceCulture);
            }
        }
        
        /// <summary>
        /// The plain WO key comes first, followed by four WO-prefixed keys: APPENDLINKS, ATCLOSE,
        /// ATSCHED and AUTOASSIGNCRAFT. RETAINWOS, further up, also contains WO text but sorts
        /// under RETAIN, so a search by prefix alone will miss it.
        /// </summary>
        public static string IDS_OPTIONS_WO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_WO", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_WOAPPENDLINKS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_WOAPPENDLINKS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_WOATCLOSE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_WOATCLOSE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_WOATSCHED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_WOATSCHED", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last entry in the class follows the same pattern as every other: one getter, one
        /// literal key and a lookup with resourceCulture. A new entry added after it should keep
        /// the same shape so that it behaves like the rest.
        /// </summary>
        public static string IDS_OPTIONS_WOAUTOASSIGNCRAFT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_WOAUTOASSIGNCRAFT", resourceCulture);
            }
        }
    }
}
