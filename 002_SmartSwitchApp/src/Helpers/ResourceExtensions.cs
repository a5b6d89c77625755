using SmartSwitchApp.Core.Utils.Logger;
using System;
using Windows.ApplicationModel.Resources;

namespace SmartSwitchApp.Helpers;

public static class ResourceExtensions
{
    public static string GetLocalized(this string resourceKey)
    {
        try
        {
            // Null or empty keys return an empty string without asking the resource loader.
            if (string.IsNullOrEmpty(resourceKey))
            {
                return string.Empty;
            }

            // Get the resource string of the requested language for the context it's used in, e.g. UWP, WinUI 3, etc.
            return ResourceLoader.GetForViewIndependentUse().GetString(resourceKey);
        }
        catch (Exception ex)
        {
            Logger.Instance.WriteErrorLog(ex);
            return string.Empty;
        }
    }
}
