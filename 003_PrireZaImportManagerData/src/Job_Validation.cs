/*
 * Supplies Job's defaults on creation and registers two rules that accept an empty SiteID or
 * JobOwner but otherwise require the value to exist as a SiteProfile or EMPLOYEE record.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.WORMapper;
using Csla.Validation;

namespace PrireZa.ImportManager.Data 
{
	public partial class Job
	{
		#region Business & Validation Rules override

		protected override void DataPortal_Create()
		{
			// Base creation runs first, so these defaults fill only what is still at MinValue or
			// null, and they go through the setters, raising change notifications.
			base.DataPortal_Create();
			//Synch time
			if (JobDate == DateTime.MinValue) JobDate = DateTime.Now;
			if (EmployeeID == null)
				EmployeeID = ValviVik.PrireZa.BOL.WxUser.SecurityManager.Global.CurrentEmployee.Id;
		}

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			ValidationRules.AddRule<Job>(IsValidJobOwner, "JobOwner");
			ValidationRules.AddRule<Job>(IsValidSiteID, "SiteID");
		}

		/// <summary>
		/// Returns false with a message only for a non-empty SiteID that Exists rejects; null or ""
		/// passes.
		/// </summary>
		protected static bool IsValidSiteID(Job target, RuleArgs e)
		{
			bool result = true;
			if (!String.IsNullOrEmpty(target.SiteID))
				if (!WORMapperBusinessBase<ValviVik.PrireZa.Data.SiteProfile>.Exists(target.SiteID))
				{
					result = false;
					e.Description = "Please enter valid SiteID";
				}
			return result;
		}

		protected static bool IsValidJobOwner(Job target, RuleArgs e)
		{
			bool result = true;
			if (!String.IsNullOrEmpty(target.JobOwner))
				if (!WORMapperBusinessBase<ValviVik.PrireZa.Data.EMPLOYEE>.Exists(target.JobOwner))
				{
					result = false;
					e.Description = "Please enter valid Employee ID";
				}
			return result;
		}
		#endregion
	}
}
