// Stand-in: namespaces of the platform that 006_DecisionsServiceWatcher imports and whose types it
// doesn't use.
namespace DecisionsWCFServices.Utilities { internal class NamespaceMarker { } }
