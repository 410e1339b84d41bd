// Stand-in for WPF's System.Windows.Media.Brush (PresentationCore, which Mono doesn't have): only
// the type, which 010's MatrixInfo holds. Compiled into 010 as source.
namespace System.Windows.Media
{
    public abstract partial class Brush
    {
    }
}
