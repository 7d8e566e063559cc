// Stand-in for namespaces of the DevExpress ASP.NET controls that some files of the parts import
// but take no type from: DevExpress.Web (009 EmployeeController) and DevExpress.Web.Data
// (009 UserController). Each holds one internal marker so that the namespace exists for their
// using directives; nothing else is stood in.
namespace DevExpress.Web
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Web.Data
{
    internal static class NamespaceMarker
    {
    }
}
