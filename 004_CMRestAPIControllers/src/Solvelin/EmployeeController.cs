/*
 * Exposes HTTP endpoints that create or update, delete and read employee records, and that add or
 * remove an employee's craft codes and security groups. Each action loads records by key with the
 * static Get, changes them, then calls Save and keeps the object Save returns. The upsert first
 * makes sure the site profile and the four user lookup records the employee points to exist, then
 * writes the employee. When a lookup finds nothing, most actions answer BadRequest with a message.
 * The two security-group actions share GetSecurityGrp, which looks up a group by number first and
 * by name second.
 */
using System;
using System.Linq;
using System.Web.Http;
using CMRestBase;
using Swashbuckle.Swagger.Annotations;
using CMRestAPI.Models.Solvelin.ResponseModels;
using CMRestAPI.Filters.Solvelin;
using ValviVik.PrireZa.Data;
using CMRestAPI.Models.Solvelin;
using Swashbuckle.Examples;
using Csla.WORMapper;

namespace CMRestAPI.Controllers.Solvelin
{
	[SolvelinAuthorization]
	[SwaggerOperationFilter(typeof(SolvelinAPIKeyParameter))]
	[RoutePrefix("api/v1")]
	public class EmployeeController : BaseController
	{
		#region Employee actions---------------------------------------------

		[Route("solvelin/employee/")]
		[SwaggerRequestExample(typeof(EmployeeModel), typeof(EmployeeModelExample))]
		[HttpPost]
		public IHttpActionResult Employee(EmployeeModel employeeModel)
		{
			// If no site profile has the model's site ID, one is created, so the user and employee
			// records written below point to an existing site. An existing profile is not changed.
			if (SiteProfile.Get(employeeModel.EmployeeSiteID) == null)
			{
				SiteProfile s = SiteProfile.Create();
				s.SiteID = employeeModel.EmployeeSiteID;
				s.Save();
			}

			// Each of the four user records is upserted the same way: fetched by the model's ID,
			// created if absent, then given the employee's site and the ID as both Id and Name.
			// The object Save returns replaces the local one.
			User1 u1 = User1.Get(employeeModel.User1ID);
			if (u1 == null)
			{
				u1 = User1.Create();
			}
			u1.UserSiteID = employeeModel.EmployeeSiteID;
			u1.Id = employeeModel.User1ID;
			u1.Name = employeeModel.User1ID;
			u1 = u1.Save();

			User2 u2 = User2.Get(employeeModel.User2ID);
			if (u2 == null)
			{
				u2 = User2.Create();
			}
			u2.UserSiteID = employeeModel.EmployeeSiteID;
			u2.Id = employeeModel.User2ID;
			u2.Name = employeeModel.User2ID;
			u2 = u2.Save();

			User3 u3 = User3.Get(employeeModel.User3ID);
			if (u3 == null)
			{
				u3 = User3.Create();
			}
			u3.UserSiteID = employeeModel.EmployeeSiteID;
			u3.Id = employeeModel.User3ID;
			u3.Name = employeeModel.User3ID;
			u3 = u3.Save();

			User4 u4 = User4.Get(employeeModel.User4ID);
			if (u4 == null)
			{
				u4 = User4.Create();
			}
			u4.UserSiteID = employeeModel.EmployeeSiteID;
			u4.Id = employeeModel.User4ID;
			u4.Name = employeeModel.User4ID;
			u4 = u4.Save();

			// An existing employee is updated in place, and only a new one gets its Id set, so
			// this action never rewrites a stored key.
			EMPLOYEE employee = EMPLOYEE.Get(employeeModel.EmployeeID);

			if (employee == null)
			{
                employee = ValviVik.PrireZa.Data.EMPLOYEE.Create(); 
                employee.Id = employeeModel.EmployeeID;
			}

            employee.FirstName = employeeModel.FirstName;
            employee.LastName = employeeModel.LastName;
			employee.EmployeeSiteID = employeeModel.EmployeeSiteID;
            {
                // EmployeePassword is set by reflection with IgnoreCase, so whichever public
                // instance property matches that name in any letter case receives the value. If no
                // property matches, GetProperty returns null and the call throws.
                Type objectType = employee.GetType();
                objectType.GetProperty("EmployeePassword", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty).SetValue(employee, employeeModel.EmployeePassword, null); 
            }
            employee.BadgeNumber = employeeModel.BadgeNumber;
            employee.EmployeeEMailAddress = employeeModel.EmployeeEmailAddress;
			employee.EmployeeLocalID = employeeModel.EmployeeLocalID;
			employee.Supervisor = employeeModel.Supervisor;
            // The global setting decides which of the two access-code fields gets the model's
            // value. The other field keeps whatever it held before.
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.UseExtendedItemAccessCodes)
            {
                employee.AccessCodeEx = employeeModel.AccessCode; 
            }
            else
            {
                employee.AccessCode = employeeModel.AccessCode; 
            }
            employee.User1 = employeeModel.User1ID;
            employee.User2 = employeeModel.User2ID;
            employee.User3 = employeeModel.User3ID;
            employee.User4 = employeeModel.User4ID;
            // A null access level is stored as 0.
            employee.EmployeeAccessLevel = employeeModel.EmployeeAccessLevel ?? 0;
            {
                // Each upsert stamps the update user as the literal "System" and the update date
                // as the server's local time, again through case-insensitive reflection.
                Type objectType = employee.GetType();
                objectType.GetProperty("EmployeeUpdateuid", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty).SetValue(employee, "System", null);
                objectType.GetProperty("EmployeeUpdatedate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty).SetValue(employee, DateTime.Now, null); 
            }
			employee = employee.Save();

			return Ok();

		}

