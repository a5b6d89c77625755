// Stand-in for the Samsung.OneUI.WinUI control library (see Controls.cs): the dialog on WinUI's
// ContentDialog, Action1/2/3 being its primary, secondary and close buttons.
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Controls;
using Windows.Foundation;

namespace Samsung.OneUI.WinUI.Controls
{
    public enum OneUIContentDialogResult
    {
        None = 0,
        Primary = 1,
        Secondary = 2,
        Close = 3,
        Action1 = Primary,
        Action2 = Secondary,
        Action3 = Close
    }

    /// <summary>
    /// Dialog widths in pixels; Dynamic leaves the width to the content.
    /// </summary>
    public enum DialogWidthSizeEnum
    {
        Dynamic = 0,
        Small = 320,
        Medium = 440,
        Middle = 480,
        Size540 = 540,
        Max540 = 541
    }

    public enum DialogButton { Primary, Secondary, Close }

    public class OneUIDialog : ContentDialog
    {
        public OneUIDialog()
        {
            PrimaryButtonClick += (sender, args) => Action1ButtonClick?.Invoke(this, args);
        }

        public event TypedEventHandler<OneUIDialog, ContentDialogButtonClickEventArgs> Action1ButtonClick;

        public DialogWidthSizeEnum WidthSize { get; set; } = DialogWidthSizeEnum.Medium;

        public string Action1ButtonText { get => PrimaryButtonText; set => PrimaryButtonText = value; }
        public string Action2ButtonText { get => SecondaryButtonText; set => SecondaryButtonText = value; }
        public string Action3ButtonText { get => CloseButtonText; set => CloseButtonText = value; }

        public Microsoft.UI.Xaml.Controls.Orientation ButtonOrientation { get; set; } = Microsoft.UI.Xaml.Controls.Orientation.Horizontal;

        /// <summary>
        /// Applies WidthSize: at most that width (540 for Max540), any width for Dynamic.
        /// </summary>
        public void SetSizes()
        {
            if (WidthSize == DialogWidthSizeEnum.Dynamic)
            {
                return;
            }
            double width = WidthSize == DialogWidthSizeEnum.Max540 ? 540 : (int)WidthSize;
            Resources["ContentDialogMaxWidth"] = width;
            if (WidthSize != DialogWidthSizeEnum.Max540)
            {
                Resources["ContentDialogMinWidth"] = width;
            }
        }

        public new async Task<OneUIContentDialogResult> ShowAsync()
        {
            return (OneUIContentDialogResult)(int)await base.ShowAsync();
        }

        /// <summary>
        /// Shows the dialog; owner, when given, supplies the XamlRoot.
        /// </summary>
        public Task<OneUIContentDialogResult> ShowAsync(Microsoft.UI.Xaml.UIElement owner)
        {
            if (owner != null)
            {
                XamlRoot = owner.XamlRoot;
            }
            return ShowAsync();
        }

        public Task EnableDialogButtonAsync(DialogButton button, bool enable)
        {
            switch (button)
            {
                case DialogButton.Primary:
                    IsPrimaryButtonEnabled = enable;
                    break;
                case DialogButton.Secondary:
                    IsSecondaryButtonEnabled = enable;
                    break;
            }
            return Task.CompletedTask;
        }
    }
}
