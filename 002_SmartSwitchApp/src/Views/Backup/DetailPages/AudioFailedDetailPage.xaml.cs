/*
 * Failed audio detail page: on construction it asks the view model to update its audio item list,
 * and the command bar's back button navigates back.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;

namespace SmartSwitchApp.Views.Backup.DetailPages;

public abstract class AbstractAudioFailedDetailPage : BindedPage<AudioFailedDetailPageViewModel>;

[SmartSwitchApp.Attributes.PageAttributes.BackupResultPage]
public sealed partial class AudioFailedDetailPage : AbstractAudioFailedDetailPage
{
    public AudioFailedDetailPage()
    {
        InitializeComponent();
        // Runs once for each new page instance.
        ViewModel.UpdateItemListAudio();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }
}
