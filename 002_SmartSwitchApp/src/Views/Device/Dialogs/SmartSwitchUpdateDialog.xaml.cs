/*
 * Holds the texts and visibility flags for an update dialog page, all filled from constructor
 * arguments before the page's components are initialized.
 */
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Services;
using SmartSwitchApp.ViewModels.Device;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

namespace SmartSwitchApp.Views.Device.Dialogs
{
    public sealed partial class SmartSwitchUpdateDialog : Page
    {
        public string DialogContent1, DialogContent2, CheckBoxText;
        public bool IsVisibleTextBlock2, IsVisibleCheckBox;

        /// <summary>
        /// When the last two arguments are omitted, CheckBoxText is empty and IsVisibleCheckBox is
        /// false.
        /// </summary>
        public SmartSwitchUpdateDialog(bool isVisibleTextBlock2, string version, string dialogContent1, string checkBoxText = "", bool isVisibleCheckBox = false)
        {
            IsVisibleTextBlock2 = isVisibleTextBlock2;
            DialogContent1 = dialogContent1;
            // When isVisibleTextBlock2 is true and version is "1.2", this becomes the localized
            // installed-version label followed by ": 1.2"; otherwise it is empty.
            DialogContent2 = IsVisibleTextBlock2
                ? $"{"MSG_InstalledVersion".GetLocalized()}: {version}"
                : string.Empty;

            IsVisibleCheckBox = isVisibleCheckBox;
            CheckBoxText = checkBoxText;

            // Every field is assigned before this call, so the values are set when the markup
            // loads.
            InitializeComponent();
        }
    }
}
