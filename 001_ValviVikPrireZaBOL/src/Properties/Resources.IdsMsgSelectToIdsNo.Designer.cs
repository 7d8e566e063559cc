namespace ValviVik.PrireZa.BOL.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to You must select a bin before making a reservation..
        /// </summary>
        public static string IDS_MSG_SELECTBINFORRESERVATION {
            get {
                return ResourceManager.GetString("IDS_MSG_SELECTBINFORRESERVATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must enter either an Activity or an EmployeeID..
        /// </summary>
        public static string IDS_MSG_SELECTEMPLOYEEID {
            get {
                return ResourceManager.GetString("IDS_MSG_SELECTEMPLOYEEID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more serialized items in the origination storeroom are not eligible for transfer..
        /// </summary>
        public static string IDS_MSG_SERIALIDNOTELIGIBLEFORTRANSFER {
            get {
                return ResourceManager.GetString("IDS_MSG_SERIALIDNOTELIGIBLEFORTRANSFER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial ID returned and transferred to home cribBIN.
        /// </summary>
        public static string IDS_MSG_SERIALIDRETURNEDANDTFRTOHOMECRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_SERIALIDRETURNEDANDTFRTOHOMECRIB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial ID returned to CribBIN.
        /// </summary>
        public static string IDS_MSG_SERIALIDRETURNEDTOCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_MSG_SERIALIDRETURNEDTOCRIBBIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial ID Tracked and transferred to home cribBIN.
        /// </summary>
        public static string IDS_MSG_SERIALIDTRACKANDTFRTOHOMECRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_SERIALIDTRACKANDTFRTOHOMECRIB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more serialized items will be transferred..
        /// </summary>
        public static string IDS_MSG_SERIALIDWILLBETRANSFERRED {
            get {
                return ResourceManager.GetString("IDS_MSG_SERIALIDWILLBETRANSFERRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more serialized items cannot be merged because duplicates already exist..
        /// </summary>
        public static string IDS_MSG_SERIALIZEDITEMCANNOTBEMERGED {
            get {
                return ResourceManager.GetString("IDS_MSG_SERIALIZEDITEMCANNOTBEMERGED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session State Not Available, Try Again..
        /// </summary>
        public static string IDS_MSG_SESSIONSTATENOTAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_MSG_SESSIONSTATENOTAVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kit Gauge Needs Calibrating.
        /// </summary>
        public static string IDS_MSG_SHORT_KITGAUGENEEDSCALIBRATING {
            get {
                return ResourceManager.GetString("IDS_MSG_SHORT_KITGAUGENEEDSCALIBRATING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.  Similar entry found for the original request.  Continue?.
        /// </summary>
        public static string IDS_MSG_SIMILARISSUEWARNING {
            get {
                return ResourceManager.GetString("IDS_MSG_SIMILARISSUEWARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Professional SQL Server 2000 or later required..
        /// </summary>
        public static string IDS_MSG_SQL2000ORLATERREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_SQL2000ORLATERREQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The quantity being returned to a consignment CribBIN is more than the minimum consignment quantity, no kanban can be issued..
        /// </summary>
        public static string IDS_MSG_STOPISSUEFORCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_MSG_STOPISSUEFORCRIBBIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supplier items may only be created for an item..
        /// </summary>
        public static string IDS_MSG_SUPPLIERITEMREQUIREDWHENNOITEM {
            get {
                return ResourceManager.GetString("IDS_MSG_SUPPLIERITEMREQUIREDWHENNOITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is a system record and cannot be modified
        ////CRM_SYSREC_0.
        /// </summary>
        public static string IDS_MSG_SYSTEMRECORD {
            get {
                return ResourceManager.GetString("IDS_MSG_SYSTEMRECORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The table {0} has one or more fields with invalid data types.
        /// </summary>
        public static string IDS_MSG_TABLESFIELDSHASINVALIDDATAN {
            get {
                return ResourceManager.GetString("IDS_MSG_TABLESFIELDSHASINVALIDDATAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The table {0} has a field with an invalid data type {1} (expected {2}).
        /// </summary>
        public static string IDS_MSG_TABLESFIELDSHASINVALIDDATAS {
            get {
                return ResourceManager.GetString("IDS_MSG_TABLESFIELDSHASINVALIDDATAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table {0} has one or more key fields with invalid data types.
        /// </summary>
        public static string IDS_MSG_TABLESKEYSFIELDSHASINVALIDDATAN {
            get {
                return ResourceManager.GetString("IDS_MSG_TABLESKEYSFIELDSHASINVALIDDATAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table {0} has a key field with an invalid data type {1} (expected {2}).
        /// </summary>
        public static string IDS_MSG_TABLESKEYSFIELDSHASINVALIDDATAS {
            get {
                return ResourceManager.GetString("IDS_MSG_TABLESKEYSFIELDSHASINVALIDDATAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Already On WODEF - WO:{0} Task:{1}.
        /// </summary>
        public static string IDS_MSG_TASKALREADYONWODEF {
            get {
                return ResourceManager.GetString("IDS_MSG_TASKALREADYONWODEF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer Complete. Transfer bin created for serial item - {0}.
        /// </summary>
        public static string IDS_MSG_TFRSIDCOMPLETE {
            get {
                return ResourceManager.GetString("IDS_MSG_TFRSIDCOMPLETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Transfer in Progress, Serialized item being tracked during transfer- {0}.
        /// </summary>
        public static string IDS_MSG_TFRSIDTRACK {
            get {
                return ResourceManager.GetString("IDS_MSG_TFRSIDTRACK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track CribBIN Options.
        /// </summary>
        public static string IDS_MSG_TRACKCRIBOPTIONS {
            get {
                return ResourceManager.GetString("IDS_MSG_TRACKCRIBOPTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track CribBIN cannot be the same as the destination CribBIN. A transfer to the destination cannot be started when the source and destinations are the same..
        /// </summary>
        public static string IDS_MSG_TRACKCRIBSAMEASSOURCE {
            get {
                return ResourceManager.GetString("IDS_MSG_TRACKCRIBSAMEASSOURCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CribBIN being tracked is the same as the source CribBIN, cannot transfer to bin..
        /// </summary>
        public static string IDS_MSG_TRACKCRIBSAMEASSOURCEINTRANSIT {
            get {
                return ResourceManager.GetString("IDS_MSG_TRACKCRIBSAMEASSOURCEINTRANSIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is insufficient quantity in the tracking CribBIN to start the transferring process. Requested quantity cannot be more than the tracking quantity..
        /// </summary>
        public static string IDS_MSG_TRACKINGBININSUFFICIENTQUANTITY {
            get {
                return ResourceManager.GetString("IDS_MSG_TRACKINGBININSUFFICIENTQUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ITEMCheck-out LPN:{0} is tracked and not in CribBIN, check to see if it is being tracked under Track CribBins.
        /// </summary>
        public static string IDS_MSG_TRACKINGBINMISSINGSERIALID {
            get {
                return ResourceManager.GetString("IDS_MSG_TRACKINGBINMISSINGSERIALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The average transaction duration for the last 50 transaction is more then 600 seconds.  {0} .
        /// </summary>
        public static string IDS_MSG_TRANSACTIONDURATIONEXCEEDED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSACTIONDURATIONEXCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restricted limit exceeded for crib {0} use.  {1} .
        /// </summary>
        public static string IDS_MSG_TRANSCOUNTLIMITERROR {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSCOUNTLIMITERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There have been {0} transactions in the past 1 hour (transaction count limit is set to {1}).  {2} .
        /// </summary>
        public static string IDS_MSG_TRANSCOUNTLIMITWARN {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSCOUNTLIMITWARN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer bin Serialid {0} does not match serial {1}.
        /// </summary>
        public static string IDS_MSG_TRANSFERBINMISMATCHSERIALID {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERBINMISMATCHSERIALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer Complete.
        /// </summary>
        public static string IDS_MSG_TRANSFERCOMPLETED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERCOMPLETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer not complete.  Materials were issued at destination CribBIN instead of current CribBIN..
        /// </summary>
        public static string IDS_MSG_TRANSFERCOMPLETENOTCURRENTCRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERCOMPLETENOTCURRENTCRIB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer Deleted.
        /// </summary>
        public static string IDS_MSG_TRANSFERDELETED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERDELETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer quantity could not be updated since destination CribBIN has been changed.  Please refresh and try again..
        /// </summary>
        public static string IDS_MSG_TRANSFERDESTINATIONCRIBISDIFFERENT {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERDESTINATIONCRIBISDIFFERENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer not complete.  Materials were returned at destination CribBIN instead of current CribBIN..
        /// </summary>
        public static string IDS_MSG_TRANSFERINITNOTCURRENTCRIB {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERINITNOTCURRENTCRIB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer in Progress.
        /// </summary>
        public static string IDS_MSG_TRANSFERINPROGRESS {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERINPROGRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot initiate this transfer as it has an active TrackBIN: {0}..
        /// </summary>
        public static string IDS_MSG_TRANSFERINPROGRESSWITHTRACKINGBIN {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERINPROGRESSWITHTRACKINGBIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer processing cancelled.
        /// </summary>
        public static string IDS_MSG_TRANSFERPROCESSINGCANCELLED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERPROCESSINGCANCELLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer Scheduled.
        /// </summary>
        public static string IDS_MSG_TRANSFERSCHEDULED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERSCHEDULED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Id number cannot be modified during transfer..
        /// </summary>
        public static string IDS_MSG_TRANSFERSERIALIDCANNOTBECHANGED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERSERIALIDCANNOTBECHANGED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer quantity could not be updated since source CribBIN has been changed.  Please refresh and try again..
        /// </summary>
        public static string IDS_MSG_TRANSFERSOURCECRIBISDIFFERENT {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERSOURCECRIBISDIFFERENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer Status Not Valid For This Action..
        /// </summary>
        public static string IDS_MSG_TRANSFERSTATUSNOTVALIDFORACTION {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSFERSTATUSNOTVALIDFORACTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfers are not allowed for item that have lot tracking..
        /// </summary>
        public static string IDS_MSG_TRANSLOTNOTSUPPORTED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSLOTNOTSUPPORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation requires process authority to the chosen process location..
        /// </summary>
        public static string IDS_MSG_TRANSPERMISSIONREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRANSPERMISSIONREQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The trial period has expired.
        /// </summary>
        public static string IDS_MSG_TRIALEXPIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_TRIALEXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trial mode has been reset successfully, Reset the PrireZa service to continue..
        /// </summary>
        public static string IDS_MSG_TRIALRESET {
            get {
                return ResourceManager.GetString("IDS_MSG_TRIALRESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to generate the next key. {0}.
        /// </summary>
        public static string IDS_MSG_UNABLETOGENERATENEXTKEY {
            get {
                return ResourceManager.GetString("IDS_MSG_UNABLETOGENERATENEXTKEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to create a PrireZa CM object for session.
        /// </summary>
        public static string IDS_MSG_UNABLETOOBTAINSESSIONKEY {
            get {
                return ResourceManager.GetString("IDS_MSG_UNABLETOOBTAINSESSIONKEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string IDS_MSG_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_MSG_UNKNOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown Option Name - {0}.
        /// </summary>
        public static string IDS_MSG_UNKNOWNOPTIONNAME0 {
            get {
                return ResourceManager.GetString("IDS_MSG_UNKNOWNOPTIONNAME0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown Value.
        /// </summary>
        public static string IDS_MSG_UNKNOWNVALUE {
            get {
                return ResourceManager.GetString("IDS_MSG_UNKNOWNVALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unrecognized functional mode: {0}.
        /// </summary>
        public static string IDS_MSG_UNRECOGNIZEDMODE {
            get {
                return ResourceManager.GetString("IDS_MSG_UNRECOGNIZEDMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update PO Price = .
        /// </summary>
        public static string IDS_MSG_UPDATEPOPRICE {
            get {
                return ResourceManager.GetString("IDS_MSG_UPDATEPOPRICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use item for this PO..
        /// </summary>
        public static string IDS_MSG_USEITEMFORTHISPO {
            get {
                return ResourceManager.GetString("IDS_MSG_USEITEMFORTHISPO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator confirmation of this transfer is required..
        /// </summary>
        public static string IDS_MSG_USERCONFIRMATIONREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MSG_USERCONFIRMATIONREQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value is not within valid range (0-{0}).
        /// </summary>
        public static string IDS_MSG_VALUEOUTOFRANGE {
            get {
                return ResourceManager.GetString("IDS_MSG_VALUEOUTOFRANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value is not within valid range ({0}-{1}).
        /// </summary>
        public static string IDS_MSG_VALUEOUTOFRANGEF {
            get {
                return ResourceManager.GetString("IDS_MSG_VALUEOUTOFRANGEF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value is not larger than the minimum issue quantity ({0}) &lt; {1}.
        /// </summary>
        public static string IDS_MSG_VALUETOSMALL {
            get {
                return ResourceManager.GetString("IDS_MSG_VALUETOSMALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verifying if BIN has enough quantity based on the required quantity. Please wait..
        /// </summary>
        public static string IDS_MSG_VERIFYBINCOUNT {
            get {
                return ResourceManager.GetString("IDS_MSG_VERIFYBINCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.  Cancelling extend item access codes will disable the use of extended items.  Continue anyway?.
        /// </summary>
        public static string IDS_MSG_WARNCANCELEXTENDITEMSACCESSCODES {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNCANCELEXTENDITEMSACCESSCODES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changing of class code will not result in conversion to another format. Please consult the field legends for details..
        /// </summary>
        public static string IDS_MSG_WARNCLASSCHANGE {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNCLASSCHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code 39 has an ambiguous starting character build into the standard which restricts data from containing the asterisk anywhere in the data range. To avoid issues of data confusion or data loss, use barcodes other than code 39 for all your encoding needs..
        /// </summary>
        public static string IDS_MSG_WARNCODE39 {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNCODE39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.  Disabling crib groups for this site will disable this functionality for ALL cribs.  Continue anyway?.
        /// </summary>
        public static string IDS_MSG_WARNDISABLECRIBGROUPS {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNDISABLECRIBGROUPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.  First in / first out settings will be ignored.  Continue anyway?.
        /// </summary>
        public static string IDS_MSG_WARNDISABLEFIFO {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNDISABLEFIFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.  Enabling extended item access codes does not imply they will be used.  The operator will be prompted.  Continue anyway?.
        /// </summary>
        public static string IDS_MSG_WARNEXTENDITEMSACCESSCODES {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNEXTENDITEMSACCESSCODES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The primary license is not currently activated.  This process will require a cold start of the service to finish activating..
        /// </summary>
        public static string IDS_MSG_WARNPRIMARYLICENSE {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNPRIMARYLICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more of your bins may contain characters (CRLF) that are not allowed to be imported via barcodes . Please consult the field legends for details..
        /// </summary>
        public static string IDS_MSG_WARNRESTRICTEDCHARS {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNRESTRICTEDCHARS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: This database is associated natively with a different site profile.  Continue anyway?.
        /// </summary>
        public static string IDS_MSG_WARNSITEPROFILEMISMATCH {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNSITEPROFILEMISMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Sign Master version is older than version 5.50.0.0 which may have compatibility issues with this version of the Sign Manager..
        /// </summary>
        public static string IDS_MSG_WARNUPGRADESIGNMASTER {
            get {
                return ResourceManager.GetString("IDS_MSG_WARNUPGRADESIGNMASTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WO has open labor records.  Labor records will not be closed upon completion..
        /// </summary>
        public static string IDS_MSG_WOHASOPENLABORRECORDS {
            get {
                return ResourceManager.GetString("IDS_MSG_WOHASOPENLABORRECORDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to issue material for a work order with a status of .
        /// </summary>
        public static string IDS_MSG_WOISSUENOTALLOWEDFORSTATUS {
            get {
                return ResourceManager.GetString("IDS_MSG_WOISSUENOTALLOWEDFORSTATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Order # is Required for Issue, It is a Required Option Value - W015.
        /// </summary>
        public static string IDS_MSG_WOREQUIREDFORISSUE {
            get {
                return ResourceManager.GetString("IDS_MSG_WOREQUIREDFORISSUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;.xls&quot;.
        /// </summary>
        public static string IDS_MSXLS {
            get {
                return ResourceManager.GetString("IDS_MSXLS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MTD:.
        /// </summary>
        public static string IDS_MTD {
            get {
                return ResourceManager.GetString("IDS_MTD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At least one atom has a quantity value that has been changed since the count.
        /// </summary>
        public static string IDS_MULTI_OPTIONSQTYCHANGEDSINCECOUNT {
            get {
                return ResourceManager.GetString("IDS_MULTI_OPTIONSQTYCHANGEDSINCECOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple RFID record exist for Tag Number 'TAGNO'.
        /// </summary>
        public static string IDS_MULTIPLERFIDRECORDEXISTFORTAGNUMBER_0 {
            get {
                return ResourceManager.GetString("IDS_MULTIPLERFIDRECORDEXISTFORTAGNUMBER_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multi Options+.
        /// </summary>
        public static string IDS_MULTIPLUS {
            get {
                return ResourceManager.GetString("IDS_MULTIPLUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NOTE:.  The PINS MUST be CENTER to print correctly.
        /// </summary>
        public static string IDS_MUSTCENTERPINS {
            get {
                return ResourceManager.GetString("IDS_MUSTCENTERPINS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must stop and restart the PrireZa Server for this change to take Effect.
        /// </summary>
        public static string IDS_MUSTRESETSYSTEM {
            get {
                return ResourceManager.GetString("IDS_MUSTRESETSYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee ID.
        /// </summary>
        public static string IDS_MVEMPLOYEE {
            get {
                return ResourceManager.GetString("IDS_MVEMPLOYEE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History Pool Size.
        /// </summary>
        public static string IDS_MVHISTORYSIZE {
            get {
                return ResourceManager.GetString("IDS_MVHISTORYSIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host URL.
        /// </summary>
        public static string IDS_MVHOST {
            get {
                return ResourceManager.GetString("IDS_MVHOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location URL Mask.
        /// </summary>
        public static string IDS_MVLOCATIONURLMASK {
            get {
                return ResourceManager.GetString("IDS_MVLOCATIONURLMASK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Map Refresh Rate.
        /// </summary>
        public static string IDS_MVMAPREFRESHRATE {
            get {
                return ResourceManager.GetString("IDS_MVMAPREFRESHRATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MobileView Options.
        /// </summary>
        public static string IDS_MVOPTIONS {
            get {
                return ResourceManager.GetString("IDS_MVOPTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string IDS_MVPASSWORD {
            get {
                return ResourceManager.GetString("IDS_MVPASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string IDS_MVPORT {
            get {
                return ResourceManager.GetString("IDS_MVPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requires License.
        /// </summary>
        public static string IDS_MVREQUIRESLICENSE {
            get {
                return ResourceManager.GetString("IDS_MVREQUIRESLICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User ID.
        /// </summary>
        public static string IDS_MVUSER {
            get {
                return ResourceManager.GetString("IDS_MVUSER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Secure Connection.
        /// </summary>
        public static string IDS_MVUSESECURECONN {
            get {
                return ResourceManager.GetString("IDS_MVUSESECURECONN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        public static string IDS_NA {
            get {
                return ResourceManager.GetString("IDS_NA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string IDS_NAME {
            get {
                return ResourceManager.GetString("IDS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to named.
        /// </summary>
        public static string IDS_NAMED {
            get {
                return ResourceManager.GetString("IDS_NAMED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [LAST NAME], [FIRST NAME] [MIDDLE].
        /// </summary>
        public static string IDS_NAMELASTFIRST {
            get {
                return ResourceManager.GetString("IDS_NAMELASTFIRST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Status Is .
        /// </summary>
        public static string IDS_NCURRENTSTATUSISS {
            get {
                return ResourceManager.GetString("IDS_NCURRENTSTATUSISS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to needs.
        /// </summary>
        public static string IDS_NEED {
            get {
                return ResourceManager.GetString("IDS_NEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more cribs do not have the access you need to sign on to the crib..
        /// </summary>
        public static string IDS_NEEDCRIBACCESSTOSIGNON {
            get {
                return ResourceManager.GetString("IDS_NEEDCRIBACCESSTOSIGNON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requested quantity for '{1}' is more than the quantity currently available in the bin(s) you selected. This operation is allowed as long as it does not create a backorder..
        /// </summary>
        public static string IDS_NEEDEDQUANTITYEXCEEDSSELECTEDQUANTITYBY {
            get {
                return ResourceManager.GetString("IDS_NEEDEDQUANTITYEXCEEDSSELECTEDQUANTITYBY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Negative values not allowed in this option.
        /// </summary>
        public static string IDS_NEGATIVENOTALLOWED {
            get {
                return ResourceManager.GetString("IDS_NEGATIVENOTALLOWED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network error and data transfer error in the lift network..
        /// </summary>
        public static string IDS_NETWORKERRORDATATRANSFERERRORINLIFTNETWORK {
            get {
                return ResourceManager.GetString("IDS_NETWORKERRORDATATRANSFERERRORINLIFTNETWORK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New CribBin.
        /// </summary>
        public static string IDS_NEWCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_NEWCRIBBIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Item {0} Created.
        /// </summary>
        public static string IDS_NEWITEMPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_NEWITEMPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New PIN.
        /// </summary>
        public static string IDS_NEWPIN {
            get {
                return ResourceManager.GetString("IDS_NEWPIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New PIN..
        /// </summary>
        public static string IDS_NEWPINCAPS {
            get {
                return ResourceManager.GetString("IDS_NEWPINCAPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Serial ID Created.
        /// </summary>
        public static string IDS_NEWSERIALID {
            get {
                return ResourceManager.GetString("IDS_NEWSERIALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New WebKit Site Profile Created.
        /// </summary>
        public static string IDS_NEWSITEPROFILEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_NEWSITEPROFILEPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Stock Type.
        /// </summary>
        public static string IDS_NEWSTOCK {
            get {
                return ResourceManager.GetString("IDS_NEWSTOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New PM Task {0} Created.
        /// </summary>
        public static string IDS_NEWTASKPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_NEWTASKPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Tray.
        /// </summary>
        public static string IDS_NEWTRAY {
            get {
                return ResourceManager.GetString("IDS_NEWTRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Work Order {0} Created.
        /// </summary>
        public static string IDS_NEWWORKORDERPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_NEWWORKORDERPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New PM Schedule Created.
        /// </summary>
        public static string IDS_NEWWORKORDERSCHEDULEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_NEWWORKORDERSCHEDULEPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Work Order Template Created.
        /// </summary>
        public static string IDS_NEWWORKORDERTEMPLATEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_NEWWORKORDERTEMPLATEPROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Year&apos;s Day.
        /// </summary>
        public static string IDS_NEWYEARSDAY {
            get {
                return ResourceManager.GetString("IDS_NEWYEARSDAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Calibration.
        /// </summary>
        public static string IDS_NEXTCALIB {
            get {
                return ResourceManager.GetString("IDS_NEXTCALIB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Date is &lt; Last Run Date.
        /// </summary>
        public static string IDS_NEXTDATE {
            get {
                return ResourceManager.GetString("IDS_NEXTDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Run.
        /// </summary>
        public static string IDS_NEXTRUN {
            get {
                return ResourceManager.GetString("IDS_NEXTRUN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next WO Date.
        /// </summary>
        public static string IDS_NEXTWODATE {
            get {
                return ResourceManager.GetString("IDS_NEXTWODATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last counted .
        /// </summary>
        public static string IDS_NLASTCOUNTEDS {
            get {
                return ResourceManager.GetString("IDS_NLASTCOUNTEDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string IDS_NO {
            get {
                return ResourceManager.GetString("IDS_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0 relationships exist for item 1.
        /// </summary>
        public static string IDS_NO_0_RELANTIONSHIPSEXISTFORITEM_1 {
            get {
                return ResourceManager.GetString("IDS_NO_0_RELANTIONSHIPSEXISTFORITEM_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No available stock from Bin for Item.
        /// </summary>
        public static string IDS_NOAVAILABLESTOCKFROMBINFORITEM {
            get {
                return ResourceManager.GetString("IDS_NOAVAILABLESTOCKFROMBINFORITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bins were found for this when attempting to reserve material..
        /// </summary>
        public static string IDS_NOBINFOUNDFORITEMCANNOTRESERVE {
            get {
                return ResourceManager.GetString("IDS_NOBINFOUNDFORITEMCANNOTRESERVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bins were found for the item(s).
        /// </summary>
        public static string IDS_NOBINFOUNDFORITEMS {
            get {
                return ResourceManager.GetString("IDS_NOBINFOUNDFORITEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no bins found for this kit’s subcomponents, cannot perform disassembly..
        /// </summary>
        public static string IDS_NOBINFOUNDFORTHISKIT {
            get {
                return ResourceManager.GetString("IDS_NOBINFOUNDFORTHISKIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bins found for items, cannot perform disassembly..
        /// </summary>
        public static string IDS_NOBINFOUNDINCRIBDFORITEMSDISASSEMBLYABORTED {
            get {
                return ResourceManager.GetString("IDS_NOBINFOUNDINCRIBDFORITEMSDISASSEMBLYABORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bins are available to contain this item.
        /// </summary>
        public static string IDS_NOBINSAVAILABLETOCONTAIN {
            get {
                return ResourceManager.GetString("IDS_NOBINSAVAILABLETOCONTAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bins are available to contain this item..
        /// </summary>
        public static string IDS_NOBINSAVAILABLETOCONTAINITEM {
            get {
                return ResourceManager.GetString("IDS_NOBINSAVAILABLETOCONTAINITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Bins contain the item.
        /// </summary>
        public static string IDS_NOBINSCONTAININGITEMSFOR {
            get {
                return ResourceManager.GetString("IDS_NOBINSCONTAININGITEMSFOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bins were selected for the {1} rework item..
        /// </summary>
        public static string IDS_NOBINSELECTEDFORMTHEREWORKITEMS {
            get {
                return ResourceManager.GetString("IDS_NOBINSELECTEDFORMTHEREWORKITEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No blanket PO to merge with.
        /// </summary>
        public static string IDS_NOBLANKETPOTOMERGEWITH {
            get {
                return ResourceManager.GetString("IDS_NOBLANKETPOTOMERGEWITH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Box.
        /// </summary>
        public static string IDS_NOBOX {
            get {
                return ResourceManager.GetString("IDS_NOBOX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bin found using one or more checkouts Serial Ids.  Please try again..
        /// </summary>
        public static string IDS_NOCHECKOUTSMATCHDATA {
            get {
                return ResourceManager.GetString("IDS_NOCHECKOUTSMATCHDATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bin found using one or more checkouts Serial Ids.  Cannot transfer to home crib..
        /// </summary>
        public static string IDS_NOCHECKOUTSMATCHDATAFORHOMECRIB {
            get {
                return ResourceManager.GetString("IDS_NOCHECKOUTSMATCHDATAFORHOMECRIB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Crib Area gauges are currently due for calibration.
        /// </summary>
        public static string IDS_NOCRIBAREAGAUGESARECURRENTLYDUEFORCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_NOCRIBAREAGAUGESARECURRENTLYDUEFORCALIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No CribBIN.
        /// </summary>
        public static string IDS_NOCRIBBIN {
            get {
                return ResourceManager.GetString("IDS_NOCRIBBIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No gauges are currently due for calibration.
        /// </summary>
        public static string IDS_NOCRIBGAUGESARECURRENTLYDUEFORCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_NOCRIBGAUGESARECURRENTLYDUEFORCALIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Employees are assigned to work orders.
        /// </summary>
        public static string IDS_NOEMPLOYEESAREASSIGNEDTOWORKORDERS {
            get {
                return ResourceManager.GetString("IDS_NOEMPLOYEESAREASSIGNEDTOWORKORDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No epc provided.
        /// </summary>
        public static string IDS_NOEPCPROVIDED {
            get {
                return ResourceManager.GetString("IDS_NOEPCPROVIDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No excess.
        /// </summary>
        public static string IDS_NOEXCESS {
            get {
                return ResourceManager.GetString("IDS_NOEXCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files exist to Move.
        /// </summary>
        public static string IDS_NOFILESEXISTTOMOVE {
            get {
                return ResourceManager.GetString("IDS_NOFILESEXISTTOMOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files exist to Process.
        /// </summary>
        public static string IDS_NOFILESEXISTTOPROCESS {
            get {
                return ResourceManager.GetString("IDS_NOFILESEXISTTOPROCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The command device does not have a format value assigned, unable to execute command without the proper format.  Please try again..
        /// </summary>
        public static string IDS_NOFORMAT {
            get {
                return ResourceManager.GetString("IDS_NOFORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No gauges are currently due for calibration.
        /// </summary>
        public static string IDS_NOGAUGESARECURRENTLYDUEFORCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_NOGAUGESARECURRENTLYDUEFORCALIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No home crib gout to Issue..
        /// </summary>
        public static string IDS_NOHOMECRIBGOTOISSUE {
            get {
                return ResourceManager.GetString("IDS_NOHOMECRIBGOTOISSUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No information encoded on tag.
        /// </summary>
        public static string IDS_NOINFORMATIONENCODEDONTAG {
            get {
                return ResourceManager.GetString("IDS_NOINFORMATIONENCODEDONTAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Item.
        /// </summary>
        public static string IDS_NOITEM {
            get {
                return ResourceManager.GetString("IDS_NOITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No item selected.
        /// </summary>
        public static string IDS_NOITEMSELECTED {
            get {
                return ResourceManager.GetString("IDS_NOITEMSELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No items selected.
        /// </summary>
        public static string IDS_NOITEMSSELECTED {
            get {
                return ResourceManager.GetString("IDS_NOITEMSSELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No local item(s) involved in transfer.  Unable to complete transfer..
        /// </summary>
        public static string IDS_NOLOCALITEMFORSITETRANSFER {
            get {
                return ResourceManager.GetString("IDS_NOLOCALITEMFORSITETRANSFER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No more text found in the tree.
        /// </summary>
        public static string IDS_NOMORETEXTFOUNDINTREE {
            get {
                return ResourceManager.GetString("IDS_NOMORETEXTFOUNDINTREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nonconsignment Items.
        /// </summary>
        public static string IDS_NONCONSIGNMENTITEMS {
            get {
                return ResourceManager.GetString("IDS_NONCONSIGNMENTITEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string IDS_NONE {
            get {
                return ResourceManager.GetString("IDS_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NO NEW HOLIDAYS FOUND IN YEAR.
        /// </summary>
        public static string IDS_NONEWHOLIDAYS {
            get {
                return ResourceManager.GetString("IDS_NONEWHOLIDAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You do not have privileges for the primary crib associated with this option space ID. You won&apos;t be able to save changes submitted from this page.
        /// </summary>
        public static string IDS_NONPRIMARYCRIBPRIVILEGES {
            get {
                return ResourceManager.GetString("IDS_NONPRIMARYCRIBPRIVILEGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No one-time items.
        /// </summary>
        public static string IDS_NOONETIMEITEMS {
            get {
                return ResourceManager.GetString("IDS_NOONETIMEITEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Part number encoded on tag.
        /// </summary>
        public static string IDS_NOPARTNUMBERENCODEDONTAG {
            get {
                return ResourceManager.GetString("IDS_NOPARTNUMBERENCODEDONTAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Period.
        /// </summary>
        public static string IDS_NOPERIOD {
            get {
                return ResourceManager.GetString("IDS_NOPERIOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no purchase orders available for merge.
        /// </summary>
        public static string IDS_NOPOSEXISTFORTHISSUPPLIER {
            get {
                return ResourceManager.GetString("IDS_NOPOSEXISTFORTHISSUPPLIER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Product in CribBIN.
        /// </summary>
        public static string IDS_NOPRODUCTAVAILABLEATLOCATION {
            get {
                return ResourceManager.GetString("IDS_NOPRODUCTAVAILABLEATLOCATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no purchase orders available to assign the receipts to.
        /// </summary>
        public static string IDS_NOPURCHASEORDER {
            get {
                return ResourceManager.GetString("IDS_NOPURCHASEORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your login must have USER ADMINISTRATION privileges to use these features..
        /// </summary>
        public static string IDS_NORECORDADMINISTRATION {
            get {
                return ResourceManager.GetString("IDS_NORECORDADMINISTRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No relationships exist for item 0.
        /// </summary>
        public static string IDS_NORELATIONSHIPSEXISTFORITEM_0 {
            get {
                return ResourceManager.GetString("IDS_NORELATIONSHIPSEXISTFORITEM_0", resourceCulture);
            }
        }
    }
}
