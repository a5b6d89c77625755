/*
 * Audio backup result page: on construction it fills the view model's backed-up item list, and the
 * command bar's back button navigates back.
 */
using System;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Backup.DetailPages;

public abstract class AbstractAudioDetailPage : BindedPage<AudioDetailPageViewModel>;

[BackupResultPage]
public sealed partial class AudioDetailPage : AbstractAudioDetailPage
{
    public AudioDetailPage()
    {
        InitializeComponent();
        // The view model computes the list and it is stored on its own property once, when the
        // page is built.
        ViewModel.ItemBackedUpList = ViewModel.GetItemBackedUpList();
    }
    private void CommandBar_BackButtonEvent(object sender, EventArgs e) => ViewModel.NavigateGoBack();
}
