namespace ValviVik.PrireZa.BOL.Properties {
    using System;
    
    
    public partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to Enable MWS barcode support.
        /// </summary>
        public static string IDS_OPTIONS_ENABLERFIDBARCODESUPPORT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLERFIDBARCODESUPPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string IDS_OPTIONS_ENABLERFIDLASTSEEN_ALL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLERFIDLASTSEEN_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        public static string IDS_OPTIONS_ENABLERFIDLASTSEEN_DISABLED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLERFIDLASTSEEN_DISABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serialized Only.
        /// </summary>
        public static string IDS_OPTIONS_ENABLERFIDLASTSEEN_SERIALIZED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLERFIDLASTSEEN_SERIALIZED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable logging of MWS last seens from the network.
        /// </summary>
        public static string IDS_OPTIONS_ENABLERFIDLASTSEENNETWORK {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLERFIDLASTSEENNETWORK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable serialized ID reissuing.
        /// </summary>
        public static string IDS_OPTIONS_ENABLESERIALIDREISSUE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLESERIALIDREISSUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable site filtering (CribFilter requires this option to be enabled for connected databases).
        /// </summary>
        public static string IDS_OPTIONS_ENABLESITEFILTERS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLESITEFILTERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable software automatic updater.
        /// </summary>
        public static string IDS_OPTIONS_ENABLESOFTWAREAUTOUPDATER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLESOFTWAREAUTOUPDATER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Unicode keyboard message sending.
        /// </summary>
        public static string IDS_OPTIONS_ENABLEUNICODEKEYBOARDMESSAGESUPPORT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLEUNICODEKEYBOARDMESSAGESUPPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Warehousing.
        /// </summary>
        public static string IDS_OPTIONS_ENABLEWH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENABLEWH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enforce security compatibility.
        /// </summary>
        public static string IDS_OPTIONS_ENFORCESECURITYCOMPATIBILITY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ENFORCESECURITYCOMPATIBILITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expire changed passwords immediately.
        /// </summary>
        public static string IDS_OPTIONS_EXPIRECHANGEDPASSWORDIMMEDIATELY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_EXPIRECHANGEDPASSWORDIMMEDIATELY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display Fast Transfer Screen by default when launching a Transfer Cart.
        /// </summary>
        public static string IDS_OPTIONS_FASTTRANSFERSCREEN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FASTTRANSFERSCREEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIFO.
        /// </summary>
        public static string IDS_OPTIONS_FIFO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FIFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable FIFO.
        /// </summary>
        public static string IDS_OPTIONS_FIFO_ENABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FIFO_ENABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatically purge Item FIFO records with zero quantity.
        /// </summary>
        public static string IDS_OPTIONS_FIFO_PURGEZERO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FIFO_PURGEZERO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retain Item FIFO records by Date Received.
        /// </summary>
        public static string IDS_OPTIONS_FIFO_RETAINDATE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FIFO_RETAINDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Returns as Credit in FIFO Inventory Quantity.
        /// </summary>
        public static string IDS_OPTIONS_FIFO_RETURNCREDIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FIFO_RETURNCREDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retain Transaction per Item FIFO Inventory (RTOPN).
        /// </summary>
        public static string IDS_OPTIONS_FIFO_RTOPNCREDIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FIFO_RTOPNCREDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Force Text Search to Uppercase.
        /// </summary>
        public static string IDS_OPTIONS_FORCETEXTSEARCHTOUPPERCASE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FORCETEXTSEARCHTOUPPERCASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform a full bin recalculation after adjustments are saved.
        /// </summary>
        public static string IDS_OPTIONS_FULLBINRECALC {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_FULLBINRECALC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge.
        /// </summary>
        public static string IDS_OPTIONS_GAUGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GAUGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display Gauge status when gauged Durable items are issued.
        /// </summary>
        public static string IDS_OPTIONS_GAUGE_DISPLAYSTATUS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GAUGE_DISPLAYSTATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge Calibration Scheduled Date Calculation.
        /// </summary>
        public static string IDS_OPTIONS_GAUGECALSCHEDCALC {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GAUGECALSCHEDCALC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 7-Day Work Week.
        /// </summary>
        public static string IDS_OPTIONS_GAUGECALSCHEDCALC_NOHOLIDAYS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GAUGECALSCHEDCALC_NOHOLIDAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Business Weekdays (Monday - Friday).
        /// </summary>
        public static string IDS_OPTIONS_GAUGECALSCHEDCALC_WEEKDAYS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GAUGECALSCHEDCALC_WEEKDAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string IDS_OPTIONS_GENERAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GENERAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer cart grace period (seconds).
        /// </summary>
        public static string IDS_OPTIONS_GRACEPERIOD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GRACEPERIOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Grid Lines.
        /// </summary>
        public static string IDS_OPTIONS_GRIDLINES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_GRIDLINES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Path:.
        /// </summary>
        public static string IDS_OPTIONS_IMAGEPATH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_IMAGEPATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Path:.
        /// </summary>
        public static string IDS_OPTIONS_IMPORTPATH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_IMPORTPATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow always.
        /// </summary>
        public static string IDS_OPTIONS_INACTIVE_ALLOWALWAYS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_INACTIVE_ALLOWALWAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow if unused for more than “x” days.
        /// </summary>
        public static string IDS_OPTIONS_INACTIVE_ALLOWIFUNUSED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_INACTIVE_ALLOWIFUNUSED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow only if there is a pending Calibration issue for the resource.
        /// </summary>
        public static string IDS_OPTIONS_INACTIVE_ALLOWONLYINCALIBRATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_INACTIVE_ALLOWONLYINCALIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transaction Type to Return an Inactive Item.
        /// </summary>
        public static string IDS_OPTIONS_INACTIVEHEADER {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_INACTIVEHEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactivity Logout Threshold.
        /// </summary>
        public static string IDS_OPTIONS_INACTIVITYLOGOUTTHRESHOLD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_INACTIVITYLOGOUTTHRESHOLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include FOD Check Outs in Qty.
        /// </summary>
        public static string IDS_OPTIONS_INCLUDEFODCHECKOUTSINQTY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_INCLUDEFODCHECKOUTSINQTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_ADVANCED_ALTSCANCODE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_ADVANCED_ALTSCANCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatically Print Completed Transactions.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_AUTOPRINT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_AUTOPRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bulk Expendables Default Display &lt;%ID%&gt;.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_BULK {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_BULK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bypass Success Sound on successful transactions.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_BYPASSSUCCESSSOUND {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_BYPASSSUCCESSSOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm Expendable &lt;%QTY%&gt; on &lt;%IDENTIFIER%&gt;.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_CONFIRMQTY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_CONFIRMQTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consignment Rework Mode.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_CONSIGNMENTREWORK {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_CONSIGNMENTREWORK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Custom Fields at Check Out for.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Custom Fields at Check Out for All items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_ALL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Custom Fields at Checkout for Durable items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_DURABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_DURABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Custom Fields at Checkout for Gauge items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_GAUGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_GAUGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Custom Fields at Checkout for Kit items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_KIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_KIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Custom Fields at Checkout.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_NO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Custom Fields at Checkout for Selected items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_SELECTED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactive Gauge.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_INACTIVEGAUGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_INACTIVEGAUGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels at Check Out for.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels at Check Out for All items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_ALL {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels for Durable items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_DURABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_DURABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels for Expendable items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_EXPENDABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_EXPENDABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels for Gauge items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_GAUGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_GAUGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels for Kit items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_KIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_KIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels at Check Out.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_NONE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels for Reworkable items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_REWORKABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_REWORKABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Labels at Check Out for Selected items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_LABELS_SELECTED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_LABELS_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item is already checked out.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_MESSAGEALREADYCHECKEDOUT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_MESSAGEALREADYCHECKEDOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to determine your reservation for this item. Please contact support.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_MESSAGEMULTIPLERESERVATIONS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_MESSAGEMULTIPLERESERVATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no approved reservation for you for this item.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_MESSAGENOAPPROVEDRESERVATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_MESSAGENOAPPROVEDRESERVATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item is not checked in.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_MESSAGENOTCHECKEDIN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_MESSAGENOTCHECKEDIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other PM crib issues within ± # days.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OTHERCRIBS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OTHERCRIBS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overdue.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OVERDUE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OVERDUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overdue Limit for Durable items only.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OVERDUE_LIMIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OVERDUE_LIMIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overdue Limit Must Not Exceed.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OVERDUE_LIMIT_MAX {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OVERDUE_LIMIT_MAX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overdue Limit Offset.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OVERDUE_LIMIT_OFFSET {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OVERDUE_LIMIT_OFFSET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing happens.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OVERDUE_NONE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OVERDUE_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item cannot be issued. 
        ///Please contact your Crib Administrator.
        ///.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OVERDUE_STOP {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OVERDUE_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are items that require attention on the Overdue Report, but you can continue checking out items. 
        ///Please contact your Crib Administrator. .
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_OVERDUE_WARN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_OVERDUE_WARN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Past Due Gauge Criteria. To Toogle A &quot;Blue Skull&quot; Gauge Message:.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_PASTDUEGAUGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_PASTDUEGAUGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservation will be pulled based on scanned barcode.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_PULLRESERVATIONFROMALTSCANCODE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_PULLRESERVATIONFROMALTSCANCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recent Time Limit.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_RECENTTIMELIMIT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_RECENTTIMELIMIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Remote Security for Consignment Bins.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_REMOTESECURITY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_REMOTESECURITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reserved.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_RESERVED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_RESERVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Consignment Durable as.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_RETURNCONSIGMENTDURABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_RETURNCONSIGMENTDURABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Rework 0 as.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_RETURNREWORK0 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_RETURNREWORK0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Rework 1 as.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_RETURNREWORK1 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_RETURNREWORK1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Rework 2 as.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_RETURNREWORK2 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_RETURNREWORK2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other Crib issues with a Task Date within Â± # days.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_SIMILARDAYS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_SIMILARDAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tool-Bag.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_TOOLBAG {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_TOOLBAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify zero Expendable Requisition Quantity of all Tool Bag items.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_VERIFYZERO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_VERIFYZERO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warn duplicated PM Checkouts for the same Equipment.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_WARNDUPLICATES {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_WARNDUPLICATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warn user of possibly duplicated remote PM issues.
        /// </summary>
        public static string IDS_OPTIONS_ISSUE_WARNSIMILAR {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ISSUE_WARNSIMILAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Limits.
        /// </summary>
        public static string IDS_OPTIONS_ITEMLIMITS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ITEMLIMITS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Limits are restrictions except for the current number applied to specific shifts.
        /// </summary>
        public static string IDS_OPTIONS_ITEMLIMITSARESTRICTIONS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ITEMLIMITSARESTRICTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items to be Returned:.
        /// </summary>
        public static string IDS_OPTIONS_ITEMSTOBERESERVED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ITEMSTOBERESERVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kit Assembly.
        /// </summary>
        public static string IDS_OPTIONS_KITASSEMBLY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_KITASSEMBLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not show the Kit to Assemble menu item
        ///.
        /// </summary>
        public static string IDS_OPTIONS_KITDONOTSHOW {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_KITDONOTSHOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show the Kit to Assemble menu item when applicable.
        /// </summary>
        public static string IDS_OPTIONS_KITSHOWIFAPPLICABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_KITSHOWIFAPPLICABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Large Critical Alert Gauge.
        /// </summary>
        public static string IDS_OPTIONS_LARGECRITICALALERT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LARGECRITICALALERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List Hint.
        /// </summary>
        public static string IDS_OPTIONS_LISTHINT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LISTHINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Next Serial ID.
        /// </summary>
        public static string IDS_OPTIONS_LOCALNEXTSERIALID {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LOCALNEXTSERIALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lock calibration records.
        /// </summary>
        public static string IDS_OPTIONS_LOCKCALIBRATIONRECORDS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LOCKCALIBRATIONRECORDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log Exceptions.
        /// </summary>
        public static string IDS_OPTIONS_LOGEXCEPTIONS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LOGEXCEPTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string IDS_OPTIONS_LOGIN {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LOGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login Lockout Period: (minutes).
        /// </summary>
        public static string IDS_OPTIONS_LOGINLOCKOUTPERIOD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LOGINLOCKOUTPERIOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login Status Message.
        /// </summary>
        public static string IDS_OPTIONS_LOGINSTATUSMESSAGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LOGINSTATUSMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log Path:.
        /// </summary>
        public static string IDS_OPTIONS_LOGPATH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_LOGPATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marble.
        /// </summary>
        public static string IDS_OPTIONS_MARBLEBACKGROUND {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MARBLEBACKGROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max DB Error Message Length.
        /// </summary>
        public static string IDS_OPTIONS_MAXDBERRORMSGLENGTH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MAXDBERRORMSGLENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Login Attempts Before Account Lockout.
        /// </summary>
        public static string IDS_OPTIONS_MAXLOGINATTEMPTS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MAXLOGINATTEMPTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Login Idle Period: (minutes).
        /// </summary>
        public static string IDS_OPTIONS_MAXLOGINIDLEPERIOD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MAXLOGINIDLEPERIOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max Requisition (Months Supply).
        /// </summary>
        public static string IDS_OPTIONS_MAXMONTHSSUPPLY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MAXMONTHSSUPPLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum text length.
        /// </summary>
        public static string IDS_OPTIONS_MAXTEXTLENGTH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MAXTEXTLENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum CM Software version.
        /// </summary>
        public static string IDS_OPTIONS_MINCMVERSION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MINCMVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum Password Length.
        /// </summary>
        public static string IDS_OPTIONS_MINIMUMPASSWORDLENGTH {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MINIMUMPASSWORDLENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Months to Excess-Floor.
        /// </summary>
        public static string IDS_OPTIONS_MONTHSTOEXCESSFLOOR {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MONTHSTOEXCESSFLOOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Months to retain Completed Batch Transactions.
        /// </summary>
        public static string IDS_OPTIONS_MONTHSTORETAINCOMPLETEDBATCHTRANS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_MONTHSTORETAINCOMPLETEDBATCHTRANS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NoBackground.
        /// </summary>
        public static string IDS_OPTIONS_NOBACKGROUND {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_NOBACKGROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notify when a reservation becomes available.
        /// </summary>
        public static string IDS_OPTIONS_NOTIFYRESERVATIONWHENAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_NOTIFYRESERVATIONWHENAVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numeric only pass words.
        /// </summary>
        public static string IDS_OPTIONS_NUMERICONLYPASSWORD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_NUMERICONLYPASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurrences Before Truncation.
        /// </summary>
        public static string IDS_OPTIONS_OCCURRENCESBEFORETRUNCATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_OCCURRENCESBEFORETRUNCATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only update to Minimum CM version.
        /// </summary>
        public static string IDS_OPTIONS_ONLYUPDATETOMINCMVERSION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ONLYUPDATETOMINCMVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optimistic Locking.
        /// </summary>
        public static string IDS_OPTIONS_OPTIMISTICLOCKING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_OPTIMISTICLOCKING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust Usage Even When Requisition Quantity Contribution is Prevented.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_ADJUSTUSAGE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_ADJUSTUSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatically delete satellite transfer orders after supplier transfer orders have been closed.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_AUTODELETESYSTRANSFERS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_AUTODELETESYSTRANSFERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatically mark as promised after purchase order has passed promise date.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_AUTOPROMISED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_AUTOPROMISED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatically mark as required after purchase order has passed required date.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_AUTOREQUIRED {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_AUTOREQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer cart order quantities to a case size multiple.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_AUTOTRANSFERCASESIZE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_AUTOTRANSFERCASESIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow automatic updates to satellite transfer order quantities before completing a transaction.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_AUTOUPDATESATELLITETRANSFERQTY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_AUTOUPDATESATELLITETRANSFERQTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Durable Kit item #’s by bin &amp; quantity.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_DURABLEBYBINQTY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_DURABLEBYBINQTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude unusable items from plant qty.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_EXCLUDEUNUSABLEFROMPLANTQTY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_EXCLUDEUNUSABLEFROMPLANTQTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prevent ordering of expired items from supplier ordering pages.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_PREVENTORDERINGEXPIREDITEMS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_PREVENTORDERINGEXPIREDITEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create transfer order to satellite sites for surplus items.
        /// </summary>
        public static string IDS_OPTIONS_ORDER_TRANSFERSURPLUS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDER_TRANSFERSURPLUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ordering Parameters.
        /// </summary>
        public static string IDS_OPTIONS_ORDERINGPARAMETERS {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_ORDERINGPARAMETERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other Label 1.
        /// </summary>
        public static string IDS_OPTIONS_OTHERLABEL1 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_OTHERLABEL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other Label 2.
        /// </summary>
        public static string IDS_OPTIONS_OTHERLABEL2 {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_OTHERLABEL2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overdue Detail Reason Code Editing Default.
        /// </summary>
        public static string IDS_OPTIONS_OVDGAUGEAUTO {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_OVDGAUGEAUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overdue Gauge can not be Edited Except by Managers and Admins.
        /// </summary>
        public static string IDS_OPTIONS_OVDGAUGEDONOTSHOW {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_OVDGAUGEDONOTSHOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overdue Gauge can never be Edited Regardless of Current Crib Role.
        /// </summary>
        public static string IDS_OPTIONS_OVDGAUGESHOW {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_OVDGAUGESHOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string IDS_OPTIONS_PASSWORD {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password Expiration.
        /// </summary>
        public static string IDS_OPTIONS_PASSWORDEXPIRATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PASSWORDEXPIRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paths.
        /// </summary>
        public static string IDS_OPTIONS_PATHS_TITLE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PATHS_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency.
        /// </summary>
        public static string IDS_OPTIONS_PM_EMERGENCY {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PM_EMERGENCY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generation.
        /// </summary>
        public static string IDS_OPTIONS_PM_GENERATION {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PM_GENERATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manufacturing.
        /// </summary>
        public static string IDS_OPTIONS_PM_MANUFACTURING {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PM_MANUFACTURING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preventive.
        /// </summary>
        public static string IDS_OPTIONS_PM_PREVENTIVE {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PM_PREVENTIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service Request.
        /// </summary>
        public static string IDS_OPTIONS_PM_SERVICEREQUEST {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PM_SERVICEREQUEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PO Detail Reason Code Editing Default.
        /// </summary>
        public static string IDS_OPTIONS_PODETAILREASONCODEEDITINGDEFAULT {
            get {
                return ResourceManager.GetString("IDS_OPTIONS_PODETAILREASONCODEEDITINGDEFAULT", resourceCulture);
            }
        }
    }
}