		[Route("solvelin/employee/{id}")]
		[HttpDelete]
		public IHttpActionResult DeleteEmployee(String id)
		{
			// Delete only marks the record and Save commits it. A missing id still returns Ok, so
			// repeating the call gives the same result.
			var employee = EMPLOYEE.Get(id);
			if (employee != null)
			{
				employee.Delete();
				employee.Save();
			}

			return Ok();
		}

		#endregion

		#region Employee queries---------------------------------------------

		[Route("solvelin/employee/{id}")]
		[SwaggerResponse(200, "Return Employee record", typeof(EMPLOYEE))]
		[SwaggerResponse(404, "Employee not found")]
		[HttpGet]
		public IHttpActionResult QueryEmployee(String id)
		{
			var employee = EMPLOYEE.Get(id);

			if (employee == null)
			{
				return BadRequest(String.Format("Record '{0}' does not exist", id));
			}

			return Ok(employee);
		}

        [Route("solvelin/employee/security/{id}")]
        [SwaggerResponse(200, "Return Employee Security record", typeof(EmployeeSecurityGrpResponseModel))]
        [SwaggerResponse(404, "Employee not found")]
        [HttpGet]
        public IHttpActionResult QueryEmployeeSecurity(string id)
        {
            var employee = EMPLOYEE.Get(id);

            if (employee == null)
            {
                return BadRequest(string.Format("Record '{0}' does not exist", id));
            }

            var resp = new EmployeeSecurityGrpResponseModel();
            resp.EmployeeID = employee.Id;
            // Only the first entry of PrimarySecurityGroupList is reported. When the list is
            // empty, SecurityGrpNo keeps its default.
            if ((employee.PrimarySecurityGroupList.FirstOrDefault() != null))
            {
                resp.SecurityGrpNo = employee.PrimarySecurityGroupList.FirstOrDefault().SecurityGrpId;
            }
            resp.EmployeeSiteID = employee.EmployeeSiteID;
            // A null EmployeeInactive counts as 0, so the employee is reported active. Any nonzero
            // value converts to true; for example 1 gives IsActive false.
            resp.IsActive = !System.Convert.ToBoolean(employee.EmployeeInactive ?? 0);

            return Ok(resp);
        }
        #endregion

        #region EmployeeCraft actions---------------------------------------------

