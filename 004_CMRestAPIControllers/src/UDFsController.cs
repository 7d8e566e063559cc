/*
 * Serves read-only lists, single records and counts for the numbered user-defined tables. The udf
 * parameter selects the table. GetList and GetUDF resolve the table through
 * UserTableInfoList.GlobalList at index udf - 1, while GetCount maps udf directly to User1–User6.
 * CostCentersList does the list query: it builds one SQL filter from dependency, criteria, site,
 * crib-site and inactive conditions, then runs it with the criteria's sort and paging.
 */
using System;
using System.Web.Http;
using CMRestBase;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using CMRestBase.Models;
using System.Linq;
using System.Collections;
using Csla.Core;
using System.Collections.Generic;
using CMRestBase.Resources;
using Swashbuckle.Swagger.Annotations;
using CMRestAPI.Filters;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;

namespace CMRestAPI.Controllers
{
  [RoutePrefix("api/v1")]
  [CmAuthorize]
  [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
  public class UDFsController : BaseController
  {
    [Route("mobile/udfs")]
    [Route("vending/udfs")]
    [HttpGet]
    [SwaggerResponse(System.Net.HttpStatusCode.OK, "UDFs", typeof(List<UDFRecord>))]
    public IHttpActionResult GetList(int udf, Criteria criteria = null, bool? cribfilter = null, string siteid = null, DependentItem dependentitem = null)
    {
      // The udf value is 1-based, so udf 1 reads GlobalList[0]. The Employee table is converted to
      // SimpleEmployee records rather than UDFRecord.
      UserTableInfo utInfo = UserTableInfoList.GlobalList[udf - 1];
      var udfs = CostCentersList(udf, criteria, cribfilter, siteid, dependentitem);

      // The table name is compared trimmed and lower-cased here, unlike the case-sensitive switch
      // in CostCentersList.
      if (utInfo.Table.ToLower().Trim() != "employee")
      {
        return Ok(udfs.Cast<IUserTableData>().Select(q => new UDFRecord().ConvertFrom(q)));
      }
      else
      {
        return Ok(BaseController<SimpleEmployee, EMPLOYEE>.ConvertList(udfs));
      }
    }

    public static System.Collections.IList CostCentersList(int udf, Criteria criteria, bool? cribfilter, string siteid, DependentItem dependentitem)
    {
      var builder = new Csla.WORMapper.SQLFilterBuilder();

      UserTableInfo utInfo = UserTableInfoList.GlobalList[udf - 1];

      // The dependency filter applies only when a dependentitem was sent and the table is marked
      // as dependent.
      if (dependentitem != null && udf >= 0 && utInfo.IsDependentItem)
      {
        var item = string.Empty;

        // GetFromIDType picks which dependentitem field holds the parent ID: 7 means employee and
        // 1–6 mean user1–user6. Any other value leaves the item empty.
        if (utInfo.GetFromIDType == 7)
          item = dependentitem.employee;
        else
        {
          switch (utInfo.GetFromIDType)
          {
            case 1:
              item = dependentitem.user1;
              break;
            case 2:
              item = dependentitem.user2;
              break;
            case 3:
              item = dependentitem.user3;
              break;
            case 4:
              item = dependentitem.user4;
              break;
            case 5:
              item = dependentitem.user5;
              break;
            case 6:
              item = dependentitem.user6;
              break;
            default:
              break;
          }
        }

        // An empty employee ID skips the filter for type 7, but for every other type the filter is
        // appended even with an empty item.
        if (!string.IsNullOrEmpty(item) || utInfo.GetFromIDType != 7)
          UserTableInfo.AppendUserDependencyFilter(builder, item, utInfo.GetFromIDType, utInfo.TableNumber);
      }


      // If Table matches none of the cases, the query uses User1. The match is exact and
      // case-sensitive.
      Type userType = typeof(User1);
      switch (utInfo.Table)
      {
        case "User1":
          userType = typeof(User1);
          break;
        case "User2":
          userType = typeof(User2);
          break;
        case "User3":
          userType = typeof(User3);
          break;
        case "User4":
          userType = typeof(User4);
          break;
        case "User5":
          userType = typeof(User5);
          break;
        case "User6":
          userType = typeof(User6);
          break;
        case "Employee":
          userType = typeof(EMPLOYEE);
          break;
      }

      // criteria defaults to null, so a request with no criteria uses an empty one; the sort and paging
      // values below also come from it.
      if (criteria == null)
        criteria = new Criteria();
      builder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
      builder.AppendWhereSQL("AND", ValviVik.PrireZa.BOL.Managers.SiteFilterManager.GetSQLFilterBuilder(userType, siteid, null));

      // When cribfilter is true, results are limited to the current crib's site or its parent
      // site, using the Employee or User site column as appropriate.
      if (cribfilter.HasValue && cribfilter.Value)
      {
        if (userType != typeof(EMPLOYEE))
          builder.AppendWhereSQL("AND", "(UserSiteID={0} OR UserSiteID={1})", Crib.CurrentCrib.SiteID, Crib.CurrentCrib.SiteProfile.ParentSiteID);
        else
          builder.AppendWhereSQL("AND", "(EmployeeSiteID={0} OR EmployeeSiteID={1})", Crib.CurrentCrib.SiteID, Crib.CurrentCrib.SiteProfile.ParentSiteID);
      }

      // Exclude Inactive
      if (userType != typeof(EMPLOYEE))
        builder.AppendWhereSQL("AND", "(UserInactive is null OR UserInactive<>1)");
      else
        builder.AppendWhereSQL("AND", "(EmployeeInactive is null OR EmployeeInactive<>1)");

      // For user tables with no siteid, records with a null site are added with OR after the AND
      // conditions.
      if (userType != typeof(EMPLOYEE) && string.IsNullOrEmpty(siteid))
        builder.AppendWhereSQL("OR", "UserSiteID is null"); 

      // The sort, page size and page index all come from criteria, which has been made non-null
      // above.
      return ObjectListFactory.GetReadOnlyList(userType, builder.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, builder.Parameters);
    }

    [Route("mobile/udfs/{id}")]
    [Route("vending/udfs/{id}")]
    [HttpGet]
    [SwaggerResponse(System.Net.HttpStatusCode.OK, "UDF", typeof(UDFRecord))]
    public IHttpActionResult GetUDF(int udf, string id)
    {
      try
      {
        // The range check comes before GlobalList is indexed. Any exception, this one included,
        // becomes a BadRequest carrying its message, while a missing record gives NotFound.
        if (udf < 1 || udf > 6)
          throw new Exception(ApiKeywords.theUdfValueMustBeBetween1And6Inclusive);

        UserTableInfo utInfo = UserTableInfoList.GlobalList[udf - 1];
        object item = utInfo.GetObject(id);
        
        if (item == null)
          return NotFound();

        UDFRecord u = new UDFRecord().ConvertFrom((IUserTableData)item);

        return Ok<UDFRecord>(u);
      }
      catch (Exception e)
      {
        return BadRequest(e.Message.ToString());
      }
    }

    [Route("mobile/udfs/count")]
    [Route("vending/udfs/count")]
    [HttpGet]
    [SwaggerOperation("GET")]
    [SwaggerResponse(System.Net.HttpStatusCode.OK, "Get count number based on criteria selection", typeof(int))]
    public IHttpActionResult GetCount(int udf, Criteria criteria = null, string siteid = null, int? crib = null)
    {
      // GetCount maps udf straight to User1–User6 without GlobalList. It has no Employee case, and
      // any value outside 1–6 throws InvalidOperationException, which is not caught here.
      Type userType = typeof(Object);

      switch (udf)
      {
        case 1:
          userType = typeof(User1);
          break;
        case 2:
          userType = typeof(User2);
          break;
        case 3:
          userType = typeof(User3);
          break;
        case 4:
          userType = typeof(User4);
          break;
        case 5:
          userType = typeof(User5);
          break;
        case 6:
          userType = typeof(User6);
          break;
        default:
          throw new InvalidOperationException(string.Format("Invalid index for UDF count: {0}", udf));
      }
      
      // The site filter starts the builder. Criteria and crib conditions are appended only when
      // they are supplied.
      var builder = ValviVik.PrireZa.BOL.Managers.SiteFilterManager.GetSQLFilterBuilder(userType, siteid, null);
      if (criteria != null)
        builder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());

      if (crib != null)
        builder.AppendWhereSQL("AND", " CRIB = {0}", crib.Value );
    

      int count = ObjectListFactory.CountRecordsByType(userType, new ObjectQueryCriteria(builder));
      return Ok<int>(count);
    }

  }
}
