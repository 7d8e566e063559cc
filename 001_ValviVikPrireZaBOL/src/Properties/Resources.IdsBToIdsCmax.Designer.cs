namespace ValviVik.PrireZa.BOL.Properties {
    public partial class Resources {

        public static string IDS_BINSHASUDRAWERSENTERTHEDRAWERNUMBER {
            get {
                return ResourceManager.GetString("IDS_BINSHASUDRAWERSENTERTHEDRAWERNUMBER", resourceCulture);
            }
        }

        public static string IDS_BINSISALREADYASSIGNEDTOADIFFERENTITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_BINSISALREADYASSIGNEDTOADIFFERENTITEMNUMBER", resourceCulture);
            }
        }

        public static string IDS_BINSNOWONLYCONTAINSDITEMSYOUREQUESTEDDITEMS {
            get {
                return ResourceManager.GetString("IDS_BINSNOWONLYCONTAINSDITEMSYOUREQUESTEDDITEMS", resourceCulture);
            }
        }

        public static string IDS_BINSRENAMEDTOS {
            get {
                return ResourceManager.GetString("IDS_BINSRENAMEDTOS", resourceCulture);
            }
        }

        public static string IDS_BINSSHOULDBEEMPTYPRESSYESTOVERIFYTHAT {
            get {
                return ResourceManager.GetString("IDS_BINSSHOULDBEEMPTYPRESSYESTOVERIFYTHAT", resourceCulture);
            }
        }

        public static string IDS_BINSTILLCONTAINSITEMS {
            get {
                return ResourceManager.GetString("IDS_BINSTILLCONTAINSITEMS", resourceCulture);
            }
        }

        public static string IDS_BINSTILLHASITEMSONORDER {
            get {
                return ResourceManager.GetString("IDS_BINSTILLHASITEMSONORDER", resourceCulture);
            }
        }

        public static string IDS_BINTO {
            get {
                return ResourceManager.GetString("IDS_BINTO", resourceCulture);
            }
        }

        public static string IDS_BINTYPE {
            get {
                return ResourceManager.GetString("IDS_BINTYPE", resourceCulture);
            }
        }

        public static string IDS_BINTYPEONE {
            get {
                return ResourceManager.GetString("IDS_BINTYPEONE", resourceCulture);
            }
        }

        public static string IDS_BINVALUESOUTOFRANGE {
            get {
                return ResourceManager.GetString("IDS_BINVALUESOUTOFRANGE", resourceCulture);
            }
        }

        public static string IDS_BINWIDTHMUCTBEANUMERICVALUEFROM1TO {
            get {
                return ResourceManager.GetString("IDS_BINWIDTHMUCTBEANUMERICVALUEFROM1TO", resourceCulture);
            }
        }

        public static string IDS_BINWIDTHMUSTBEANUMERICVALUEFROM1TOU {
            get {
                return ResourceManager.GetString("IDS_BINWIDTHMUSTBEANUMERICVALUEFROM1TOU", resourceCulture);
            }
        }

        public static string IDS_BLACK {
            get {
                return ResourceManager.GetString("IDS_BLACK", resourceCulture);
            }
        }

        public static string IDS_BLANKETNO {
            get {
                return ResourceManager.GetString("IDS_BLANKETNO", resourceCulture);
            }
        }

        public static string IDS_BLANKETPO {
            get {
                return ResourceManager.GetString("IDS_BLANKETPO", resourceCulture);
            }
        }

        public static string IDS_BLANKETPOALREADYEXISTS {
            get {
                return ResourceManager.GetString("IDS_BLANKETPOALREADYEXISTS", resourceCulture);
            }
        }

        public static string IDS_BLANKETPODOESNOTEXIST {
            get {
                return ResourceManager.GetString("IDS_BLANKETPODOESNOTEXIST", resourceCulture);
            }
        }

        public static string IDS_BLANKETPONO {
            get {
                return ResourceManager.GetString("IDS_BLANKETPONO", resourceCulture);
            }
        }

        public static string IDS_BLOCKBASEDONTIMEOFDAY {
            get {
                return ResourceManager.GetString("IDS_BLOCKBASEDONTIMEOFDAY", resourceCulture);
            }
        }

        public static string IDS_BLUE {
            get {
                return ResourceManager.GetString("IDS_BLUE", resourceCulture);
            }
        }

        public static string IDS_BNQTY {
            get {
                return ResourceManager.GetString("IDS_BNQTY", resourceCulture);
            }
        }

        public static string IDS_BOTHACCESSESOPEN {
            get {
                return ResourceManager.GetString("IDS_BOTHACCESSESOPEN", resourceCulture);
            }
        }

        public static string IDS_BOTHEMPCANNOTBESAME {
            get {
                return ResourceManager.GetString("IDS_BOTHEMPCANNOTBESAME", resourceCulture);
            }
        }

        public static string IDS_BOTTOMKILLSWITCHACTIVATED {
            get {
                return ResourceManager.GetString("IDS_BOTTOMKILLSWITCHACTIVATED", resourceCulture);
            }
        }

        public static string IDS_BOTTOMLIMITSENSORACTIVATED {
            get {
                return ResourceManager.GetString("IDS_BOTTOMLIMITSENSORACTIVATED", resourceCulture);
            }
        }

        public static string IDS_BOTTOMSERVICEDOOROPEN {
            get {
                return ResourceManager.GetString("IDS_BOTTOMSERVICEDOOROPEN", resourceCulture);
            }
        }

        public static string IDS_BOXSIZE {
            get {
                return ResourceManager.GetString("IDS_BOXSIZE", resourceCulture);
            }
        }

        public static string IDS_BRACKETED_NEW {
            get {
                return ResourceManager.GetString("IDS_BRACKETED_NEW", resourceCulture);
            }
        }

        public static string IDS_BRACKETED_SELECT {
            get {
                return ResourceManager.GetString("IDS_BRACKETED_SELECT", resourceCulture);
            }
        }

        public static string IDS_BRAKENOTCORRECT {
            get {
                return ResourceManager.GetString("IDS_BRAKENOTCORRECT", resourceCulture);
            }
        }

        public static string IDS_BRK {
            get {
                return ResourceManager.GetString("IDS_BRK", resourceCulture);
            }
        }

        public static string IDS_BUDGETMONTH {
            get {
                return ResourceManager.GetString("IDS_BUDGETMONTH", resourceCulture);
            }
        }

        public static string IDS_BUILDCOMMDCBERROR {
            get {
                return ResourceManager.GetString("IDS_BUILDCOMMDCBERROR", resourceCulture);
            }
        }

        public static string IDS_BUILDTIMETOADDTOLEADTIMECOMPUTATIONS {
            get {
                return ResourceManager.GetString("IDS_BUILDTIMETOADDTOLEADTIMECOMPUTATIONS", resourceCulture);
            }
        }

        public static string IDS_BUILDTIMETOUSEUNTIL {
            get {
                return ResourceManager.GetString("IDS_BUILDTIMETOUSEUNTIL", resourceCulture);
            }
        }

        public static string IDS_BULKNOTPROCESSEDALREADYATORBELOWORDERPOINT {
            get {
                return ResourceManager.GetString("IDS_BULKNOTPROCESSEDALREADYATORBELOWORDERPOINT", resourceCulture);
            }
        }

        public static string IDS_BUMPU {
            get {
                return ResourceManager.GetString("IDS_BUMPU", resourceCulture);
            }
        }

        public static string IDS_BUSY {
            get {
                return ResourceManager.GetString("IDS_BUSY", resourceCulture);
            }
        }

        public static string IDS_BUSYWAITORCANCEL {
            get {
                return ResourceManager.GetString("IDS_BUSYWAITORCANCEL", resourceCulture);
            }
        }

        public static string IDS_BUYER {
            get {
                return ResourceManager.GetString("IDS_BUYER", resourceCulture);
            }
        }

        public static string IDS_BUYERGROUP {
            get {
                return ResourceManager.GetString("IDS_BUYERGROUP", resourceCulture);
            }
        }

        public static string IDS_BUYERGROUPID {
            get {
                return ResourceManager.GetString("IDS_BUYERGROUPID", resourceCulture);
            }
        }

        public static string IDS_BUYERGROUPS {
            get {
                return ResourceManager.GetString("IDS_BUYERGROUPS", resourceCulture);
            }
        }

        public static string IDS_BUYERID {
            get {
                return ResourceManager.GetString("IDS_BUYERID", resourceCulture);
            }
        }

        public static string IDS_BUYERPONO {
            get {
                return ResourceManager.GetString("IDS_BUYERPONO", resourceCulture);
            }
        }

        public static string IDS_BY {
            get {
                return ResourceManager.GetString("IDS_BY", resourceCulture);
            }
        }

        public static string IDS_CALCULATINGBINSCOUNTEDDURINGTHISPARTIALCYCLE {
            get {
                return ResourceManager.GetString("IDS_CALCULATINGBINSCOUNTEDDURINGTHISPARTIALCYCLE", resourceCulture);
            }
        }

        public static string IDS_CALCULATINGBINSCOUNTEDDURINGTHISTOTALCYCLE {
            get {
                return ResourceManager.GetString("IDS_CALCULATINGBINSCOUNTEDDURINGTHISTOTALCYCLE", resourceCulture);
            }
        }

        public static string IDS_CALCULATINGBINSCURRENTLYSCHEDULED {
            get {
                return ResourceManager.GetString("IDS_CALCULATINGBINSCURRENTLYSCHEDULED", resourceCulture);
            }
        }

        public static string IDS_CALCULATINGTOTALNUMBEROFBINS {
            get {
                return ResourceManager.GetString("IDS_CALCULATINGTOTALNUMBEROFBINS", resourceCulture);
            }
        }

        public static string IDS_CALIBRATIONSCHEDULEINDICATES {
            get {
                return ResourceManager.GetString("IDS_CALIBRATIONSCHEDULEINDICATES", resourceCulture);
            }
        }

        public static string IDS_CALIBRATIONSCHEDULEINDICATESGAUGEWILL {
            get {
                return ResourceManager.GetString("IDS_CALIBRATIONSCHEDULEINDICATESGAUGEWILL", resourceCulture);
            }
        }

        public static string IDS_CAMERA_GROUP {
            get {
                return ResourceManager.GetString("IDS_CAMERA_GROUP", resourceCulture);
            }
        }

        public static string IDS_CANCELINGTRANSACTION {
            get {
                return ResourceManager.GetString("IDS_CANCELINGTRANSACTION", resourceCulture);
            }
        }

        public static string IDS_CANNOTDELETEBINWHILE {
            get {
                return ResourceManager.GetString("IDS_CANNOTDELETEBINWHILE", resourceCulture);
            }
        }

        public static string IDS_CANNOTDELETEPURCHASEORDERITEMS {
            get {
                return ResourceManager.GetString("IDS_CANNOTDELETEPURCHASEORDERITEMS", resourceCulture);
            }
        }

        public static string IDS_CANNOTEDITWHILEUSERISCURRENTLYRECEIVING {
            get {
                return ResourceManager.GetString("IDS_CANNOTEDITWHILEUSERISCURRENTLYRECEIVING", resourceCulture);
            }
        }

        public static string IDS_CANNOTFINDBINSFORITEMD {
            get {
                return ResourceManager.GetString("IDS_CANNOTFINDBINSFORITEMD", resourceCulture);
            }
        }

        public static string IDS_CANNOTINSPECTWHILEUSERISEDITING {
            get {
                return ResourceManager.GetString("IDS_CANNOTINSPECTWHILEUSERISEDITING", resourceCulture);
            }
        }

        public static string IDS_CANNOTISSUE {
            get {
                return ResourceManager.GetString("IDS_CANNOTISSUE", resourceCulture);
            }
        }

        public static string IDS_CANNOTOBTAINACCESSINFORMATION {
            get {
                return ResourceManager.GetString("IDS_CANNOTOBTAINACCESSINFORMATION", resourceCulture);
            }
        }

        public static string IDS_CANNOTRECEIVEWHILEUSERISEDITING {
            get {
                return ResourceManager.GetString("IDS_CANNOTRECEIVEWHILEUSERISEDITING", resourceCulture);
            }
        }

        public static string IDS_CANNOTRECONCILE {
            get {
                return ResourceManager.GetString("IDS_CANNOTRECONCILE", resourceCulture);
            }
        }

        public static string IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0 {
            get {
                return ResourceManager.GetString("IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0", resourceCulture);
            }
        }

        public static string IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0 {
            get {
                return ResourceManager.GetString("IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETURNITEMSTOTHECTCSDISPENSER {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETURNITEMSTOTHECTCSDISPENSER", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETURNITEMSTOTHEMULTIPLUSMACHINE {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETURNITEMSTOTHEMULTIPLUSMACHINE", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETURNITEMSTOTHEREMSTARTD10 {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETURNITEMSTOTHEREMSTARTD10", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETURNITEMSTOTHETOOLBOX {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETURNITEMSTOTHETOOLBOX", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETURNITEMSTOTHISDEVICE {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETURNITEMSTOTHISDEVICE", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETURNITEMSTOTHISDISPENSER {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETURNITEMSTOTHISDISPENSER", resourceCulture);
            }
        }

        public static string IDS_CANNOTREVERSETRANSACTIONISSUED {
            get {
                return ResourceManager.GetString("IDS_CANNOTREVERSETRANSACTIONISSUED", resourceCulture);
            }
        }

        public static string IDS_CANNOTSCRAPAGAUGES {
            get {
                return ResourceManager.GetString("IDS_CANNOTSCRAPAGAUGES", resourceCulture);
            }
        }

        public static string IDS_CANNOTSCRAPAKITS {
            get {
                return ResourceManager.GetString("IDS_CANNOTSCRAPAKITS", resourceCulture);
            }
        }

        public static string IDS_CANNOTSPECIFYSERIALIDFORBULKISSUE {
            get {
                return ResourceManager.GetString("IDS_CANNOTSPECIFYSERIALIDFORBULKISSUE", resourceCulture);
            }
        }

        public static string IDS_CANNOTSUBREACTUFROMU {
            get {
                return ResourceManager.GetString("IDS_CANNOTSUBREACTUFROMU", resourceCulture);
            }
        }

        public static string IDS_CANNOTUPDATESERIALSTATUSHISTORY {
            get {
                return ResourceManager.GetString("IDS_CANNOTUPDATESERIALSTATUSHISTORY", resourceCulture);
            }
        }

        public static string IDS_CANNOTVENDINSUFFICIENTQUANTITY {
            get {
                return ResourceManager.GetString("IDS_CANNOTVENDINSUFFICIENTQUANTITY", resourceCulture);
            }
        }

        public static string IDS_CANNOTVENDZEROQUANTITY {
            get {
                return ResourceManager.GetString("IDS_CANNOTVENDZEROQUANTITY", resourceCulture);
            }
        }

        public static string IDS_CANTORDEREXIREDITEMS {
            get {
                return ResourceManager.GetString("IDS_CANTORDEREXIREDITEMS", resourceCulture);
            }
        }

        public static string IDS_CANTTRANSFERMORETHATTHEAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_CANTTRANSFERMORETHATTHEAVAILABLE", resourceCulture);
            }
        }

        public static string IDS_CAPACITY {
            get {
                return ResourceManager.GetString("IDS_CAPACITY", resourceCulture);
            }
        }

        public static string IDS_CAPITALBIN {
            get {
                return ResourceManager.GetString("IDS_CAPITALBIN", resourceCulture);
            }
        }

        public static string IDS_CAPITALPORDERS {
            get {
                return ResourceManager.GetString("IDS_CAPITALPORDERS", resourceCulture);
            }
        }

        public static string IDS_CAPITALRETURN {
            get {
                return ResourceManager.GetString("IDS_CAPITALRETURN", resourceCulture);
            }
        }

        public static string IDS_CAPITALRETURNUNUSABLE {
            get {
                return ResourceManager.GetString("IDS_CAPITALRETURNUNUSABLE", resourceCulture);
            }
        }

        public static string IDS_CAPITALSCRAP {
            get {
                return ResourceManager.GetString("IDS_CAPITALSCRAP", resourceCulture);
            }
        }

        public static string IDS_CAPITALTRANSFERS {
            get {
                return ResourceManager.GetString("IDS_CAPITALTRANSFERS", resourceCulture);
            }
        }

        public static string IDS_CAPITALTRANSFERSOUT {
            get {
                return ResourceManager.GetString("IDS_CAPITALTRANSFERSOUT", resourceCulture);
            }
        }

        public static string IDS_CARRIERNOTINSTOPPOSITION {
            get {
                return ResourceManager.GetString("IDS_CARRIERNOTINSTOPPOSITION", resourceCulture);
            }
        }

        public static string IDS_CASCMACHINE {
            get {
                return ResourceManager.GetString("IDS_CASCMACHINE", resourceCulture);
            }
        }

        public static string IDS_CASE {
            get {
                return ResourceManager.GetString("IDS_CASE", resourceCulture);
            }
        }

        public static string IDS_CASESIZE {
            get {
                return ResourceManager.GetString("IDS_CASESIZE", resourceCulture);
            }
        }

        public static string IDS_CDROMIDS {
            get {
                return ResourceManager.GetString("IDS_CDROMIDS", resourceCulture);
            }
        }

        public static string IDS_CDROMNOTLOCATED {
            get {
                return ResourceManager.GetString("IDS_CDROMNOTLOCATED", resourceCulture);
            }
        }

        public static string IDS_CEKEYOFMP0ACONTROLSYSTEMPRESSED {
            get {
                return ResourceManager.GetString("IDS_CEKEYOFMP0ACONTROLSYSTEMPRESSED", resourceCulture);
            }
        }

        public static string IDS_CENTERTRAYFAULT {
            get {
                return ResourceManager.GetString("IDS_CENTERTRAYFAULT", resourceCulture);
            }
        }

        public static string IDS_CENTRALSTOCKING {
            get {
                return ResourceManager.GetString("IDS_CENTRALSTOCKING", resourceCulture);
            }
        }

        public static string IDS_CERTIFIEDBY {
            get {
                return ResourceManager.GetString("IDS_CERTIFIEDBY", resourceCulture);
            }
        }

        public static string IDS_CERTIFIEDSYSTEM {
            get {
                return ResourceManager.GetString("IDS_CERTIFIEDSYSTEM", resourceCulture);
            }
        }

        public static string IDS_CERTIFYDATE {
            get {
                return ResourceManager.GetString("IDS_CERTIFYDATE", resourceCulture);
            }
        }

        public static string IDS_CERTINTERVAL {
            get {
                return ResourceManager.GetString("IDS_CERTINTERVAL", resourceCulture);
            }
        }

        public static string IDS_CERTISTOCKCOMPARTMENT {
            get {
                return ResourceManager.GetString("IDS_CERTISTOCKCOMPARTMENT", resourceCulture);
            }
        }

        public static string IDS_CHANGESWILLBELOSTIFLISTIS {
            get {
                return ResourceManager.GetString("IDS_CHANGESWILLBELOSTIFLISTIS", resourceCulture);
            }
        }

        public static string IDS_CHANNELNOTPRESENT {
            get {
                return ResourceManager.GetString("IDS_CHANNELNOTPRESENT", resourceCulture);
            }
        }

        public static string IDS_CHECKDOORLEFT {
            get {
                return ResourceManager.GetString("IDS_CHECKDOORLEFT", resourceCulture);
            }
        }

        public static string IDS_CHECKDOORRIGHT {
            get {
                return ResourceManager.GetString("IDS_CHECKDOORRIGHT", resourceCulture);
            }
        }

        public static string IDS_CHECKDOORS {
            get {
                return ResourceManager.GetString("IDS_CHECKDOORS", resourceCulture);
            }
        }

        public static string IDS_CHECKEDININACTIVEINCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_CHECKEDININACTIVEINCALIBRATION", resourceCulture);
            }
        }

        public static string IDS_CHECKEDOUTEMPLOYEE {
            get {
                return ResourceManager.GetString("IDS_CHECKEDOUTEMPLOYEE", resourceCulture);
            }
        }

        public static string IDS_CHECKEDOUTINCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_CHECKEDOUTINCALIBRATION", resourceCulture);
            }
        }

        public static string IDS_CHECKEDOUTITEMDETAILS {
            get {
                return ResourceManager.GetString("IDS_CHECKEDOUTITEMDETAILS", resourceCulture);
            }
        }

        public static string IDS_CHECKEDPIN {
            get {
                return ResourceManager.GetString("IDS_CHECKEDPIN", resourceCulture);
            }
        }

        public static string IDS_CHECKEMAILADDRESS {
            get {
                return ResourceManager.GetString("IDS_CHECKEMAILADDRESS", resourceCulture);
            }
        }

        public static string IDS_CHECKLIGHTBEAMOS1 {
            get {
                return ResourceManager.GetString("IDS_CHECKLIGHTBEAMOS1", resourceCulture);
            }
        }

        public static string IDS_CHECKLIGHTBEAMOS2 {
            get {
                return ResourceManager.GetString("IDS_CHECKLIGHTBEAMOS2", resourceCulture);
            }
        }

        public static string IDS_CHECKLIGHTBEAMOS3 {
            get {
                return ResourceManager.GetString("IDS_CHECKLIGHTBEAMOS3", resourceCulture);
            }
        }

        public static string IDS_CHECKLISTPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_CHECKLISTPROPERTIES", resourceCulture);
            }
        }

        public static string IDS_CHECKOSLIGHTBEAM {
            get {
                return ResourceManager.GetString("IDS_CHECKOSLIGHTBEAM", resourceCulture);
            }
        }

        public static string IDS_CHECKOUT {
            get {
                return ResourceManager.GetString("IDS_CHECKOUT", resourceCulture);
            }
        }

        public static string IDS_CHECKOUTRECORDFOUNDFORGAUGESGAUGEMUSTBERETURNEDBEFORESETTINGSTATUSTOS {
            get {
                return ResourceManager.GetString("IDS_CHECKOUTRECORDFOUNDFORGAUGESGAUGEMUSTBERETURNEDBEFORESETTINGSTATUSTOS", resourceCulture);
            }
        }

        public static string IDS_CHECKOUTRECORDREQUIREDTOCHANGEGAUGESTOSTATUSS {
            get {
                return ResourceManager.GetString("IDS_CHECKOUTRECORDREQUIREDTOCHANGEGAUGESTOSTATUSS", resourceCulture);
            }
        }

        public static string IDS_CHECKOUTRECORDWITHIDDNOTFOUNDCONTINUE {
            get {
                return ResourceManager.GetString("IDS_CHECKOUTRECORDWITHIDDNOTFOUNDCONTINUE", resourceCulture);
            }
        }

        public static string IDS_CHECKOUTTIMELIMIT {
            get {
                return ResourceManager.GetString("IDS_CHECKOUTTIMELIMIT", resourceCulture);
            }
        }

        public static string IDS_CHECKTRANSFERS {
            get {
                return ResourceManager.GetString("IDS_CHECKTRANSFERS", resourceCulture);
            }
        }

        public static string IDS_CHECKTRAYPOSITION {
            get {
                return ResourceManager.GetString("IDS_CHECKTRAYPOSITION", resourceCulture);
            }
        }

        public static string IDS_CHECKTRAYPOSITIONATOS1 {
            get {
                return ResourceManager.GetString("IDS_CHECKTRAYPOSITIONATOS1", resourceCulture);
            }
        }

        public static string IDS_CHECKTRAYPOSITIONATOS2 {
            get {
                return ResourceManager.GetString("IDS_CHECKTRAYPOSITIONATOS2", resourceCulture);
            }
        }

        public static string IDS_CHECKTRAYPOSITIONATOS3 {
            get {
                return ResourceManager.GetString("IDS_CHECKTRAYPOSITIONATOS3", resourceCulture);
            }
        }

        public static string IDS_CHECKUPDATEDIRECTORY {
            get {
                return ResourceManager.GetString("IDS_CHECKUPDATEDIRECTORY", resourceCulture);
            }
        }

        public static string IDS_CHOOSEATLEASTONEPRINTACTION {
            get {
                return ResourceManager.GetString("IDS_CHOOSEATLEASTONEPRINTACTION", resourceCulture);
            }
        }

        public static string IDS_CHOOSESERIALIDSOFITEMSBEINGUNRECEIVED {
            get {
                return ResourceManager.GetString("IDS_CHOOSESERIALIDSOFITEMSBEINGUNRECEIVED", resourceCulture);
            }
        }

        public static string IDS_CHOOSETHESPECIFICITEMSTOTRANSFERINTOID {
            get {
                return ResourceManager.GetString("IDS_CHOOSETHESPECIFICITEMSTOTRANSFERINTOID", resourceCulture);
            }
        }

        public static string IDS_CHRISTMASDAY {
            get {
                return ResourceManager.GetString("IDS_CHRISTMASDAY", resourceCulture);
            }
        }

        public static string IDS_CINO {
            get {
                return ResourceManager.GetString("IDS_CINO", resourceCulture);
            }
        }

        public static string IDS_CITY {
            get {
                return ResourceManager.GetString("IDS_CITY", resourceCulture);
            }
        }

        public static string IDS_CLAIMED {
            get {
                return ResourceManager.GetString("IDS_CLAIMED", resourceCulture);
            }
        }

        public static string IDS_CLASSDEFCLASSDESC1CODE {
            get {
                return ResourceManager.GetString("IDS_CLASSDEFCLASSDESC1CODE", resourceCulture);
            }
        }

        public static string IDS_CLASSDEFCLASSDESC2CODE {
            get {
                return ResourceManager.GetString("IDS_CLASSDEFCLASSDESC2CODE", resourceCulture);
            }
        }

        public static string IDS_CLASSDEFCLASSIDCODE {
            get {
                return ResourceManager.GetString("IDS_CLASSDEFCLASSIDCODE", resourceCulture);
            }
        }

        public static string IDS_CLASSDEFCLASSNAME {
            get {
                return ResourceManager.GetString("IDS_CLASSDEFCLASSNAME", resourceCulture);
            }
        }

        public static string IDS_CLASSDEFPARENTCLASSNO {
            get {
                return ResourceManager.GetString("IDS_CLASSDEFPARENTCLASSNO", resourceCulture);
            }
        }

        public static string IDS_CLEARCURRENTRESERVATIONISSUERESERVED {
            get {
                return ResourceManager.GetString("IDS_CLEARCURRENTRESERVATIONISSUERESERVED", resourceCulture);
            }
        }

        public static string IDS_CLEARINGORDERQUANTITIES {
            get {
                return ResourceManager.GetString("IDS_CLEARINGORDERQUANTITIES", resourceCulture);
            }
        }

        public static string IDS_CLEARINGSUGGESTEDQUANTITIES {
            get {
                return ResourceManager.GetString("IDS_CLEARINGSUGGESTEDQUANTITIES", resourceCulture);
            }
        }

        public static string IDS_CLEARORDERQUANTITYFORALL {
            get {
                return ResourceManager.GetString("IDS_CLEARORDERQUANTITYFORALL", resourceCulture);
            }
        }

        public static string IDS_CLEARRECOVERQUANTITYFORALL {
            get {
                return ResourceManager.GetString("IDS_CLEARRECOVERQUANTITYFORALL", resourceCulture);
            }
        }

        public static string IDS_CLEARREWORKEDITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_CLEARREWORKEDITEMNUMBER", resourceCulture);
            }
        }

        public static string IDS_CLEARSUGGESTEDQUANTITYFORALL {
            get {
                return ResourceManager.GetString("IDS_CLEARSUGGESTEDQUANTITYFORALL", resourceCulture);
            }
        }

        public static string IDS_CLICKEDTHELIST {
            get {
                return ResourceManager.GetString("IDS_CLICKEDTHELIST", resourceCulture);
            }
        }

        public static string IDS_CLIENTREGISTRATIONCHANGED {
            get {
                return ResourceManager.GetString("IDS_CLIENTREGISTRATIONCHANGED", resourceCulture);
            }
        }

        public static string IDS_CLIENTREGISTRATIONSUCCESSFUL {
            get {
                return ResourceManager.GetString("IDS_CLIENTREGISTRATIONSUCCESSFUL", resourceCulture);
            }
        }

        public static string IDS_CLOSE {
            get {
                return ResourceManager.GetString("IDS_CLOSE", resourceCulture);
            }
        }

        public static string IDS_CLOSECOMMENT {
            get {
                return ResourceManager.GetString("IDS_CLOSECOMMENT", resourceCulture);
            }
        }

        public static string IDS_CLOSECOMMERROR {
            get {
                return ResourceManager.GetString("IDS_CLOSECOMMERROR", resourceCulture);
            }
        }

        public static string IDS_CLOSETEXT {
            get {
                return ResourceManager.GetString("IDS_CLOSETEXT", resourceCulture);
            }
        }

        public static string IDS_CLOSINGAPPLICATIONWINDOWS {
            get {
                return ResourceManager.GetString("IDS_CLOSINGAPPLICATIONWINDOWS", resourceCulture);
            }
        }

        public static string IDS_CMAPP {
            get {
                return ResourceManager.GetString("IDS_CMAPP", resourceCulture);
            }
        }

        public static string IDS_CMAPP_VERSION {
            get {
                return ResourceManager.GetString("IDS_CMAPP_VERSION", resourceCulture);
            }
        }

        public static string IDS_CMAXPROCESSCOUNTREQUESTS {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSCOUNTREQUESTS", resourceCulture);
            }
        }

        public static string IDS_CMAXPROCESSISSUEREQUESTS {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSISSUEREQUESTS", resourceCulture);
            }
        }

        public static string IDS_CMAXPROCESSOPENREQUESTS {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSOPENREQUESTS", resourceCulture);
            }
        }

        public static string IDS_CMAXPROCESSOPENREQUESTSONLY {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSOPENREQUESTSONLY", resourceCulture);
            }
        }

        public static string IDS_CMAXPROCESSRECEIVEREQUESTS {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSRECEIVEREQUESTS", resourceCulture);
            }
        }

        public static string IDS_CMAXPROCESSRETURNREQUESTS {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSRETURNREQUESTS", resourceCulture);
            }
        }

        public static string IDS_CMAXPROCESSTRINREQUESTS {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSTRINREQUESTS", resourceCulture);
            }
        }
    }
}
