/*
 * Gives the connecting failed page ConnectingFailedPageViewModel as its view model through an
 * empty abstract BindedPage base.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using System.Diagnostics.CodeAnalysis;

namespace SmartSwitchApp.Views.Device;

public abstract class AbstractConnectingFailedPage : BindedPage<ConnectingFailedPageViewModel>;
