// Stand-in for the NuGet package Rg.Plugins.Popup: namespaces the app imports (RouteMapPage.xaml.cs,
// AdmobDataTemplateSelector.cs, HistoryMapViewCell.xaml.cs, SignUpStep7ViewModel.cs, ...) but takes nothing from.
// A namespace exists only through a type in it, hence these empty internal ones.
namespace Rg.Plugins.Popup
{
    internal static class NamespaceMarker { }
}

namespace Rg.Plugins.Popup.Events
{
    internal static class NamespaceMarker { }
}

namespace Rg.Plugins.Popup.Extensions
{
    internal static class NamespaceMarker { }
}
