/*
 * A title bar control whose look comes from the app-wide resource keyed AppTitleBarStyle, applied
 * once in the constructor.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Controls;

public sealed class AppTitleBar : Control
{
    private const string AppTitleBarStyleName = "AppTitleBarStyle";

    public AppTitleBar()
    {
        this.Style = (Microsoft.UI.Xaml.Style)App.Current.Resources[AppTitleBarStyleName];
    }
}
