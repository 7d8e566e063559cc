#pragma warning disable 1591

namespace ValviVik.PrireZa.BOL.Properties {
    public partial class Resources {
        
        public static string IDS_TD10 {
            get {
                return ResourceManager.GetString("IDS_TD10", resourceCulture);
            }
        }
        
        public static string IDS_TD10_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_TD10_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_TD10FRAME {
            get {
                return ResourceManager.GetString("IDS_TD10FRAME", resourceCulture);
            }
        }
        
        public static string IDS_TDESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_TDESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_TEMPBINNOTCREATED {
            get {
                return ResourceManager.GetString("IDS_TEMPBINNOTCREATED", resourceCulture);
            }
        }
        
        public static string IDS_TEMPLATEID {
            get {
                return ResourceManager.GetString("IDS_TEMPLATEID", resourceCulture);
            }
        }
        
        public static string IDS_TEMPLATENUMBER {
            get {
                return ResourceManager.GetString("IDS_TEMPLATENUMBER", resourceCulture);
            }
        }
        
        public static string IDS_TEMPLATEOWNER {
            get {
                return ResourceManager.GetString("IDS_TEMPLATEOWNER", resourceCulture);
            }
        }
        
        public static string IDS_TEMPLATEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_TEMPLATEPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_TERMINALID {
            get {
                return ResourceManager.GetString("IDS_TERMINALID", resourceCulture);
            }
        }
        
        public static string IDS_TESTVENDFAILED {
            get {
                return ResourceManager.GetString("IDS_TESTVENDFAILED", resourceCulture);
            }
        }
        
        public static string IDS_TEXTNOTFOUNDINTREE {
            get {
                return ResourceManager.GetString("IDS_TEXTNOTFOUNDINTREE", resourceCulture);
            }
        }
        
        public static string IDS_TFRMUSTINCLUDECURRENTSITE {
            get {
                return ResourceManager.GetString("IDS_TFRMUSTINCLUDECURRENTSITE", resourceCulture);
            }
        }
        
        public static string IDS_TFRSOURCEANDDESTSITEMUSTDIFFER {
            get {
                return ResourceManager.GetString("IDS_TFRSOURCEANDDESTSITEMUSTDIFFER", resourceCulture);
            }
        }
        
        public static string IDS_THANKSGIVINGDAY {
            get {
                return ResourceManager.GetString("IDS_THANKSGIVINGDAY", resourceCulture);
            }
        }
        
        public static string IDS_THEBINIDMUSTBENUMERIC {
            get {
                return ResourceManager.GetString("IDS_THEBINIDMUSTBENUMERIC", resourceCulture);
            }
        }
        
        public static string IDS_THEBINMUSTBEATLEASTTWOCHARACTERS {
            get {
                return ResourceManager.GetString("IDS_THEBINMUSTBEATLEASTTWOCHARACTERS", resourceCulture);
            }
        }
        
        public static string IDS_THEBINMUSTENDWITH0THROUGH9 {
            get {
                return ResourceManager.GetString("IDS_THEBINMUSTENDWITH0THROUGH9", resourceCulture);
            }
        }
        
        public static string IDS_THEBINMUSTENDWITH1THROUGH8 {
            get {
                return ResourceManager.GetString("IDS_THEBINMUSTENDWITH1THROUGH8", resourceCulture);
            }
        }
        
        public static string IDS_THEBINMUSTSTARTWITHATHROUGHH {
            get {
                return ResourceManager.GetString("IDS_THEBINMUSTSTARTWITHATHROUGHH", resourceCulture);
            }
        }
        
        public static string IDS_THEBINMUSTSTARTWITHATHROUGHJ {
            get {
                return ResourceManager.GetString("IDS_THEBINMUSTSTARTWITHATHROUGHJ", resourceCulture);
            }
        }
        
        public static string IDS_THECHECKOUTLIMITISUDAYSENTER {
            get {
                return ResourceManager.GetString("IDS_THECHECKOUTLIMITISUDAYSENTER", resourceCulture);
            }
        }
        
