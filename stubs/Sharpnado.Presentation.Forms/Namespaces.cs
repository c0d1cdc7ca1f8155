// Stand-in for the NuGet package Sharpnado.Presentation.Forms: namespaces the app imports (SheltersViewCell.xaml.cs)
// but takes nothing from. A namespace exists only through a type in it, hence these empty internal ones.
namespace Sharpnado.Presentation.Forms
{
    internal static class NamespaceMarker { }
}

namespace Sharpnado.Presentation.Forms.Controls
{
    internal static class NamespaceMarker { }
}
