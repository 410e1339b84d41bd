// Stand-in: WPF namespaces (PresentationFramework, which Mono doesn't have) that 010 imports and
// whose types it doesn't use. Compiled into 010 as source.
namespace System.Windows.Controls { internal class NamespaceMarker { } }
namespace System.Windows.Documents { internal class NamespaceMarker { } }
