// Stand-in for Swashbuckle.Swagger (Swashbuckle 5 for Web API): the operation-filter interface
// that the filters named by 004 CMRestAPI's [SwaggerOperationFilter] attributes
// (TokenHeaderParameter, SolvelinAPIKeyParameter, CMLockApiKeyParameter) implement, and the
// parts of the operation model they fill (an operation's parameters, such as a token or API-key
// header). Member names are lower-case as the Swagger 2.0 document spells them.
using System.Collections.Generic;
using System.Web.Http.Description;

namespace Swashbuckle.Swagger
{
    /// <summary>
    /// Changes the description of one API operation.
    /// </summary>
    public interface IOperationFilter
    {
        void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription);
    }

    /// <summary>
    /// The schemas of the models that the operations take and give, by name.
    /// </summary>
    public class SchemaRegistry
    {
        public SchemaRegistry()
        {
            Definitions = new Dictionary<string, Schema>();
        }

        public IDictionary<string, Schema> Definitions { get; private set; }
    }

    /// <summary>
    /// The schema of a value: its type and format, or a reference to a definition.
    /// </summary>
    public class Schema
    {
        public string @ref;

        public string type;

        public string format;

        public string description;
    }

    /// <summary>
    /// One API operation (an action for one HTTP method and route).
    /// </summary>
    public class Operation
    {
        public IList<string> tags;

        public string summary;

        public string description;

        public string operationId;

        public IList<Parameter> parameters;

        public IDictionary<string, Response> responses;
    }

    /// <summary>
    /// One parameter of an operation: where it goes (@in: "path", "query", "header", "body"),
    /// its name, type and whether it is required.
    /// </summary>
    public class Parameter
    {
        public string name;

        public string @in;

        public string description;

        public bool? required;

        public string type;

        public string format;

        public object @default;

        public Schema schema;
    }

    /// <summary>
    /// One response of an operation.
    /// </summary>
    public class Response
    {
        public string description;

        public Schema schema;
    }
}
