// Stand-in for namespaces of outside libraries that the project imports with `using` but from which it uses
// nothing: these namespaces exist here only because the code imports them. One internal dummy type each.
// (XPComponent needs none: it is the parent of XPComponent.CustomSDK1Manager, which holds XPCustomManager.)

namespace CodeWrights.PortTracker { internal static class NamespaceMarker { } }

namespace CWDtmBase { internal static class NamespaceMarker { } }

namespace FSDianav.Loc { internal static class NamespaceMarker { } }

namespace FSDianavLoc { internal static class NamespaceMarker { } }

namespace FSIoLinkCommunication { internal static class NamespaceMarker { } }

namespace CSDIANAXLib { internal static class NamespaceMarker { } }

namespace DevExpress.XtraCharts.Designer { internal static class NamespaceMarker { } }
