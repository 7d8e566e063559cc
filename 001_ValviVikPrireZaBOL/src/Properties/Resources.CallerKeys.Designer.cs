namespace ValviVik.PrireZa.BOL.Properties {
    // Captions the callers name that the resources lacked.
    public partial class Resources {

        public static string IDS_APPLICATIONROLE_0_DOESNOTALLOWOPERATION {
            get {
                return ResourceManager.GetString("IDS_APPLICATIONROLE_0_DOESNOTALLOWOPERATION", resourceCulture);
            }
        }

        public static string IDS_ARE {
            get {
                return ResourceManager.GetString("IDS_ARE", resourceCulture);
            }
        }

        public static string IDS_ASSEMBLYCOMPONENT {
            get {
                return ResourceManager.GetString("IDS_ASSEMBLYCOMPONENT", resourceCulture);
            }
        }

        public static string IDS_ASSEMBLYDETAILS {
            get {
                return ResourceManager.GetString("IDS_ASSEMBLYDETAILS", resourceCulture);
            }
        }

        public static string IDS_ASSEMBLYKIT {
            get {
                return ResourceManager.GetString("IDS_ASSEMBLYKIT", resourceCulture);
            }
        }

        public static string IDS_ASSEMBLYREBUILDREPLACESERIALIDS {
            get {
                return ResourceManager.GetString("IDS_ASSEMBLYREBUILDREPLACESERIALIDS", resourceCulture);
            }
        }

        public static string IDS_ATTEMPTTOCALCULATEGAUGEDATESWITHOUTREQUIREDDATA {
            get {
                return ResourceManager.GetString("IDS_ATTEMPTTOCALCULATEGAUGEDATESWITHOUTREQUIREDDATA", resourceCulture);
            }
        }

        public static string IDS_BATCHIMPORTERROR {
            get {
                return ResourceManager.GetString("IDS_BATCHIMPORTERROR", resourceCulture);
            }
        }

        public static string IDS_BIN {
            get {
                return ResourceManager.GetString("IDS_BIN", resourceCulture);
            }
        }

        public static string IDS_BINCANNOTBECHANGEDFORSERIALIDSSTATUSS {
            get {
                return ResourceManager.GetString("IDS_BINCANNOTBECHANGEDFORSERIALIDSSTATUSS", resourceCulture);
            }
        }

        public static string IDS_BINCONTAINSNOITEMSODIS {
            get {
                return ResourceManager.GetString("IDS_BINCONTAINSNOITEMSODIS", resourceCulture);
            }
        }

        public static string IDS_BINCOULDNOTBEFOUNDINDESIGNATEDRETURNCRIBFORS {
            get {
                return ResourceManager.GetString("IDS_BINCOULDNOTBEFOUNDINDESIGNATEDRETURNCRIBFORS", resourceCulture);
            }
        }

        public static string IDS_BINDOESNOTCONTAIN1ORMORE {
            get {
                return ResourceManager.GetString("IDS_BINDOESNOTCONTAIN1ORMORE", resourceCulture);
            }
        }

        public static string IDS_BINDOESNOTCONTAINSUFFICIENT {
            get {
                return ResourceManager.GetString("IDS_BINDOESNOTCONTAINSUFFICIENT", resourceCulture);
            }
        }

        public static string IDS_BINISCRIBITEMCANNOTBEISSUED {
            get {
                return ResourceManager.GetString("IDS_BINISCRIBITEMCANNOTBEISSUED", resourceCulture);
            }
        }

        public static string IDS_BINREQUIREDFORRERETURN {
            get {
                return ResourceManager.GetString("IDS_BINREQUIREDFORRERETURN", resourceCulture);
            }
        }

        public static string IDS_BIN_0_ASSIGNEDTOLOT_1_WILLREASSIGNTOLOT_2_ {
            get {
                return ResourceManager.GetString("IDS_BIN_0_ASSIGNEDTOLOT_1_WILLREASSIGNTOLOT_2_", resourceCulture);
            }
        }

        public static string IDS_BIN_0_CONTAINSLOT_1_ONLYONELOTNUMBERCANBEASSOCIATEDTOABINATTIME {
            get {
                return ResourceManager.GetString("IDS_BIN_0_CONTAINSLOT_1_ONLYONELOTNUMBERCANBEASSOCIATEDTOABINATTIME", resourceCulture);
            }
        }

        public static string IDS_BIN_0_MUSTBEEMPTYTOASSIGNLOTNUMBER {
            get {
                return ResourceManager.GetString("IDS_BIN_0_MUSTBEEMPTYTOASSIGNLOTNUMBER", resourceCulture);
            }
        }

        public static string IDS_EXCEL {
            get {
                return ResourceManager.GetString("IDS_EXCEL", resourceCulture);
            }
        }

        public static string IDS_FILESHASINVALIDBATCHFILEFORMATHEADERINVALID {
            get {
                return ResourceManager.GetString("IDS_FILESHASINVALIDBATCHFILEFORMATHEADERINVALID", resourceCulture);
            }
        }

        public static string IDS_FIX {
            get {
                return ResourceManager.GetString("IDS_FIX", resourceCulture);
            }
        }

        public static string IDS_FROMCRIBBINDOESNTEXIST {
            get {
                return ResourceManager.GetString("IDS_FROMCRIBBINDOESNTEXIST", resourceCulture);
            }
        }

        public static string IDS_FULLTRANSFERSONLY {
            get {
                return ResourceManager.GetString("IDS_FULLTRANSFERSONLY", resourceCulture);
            }
        }

        public static string IDS_GAUGECANNOTBEISSUED {
            get {
                return ResourceManager.GetString("IDS_GAUGECANNOTBEISSUED", resourceCulture);
            }
        }

        public static string IDS_GAUGEDOESNOTHAVEAPREVIOUS {
            get {
                return ResourceManager.GetString("IDS_GAUGEDOESNOTHAVEAPREVIOUS", resourceCulture);
            }
        }

        public static string IDS_GAUGERECORDISMISSINGFORSERIALID_0 {
            get {
                return ResourceManager.GetString("IDS_GAUGERECORDISMISSINGFORSERIALID_0", resourceCulture);
            }
        }

        public static string IDS_GAUGESPREVIOUSLYFAILEDCALIBRATIONANDCANNOTBECHANGEDTOSTATUSS {
            get {
                return ResourceManager.GetString("IDS_GAUGESPREVIOUSLYFAILEDCALIBRATIONANDCANNOTBECHANGEDTOSTATUSS", resourceCulture);
            }
        }

        public static string IDS_HTM {
            get {
                return ResourceManager.GetString("IDS_HTM", resourceCulture);
            }
        }

        public static string IDS_HTM4 {
            get {
                return ResourceManager.GetString("IDS_HTM4", resourceCulture);
            }
        }

        public static string IDS_ORDERTOTALISLESSTHATMIN {
            get {
                return ResourceManager.GetString("IDS_ORDERTOTALISLESSTHATMIN", resourceCulture);
            }
        }

        public static string IDS_OTHERSERIALIDDETAILS {
            get {
                return ResourceManager.GetString("IDS_OTHERSERIALIDDETAILS", resourceCulture);
            }
        }

        public static string IDS_PDF {
            get {
                return ResourceManager.GetString("IDS_PDF", resourceCulture);
            }
        }

        public static string IDS_PENDINGORDERRECORDWITHIDDNOTFOUND {
            get {
                return ResourceManager.GetString("IDS_PENDINGORDERRECORDWITHIDDNOTFOUND", resourceCulture);
            }
        }

        public static string IDS_PLEASECONFIRMTHEOLDPASSWORDIFNECESSARYANDVERIFYTHENEWPASSWORD {
            get {
                return ResourceManager.GetString("IDS_PLEASECONFIRMTHEOLDPASSWORDIFNECESSARYANDVERIFYTHENEWPASSWORD", resourceCulture);
            }
        }

        public static string IDS_POAPPROVED {
            get {
                return ResourceManager.GetString("IDS_POAPPROVED", resourceCulture);
            }
        }

        public static string IDS_POREJECTED {
            get {
                return ResourceManager.GetString("IDS_POREJECTED", resourceCulture);
            }
        }

        public static string IDS_PORETURNS {
            get {
                return ResourceManager.GetString("IDS_PORETURNS", resourceCulture);
            }
        }

        public static string IDS_PREVENTIVEMAINTENANCEISACTIVATED {
            get {
                return ResourceManager.GetString("IDS_PREVENTIVEMAINTENANCEISACTIVATED", resourceCulture);
            }
        }

        public static string IDS_PREVIOUS3DAYS {
            get {
                return ResourceManager.GetString("IDS_PREVIOUS3DAYS", resourceCulture);
            }
        }

        public static string IDS_PRICEFORAJITEMSHASEXPIRED {
            get {
                return ResourceManager.GetString("IDS_PRICEFORAJITEMSHASEXPIRED", resourceCulture);
            }
        }

        public static string IDS_PROCESSINGPENDING {
            get {
                return ResourceManager.GetString("IDS_PROCESSINGPENDING", resourceCulture);
            }
        }

        public static string IDS_PROMISEDON {
            get {
                return ResourceManager.GetString("IDS_PROMISEDON", resourceCulture);
            }
        }

        public static string IDS_PURCHASEORDER {
            get {
                return ResourceManager.GetString("IDS_PURCHASEORDER", resourceCulture);
            }
        }

        public static string IDS_QUANTITYEXCEEDSBINCAPACTIY {
            get {
                return ResourceManager.GetString("IDS_QUANTITYEXCEEDSBINCAPACTIY", resourceCulture);
            }
        }

        public static string IDS_QUANTITYEXCEEDSPURCHASED {
            get {
                return ResourceManager.GetString("IDS_QUANTITYEXCEEDSPURCHASED", resourceCulture);
            }
        }

        public static string IDS_QUANTITYOUTOFRANGE {
            get {
                return ResourceManager.GetString("IDS_QUANTITYOUTOFRANGE", resourceCulture);
            }
        }

        public static string IDS_REWORKORDER {
            get {
                return ResourceManager.GetString("IDS_REWORKORDER", resourceCulture);
            }
        }

        public static string IDS_RTF {
            get {
                return ResourceManager.GetString("IDS_RTF", resourceCulture);
            }
        }

        public static string IDS_SATELLITESTOCKING {
            get {
                return ResourceManager.GetString("IDS_SATELLITESTOCKING", resourceCulture);
            }
        }

        public static string IDS_SELECTEDQUANTITYEXCEEDSNEEDEDQUANTITYBY {
            get {
                return ResourceManager.GetString("IDS_SELECTEDQUANTITYEXCEEDSNEEDEDQUANTITYBY", resourceCulture);
            }
        }

        public static string IDS_SERIALIDEXPIREDON {
            get {
                return ResourceManager.GetString("IDS_SERIALIDEXPIREDON", resourceCulture);
            }
        }

        public static string IDS_SERIALIDISINTRANSFER {
            get {
                return ResourceManager.GetString("IDS_SERIALIDISINTRANSFER", resourceCulture);
            }
        }

        public static string IDS_SERIALIDISINTRANSFER2 {
            get {
                return ResourceManager.GetString("IDS_SERIALIDISINTRANSFER2", resourceCulture);
            }
        }

        public static string IDS_SERIALIDNOTFOUNDFORALTERNATESCANCODE_0 {
            get {
                return ResourceManager.GetString("IDS_SERIALIDNOTFOUNDFORALTERNATESCANCODE_0", resourceCulture);
            }
        }

        public static string IDS_SERIALIDREQUIREDFORITEM_0 {
            get {
                return ResourceManager.GetString("IDS_SERIALIDREQUIREDFORITEM_0", resourceCulture);
            }
        }

        public static string IDS_SERIALIDREQUIREDFORSERIALIZEDITEMS {
            get {
                return ResourceManager.GetString("IDS_SERIALIDREQUIREDFORSERIALIZEDITEMS", resourceCulture);
            }
        }

        public static string IDS_SERIALIDSCANNOTBECHANGEDTOSTATUSS {
            get {
                return ResourceManager.GetString("IDS_SERIALIDSCANNOTBECHANGEDTOSTATUSS", resourceCulture);
            }
        }

        public static string IDS_SERIALIDSDOESNOTHAVEABINASSIGNMENT {
            get {
                return ResourceManager.GetString("IDS_SERIALIDSDOESNOTHAVEABINASSIGNMENT", resourceCulture);
            }
        }

        public static string IDS_SERIALIDSISCURRENTLYCHECKEDOUTTOSSSSSSS {
            get {
                return ResourceManager.GetString("IDS_SERIALIDSISCURRENTLYCHECKEDOUTTOSSSSSSS", resourceCulture);
            }
        }

        public static string IDS_SERIALIDSSONS {
            get {
                return ResourceManager.GetString("IDS_SERIALIDSSONS", resourceCulture);
            }
        }

        public static string IDS_SERIALID_0_CURRENTLYCHECKEDOUTTOEMPLOYEE_1_ANDWILLBEREISSUEDTOEMPLOYEE_2 {
            get {
                return ResourceManager.GetString("IDS_SERIALID_0_CURRENTLYCHECKEDOUTTOEMPLOYEE_1_ANDWILLBEREISSUEDTOEMPLOYEE_2", resourceCulture);
            }
        }
    }
}
