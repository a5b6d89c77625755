using SmartSwitchApp.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using Windows.Foundation;
using Windows.Foundation.Collections;
using SmartSwitchApp.Services;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using System.Diagnostics.CodeAnalysis;

namespace SmartSwitchApp.Views;

/// <summary>
/// 同步外壳页面抽象基类
/// </summary>
public abstract class AbstractSyncShellPage : BindedPage<SyncShellPageViewModel>
{
}
