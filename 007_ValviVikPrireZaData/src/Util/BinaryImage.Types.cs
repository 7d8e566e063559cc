using System;

namespace ValviVik.PrireZa.Data
{
    public partial class BinaryImage
    {
        /// <summary>Values of IMAGESOURCETYPE.</summary>
        public enum ImageSourceTypes
        {
            CameraImage = 0,
            Employee = 1,
            EmployeeSettings = 2,
            ScheduledReportFile = 3,
            Scheduler = 4,
            UpdateFile = 5,
            Other = 6,
            ScheduledReportNew = 7,
            Ranger = 8,
            Unusable = 11,
            MobileSessionInfo = 15
        }

        /// <summary>
        /// A new image record (the flag is kept for the callers that pass it; the record starts
        /// empty either way).
        /// </summary>
        public BinaryImage(bool fetchDefaults)
            : this()
        {
        }
    }
}
