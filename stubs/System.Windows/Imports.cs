// Stand-in: namespaces of outside libraries that 010 imports and whose types it doesn't use (WPF's
// PresentationFramework, which Mono doesn't have; QuickGraph and the Unity container, which the
// registry doesn't serve in these versions). Compiled into 010 as source.
namespace System.Windows.Controls { internal class NamespaceMarker { } }
namespace System.Windows.Documents { internal class NamespaceMarker { } }
namespace QuickGraph.Algorithms { internal class NamespaceMarker { } }
namespace Microsoft.Practices.Unity { internal class NamespaceMarker { } }
