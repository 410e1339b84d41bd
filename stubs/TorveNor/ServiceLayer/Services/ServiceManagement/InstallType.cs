// Stand-in for the platform framework's kinds of installed file: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public enum InstallType
    {
        Service,
        WebAssembly,
        SilverlightAssembly,
        WebPage,
        UserInterfaceAssembly,
        StandAloneExe
    }
}
