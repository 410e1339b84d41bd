// Stand-in: namespaces of the platform framework that 005_Melsario imports and whose types it
// doesn't use.
namespace TorveNor.Utilities { internal class NamespaceMarker { } }
namespace TorveNor.Design.ConfigurationStorage { internal class NamespaceMarker { } }
namespace TorveNor.ServiceLayer.Services { internal class NamespaceMarker { } }
namespace TorveNor.Design.Flow.StepImplementations { internal class NamespaceMarker { } }
