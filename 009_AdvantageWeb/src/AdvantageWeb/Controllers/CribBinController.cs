/*
 * Serves the crib-bin pages, where a crib-bin is a STATION record. It lists the bins the current
 * employee may see at this site and batch-updates their StopIssue flag from a JSON post. It also
 * edits one bin on a tabbed property page, recalculates order need, stages quantity changes
 * through a BinQuantityChanger, and feeds the lookup partials. The selected bin lives in the
 * base-class ActiveObject, and the staged changer hangs off ActiveObject.BinQuantityChanger. The
 * current tab is kept in session, so Properties, Calc, Yes and the lookup actions all work on the
 * same bin across requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Mvc;
using AdvantageWeb.Helper;
using AdvantageWeb.Models;
using PrireZa.Web.Base.UI.Controllers;
using PrireZa.Web.Base.Util.Helper;
using DevExpress.Web.Mvc;
using MvcSiteMapProvider.Filters;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using Csla.WORMapper;
using Csla.WORMapper.Util;


namespace AdvantageWeb.Controllers
{
	public class CribBinController : PropertyBasePageController<CribBinController, STATION>
	{
		/// <summary>
		/// Stored in session under "CribBinTabIndex" so the chosen tab survives across requests and
		/// redirects; reads "0" (the first tab) when nothing has been stored yet.
		/// </summary>
		private string TabIndex
		{
			get { return Session["CribBinTabIndex"] as string ?? "0"; }
			set { Session["CribBinTabIndex"] = value; }
		}

		protected override Type ObjectType
		{
			get { return typeof(STATION); }
		}

		/// <summary>
		/// Thin wrapper over the base-class selection, typed as STATION.
		/// </summary>
		STATION GetSelectedCribBin()
		{
			return GetSelectedObject();
		}

        /// <summary>
        /// Get the bin quantity changer.  
        /// Create if not exist
        /// </summary>
        /// <returns></returns>
        protected BinQuantityChanger GetSelectedBinQtyChger()
        {
            // Builds a changer only when none is attached yet, the bin is already saved (not new)
            // and has an Item; otherwise it returns whatever is attached, which may be null, so
            // callers must handle a null result.
            BinQuantityChanger binQtyChger = BinQtyChger;

            if (binQtyChger == null && !ActiveObject.IsNew && ActiveObject.Item != null)
            {
                // Create permission on BinQuantityChanger is checked before one is built.
                if (!ValviVik.PrireZa.Data.Security.SecurityMgrProxy.HasObjectPermission(typeof(BinQuantityChanger), PermissionType.Create))
                    throw new InvalidOperationException("Access is denied");
                binQtyChger = BinQuantityChanger.Create(ActiveObject);
                // The hook runs before the changer is attached, so an override sees the new object
                // first.
                OnCreateObject(binQtyChger); //eventhandler to be overriden in the derived controllers
                // Attaching the changer to ActiveObject lets later requests such as LotNo and Yes
                // reuse it instead of building another.
                BinQtyChger = binQtyChger;
            }
            else
            {
                binQtyChger = BinQtyChger;
            }

            return binQtyChger;
        }

        /// <summary>
        /// BinQtyChanger property to get the reference from activeObject.BinQtyChanger
        /// </summary>
        protected BinQuantityChanger BinQtyChger
        {
            // The getter returns null when no bin is active, but the setter needs ActiveObject to
            // be set.
            get { return ActiveObject == null ? null : (BinQuantityChanger)ActiveObject.BinQuantityChanger; }
            set { ActiveObject.BinQuantityChanger = value; }
        }

		[Authorize]
		[LicenseSecurity]
		public ViewResult Bins()
		{
			if (ObjectType != null && !HasViewOrEditPermission(ObjectType))
                throw new Exception(UserID + " does not have access to view this page.");

			// Clears the session slot named by OBJECT_SESSION_KEY before the list is shown.
			Session[OBJECT_SESSION_KEY] = null;
			return View(GetCribBins());
		}

		private IList GetCribBins()
		{

			EMPLOYEE CurrentEmp = ValviVik.PrireZa.BOL.WxUser.SecurityManager.Global.CurrentEmployee;
		    // The filter is built from the current employee for this SiteID and "Crib", so the
		    // list holds only the bins that employee may see; its filter string and parameters are
		    // passed with an empty sort.
		    var filter = CurrentEmp.GetCribFilter(SiteID,"Crib");
		    Type t = typeof (STATION);
		    return ObjectListFactory.GetEditableRootList(t, filter.GetFilterString(),
																   string.Empty,
		                                                       filter.Parameters);
		}

		/// <summary>
		/// Returns the same filtered list as Bins, as a partial view for grid callbacks.
		/// </summary>
		public ActionResult GridPage()
		{
			return PartialView(GetCribBins());
		}

		
		[HttpPost]
		[Authorize]
		public JsonResult SaveData([ModelBinder(typeof(Infrastructure.MyDictionaryModelBinder))] Dictionary<string, object> changedValues)
		{
			if (ObjectType != null && !HasViewOrEditPermission(ObjectType))
				throw new Exception(UserID + " does not have access to edit this page.");

			StringBuilder sb = new StringBuilder();
			sb.Clear();
			if (changedValues.Keys.Count() > 0)
			{
				foreach (string id in changedValues.Keys)
				{
					// Get the ValviVik object via the CSLA WORMapperFramework:
					STATION cb = Csla.WORMapper.WORMapperBusinessBase<STATION>.Get(id);
					// A bin from another site is skipped and reported rather than saved.
					if (cb.GetSiteID() != SiteID)
					{
						sb.AppendLine("Crib-Bin " + cb.CribBin + " is not in site: " + SiteID + ".");
						continue;
					}

					Dictionary<string, object> dic = changedValues[id] as Dictionary<string, object>;

					// Every entry of the inner dictionary writes StopIssue, whatever its key.
					// Null, "null" and "0" clear the flag (so "0" becomes null, not false), while
					// "true" becomes true through Convert.ToBoolean.
					foreach (KeyValuePair<string, object> dv in dic)
					{
						if (dv.Value == null) { cb.StopIssue = null; }
						else if (dv.Value.ToString() == "null") { cb.StopIssue = null; }
						else if (dv.Value.ToString() == "0") { cb.StopIssue = null; }
						else { cb.StopIssue = Convert.ToBoolean(dv.Value); }

						// A save is attempted per entry, and cb is replaced by what Save returns
						// so the next entry works on the saved instance. Each result or rule
						// failure adds a line to the reply.
						if (cb.IsValid)
						{
							cb = cb.Save(); // save to database

							//send confirmation to the viewer:
							sb.AppendLine("Crib-Bin " + cb.CribBin + " was updated.");
						}
						else
						{
							//send the error:
							sb.AppendLine("Crib-Bin" + cb.CribBin + " " + cb.BrokenRulesCollection);
						}

					}
				}
			}
			else
			{
				sb.AppendLine("No changes were committed.");
			}
			// All outcomes come back as one newline-joined message string.
			var retObj = new { message = sb.ToString() };
			return Json(retObj);
            
		}


        /// <summary>
        /// to be overriden in derived controller. Provide object specific implementations of this event 
        /// like caching, loading additional information.
        /// </summary>
        protected virtual void OnCreateObject(BinQuantityChanger newObject)
        {
        }

		#region Properties		
		
		[SiteMapTitle("Title")]
		[Authorize]
		[LicenseSecurity]
		public ActionResult Properties(string id)
		{
			// This is the same view-or-edit permission check used by Bins, guarding the GET page.
			if (ObjectType != null && !HasViewOrEditPermission(ObjectType))
				throw new Exception(UserID + " does not have access to view this page.");

			ViewData["tabindex"] = TabIndex;

			// An already-active bin is reused; otherwise the base selection is taken, and with
			// none the user goes back to the list.
			if (ActiveObject == null)
				ActiveObject = GetSelectedCribBin();

			if (ActiveObject == null)
				return RedirectToAction("Bins");

			// Opening a bin that belongs to another site is refused with a message naming the site
			// to log into.
			if (ActiveObject.GetSiteID() != SiteID)
                throw new Exception(ActiveObject.CribBin + " is not in site: " + SiteID + ". To view " + ActiveObject.CribBin + " log into site: " + ActiveObject.GetSiteID() + ".");

			ViewData["Title"] = "CribBin : " + ActiveObject.CribBin;
			ViewData.Model = ActiveObject;
            return View(ActiveObject);
		}


		/// <summary>
		/// Post Properties by Create/Save buttons of Properties Page.
		/// </summary>
		/// <param name="submitButton">submit button name or form action value</param>
		/// <param name="form">html form elements</param>
		/// <returns></returns>
		[ActionName("Properties")]
		[AcceptVerbs(HttpVerbs.Post)]
		[Authorize]
		public ActionResult Properties(string submitButton, FormCollection form)
		{
			// The edit permission is checked before any posted value is applied to the bin.
			if (ObjectType != null && !HasViewOrEditPermission(ObjectType))
				throw new Exception(UserID + " does not have access to edit this page.");

			// A posted ActiveTab switches TabIndex first, so only the properties of that tab,
			// looked up by GetTabProperties, are read and written.
			if (!string.IsNullOrEmpty(form["ActiveTab"]))
				TabIndex = form["ActiveTab"];

			STATION s = GetSelectedCribBin();

			PropertyPageHelperModel<CribBinModel>.PropertyPageInfo ppInfo = CribBinModel.PropertyPageHelper.GetTabProperties(TabIndex);
			foreach (PropertyPageHelperModel<CribBinModel> ppHelperModel in ppInfo.Properties)
			{
				// Each editor value is read by property name and applied through reflection to the
				// public STATION property of the same name, converted according to its declared
				// type.
				string postedValue = EditorExtension.GetValue<string>(ppHelperModel.PropertyName);
				PropertyInfo pInfo = ReflectHelper.GetProperty(typeof(STATION), ppHelperModel.PropertyName, BindingFlags.Instance | BindingFlags.Public);
				if (pInfo != null)
				{					
					if (pInfo.PropertyType.Equals(typeof(string)) && pInfo.CanWrite)
                    {
                        pInfo.SetValue(s, postedValue, null);

                        // Changing Item registers BinQuantityChanger.Create as the factory STATION
                        // uses for quantity changes.
                        if (ppHelperModel.PropertyName.Equals("Item", StringComparison.OrdinalIgnoreCase))
                            STATION.SetQuantityChangeFactory(BinQuantityChanger.Create);
                    }
					else if (pInfo.PropertyType.Equals(typeof(short)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToInt16(postedValue), null);

					else if (pInfo.PropertyType.Equals(typeof(short?)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToInt16(postedValue), null);

                    else if (pInfo.PropertyType.Equals(typeof(Int32)) && pInfo.CanWrite)
                        pInfo.SetValue(s, Convert.ToInt32(postedValue), null);

					else if (pInfo.PropertyType.Equals(typeof(Int32?)) && pInfo.CanWrite)
					{
						// A null posted value clears only the listed properties. Other nullable
						// int properties keep their current value when nothing is posted.
						if (postedValue != null)
                            pInfo.SetValue(s, Convert.ToInt32(postedValue), null);
						else
						{
							if (ppHelperModel.PropertyName.Equals("MinOrder", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("Maximum", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("OverrideOrderPoint", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("ForceOrder", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("OverrideOrderQuantity", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("OverrideAvgLeadTime", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("OverrideMonthlyUsage", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("OverrideSafetyStock", StringComparison.OrdinalIgnoreCase) ||
								ppHelperModel.PropertyName.Equals("CriticalPoint", StringComparison.OrdinalIgnoreCase)||
								ppHelperModel.PropertyName.Equals("BinCapacity", StringComparison.OrdinalIgnoreCase))
								pInfo.SetValue(s, null, null);

						}

					}
					else if (pInfo.PropertyType.Equals(typeof(byte?)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToByte(postedValue), null);

					else if (pInfo.PropertyType.Equals(typeof(decimal?)) && pInfo.CanWrite)
						pInfo.SetValue(s, string.IsNullOrEmpty(postedValue) ? (decimal?)null : Convert.ToDecimal(postedValue), null);

					else if (pInfo.PropertyType.Equals(typeof(bool)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToBoolean(postedValue), null);

					else if (pInfo.PropertyType.Equals(typeof(bool?)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToBoolean(postedValue), null);
				}

			}

			ViewData.Model = ActiveObject;
			ViewData["tabindex"] = TabIndex;
			// The bin is saved only when valid, and the instance returned by Save becomes
			// ActiveObject.
			if (s.IsValid)
			{
				ActiveObject = s.Save();

				TempData["ObjectConfirm"] = string.Format(FormattingHelper.GetFriendlyName(ActiveObject) + " " +
															ActiveObject.CribBin +
															" was updated.");
			}
			else
			{
				TempData["Error"] = ActiveObject.BrokenRulesCollection.ToString();
			}

			return View(ActiveObject);
		}



		/// <summary>
		/// Resets to the first tab and redirects to Properties for the active bin, taking the base
		/// selection when none is active.
		/// </summary>
		public RedirectToRouteResult New()
		{
			TabIndex = "0";

			if (ActiveObject == null)
				ActiveObject = GetSelectedCribBin();
			return RedirectToAction("Properties", new { id = ActiveObject.CribBin });
		}


		/// <summary>
		/// Callback from Calc button for Station
		/// </summary>
		/// <returns></returns>
		[HttpPost]
		[Authorize]
		public RedirectToRouteResult Calc()
		{
			// This is the same view-or-edit permission check used by the property pages, guarding
			// the recalculation.
			if (ObjectType != null && !HasViewOrEditPermission(ObjectType))
				throw new Exception(UserID + " does not have access to edit this page.");

			// Query keys that match public STATION properties are copied onto the bin. Empty
			// values are skipped, and only string, short, int?, byte and bool properties are
			// handled here.
			IDictionary query = AdvantageWeb.Helper.AdvantageWeb.GetQuery();
			STATION s = GetSelectedCribBin();

			foreach(string key in query.Keys)
			{

				PropertyInfo pInfo = ReflectHelper.GetProperty(typeof(STATION), key, BindingFlags.Instance | BindingFlags.Public);

				string value = query[key] != null ? query[key].ToString() : null;
				if (!string.IsNullOrEmpty(value) && pInfo != null)
				{

					if (pInfo.PropertyType.Equals(typeof(string)) && pInfo.CanWrite)
						pInfo.SetValue(s, value, null);

					else if (pInfo.PropertyType.Equals(typeof(short)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToInt16(value), null);

					else if (pInfo.PropertyType.Equals(typeof(Int32?)) && pInfo.CanWrite)
					{
						pInfo.SetValue(s, Convert.ToInt32(value), null);
					}

					else if (pInfo.PropertyType.Equals(typeof(byte)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToByte(value), null);

					else if (pInfo.PropertyType.Equals(typeof(bool)) && pInfo.CanWrite)
						pInfo.SetValue(s, Convert.ToBoolean(value), null);

				}


			}

			// The plant quantity and on-order figures are reset before ComputeOrderNeed runs, and
			// only then is the bin saved, so the saved order need reflects the reset figures.
			if (s.IsValid)
			{
				s.ResetPlantQuantity();
				s.ResetOnOrder();
				s.ComputeOrderNeed();

				ActiveObject = s.Save();

				TempData["ObjectConfirm"] = string.Format(FormattingHelper.GetFriendlyName(ActiveObject) + " " + ActiveObject.CribBin + " was updated.");
			}
			else
				ModelState.AddModelError("Error", s.BrokenRulesCollection.ToString());


			// The query is expected to carry a "tabindex" entry, which becomes the tab shown after
			// the redirect.
			TabIndex = query["tabindex"].ToString();
			
			ViewData["tabindex"] = TabIndex;
			return RedirectToAction("Properties", new { id = ActiveObject.CribBin });
		}

		/// <summary>
		/// Callback from 'Yes' button call on Receipt#(Changer)
		/// </summary>
		/// <returns></returns>
		[HttpPost]
		public RedirectToRouteResult Yes()
		{

			// Loads the bin named by query["CribBin"] and makes it active, then makes sure a
			// changer is attached, creating one through GetSelectedBinQtyChger if allowed.
			IDictionary query = AdvantageWeb.Helper.AdvantageWeb.GetQuery();

			object id = query["CribBin"];
			ActiveObject = Csla.WORMapper.WORMapperBusinessBase<STATION>.Get(id);
			if (ActiveObject.BinQuantityChanger == null)
				ActiveObject.BinQuantityChanger = GetSelectedBinQtyChger();

			BinQuantityChanger b = (BinQuantityChanger)ActiveObject.BinQuantityChanger;

			// Only the recognized keys are copied onto the changer. IncludeAdjustment and
			// UpdateLastCount are cast directly, so the query must carry real bool values, not
			// strings.
			foreach (string key in query.Keys)
			{
				if (key == "AdjustmentAmount")
				{
					b.AdjustmentAmount = Convert.ToInt32(query["AdjustmentAmount"]);
				}
				else if (key == "Comment" && query["Comment"] != null)
				{
                    b.Comment = query["Comment"].ToString();
				}
				else if (key == "ConsignmentOption")
				{
					b.ConsignmentOption = Convert.ToInt32(query["ConsignmentOption"]);
				}
				else if (key == "IncludeAdjustment")
				{
					object o = query["IncludeAdjustment"];
					bool value = (bool)o;
					b.IncludeAdjustment = value;
				}
				else if (key == "LotNumber" && query["LotNumber"] != null)
				{
					b.LotNumber = query["LotNumber"].ToString();
				}
				else if (key == "NewBinQuantity")
				{
					b.NewBinQuantity = Convert.ToInt32(query["NewBinQuantity"]);
				}
				else if (key == "ReasonCode" && query["ReasonCode"] != null)
				{
                    b.ReasonCode = query["ReasonCode"].ToString();
				}
				else if (key == "UnitCost" && query["UnitCost"] != null)
				{
					b.UnitCost = Convert.ToDecimal(query["UnitCost"]);
				}
				else if (key == "UpdateLastCount")
				{
					object o = query["UpdateLastCount"];
					bool value = (bool)o;
					b.UpdateLastCount = value;
				}
			}

			// Nothing is saved here; the filled changer stays attached to ActiveObject and is
			// picked up by the property page after the redirect.
			ActiveObject.BinQuantityChanger = b;

			return RedirectToAction("Properties", new { id = ActiveObject.CribBin });
		}
		
		/// <summary>
		/// Handles the tab control callback: it stores the tab the client switched to, then
		/// re-renders the tab control for the selected bin.
		/// </summary>
		public ActionResult OnCallback()
		{
			TabIndex = Request.Params["ActiveTabIndex"].ToString();

			return PartialView("CribBinTabControl", GetSelectedCribBin());
		}

		#endregion

		#region Data Lookups

		public ActionResult Cribs()
		{
			// Builds the crib lookup with the same employee-and-site filter that Bins uses.
			IList cribLookupList = null;
		    SQLFilterBuilder filter = string.Empty;

		    EMPLOYEE CurrentEmp = ValviVik.PrireZa.BOL.WxUser.SecurityManager.Global.CurrentEmployee;
		    filter = CurrentEmp.GetCribFilter(SiteID,"Crib");
		    cribLookupList = ObjectListFactory.GetLookupList(typeof (Crib), filter);
			return PartialView(cribLookupList);
		}

		
		public ActionResult Items()
		{
			IList colList = null;
            // Lists every INVENTRY record without a filter.
            colList = ObjectListFactory.GetLookupList(typeof(INVENTRY), string.Empty);
			return PartialView(colList);
		}

		/// <summary>
		/// Offers the other bins matched by the active bin's primary crib-bin filter; the list
		/// stays null when no bin is selected.
		/// </summary>
		public ActionResult STATIONBins()
		{
			IList binLookupList = null;

			if (ActiveObject == null)
				ActiveObject = GetSelectedCribBin();

			if (ActiveObject != null)
			{
				SQLFilterBuilder filter = ActiveObject.GetPrimaryCribBinFilter();
				binLookupList = ObjectListFactory.GetLookupList(typeof(STATION), filter);
			}
			
			return PartialView(binLookupList);
		}

        /// <summary>
        /// Makes sure a bin is active, then returns its changer, creating one when the bin
        /// qualifies.
        /// </summary>
        public ActionResult BinQtyChanger()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedCribBin();

            return PartialView(GetSelectedBinQtyChger());
        }

        /// <summary>
        /// Lists lot numbers for the changer's ItemNumber. It does not create a changer, so with
        /// none attached the view gets null.
        /// </summary>
        public ActionResult LotNo()
        {
            IList lotNoList = null;

            if (ActiveObject == null)
                ActiveObject = GetSelectedCribBin();

			if(BinQtyChger != null)
			{
				lotNoList = LotNumber.GetList("LOTITEMNUMBER={0}", string.Empty, BinQtyChger.ItemNumber) as IList;
			}
            return PartialView(lotNoList);
        }

		public ActionResult ReasonCode()
		{
			// The reason codes come from the TransReason cache rather than a fresh query.
			IList reasonCodeList = TransReason.ReasonCodeCache.GetList() as IList;
			return PartialView(reasonCodeList);
		}

        /// <summary>
        /// Shows the transaction list of the active bin, taking the base selection when none is
        /// active.
        /// </summary>
        public ActionResult Transactions()
        {
            IList transactionList = null;

            if (ActiveObject == null)
                ActiveObject = GetSelectedCribBin();

            transactionList = ActiveObject.TransactionList as IList;

            return PartialView(transactionList);
        }

		#endregion

	}
}
