namespace ValviVik.PrireZa.BOL.Properties {
    public partial class Resources {
        
        public static string IDS_NORESPONSECHECKCABLESCHECKADDRESSCHECKBAUD {
            get {
                return ResourceManager.GetString("IDS_NORESPONSECHECKCABLESCHECKADDRESSCHECKBAUD", resourceCulture);
            }
        }
        
        public static string IDS_NORESPONSECHECKCABLESCHECKADDRESSCHECKPOWER {
            get {
                return ResourceManager.GetString("IDS_NORESPONSECHECKCABLESCHECKADDRESSCHECKPOWER", resourceCulture);
            }
        }
        
        public static string IDS_NORMAL {
            get {
                return ResourceManager.GetString("IDS_NORMAL", resourceCulture);
            }
        }
        
        public static string IDS_NORMALANDWORKORDER {
            get {
                return ResourceManager.GetString("IDS_NORMALANDWORKORDER", resourceCulture);
            }
        }
        
        public static string IDS_NORMALUSAGE {
            get {
                return ResourceManager.GetString("IDS_NORMALUSAGE", resourceCulture);
            }
        }
        
        public static string IDS_NOSATURDAYAUTOPURCHASE {
            get {
                return ResourceManager.GetString("IDS_NOSATURDAYAUTOPURCHASE", resourceCulture);
            }
        }
        
