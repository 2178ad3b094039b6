// Stand-ins for namespaces the scripts import but take nothing from (UnityEngine.Events, the SQLite and Fyber
// plug-ins, and two of the game's own former namespaces). A namespace is only visible from another assembly
// when it holds a type, so each holds an internal marker.
namespace UnityEngine.Events { internal static class NamespaceMarker { } }
namespace AssemblyCSharp { internal static class NamespaceMarker { } }
namespace Core.Proposal { internal static class NamespaceMarker { } }
namespace SQLite4Unity3d { internal static class NamespaceMarker { } }
namespace Fyber { internal static class NamespaceMarker { } }
