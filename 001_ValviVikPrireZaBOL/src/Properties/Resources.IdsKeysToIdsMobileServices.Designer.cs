namespace ValviVik.PrireZa.BOL.Properties {
    public partial class Resources {

        public static string IDS_KEYSMERGEDTOSINTABLES {
            get {
                return ResourceManager.GetString("IDS_KEYSMERGEDTOSINTABLES", resourceCulture);
            }
        }
        
        public static string IDS_KEYSRENAMEDTOSINTABLES {
            get {
                return ResourceManager.GetString("IDS_KEYSRENAMEDTOSINTABLES", resourceCulture);
            }
        }
        
        public static string IDS_KEYUSAGE {
            get {
                return ResourceManager.GetString("IDS_KEYUSAGE", resourceCulture);
            }
        }
        
        public static string IDS_KIITEMDOESNOTEXISTSINCRIB {
            get {
                return ResourceManager.GetString("IDS_KIITEMDOESNOTEXISTSINCRIB", resourceCulture);
            }
        }
        
        public static string IDS_KIT {
            get {
                return ResourceManager.GetString("IDS_KIT", resourceCulture);
            }
        }
        
        public static string IDS_KITASSEMBLYINCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_KITASSEMBLYINCOMPLETE", resourceCulture);
            }
        }

        public static string IDS_KITCONTAINSSERIALIZEDCOMPONENT {
            get {
                return ResourceManager.GetString("IDS_KITCONTAINSSERIALIZEDCOMPONENT", resourceCulture);
            }
        }

        public static string IDS_KITDESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_KITDESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_KITID {
            get {
                return ResourceManager.GetString("IDS_KITID", resourceCulture);
            }
        }

        public static string IDS_KITITEMSWITHINSUFFICIENTQUANTITYAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_KITITEMSWITHINSUFFICIENTQUANTITYAVAILABLE", resourceCulture);
            }
        }

        public static string IDS_KITNOTFOUNDINBIN {
            get {
                return ResourceManager.GetString("IDS_KITNOTFOUNDINBIN", resourceCulture);
            }
        }

        public static string IDS_KITNUMBER {
            get {
                return ResourceManager.GetString("IDS_KITNUMBER", resourceCulture);
            }
        }

        public static string IDS_KITPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_KITPROPERTIES", resourceCulture);
            }
        }

        public static string IDS_KITQTY {
            get {
                return ResourceManager.GetString("IDS_KITQTY", resourceCulture);
            }
        }
        
        public static string IDS_KITSERIALID {
            get {
                return ResourceManager.GetString("IDS_KITSERIALID", resourceCulture);
            }
        }

        public static string IDS_LABEL {
            get {
                return ResourceManager.GetString("IDS_LABEL", resourceCulture);
            }
        }

        public static string IDS_LABEL_PASSWORDEXPIRED {
            get {
                return ResourceManager.GetString("IDS_LABEL_PASSWORDEXPIRED", resourceCulture);
            }
        }
        
        public static string IDS_LABEL_PASSWORDNOTNUMERIC {
            get {
                return ResourceManager.GetString("IDS_LABEL_PASSWORDNOTNUMERIC", resourceCulture);
            }
        }
        
        public static string IDS_LABELPRINTER {
            get {
                return ResourceManager.GetString("IDS_LABELPRINTER", resourceCulture);
            }
        }

        public static string IDS_LABELS {
            get {
                return ResourceManager.GetString("IDS_LABELS", resourceCulture);
            }
        }

        public static string IDS_LABORDATE {
            get {
                return ResourceManager.GetString("IDS_LABORDATE", resourceCulture);
            }
        }

        public static string IDS_LABORDAY {
            get {
                return ResourceManager.GetString("IDS_LABORDAY", resourceCulture);
            }
        }

        public static string IDS_LABORRATE {
            get {
                return ResourceManager.GetString("IDS_LABORRATE", resourceCulture);
            }
        }
        
        public static string IDS_LAST {
            get {
                return ResourceManager.GetString("IDS_LAST", resourceCulture);
            }
        }
        
        public static string IDS_LASTAUTOPURCHASE {
            get {
                return ResourceManager.GetString("IDS_LASTAUTOPURCHASE", resourceCulture);
            }
        }
        
        public static string IDS_LASTCOMMANDNOTPROCESSEDPRESSENTERKEYONTHELEANLIFT {
            get {
                return ResourceManager.GetString("IDS_LASTCOMMANDNOTPROCESSEDPRESSENTERKEYONTHELEANLIFT", resourceCulture);
            }
        }
        
        public static string IDS_LASTCOUNT {
            get {
                return ResourceManager.GetString("IDS_LASTCOUNT", resourceCulture);
            }
        }
        
        public static string IDS_LASTCOUNTDATE {
            get {
                return ResourceManager.GetString("IDS_LASTCOUNTDATE", resourceCulture);
            }
        }
        
        public static string IDS_LASTCOUNTED {
            get {
                return ResourceManager.GetString("IDS_LASTCOUNTED", resourceCulture);
            }
        }
        
        public static string IDS_LASTCOUNTS {
            get {
                return ResourceManager.GetString("IDS_LASTCOUNTS", resourceCulture);
            }
        }
        
        public static string IDS_LASTCUSTMONTH {
            get {
                return ResourceManager.GetString("IDS_LASTCUSTMONTH", resourceCulture);
            }
        }
        
        public static string IDS_LASTDAILYPROCESSINGCOMPLETEDON {
            get {
                return ResourceManager.GetString("IDS_LASTDAILYPROCESSINGCOMPLETEDON", resourceCulture);
            }
        }

        public static string IDS_LASTDATE {
            get {
                return ResourceManager.GetString("IDS_LASTDATE", resourceCulture);
            }
        }
        
        public static string IDS_LASTERRORU {
            get {
                return ResourceManager.GetString("IDS_LASTERRORU", resourceCulture);
            }
        }
        
        public static string IDS_LASTISSUE {
            get {
                return ResourceManager.GetString("IDS_LASTISSUE", resourceCulture);
            }
        }
        
        public static string IDS_LASTLOGINFAILEDONS {
            get {
                return ResourceManager.GetString("IDS_LASTLOGINFAILEDONS", resourceCulture);
            }
        }
        
        public static string IDS_LASTLOGINWASSUCCESSFULONS {
            get {
                return ResourceManager.GetString("IDS_LASTLOGINWASSUCCESSFULONS", resourceCulture);
            }
        }
        
        public static string IDS_LASTMONTH {
            get {
                return ResourceManager.GetString("IDS_LASTMONTH", resourceCulture);
            }
        }
        
        public static string IDS_LASTNAME {
            get {
                return ResourceManager.GetString("IDS_LASTNAME", resourceCulture);
            }
        }
        
        public static string IDS_LASTRECALCDATE {
            get {
                return ResourceManager.GetString("IDS_LASTRECALCDATE", resourceCulture);
            }
        }
        
        public static string IDS_LASTRECEIPT {
            get {
                return ResourceManager.GetString("IDS_LASTRECEIPT", resourceCulture);
            }
        }
        
        public static string IDS_LASTRUN {
            get {
                return ResourceManager.GetString("IDS_LASTRUN", resourceCulture);
            }
        }
        
        public static string IDS_LASTSEMIMONTH {
            get {
                return ResourceManager.GetString("IDS_LASTSEMIMONTH", resourceCulture);
            }
        }
        
        public static string IDS_LASTTRANS {
            get {
                return ResourceManager.GetString("IDS_LASTTRANS", resourceCulture);
            }
        }
        
        public static string IDS_LASTWEEK {
            get {
                return ResourceManager.GetString("IDS_LASTWEEK", resourceCulture);
            }
        }
        
        public static string IDS_LASTWODATE {
            get {
                return ResourceManager.GetString("IDS_LASTWODATE", resourceCulture);
            }
        }
        
        public static string IDS_LASTYEAR {
            get {
                return ResourceManager.GetString("IDS_LASTYEAR", resourceCulture);
            }
        }

        public static string IDS_LATCHENAGAGEFAIL {
            get {
                return ResourceManager.GetString("IDS_LATCHENAGAGEFAIL", resourceCulture);
            }
        }

        public static string IDS_LATCHENGAGEFAULT {
            get {
                return ResourceManager.GetString("IDS_LATCHENGAGEFAULT", resourceCulture);
            }
        }
        
        public static string IDS_LATCHMOTORENGAGEFAIL {
            get {
                return ResourceManager.GetString("IDS_LATCHMOTORENGAGEFAIL", resourceCulture);
            }
        }
        
        public static string IDS_LATCHMOTORFAULT {
            get {
                return ResourceManager.GetString("IDS_LATCHMOTORFAULT", resourceCulture);
            }
        }
        
        public static string IDS_LATCHMOTORRELEASEFAIL {
            get {
                return ResourceManager.GetString("IDS_LATCHMOTORRELEASEFAIL", resourceCulture);
            }
        }
        
        public static string IDS_LATCHRELEASEFAIL {
            get {
                return ResourceManager.GetString("IDS_LATCHRELEASEFAIL", resourceCulture);
            }
        }
        
        public static string IDS_LATCHRELEASEFAULT {
            get {
                return ResourceManager.GetString("IDS_LATCHRELEASEFAULT", resourceCulture);
            }
        }

        public static string IDS_LEAVETHETRANSACTIONASIS {
            get {
                return ResourceManager.GetString("IDS_LEAVETHETRANSACTIONASIS", resourceCulture);
            }
        }

        public static string IDS_LEFTEXTRACTORKILLSWITCHACTIVATED {
            get {
                return ResourceManager.GetString("IDS_LEFTEXTRACTORKILLSWITCHACTIVATED", resourceCulture);
            }
        }

        public static string IDS_LEFTPINRIGHT {
            get {
                return ResourceManager.GetString("IDS_LEFTPINRIGHT", resourceCulture);
            }
        }

        public static string IDS_LEFTSEARCHRIGHT {
            get {
                return ResourceManager.GetString("IDS_LEFTSEARCHRIGHT", resourceCulture);
            }
        }

        public static string IDS_LICENSENOTCURRENTLYAVAILABLEFORTHISMACHINE {
            get {
                return ResourceManager.GetString("IDS_LICENSENOTCURRENTLYAVAILABLEFORTHISMACHINE", resourceCulture);
            }
        }
        
        public static string IDS_LICENSEUPDATESUBMITTEDTOSERVER {
            get {
                return ResourceManager.GetString("IDS_LICENSEUPDATESUBMITTEDTOSERVER", resourceCulture);
            }
        }

        public static string IDS_LIFTSENSORFAULT {
            get {
                return ResourceManager.GetString("IDS_LIFTSENSORFAULT", resourceCulture);
            }
        }
        
        public static string IDS_LIGHTBARRIERSATACCESS1HAVEBEENTRIGGERED {
            get {
                return ResourceManager.GetString("IDS_LIGHTBARRIERSATACCESS1HAVEBEENTRIGGERED", resourceCulture);
            }
        }
        
        public static string IDS_LIGHTBARRIERSATACCESS2HAVEBEENTRIGGERED {
            get {
                return ResourceManager.GetString("IDS_LIGHTBARRIERSATACCESS2HAVEBEENTRIGGERED", resourceCulture);
            }
        }
        
        public static string IDS_LIMIT {
            get {
                return ResourceManager.GetString("IDS_LIMIT", resourceCulture);
            }
        }

        public static string IDS_LIMITDISPLAYTO {
            get {
                return ResourceManager.GetString("IDS_LIMITDISPLAYTO", resourceCulture);
            }
        }
        
        public static string IDS_LIMITEDLICENSEBINCOUNTEXCEEDED {
            get {
                return ResourceManager.GetString("IDS_LIMITEDLICENSEBINCOUNTEXCEEDED", resourceCulture);
            }
        }
        
        public static string IDS_LIMITEDLICENSEBINCOUNTWARNING {
            get {
                return ResourceManager.GetString("IDS_LIMITEDLICENSEBINCOUNTWARNING", resourceCulture);
            }
        }

        public static string IDS_LIMITEDSQLSERVERLICENSE {
            get {
                return ResourceManager.GetString("IDS_LIMITEDSQLSERVERLICENSE", resourceCulture);
            }
        }
        
        public static string IDS_LIMITSWITCHFORROLLERSCREEN {
            get {
                return ResourceManager.GetString("IDS_LIMITSWITCHFORROLLERSCREEN", resourceCulture);
            }
        }
        
        public static string IDS_LIMITSWITCHTRIGGERED {
            get {
                return ResourceManager.GetString("IDS_LIMITSWITCHTRIGGERED", resourceCulture);
            }
        }

        public static string IDS_LISTUPEMPLOYEE {
            get {
                return ResourceManager.GetString("IDS_LISTUPEMPLOYEE", resourceCulture);
            }
        }
        
        public static string IDS_LISTUPITEM {
            get {
                return ResourceManager.GetString("IDS_LISTUPITEM", resourceCulture);
            }
        }
        
        public static string IDS_LISTUPS {
            get {
                return ResourceManager.GetString("IDS_LISTUPS", resourceCulture);
            }
        }

        public static string IDS_LOADEDKITDISPLAY {
            get {
                return ResourceManager.GetString("IDS_LOADEDKITDISPLAY", resourceCulture);
            }
        }

        public static string IDS_LOADINGBATCHTRANSACTIONSFROMFILES {
            get {
                return ResourceManager.GetString("IDS_LOADINGBATCHTRANSACTIONSFROMFILES", resourceCulture);
            }
        }
        
        public static string IDS_LOCALCRIBOPTIONS {
            get {
                return ResourceManager.GetString("IDS_LOCALCRIBOPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_LOCALEXCESS {
            get {
                return ResourceManager.GetString("IDS_LOCALEXCESS", resourceCulture);
            }
        }
        
        public static string IDS_LOCALSURPLUS {
            get {
                return ResourceManager.GetString("IDS_LOCALSURPLUS", resourceCulture);
            }
        }

        public static string IDS_LOCATION {
            get {
                return ResourceManager.GetString("IDS_LOCATION", resourceCulture);
            }
        }
        
        public static string IDS_LOCKBOXNUMBERCANNOT {
            get {
                return ResourceManager.GetString("IDS_LOCKBOXNUMBERCANNOT", resourceCulture);
            }
        }
        
        public static string IDS_LOCKBOXOPENALL {
            get {
                return ResourceManager.GetString("IDS_LOCKBOXOPENALL", resourceCulture);
            }
        }
        
        public static string IDS_LOCKED {
            get {
                return ResourceManager.GetString("IDS_LOCKED", resourceCulture);
            }
        }
        
        public static string IDS_LOCKONSTARTUP {
            get {
                return ResourceManager.GetString("IDS_LOCKONSTARTUP", resourceCulture);
            }
        }
        
        public static string IDS_LOCKOUTTAGOUT {
            get {
                return ResourceManager.GetString("IDS_LOCKOUTTAGOUT", resourceCulture);
            }
        }
        
        public static string IDS_LOGDATE {
            get {
                return ResourceManager.GetString("IDS_LOGDATE", resourceCulture);
            }
        }
        
        public static string IDS_LOGINEVENT {
            get {
                return ResourceManager.GetString("IDS_LOGINEVENT", resourceCulture);
            }
        }
        
        public static string IDS_LOGINSTATUSCAPTION {
            get {
                return ResourceManager.GetString("IDS_LOGINSTATUSCAPTION", resourceCulture);
            }
        }
        
        public static string IDS_LOGITEMNUMBERREASSIGNMENT {
            get {
                return ResourceManager.GetString("IDS_LOGITEMNUMBERREASSIGNMENT", resourceCulture);
            }
        }
        
        public static string IDS_LOGONPRINTSERVER {
            get {
                return ResourceManager.GetString("IDS_LOGONPRINTSERVER", resourceCulture);
            }
        }

        public static string IDS_LONGALERTFORMAT {
            get {
                return ResourceManager.GetString("IDS_LONGALERTFORMAT", resourceCulture);
            }
        }

        public static string IDS_LOOKFORTRANSFERS {
            get {
                return ResourceManager.GetString("IDS_LOOKFORTRANSFERS", resourceCulture);
            }
        }
        
        public static string IDS_LOT_0_INACTIVEWILLACTIVATELOT {
            get {
                return ResourceManager.GetString("IDS_LOT_0_INACTIVEWILLACTIVATELOT", resourceCulture);
            }
        }

        public static string IDS_LOTCOMMENTS {
            get {
                return ResourceManager.GetString("IDS_LOTCOMMENTS", resourceCulture);
            }
        }

        public static string IDS_LOTITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_LOTITEMNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_LOTNO {
            get {
                return ResourceManager.GetString("IDS_LOTNO", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBER {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERCANNOTBESELECTED {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERCANNOTBESELECTED", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERREQUIRED {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERREQUIREDFORITEMS {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERREQUIREDFORITEMS", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERREQUIREDISSSUETOSELECT {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERREQUIREDISSSUETOSELECT", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERSHASEXPIREDPLEASETAKEAPPROPRIATEACTION {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERSHASEXPIREDPLEASETAKEAPPROPRIATEACTION", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERSISINACTIVEPLEASETAKEAPPROPRIATEACTION {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERSISINACTIVEPLEASETAKEAPPROPRIATEACTION", resourceCulture);
            }
        }
        
        public static string IDS_LOTNUMBERSISNOTAVALIDLOTNUMBERFORITEMS {
            get {
                return ResourceManager.GetString("IDS_LOTNUMBERSISNOTAVALIDLOTNUMBERFORITEMS", resourceCulture);
            }
        }

        public static string IDS_LOTTABEXPIRATIONTABCOMMENTS {
            get {
                return ResourceManager.GetString("IDS_LOTTABEXPIRATIONTABCOMMENTS", resourceCulture);
            }
        }
        
        public static string IDS_LOTTOTALQUANTITY {
            get {
                return ResourceManager.GetString("IDS_LOTTOTALQUANTITY", resourceCulture);
            }
        }
        
        public static string IDS_LOWBUSDRAWER {
            get {
                return ResourceManager.GetString("IDS_LOWBUSDRAWER", resourceCulture);
            }
        }
        
        public static string IDS_LOWBUSFLEXTRAKDOOR {
            get {
                return ResourceManager.GetString("IDS_LOWBUSFLEXTRAKDOOR", resourceCulture);
            }
        }
        
        public static string IDS_LOWBUSNOLATCH {
            get {
                return ResourceManager.GetString("IDS_LOWBUSNOLATCH", resourceCulture);
            }
        }
        
        public static string IDS_LOWBUSREGULARDOOR {
            get {
                return ResourceManager.GetString("IDS_LOWBUSREGULARDOOR", resourceCulture);
            }
        }
        
        public static string IDS_LOWERLIMITSWITCHTRIGGERED {
            get {
                return ResourceManager.GetString("IDS_LOWERLIMITSWITCHTRIGGERED", resourceCulture);
            }
        }
        
        public static string IDS_LOWERROCKERSWITCHOFDOORACTIVATED {
            get {
                return ResourceManager.GetString("IDS_LOWERROCKERSWITCHOFDOORACTIVATED", resourceCulture);
            }
        }
        
        public static string IDS_MACADDRESS {
            get {
                return ResourceManager.GetString("IDS_MACADDRESS", resourceCulture);
            }
        }
        
        public static string IDS_MACHINEISALREADYBUSY {
            get {
                return ResourceManager.GetString("IDS_MACHINEISALREADYBUSY", resourceCulture);
            }
        }
        
        public static string IDS_MAILTO {
            get {
                return ResourceManager.GetString("IDS_MAILTO", resourceCulture);
            }
        }
        
        public static string IDS_MAINDOOROPEN {
            get {
                return ResourceManager.GetString("IDS_MAINDOOROPEN", resourceCulture);
            }
        }
        
        public static string IDS_MAINDOOROPENONSTATIONU {
            get {
                return ResourceManager.GetString("IDS_MAINDOOROPENONSTATIONU", resourceCulture);
            }
        }

        public static string IDS_MAINTAINBINASSOCIATIONFORINREPAIR {
            get {
                return ResourceManager.GetString("IDS_MAINTAINBINASSOCIATIONFORINREPAIR", resourceCulture);
            }
        }
        
        public static string IDS_MAINTENANCECRIB {
            get {
                return ResourceManager.GetString("IDS_MAINTENANCECRIB", resourceCulture);
            }
        }
        
        public static string IDS_MAINTENANCECRIBNOTSET {
            get {
                return ResourceManager.GetString("IDS_MAINTENANCECRIBNOTSET", resourceCulture);
            }
        }
        
        public static string IDS_MAINTENANCEMODEACTIVE {
            get {
                return ResourceManager.GetString("IDS_MAINTENANCEMODEACTIVE", resourceCulture);
            }
        }
        
        public static string IDS_MAJORCLASSPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_MAJORCLASSPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_MAKENEWLOT_0_THEDEFAULTLOTFORBIN_1_ {
            get {
                return ResourceManager.GetString("IDS_MAKENEWLOT_0_THEDEFAULTLOTFORBIN_1_", resourceCulture);
            }
        }

        public static string IDS_MANAGEDDATASOURCES {
            get {
                return ResourceManager.GetString("IDS_MANAGEDDATASOURCES", resourceCulture);
            }
        }
        
        public static string IDS_MANUALSELECTIONSWITCHINMANUALMODE {
            get {
                return ResourceManager.GetString("IDS_MANUALSELECTIONSWITCHINMANUALMODE", resourceCulture);
            }
        }
        
        public static string IDS_MANUALSHUTDOWN {
            get {
                return ResourceManager.GetString("IDS_MANUALSHUTDOWN", resourceCulture);
            }
        }
        
        public static string IDS_MANUALTRANSFER {
            get {
                return ResourceManager.GetString("IDS_MANUALTRANSFER", resourceCulture);
            }
        }
        
        public static string IDS_MANUFACTURER {
            get {
                return ResourceManager.GetString("IDS_MANUFACTURER", resourceCulture);
            }
        }
        
        public static string IDS_MANUFACTURERCURRENT {
            get {
                return ResourceManager.GetString("IDS_MANUFACTURERCURRENT", resourceCulture);
            }
        }
        
        public static string IDS_MAPPEDFIELDS {
            get {
                return ResourceManager.GetString("IDS_MAPPEDFIELDS", resourceCulture);
            }
        }
        
        public static string IDS_MARKASSEMBLYCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_MARKASSEMBLYCOMPLETE", resourceCulture);
            }
        }

        public static string IDS_MASSLOAD {
            get {
                return ResourceManager.GetString("IDS_MASSLOAD", resourceCulture);
            }
        }

        public static string IDS_MASSMERGE {
            get {
                return ResourceManager.GetString("IDS_MASSMERGE", resourceCulture);
            }
        }
        
        public static string IDS_MASSRENAME {
            get {
                return ResourceManager.GetString("IDS_MASSRENAME", resourceCulture);
            }
        }
        
        public static string IDS_MASTERGAUGEID {
            get {
                return ResourceManager.GetString("IDS_MASTERGAUGEID", resourceCulture);
            }
        }
        
        public static string IDS_MAX {
            get {
                return ResourceManager.GetString("IDS_MAX", resourceCulture);
            }
        }
        
        public static string IDS_MAXCMPRINT {
            get {
                return ResourceManager.GetString("IDS_MAXCMPRINT", resourceCulture);
            }
        }
        
        public static string IDS_MAXDBERRORMSGLENGTHTOOLARGE {
            get {
                return ResourceManager.GetString("IDS_MAXDBERRORMSGLENGTHTOOLARGE", resourceCulture);
            }
        }
        
        public static string IDS_MAXIMUMORDERTOUSEINCOMPUTAIONOFBUILDTIME {
            get {
                return ResourceManager.GetString("IDS_MAXIMUMORDERTOUSEINCOMPUTAIONOFBUILDTIME", resourceCulture);
            }
        }
        
        public static string IDS_MAXQTY {
            get {
                return ResourceManager.GetString("IDS_MAXQTY", resourceCulture);
            }
        }
        
        public static string IDS_MAXUSAGE {
            get {
                return ResourceManager.GetString("IDS_MAXUSAGE", resourceCulture);
            }
        }

        public static string IDS_MAXVALUEEXCEEDED {
            get {
                return ResourceManager.GetString("IDS_MAXVALUEEXCEEDED", resourceCulture);
            }
        }
        
        public static string IDS_MAYNOTDELETETRACKINGTRANSFER {
            get {
                return ResourceManager.GetString("IDS_MAYNOTDELETETRACKINGTRANSFER", resourceCulture);
            }
        }
        
        public static string IDS_MAYNOTTAKEOVERAGEONRECEIVEFROMREWORK {
            get {
                return ResourceManager.GetString("IDS_MAYNOTTAKEOVERAGEONRECEIVEFROMREWORK", resourceCulture);
            }
        }
        
        public static string IDS_MEDIATOOHIGH {
            get {
                return ResourceManager.GetString("IDS_MEDIATOOHIGH", resourceCulture);
            }
        }
        
        public static string IDS_MEMORIALDAY {
            get {
                return ResourceManager.GetString("IDS_MEMORIALDAY", resourceCulture);
            }
        }
        
        public static string IDS_MEMORYEXCEPTIONDURINGAPPINIT {
            get {
                return ResourceManager.GetString("IDS_MEMORYEXCEPTIONDURINGAPPINIT", resourceCulture);
            }
        }
        
        public static string IDS_MEMORYOFMP0ACONTROLSYSTEMNOTADDRESSABLE {
            get {
                return ResourceManager.GetString("IDS_MEMORYOFMP0ACONTROLSYSTEMNOTADDRESSABLE", resourceCulture);
            }
        }
        
        public static string IDS_MENU_KITCOMPONENTPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_MENU_KITCOMPONENTPROPERTIES", resourceCulture);
            }
        }

        public static string IDS_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_MESSAGE_ATLEASTONELINEITEMMUSTBESELECTED {
            get {
                return ResourceManager.GetString("IDS_MESSAGE_ATLEASTONELINEITEMMUSTBESELECTED", resourceCulture);
            }
        }

        public static string IDS_MESSAGE_PASSWORDREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MESSAGE_PASSWORDREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_MESSAGE_VALIDLOGINCREDENTIALSREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MESSAGE_VALIDLOGINCREDENTIALSREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_MESSAGESENT {
            get {
                return ResourceManager.GetString("IDS_MESSAGESENT", resourceCulture);
            }
        }

        public static string IDS_METER {
            get {
                return ResourceManager.GetString("IDS_METER", resourceCulture);
            }
        }

        public static string IDS_MFRNO {
            get {
                return ResourceManager.GetString("IDS_MFRNO", resourceCulture);
            }
        }

        public static string IDS_MFRNUMBER {
            get {
                return ResourceManager.GetString("IDS_MFRNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_MFRNUMBERCURRENT {
            get {
                return ResourceManager.GetString("IDS_MFRNUMBERCURRENT", resourceCulture);
            }
        }
        
        public static string IDS_MIN {
            get {
                return ResourceManager.GetString("IDS_MIN", resourceCulture);
            }
        }

        public static string IDS_MINAMOUNT {
            get {
                return ResourceManager.GetString("IDS_MINAMOUNT", resourceCulture);
            }
        }
        
        public static string IDS_MINIDRAWERWITHUPOCKETS {
            get {
                return ResourceManager.GetString("IDS_MINIDRAWERWITHUPOCKETS", resourceCulture);
            }
        }
        
        public static string IDS_MINIMUMORDER {
            get {
                return ResourceManager.GetString("IDS_MINIMUMORDER", resourceCulture);
            }
        }
        
        public static string IDS_MINMAXMUSTBESPECIFIED {
            get {
                return ResourceManager.GetString("IDS_MINMAXMUSTBESPECIFIED", resourceCulture);
            }
        }
        
        public static string IDS_MINORCLASS {
            get {
                return ResourceManager.GetString("IDS_MINORCLASS", resourceCulture);
            }
        }
        
        public static string IDS_MINORCLASSPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_MINORCLASSPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_MINORDER {
            get {
                return ResourceManager.GetString("IDS_MINORDER", resourceCulture);
            }
        }
        
        public static string IDS_MINQTY {
            get {
                return ResourceManager.GetString("IDS_MINQTY", resourceCulture);
            }
        }

        public static string IDS_MINVALUEGTMAXVALUE {
            get {
                return ResourceManager.GetString("IDS_MINVALUEGTMAXVALUE", resourceCulture);
            }
        }

        public static string IDS_MISSINGEMAILADDRESS {
            get {
                return ResourceManager.GetString("IDS_MISSINGEMAILADDRESS", resourceCulture);
            }
        }
        
        public static string IDS_MISSINGFILENAME {
            get {
                return ResourceManager.GetString("IDS_MISSINGFILENAME", resourceCulture);
            }
        }
        
        public static string IDS_MISSINGFTPADDRESS {
            get {
                return ResourceManager.GetString("IDS_MISSINGFTPADDRESS", resourceCulture);
            }
        }
        
        public static string IDS_MISSINGITEMCRIBBINSERIALIDQUALIFIER {
            get {
                return ResourceManager.GetString("IDS_MISSINGITEMCRIBBINSERIALIDQUALIFIER", resourceCulture);
            }
        }
        
        public static string IDS_MISSINGPODLINE {
            get {
                return ResourceManager.GetString("IDS_MISSINGPODLINE", resourceCulture);
            }
        }

        public static string IDS_MLKBIRTHDAY {
            get {
                return ResourceManager.GetString("IDS_MLKBIRTHDAY", resourceCulture);
            }
        }
        
        public static string IDS_MOBILESERVICESLICENSEEXCEEDED {
            get {
                return ResourceManager.GetString("IDS_MOBILESERVICESLICENSEEXCEEDED", resourceCulture);
            }
        }
        
        public static string IDS_MOBILESERVICESLICENSEEXPIRED {
            get {
                return ResourceManager.GetString("IDS_MOBILESERVICESLICENSEEXPIRED", resourceCulture);
            }
        }
        
        public static string IDS_MOBILESERVICESLICENSEMAX {
            get {
                return ResourceManager.GetString("IDS_MOBILESERVICESLICENSEMAX", resourceCulture);
            }
        }
    }
}
