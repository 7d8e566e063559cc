namespace CMRestAPI.Filters.Solvelin
{
    /// <summary>
    /// Adds the API-key header that SolvelinAuthorization checks to the description of each
    /// Solvelin operation.
    /// </summary>
    public class SolvelinAPIKeyParameter : HeaderParameter
    {
        public SolvelinAPIKeyParameter() : base(SolvelinAuthorizationAttribute.HeaderName, "Solvelin API key")
        {
        }
    }
}
