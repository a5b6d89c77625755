/*
 * Reads, through reflection, a public property named ViewModel from the frame's current page, and
 * returns null when the frame, the content or that property is missing.
 */
using Microsoft.UI.Xaml.Controls;
using System.Reflection;

namespace SmartSwitchApp.Helpers;

public static class FrameExtensions
{
    public static object? GetPageViewModel(this Frame frame)
    {
        if (frame == null) return null;

        var content = frame.Content;
        if (content == null) return null;

        PropertyInfo? vmProperty = content.GetType().GetProperty("ViewModel");
        if (vmProperty == null) return null;

        return vmProperty.GetValue(frame.Content, null);
    }
}
