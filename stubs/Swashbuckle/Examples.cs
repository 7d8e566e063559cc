// Stand-in for Swashbuckle.Examples (the examples add-on of Swashbuckle 5 for Web API): the
// [SwaggerRequestExample(typeof(Model), typeof(ModelExample))] attribute of 004 CMRestAPI's
// Solvelin actions and the IExamplesProvider that its example classes (BinModelExample and the
// like) implement.
using System;

namespace Swashbuckle.Examples
{
    /// <summary>
    /// Gives an example object of a request or response body.
    /// </summary>
    public interface IExamplesProvider
    {
        object GetExamples();
    }

    /// <summary>
    /// The example of an action's request body of type RequestType, given by an
    /// IExamplesProvider of type ExamplesProviderType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerRequestExampleAttribute : Attribute
    {
        public SwaggerRequestExampleAttribute(Type requestType, Type examplesProviderType)
        {
            RequestType = requestType;
            ExamplesProviderType = examplesProviderType;
        }

        public Type RequestType { get; private set; }

        public Type ExamplesProviderType { get; private set; }

        /// <summary>
        /// The example object: a new ExamplesProviderType's GetExamples().
        /// </summary>
        public object GetExample()
        {
            IExamplesProvider provider = (IExamplesProvider)Activator.CreateInstance(ExamplesProviderType);
            return provider.GetExamples();
        }
    }
}
