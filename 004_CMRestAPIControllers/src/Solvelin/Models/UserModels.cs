using Swashbuckle.Examples;

namespace CMRestAPI.Models.Solvelin
{
    /// <summary>A user table record (User1..User4, the cost centers).</summary>
    public class UserDefinedFieldModel
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public bool? UserInactive { get; set; }
        public string UserLocalID { get; set; }
        public string Comment { get; set; }
        public string UserSiteID { get; set; }
    }

    public class UserDefinedFieldExampleModel : IExamplesProvider
    {
        public object GetExamples()
        {
            return new UserDefinedFieldModel { ID = "CC1", Name = "Cost center 1", UserInactive = false, UserSiteID = "MAIN" };
        }
    }

    /// <summary>
    /// A cross reference between two user table records; the types are the user table numbers
    /// (1 and 2 when not given).
    /// </summary>
    public class UserXrefModel
    {
        public string FromID { get; set; }
        public byte? FromIDType { get; set; }
        public string ToID { get; set; }
        public byte? ToIDType { get; set; }
    }
}
