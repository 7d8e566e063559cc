/*
 * Holds one read-only row from a serial's status history, together with the usage days that the
 * owning list assigned to that row. Child_Fetch copies the fields from a SerialStatusHistory
 * record and takes the usage from its caller. ToString joins the date, the status description and
 * the usage days into one display line.
 */
using System;
using Csla;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    /// GaugeUsageEvent object.
    /// </summary>
    [Serializable]
    public class GaugeUsageEvent : ReadOnlyBase<GaugeUsageEvent>
    {
        protected void Child_Fetch(ValviVik.PrireZa.Data.SerialStatusHistory ssh, int nUsage)
        {
            // The history record must carry a status, because Value on an empty nullable throws.
            this.LoadProperty(StatusProperty, (GaugeStatuses)ssh.Status.Value);
            this.LoadProperty(StatusDateProperty, ssh.StatusDate);
            this.LoadProperty(StatusDescriptionProperty, ssh.SerialStatusDescription);
            this.LoadProperty(UsageProperty, 0);
            this.LoadProperty(EmployeeIDProperty, ssh.EmployeeId);
            this.LoadProperty(NameProperty, ssh.EmployeeName);
            this.LoadProperty(CribBinProperty, ssh.CribBin);
            this.LoadProperty(UsageProperty, nUsage);
        }

        public override string ToString()
        {
            string s = string.Empty;

            // The date part is left out when there is no date, and the days part when usage is 0.
            // A full result reads like "<long date>, <description>, 4 days".
            if (this.StatusDate.HasValue)
            {
                s = StatusDate.Value.ToLongDateString() + ", ";
            }
            s += this.StatusDescription;

            if (this.Usage > 0)
            {
                s += ", " + this.Usage.ToString() + " days";
            }

            return s;
        }


        #region Business Properties
        private static PropertyInfo<GaugeStatuses> StatusProperty = RegisterProperty<GaugeStatuses>(new PropertyInfo<GaugeStatuses>("Status"));
        /// <summary>
        /// Internal so that other classes in this assembly, such as the usage calculator's Assembly
        /// check, can read the status.
        /// </summary>
        internal GaugeStatuses Status { get { return this.GetProperty(StatusProperty); } }

        private static PropertyInfo<string> StatusDescriptionProperty = RegisterProperty<string>(new PropertyInfo<string>("StatusDescription"));
        public string StatusDescription { get { return this.GetProperty(StatusDescriptionProperty); } }

        private static PropertyInfo<DateTime?> StatusDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("StatusDate"));
        public DateTime? StatusDate { get { return this.GetProperty(StatusDateProperty); } }

        private static PropertyInfo<int> UsageProperty = RegisterProperty<int>(new PropertyInfo<int>("Usage"));
        public int Usage { get { return this.GetProperty(UsageProperty); } }

        private static PropertyInfo<string> EmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("EmployeeID"));
        public string EmployeeID { get { return this.GetProperty(EmployeeIDProperty); } }

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name"));
        public string Name { get { return this.GetProperty(NameProperty); } }

        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        public string CribBin { get { return this.GetProperty(CribBinProperty); } }
        #endregion
    }
}
