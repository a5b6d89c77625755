/*
 * Builds the localized text for a sync mass-deletion warning page; the constructor chooses two-way
 * or one-way wording and stores the results in public fields.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Services;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device.Dialogs;
using SmartSwitchApp.Views;

namespace SmartSwitchApp.Views.Sync.Dialogs;

public sealed partial class SyncMassDeletionDialog : Page
{
    /// <summary>
    /// Each of these three strings is assigned once, in the constructor.
    /// </summary>
    public string strGuideText;
    public string strContinueSyncText;
    public string strResetSyncText;
    public SyncMassDeletionDialog(
      bool bBothDirection,
      string providerName,
      string dataType,
      string oppositeProviderName)
    {
        this.InitializeComponent();
        // Chooses between the both-sides and one-side resource keys for the guide and continue
        // texts.
        if (bBothDirection)
        {
            this.strGuideText = string.Format(ResourceExtensions.GetLocalized("MSG_PIMSSyncDeletedBoth"), providerName, oppositeProviderName, dataType);
            this.strContinueSyncText = "- " + string.Format(ResourceExtensions.GetLocalized("MSG_PIMSSyncWillbeDeletedBoth"), providerName, oppositeProviderName, dataType);
        }
        else
        {
            this.strGuideText = string.Format(ResourceExtensions.GetLocalized("MSG_PIMSSyncDeletedOneSide"), providerName, dataType);
            // The arguments are in a different order from the two-way branch, so each resource
            // string's placeholders must match its own call.
            this.strContinueSyncText = "- " + string.Format(ResourceExtensions.GetLocalized("MSG_PIMSSyncWillbeDeletedOneSide"), providerName, dataType, oppositeProviderName);
        }
        // Used by both branches: two bullet lines joined by a newline, where the second needs no
        // format arguments.
        this.strResetSyncText = "- " + string.Format(ResourceExtensions.GetLocalized("MSG_PIMSSyncInitialComment"), dataType) + "\n- " + ResourceExtensions.GetLocalized("MSG_PIMSSyncAfterInitialAutoStartSync");
    }
}
