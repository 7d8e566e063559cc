namespace ValviVik.PrireZa.BOL.Properties {
    public partial class Resources {
        public static string IDS_CMAXPROCESSTROUTREQUESTS {
            get {
                return ResourceManager.GetString("IDS_CMAXPROCESSTROUTREQUESTS", resourceCulture);
            }
        }
        public static string IDS_CMAXTRANSACTIONS {
            get {
                return ResourceManager.GetString("IDS_CMAXTRANSACTIONS", resourceCulture);
            }
        }
        public static string IDS_CMHASNOTAUTHORIZEDOPERATIONFORMACHINE {
            get {
                return ResourceManager.GetString("IDS_CMHASNOTAUTHORIZEDOPERATIONFORMACHINE", resourceCulture);
            }
        }
        public static string IDS_CMLICENSEERRORLICENSEKEYSMUSTBERESETFROMCMLICENSECONTROLLER {
            get {
                return ResourceManager.GetString("IDS_CMLICENSEERRORLICENSEKEYSMUSTBERESETFROMCMLICENSECONTROLLER", resourceCulture);
            }
        }
        public static string IDS_CMPROXY_BANNER1 {
            get {
                return ResourceManager.GetString("IDS_CMPROXY_BANNER1", resourceCulture);
            }
        }
        public static string IDS_CMPROXY_BANNER2 {
            get {
                return ResourceManager.GetString("IDS_CMPROXY_BANNER2", resourceCulture);
            }
        }
        public static string IDS_CMPROXY_GROUP {
            get {
                return ResourceManager.GetString("IDS_CMPROXY_GROUP", resourceCulture);
            }
        }
        public static string IDS_CMPROXY_HANDSHAKE_FREQUENCY {
            get {
                return ResourceManager.GetString("IDS_CMPROXY_HANDSHAKE_FREQUENCY", resourceCulture);
            }
        }
        public static string IDS_CMPROXY_IDLE_TERMINATION {
            get {
                return ResourceManager.GetString("IDS_CMPROXY_IDLE_TERMINATION", resourceCulture);
            }
        }
        public static string IDS_CMPROXY_MAX_CONNECTION_TIME {
            get {
                return ResourceManager.GetString("IDS_CMPROXY_MAX_CONNECTION_TIME", resourceCulture);
            }
        }
        public static string IDS_CMPROXY_SWEEP_FREQUENCY {
            get {
                return ResourceManager.GetString("IDS_CMPROXY_SWEEP_FREQUENCY", resourceCulture);
            }
        }
        public static string IDS_CMR {
            get {
                return ResourceManager.GetString("IDS_CMR", resourceCulture);
            }
        }
        public static string IDS_CMSERVERCANNOTACCESSAREPLICABLEDATABASEUSINGATEMPCODE {
            get {
                return ResourceManager.GetString("IDS_CMSERVERCANNOTACCESSAREPLICABLEDATABASEUSINGATEMPCODE", resourceCulture);
            }
        }
        public static string IDS_CMSERVERCANNOTEXECUTEINTERACTIVERPTS {
            get {
                return ResourceManager.GetString("IDS_CMSERVERCANNOTEXECUTEINTERACTIVERPTS", resourceCulture);
            }
        }
        public static string IDS_CMSERVERCANNOTLICENSEORACCESSTHISDBUSINGTHECURRENTCODE {
            get {
                return ResourceManager.GetString("IDS_CMSERVERCANNOTLICENSEORACCESSTHISDBUSINGTHECURRENTCODE", resourceCulture);
            }
        }
        public static string IDS_CMSERVERCANNOTLICENSEORACLEDATABASE {
            get {
                return ResourceManager.GetString("IDS_CMSERVERCANNOTLICENSEORACLEDATABASE", resourceCulture);
            }
        }
        public static string IDS_CMSERVERCANNOTLICENSESQLDATABASE {
            get {
                return ResourceManager.GetString("IDS_CMSERVERCANNOTLICENSESQLDATABASE", resourceCulture);
            }
        }
        public static string IDS_CMSERVERLICENSEISCURRENTLYHELDBYMACHINES {
            get {
                return ResourceManager.GetString("IDS_CMSERVERLICENSEISCURRENTLYHELDBYMACHINES", resourceCulture);
            }
        }
        public static string IDS_CMSERVERLIMITEDLICENSEEXCEEDED {
            get {
                return ResourceManager.GetString("IDS_CMSERVERLIMITEDLICENSEEXCEEDED", resourceCulture);
            }
        }
        public static string IDS_CNSDBOPTIONSERROR {
            get {
                return ResourceManager.GetString("IDS_CNSDBOPTIONSERROR", resourceCulture);
            }
        }
        public static string IDS_CNSERRORMESSAGE {
            get {
                return ResourceManager.GetString("IDS_CNSERRORMESSAGE", resourceCulture);
            }
        }
        public static string IDS_CNSNODATASOURCE {
            get {
                return ResourceManager.GetString("IDS_CNSNODATASOURCE", resourceCulture);
            }
        }
        public static string IDS_CNSNUMBER {
            get {
                return ResourceManager.GetString("IDS_CNSNUMBER", resourceCulture);
            }
        }
        public static string IDS_CNSNUMBERDOESNOTEXIST {
            get {
                return ResourceManager.GetString("IDS_CNSNUMBERDOESNOTEXIST", resourceCulture);
            }
        }
        public static string IDS_CODE {
            get {
                return ResourceManager.GetString("IDS_CODE", resourceCulture);
            }
        }
        public static string IDS_COLUMBUSDAY {
            get {
                return ResourceManager.GetString("IDS_COLUMBUSDAY", resourceCulture);
            }
        }
        public static string IDS_COLUMNMUSTBEBETWEEN1AND10 {
            get {
                return ResourceManager.GetString("IDS_COLUMNMUSTBEBETWEEN1AND10", resourceCulture);
            }
        }
        public static string IDS_COLUMNNUMBERCANNOTEXCEED10 {
            get {
                return ResourceManager.GetString("IDS_COLUMNNUMBERCANNOTEXCEED10", resourceCulture);
            }
        }
        public static string IDS_COMMANDCANCELLED {
            get {
                return ResourceManager.GetString("IDS_COMMANDCANCELLED", resourceCulture);
            }
        }
        public static string IDS_COMMANDCODESENTWASNOTAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_COMMANDCODESENTWASNOTAVAILABLE", resourceCulture);
            }
        }
        public static string IDS_COMMENT {
            get {
                return ResourceManager.GetString("IDS_COMMENT", resourceCulture);
            }
        }
        public static string IDS_COMMONITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_COMMONITEMNUMBER", resourceCulture);
            }
        }
        public static string IDS_COMMUNICATIONS {
            get {
                return ResourceManager.GetString("IDS_COMMUNICATIONS", resourceCulture);
            }
        }
        public static string IDS_COMPANYID {
            get {
                return ResourceManager.GetString("IDS_COMPANYID", resourceCulture);
            }
        }
        public static string IDS_COMPANYNAME {
            get {
                return ResourceManager.GetString("IDS_COMPANYNAME", resourceCulture);
            }
        }
        public static string IDS_COMPARTMENTNOTPRESENT {
            get {
                return ResourceManager.GetString("IDS_COMPARTMENTNOTPRESENT", resourceCulture);
            }
        }
        public static string IDS_COMPLETE {
            get {
                return ResourceManager.GetString("IDS_COMPLETE", resourceCulture);
            }
        }
        public static string IDS_COMPLETED {
            get {
                return ResourceManager.GetString("IDS_COMPLETED", resourceCulture);
            }
        }
        public static string IDS_COMPLETEONESTEPTRANSFEROF {
            get {
                return ResourceManager.GetString("IDS_COMPLETEONESTEPTRANSFEROF", resourceCulture);
            }
        }
        public static string IDS_COMPLETES {
            get {
                return ResourceManager.GetString("IDS_COMPLETES", resourceCulture);
            }
        }
        public static string IDS_COMPLETINGPICKS {
            get {
                return ResourceManager.GetString("IDS_COMPLETINGPICKS", resourceCulture);
            }
        }
        public static string IDS_COMPLETINGTRANSFERS {
            get {
                return ResourceManager.GetString("IDS_COMPLETINGTRANSFERS", resourceCulture);
            }
        }
        public static string IDS_COMPUTER {
            get {
                return ResourceManager.GetString("IDS_COMPUTER", resourceCulture);
            }
        }
        public static string IDS_COMPUTERESERVATIONNEEDS {
            get {
                return ResourceManager.GetString("IDS_COMPUTERESERVATIONNEEDS", resourceCulture);
            }
        }
        public static string IDS_COMPUTERESERVATIONNEEDSDAILY {
            get {
                return ResourceManager.GetString("IDS_COMPUTERESERVATIONNEEDSDAILY", resourceCulture);
            }
        }
        public static string IDS_COMPUTERNAME {
            get {
                return ResourceManager.GetString("IDS_COMPUTERNAME", resourceCulture);
            }
        }
        public static string IDS_COMPUTEWONEEDS {
            get {
                return ResourceManager.GetString("IDS_COMPUTEWONEEDS", resourceCulture);
            }
        }
        public static string IDS_COMPUTEWONEEDSREPORT {
            get {
                return ResourceManager.GetString("IDS_COMPUTEWONEEDSREPORT", resourceCulture);
            }
        }
        public static string IDS_COMPUTINGORDERINGQUANTITY {
            get {
                return ResourceManager.GetString("IDS_COMPUTINGORDERINGQUANTITY", resourceCulture);
            }
        }
        public static string IDS_CONFIGURATIONID {
            get {
                return ResourceManager.GetString("IDS_CONFIGURATIONID", resourceCulture);
            }
        }
        public static string IDS_CONFIGURATIONOPTIONS {
            get {
                return ResourceManager.GetString("IDS_CONFIGURATIONOPTIONS", resourceCulture);
            }
        }
        public static string IDS_CONFIRM {
            get {
                return ResourceManager.GetString("IDS_CONFIRM", resourceCulture);
            }
        }
        public static string IDS_CONFIRMCNSDETACH {
            get {
                return ResourceManager.GetString("IDS_CONFIRMCNSDETACH", resourceCulture);
            }
        }
        public static string IDS_CONFIRMCNSDETACH_OPTIONS {
            get {
                return ResourceManager.GetString("IDS_CONFIRMCNSDETACH_OPTIONS", resourceCulture);
            }
        }
        public static string IDS_CONFIRMITEMNUMBERREASSIGN {
            get {
                return ResourceManager.GetString("IDS_CONFIRMITEMNUMBERREASSIGN", resourceCulture);
            }
        }
        public static string IDS_CONFIRMLOOKUPCUSTOMFIELDDELETION {
            get {
                return ResourceManager.GetString("IDS_CONFIRMLOOKUPCUSTOMFIELDDELETION", resourceCulture);
            }
        }
        public static string IDS_CONFIRMMULTISUBST {
            get {
                return ResourceManager.GetString("IDS_CONFIRMMULTISUBST", resourceCulture);
            }
        }
        public static string IDS_CONFIRMNEWSERIALID {
            get {
                return ResourceManager.GetString("IDS_CONFIRMNEWSERIALID", resourceCulture);
            }
        }
        public static string IDS_CONFIRMNUMBER {
            get {
                return ResourceManager.GetString("IDS_CONFIRMNUMBER", resourceCulture);
            }
        }
        public static string IDS_CONFIRMOVERRECEIVESANDUNDERRECEIVES {
            get {
                return ResourceManager.GetString("IDS_CONFIRMOVERRECEIVESANDUNDERRECEIVES", resourceCulture);
            }
        }
        public static string IDS_CONFIRMPARTIALSUBST {
            get {
                return ResourceManager.GetString("IDS_CONFIRMPARTIALSUBST", resourceCulture);
            }
        }
        public static string IDS_CONFIRMPIN {
            get {
                return ResourceManager.GetString("IDS_CONFIRMPIN", resourceCulture);
            }
        }
        public static string IDS_CONFIRMQUANTITYUCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_CONFIRMQUANTITYUCRIBBIN", resourceCulture);
            }
        }
        public static string IDS_CONFIRMQUANTITYUITEMS {
            get {
                return ResourceManager.GetString("IDS_CONFIRMQUANTITYUITEMS", resourceCulture);
            }
        }
        public static string IDS_CONFIRMRECORDDELETEIONS {
            get {
                return ResourceManager.GetString("IDS_CONFIRMRECORDDELETEIONS", resourceCulture);
            }
        }
        public static string IDS_CONFIRMRECORDLISTDELETION {
            get {
                return ResourceManager.GetString("IDS_CONFIRMRECORDLISTDELETION", resourceCulture);
            }
        }
        public static string IDS_CONFIRMREQUESTTOSCRAPDESIGNATED {
            get {
                return ResourceManager.GetString("IDS_CONFIRMREQUESTTOSCRAPDESIGNATED", resourceCulture);
            }
        }
        public static string IDS_CONFIRMSERIALIDS {
            get {
                return ResourceManager.GetString("IDS_CONFIRMSERIALIDS", resourceCulture);
            }
        }
        public static string IDS_CONFIRMTHATYOUWANTTOPROCESSRECEIVING {
            get {
                return ResourceManager.GetString("IDS_CONFIRMTHATYOUWANTTOPROCESSRECEIVING", resourceCulture);
            }
        }
        public static string IDS_CONFIRMTHATYOUWANTTOSENDITEMSTOINSPECTION {
            get {
                return ResourceManager.GetString("IDS_CONFIRMTHATYOUWANTTOSENDITEMSTOINSPECTION", resourceCulture);
            }
        }
        public static string IDS_CONNECTORCON1TOMOTORNOTPLUGGEDIN {
            get {
                return ResourceManager.GetString("IDS_CONNECTORCON1TOMOTORNOTPLUGGEDIN", resourceCulture);
            }
        }
        public static string IDS_CONNECTORCON6TOSOLENOIDSNOTPLUGGEDIN {
            get {
                return ResourceManager.GetString("IDS_CONNECTORCON6TOSOLENOIDSNOTPLUGGEDIN", resourceCulture);
            }
        }
        public static string IDS_CONNECTORCON7TOSENSORSNOTPLUGGEDIN {
            get {
                return ResourceManager.GetString("IDS_CONNECTORCON7TOSENSORSNOTPLUGGEDIN", resourceCulture);
            }
        }
        public static string IDS_CONSIGN {
            get {
                return ResourceManager.GetString("IDS_CONSIGN", resourceCulture);
            }
        }
        public static string IDS_CONSIGNEDITEM_0_HASBEENUSEDANDMUSTBERETURNEDTOANONCONSIGNMENTBIN {
            get {
                return ResourceManager.GetString("IDS_CONSIGNEDITEM_0_HASBEENUSEDANDMUSTBERETURNEDTOANONCONSIGNMENTBIN", resourceCulture);
            }
        }
        public static string IDS_CONSIGNMENTITEMS {
            get {
                return ResourceManager.GetString("IDS_CONSIGNMENTITEMS", resourceCulture);
            }
        }
        public static string IDS_CONTACTINFO {
            get {
                return ResourceManager.GetString("IDS_CONTACTINFO", resourceCulture);
            }
        }
        public static string IDS_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_CONTINUE", resourceCulture);
            }
        }
        public static string IDS_CONTRACTSEXPIRINGPRIORTO {
            get {
                return ResourceManager.GetString("IDS_CONTRACTSEXPIRINGPRIORTO", resourceCulture);
            }
        }
        public static string IDS_CONTROLBUSY {
            get {
                return ResourceManager.GetString("IDS_CONTROLBUSY", resourceCulture);
            }
        }
        public static string IDS_CONVEYORERROR {
            get {
                return ResourceManager.GetString("IDS_CONVEYORERROR", resourceCulture);
            }
        }
        public static string IDS_COPYFILEFROMFTP {
            get {
                return ResourceManager.GetString("IDS_COPYFILEFROMFTP", resourceCulture);
            }
        }
        public static string IDS_COPYFILETOFTP {
            get {
                return ResourceManager.GetString("IDS_COPYFILETOFTP", resourceCulture);
            }
        }
        public static string IDS_COPYINGBLANKETITEMS {
            get {
                return ResourceManager.GetString("IDS_COPYINGBLANKETITEMS", resourceCulture);
            }
        }
        public static string IDS_COPYKITCFTOSERIALIDCF {
            get {
                return ResourceManager.GetString("IDS_COPYKITCFTOSERIALIDCF", resourceCulture);
            }
        }
        public static string IDS_COPYKITCFTOSERIALIDCF_NO {
            get {
                return ResourceManager.GetString("IDS_COPYKITCFTOSERIALIDCF_NO", resourceCulture);
            }
        }
        public static string IDS_COPYKITCFTOSERIALIDCF_REVIEW {
            get {
                return ResourceManager.GetString("IDS_COPYKITCFTOSERIALIDCF_REVIEW", resourceCulture);
            }
        }
        public static string IDS_COPYKITCFTOSERIALIDCF_YES {
            get {
                return ResourceManager.GetString("IDS_COPYKITCFTOSERIALIDCF_YES", resourceCulture);
            }
        }
        public static string IDS_COPYUNSEENBLANKETITEMS {
            get {
                return ResourceManager.GetString("IDS_COPYUNSEENBLANKETITEMS", resourceCulture);
            }
        }
        public static string IDS_COPYUNSEENBLANKETITEMSORABORT {
            get {
                return ResourceManager.GetString("IDS_COPYUNSEENBLANKETITEMSORABORT", resourceCulture);
            }
        }
        public static string IDS_COPYUNSEENEMPLOYEECRIBACCESS {
            get {
                return ResourceManager.GetString("IDS_COPYUNSEENEMPLOYEECRIBACCESS", resourceCulture);
            }
        }
        public static string IDS_COPYUNSEENEMPLOYEECRIBACCESSORABORT {
            get {
                return ResourceManager.GetString("IDS_COPYUNSEENEMPLOYEECRIBACCESSORABORT", resourceCulture);
            }
        }
        public static string IDS_COST {
            get {
                return ResourceManager.GetString("IDS_COST", resourceCulture);
            }
        }
        public static string IDS_COST1 {
            get {
                return ResourceManager.GetString("IDS_COST1", resourceCulture);
            }
        }
        public static string IDS_COST2 {
            get {
                return ResourceManager.GetString("IDS_COST2", resourceCulture);
            }
        }
        public static string IDS_COST3 {
            get {
                return ResourceManager.GetString("IDS_COST3", resourceCulture);
            }
        }
        public static string IDS_COST4 {
            get {
                return ResourceManager.GetString("IDS_COST4", resourceCulture);
            }
        }
        public static string IDS_COST5 {
            get {
                return ResourceManager.GetString("IDS_COST5", resourceCulture);
            }
        }
        public static string IDS_COST6 {
            get {
                return ResourceManager.GetString("IDS_COST6", resourceCulture);
            }
        }
        public static string IDS_COSTEA {
            get {
                return ResourceManager.GetString("IDS_COSTEA", resourceCulture);
            }
        }
        public static string IDS_COSTEST {
            get {
                return ResourceManager.GetString("IDS_COSTEST", resourceCulture);
            }
        }
        public static string IDS_COSTLIMIT {
            get {
                return ResourceManager.GetString("IDS_COSTLIMIT", resourceCulture);
            }
        }
        public static string IDS_COSTPERISSUE {
            get {
                return ResourceManager.GetString("IDS_COSTPERISSUE", resourceCulture);
            }
        }
        public static string IDS_COULDNOTGENERATEGAUGECERTIFYID {
            get {
                return ResourceManager.GetString("IDS_COULDNOTGENERATEGAUGECERTIFYID", resourceCulture);
            }
        }
        public static string IDS_COULDNOTGENERATELICENSEID {
            get {
                return ResourceManager.GetString("IDS_COULDNOTGENERATELICENSEID", resourceCulture);
            }
        }
        public static string IDS_COULDNOTGENERATETRANSACTIONNUMBER {
            get {
                return ResourceManager.GetString("IDS_COULDNOTGENERATETRANSACTIONNUMBER", resourceCulture);
            }
        }
        public static string IDS_COULDNOTLOCATEABINFROMWHICH {
            get {
                return ResourceManager.GetString("IDS_COULDNOTLOCATEABINFROMWHICH", resourceCulture);
            }
        }
        public static string IDS_COULDNOTLOCATEBINFORPARENT {
            get {
                return ResourceManager.GetString("IDS_COULDNOTLOCATEBINFORPARENT", resourceCulture);
            }
        }
        public static string IDS_COULDNOTMOVEFILETOTHEBATCHDIRECTORY {
            get {
                return ResourceManager.GetString("IDS_COULDNOTMOVEFILETOTHEBATCHDIRECTORY", resourceCulture);
            }
        }
        public static string IDS_COULDNOTOBTAINTEMPORATYFIELDNAMEFORTABLE {
            get {
                return ResourceManager.GetString("IDS_COULDNOTOBTAINTEMPORATYFIELDNAMEFORTABLE", resourceCulture);
            }
        }
        public static string IDS_COULDNOTOBTAINUNIQUEIDFORRECORDINTABLES {
            get {
                return ResourceManager.GetString("IDS_COULDNOTOBTAINUNIQUEIDFORRECORDINTABLES", resourceCulture);
            }
        }
        public static string IDS_COULDNOTOPENREPORTMAKE {
            get {
                return ResourceManager.GetString("IDS_COULDNOTOPENREPORTMAKE", resourceCulture);
            }
        }
        public static string IDS_COULDNOTOPENSQLFILES {
            get {
                return ResourceManager.GetString("IDS_COULDNOTOPENSQLFILES", resourceCulture);
            }
        }
        public static string IDS_COULDNOTPREPARERECORDFOREDITING {
            get {
                return ResourceManager.GetString("IDS_COULDNOTPREPARERECORDFOREDITING", resourceCulture);
            }
        }
        public static string IDS_COULDNOTREADINVENTORYMOVE {
            get {
                return ResourceManager.GetString("IDS_COULDNOTREADINVENTORYMOVE", resourceCulture);
            }
        }
        public static string IDS_COULDNTLOCATELINEITEM {
            get {
                return ResourceManager.GetString("IDS_COULDNTLOCATELINEITEM", resourceCulture);
            }
        }
        public static string IDS_COULDNTPROCESSRECEIVE {
            get {
                return ResourceManager.GetString("IDS_COULDNTPROCESSRECEIVE", resourceCulture);
            }
        }
        public static string IDS_COUNT {
            get {
                return ResourceManager.GetString("IDS_COUNT", resourceCulture);
            }
        }
        public static string IDS_COUNTCLASS {
            get {
                return ResourceManager.GetString("IDS_COUNTCLASS", resourceCulture);
            }
        }
        public static string IDS_COUNTDATE {
            get {
                return ResourceManager.GetString("IDS_COUNTDATE", resourceCulture);
            }
        }
        public static string IDS_COUNTED {
            get {
                return ResourceManager.GetString("IDS_COUNTED", resourceCulture);
            }
        }
        public static string IDS_COUNTINGDOTS {
            get {
                return ResourceManager.GetString("IDS_COUNTINGDOTS", resourceCulture);
            }
        }
        public static string IDS_COUNTMODE {
            get {
                return ResourceManager.GetString("IDS_COUNTMODE", resourceCulture);
            }
        }
        public static string IDS_COUNTOPTIONACCEPTTRANWITHCURDATE {
            get {
                return ResourceManager.GetString("IDS_COUNTOPTIONACCEPTTRANWITHCURDATE", resourceCulture);
            }
        }
        public static string IDS_COUNTOPTIONHEADER {
            get {
                return ResourceManager.GetString("IDS_COUNTOPTIONHEADER", resourceCulture);
            }
        }
        public static string IDS_COUNTOPTIONRECORDTRANS {
            get {
                return ResourceManager.GetString("IDS_COUNTOPTIONRECORDTRANS", resourceCulture);
            }
        }
        public static string IDS_COUNTOPTIONREJECTTRANS {
            get {
                return ResourceManager.GetString("IDS_COUNTOPTIONREJECTTRANS", resourceCulture);
            }
        }
        public static string IDS_COUNTOPTIONREJECTTRANSWITHREASON {
            get {
                return ResourceManager.GetString("IDS_COUNTOPTIONREJECTTRANSWITHREASON", resourceCulture);
            }
        }
        public static string IDS_COUNTOPTIONWITHADJ {
            get {
                return ResourceManager.GetString("IDS_COUNTOPTIONWITHADJ", resourceCulture);
            }
        }
        public static string IDS_COUNTOPTIONWITHNOADJ {
            get {
                return ResourceManager.GetString("IDS_COUNTOPTIONWITHNOADJ", resourceCulture);
            }
        }
        public static string IDS_COUNTTYPE {
            get {
                return ResourceManager.GetString("IDS_COUNTTYPE", resourceCulture);
            }
        }
        public static string IDS_COUNTWASNOTADJUSTED {
            get {
                return ResourceManager.GetString("IDS_COUNTWASNOTADJUSTED", resourceCulture);
            }
        }
        public static string IDS_CRAFT {
            get {
                return ResourceManager.GetString("IDS_CRAFT", resourceCulture);
            }
        }
        public static string IDS_CRAFTCODE {
            get {
                return ResourceManager.GetString("IDS_CRAFTCODE", resourceCulture);
            }
        }
        public static string IDS_CREATEANEWCALIBRATIONREFERENCEFOR {
            get {
                return ResourceManager.GetString("IDS_CREATEANEWCALIBRATIONREFERENCEFOR", resourceCulture);
            }
        }
        public static string IDS_CREATEANEWREWORKEDBINTO {
            get {
                return ResourceManager.GetString("IDS_CREATEANEWREWORKEDBINTO", resourceCulture);
            }
        }
        public static string IDS_CREATED {
            get {
                return ResourceManager.GetString("IDS_CREATED", resourceCulture);
            }
        }
        public static string IDS_CREATEDATE {
            get {
                return ResourceManager.GetString("IDS_CREATEDATE", resourceCulture);
            }
        }
        public static string IDS_CREATEDBY {
            get {
                return ResourceManager.GetString("IDS_CREATEDBY", resourceCulture);
            }
        }
        public static string IDS_CREATEDBYID {
            get {
                return ResourceManager.GetString("IDS_CREATEDBYID", resourceCulture);
            }
        }
        public static string IDS_CREATENEWBIN {
            get {
                return ResourceManager.GetString("IDS_CREATENEWBIN", resourceCulture);
            }
        }
        public static string IDS_CREATINGBINSFORCRIBS {
            get {
                return ResourceManager.GetString("IDS_CREATINGBINSFORCRIBS", resourceCulture);
            }
        }
        public static string IDS_CREATINGWORKORDERS {
            get {
                return ResourceManager.GetString("IDS_CREATINGWORKORDERS", resourceCulture);
            }
        }
        public static string IDS_CRIB {
            get {
                return ResourceManager.GetString("IDS_CRIB", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADGAUGESAREDUEFORCALIBRATIONTODAY {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADGAUGESAREDUEFORCALIBRATIONTODAY", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADGAUGESAREOVERDUEFORCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADGAUGESAREOVERDUEFORCALIBRATION", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASDBINSSCHEDULEDBUTNOTCOUNTED {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASDBINSSCHEDULEDBUTNOTCOUNTED", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASDBINSSCHEDULEDDBINSOVERDUE {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASDBINSSCHEDULEDDBINSOVERDUE", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASDITEMSCHECKEDOUTDITEMSDUETODAY {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASDITEMSCHECKEDOUTDITEMSDUETODAY", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASDITEMSCHECKEDOUTDITEMSOVERDUE {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASDITEMSCHECKEDOUTDITEMSOVERDUE", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASDTRANSFERSPENDINGDTRANSFERSOVERDUE {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASDTRANSFERSPENDINGDTRANSFERSOVERDUE", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASNOBINSCURRENTLYSCHEDULED {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASNOBINSCURRENTLYSCHEDULED", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASNOITEMSCHECKEDOUT {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASNOITEMSCHECKEDOUT", resourceCulture);
            }
        }
        public static string IDS_CRIBAREADHASNOTRANSFERSPENDING {
            get {
                return ResourceManager.GetString("IDS_CRIBAREADHASNOTRANSFERSPENDING", resourceCulture);
            }
        }
        public static string IDS_CRIBBIN {
            get {
                return ResourceManager.GetString("IDS_CRIBBIN", resourceCulture);
            }
        }
        public static string IDS_CRIBBINFROM {
            get {
                return ResourceManager.GetString("IDS_CRIBBINFROM", resourceCulture);
            }
        }
        public static string IDS_CRIBBINPREFIX {
            get {
                return ResourceManager.GetString("IDS_CRIBBINPREFIX", resourceCulture);
            }
        }
        public static string IDS_CRIBBINPREFIXDOESNTMATCH {
            get {
                return ResourceManager.GetString("IDS_CRIBBINPREFIXDOESNTMATCH", resourceCulture);
            }
        }
        public static string IDS_CRIBBINSNOTAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_CRIBBINSNOTAVAILABLE", resourceCulture);
            }
        }
        public static string IDS_CRIBBINTO {
            get {
                return ResourceManager.GetString("IDS_CRIBBINTO", resourceCulture);
            }
        }
        public static string IDS_CRIBBN {
            get {
                return ResourceManager.GetString("IDS_CRIBBN", resourceCulture);
            }
        }
        public static string IDS_CRIBCHECKOUTTIMELIMIT {
            get {
                return ResourceManager.GetString("IDS_CRIBCHECKOUTTIMELIMIT", resourceCulture);
            }
        }
        public static string IDS_CRIBDASHBIN {
            get {
                return ResourceManager.GetString("IDS_CRIBDASHBIN", resourceCulture);
            }
        }
        public static string IDS_CRIBDGAUGESAREDUEFORCALIBRATIONTODAY {
            get {
                return ResourceManager.GetString("IDS_CRIBDGAUGESAREDUEFORCALIBRATIONTODAY", resourceCulture);
            }
        }
        public static string IDS_CRIBDGAUGESAREOVERDUEFORCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_CRIBDGAUGESAREOVERDUEFORCALIBRATION", resourceCulture);
            }
        }
        public static string IDS_CRIBDHASDBINSSCHEDULEDBUTNOTCOUNTED {
            get {
                return ResourceManager.GetString("IDS_CRIBDHASDBINSSCHEDULEDBUTNOTCOUNTED", resourceCulture);
            }
        }
    }
}