        public static string IDS_NOSCRAPPABLEITEMSAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_NOSCRAPPABLEITEMSAVAILABLE", resourceCulture);
            }
        }
        
        public static string IDS_NOSHELFFLAGFOUND {
            get {
                return ResourceManager.GetString("IDS_NOSHELFFLAGFOUND", resourceCulture);
            }
        }
        
        public static string IDS_NOSHELFINTHEACCESSPOINT {
            get {
                return ResourceManager.GetString("IDS_NOSHELFINTHEACCESSPOINT", resourceCulture);
            }
        }
        
        public static string IDS_NOSUNDAYAUTOPURCHASE {
            get {
                return ResourceManager.GetString("IDS_NOSUNDAYAUTOPURCHASE", resourceCulture);
            }
        }
        
        public static string IDS_NOTABLE {
            get {
                return ResourceManager.GetString("IDS_NOTABLE", resourceCulture);
            }
        }
        
        public static string IDS_NOTABLESSPECIFIED {
            get {
                return ResourceManager.GetString("IDS_NOTABLESSPECIFIED", resourceCulture);
            }
        }
        
        public static string IDS_NOTAPPLICABLE {
            get {
                return ResourceManager.GetString("IDS_NOTAPPLICABLE", resourceCulture);
            }
        }
        
        public static string IDS_NOTAVALIDSSCANAGAINORPRESSLEAVE {
            get {
                return ResourceManager.GetString("IDS_NOTAVALIDSSCANAGAINORPRESSLEAVE", resourceCulture);
            }
        }
        
        public static string IDS_NOTAVALIDTOOLBOXBINID {
            get {
                return ResourceManager.GetString("IDS_NOTAVALIDTOOLBOXBINID", resourceCulture);
            }
        }
        
        public static string IDS_NOTE {
            get {
                return ResourceManager.GetString("IDS_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_NOTEIFYOUARENOTUSINGANACCESS2000 {
            get {
                return ResourceManager.GetString("IDS_NOTEIFYOUARENOTUSINGANACCESS2000", resourceCulture);
            }
        }
        
        public static string IDS_NOTES {
            get {
                return ResourceManager.GetString("IDS_NOTES", resourceCulture);
            }
        }
        
        public static string IDS_NOTEUSAGECANNOTBERECALC {
            get {
                return ResourceManager.GetString("IDS_NOTEUSAGECANNOTBERECALC", resourceCulture);
            }
        }
        
        public static string IDS_NOTRANSACTIONSWEREIMPORTED {
            get {
                return ResourceManager.GetString("IDS_NOTRANSACTIONSWEREIMPORTED", resourceCulture);
            }
        }
        
        public static string IDS_NOTRAYAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_NOTRAYAVAILABLE", resourceCulture);
            }
        }
        
        public static string IDS_NOTRAYTORETURN {
            get {
                return ResourceManager.GetString("IDS_NOTRAYTORETURN", resourceCulture);
            }
        }
        
        public static string IDS_NOUSAGECHARGED {
            get {
                return ResourceManager.GetString("IDS_NOUSAGECHARGED", resourceCulture);
            }
        }
        
        public static string IDS_NOUSERPERMISSIONTOCOPY {
            get {
                return ResourceManager.GetString("IDS_NOUSERPERMISSIONTOCOPY", resourceCulture);
            }
        }
        
        public static string IDS_NOVENDOR {
            get {
                return ResourceManager.GetString("IDS_NOVENDOR", resourceCulture);
            }
        }
        
        public static string IDS_NOVENDORRECORDFOUNDFORVENDORSITEMS {
            get {
                return ResourceManager.GetString("IDS_NOVENDORRECORDFOUNDFORVENDORSITEMS", resourceCulture);
            }
        }
        
        public static string IDS_NOVERTICALPERMISSIVE {
            get {
                return ResourceManager.GetString("IDS_NOVERTICALPERMISSIVE", resourceCulture);
            }
        }
        
        public static string IDS_NOWOIDINWAREHOUSE {
            get {
                return ResourceManager.GetString("IDS_NOWOIDINWAREHOUSE", resourceCulture);
            }
        }
        
        public static string IDS_NPDENY {
            get {
                return ResourceManager.GetString("IDS_NPDENY", resourceCulture);
            }
        }
        
        public static string IDS_NPGRANT {
            get {
                return ResourceManager.GetString("IDS_NPGRANT", resourceCulture);
            }
        }
        
        public static string IDS_NSEQUENCEISU {
            get {
                return ResourceManager.GetString("IDS_NSEQUENCEISU", resourceCulture);
            }
        }
        
        public static string IDS_NSEQUENCEU {
            get {
                return ResourceManager.GetString("IDS_NSEQUENCEU", resourceCulture);
            }
        }
        
        public static string IDS_NSERIALIDS {
            get {
                return ResourceManager.GetString("IDS_NSERIALIDS", resourceCulture);
            }
        }
        
        public static string IDS_NSERIALSTATUSS {
            get {
                return ResourceManager.GetString("IDS_NSERIALSTATUSS", resourceCulture);
            }
        }
        
        public static string IDS_NUMBER {
            get {
                return ResourceManager.GetString("IDS_NUMBER", resourceCulture);
            }
        }
        
        public static string IDS_NUMBEROFSHELVESINTHECOMMANDEXCEEDS15 {
            get {
                return ResourceManager.GetString("IDS_NUMBEROFSHELVESINTHECOMMANDEXCEEDS15", resourceCulture);
            }
        }
        
        public static string IDS_ODBCDRIVERNOTSUPPORTED {
            get {
                return ResourceManager.GetString("IDS_ODBCDRIVERNOTSUPPORTED", resourceCulture);
            }
        }
        
        public static string IDS_OF {
            get {
                return ResourceManager.GetString("IDS_OF", resourceCulture);
            }
        }
        
        public static string IDS_OFFSITESURPLUS {
            get {
                return ResourceManager.GetString("IDS_OFFSITESURPLUS", resourceCulture);
            }
        }
        
        public static string IDS_OFTOTALTRANSACTIONSIMPORTED {
            get {
                return ResourceManager.GetString("IDS_OFTOTALTRANSACTIONSIMPORTED", resourceCulture);
            }
        }
        
        public static string IDS_OFYOURGAUGECERTIFICATIONRECORDSHAVE {
            get {
                return ResourceManager.GetString("IDS_OFYOURGAUGECERTIFICATIONRECORDSHAVE", resourceCulture);
            }
        }
        
        public static string IDS_OK {
            get {
                return ResourceManager.GetString("IDS_OK", resourceCulture);
            }
        }
        
        public static string IDS_OLDITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_OLDITEMNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_ONDEMAND {
            get {
                return ResourceManager.GetString("IDS_ONDEMAND", resourceCulture);
            }
        }
        
        public static string IDS_ONEATRSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_ONEATRSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_ONEPRIREZAADMINISTRATIVESTATIONSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_ONEPRIREZAADMINISTRATIVESTATIONSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_ONEPRIREZAREMOTEISSUESTATIONSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_ONEPRIREZAREMOTEISSUESTATIONSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_ONEPRIREZASPERMITTED {
            get {
                return ResourceManager.GetString("IDS_ONEPRIREZASPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_ONEHALF {
            get {
                return ResourceManager.GetString("IDS_ONEHALF", resourceCulture);
            }
        }
        
        public static string IDS_ONEPROFILESPERMITTED {
            get {
                return ResourceManager.GetString("IDS_ONEPROFILESPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_ONETIME {
            get {
                return ResourceManager.GetString("IDS_ONETIME", resourceCulture);
            }
        }
        
        public static string IDS_ONETIMEITEMS {
            get {
                return ResourceManager.GetString("IDS_ONETIMEITEMS", resourceCulture);
            }
        }
        
        public static string IDS_ONEWEBCLIENTSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_ONEWEBCLIENTSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_ONHAND {
            get {
                return ResourceManager.GetString("IDS_ONHAND", resourceCulture);
            }
        }
        
        public static string IDS_ONLYEMPTYBINSAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_ONLYEMPTYBINSAVAILABLE", resourceCulture);
            }
        }
        
        public static string IDS_ONLYGAUGESCANBECERTIFIED {
            get {
                return ResourceManager.GetString("IDS_ONLYGAUGESCANBECERTIFIED", resourceCulture);
            }
        }
        
        public static string IDS_ONLYISSUEANDISSRTTRANSACTIONS {
            get {
                return ResourceManager.GetString("IDS_ONLYISSUEANDISSRTTRANSACTIONS", resourceCulture);
            }
        }
        
        public static string IDS_ONLYKITSWITHBINASSIGNMENTS {
            get {
                return ResourceManager.GetString("IDS_ONLYKITSWITHBINASSIGNMENTS", resourceCulture);
            }
        }
        
        public static string IDS_ONLYUNRECEIVEONELINEITEMWITHSERIALIZED {
            get {
                return ResourceManager.GetString("IDS_ONLYUNRECEIVEONELINEITEMWITHSERIALIZED", resourceCulture);
            }
        }
        
        public static string IDS_ONLYUOFUWEREPROCESSEDSUCCESSFULLY {
            get {
                return ResourceManager.GetString("IDS_ONLYUOFUWEREPROCESSEDSUCCESSFULLY", resourceCulture);
            }
        }
        
        public static string IDS_ONORD {
            get {
                return ResourceManager.GetString("IDS_ONORD", resourceCulture);
            }
        }
        
        public static string IDS_ONORDER {
            get {
                return ResourceManager.GetString("IDS_ONORDER", resourceCulture);
            }
        }
        
        public static string IDS_ONORDERCR {
            get {
                return ResourceManager.GetString("IDS_ONORDERCR", resourceCulture);
            }
        }
        
        public static string IDS_ONORDERQUANTITY {
            get {
                return ResourceManager.GetString("IDS_ONORDERQUANTITY", resourceCulture);
            }
        }
        
        public static string IDS_OPENCOMMERROR {
            get {
                return ResourceManager.GetString("IDS_OPENCOMMERROR", resourceCulture);
            }
        }
        
        public static string IDS_OPENINGSTATION {
            get {
                return ResourceManager.GetString("IDS_OPENINGSTATION", resourceCulture);
            }
        }
        
        public static string IDS_OPENITEMS {
            get {
                return ResourceManager.GetString("IDS_OPENITEMS", resourceCulture);
            }
        }
        
        public static string IDS_OPENONCOMMAND {
            get {
                return ResourceManager.GetString("IDS_OPENONCOMMAND", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_ALLOWGAUGEREASSIGNMENT {
            get {
                return ResourceManager.GetString("IDS_OPTION_ALLOWGAUGEREASSIGNMENT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_ALLOWLOCKKITBOM {
            get {
                return ResourceManager.GetString("IDS_OPTION_ALLOWLOCKKITBOM", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOMATICALLYCLOSEUNFILLEDRESERVATIONS {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOMATICALLYCLOSEUNFILLEDRESERVATIONS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOSELECTSERIALID_ENABLE {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOSELECTSERIALID_ENABLE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOSELECTSERIALID_EXPIRATION {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOSELECTSERIALID_EXPIRATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOSELECTSERIALID_LASTISSUE {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOSELECTSERIALID_LASTISSUE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOSELECTSERIALID_NOCHOICE {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOSELECTSERIALID_NOCHOICE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOSELECTSERIALIDHEADER {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOSELECTSERIALIDHEADER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOSELECTSERIALIDMETHOD {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOSELECTSERIALIDMETHOD", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_AUTOVERIFICATIONREQUIRED {
            get {
                return ResourceManager.GetString("IDS_OPTION_AUTOVERIFICATIONREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_BROKER_DEFAULTEXPIRATIONDAYS {
            get {
                return ResourceManager.GetString("IDS_OPTION_BROKER_DEFAULTEXPIRATIONDAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_BROKER_RETRYSOAPMESSAGE {
            get {
                return ResourceManager.GetString("IDS_OPTION_BROKER_RETRYSOAPMESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_DEFAULTWOTYPE0 {
            get {
                return ResourceManager.GetString("IDS_OPTION_DEFAULTWOTYPE0", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_DEFAULTWOTYPE1 {
            get {
                return ResourceManager.GetString("IDS_OPTION_DEFAULTWOTYPE1", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_DEFAULTWOTYPE2 {
            get {
                return ResourceManager.GetString("IDS_OPTION_DEFAULTWOTYPE2", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_DEFAULTWOTYPE3 {
            get {
                return ResourceManager.GetString("IDS_OPTION_DEFAULTWOTYPE3", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_DEFAULTWOTYPENONE {
            get {
                return ResourceManager.GetString("IDS_OPTION_DEFAULTWOTYPENONE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_ENABLELIMITTRANSSTATUS {
            get {
                return ResourceManager.GetString("IDS_OPTION_ENABLELIMITTRANSSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_ENABLEREDFLAGLIMITS {
            get {
                return ResourceManager.GetString("IDS_OPTION_ENABLEREDFLAGLIMITS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_ENFORCELOTTRANSACTIONQUANTITY {
            get {
                return ResourceManager.GetString("IDS_OPTION_ENFORCELOTTRANSACTIONQUANTITY", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_ENFORCEONELOTPERBIN {
            get {
                return ResourceManager.GetString("IDS_OPTION_ENFORCEONELOTPERBIN", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_GAUGESTATUSCHANGEREPORT {
            get {
                return ResourceManager.GetString("IDS_OPTION_GAUGESTATUSCHANGEREPORT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_IGNOREBATCHFILEDATETIME {
            get {
                return ResourceManager.GetString("IDS_OPTION_IGNOREBATCHFILEDATETIME", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_INCOMPLETEASSEMBLYREPORT {
            get {
                return ResourceManager.GetString("IDS_OPTION_INCOMPLETEASSEMBLYREPORT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LIMITPURCHASEBINTOAREA {
            get {
                return ResourceManager.GetString("IDS_OPTION_LIMITPURCHASEBINTOAREA", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LOCALDBTIMECACHEINTERVAL {
            get {
                return ResourceManager.GetString("IDS_OPTION_LOCALDBTIMECACHEINTERVAL", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LOTACTIVATION {
            get {
                return ResourceManager.GetString("IDS_OPTION_LOTACTIVATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LOTINACTIVATION {
            get {
                return ResourceManager.GetString("IDS_OPTION_LOTINACTIVATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LOTINACTIVATION_NEVER {
            get {
                return ResourceManager.GetString("IDS_OPTION_LOTINACTIVATION_NEVER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LOTINACTIVATION_ZERO {
            get {
                return ResourceManager.GetString("IDS_OPTION_LOTINACTIVATION_ZERO", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LOTINACTIVATION_ZEROORLESS {
            get {
                return ResourceManager.GetString("IDS_OPTION_LOTINACTIVATION_ZEROORLESS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_LOTNUMBERS {
            get {
                return ResourceManager.GetString("IDS_OPTION_LOTNUMBERS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_NEWWOINTOREQUESTEDSTATUS {
            get {
                return ResourceManager.GetString("IDS_OPTION_NEWWOINTOREQUESTEDSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PASSWORDCOMPLEXITYMESSAGE {
            get {
                return ResourceManager.GetString("IDS_OPTION_PASSWORDCOMPLEXITYMESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PASSWORDCOMPLEXITYREGEX {
            get {
                return ResourceManager.GetString("IDS_OPTION_PASSWORDCOMPLEXITYREGEX", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PRIORLOGINDONOTSHOW {
            get {
                return ResourceManager.GetString("IDS_OPTION_PRIORLOGINDONOTSHOW", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PRIORLOGINNOTIFICATION {
            get {
                return ResourceManager.GetString("IDS_OPTION_PRIORLOGINNOTIFICATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PRIORLOGINSHOWALWAYS {
            get {
                return ResourceManager.GetString("IDS_OPTION_PRIORLOGINSHOWALWAYS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PRIORLOGINSHOWUNSUCCESFULONLY {
            get {
                return ResourceManager.GetString("IDS_OPTION_PRIORLOGINSHOWUNSUCCESFULONLY", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_PROMPTFORTRACKING {
            get {
                return ResourceManager.GetString("IDS_OPTION_PROMPTFORTRACKING", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REASSIGNHOMECRIB_NO {
            get {
                return ResourceManager.GetString("IDS_OPTION_REASSIGNHOMECRIB_NO", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REASSIGNHOMECRIB_PROMPT {
            get {
                return ResourceManager.GetString("IDS_OPTION_REASSIGNHOMECRIB_PROMPT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REASSIGNHOMECRIB_YES {
            get {
                return ResourceManager.GetString("IDS_OPTION_REASSIGNHOMECRIB_YES", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REASSIGNHOMECRIBONTRANSFER {
            get {
                return ResourceManager.GetString("IDS_OPTION_REASSIGNHOMECRIBONTRANSFER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REQUIREAPPROVERONREQUEST {
            get {
                return ResourceManager.GetString("IDS_OPTION_REQUIREAPPROVERONREQUEST", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REQUIREASSETONSERVICEREQUEST {
            get {
                return ResourceManager.GetString("IDS_OPTION_REQUIREASSETONSERVICEREQUEST", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REQUIRECRIBONREQUEST {
            get {
                return ResourceManager.GetString("IDS_OPTION_REQUIRECRIBONREQUEST", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REQUIRERESEARCHERONREQUEST {
            get {
                return ResourceManager.GetString("IDS_OPTION_REQUIRERESEARCHERONREQUEST", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REQUIREWOCLOSECOMMENT {
            get {
                return ResourceManager.GetString("IDS_OPTION_REQUIREWOCLOSECOMMENT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_REQUIREWOLABORTOCLOSE {
            get {
                return ResourceManager.GetString("IDS_OPTION_REQUIREWOLABORTOCLOSE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_RETNPROMPTIFMULTIPLEBINS {
            get {
                return ResourceManager.GetString("IDS_OPTION_RETNPROMPTIFMULTIPLEBINS", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_SHOWUSERNONSERIALIDVIEW {
            get {
                return ResourceManager.GetString("IDS_OPTION_SHOWUSERNONSERIALIDVIEW", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_SIGNONEMPLOYEELOOKUP {
            get {
                return ResourceManager.GetString("IDS_OPTION_SIGNONEMPLOYEELOOKUP", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_SPECIALCONTRACTITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_OPTION_SPECIALCONTRACTITEMNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_SQLQUERYTIMEOUT {
            get {
                return ResourceManager.GetString("IDS_OPTION_SQLQUERYTIMEOUT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_TRANSCOUNTLIMIT {
            get {
                return ResourceManager.GetString("IDS_OPTION_TRANSCOUNTLIMIT", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_TRANSCOUNTLIMIT_BLOCK {
            get {
                return ResourceManager.GetString("IDS_OPTION_TRANSCOUNTLIMIT_BLOCK", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_TRANSCOUNTLIMIT_NONE {
            get {
                return ResourceManager.GetString("IDS_OPTION_TRANSCOUNTLIMIT_NONE", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_TRANSCOUNTLIMIT_WARN {
            get {
                return ResourceManager.GetString("IDS_OPTION_TRANSCOUNTLIMIT_WARN", resourceCulture);
            }
        }
        
        public static string IDS_OPTION_TRANSCOUNTMESSAGE {
            get {
                return ResourceManager.GetString("IDS_OPTION_TRANSCOUNTMESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_7DAY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_7DAY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ACTIVATELOGINDISABLING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ACTIVATELOGINDISABLING", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ADDSHORTFALL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ADDSHORTFALL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ADVANCED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ADVANCED", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ADVANCEDKITDISPLAY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ADVANCEDKITDISPLAY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ALLOWDIRECTFODSERIALIDRETURN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ALLOWDIRECTFODSERIALIDRETURN", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ALLOWISSUEINCOMPLETEASSEMBLY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ALLOWISSUEINCOMPLETEASSEMBLY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ALLOWOTASKQUANTITYCHANGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ALLOWOTASKQUANTITYCHANGE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ALLOWUSAGEDAYRECALCULATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ALLOWUSAGEDAYRECALCULATION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ALLOWWOIDENTRY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ALLOWWOIDENTRY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ALLWAYSINSTALLSILENTLY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ALLWAYSINSTALLSILENTLY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ARRANGECOLUMNS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ARRANGECOLUMNS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASNALERTEMAILADDRESS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASNALERTEMAILADDRESS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASSEMBLYTRANSMISSINGGROUP {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASSEMBLYTRANSMISSINGGROUP", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASSEMBLYTRANSMISSINGOPTION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASSEMBLYTRANSMISSINGOPTION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASSEMBLYTRANSUNUSABLEOPTION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASSEMBLYTRANSUNUSABLEOPTION", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASSTRANS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASSTRANS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASSTRANS_DURABLES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASSTRANS_DURABLES", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASSTRANS_GAUGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASSTRANS_GAUGE", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ASSTRANS_INSPECTEDTOOLS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ASSTRANS_INSPECTEDTOOLS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATR_REFRESH_INTERVAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATR_REFRESH_INTERVAL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATR_REPORTING_LIMIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATR_REPORTING_LIMIT", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATRDATATRANSFEROPTIMIZATIONS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATRDATATRANSFEROPTIMIZATIONS", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATRIDLETHRESHOLD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATRIDLETHRESHOLD", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATRNETSTATFREQUENCY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATRNETSTATFREQUENCY", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATRNETSTATFREQUENCY_GLOBAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATRNETSTATFREQUENCY_GLOBAL", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATRNETSTATFREQUENCY_LIMITED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATRNETSTATFREQUENCY_LIMITED", resourceCulture);
            }
        }
        
        public static string IDS_OPTIONS_ATRNETSTATFREQUENCY_LOCAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ATRNETSTATFREQUENCY_LOCAL", resourceCulture);
            }
        }
    }
}
