using Swashbuckle.Examples;

namespace CMRestAPI.Models.Solvelin
{
    /// <summary>
    /// An employee as Solvelin sends it to solvelin/employee/; User1ID..User4ID are the user
    /// table (cost center) records that the employee is charged to.
    /// </summary>
    public class EmployeeModel
    {
        public string EmployeeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmployeeSiteID { get; set; }
        public string EmployeePassword { get; set; }
        public string BadgeNumber { get; set; }
        public string EmployeeEmailAddress { get; set; }
        public string EmployeeLocalID { get; set; }
        public string Supervisor { get; set; }
        public string AccessCode { get; set; }
        public string User1ID { get; set; }
        public string User2ID { get; set; }
        public string User3ID { get; set; }
        public string User4ID { get; set; }
        public byte? EmployeeAccessLevel { get; set; }
    }

    public class EmployeeModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new EmployeeModel
            {
                EmployeeID = "E-100",
                FirstName = "John",
                LastName = "Smith",
                EmployeeSiteID = "MAIN",
                BadgeNumber = "100",
                User1ID = "CC1",
                User2ID = "CC2",
                User3ID = "CC3",
                User4ID = "CC4",
                EmployeeAccessLevel = 0
            };
        }
    }

    /// <summary>A craft code given to (or taken from) an employee.</summary>
    public class EmployeeCraftCodeModel
    {
        public string EmployeeID { get; set; }
        public string CraftCode { get; set; }
    }

    public class EmployeeCraftModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new EmployeeCraftCodeModel { EmployeeID = "E-100", CraftCode = "WELD" };
        }
    }

    /// <summary>A security group, by number or else by name, given to (or taken from) an employee.</summary>
    public class EmployeeSecurityGrpModel
    {
        public string EmployeeID { get; set; }
        public int? SecurityGrpNo { get; set; }
        public string SecurityGrpName { get; set; }
    }

    public class EmployeeSecurityGrpModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new EmployeeSecurityGrpModel { EmployeeID = "E-100", SecurityGrpName = "Operators" };
        }
    }
}
