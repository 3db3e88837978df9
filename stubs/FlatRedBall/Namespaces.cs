// Stand-in for the FlatRedBall engine: namespaces the game only imports. A namespace exists in an
// assembly only through a type, so each holds one empty internal marker.
namespace FlatRedBall.Input { internal static class NamespaceMarker { } }
namespace FlatRedBall.IO { internal static class NamespaceMarker { } }
namespace FlatRedBall.Screens { internal static class NamespaceMarker { } }
namespace FlatRedBall.Utilities { internal static class NamespaceMarker { } }
namespace FlatRedBall.Spline { internal static class NamespaceMarker { } }
namespace FlatRedBall.Math.Splines { internal static class NamespaceMarker { } }
namespace FlatRedBall.Content.Polygon { internal static class NamespaceMarker { } }
namespace FlatRedBall.Components { internal static class NamespaceMarker { } }
namespace FlatRedBall.Collision { internal static class NamespaceMarker { } }
namespace FlatRedBall.Graphics.Model { internal static class NamespaceMarker { } }
