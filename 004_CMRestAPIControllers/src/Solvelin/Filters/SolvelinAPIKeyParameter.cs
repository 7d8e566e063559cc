using System.Collections.Generic;
using System.Web.Http.Description;
using Swashbuckle.Swagger;

namespace CMRestAPI.Filters.Solvelin
{
    /// <summary>
    /// Adds the API-key header that SolvelinAuthorization checks to the description of each
    /// Solvelin operation.
    /// </summary>
    public class SolvelinAPIKeyParameter : IOperationFilter
    {
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            if (operation.parameters == null)
            {
                operation.parameters = new List<Parameter>();
            }

            operation.parameters.Add(new Parameter
            {
                name = SolvelinAuthorizationAttribute.HeaderName,
                @in = "header",
                description = "Solvelin API key",
                required = true,
                type = "string"
            });
        }
    }
}
