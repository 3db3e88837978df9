// Stand-ins for namespaces the game only imports: the Xbox 360 storage and network services and an
// easing library. A namespace exists in an assembly only through a type, so each holds one empty
// internal marker.
namespace Microsoft.Xna.Framework.Storage { internal static class NamespaceMarker { } }
namespace Microsoft.Xna.Framework.Net { internal static class NamespaceMarker { } }
namespace EasingFunctions { internal static class NamespaceMarker { } }
