/*
 * Gives the device shell page its view model type, DeviceShellPageViewModel, through BindedPage;
 * the abstract class adds no members of its own.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Views.Device.Dialogs;
using System.Reflection.Metadata;
using Windows.Storage;
using Windows.System;

namespace SmartSwitchApp.Views
{
    public abstract class AbstractDeviceShellPage : BindedPage<DeviceShellPageViewModel>
    {
    }
}
