// Stand-ins for the tweening (DG.Tweening) and input (ControlFreak2) plug-ins: the scripts only
// import their namespaces, and a namespace needs a type to be visible to another assembly.
namespace DG.Tweening
{
    internal static class NamespaceMarker { }
}

namespace ControlFreak2
{
    internal static class NamespaceMarker { }
}
