namespace ValviVik.PrireZa.BOL.Properties {
    
    public partial class Resources {
        
        public static string IDS_CRIBDHASDBINSSCHEDULEDDBINSOVERDUE {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASDBINSSCHEDULEDDBINSOVERDUE", resourceCulture);
            }
        }
        
        public static string IDS_CRIBDHASDITEMSCHECKEDOUTDITEMSDUETODAY {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASDITEMSCHECKEDOUTDITEMSDUETODAY", resourceCulture);
            }
        }
        
        public static string IDS_CRIBDHASDITEMSCHECKEDOUTDITEMSOVERDUE {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASDITEMSCHECKEDOUTDITEMSOVERDUE", resourceCulture);
            }
        }
        
        public static string IDS_CRIBDHASDTRANSFERSPENDINGDTRANSFERSOVERDUE {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASDTRANSFERSPENDINGDTRANSFERSOVERDUE", resourceCulture);
            }
        }
        
        public static string IDS_CRIBDHASNOBINSCURRENTLYSCHEDULED {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASNOBINSCURRENTLYSCHEDULED", resourceCulture);
            }
        }
        
        public static string IDS_CRIBDHASNOITEMSCHECKEDOUT {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASNOITEMSCHECKEDOUT", resourceCulture);
            }
        }
        
        public static string IDS_CRIBDHASNOTRANSFERSPENDING {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASNOTRANSFERSPENDING", resourceCulture);
            }
        }
        
        public static string IDS_CRIBFROM {
            get {
                return ResourceManager.GetString("IDS_CRIBFROM", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZACRIBU {
            get {
                return ResourceManager.GetString("IDS_PRIREZACRIBU", resourceCulture);
            }
        }

        public static string IDS_PRIREZAEDIPO {
            get {
                return ResourceManager.GetString("IDS_PRIREZAEDIPO", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZAFILE {
            get {
                return ResourceManager.GetString("IDS_PRIREZAFILE", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZANEEDSTOUPDATETHISDATABASE {
            get {
                return ResourceManager.GetString("IDS_PRIREZANEEDSTOUPDATETHISDATABASE", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZAPO {
            get {
                return ResourceManager.GetString("IDS_PRIREZAPO", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZAREPORT {
            get {
                return ResourceManager.GetString("IDS_PRIREZAREPORT", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZASERVER {
            get {
                return ResourceManager.GetString("IDS_PRIREZASERVER", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZAWILLMIGRATEYOURLOCAL {
            get {
                return ResourceManager.GetString("IDS_PRIREZAWILLMIGRATEYOURLOCAL", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZAWILLNOWREMOVEYOURLOCAL {
            get {
                return ResourceManager.GetString("IDS_PRIREZAWILLNOWREMOVEYOURLOCAL", resourceCulture);
            }
        }
        
        public static string IDS_PRIREZAWILLNOWSWITCHTONEW {
            get {
                return ResourceManager.GetString("IDS_PRIREZAWILLNOWSWITCHTONEW", resourceCulture);
            }
        }
        
        public static string IDS_CRIBN {
            get {
                return ResourceManager.GetString("IDS_CRIBN", resourceCulture);
            }
        }
        
        public static string IDS_CRIBNUMBER {
            get {
                return ResourceManager.GetString("IDS_CRIBNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_CRIBOPTIONS {
            get {
                return ResourceManager.GetString("IDS_CRIBOPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_CRIBPREFIXDOESNTMATCH {
            get {
                return ResourceManager.GetString("IDS_CRIBPREFIXDOESNTMATCH", resourceCulture);
            }
        }
        
        public static string IDS_CRIBPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_CRIBPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_CRIBREVIEWORDERS {
            get {
                return ResourceManager.GetString("IDS_CRIBREVIEWORDERS", resourceCulture);
            }
        }
        
        public static string IDS_CRIBSLASHBIN {
            get {
                return ResourceManager.GetString("IDS_CRIBSLASHBIN", resourceCulture);
            }
        }
        
        public static string IDS_CRIBSPACEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_CRIBSPACEPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_CRIBSTATISTICSCRIB {
            get {
                return ResourceManager.GetString("IDS_CRIBSTATISTICSCRIB", resourceCulture);
            }
        }
        
        public static string IDS_CRIBSTATISTICSDATE {
            get {
                return ResourceManager.GetString("IDS_CRIBSTATISTICSDATE", resourceCulture);
            }
        }
        
        public static string IDS_CRIBSTOCKFROMCRIB {
            get {
                return ResourceManager.GetString("IDS_CRIBSTOCKFROMCRIB", resourceCulture);
            }
        }
        
        public static string IDS_CRIBTO {
            get {
                return ResourceManager.GetString("IDS_CRIBTO", resourceCulture);
            }
        }
        
        public static string IDS_CRIBTRACKING {
            get {
                return ResourceManager.GetString("IDS_CRIBTRACKING", resourceCulture);
            }
        }
        
        public static string IDS_CRIBUCARRIERUPOSITIONRWIDTHUOVERLAPS {
            get {
                return ResourceManager.GetString("IDS_CRIBUCARRIERUPOSITIONRWIDTHUOVERLAPS", resourceCulture);
            }
        }
        
        public static string IDS_CRIBUCARRIERUPOSITIONUWIDTHUALREADYEXISTS {
            get {
                return ResourceManager.GetString("IDS_CRIBUCARRIERUPOSITIONUWIDTHUALREADYEXISTS", resourceCulture);
            }
        }
        
        public static string IDS_CRIBUDOESNOTEXIST {
            get {
                return ResourceManager.GetString("IDS_CRIBUDOESNOTEXIST", resourceCulture);
            }
        }
        
        public static string IDS_CRIBUISNOTADISPENSERCRIB {
            get {
                return ResourceManager.GetString("IDS_CRIBUISNOTADISPENSERCRIB", resourceCulture);
            }
        }
        
        public static string IDS_CRITICALITEM {
            get {
                return ResourceManager.GetString("IDS_CRITICALITEM", resourceCulture);
            }
        }
        
        public static string IDS_CRITICALQUANTITYBINSATQTYDOFS {
            get {
                return ResourceManager.GetString("IDS_CRITICALQUANTITYBINSATQTYDOFS", resourceCulture);
            }
        }
        
        public static string IDS_CROSSREFERENCECHECKCOMPLETEDANOMALIESFOUND {
            get {
                return ResourceManager.GetString("IDS_CROSSREFERENCECHECKCOMPLETEDANOMALIESFOUND", resourceCulture);
            }
        }
        
        public static string IDS_CROSSREFITEMS {
            get {
                return ResourceManager.GetString("IDS_CROSSREFITEMS", resourceCulture);
            }
        }
        
        public static string IDS_CRYSTALHTMLWARNING {
            get {
                return ResourceManager.GetString("IDS_CRYSTALHTMLWARNING", resourceCulture);
            }
        }
        
        public static string IDS_CSV {
            get {
                return ResourceManager.GetString("IDS_CSV", resourceCulture);
            }
        }
        
        public static string IDS_CTCS {
            get {
                return ResourceManager.GetString("IDS_CTCS", resourceCulture);
            }
        }
        
        public static string IDS_CUBE {
            get {
                return ResourceManager.GetString("IDS_CUBE", resourceCulture);
            }
        }
        
        public static string IDS_CURRENT {
            get {
                return ResourceManager.GetString("IDS_CURRENT", resourceCulture);
            }
        }
        
        public static string IDS_CURRENTAUTHORIZATIONS {
            get {
                return ResourceManager.GetString("IDS_CURRENTAUTHORIZATIONS", resourceCulture);
            }
        }
        
        public static string IDS_CURRENTBINQUANTITYEQUALU {
            get {
                return ResourceManager.GetString("IDS_CURRENTBINQUANTITYEQUALU", resourceCulture);
            }
        }
        
        public static string IDS_CURRENTPIN {
            get {
                return ResourceManager.GetString("IDS_CURRENTPIN", resourceCulture);
            }
        }
        
        public static string IDS_CURRENTREDFLAGSFOR {
            get {
                return ResourceManager.GetString("IDS_CURRENTREDFLAGSFOR", resourceCulture);
            }
        }
        
        public static string IDS_CURRENTSTATUS {
            get {
                return ResourceManager.GetString("IDS_CURRENTSTATUS", resourceCulture);
            }
        }
        
        public static string IDS_CURRENTUSAGE {
            get {
                return ResourceManager.GetString("IDS_CURRENTUSAGE", resourceCulture);
            }
        }
        
        public static string IDS_CURRENTUSAGEFORGAUGEINDICATES {
            get {
                return ResourceManager.GetString("IDS_CURRENTUSAGEFORGAUGEINDICATES", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMFIELDSNOTEDITABLE {
            get {
                return ResourceManager.GetString("IDS_CUSTOMFIELDSNOTEDITABLE", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMINTERVAL {
            get {
                return ResourceManager.GetString("IDS_CUSTOMINTERVAL", resourceCulture);
            }
        }
        
        public static string IDS_CYCLECOUNTCLASSDESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_CYCLECOUNTCLASSDESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_CYCLECOUNTING {
            get {
                return ResourceManager.GetString("IDS_CYCLECOUNTING", resourceCulture);
            }
        }
        
        public static string IDS_CYCLECOUNTINGCHECK {
            get {
                return ResourceManager.GetString("IDS_CYCLECOUNTINGCHECK", resourceCulture);
            }
        }
        
        public static string IDS_DAILY {
            get {
                return ResourceManager.GetString("IDS_DAILY", resourceCulture);
            }
        }
        
        public static string IDS_DAILYCHECK {
            get {
                return ResourceManager.GetString("IDS_DAILYCHECK", resourceCulture);
            }
        }
        
        public static string IDS_DAILYCHECKRESUMEFROMPREVIOUSATTEMPT {
            get {
                return ResourceManager.GetString("IDS_DAILYCHECKRESUMEFROMPREVIOUSATTEMPT", resourceCulture);
            }
        }
        
        public static string IDS_DARECURRENTLYCHECKEDOUTTOSSSSSSS {
            get {
                return ResourceManager.GetString("IDS_DARECURRENTLYCHECKEDOUTTOSSSSSSS", resourceCulture);
            }
        }
        
        public static string IDS_DAREINREWORKFORBINS {
            get {
                return ResourceManager.GetString("IDS_DAREINREWORKFORBINS", resourceCulture);
            }
        }
        
        public static string IDS_DARELOCATEDINBIN {
            get {
                return ResourceManager.GetString("IDS_DARELOCATEDINBIN", resourceCulture);
            }
        }
        
        public static string IDS_DAREONORDERFORBINS {
            get {
                return ResourceManager.GetString("IDS_DAREONORDERFORBINS", resourceCulture);
            }
        }
        
        public static string IDS_DAREPENDINGREWORKFORBINS {
            get {
                return ResourceManager.GetString("IDS_DAREPENDINGREWORKFORBINS", resourceCulture);
            }
        }
        
        public static string IDS_DASHREPLACEMENT {
            get {
                return ResourceManager.GetString("IDS_DASHREPLACEMENT", resourceCulture);
            }
        }
        
        public static string IDS_DATABASE {
            get {
                return ResourceManager.GetString("IDS_DATABASE", resourceCulture);
            }
        }
        
        public static string IDS_DATABASECOMPATIBILITYLEVEL {
            get {
                return ResourceManager.GetString("IDS_DATABASECOMPATIBILITYLEVEL", resourceCulture);
            }
        }
        
        public static string IDS_DATABASEEXCEPTIONDURINGAPPLICATIONINIT {
            get {
                return ResourceManager.GetString("IDS_DATABASEEXCEPTIONDURINGAPPLICATIONINIT", resourceCulture);
            }
        }
        
        public static string IDS_DATABASEINITIALIZATION {
            get {
                return ResourceManager.GetString("IDS_DATABASEINITIALIZATION", resourceCulture);
            }
        }
        
        public static string IDS_DATABASEREVISION {
            get {
                return ResourceManager.GetString("IDS_DATABASEREVISION", resourceCulture);
            }
        }
        
        public static string IDS_DATABASEREVISIONLEVELREQUIRES {
            get {
                return ResourceManager.GetString("IDS_DATABASEREVISIONLEVELREQUIRES", resourceCulture);
            }
        }
        
        public static string IDS_DATABASEREVISIONWASCHANGEDFROM {
            get {
                return ResourceManager.GetString("IDS_DATABASEREVISIONWASCHANGEDFROM", resourceCulture);
            }
        }
        
        public static string IDS_DATABASETIMELIMITRANGE {
            get {
                return ResourceManager.GetString("IDS_DATABASETIMELIMITRANGE", resourceCulture);
            }
        }
        
        public static string IDS_DATABASEUPGRADEREQUIRESRESETTINGLIST {
            get {
                return ResourceManager.GetString("IDS_DATABASEUPGRADEREQUIRESRESETTINGLIST", resourceCulture);
            }
        }
        
        public static string IDS_DATABASEUPGRADESARENOTCURRENTLYPERMITTED {
            get {
                return ResourceManager.GetString("IDS_DATABASEUPGRADESARENOTCURRENTLYPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_DATADICTIONARYENTRYNOTFOUNDFOR {
            get {
                return ResourceManager.GetString("IDS_DATADICTIONARYENTRYNOTFOUNDFOR", resourceCulture);
            }
        }
        
        public static string IDS_DATE {
            get {
                return ResourceManager.GetString("IDS_DATE", resourceCulture);
            }
        }
        
        public static string IDS_DATEADDED {
            get {
                return ResourceManager.GetString("IDS_DATEADDED", resourceCulture);
            }
        }
        
        public static string IDS_DATEAPRVD {
            get {
                return ResourceManager.GetString("IDS_DATEAPRVD", resourceCulture);
            }
        }
        
        public static string IDS_DATEASSIGNED {
            get {
                return ResourceManager.GetString("IDS_DATEASSIGNED", resourceCulture);
            }
        }
        
        public static string IDS_DATECERTIFIED {
            get {
                return ResourceManager.GetString("IDS_DATECERTIFIED", resourceCulture);
            }
        }
        
        public static string IDS_DATECLOSED {
            get {
                return ResourceManager.GetString("IDS_DATECLOSED", resourceCulture);
            }
        }
        
        public static string IDS_DATECOMPLETE {
            get {
                return ResourceManager.GetString("IDS_DATECOMPLETE", resourceCulture);
            }
        }
        
        public static string IDS_DATECREATED {
            get {
                return ResourceManager.GetString("IDS_DATECREATED", resourceCulture);
            }
        }
        
        public static string IDS_DATEDUE {
            get {
                return ResourceManager.GetString("IDS_DATEDUE", resourceCulture);
            }
        }
        
        public static string IDS_DATEEXPIRING {
            get {
                return ResourceManager.GetString("IDS_DATEEXPIRING", resourceCulture);
            }
        }
        
        public static string IDS_DATEINIT {
            get {
                return ResourceManager.GetString("IDS_DATEINIT", resourceCulture);
            }
        }
        
        public static string IDS_DATEINSERVICE {
            get {
                return ResourceManager.GetString("IDS_DATEINSERVICE", resourceCulture);
            }
        }
        
        public static string IDS_DATEINSPECTED {
            get {
                return ResourceManager.GetString("IDS_DATEINSPECTED", resourceCulture);
            }
        }
        
        public static string IDS_DATEINSPECTEDDESCENDING {
            get {
                return ResourceManager.GetString("IDS_DATEINSPECTEDDESCENDING", resourceCulture);
            }
        }
        
        public static string IDS_DATEISSUED {
            get {
                return ResourceManager.GetString("IDS_DATEISSUED", resourceCulture);
            }
        }
        
        public static string IDS_DATELASTMODIFIED {
            get {
                return ResourceManager.GetString("IDS_DATELASTMODIFIED", resourceCulture);
            }
        }
        
        public static string IDS_DATELASTTRANS {
            get {
                return ResourceManager.GetString("IDS_DATELASTTRANS", resourceCulture);
            }
        }
        
        public static string IDS_DATEORDERED {
            get {
                return ResourceManager.GetString("IDS_DATEORDERED", resourceCulture);
            }
        }
        
        public static string IDS_DATEORDEREDDESCENDING {
            get {
                return ResourceManager.GetString("IDS_DATEORDEREDDESCENDING", resourceCulture);
            }
        }

        public static string IDS_DATEPROMISED {
            get {
                return ResourceManager.GetString("IDS_DATEPROMISED", resourceCulture);
            }
        }
        
        public static string IDS_DATERECEIVED {
            get {
                return ResourceManager.GetString("IDS_DATERECEIVED", resourceCulture);
            }
        }
        
        public static string IDS_DATERECEIVEDDESCENDING {
            get {
                return ResourceManager.GetString("IDS_DATERECEIVEDDESCENDING", resourceCulture);
            }
        }
        
        public static string IDS_DATERECORDED {
            get {
                return ResourceManager.GetString("IDS_DATERECORDED", resourceCulture);
            }
        }
        
        public static string IDS_DATEREQUIRED {
            get {
                return ResourceManager.GetString("IDS_DATEREQUIRED", resourceCulture);
            }
        }

        public static string IDS_DATERETURNED {
            get {
                return ResourceManager.GetString("IDS_DATERETURNED", resourceCulture);
            }
        }
        
        public static string IDS_DATERETURNEDDESCENDING {
            get {
                return ResourceManager.GetString("IDS_DATERETURNEDDESCENDING", resourceCulture);
            }
        }
        
        public static string IDS_DATESHIPPED {
            get {
                return ResourceManager.GetString("IDS_DATESHIPPED", resourceCulture);
            }
        }
        
        public static string IDS_DATESLASHTIME {
            get {
                return ResourceManager.GetString("IDS_DATESLASHTIME", resourceCulture);
            }
        }
        
        public static string IDS_DATETIME {
            get {
                return ResourceManager.GetString("IDS_DATETIME", resourceCulture);
            }
        }
        
        public static string IDS_DATETOINSPECTION {
            get {
                return ResourceManager.GetString("IDS_DATETOINSPECTION", resourceCulture);
            }
        }
        
        public static string IDS_DATETOINSPECTIONDESCENDING {
            get {
                return ResourceManager.GetString("IDS_DATETOINSPECTIONDESCENDING", resourceCulture);
            }
        }

        public static string IDS_DATRSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_DATRSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_DAYS {
            get {
                return ResourceManager.GetString("IDS_DAYS", resourceCulture);
            }
        }
        
        public static string IDS_DAYSMORETHANLEADTIME {
            get {
                return ResourceManager.GetString("IDS_DAYSMORETHANLEADTIME", resourceCulture);
            }
        }
        
        public static string IDS_DBERRORQUERYTIMEOUT {
            get {
                return ResourceManager.GetString("IDS_DBERRORQUERYTIMEOUT", resourceCulture);
            }
        }
        
        public static string IDS_DCMSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_DCMSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_DPRIREZAADMINISTRATIVESTATIONSSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_DPRIREZAADMINISTRATIVESTATIONSSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_DPRIREZAREMOTEISSUESTATIONSSPERMITTED {
            get {
                return ResourceManager.GetString("IDS_DPRIREZAREMOTEISSUESTATIONSSPERMITTED", resourceCulture);
            }
        }
        
        public static string IDS_DECIMALEQUIV {
            get {
                return ResourceManager.GetString("IDS_DECIMALEQUIV", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULT {
            get {
                return ResourceManager.GetString("IDS_DEFAULT", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTBUYERGROUP {
            get {
                return ResourceManager.GetString("IDS_DEFAULTBUYERGROUP", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTISSUEQUANTITY {
            get {
                return ResourceManager.GetString("IDS_DEFAULTISSUEQUANTITY", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTPORT {
            get {
                return ResourceManager.GetString("IDS_DEFAULTPORT", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTPRINTERFORREPORT {
            get {
                return ResourceManager.GetString("IDS_DEFAULTPRINTERFORREPORT", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTRESERVATIONORDEROPTION {
            get {
                return ResourceManager.GetString("IDS_DEFAULTRESERVATIONORDEROPTION", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTSTATUSREASONCODE_INCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_DEFAULTSTATUSREASONCODE_INCALIBRATION", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTWITHBRACKETS {
            get {
                return ResourceManager.GetString("IDS_DEFAULTWITHBRACKETS", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTWOORDEROPTION {
            get {
                return ResourceManager.GetString("IDS_DEFAULTWOORDEROPTION", resourceCulture);
            }
        }
        
        public static string IDS_DEFECTINSAFETYSYSTEM {
            get {
                return ResourceManager.GetString("IDS_DEFECTINSAFETYSYSTEM", resourceCulture);
            }
        }
        
        public static string IDS_DEFERINGITEMATINDEXD {
            get {
                return ResourceManager.GetString("IDS_DEFERINGITEMATINDEXD", resourceCulture);
            }
        }
        
        public static string IDS_DEFINITION {
            get {
                return ResourceManager.GetString("IDS_DEFINITION", resourceCulture);
            }
        }
        
        public static string IDS_DELAYLIGHT {
            get {
                return ResourceManager.GetString("IDS_DELAYLIGHT", resourceCulture);
            }
        }
        
        public static string IDS_DELETE {
            get {
                return ResourceManager.GetString("IDS_DELETE", resourceCulture);
            }
        }
        
        public static string IDS_DELETEALLOFTHEUSERDEFINEDDATA {
            get {
                return ResourceManager.GetString("IDS_DELETEALLOFTHEUSERDEFINEDDATA", resourceCulture);
            }
        }
        
        public static string IDS_DELETEASNBEFOREPOACK {
            get {
                return ResourceManager.GetString("IDS_DELETEASNBEFOREPOACK", resourceCulture);
            }
        }
        
        public static string IDS_DELETEASNPOACK {
            get {
                return ResourceManager.GetString("IDS_DELETEASNPOACK", resourceCulture);
            }
        }
        
        public static string IDS_DELETEIMPORT {
            get {
                return ResourceManager.GetString("IDS_DELETEIMPORT", resourceCulture);
            }
        }
        
        public static string IDS_DELETEIMPORTFAIL {
            get {
                return ResourceManager.GetString("IDS_DELETEIMPORTFAIL", resourceCulture);
            }
        }
        
        public static string IDS_DELETEIMPORTFAILED {
            get {
                return ResourceManager.GetString("IDS_DELETEIMPORTFAILED", resourceCulture);
            }
        }
        
        public static string IDS_DELETEIMPORTSUCCESS {
            get {
                return ResourceManager.GetString("IDS_DELETEIMPORTSUCCESS", resourceCulture);
            }
        }
        
        public static string IDS_DELETELINKTOFILE {
            get {
                return ResourceManager.GetString("IDS_DELETELINKTOFILE", resourceCulture);
            }
        }
        
        public static string IDS_DELETEMEASUREMENT {
            get {
                return ResourceManager.GetString("IDS_DELETEMEASUREMENT", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPO {
            get {
                return ResourceManager.GetString("IDS_DELETEPO", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPOITEM {
            get {
                return ResourceManager.GetString("IDS_DELETEPOITEM", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPREEXISTINGHOLIDAYS {
            get {
                return ResourceManager.GetString("IDS_DELETEPREEXISTINGHOLIDAYS", resourceCulture);
            }
        }
        
        public static string IDS_DELETESELECTEDITEM {
            get {
                return ResourceManager.GetString("IDS_DELETESELECTEDITEM", resourceCulture);
            }
        }
        
        public static string IDS_DELETESELECTEDITEMFROMTASK {
            get {
                return ResourceManager.GetString("IDS_DELETESELECTEDITEMFROMTASK", resourceCulture);
            }
        }
        
        public static string IDS_DELETESELECTEDITEMFROMTHEWORKORDER {
            get {
                return ResourceManager.GetString("IDS_DELETESELECTEDITEMFROMTHEWORKORDER", resourceCulture);
            }
        }
        
        public static string IDS_DELETESELECTEDTASKFROMTHETEMPLATE {
            get {
                return ResourceManager.GetString("IDS_DELETESELECTEDTASKFROMTHETEMPLATE", resourceCulture);
            }
        }
        
        public static string IDS_DELETESELECTEDTASKFROMTHEWORKORDER {
            get {
                return ResourceManager.GetString("IDS_DELETESELECTEDTASKFROMTHEWORKORDER", resourceCulture);
            }
        }
        
        public static string IDS_DELETESELECTEDTRANSFERITEMS {
            get {
                return ResourceManager.GetString("IDS_DELETESELECTEDTRANSFERITEMS", resourceCulture);
            }
        }
        
        public static string IDS_DELETESUBSTITEMS {
            get {
                return ResourceManager.GetString("IDS_DELETESUBSTITEMS", resourceCulture);
            }
        }
        
        public static string IDS_DELETETHESELECTEDCRIBBINFROMTHECRIBSPACE {
            get {
                return ResourceManager.GetString("IDS_DELETETHESELECTEDCRIBBINFROMTHECRIBSPACE", resourceCulture);
            }
        }
        
        public static string IDS_DELETETHESELECTEDITEMFROM {
            get {
                return ResourceManager.GetString("IDS_DELETETHESELECTEDITEMFROM", resourceCulture);
            }
        }
        
        public static string IDS_DELETETHISTEMPLATE {
            get {
                return ResourceManager.GetString("IDS_DELETETHISTEMPLATE", resourceCulture);
            }
        }
        
        public static string IDS_DELETINGCHECKOUTRECORD {
            get {
                return ResourceManager.GetString("IDS_DELETINGCHECKOUTRECORD", resourceCulture);
            }
        }
        
        public static string IDS_DELETINGPENDINGTRANSACTIONFORCRIBBINS {
            get {
                return ResourceManager.GetString("IDS_DELETINGPENDINGTRANSACTIONFORCRIBBINS", resourceCulture);
            }
        }
        
        public static string IDS_DELIVERTO {
            get {
                return ResourceManager.GetString("IDS_DELIVERTO", resourceCulture);
            }
        }
        
        public static string IDS_DELIVERYBANDFAULT {
            get {
                return ResourceManager.GetString("IDS_DELIVERYBANDFAULT", resourceCulture);
            }
        }
        
        public static string IDS_DENY {
            get {
                return ResourceManager.GetString("IDS_DENY", resourceCulture);
            }
        }
        
        public static string IDS_DENYAPPROVALOFEXPIRATEDITEM {
            get {
                return ResourceManager.GetString("IDS_DENYAPPROVALOFEXPIRATEDITEM", resourceCulture);
            }
        }
        
        public static string IDS_DESC {
            get {
                return ResourceManager.GetString("IDS_DESC", resourceCulture);
            }
        }
        
        public static string IDS_DESC2 {
            get {
                return ResourceManager.GetString("IDS_DESC2", resourceCulture);
            }
        }
        
        public static string IDS_DESCR_FODCONTROLEMPLOYEE {
            get {
                return ResourceManager.GetString("IDS_DESCR_FODCONTROLEMPLOYEE", resourceCulture);
            }
        }
        
        public static string IDS_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_DESCRIPTION1 {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION1", resourceCulture);
            }
        }
        
        public static string IDS_DESCRIPTION1CURRENT {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION1CURRENT", resourceCulture);
            }
        }
        
        public static string IDS_DESCRIPTION2 {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION2", resourceCulture);
            }
        }
        
        public static string IDS_DESCRIPTION2CURRENT {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION2CURRENT", resourceCulture);
            }
        }
        
        public static string IDS_DESTBINNOTTOBEEMPTY {
            get {
                return ResourceManager.GetString("IDS_DESTBINNOTTOBEEMPTY", resourceCulture);
            }
        }
        
        public static string IDS_DESTINATION {
            get {
                return ResourceManager.GetString("IDS_DESTINATION", resourceCulture);
            }
        }
        
        public static string IDS_DESTINATION_CRIB {
            get {
                return ResourceManager.GetString("IDS_DESTINATION_CRIB", resourceCulture);
            }
        }
        
        public static string IDS_DESTINATIONCRIBBINNOTALLOWTOMATCHORIGINALSOURCECRIBBINS {
            get {
                return ResourceManager.GetString("IDS_DESTINATIONCRIBBINNOTALLOWTOMATCHORIGINALSOURCECRIBBINS", resourceCulture);
            }
        }
        
        public static string IDS_DESTINATIONCRIBBINNOTSPECIFIED {
            get {
                return ResourceManager.GetString("IDS_DESTINATIONCRIBBINNOTSPECIFIED", resourceCulture);
            }
        }
        
        public static string IDS_DESTINATIONCRIBBINSDOESNOTHOLDITEMNUMBERS {
            get {
                return ResourceManager.GetString("IDS_DESTINATIONCRIBBINSDOESNOTHOLDITEMNUMBERS", resourceCulture);
            }
        }
        
        public static string IDS_DESTINATIONCRIBNOTSPECIFIED {
            get {
                return ResourceManager.GetString("IDS_DESTINATIONCRIBNOTSPECIFIED", resourceCulture);
            }
        }
        
        public static string IDS_DETAILTRACE {
            get {
                return ResourceManager.GetString("IDS_DETAILTRACE", resourceCulture);
            }
        }
        
        public static string IDS_DEVIATION {
            get {
                return ResourceManager.GetString("IDS_DEVIATION", resourceCulture);
            }
        }
        
        public static string IDS_DEVICE {
            get {
                return ResourceManager.GetString("IDS_DEVICE", resourceCulture);
            }
        }
    }
}
