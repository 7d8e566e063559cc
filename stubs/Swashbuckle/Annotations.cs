// Stand-in for Swashbuckle.Swagger.Annotations (Swashbuckle 5 for Web API): the attributes that
// 004 CMRestAPI's controllers and actions carry, in the constructor forms they use:
// [SwaggerResponse(200, "text", typeof(T))], [SwaggerResponse(HttpStatusCode.OK)],
// [SwaggerResponse(404, "text")], [SwaggerOperation("GET")],
// [SwaggerOperationFilter(typeof(TokenHeaderParameter))]. They hold what the code says about
// each action's responses and operation for a document generator to read.
using System;
using System.Net;

namespace Swashbuckle.Swagger.Annotations
{
    /// <summary>
    /// One possible response of an action: its status code, description and body type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerResponseAttribute : Attribute
    {
        public SwaggerResponseAttribute(HttpStatusCode statusCode)
            : this((int)statusCode, null, null)
        {
        }

        public SwaggerResponseAttribute(HttpStatusCode statusCode, string description = null, Type type = null)
            : this((int)statusCode, description, type)
        {
        }

        public SwaggerResponseAttribute(int statusCode)
            : this(statusCode, null, null)
        {
        }

        public SwaggerResponseAttribute(int statusCode, string description = null, Type type = null)
        {
            StatusCode = statusCode;
            Description = description;
            Type = type;
        }

        public int StatusCode { get; private set; }

        public string Description { get; private set; }

        public Type Type { get; private set; }
    }

    /// <summary>
    /// The operation id (and tags) of an action.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class SwaggerOperationAttribute : Attribute
    {
        public SwaggerOperationAttribute(string operationId = null)
        {
            OperationId = operationId;
        }

        public string OperationId { get; private set; }

        public string[] Tags { get; set; }
    }

    /// <summary>
    /// An operation filter (an IOperationFilter with a parameterless constructor) that applies to
    /// the action, or to every action of the controller it is put on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerOperationFilterAttribute : Attribute
    {
        public SwaggerOperationFilterAttribute(Type filterType)
        {
            if (filterType == null)
                throw new ArgumentNullException("filterType");
            FilterType = filterType;
        }

        public Type FilterType { get; private set; }
    }
}
