// Stand-in for the DOTween namespaces that src/ imports but uses nothing from (a namespace needs a type to exist in the assembly).
namespace DG.Tweening.Core.Enums { internal static class NamespaceAnchor { } }

namespace DG.Tweening.Core.Surrogates { internal static class NamespaceAnchor { } }

namespace DG.Tweening.Plugins.Core { internal static class NamespaceAnchor { } }

namespace DG.Tweening.Plugins.Surrogates { internal static class NamespaceAnchor { } }

namespace DG.Tweening.Plugins.Targets { internal static class NamespaceAnchor { } }
