/*
 * Lets the user pick a target folder for one sync item type. On arrival, the navigation parameter
 * sets the view model's item type, the shared UI status is loaded from the sync preferences shell,
 * and the list is filled. On leaving, the chosen folder is written into that status and saved back
 * to the shell.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Utils;
using System;
using WinUIEx;

namespace SmartSwitchApp.Views.Sync;

/// <summary>
/// SyncPreferencesSelectTargetPage.xaml 的交互逻辑
/// </summary>
[SyncPreferencesPage]
public sealed partial class SyncPreferencesSelectTargetPage
    : AbstractSyncPreferencesSelectTargetPage
{
    public SyncPreferencesSelectTargetPage()
    {
        InitializeComponent();
    }
    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        //将传入的参数设置为当前页面的VM的参数
        SyncItemType type = (SyncItemType)e.Parameter!;
        ViewModel.SetSyncItemType(type);
        //获取UI状态
        ViewModel.GetCurrentSyncUIStatusFromSyncPrefShell();
        ViewModel.FillList();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }



    /// <summary>
    /// 当从当前页面导航离开时触发
    /// </summary>
    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        // The dropdown's index is used on TargetList, so both must keep the same order; with
        // nothing selected, the stored folder stays unchanged.
        if (TargetFolderDropdownList.SelectedItem != default)
        {
            int selected = TargetFolderDropdownList.SelectedIndex;
            ViewModel.Status._targetFolder = ViewModel.TargetList[selected].Folder;
        }
        //保存同步外壳当前状态
        ViewModel.SetCurrentSyncUIStatusToSyncPrefShell();
    }
}