        [Route("solvelin/employeecraft/")]
		[SwaggerRequestExample(typeof(EmployeeCraftCodeModel), typeof(EmployeeCraftModelExample))]
		[HttpPost]
		public IHttpActionResult AddEmployeeCraft(EmployeeCraftCodeModel employeeModel)
		{
			var employee = EMPLOYEE.Get(employeeModel.EmployeeID);
			var code = CraftCode.Get(employeeModel.CraftCode);

			// Both the employee and the craft code must exist. The message names the employee ID
			// even when only the craft code is missing.
			if (employee == null || code == null)
			{
				return BadRequest(String.Format("Record '{0}' does not exist", employeeModel.EmployeeID));
			}

			employee.AddCraftCode(code);
			employee = employee.Save();

			return Ok();
		}

		[Route("solvelin/employeecraft/")]
		[SwaggerRequestExample(typeof(EmployeeCraftCodeModel), typeof(EmployeeCraftModelExample))]
		[HttpDelete]
		public IHttpActionResult RemoveEmployeeCraft(EmployeeCraftCodeModel employeeModel)
		{
			var employee = EMPLOYEE.Get(employeeModel.EmployeeID);
			var code = CraftCode.Get(employeeModel.CraftCode);

			if (employee == null || code == null)
			{
				return BadRequest(String.Format("Record '{0}' does not exist", employeeModel.EmployeeID));
			}

			employee.RemoveCraftCode(code);
			employee = employee.Save();

			return Ok();
		}
		#endregion

		#region EmployeeSecurityGrp actions---------------------------------------------

		[Route("solvelin/employeesecuritygrp/")]
		[SwaggerRequestExample(typeof(EmployeeSecurityGrpModel), typeof(EmployeeSecurityGrpModelExample))]
		[HttpPost]
		public IHttpActionResult AddEmployeeSecurityGrp(EmployeeSecurityGrpModel employeeModel)
		{
			var employee = EMPLOYEE.Get(employeeModel.EmployeeID);
			
			if (employee == null)
			{
				return BadRequest(String.Format("Employee '{0}' does not exist", employeeModel.EmployeeID));
			}

			// The group is resolved only after the employee is found, so an unknown employee is
			// reported before an unknown group.
			SecurityGrp grp = GetSecurityGrp(employeeModel);

			if (grp == null)
			{
				return BadRequest(String.Format("SecurityGrp '{0}' does not exist", employeeModel.SecurityGrpName));
			}

			employee.AddSecurityGroup(grp);
			employee = employee.Save();

			return Ok();
		}

		[Route("solvelin/employeesecuritygrp/")]
		[SwaggerRequestExample(typeof(EmployeeSecurityGrpModel), typeof(EmployeeSecurityGrpModelExample))]
		[HttpDelete]
		public IHttpActionResult RemoveEmployeeSecurityGrp(EmployeeSecurityGrpModel employeeModel)
		{
			var employee = EMPLOYEE.Get(employeeModel.EmployeeID);

			if (employee == null)
			{
				return BadRequest(String.Format("Employee '{0}' does not exist", employeeModel.EmployeeID));
			}

			SecurityGrp grp = GetSecurityGrp(employeeModel);

			if (grp == null)
			{
				return BadRequest(String.Format("SecurityGrp '{0}' does not exist", employeeModel.SecurityGrpName));
			}

			employee.RemoveSecurityGroup(grp);
			employee = employee.Save();

			return Ok();
		}

		#endregion

        #region private methods

		/// <summary>
		/// A SecurityGrpNo above 0 wins: number 5 with name "X" calls Get(5) and ignores the name.
		/// A null or non-positive number falls back to the first group whose SecurityGrpName
		/// matches. With neither given, the result is null, which callers turn into BadRequest. The
		/// ?? 0 branch is never reached, because a null number fails the &gt; 0 test.
		/// </summary>
		private SecurityGrp GetSecurityGrp(EmployeeSecurityGrpModel employeeModel)
		{
			SecurityGrp grp = null;
			if (employeeModel.SecurityGrpNo > 0)
			{
				grp = SecurityGrp.Get(employeeModel.SecurityGrpNo ?? 0);
			}
			else if (!String.IsNullOrEmpty(employeeModel.SecurityGrpName))
			{
				grp = SecurityGrp.GetFirst("SecurityGrpName={0}", string.Empty, employeeModel.SecurityGrpName);
			}

			return grp;
		}

		#endregion
	}
}
