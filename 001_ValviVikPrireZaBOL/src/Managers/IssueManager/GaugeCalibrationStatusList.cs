using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	/// <summary>
	/// Values of the ShowGaugeStatusOnIssue option, in the order of its radio buttons.
	/// </summary>
	public enum ShowGaugeStatus
	{
		Disabled = 0,
		Always = 1,
		Activated = 2
	}

	/// <summary>
	/// The calibration status of one gauge issued by an issue manager.
	/// </summary>
	[Serializable]
	public class GaugeCalibrationStatus
	{
		public GaugeCalibrationStatus(string serialID, DateTime? nextCertifyDate, bool activated)
		{
			SerialID = serialID;
			NextCertifyDate = nextCertifyDate;
			Activated = activated;
		}

		public string SerialID { get; private set; }
		public DateTime? NextCertifyDate { get; private set; }
		public bool Activated { get; private set; }
	}

	/// <summary>
	/// The calibration statuses of the gauges issued, for display after the issue.
	/// </summary>
	[Serializable]
	public class GaugeCalibrationStatusList : List<GaugeCalibrationStatus>
	{
		private GaugeCalibrationStatusList() { }

		public static GaugeCalibrationStatusList Create()
		{
			return new GaugeCalibrationStatusList();
		}

		public void AddStatus(string serialID, DateTime? nextCertifyDate, bool activated)
		{
			Add(new GaugeCalibrationStatus(serialID, nextCertifyDate, activated));
		}
	}
}
