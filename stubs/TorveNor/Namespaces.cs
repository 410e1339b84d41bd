// Stand-in: namespaces of the platform framework that the parts import and whose types they
// don't use. A namespace is seen from another assembly only through a type in it.
namespace TorveNor.ServiceLayer.Actions.Common { internal class NamespaceMarker { } }
namespace TorveNor.ServiceLayer.Services.Security { internal class NamespaceMarker { } }
namespace TorveNor.ServiceLayer.Services.Caching { internal class NamespaceMarker { } }