        public static string IDS_THECURRENTCMEXEWASBUILDONS {
            get {
                return ResourceManager.GetString("IDS_THECURRENTCMEXEWASBUILDONS", resourceCulture);
            }
        }
        
        public static string IDS_THEDEMOLICENSEEXPIREDON {
            get {
                return ResourceManager.GetString("IDS_THEDEMOLICENSEEXPIREDON", resourceCulture);
            }
        }
        
        public static string IDS_THEDEMOLICENSEEXPIRESON {
            get {
                return ResourceManager.GetString("IDS_THEDEMOLICENSEEXPIRESON", resourceCulture);
            }
        }
        
        public static string IDS_THEDEMOMOBILESERVICELICENSEEXPIRES {
            get {
                return ResourceManager.GetString("IDS_THEDEMOMOBILESERVICELICENSEEXPIRES", resourceCulture);
            }
        }
        
        public static string IDS_THEDEMOMVLICENSEEXPIRESON {
            get {
                return ResourceManager.GetString("IDS_THEDEMOMVLICENSEEXPIRESON", resourceCulture);
            }
        }
        
        public static string IDS_THEDOORATACCESSPOINT1ISNOTCLOSED {
            get {
                return ResourceManager.GetString("IDS_THEDOORATACCESSPOINT1ISNOTCLOSED", resourceCulture);
            }
        }
        
        public static string IDS_THEDOORATACCESSPOINT2ISNOTCLOSED {
            get {
                return ResourceManager.GetString("IDS_THEDOORATACCESSPOINT2ISNOTCLOSED", resourceCulture);
            }
        }
        
        public static string IDS_THEDOOROFANINACTIVEACCESSPOINTISNOTCLOSED {
            get {
                return ResourceManager.GetString("IDS_THEDOOROFANINACTIVEACCESSPOINTISNOTCLOSED", resourceCulture);
            }
        }
        
        public static string IDS_THEHOMEPOSITIONDIDNOTRESET {
            get {
                return ResourceManager.GetString("IDS_THEHOMEPOSITIONDIDNOTRESET", resourceCulture);
            }
        }
        
        public static string IDS_THEHOMEPOSITIONHASBEENRESET {
            get {
                return ResourceManager.GetString("IDS_THEHOMEPOSITIONHASBEENRESET", resourceCulture);
            }
        }
        
        public static string IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIREDON {
            get {
                return ResourceManager.GetString("IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIREDON", resourceCulture);
            }
        }
        
        public static string IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIRESON {
            get {
                return ResourceManager.GetString("IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIRESON", resourceCulture);
            }
        }
        
        public static string IDS_THEMOBILESERVICELICENSEEXPIRES {
            get {
                return ResourceManager.GetString("IDS_THEMOBILESERVICELICENSEEXPIRES", resourceCulture);
            }
        }
        
        public static string IDS_THEMVLICENSEEXPIRESON {
            get {
                return ResourceManager.GetString("IDS_THEMVLICENSEEXPIRESON", resourceCulture);
            }
        }
        
        public static string IDS_THENUMBEROFRECORDSINTHELIST_0_EXCEEDSTHEALLOWEDPRINTABLEMAXIMUMOF_1 {
            get {
                return ResourceManager.GetString("IDS_THENUMBEROFRECORDSINTHELIST_0_EXCEEDSTHEALLOWEDPRINTABLEMAXIMUMOF_1", resourceCulture);
            }
        }
        
        public static string IDS_THEQUANTITYOFISGREATERTHAN {
            get {
                return ResourceManager.GetString("IDS_THEQUANTITYOFISGREATERTHAN", resourceCulture);
            }
        }
        
        public static string IDS_THEQUANTITYOFISLESSTHANTHE {
            get {
                return ResourceManager.GetString("IDS_THEQUANTITYOFISLESSTHANTHE", resourceCulture);
            }
        }
        
