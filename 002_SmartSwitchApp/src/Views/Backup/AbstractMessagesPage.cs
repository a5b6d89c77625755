/*
 * Gives the messages backup page MessagesPageViewModel as its view model through BindedPage,
 * adding nothing else.
 */
using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;
using SmartSwitchApp.Views.Backup.Dialogs;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractMessagesPage : BindedPage<MessagesPageViewModel>;
