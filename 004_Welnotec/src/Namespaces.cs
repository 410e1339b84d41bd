// Namespaces that the files import and that hold none of the types they use.
namespace Decisions.Silverlight.Components.Controls.SCharts { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.Mapping { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.Misc { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.CommandLine { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.Controls.Containers { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.Controls.ControlSets { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.Controls.Infrastructure { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.Controls.Text { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.Design.ReportViewer { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.Forms.Controls { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.Forms.GeneralTypes { internal class NamespaceMarker { } }
namespace Decisions.Silverlight.UI.UIControl.Charts.Pie { internal class NamespaceMarker { } }
namespace Welnotec.Components.EnumsAndStructures { internal class NamespaceMarker { } }
namespace Welnotec.Components.Interfaces { internal class NamespaceMarker { } }
namespace Welnotec.Utilities.Helpers { internal class NamespaceMarker { } }
namespace Silverlight.Core { internal class NamespaceMarker { } }
