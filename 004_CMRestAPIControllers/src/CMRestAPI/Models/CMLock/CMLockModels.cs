namespace CMRestAPI.Models.CMLock
{
    using System.Collections.Generic;

    /// <summary>An event a CMLock box lock posts when it closes: its scans (activities) and metadata.</summary>
    public class CMLockEventModel
    {
        public CMLockEventObject eventobject { get; set; }
    }

    public class CMLockEventObject
    {
        public CMLockMetadata metadata { get; set; }
        public List<CMLockActivity> activities { get; set; }
    }

    /// <summary>The crib and the employee (a badge or id) the lock belongs to.</summary>
    public class CMLockMetadata
    {
        public int cribnumber { get; set; }
        public string employee { get; set; }
    }

    /// <summary>One scan: 2 a logon, 9 a barcode.</summary>
    public class CMLockActivity
    {
        public long id { get; set; }
        public int activityType { get; set; }
        public string lockId { get; set; }
        public string title { get; set; }
        public string barcodevalue { get; set; }
    }

    /// <summary>A request to open a lock for the employee of the barcode.</summary>
    public class CMLockUnlockModel
    {
        public string lockId { get; set; }
        public int lockExternalId { get; set; }
        public int locationExternalId { get; set; }
        public string barcode { get; set; }
    }
}
