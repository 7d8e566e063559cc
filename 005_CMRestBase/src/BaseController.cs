using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Web.Http;
using CMRestBase.Models;
using CMRestBase.Results;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;

namespace CMRestBase
{
    /// <summary>
    /// The base of the REST service's controllers (Web API).
    /// </summary>
    public abstract class BaseController : ApiController
    {
    }

    /// <summary>
    /// A controller of one entity (TEntity) shown to clients as TModel: get one by key, count
    /// and list with the site filter and the request's criteria, create or update.
    /// </summary>
    public abstract class BaseController<TModel, TEntity> : BaseController
        where TModel : ICMMapping<TModel, TEntity>, new()
        where TEntity : WORMapperBusinessBase<TEntity>
    {
        /// <summary>The entities of the list as models.</summary>
        public static List<TModel> ConvertList(IList list)
        {
            List<TModel> models = new List<TModel>();
            if (list != null)
            {
                foreach (object o in list)
                {
                    models.Add(new TModel().ConvertFrom((TEntity)o));
                }
            }
            return models;
        }

        /// <summary>
        /// The filter of a list or count: the site filter of the entity (siteid, else the
        /// user's), the criteria, and the crib when one is given (with the cribs whose device
        /// crib it is when includeDeviceCribs).
        /// </summary>
        public static SQLFilterBuilder GetFilter(Criteria criteria, string siteid, int? crib, bool includeDeviceCribs = false)
        {
            SQLFilterBuilder filter = SiteFilterManager.GetSQLFilterBuilder(typeof(TEntity), siteid, null);
            if (criteria != null)
            {
                filter.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            }
            if (crib != null)
            {
                if (includeDeviceCribs)
                    filter.AppendWhereSQL("AND", " ( CRIB = {0} OR CRIB IN (SELECT Crib FROM Crib WHERE DeviceCrib = {0} ) ) ", crib);
                else
                    filter.AppendWhereSQL("AND", " CRIB = {0}", crib);
            }
            return filter;
        }

        /// <summary>The number of entities of the criteria, site and crib.</summary>
        public static int Count(Criteria criteria = null, string siteid = null, int? crib = null)
        {
            SQLFilterBuilder filter = GetFilter(criteria, siteid, crib);
            return WORMapperBusinessBase<TEntity>.Count(filter.GetFilterString(), filter.Parameters);
        }

        /// <summary>The entity with that key as model; 404 when there is none.</summary>
        protected IHttpActionResult Get(string id)
        {
            TEntity entity = WORMapperBusinessBase<TEntity>.Get(id);
            if (entity == null)
            {
                return NotFound();
            }
            return Ok(new TModel().ConvertFrom(entity));
        }

        protected IHttpActionResult GetCount(Criteria criteria = null, string siteid = null, int? crib = null)
        {
            return Ok(Count(criteria, siteid, crib));
        }

        /// <summary>One page (criteria) of the entities of the site and crib, as models.</summary>
        protected IHttpActionResult GetList(Criteria criteria, string siteid, int? crib, bool includeDeviceCribs)
        {
            criteria = criteria ?? new Criteria();
            SQLFilterBuilder filter = GetFilter(criteria, siteid, crib, includeDeviceCribs);
            IList list = ObjectListFactory.GetReadOnlyList(typeof(TEntity), filter.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, filter.Parameters);
            return Ok(ConvertList(list));
        }

        /// <summary>
        /// Saves the model onto the entity with that key, or onto a new entity when id is "-1"
        /// (201 Created). 404 for an unknown key; 400 with the broken rules when the entity is
        /// not valid.
        /// </summary>
        protected IHttpActionResult Put(string id, TModel obj)
        {
            if (obj == null)
            {
                return BadRequest("No record given");
            }
            bool create = id == "-1";
            TEntity entity = null;
            if (!create)
            {
                entity = WORMapperBusinessBase<TEntity>.Get(id);
                if (entity == null)
                {
                    return NotFound();
                }
            }
            obj.ConvertTo(ref entity);
            if (!entity.IsValid)
            {
                return Content(HttpStatusCode.BadRequest, new ValidationResult(entity.BrokenRulesCollection, false, id));
            }
            entity = entity.Save();
            TModel saved = new TModel().ConvertFrom(entity);
            if (create)
            {
                return Content(HttpStatusCode.Created, saved);
            }
            return Ok(saved);
        }
    }
}
