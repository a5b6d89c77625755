/*
 * Names BackupAndRestorePageViewModel as the view model type of the backup-and-restore page
 * through BindedPage; the abstract class declares nothing itself, so its behaviour comes from
 * BindedPage and the derived page.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.ViewModels.Device;
using CommunityToolkit.Mvvm.Input;
using SmartSwitchApp.Attributes.PageAttributes;
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.Storage.Pickers;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Windows.UI;
using UnauthorizedAccessException = System.UnauthorizedAccessException;
using WinRT.Interop;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Views.Device;
public abstract class AbstractBackupAndRestorePage : BindedPage<BackupAndRestorePageViewModel> {}