        public static string IDS_THEQUANTITYOFUISLESSTHANTHEPURCHASEORDERQUANTITYOFUDOYOUWANTTOMARKTHEITEMCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_THEQUANTITYOFUISLESSTHANTHEPURCHASEORDERQUANTITYOFUDOYOUWANTTOMARKTHEITEMCOMPLETE", resourceCulture);
            }
        }
        
        public static string IDS_THEQUANTITYSPECIFIEDISGREATER {
            get {
                return ResourceManager.GetString("IDS_THEQUANTITYSPECIFIEDISGREATER", resourceCulture);
            }
        }
        
        public static string IDS_THEREAREALREADYSCHEDULEDTRANSFERSFOR {
            get {
                return ResourceManager.GetString("IDS_THEREAREALREADYSCHEDULEDTRANSFERSFOR", resourceCulture);
            }
        }
        
        public static string IDS_THEREAREGAUGECERTSWHICH {
            get {
                return ResourceManager.GetString("IDS_THEREAREGAUGECERTSWHICH", resourceCulture);
            }
        }
        
        public static string IDS_THEREARELOCKEDGAUGECERTS {
            get {
                return ResourceManager.GetString("IDS_THEREARELOCKEDGAUGECERTS", resourceCulture);
            }
        }
        
        public static string IDS_THEREAREMULTIPLEORDERSFORCRIBBINS {
            get {
                return ResourceManager.GetString("IDS_THEREAREMULTIPLEORDERSFORCRIBBINS", resourceCulture);
            }
        }
        
        public static string IDS_THEREAREMULTIPLEORDERSFORITEMS {
            get {
                return ResourceManager.GetString("IDS_THEREAREMULTIPLEORDERSFORITEMS", resourceCulture);
            }
        }
        
        public static string IDS_THEREAREMULTIPLETRANSFERSFORCRIBBINS {
            get {
                return ResourceManager.GetString("IDS_THEREAREMULTIPLETRANSFERSFORCRIBBINS", resourceCulture);
            }
        }
        
        public static string IDS_THEREAREMULTIPLETRANSFERSFORITEMS {
            get {
                return ResourceManager.GetString("IDS_THEREAREMULTIPLETRANSFERSFORITEMS", resourceCulture);
            }
        }
        
        public static string IDS_THEREARENOALTERNATECRIBBINCANDIDATES {
            get {
                return ResourceManager.GetString("IDS_THEREARENOALTERNATECRIBBINCANDIDATES", resourceCulture);
            }
        }
        
        public static string IDS_THEREARENOGAUGECERTIFICATIONWHICH {
            get {
                return ResourceManager.GetString("IDS_THEREARENOGAUGECERTIFICATIONWHICH", resourceCulture);
            }
        }
        
        public static string IDS_THEREARENOSELECTEDITEMS {
            get {
                return ResourceManager.GetString("IDS_THEREARENOSELECTEDITEMS", resourceCulture);
            }
        }
        
        public static string IDS_THEREISNOBININCRIBSFORTHEREWORKITEMS {
            get {
                return ResourceManager.GetString("IDS_THEREISNOBININCRIBSFORTHEREWORKITEMS", resourceCulture);
            }
        }
        
        public static string IDS_THEREISNOBINWITHQUANTITY {
            get {
                return ResourceManager.GetString("IDS_THEREISNOBINWITHQUANTITY", resourceCulture);
            }
        }
        
        public static string IDS_THEREWORKITEMHASNOTBEENCREATED {
            get {
                return ResourceManager.GetString("IDS_THEREWORKITEMHASNOTBEENCREATED", resourceCulture);
            }
        }
        
        public static string IDS_THESELECTEDEMPLOYEECANNOT {
            get {
                return ResourceManager.GetString("IDS_THESELECTEDEMPLOYEECANNOT", resourceCulture);
            }
        }
        
        public static string IDS_THESELECTEDITEMEXCEEDSYOURCOSTLIMIT {
            get {
                return ResourceManager.GetString("IDS_THESELECTEDITEMEXCEEDSYOURCOSTLIMIT", resourceCulture);
            }
        }
        
        public static string IDS_THESESTATIONS {
            get {
                return ResourceManager.GetString("IDS_THESESTATIONS", resourceCulture);
            }
        }
        
        public static string IDS_THESUPPLIERCHANGEISFORTHIS {
            get {
                return ResourceManager.GetString("IDS_THESUPPLIERCHANGEISFORTHIS", resourceCulture);
            }
        }
        
        public static string IDS_THISADJUSTMENTWILLCREATEAPENDINGPRICE {
            get {
                return ResourceManager.GetString("IDS_THISADJUSTMENTWILLCREATEAPENDINGPRICE", resourceCulture);
            }
        }
        
        public static string IDS_THISBATCHTRANSFERDOESNOTCONTAINANYITEMS {
            get {
                return ResourceManager.GetString("IDS_THISBATCHTRANSFERDOESNOTCONTAINANYITEMS", resourceCulture);
            }
        }
        
        public static string IDS_THISBETAVERSIONCANACCESSONLY {
            get {
                return ResourceManager.GetString("IDS_THISBETAVERSIONCANACCESSONLY", resourceCulture);
            }
        }
        
        public static string IDS_THISCUSTMONTH {
            get {
                return ResourceManager.GetString("IDS_THISCUSTMONTH", resourceCulture);
            }
        }
        
        public static string IDS_THISFILEMUSTALWAYS {
            get {
                return ResourceManager.GetString("IDS_THISFILEMUSTALWAYS", resourceCulture);
            }
        }
        
        public static string IDS_THISFILEMUSTALWAYS_ODBC {
            get {
                return ResourceManager.GetString("IDS_THISFILEMUSTALWAYS_ODBC", resourceCulture);
            }
        }
        
        public static string IDS_THISFILESHOULDBEBACKEDUPON {
            get {
                return ResourceManager.GetString("IDS_THISFILESHOULDBEBACKEDUPON", resourceCulture);
            }
        }
        
        public static string IDS_THISFUNCTIONCANNOTBEUSEDONSERIALIZED {
            get {
                return ResourceManager.GetString("IDS_THISFUNCTIONCANNOTBEUSEDONSERIALIZED", resourceCulture);
            }
        }
        
        public static string IDS_THISGAUGEDOESNOTUSEUSAGE {
            get {
                return ResourceManager.GetString("IDS_THISGAUGEDOESNOTUSEUSAGE", resourceCulture);
            }
        }
        
        public static string IDS_THISISACMSUPPLYUSER {
            get {
                return ResourceManager.GetString("IDS_THISISACMSUPPLYUSER", resourceCulture);
            }
        }
        
        public static string IDS_THISISAPRIREZAUSER {
            get {
                return ResourceManager.GetString("IDS_THISISAPRIREZAUSER", resourceCulture);
            }
        }
        
        public static string IDS_THISISNOTAPRIMARYLICENSELOCATIONYOURLICENSE {
            get {
                return ResourceManager.GetString("IDS_THISISNOTAPRIMARYLICENSELOCATIONYOURLICENSE", resourceCulture);
            }
        }
        
        public static string IDS_THISITEMISCURRENTLYONORDERFOR {
            get {
                return ResourceManager.GetString("IDS_THISITEMISCURRENTLYONORDERFOR", resourceCulture);
            }
        }
        
        public static string IDS_THISMONTH {
            get {
                return ResourceManager.GetString("IDS_THISMONTH", resourceCulture);
            }
        }
        
        public static string IDS_THISPASSWORDHASBEEN {
            get {
                return ResourceManager.GetString("IDS_THISPASSWORDHASBEEN", resourceCulture);
            }
        }
        
        public static string IDS_THISREVISIONCANNOTBEAUTOAPPLIED {
            get {
                return ResourceManager.GetString("IDS_THISREVISIONCANNOTBEAUTOAPPLIED", resourceCulture);
            }
        }
        
        public static string IDS_THISREVISIONCANNOTBEAUTOAPPLIEDTOORACLE {
            get {
                return ResourceManager.GetString("IDS_THISREVISIONCANNOTBEAUTOAPPLIEDTOORACLE", resourceCulture);
            }
        }
        
        public static string IDS_THISSEMIMONTH {
            get {
                return ResourceManager.GetString("IDS_THISSEMIMONTH", resourceCulture);
            }
        }
        
        public static string IDS_THISSTATION {
            get {
                return ResourceManager.GetString("IDS_THISSTATION", resourceCulture);
            }
        }
        
        public static string IDS_THISWILLREMOVECUSTOMFIELD {
            get {
                return ResourceManager.GetString("IDS_THISWILLREMOVECUSTOMFIELD", resourceCulture);
            }
        }
        
        public static string IDS_THISWILLUNLINKASSETNUMBERDFROMTHISRECORDPLEASE {
            get {
                return ResourceManager.GetString("IDS_THISWILLUNLINKASSETNUMBERDFROMTHISRECORDPLEASE", resourceCulture);
            }
        }
        
        public static string IDS_THISYEAR {
            get {
                return ResourceManager.GetString("IDS_THISYEAR", resourceCulture);
            }
        }
        
        public static string IDS_THURSDAY {
            get {
                return ResourceManager.GetString("IDS_THURSDAY", resourceCulture);
            }
        }
        
        public static string IDS_TIME {
            get {
                return ResourceManager.GetString("IDS_TIME", resourceCulture);
            }
        }
        
        public static string IDS_TIMEEST {
            get {
                return ResourceManager.GetString("IDS_TIMEEST", resourceCulture);
            }
        }
        
        public static string IDS_TIMEEXPIREDDELIVERYDOORNOTOPENED {
            get {
                return ResourceManager.GetString("IDS_TIMEEXPIREDDELIVERYDOORNOTOPENED", resourceCulture);
            }
        }
        
        public static string IDS_TIMEISNOTVALID {
            get {
                return ResourceManager.GetString("IDS_TIMEISNOTVALID", resourceCulture);
            }
        }
        
        public static string IDS_TIMEOUTEQUALD {
            get {
                return ResourceManager.GetString("IDS_TIMEOUTEQUALD", resourceCulture);
            }
        }
        
        public static string IDS_TIMEREQUIRED {
            get {
                return ResourceManager.GetString("IDS_TIMEREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_TIP_LINKDESCRIPTION1 {
            get {
                return ResourceManager.GetString("IDS_TIP_LINKDESCRIPTION1", resourceCulture);
            }
        }
        
        public static string IDS_TIP_LINKDESCRIPTION2 {
            get {
                return ResourceManager.GetString("IDS_TIP_LINKDESCRIPTION2", resourceCulture);
            }
        }
        
        public static string IDS_TIP_LINKNUMBER {
            get {
                return ResourceManager.GetString("IDS_TIP_LINKNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_TIP_OVRDESCRIPTION1 {
            get {
                return ResourceManager.GetString("IDS_TIP_OVRDESCRIPTION1", resourceCulture);
            }
        }
        
        public static string IDS_TIP_OVRDESCRIPTION2 {
            get {
                return ResourceManager.GetString("IDS_TIP_OVRDESCRIPTION2", resourceCulture);
            }
        }
        
        public static string IDS_TIP_OVRNUMBER {
            get {
                return ResourceManager.GetString("IDS_TIP_OVRNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_AUTOSELECTTRANSFERLISTSERIALID {
            get {
                return ResourceManager.GetString("IDS_TITLE_AUTOSELECTTRANSFERLISTSERIALID", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_CHECKINGSCHEMA {
            get {
                return ResourceManager.GetString("IDS_TITLE_CHECKINGSCHEMA", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_CONFIRMQTYCHG {
            get {
                return ResourceManager.GetString("IDS_TITLE_CONFIRMQTYCHG", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_CRAFTCODES {
            get {
                return ResourceManager.GetString("IDS_TITLE_CRAFTCODES", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_CRIBSPACE {
            get {
                return ResourceManager.GetString("IDS_TITLE_CRIBSPACE", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_EMPLOYEECRIB {
            get {
                return ResourceManager.GetString("IDS_TITLE_EMPLOYEECRIB", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_EXCEPTIONLIST {
            get {
                return ResourceManager.GetString("IDS_TITLE_EXCEPTIONLIST", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_EXPENDABLEGOOD {
            get {
                return ResourceManager.GetString("IDS_TITLE_EXPENDABLEGOOD", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_EXPENDABLESCRAP {
            get {
                return ResourceManager.GetString("IDS_TITLE_EXPENDABLESCRAP", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_FIFO {
            get {
                return ResourceManager.GetString("IDS_TITLE_FIFO", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_FROMKIT {
            get {
                return ResourceManager.GetString("IDS_TITLE_FROMKIT", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_GENERAL {
            get {
                return ResourceManager.GetString("IDS_TITLE_GENERAL", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_INSPECTKITDLG {
            get {
                return ResourceManager.GetString("IDS_TITLE_INSPECTKITDLG", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_INVENTORYPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_TITLE_INVENTORYPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_INVSUBST {
            get {
                return ResourceManager.GetString("IDS_TITLE_INVSUBST", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_ITEMSTATUSCODES {
            get {
                return ResourceManager.GetString("IDS_TITLE_ITEMSTATUSCODES", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_LABOR {
            get {
                return ResourceManager.GetString("IDS_TITLE_LABOR", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_LIMITS {
            get {
                return ResourceManager.GetString("IDS_TITLE_LIMITS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_LINKS {
            get {
                return ResourceManager.GetString("IDS_TITLE_LINKS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_LOGINHISTORY {
            get {
                return ResourceManager.GetString("IDS_TITLE_LOGINHISTORY", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_LOTNUMBERS {
            get {
                return ResourceManager.GetString("IDS_TITLE_LOTNUMBERS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_MERGINGKITCOMPONENTS {
            get {
                return ResourceManager.GetString("IDS_TITLE_MERGINGKITCOMPONENTS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_PARENTKIT {
            get {
                return ResourceManager.GetString("IDS_TITLE_PARENTKIT", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_PROGRESSSIDCYLECOUNT {
            get {
                return ResourceManager.GetString("IDS_TITLE_PROGRESSSIDCYLECOUNT", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_PROGRESSUPDATESID {
            get {
                return ResourceManager.GetString("IDS_TITLE_PROGRESSUPDATESID", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_REASONCODES {
            get {
                return ResourceManager.GetString("IDS_TITLE_REASONCODES", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_RESERVEITEMS {
            get {
                return ResourceManager.GetString("IDS_TITLE_RESERVEITEMS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_RETURNITEM {
            get {
                return ResourceManager.GetString("IDS_TITLE_RETURNITEM", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_RETURNITEMRETURNNEW {
            get {
                return ResourceManager.GetString("IDS_TITLE_RETURNITEMRETURNNEW", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_REVIEWKITCUSTOMFIELDS {
            get {
                return ResourceManager.GetString("IDS_TITLE_REVIEWKITCUSTOMFIELDS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_REVIEWSERIALIDCUSTOMFIELDS {
            get {
                return ResourceManager.GetString("IDS_TITLE_REVIEWSERIALIDCUSTOMFIELDS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SAVINGSETTINGS {
            get {
                return ResourceManager.GetString("IDS_TITLE_SAVINGSETTINGS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SCRAPITEMS {
            get {
                return ResourceManager.GetString("IDS_TITLE_SCRAPITEMS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SCRAPITEMSFROMPENDINGREWORK {
            get {
                return ResourceManager.GetString("IDS_TITLE_SCRAPITEMSFROMPENDINGREWORK", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTITEMWITHSUBST {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTITEMWITHSUBST", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTPREFERREDSUPPLIER {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTPREFERREDSUPPLIER", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTPRIMARYCRIB {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTPRIMARYCRIB", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTRECORD {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTRECORD", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTRESERVEDITEM {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTRESERVEDITEM", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTTASK {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTTASK", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTTASKITEM {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTTASKITEM", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTTASKITEMFORTASK {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTTASKITEMFORTASK", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTTRACKINGCRIB {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTTRACKINGCRIB", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTUNASSIGNEDBIN {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTUNASSIGNEDBIN", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SELECTWOTOIMPORT {
            get {
                return ResourceManager.GetString("IDS_TITLE_SELECTWOTOIMPORT", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SERIAL {
            get {
                return ResourceManager.GetString("IDS_TITLE_SERIAL", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_STATUSHISTORY {
            get {
                return ResourceManager.GetString("IDS_TITLE_STATUSHISTORY", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_SYNCTRANSFERS {
            get {
                return ResourceManager.GetString("IDS_TITLE_SYNCTRANSFERS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_TABLEAUDITOPTIONS {
            get {
                return ResourceManager.GetString("IDS_TITLE_TABLEAUDITOPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_TASKITEM {
            get {
                return ResourceManager.GetString("IDS_TITLE_TASKITEM", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_TFRSIDCONFIRMATION {
            get {
                return ResourceManager.GetString("IDS_TITLE_TFRSIDCONFIRMATION", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_TOKIT {
            get {
                return ResourceManager.GetString("IDS_TITLE_TOKIT", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_TRANSREASONCODES {
            get {
                return ResourceManager.GetString("IDS_TITLE_TRANSREASONCODES", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_WOEMPLOYEE {
            get {
                return ResourceManager.GetString("IDS_TITLE_WOEMPLOYEE", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_WOHISTORY {
            get {
                return ResourceManager.GetString("IDS_TITLE_WOHISTORY", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_WORKORDERITEM {
            get {
                return ResourceManager.GetString("IDS_TITLE_WORKORDERITEM", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_WOSCHEDULE {
            get {
                return ResourceManager.GetString("IDS_TITLE_WOSCHEDULE", resourceCulture);
            }
        }
        
        public static string IDS_TITLE_WOTEMPLATEITEM {
            get {
                return ResourceManager.GetString("IDS_TITLE_WOTEMPLATEITEM", resourceCulture);
            }
        }
        
        public static string IDS_TO {
            get {
                return ResourceManager.GetString("IDS_TO", resourceCulture);
            }
        }
        
        public static string IDS_TOCREATEANEWSKEYTHESDESCRIPTIONSANDPRESSENTER {
            get {
                return ResourceManager.GetString("IDS_TOCREATEANEWSKEYTHESDESCRIPTIONSANDPRESSENTER", resourceCulture);
            }
        }
        
        public static string IDS_TOCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_TOCRIBBIN", resourceCulture);
            }
        }
        
        public static string IDS_TODAY {
            get {
                return ResourceManager.GetString("IDS_TODAY", resourceCulture);
            }
        }
        
        public static string IDS_TOINSPECT {
            get {
                return ResourceManager.GetString("IDS_TOINSPECT", resourceCulture);
            }
        }
        
        public static string IDS_TOINSPECTION {
            get {
                return ResourceManager.GetString("IDS_TOINSPECTION", resourceCulture);
            }
        }
        
        public static string IDS_TOINSPECTIONON {
            get {
                return ResourceManager.GetString("IDS_TOINSPECTIONON", resourceCulture);
            }
        }
        
        public static string IDS_TOLERANCE {
            get {
                return ResourceManager.GetString("IDS_TOLERANCE", resourceCulture);
            }
        }
        
        public static string IDS_TOOLBOX {
            get {
                return ResourceManager.GetString("IDS_TOOLBOX", resourceCulture);
            }
        }
        
        public static string IDS_TOOLBOX_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_TOOLBOX_OPTIONS", resourceCulture);
            }
        }
        
        public static string IDS_TOOLBOXFRAME {
            get {
                return ResourceManager.GetString("IDS_TOOLBOXFRAME", resourceCulture);
            }
        }
        
        public static string IDS_TOOLDRUM {
            get {
                return ResourceManager.GetString("IDS_TOOLDRUM", resourceCulture);
            }
        }
    }
}
