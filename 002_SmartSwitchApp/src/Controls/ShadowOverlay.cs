using System.Numerics;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace SmartSwitchApp.Core;

/// <summary>
/// The shadow under a card: placed over the card's cells, it takes no input and casts the theme's
/// shadow from a little above the page.
/// </summary>
public sealed class ShadowOverlay : Grid
{
    public ShadowOverlay()
    {
        IsHitTestVisible = false;
        Shadow = new ThemeShadow();
        Translation = new Vector3(0, 0, 8);
    }
}
