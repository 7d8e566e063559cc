namespace ValviVik.PrireZa.BOL.Properties {
    public partial class Resources {
        
        public static string IDS_MOBILESERVICESLICENSEUNAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_MOBILESERVICESLICENSEUNAVAILABLE", resourceCulture);
            }
        }
        
        public static string IDS_MODE {
            get {
                return ResourceManager.GetString("IDS_MODE", resourceCulture);
            }
        }
        
        public static string IDS_MODEL {
            get {
                return ResourceManager.GetString("IDS_MODEL", resourceCulture);
            }
        }
        
        public static string IDS_MODELNO {
            get {
                return ResourceManager.GetString("IDS_MODELNO", resourceCulture);
            }
        }
        
        public static string IDS_MODELNUMBER {
            get {
                return ResourceManager.GetString("IDS_MODELNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_MODULA_FILENAME {
            get {
                return ResourceManager.GetString("IDS_MODULA_FILENAME", resourceCulture);
            }
        }
        
        public static string IDS_MODULA_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_MODULA_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_MODULOCK {
            get {
                return ResourceManager.GetString("IDS_MODULOCK", resourceCulture);
            }
        }
        
        public static string IDS_MONDAY {
            get {
                return ResourceManager.GetString("IDS_MONDAY", resourceCulture);
            }
        }
        
        public static string IDS_MONTHEND {
            get {
                return ResourceManager.GetString("IDS_MONTHEND", resourceCulture);
            }
        }
        
        public static string IDS_MONTHLY {
            get {
                return ResourceManager.GetString("IDS_MONTHLY", resourceCulture);
            }
        }
        
        public static string IDS_MONTHLYCHECK {
            get {
                return ResourceManager.GetString("IDS_MONTHLYCHECK", resourceCulture);
            }
        }
        
        public static string IDS_MONTHLYPROCESSINGCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_MONTHLYPROCESSINGCOMPLETE", resourceCulture);
            }
        }
        
        public static string IDS_MONTHLYREDFLAG {
            get {
                return ResourceManager.GetString("IDS_MONTHLYREDFLAG", resourceCulture);
            }
        }
        
        public static string IDS_MONTHLYUSAGECOMPUTED {
            get {
                return ResourceManager.GetString("IDS_MONTHLYUSAGECOMPUTED", resourceCulture);
            }
        }
        
        public static string IDS_MONTHLYUSAGEOVERRIDE {
            get {
                return ResourceManager.GetString("IDS_MONTHLYUSAGEOVERRIDE", resourceCulture);
            }
        }
        
        public static string IDS_MONTHTODATE {
            get {
                return ResourceManager.GetString("IDS_MONTHTODATE", resourceCulture);
            }
        }
        
        public static string IDS_MORETHANONEITEMEXISTSWITHMFRPARTNUMBER_0 {
            get {
                return ResourceManager.GetString("IDS_MORETHANONEITEMEXISTSWITHMFRPARTNUMBER_0", resourceCulture);
            }
        }
        
        public static string IDS_MOTOR1OVERHEATED {
            get {
                return ResourceManager.GetString("IDS_MOTOR1OVERHEATED", resourceCulture);
            }
        }
        
        public static string IDS_MOTOR2OVERHEATEDORUPPERLIMITSWITCHTRIGGERED {
            get {
                return ResourceManager.GetString("IDS_MOTOR2OVERHEATEDORUPPERLIMITSWITCHTRIGGERED", resourceCulture);
            }
        }
        
        public static string IDS_MOTORERROR {
            get {
                return ResourceManager.GetString("IDS_MOTORERROR", resourceCulture);
            }
        }
        
        public static string IDS_MOTORISOVERLOADED {
            get {
                return ResourceManager.GetString("IDS_MOTORISOVERLOADED", resourceCulture);
            }
        }
        
        public static string IDS_MOTOROVERHEAT {
            get {
                return ResourceManager.GetString("IDS_MOTOROVERHEAT", resourceCulture);
            }
        }
        
        public static string IDS_MOTOROVERHEATEDTHERMORELAYOFMOTORTRIGGERED {
            get {
                return ResourceManager.GetString("IDS_MOTOROVERHEATEDTHERMORELAYOFMOTORTRIGGERED", resourceCulture);
            }
        }
        
        public static string IDS_MOTORPOWERSUPPLYFAULT {
            get {
                return ResourceManager.GetString("IDS_MOTORPOWERSUPPLYFAULT", resourceCulture);
            }
        }
        
        public static string IDS_MOTORPROBLEMEMPLOYEESCRIBBINS {
            get {
                return ResourceManager.GetString("IDS_MOTORPROBLEMEMPLOYEESCRIBBINS", resourceCulture);
            }
        }
        
        public static string IDS_MOTORRUNNINGFAULTSTALLDETECTED {
            get {
                return ResourceManager.GetString("IDS_MOTORRUNNINGFAULTSTALLDETECTED", resourceCulture);
            }
        }
        
        public static string IDS_MOTORTEMPARATURE {
            get {
                return ResourceManager.GetString("IDS_MOTORTEMPARATURE", resourceCulture);
            }
        }
        
        public static string IDS_MOTOTDRIVEFAULT {
            get {
                return ResourceManager.GetString("IDS_MOTOTDRIVEFAULT", resourceCulture);
            }
        }
        
        public static string IDS_MP0AMP12ACONTROLSYSTEMNOTINITIALIZED {
            get {
                return ResourceManager.GetString("IDS_MP0AMP12ACONTROLSYSTEMNOTINITIALIZED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ABBREVINUSE {
            get {
                return ResourceManager.GetString("IDS_MSG_ABBREVINUSE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ACCESSRESTRICTIONS {
            get {
                return ResourceManager.GetString("IDS_MSG_ACCESSRESTRICTIONS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ALLCRIBSHASDITEMSAWAITINGPURCHASE {
            get {
                return ResourceManager.GetString("IDS_MSG_ALLCRIBSHASDITEMSAWAITINGPURCHASE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ALLCRIBSHASDITEMSPENDINGREVIEW {
            get {
                return ResourceManager.GetString("IDS_MSG_ALLCRIBSHASDITEMSPENDINGREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ALLCRIBSHASNOITEMSPENDINGREVIEW {
            get {
                return ResourceManager.GetString("IDS_MSG_ALLCRIBSHASNOITEMSPENDINGREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ALREADYRECEIVED {
            get {
                return ResourceManager.GetString("IDS_MSG_ALREADYRECEIVED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_APPLYITEMCHANGESTOPO {
            get {
                return ResourceManager.GetString("IDS_MSG_APPLYITEMCHANGESTOPO", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLY_NOTRANSFEREXISTS {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLY_NOTRANSFEREXISTS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLY_TRANSFEREXISTS {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLY_TRANSFEREXISTS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCANNOTBEISSUED {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCANNOTBEISSUED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCANNOTLOCKEXPIREDCOMPONENT {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCANNOTLOCKEXPIREDCOMPONENT", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCANNOTLOCKINCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCANNOTLOCKINCOMPLETE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCOMPONENTASSEMBLYSTATUS {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCOMPONENTASSEMBLYSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCOMPONENTSCANNOTSETCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCOMPONENTSCANNOTSETCOMPLETE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCOMPONENTSMISSING {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCOMPONENTSMISSING", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCOMPONENTSMISSINGCANNOTMARKCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCOMPONENTSMISSINGCANNOTMARKCOMPLETE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYCOMPONENTSTATUS {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYCOMPONENTSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYEXCESSCOMPONENTS {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYEXCESSCOMPONENTS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYHASDEFICIENCIES {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYHASDEFICIENCIES", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSEMBLYHASDEFICIENCIES_YESNO {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSEMBLYHASDEFICIENCIES_YESNO", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSETREQUIREDONWO {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSETREQUIREDONWO", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSIGNEDCRIBDOESNOTEXIST {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSIGNEDCRIBDOESNOTEXIST", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ASSIGNTOOFFSITESERIALID {
            get {
                return ResourceManager.GetString("IDS_MSG_ASSIGNTOOFFSITESERIALID", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ATTRIBUTEREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_ATTRIBUTEREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_ATTRINVALIDVALUE {
            get {
                return ResourceManager.GetString("IDS_MSG_ATTRINVALIDVALUE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_AUTOSCHEDULE {
            get {
                return ResourceManager.GetString("IDS_MSG_AUTOSCHEDULE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_AUTOSET360 {
            get {
                return ResourceManager.GetString("IDS_MSG_AUTOSET360", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BACKUPSUCCESSFUL {
            get {
                return ResourceManager.GetString("IDS_MSG_BACKUPSUCCESSFUL", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BADGENUMBERINUSE {
            get {
                return ResourceManager.GetString("IDS_MSG_BADGENUMBERINUSE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BATCHTRANSACTIONACTIONSKIPPED {
            get {
                return ResourceManager.GetString("IDS_MSG_BATCHTRANSACTIONACTIONSKIPPED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BINITEMNOTFOUND {
            get {
                return ResourceManager.GetString("IDS_MSG_BINITEMNOTFOUND", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BINSCOULDNOTBESETTOSECONDARY {
            get {
                return ResourceManager.GetString("IDS_MSG_BINSCOULDNOTBESETTOSECONDARY", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BINSUPPLIEROVERRIDESEXIST {
            get {
                return ResourceManager.GetString("IDS_MSG_BINSUPPLIEROVERRIDESEXIST", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BINSWITHNOAVAILABLEPRIMARY {
            get {
                return ResourceManager.GetString("IDS_MSG_BINSWITHNOAVAILABLEPRIMARY", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BINSWITHNOAVAILABLEPRIMARYRESTRICTED {
            get {
                return ResourceManager.GetString("IDS_MSG_BINSWITHNOAVAILABLEPRIMARYRESTRICTED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BINTYPECANNOTBEUSED {
            get {
                return ResourceManager.GetString("IDS_MSG_BINTYPECANNOTBEUSED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BROKERAUCTIONCREATED {
            get {
                return ResourceManager.GetString("IDS_MSG_BROKERAUCTIONCREATED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BROKERAUCTIONREJECTED {
            get {
                return ResourceManager.GetString("IDS_MSG_BROKERAUCTIONREJECTED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BROKERCANCELREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_BROKERCANCELREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BROKERCONFIRMATIONREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_BROKERCONFIRMATIONREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_BROKERREOPENREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_BROKERREOPENREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CALIBRATIONRECORDLOCKED {
            get {
                return ResourceManager.GetString("IDS_MSG_CALIBRATIONRECORDLOCKED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTADDITEMSTORESERVATION {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTADDITEMSTORESERVATION", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTCHANGEPRIMARYBINTYPEORITEM {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTCHANGEPRIMARYBINTYPEORITEM", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTDELETEPREDEFINED {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTDELETEPREDEFINED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTDELETESERIALIDWITHCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTDELETESERIALIDWITHCRIBBIN", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTDELETESUPPLIERWITHACTIVEPOS {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTDELETESUPPLIERWITHACTIVEPOS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTDISASSEMBLELOCKEDASSEMBLY {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTDISASSEMBLELOCKEDASSEMBLY", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTEXCEEDPENDINGPRICEQUANTITY {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTEXCEEDPENDINGPRICEQUANTITY", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTMERGEKITWITHSERIALIZEDCOMPONENTS {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTMERGEKITWITHSERIALIZEDCOMPONENTS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTPREPARERECORD {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTPREPARERECORD", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTREUSEPASSWORD {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTREUSEPASSWORD", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTSETPREFERREDVENDOR {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTSETPREFERREDVENDOR", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTSETSTATUSWHENTRANSFER {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTSETSTATUSWHENTRANSFER", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANNOTUSEUSERNHERE {
            get {
                return ResourceManager.GetString("IDS_MSG_CANNOTUSEUSERNHERE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CANTGENERATEUNIQUECRIBBIN {
            get {
                return ResourceManager.GetString("IDS_MSG_CANTGENERATEUNIQUECRIBBIN", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CHANGEUNVERIFIEDKITWITHTRANSFERS {
            get {
                return ResourceManager.GetString("IDS_MSG_CHANGEUNVERIFIEDKITWITHTRANSFERS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CHECKLISTNOTVERIFIED {
            get {
                return ResourceManager.GetString("IDS_MSG_CHECKLISTNOTVERIFIED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CHECKOUTSERIALIDSTATUS {
            get {
                return ResourceManager.GetString("IDS_MSG_CHECKOUTSERIALIDSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CLASSNOTFOUND {
            get {
                return ResourceManager.GetString("IDS_MSG_CLASSNOTFOUND", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CLOSECOMMENTREQUIREDONWO {
            get {
                return ResourceManager.GetString("IDS_MSG_CLOSECOMMENTREQUIREDONWO", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CMSERVERCANNOTVERIFYKIT {
            get {
                return ResourceManager.GetString("IDS_MSG_CMSERVERCANNOTVERIFYKIT", resourceCulture);
            }
        }
        
        public static string IDS_MSG_COMMONITEMUSEDATOTHESITES {
            get {
                return ResourceManager.GetString("IDS_MSG_COMMONITEMUSEDATOTHESITES", resourceCulture);
            }
        }
        
        public static string IDS_MSG_COMPATIBILITYCRIBACCESSMUSTBEPRIMARY {
            get {
                return ResourceManager.GetString("IDS_MSG_COMPATIBILITYCRIBACCESSMUSTBEPRIMARY", resourceCulture);
            }
        }
        
        public static string IDS_MSG_COMPATIBILITYGLOBALNOTALLOWED {
            get {
                return ResourceManager.GetString("IDS_MSG_COMPATIBILITYGLOBALNOTALLOWED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_COMPATIBILITYNOSITEFILTERING {
            get {
                return ResourceManager.GetString("IDS_MSG_COMPATIBILITYNOSITEFILTERING", resourceCulture);
            }
        }
        
        public static string IDS_MSG_COMPATIBILITYSITEACCESSMUSTBESECONDARY {
            get {
                return ResourceManager.GetString("IDS_MSG_COMPATIBILITYSITEACCESSMUSTBESECONDARY", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMASSEMBLYDESTCHANGE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMASSEMBLYDESTCHANGE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMBINITEMASSIGNMENT {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMBINITEMASSIGNMENT", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMCANCELRESERVATION {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMCANCELRESERVATION", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMCHANGEPRIMARYCRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMCHANGEPRIMARYCRIB", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMCLASSCHANGE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMCLASSCHANGE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMCNSDB {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMCNSDB", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMCREATEVALUELIST {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMCREATEVALUELIST", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMDELETEVALUELIST {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMDELETEVALUELIST", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMFIFOREGENERATION {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMFIFOREGENERATION", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMITEMCENTRICCRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMITEMCENTRICCRIB", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMPAGECHANGE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMPAGECHANGE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMPASSWORDOPT {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMPASSWORDOPT", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMPASSWORDRESET {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMPASSWORDRESET", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMPRIMARYLICENSE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMPRIMARYLICENSE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMPROMOTION {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMPROMOTION", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMRECORDMERGE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMRECORDMERGE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMRETURNDEFECTIVE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMRETURNDEFECTIVE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMRETURNINREPAIR {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMRETURNINREPAIR", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMSAVECHANGES {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMSAVECHANGES", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMSERIALIDCOUNT {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMSERIALIDCOUNT", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMSERIALIDPURGE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMSERIALIDPURGE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMSERIALIDREISSUE {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMSERIALIDREISSUE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMTABLEDELETION {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMTABLEDELETION", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMTURNOFFITEMCENTRIC {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMTURNOFFITEMCENTRIC", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONFIRMWHDB {
            get {
                return ResourceManager.GetString("IDS_MSG_CONFIRMWHDB", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONNECTIONTESTFAILED {
            get {
                return ResourceManager.GetString("IDS_MSG_CONNECTIONTESTFAILED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONNECTIONTESTSUCCESSFUL {
            get {
                return ResourceManager.GetString("IDS_MSG_CONNECTIONTESTSUCCESSFUL", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CONSIGNMENTMISMATCH {
            get {
                return ResourceManager.GetString("IDS_MSG_CONSIGNMENTMISMATCH", resourceCulture);
            }
        }
        
        public static string IDS_MSG_COULDNOTASSIGNSERIALID {
            get {
                return ResourceManager.GetString("IDS_MSG_COULDNOTASSIGNSERIALID", resourceCulture);
            }
        }
        
        public static string IDS_MSG_COULDNOTGENERATEHARDWAREID {
            get {
                return ResourceManager.GetString("IDS_MSG_COULDNOTGENERATEHARDWAREID", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIB0ALREADYINUSEBYDEVICE1 {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIB0ALREADYINUSEBYDEVICE1", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBACCESS {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBACCESS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBAREAHASDITEMSAWAITINGPURCHASE {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBAREAHASDITEMSAWAITINGPURCHASE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBAREAHASDITEMSPENDINGREVIEW {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBAREAHASDITEMSPENDINGREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBAREAHASNOITEMSPENDINGREVIEW {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBAREAHASNOITEMSPENDINGREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBBINLENGTH {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBBINLENGTH", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBCANNOTBEPRIMARYCRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBCANNOTBEPRIMARYCRIB", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBCANNOTCONTAINPRIMARYBINS {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBCANNOTCONTAINPRIMARYBINS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBHASDITEMSAWAITINGPURCHASE {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBHASDITEMSAWAITINGPURCHASE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBHASDITEMSPENDINGREVIEW {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBHASDITEMSPENDINGREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBHASNOITEMSPENDINGREVIEW {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBHASNOITEMSPENDINGREVIEW", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBHASPRIMARYBININUSE {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBHASPRIMARYBININUSE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBINUSECANNOTCHANGEPRIMARY {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBINUSECANNOTCHANGEPRIMARY", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBISNOTITEMCENTRICCRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBISNOTITEMCENTRICCRIB", resourceCulture);
            }
        }
        
        public static string IDS_MSG_PRIREZALICENSEREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_PRIREZALICENSEREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBSECURITYCOMPATIBILITYWARNING {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBSECURITYCOMPATIBILITYWARNING", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CRIBSECURITYMUSTGRANTNPADMINACCESS {
            get {
                return ResourceManager.GetString("IDS_MSG_CRIBSECURITYMUSTGRANTNPADMINACCESS", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CURRENTEMPOYEEMUSTMATCHFODEMPLOYEE {
            get {
                return ResourceManager.GetString("IDS_MSG_CURRENTEMPOYEEMUSTMATCHFODEMPLOYEE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_CURRENTPOEMPTYDELETE {
            get {
                return ResourceManager.GetString("IDS_MSG_CURRENTPOEMPTYDELETE", resourceCulture);
            }
        }
        
        public static string IDS_MSG_DATABASELOGGINGSUSPENDEDDURINGRECONNECT {
            get {
                return ResourceManager.GetString("IDS_MSG_DATABASELOGGINGSUSPENDEDDURINGRECONNECT", resourceCulture);
            }
        }
        
        public static string IDS_MSG_DELETEALLCOUNTS {
            get {
                return ResourceManager.GetString("IDS_MSG_DELETEALLCOUNTS", resourceCulture);
            }
        }
    }
}
