/*
 * Gives a non-generic abstract base page that fixes BindedPage to CallAndContactsPageViewModel and
 * adds no members.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;
using SmartSwitchApp.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractCallAndContactsPage : BindedPage<CallAndContactsPageViewModel> { }
