/*
 * Loads the usage events of one gauge by its serial ID and summarizes them into a total number of
 * usage days and a display message. The fetch first loads the child list and then runs
 * ComputeTotalUsage and UpdateMessages. Both of these read UsageEventList, so they must run after
 * the list has been loaded.
 */
namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    using System;
    using System.Linq;
    using Csla;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.BOL.Properties;
    using Csla.WORMapper;

    /// <summary>
    /// GaugeUsageCalculator business object.
    /// </summary>
    [Serializable]
    public class GaugeUsageCalculator : BusinessBase<GaugeUsageCalculator>
    {
        protected GaugeUsageCalculator()
        {
            this.DisableIEditableObject = true;
        }
        #region Business Properties and Methods

		private static PropertyInfo<GaugeUsageEventList> UsageEventListProperty
			= RegisterProperty<GaugeUsageEventList>(new PropertyInfo<GaugeUsageEventList>("UsageEventList"));
		public GaugeUsageEventList UsageEventList
		{
			get { return GetProperty(UsageEventListProperty); }
		}

        private static PropertyInfo<int> TotalUsageProperty
            = RegisterProperty<int>(new PropertyInfo<int>("TotalUsage"));
        public int TotalUsage
        {
            get { return this.GetProperty<int>(TotalUsageProperty); }
            set { this.SetProperty<int>(TotalUsageProperty, value); }
        }

        private static PropertyInfo<string> MessagesProperty
            = RegisterProperty<string>(new PropertyInfo<string>("Messages"));
        public string Messages
        {
            get { return this.GetProperty<string>(MessagesProperty); }
            set { this.SetProperty<string>(MessagesProperty, value); }
        }


        private static PropertyInfo<bool> HasAssemblyPeriodProperty
            = RegisterProperty<bool>(new PropertyInfo<bool>("HasAssemblyPeriod"));
        public bool HasAssemblyPeriod
        {
            get { return this.GetProperty<bool>(HasAssemblyPeriodProperty); }
            set { this.SetProperty<bool>(HasAssemblyPeriodProperty, value); }
        }

        protected void UpdateMessages()
        {
            string s = string.Empty;

            // Counts only the events that carry usage. For example, five events with usage 0, 3,
            // 0, 4, 2 give "3" in the message.
            int n = UsageEventList.Count(x => x.Usage > 0);
            // A single event with Assembly status sets the flag and appends a note that usage
            // cannot be recalculated.
            HasAssemblyPeriod = (UsageEventList.FirstOrDefault
                (x => x.Status == GaugeStatuses.Assembly) != null);

            s = string.Format(Resources.IDS_DUSAGEEVENTSFOUND, n);
            if (this.HasAssemblyPeriod)
            {
                s += Environment.NewLine + Resources.IDS_NOTEUSAGECANNOTBERECALC;
            }

            this.Messages = s;
        }

        protected void ComputeTotalUsage()
        {
            // Sums every event's Usage, so the same example gives a total of 9 days.
            this.TotalUsage = this.UsageEventList.Sum(x => x.Usage);
        }


        #endregion

        #region Factory Methods

        protected override void DataPortal_Fetch(object criteria)
        {
            // Any criteria that is not a string is rejected. The string is passed on as the serial
            // ID for the child list fetch.
            if (!(criteria is string))
            {
                throw new ArgumentException("Must supply Serial ID");
            }

            this.LoadProperty(UsageEventListProperty, DataPortal.FetchChild<GaugeUsageEventList>(criteria));
            ComputeTotalUsage();
            UpdateMessages();
        }

        #endregion
    }
}
