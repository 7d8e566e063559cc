// Stand-in for namespaces of the DevExpress data and printing libraries that some files of the
// parts import but take no type from: DevExpress.Data (006 Utilities, 003 Utilities),
// DevExpress.Data.Linq and DevExpress.Data.Linq.Helpers (003 Utilities) and
// DevExpress.XtraPrinting.Native (001 IssueBin). Each holds one internal marker so that the
// namespace exists for their using directives; nothing else is stood in.
namespace DevExpress.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.Linq
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.Linq.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraPrinting.Native
{
    internal static class NamespaceMarker
    {
    }
}
