/*
 * Web view page for a sync guide that hides the status bar once the core starts and closes the
 * view on unload.
 */
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Sync.Dialogs;

public sealed partial class SyncGuideDialog : Page
{
    public string SyncGuideUrl;
    public SyncGuideDialog(string syncGuideUrl)
    {
        this.SyncGuideUrl = syncGuideUrl;
        this.InitializeComponent();
    }

    private void WebView2_CoreWebView2Initialized(WebView2 sender, CoreWebView2InitializedEventArgs args)
    {
        // If initialization fails, CoreWebView2 can be null, so settings change only when it
        // exists.
        if (sender == null || sender.CoreWebView2 == null) return;
        sender.CoreWebView2.Settings.IsStatusBarEnabled = false;
    }

    private void Page_Unloaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        SyncGuideWebView?.Close();
    }
}
