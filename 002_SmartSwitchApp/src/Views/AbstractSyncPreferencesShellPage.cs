/*
 * Abstract base fixing BindedPage to SyncPreferencesShellPageViewModel, giving sync preferences
 * shell pages one non-generic type to derive from.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using Windows.ApplicationModel;

namespace SmartSwitchApp.Views {
    public abstract class AbstractSyncPreferencesShellPage : BindedPage<SyncPreferencesShellPageViewModel>;
}
