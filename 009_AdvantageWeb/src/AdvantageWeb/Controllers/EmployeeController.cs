/*
 * Serves the site's employee list and a tabbed property page for one employee, plus partial views
 * and lookups used by the page's grids and tabs. The GET Properties action checks permission and
 * the employee's site, then shows the active employee with its broken rules. The POST action and
 * OnCallback pick a per-tab save helper that copies posted editor or request values onto the
 * employee by reflection. Only the POST action saves, and only when the employee is valid. Two
 * session values carry state between requests: the current tab index and a PasswordChanger that
 * SavePassword stores and the name-tab helpers can mark for immediate expiry.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using System.Text;
using System.Data;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using PrireZa.Web.Base.UI.Controllers;
using PrireZa.Web.Base;
using PrireZa.Web.Base.Util.Helper;
using PrireZa.Web.Base.UI;
using CMDATA;
using Csla;
using Csla.Validation;
using Csla.Core;
using Csla.Data;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;


using DevExpress.Web.Mvc;
using DevExpress.Web.ASPxEditors;
using PrireZa.Web.Base.Util;

namespace AdvantageWeb.Controllers
{
    public class EmployeeController  : PropertyBasePageController<EmployeeController, EMPLOYEE>
    {
       /// <summary>
       /// Kept in session so the chosen tab survives across requests. It reads "0" when nothing is
       /// stored yet. The string is matched against the case labels in the POST Properties action
       /// and OnCallback, so a value with no case saves nothing from the form.
       /// </summary>
       private string TabIndex
       {
           get { return (Session["EmployeeTabIndex"] as string) ?? "0"; }
           set { Session["EmployeeTabIndex"] = value; }
       }
       
       #region Properties

       protected override Type ObjectType
       {
           get { return typeof(EMPLOYEE); }
       }

       private IList<ACCESSCODE> _accessCodeList = null;
       /// <summary>
       /// Fetched on first use and then cached in the field for the life of this controller
       /// instance. The view action and SaveItemAccess, which walks the list by index, both read it
       /// through this property.
       /// </summary>
       private IList<ACCESSCODE> AccessCodeList
       {
           get
           {
               if (this._accessCodeList == null)
               {       
                   _accessCodeList = ACCESSCODE.GetAll("ACCESSCODE");                 
               }
               return _accessCodeList;
           }
       }

       private IList<SecurityGrp> _securitygrpList = null;
       private IList<SecurityGrp> SecurityGrpList
       {
           get
           {
               if (this._securitygrpList == null)
               {
                   _securitygrpList = SecurityGrp.GetAll("SECURITYGRPNAME");
               }
               return _securitygrpList;
           }
       }

       private IList<CraftCode> _craftCodeList = null;
       /// <summary>
       /// Craft codes limited by the site filter built for the current SiteID. The list is cached
       /// like the other lookup lists.
       /// </summary>
       private IList<CraftCode> CraftCodeList
       {
           get
           {
               if (this._craftCodeList == null)
               {
                   _craftCodeList = CraftCode.GetList(SiteFilterHelper.GetCraftCodeFilter(base.SiteID).ToString());
               }
               return _craftCodeList;
           }
       }
       private IList<Crib> _cribAccessList = null;
       /// <summary>
       /// Cribs whose SITEID equals the current site. Each one is added to or removed from the
       /// employee in SaveCribAccess.
       /// </summary>
       private IList<Crib> CribAccessList
       {
           get
           {
               if (this._cribAccessList == null)
               {
                   _cribAccessList = Crib.GetList("SITEID={0}", String.Empty, this.SiteID);
               }
               return _cribAccessList;
           }
       }
       /// <summary>
       /// Set by SaveCribPrivileges from the crib-privileges checkbox and copied into ViewData by
       /// both Properties actions. Until a save sets it, it holds default(SecurityScope).
       /// </summary>
       private SecurityScope _scopeType;
       private bool _cribprivsselectall;
       private bool _itemaccessselectall;

       private EMPLOYEE GetSelectedEmployee()
       {
           return this.GetSelectedObject();
       }

       #endregion

       /// <summary>
       /// Custom field definitions registered for the EMPLOYEE type name, cached on first access.
       /// </summary>
       private IList<DataDictionary> _DDL = null;
       private IList<DataDictionary> DDL
       {
           get
           {
               if (_DDL == null)
               {
                   _DDL = ContextHelper.CustomFieldManager.GetFieldList(typeof(EMPLOYEE).Name);
               }
               return _DDL;
           }  
       }

       #region Employee

       //
       // GET: /Employee/

       [Authorize]
       [LicenseSecurity]
       public ViewResult Employees()
       {
           
           // Unlike the POST, a user without view or edit permission gets an exception here rather
           // than a view result.
           if (ObjectType != null && !this.HasViewOrEditPermission(ObjectType))
               throw new Exception(UserID + " does not" + " have access to view this page.");

           // Clears the object held under the base session key before the list is shown.
           this.Session[OBJECT_SESSION_KEY] = null;
           return View(GetEmployees());
       }

       private IList GetEmployees()
       {
           IList list = null;
           // Starts the filter by converting an empty string, then appends the site condition.
           // Only employees whose EmployeeSiteID equals the logged-in site are listed.
           SQLFilterBuilder filter = (SQLFilterBuilder)string.Empty;
           filter.AppendFormat("EmployeeSiteID={0}", base.SiteID);
           list = ObjectListFactory.GetLookupList(typeof(EMPLOYEE), filter.ToString(), "Id");
           return list;
       }

       /// <summary>
       /// Returns the same site-filtered list as Employees, for grid callbacks that redraw only the
       /// grid.
       /// </summary>
       public ActionResult GridPage()
       {
           return PartialView(GetEmployees());
       }

       [MvcSiteMapProvider.Filters.SiteMapTitle("Title")]
       [Authorize]
       [LicenseSecurity]
       public ActionResult Properties(String id)
       {
           if (ObjectType != null && !this.HasViewOrEditPermission(ObjectType))
               throw new Exception(UserID + " does not" + " have access to view this page.");

           this.ViewData["_scopeType"] = _scopeType;
           this.ViewData["tabindex"] = TabIndex;

           // An object the base class already holds as active is kept. Otherwise the selected
           // employee is loaded. The id argument is not read here.
           if (base.ActiveObject == null)
               base.ActiveObject = GetSelectedEmployee();

           ViewData["Title"] = "Employee : " + base.ActiveObject.Id;

           // Throws with a message that names the employee's own site. For example, an employee of
           // site 2 opened while logged into site 1 is refused.
           if (base.ActiveObject.GetSiteID() != base.SiteID)
               throw new ApplicationException(base.ActiveObject.Id + " is not in site: " + base.SiteID + ". To view " + base.ActiveObject.Id + " log into site: " + base.ActiveObject.GetSiteID() + ".");
           
           ViewData.Model = base.ActiveObject;
           
           // Copies every broken validation rule into ModelState, so the editors show errors on
           // the first display too, not only after a post.
           if (!base.ActiveObject.IsValid)
           {
              foreach (Csla.Validation.BrokenRule br in  base.ActiveObject.BrokenRulesCollection)
              {
                 ModelState.AddModelError(br.Property, br.Description);
              }
           }
           return View();
       }

       [AcceptVerbs(HttpVerbs.Post)]
       [ActionName("Properties")]
       [Authorize]
       public ActionResult Properties(FormCollection form)
       {
           if (ObjectType != null && !this.HasViewOrEditPermission(ObjectType))
               throw new Exception(UserID + " does not have access to edit this page.");

           // A posted ActiveTab replaces the stored tab. When the field is empty, the tab from the
           // earlier request decides which helper runs.
           if (!String.IsNullOrEmpty(form["ActiveTab"]))
               TabIndex = form["ActiveTab"];

           EMPLOYEE emp = this.GetSelectedEmployee();

           // Gives the list of employee properties shown on the current tab. The name and history
           // helpers walk this list.
           var obj = Models.EmployeeModel.PropertyPageHelper.GetTabProperties(TabIndex);

           // Tab "4" and any unknown index have no case, so nothing is copied from the form. The
           // employee is still validated and saved below.
           switch (TabIndex)
           {
               case "0":
                      SaveNameTab(obj, emp);
                      break;
               case "1":
                      SaveDefaultsTab(emp);
                      break;
               case "2":
                      SaveHistoryTab(obj, emp);
                      break;
                case "3":
                      SaveAccessTab(form, emp);
                      break; 
               case "5":
                      SaveCraftCodes(form, emp);
                      break;
               case "6":
                      SaveCribAccess(form, emp);
                      break;
               default:
                      break;
           }

           this.ViewData.Model = base.ActiveObject;

           if (emp.IsValid)
           {
               // Save returns the persisted object, which replaces the active object. The
               // confirmation message uses its Id.
               base.ActiveObject = emp.Save();
               TempData["ObjectConfirm"] = String.Format("Employee " + base.ActiveObject.Id + " was updated.");

               // For types configured for pessimistic reload, a public static Refresh method is
               // called with the saved object when the type defines one.
               if (base.ActiveObject.IsValid && TriggerTableHelper.IsPessimisticReload(base.ActiveObject.GetType().Name))
               {
                  ValviVik.PrireZa.Util.MethodCaller.CallMethodIfImplemented(base.ActiveObject.GetType(), "Refresh", BindingFlags.Public | BindingFlags.Static, base.ActiveObject);
               }             
            }
            else
            {
                // When validation fails nothing is saved. The broken rules go into ModelState so
                // the returned view shows them.
                foreach (Csla.Validation.BrokenRule br in base.ActiveObject.BrokenRulesCollection)
                      base.ModelState.AddModelError(br.Property, br.Description);
            }
           
           // Set again because the view reads both values, and TabIndex may have changed from the
           // posted ActiveTab.
           this.ViewData["_scopeType"] = _scopeType;
           this.ViewData["tabindex"] = TabIndex;
            
           return View(base.ActiveObject);
       }

       /// <summary>
       /// Resets to the first tab and clears the session object, then redirects to the GET
       /// Properties action with id -1.
       /// </summary>
       public RedirectToRouteResult New()
       {
           TabIndex = "0";
           Session[OBJECT_SESSION_KEY] = null;
           return RedirectToAction("Properties", new { id = -1 });
       }

       /// <summary>
       /// Builds a PasswordChanger from the VerifyPassword request value and a credential for the
       /// employee, then attaches it to the employee. The lookup by Id comes first and the selected
       /// employee is used only when it returns null.
       /// </summary>
       public ActionResult SavePassword(string Id)
       {
           TabIndex = "0";
           base.ActiveObject = EMPLOYEE.Get(Id);             

           if (base.ActiveObject == null)
               base.ActiveObject = GetSelectedEmployee(); 
           
           var pc = PasswordChanger.Create();

            var verifypassword = Request.Params["VerifyPassword"];
            pc.NewPasswd = verifypassword;
                     
           pc.Credential = WxCredential.Create(base.ActiveObject, false);
           base.ActiveObject.PasswordChanger = pc;

           // Stored so that a later name-tab save with PasswordExpire checked can set
           // ExpirePasswordImmediately on this same changer.
           Session["EmpPwdChgr"] = pc;

           return PartialView(base.ActiveObject);
       }

       /// <summary>
       /// Like the public SavePassword, but it reads the NewPassword editor and does not store the
       /// changer in session.
       /// </summary>
       private void SavePassword(FormCollection form, EMPLOYEE emp)
      {
           var pc = PasswordChanger.Create();
           pc.NewPasswd = EditorExtension.GetValue<string>("NewPassword");
           pc.Credential = WxCredential.Create(emp, false);
           emp.PasswordChanger = pc;
       }

       public ActionResult CustomFields()
       {
           if (base.ActiveObject == null)
               base.ActiveObject = GetSelectedEmployee();

           ViewData["TableName"] = "EMPLOYEE";

           // Passes the active employee's custom field values to the partial.
           // ViewData["TableName"] tells the view which table they belong to.
           return PartialView(base.ActiveObject.FieldList);
       }

       public ActionResult OnCallback()
       {
          // The tab stored before this request is the one whose editors sent the values, so it is
          // saved first. Then the session switches to the requested tab. For example, moving from
          // tab "2" to "0" copies the history fields and stores "0". A missing ActiveTabIndex
          // parameter throws on ToString.
          var currentTab = TabIndex;
          TabIndex = Request.Params["ActiveTabIndex"].ToString();

          EMPLOYEE emp = this.GetSelectedEmployee();

          var obj = Models.EmployeeModel.PropertyPageHelper.GetTabProperties(currentTab);
               
               // Only tabs "0" to "2" are copied here. Access, craft-code and crib changes are
               // applied only by the full POST, and this action never calls Save.
               switch (currentTab)
               {
                   case "0":
                         SaveNameTab(obj, Request, emp);
                         break;
                   case "1":
                         SaveDefaultsTab(emp);
                         break;
                   case "2":
                         SaveHistoryTab(obj, Request, emp);
                         break;
                   default:
                         break;
               }
          return PartialView("EmployeeTabControl", emp);
       }

       public ActionResult UserInfo()
       {
           // The TableName parameter picks both the entity type to list and the name of the
           // partial view that renders it.
           string UserTableName = Request.Params["TableName"].ToString(); 
           
           // The default is six empty slots. A posted comma list replaces it with as many entries
           // as it has. GetUserFilter reads slot FROMIDType-1, so the k-th value belongs to
           // dependency type k.
           string[] UserValues = new string[6];

           if (Request.Params["UserValues"] != null)
                 UserValues = Request.Params["UserValues"].ToString().Split(new char[] { ',' });

           Type entityType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(UserTableName); 
           IList list = null;

           SQLFilterBuilder filter = GetUserFilter(UserTableName, UserValues);
           list = ObjectListFactory.GetLookupList(entityType, filter);
           return PartialView(UserTableName, list);
       }

       public ActionResult CribPrivilges()
       {  
 	      return PartialView(SecurityGrpList);
       }

       public ActionResult ItemAccess()
       {
           return PartialView(AccessCodeList);
       }

       public ActionResult Transactions()
       {
           IList list = null;

           if (base.ActiveObject == null)
               base.ActiveObject = GetSelectedEmployee(); 

           // Lists the transactions held by the active employee, loading the selected one first if
           // none is active.
           list = base.ActiveObject.TransactionList;
         
           return PartialView(list);
       }
      
      public ActionResult CraftCodes()
      {
          return PartialView(CraftCodeList);
      }
       
      public ActionResult CribAccess()
      {
          return PartialView(CribAccessList);
      }

      public ActionResult Supervisor()
      {
          IList list = null;

          // Lists the site's employees except the one being edited, so the list offered as
          // supervisors leaves out the employee itself.
          SQLFilterBuilder filter = (SQLFilterBuilder)string.Empty;
          filter.AppendFormat("EmployeeSiteID={0} and ID <> {1}", base.SiteID, base.ObjectId);

          list = ObjectListFactory.GetLookupList(typeof(EMPLOYEE), filter);

          return PartialView(list);
      }

      /// <summary>
      /// Reads each tab property from its editor. The two checkbox fields become "1" when the
      /// editor gives "True" and "0" otherwise, including null. Strings are written as they are and
      /// byte? goes through Convert.ToByte. DateTime? is read again as a date and rebuilt from its
      /// short date string, which drops the time part; a null date clears the property. Properties
      /// of any other type are left unchanged.
      /// </summary>
      private void SaveNameTab(Models.PropertyPageHelperModel<Models.EmployeeModel>.PropertyPageInfo obj, EMPLOYEE emp)
      {
          foreach (var p in obj.Properties)
          {
              PropertyInfo pi = ReflectHelper.GetProperty(typeof(EMPLOYEE), p.PropertyName);

              string v = EditorExtension.GetValue<string>(p.PropertyName);
              if(p.PropertyName == "EmployeeInactive")
              {
                   if (v == "True")
                    v = "1";
              else
                    v = "0";
              }
              else if (p.PropertyName == "PasswordExpire")
              {
                  if (v == "True") 
                  {
                      v = "1";
                      // A checked PasswordExpire also flags the PasswordChanger that SavePassword
                      // left in session, if there is one.
                      var pc = Session["EmpPwdChgr"] as PasswordChanger;
                       if (pc != null)
                           pc.ExpirePasswordImmediately = true;
                  }
                   else
                    v = "0";
              }

              if (pi != null)
              {
                  if (pi.PropertyType.Equals(typeof(string)) && pi.CanWrite)
                      pi.SetValue(emp, v, null);
                  else if (pi.PropertyType.Equals(typeof(byte?)))
                      pi.SetValue(emp, Convert.ToByte(v), null);
                  else if (pi.PropertyType.Equals(typeof(DateTime?)))
                  {
                      DateTime? dt = EditorExtension.GetValue<DateTime?>(p.PropertyName);                        
                      
                      if(dt.HasValue)
                         pi.SetValue(emp, Convert.ToDateTime(dt.Value.ToShortDateString()), null);
                      else
                         pi.SetValue(emp, dt, null);
                  }
              }
          }

          // Custom fields are saved only by this editor-based overload, not by the request-based
          // one used in callbacks.
          SaveCustomFieldsData();
      }

      /// <summary>
      /// The callback form of SaveNameTab reads raw request parameters. A property that is absent
      /// or sent as the text "null" is skipped, so only posted fields change.
      /// </summary>
      private void SaveNameTab(Models.PropertyPageHelperModel<Models.EmployeeModel>.PropertyPageInfo obj, HttpRequestBase Request, EMPLOYEE emp)
      {
          foreach (var p in obj.Properties)
          {
              PropertyInfo pi = ReflectHelper.GetProperty(typeof(EMPLOYEE), p.PropertyName);

              string v = Request.Params.Get(p.PropertyName);
              if (v != null && v != "null")
              {
                      if (p.PropertyName == "EmployeeInactive")
                      {
                          if (v == "True")
                              v = "1";
                          else
                              v = "0";
                      }
                      else if (p.PropertyName == "PasswordExpire")
                      {
                          if (v == "True")
                          {
                              v = "1";
                              var pc = Session["EmpPwdChgr"] as PasswordChanger;
                              if (pc != null)
                                  pc.ExpirePasswordImmediately = true;
                          }
                          else
                              v = "0";
                      }

                   if (pi != null)
                    {
                        if (pi.PropertyType.Equals(typeof(string)) && pi.CanWrite)
                            pi.SetValue(emp, v, null);
                        else if (pi.PropertyType.Equals(typeof(byte?)))
                            pi.SetValue(emp, Convert.ToByte(v), null);
                        else if (pi.PropertyType.Equals(typeof(DateTime?)))
                        {
                            // The date still comes from the editor rather than the request. A null
                            // date leaves the property unchanged here, while the editor overload
                            // clears it.
                            DateTime? dt = EditorExtension.GetValue<DateTime?>(p.PropertyName);

                            if (dt.HasValue)
                                pi.SetValue(emp, Convert.ToDateTime(dt.Value.ToShortDateString()), null);
                        }
                    }
              }
           }
      }

      /// <summary>
      /// Editor validation handler. It shows the first broken rule whose property matches the
      /// editor's Name as that editor's error text. Senders that are not EditorSettings are
      /// ignored.
      /// </summary>
      protected void OnPropertyValidation(object sender, ValidationEventArgs e)
      {
           var settings = sender as EditorSettings;

            if (settings != null)
            {
                var rule = base.ActiveObject.BrokenRulesCollection.GetFirstMessage(settings.Name);
                if (rule != null)
                {
                    e.IsValid = false;
                    e.ErrorText = rule.Description;
                }
            }
      }

      /// <summary>
      /// For each custom field defined for the active object's type, reads the editor named by the
      /// column. If that gives null, it reads the editor named by DataSrcTable. Names are matched
      /// case-insensitively against the object's FieldList. Fields without a posted value, or
      /// without a match, keep their current value.
      /// </summary>
      private void SaveCustomFieldsData()
      {
          IList<DataDictionary> list = ContextHelper.CustomFieldManager.GetFieldList(base.ActiveObject.GetType().Name);
          if (list != null)
          {
              foreach (DataDictionary item in list)
              {
                  string val = EditorExtension.GetValue<string>(item.ColumnName);
                  if(val == null && item.DataSrcTable != null)
                          val = EditorExtension.GetValue<string>(item.DataSrcTable);

                  if(val != null)
                  {  
                      CustomField c = base.ActiveObject.FieldList.FirstOrDefault(x => x.Name.Equals(item.ColumnName, StringComparison.OrdinalIgnoreCase));
                      if (c != null)
                          c.Value = val;
                  }
              }
          }
      }

      private void SaveCribAccess(FormCollection form, EMPLOYEE emp)
      {
          // The hidden field holds the complete comma-separated selection of CribMember values.
          // For "3,7", cribs 3 and 7 are added and every other site crib is removed. Matching is
          // exact string comparison, and a missing field makes Split throw.
          string selected = form["hiddenFieldCribAccess"];
          string[] selectedCribAccess = selected.Split(new char[] { ',' });

          if (selectedCribAccess != null)
          {
              for (int i = 0; i < CribAccessList.Count; i++)
              {
                  Crib item = CribAccessList[i];
                  if (selectedCribAccess.Contains(item.CribMember.ToString()))
                      emp.AddCrib(item);
                  else
                      emp.RemoveCrib(item);
              }
          }
      }

      private void SaveCraftCodes(FormCollection form, EMPLOYEE emp)
      {
          // Same add-or-remove pass as SaveCribAccess, matched on CraftCodeMember. Each of the
          // site's craft codes is applied whether or not it changed.
          string selected = form["hiddenFieldCraftCode"];
          string[] selectedCraftCodes = selected.Split(new char[] { ',' });

          if (selectedCraftCodes != null)
          {
              for (int i = 0; i < CraftCodeList.Count; i++)
              {
                  CraftCode item = CraftCodeList[i];
                  if (selectedCraftCodes.Contains(item.CraftCodeMember))
                      emp.AddCraftCode(item);
                  else
                      emp.RemoveCraftCode(item);
              }
          }
      }

      /// <summary>
      /// The access tab posts crib privileges and item access together, so both are applied from
      /// one form.
      /// </summary>
      private void SaveAccessTab(FormCollection form, EMPLOYEE emp)
      {
 	      SaveCribPrivileges(form, emp);    
          SaveItemAccess(form, emp);
      }

      private void SaveCribPrivileges(FormCollection form, EMPLOYEE emp)
      {
          string selected = form["hiddenFieldCribPrivs"];
          string[] selectedPrivs = selected.Split(new char[] { ',' });
       
          if (selectedPrivs != null)
          {
               // A checked cbCribPrivileges selects the Empty scope and an unchecked one selects
               // Member. A null editor value converts to false, and text that is not a boolean
               // makes Convert.ToBoolean throw.
               bool y_security = Convert.ToBoolean(EditorExtension.GetValue<string>("cbCribPrivileges"));

               if(y_security)
                     this._scopeType = SecurityScope.Empty;
               else
                     this._scopeType = SecurityScope.Member;

               //  previlege to check employees privilege
               EMPLOYEE currUser = EMPLOYEE.Get(ContextHelper.UserID);

             // The logged-in user, loaded in the line above, decides which groups this save may
             // change.
             for (int i = 0; i < SecurityGrpList.Count; i++)
                {
                    // A group is added or removed only in these cases: the logged-in user has the
                    // Misc:Security permission in the chosen scope, or belongs to that group in
                    // that scope, or, in Member scope, the edited employee already has the group.
                    // Every other group is left as it was, whatever the hidden field says.
                    SecurityGrp secItem = SecurityGrpList[i];
                  
                    // check new saving security group and editing employee security groups
                    if (!((this._scopeType != SecurityScope.Member || emp.FindSecurityGroup(secItem.SecurityGrpId, SecurityScope.Member) == null) &&
                            currUser.FindSecurityGroup(secItem.SecurityGrpId, this._scopeType) == null)
                            || currUser.HasPermission("Misc:Security", this._scopeType))
                    {
                        if (selectedPrivs.Contains(secItem.SecurityGrpId.ToString()))
                            emp.AddSecurityGroup(secItem, this._scopeType);
                        else
                            emp.RemoveSecurityGroup(secItem, this._scopeType);
                    }
                }
           }
      }

      private void SaveItemAccess(FormCollection form, EMPLOYEE emp)
      {
          // Walks AccessCodeList in its own order and appends each selected ACCESSCODE through its
          // ToString, with no separator. So a selection of "B,A" is stored in list order. When
          // nothing matches, AccessCode is set to null rather than an empty string.
          string selected = form["hiddenFieldItemAccess"];
          string[] selectedItemAccess = selected.Split(new char[] { ',' });

          if (selectedItemAccess != null)
          {
              StringBuilder selectedItemAccessChanged = new StringBuilder();

              for (int i = 0; i < AccessCodeList.Count; i++)
              {
                  ACCESSCODE item = AccessCodeList[i];
                  if (selectedItemAccess.Contains(item.AccessCode))
                  {
                      selectedItemAccessChanged.Append(item);
                  }
              }
              if (selectedItemAccessChanged.Length > 0)
                  emp.AccessCode = selectedItemAccessChanged.ToString();
              else
                  emp.AccessCode = null;


          }
      }

       /// <summary>
       /// Writes string, Int16, int? and byte? properties by Convert, and a null value converts to
       /// 0. Decimals that are empty become null. The byte read into d is not passed anywhere.
       /// </summary>
       private void SaveHistoryTab(Models.PropertyPageHelperModel<Models.EmployeeModel>.PropertyPageInfo obj, EMPLOYEE emp)
       {
           byte d = 0;

           foreach (var p in obj.Properties)
            {
                PropertyInfo pi = ReflectHelper.GetProperty(typeof(EMPLOYEE), p.PropertyName);
                string v = EditorExtension.GetValue<string>(p.PropertyName);

                if (pi.PropertyType.Equals(typeof(byte?)))
                {
                    d = EditorExtension.GetValue<Byte>(p.PropertyName);
                }

                if (pi != null)
                {
                    if (pi.PropertyType.Equals(typeof(string)) && pi.CanWrite)
                        pi.SetValue(emp, v, null);
                    else if (pi.PropertyType.Equals(typeof(Int16)) && pi.CanWrite)
                        pi.SetValue(emp, Convert.ToInt16(v), null);
                    else if (pi.PropertyType.Equals(typeof(int?)) && pi.CanWrite)
                        pi.SetValue(emp, Convert.ToInt32(v), null);
                    else if (pi.PropertyType.Equals(typeof(byte?)) && pi.CanWrite)
                        pi.SetValue(emp, Convert.ToByte(v), null);
                    else if (pi.PropertyType.Equals(typeof(decimal?)))
                    {
                        if (string.IsNullOrEmpty(v))
                        {
                            pi.SetValue(emp, null, null);
                        }
                        else
                        {
                            decimal parsedDecimalOut;
                            // When parsing fails, every occurrence of the first character is
                            // removed and the rest is converted. For example, "$12.50" becomes
                            // "12.50". If the remainder is still not a number, Convert.ToDecimal
                            // throws.
                            if (decimal.TryParse(v, out parsedDecimalOut))
                                pi.SetValue(emp, parsedDecimalOut, null);
                            else
                            {
                                string s = v.Replace(v.Remove(1), string.Empty);
                                pi.SetValue(emp, Convert.ToDecimal(s), null);
                            }
                        }
                    }
                }
            }
       }

       /// <summary>
       /// Request-based twin of SaveHistoryTab used by OnCallback. For decimals it treats the text
       /// "null" like an empty value and clears the property.
       /// </summary>
       private void SaveHistoryTab(Models.PropertyPageHelperModel<Models.EmployeeModel>.PropertyPageInfo obj, HttpRequestBase Request, EMPLOYEE emp)
       {
           byte d = 0;
           
           foreach (var p in obj.Properties)
           {
               PropertyInfo pi = ReflectHelper.GetProperty(typeof(EMPLOYEE), p.PropertyName);
               string v = Request.Params.Get(p.PropertyName);

               if (pi.PropertyType.Equals(typeof(byte?)))
               {
                     d = Convert.ToByte(v);
               }

               if (pi != null)
               {
                 if (pi.PropertyType.Equals(typeof(string)) && pi.CanWrite)
                      pi.SetValue(emp, v, null);
                  else if (pi.PropertyType.Equals(typeof(Int16)) && pi.CanWrite)
                      pi.SetValue(emp, Convert.ToInt16(v), null);
                  else if (pi.PropertyType.Equals(typeof(int?)) && pi.CanWrite)
                      pi.SetValue(emp, Convert.ToInt32(v), null);
                  else if (pi.PropertyType.Equals(typeof(byte?)) && pi.CanWrite)
                      pi.SetValue(emp, Convert.ToByte(v), null);
                  else if (pi.PropertyType.Equals(typeof(decimal?)))
                    {
                        if (string.IsNullOrEmpty(v) || v == "null")
                        {
                            pi.SetValue(emp, null, null);
                        }
                        else
                        {
                           decimal parsedDecimalOut;
                            if(decimal.TryParse(v, out parsedDecimalOut))
                                 pi.SetValue(emp, parsedDecimalOut, null);
                             else
                             {
                                 string s = v.Replace(v.Remove(1), string.Empty);
                                 pi.SetValue(emp, Convert.ToDecimal(s), null);
                             }
                        }
                    }
               }
           }
       }

       /// <summary>
       /// Copies the default value for every user table into the EMPLOYEE string property named by
       /// its FieldName, from the request parameter "tb" plus that name. A parameter that is absent
       /// gives null, which passes the "null" text check and clears the property. Non-string
       /// properties are not touched.
       /// </summary>
       private void SaveDefaultsTab(EMPLOYEE emp)
       {
           foreach (ValviVik.PrireZa.Data.Util.UserTableInfo item in ValviVik.PrireZa.Data.Util.UserTableInfoList.GlobalList)
           {
               PropertyInfo pi = ReflectHelper.GetProperty(typeof(EMPLOYEE), item.FieldName);

               string v = Request.Params.Get("tb" + item.FieldName);
               if (pi != null && v != "null")
               {
                   if (pi.PropertyType.Equals(typeof(string)) && pi.CanWrite)
                       pi.SetValue(emp, v, null);

               }
           }
       }

       /// <summary>
       /// An unknown table name returns the empty filter. Otherwise rows are limited to the current
       /// site. Dependent tables are also filtered by the parent value at slot FROMIDType-1; for
       /// example, type 3 reads uservalues[2], and type 7 adds no dependency condition. Last,
       /// inactive rows are excluded, using the employee column when the table maps to EMPLOYEE.
       /// </summary>
       private SQLFilterBuilder GetUserFilter(string UserTable, string[] uservalues)
      {
           bool found = false;

           SQLFilterBuilder filter = (SQLFilterBuilder)string.Empty;
           ValviVik.PrireZa.Data.Util.UserTableInfo utable = ValviVik.PrireZa.Data.Util.UserTableInfoList.GlobalList[UserTable];

           if (utable != null)
           {
               string sortField = string.Empty;

               filter.AppendFormat("UserSiteID = {0}", base. SiteID);

               if (utable.IsDependentItem)
               {
                   int FROMIDType = utable.GetFromIDType;
                   if (FROMIDType == 7)
                   {
                   }
                   else
                   {
                       int index = FROMIDType - 1;
                       if (!String.IsNullOrEmpty(uservalues[index]))
                           ValviVik.PrireZa.Data.Util.UserTableInfo.AppendUserDependencyFilter(filter, uservalues[index], FROMIDType, utable.TableNumber);
                   }
               }

               if (!found)
               {
                   string sortFile;
                   if (utable.TableObjectType == typeof(ValviVik.PrireZa.Data.EMPLOYEE))
                   {
                       sortFile = "(EMPLOYEEINACTIVE=0 OR EMPLOYEEINACTIVE IS NULL)";
                   }
                   else
                       sortFile = "(USERINACTIVE=0 OR USERINACTIVE IS NULL)"; 

                   filter.AppendWhereSQL("AND", sortFile);
                   
               }
           }

           return filter;
       }
       #endregion

        #region OVERRIDES

       /// <summary>
       /// A new employee belongs to the logged-in site, and a null Id becomes an empty string.
       /// </summary>
       protected override void OnCreateObject(EMPLOYEE newObject)
       {
          base.OnCreateObject(newObject);
          newObject.EmployeeSiteID = base.SiteID;

          if (newObject.Id == null)
                newObject.Id = string.Empty;
       }
      
       #endregion

   }
}
