/*
 * Fixes BindedPage to SmartSwitchInformationShellPageViewModel, giving the information shell page
 * one non-generic base type to derive from.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Device;

namespace SmartSwitchApp.Views {
    public class AbstractSmartSwitchInformationShellPage : BindedPage<SmartSwitchInformationShellPageViewModel>;
}
