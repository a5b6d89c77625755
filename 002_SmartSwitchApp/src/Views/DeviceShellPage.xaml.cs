using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Enums;
using SmartSwitchApp.Models.BNR;
using SmartSwitchApp.Services.ADB;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Backup.Category;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Views.Device.Backup.Category;
using SmartSwitchApp.Views.Device.Dialogs;
using SmartSwitchApp.Views.Environment;
using SmartSwitchApp.Views.Environment.Base;
using SmartSwitchApp.Views.Menu.Help.Dialogs;
using SmartSwitchApp.Views.Recover.Category;
using System.Reflection.Metadata;
using Windows.Storage;
using Windows.System;
using static SmartSwitchApp.Core.Enums.Enums;

namespace SmartSwitchApp.Views
{
    /// <summary>
    /// Non-generic base so DeviceShellPage markup can derive from a page bound to
    /// DeviceShellPageViewModel; it adds no members and must stay abstract.
    /// </summary>
    public abstract class AbstractDeviceShellPage : BindedPage<DeviceShellPageViewModel>
    {
    }
}
