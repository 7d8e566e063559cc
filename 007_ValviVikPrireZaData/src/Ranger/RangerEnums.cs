using System;

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// The report dialogs (report families) of the report selection, and the report-file ids that
    /// some screens select by. Stored as integers in saved selections (RangerBO XML, ActionItems),
    /// so the values must not change.
    /// </summary>
    public enum RptDlg
    {
        None = 0,
        AdditionalRpts = 1,
        Analyze = 2,
        AssetConditionDetail = 3,
        AssetHierarchyDetail = 4,
        AssetMaintenanceHistoryLog = 5,
        Assets = 6,
        BinInv = 7,
        BinLabel = 8,
        BinStatus = 9,
        Checkout = 10,
        CommonNumber = 11,
        DateRangeTrans = 12,
        Employee = 13,
        EmployeeCard = 14,
        EmployeeCards = 15,
        EventLog = 16,
        Expire = 17,
        Inventory = 18,
        Kit = 19,
        Labor = 20,
        LotNo = 21,
        PO = 22,
        PODetail = 23,
        POLabels = 24,
        PendingOrder = 25,
        Receipts = 26,
        RedFlag = 27,
        RequestDetail = 28,
        Reserve = 29,
        Rework = 30,
        Serial = 31,
        SerialLabels = 32,
        Tasks = 33,
        TransactionReport = 34,
        Transactions = 35,
        Transfers = 36,
        Usage = 37,
        User = 38,
        User1 = 39,
        User2 = 40,
        User3 = 41,
        User4 = 42,
        User5 = 43,
        User6 = 44,
        UserAssign = 45,
        UserTrans = 46,
        Vendor = 47,
        Wo = 48,
        WoDef = 49,
        WoSchedule = 50,
        WoTrans = 51,
        RDLG_All = 100,
        RDLG_CPRDetail = 101,
        RDLG_Default = 102,
        RDLG_Issues = 103,
        RDLG_ReportSource = 104,
        RDLG_SearchTrends = 105,
        RptDlg_Bin = 106,
        RptDlg_ConsignmentShortage = 107,
        RptDlg_DepartmentConsumption = 108,
        RptDlg_Gauge = 109,
        RptDlg_POReceiving = 110,
        RptDlg_PurchaseHistory = 111,
        RptDlg_PurchaseReceiving = 112,
        RptDlg_StockLocations = 113,
        RptDlg_UserDefined = 114,
        RptDlg_UsrSuppliedReport = 115,
        RptDlg_WorkOrderData = 116,
        cdSNLabels = 117,
        rdAddlReports = 118,
        rdBinLabels = 119,
        rdCheckouts = 120,
        rdCommon = 121,
        rdCycleCount = 122,
        rdEmployeeCard = 123,
        rdExpiration = 124,
        rdItms = 125,
        rdItmsAnalyzer = 126,
        rdKits = 127,
        rdLaborDetail = 128,
        rdLotCtrl = 129,
        rdLstPOR = 130,
        rdPOLabels = 131,
        rdPOs = 132,
        rdPickLabel = 133,
        rdPrintRun = 134,
        rdPurchaseReceipt = 135,
        rdRFIDLabels = 136,
        rdReceipts = 137,
        rdRedSn = 138,
        rdRequestWithDetail = 139,
        rdReservations = 140,
        rdReworkRunCard = 141,
        rdSnLotAudit = 142,
        rdSystemEvents = 143,
        rdTasksDetailList = 144,
        rdTransactions = 145,
        rdUser1 = 146,
        rdUser2 = 147,
        rdUser3 = 148,
        rdUser4 = 149,
        rdUser5 = 150,
        rdUser6 = 151,
        rdUser7 = 152,
        rdUsers = 153,
        rdVendors = 154,
        rdWoActivity = 155,
        rdWoDefinition = 156,
        rdWoSchedule = 157,
        rdWoTransactions = 158,
        rdXfer = 159
    }

    /// <summary>
    /// The kind of a saved check-list entry (ActionItem L2 of a RangerListSelections item).
    /// </summary>
    public enum SaveListType
    {
        SLS_ReportList = 0,
        SLS_AssemblyStatus = 1,
        SLS_EventLogType = 2,
        SLS_ItemType = 3,
        SLS_PendingOrderType = 4,
        SLS_POStatus = 5,
        SLS_POType = 6,
        SLS_ReservationStatus = 7,
        SLS_SerialStatus = 8,
        SLS_TransType = 9,
        SLS_WOStatus = 10,
        SLS_WOType = 11,
        SaveRangerReport = SLS_ReportList,
        SaveAssemblyStatus = SLS_AssemblyStatus,
        SaveEventLogEventLogTypes = SLS_EventLogType,
        SaveInventryItemTypes = SLS_ItemType,
        SavePOPendingOrderType = SLS_PendingOrderType,
        SavePOStatus = SLS_POStatus,
        SavePOType = SLS_POType,
        SaveReservationStatus = SLS_ReservationStatus,
        SaveSerialStatus = SLS_SerialStatus,
        SaveTransTypes = SLS_TransType,
        SaveWOStatus = SLS_WOStatus,
        SaveWOType = SLS_WOType
    }

    /// <summary>
    /// How a check list's keys are written into a selection formula: text keys quoted, number keys
    /// as they are.
    /// </summary>
    public enum enumListKeyType
    {
        ktString = 0,
        String = ktString,
        VarChar = ktString,
        Char = 1,
        ktShort = 2,
        Int = ktShort,
        ktByte = 3
    }

    /// <summary>
    /// Which part of a check (key or value) goes into the selection formula and which into the
    /// label: KV key/value, KK key/key, Value value/value, Key key/key; TransType and ItemType
    /// select by the value (the transaction type or item type text) and label with it.
    /// </summary>
    public enum enumKVUse
    {
        KV = 0,
        KK = 1,
        Value = 2,
        Key = 3,
        TransType = 4,
        ItemType = 5
    }
}

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// The kinds of RptDlg_UserDefined action items (their L1): the red-flag report choice, the
    /// red-flag limits of user fields 2..6, and that of the free-form user field 1.
    /// </summary>
    public enum RptDlg_UsrDef
    {
        UserDefined_RedHist = 1,
        UserDefined_RedFlagStatus = 2,
        UserDefined_FreeFormRedFlag = 3
    }
}
