// Stand-in for plug-in namespaces that the game names only in a using directive (no type from them is used).
namespace I2.TextAnimation { internal static class NamespaceStandIn { } }
namespace StansAssets.Foundation.Async { internal static class NamespaceStandIn { } }
namespace YoYo { internal static class NamespaceStandIn { } }
namespace ClockStone { internal static class NamespaceStandIn { } }
namespace Dreamteck.Splines { internal static class NamespaceStandIn { } }
namespace SoundyToolset { internal static class NamespaceStandIn { } }
namespace GooglePlayCommon { internal static class NamespaceStandIn { } }
namespace FacebookAccess { internal static class NamespaceStandIn { } }
