using Swashbuckle.Examples;

namespace CMRestAPI.Models.Solvelin
{
    /// <summary>A craft code (CRAFTCODE row) as Solvelin sends it to solvelin/craftcode/.</summary>
    public class CraftCodeModel
    {
        public string CraftCode { get; set; }
        public string CraftCodeSiteID { get; set; }
        public string CraftDescription { get; set; }
    }

    public class CraftCodeModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new CraftCodeModel { CraftCode = "WELD", CraftCodeSiteID = "MAIN", CraftDescription = "Welders" };
        }
    }
}
