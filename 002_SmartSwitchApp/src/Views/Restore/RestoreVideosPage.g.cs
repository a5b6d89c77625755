using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.Models.Multimedia;

namespace SmartSwitchApp.Views.Restore
{
    [SmartSwitchApp.Attributes.PageAttributes.RestorePage]
    public sealed partial class RestoreVideosPage : global::SmartSwitchApp.Views.Restore.AbstractRestoreVideosPage
    {
        public RestoreVideosPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            ViewModel.FillContent(e.Parameter);
        }

        private void CommandBar_BackButtonEvent(object? sender, EventArgs e)
        {
            ViewModel.NavigateGoBack();
        }

        private void SelecteAllCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.SelectAll();
            ViewModel.UpdateCountSizeLabel();
        }

        private void VideoItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.SelectedMultimediaFolder.RefreshQuantityFilesSelected();
            ViewModel.UpdateCountSizeLabel();
        }

        private void FolderItemRadioButton_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.DataContext is MultimediaFolder multimediaItem)
                {
                    // Solo cambiar si es diferente para evitar recargas innecesarias
                    if (ViewModel.SelectedMultimediaFolder != multimediaItem)
                    {
                        ViewModel.SelectedMultimediaFolder = multimediaItem;
                    }
                }
            }
        }

        private void FolderItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                if (checkBox.DataContext is MultimediaFolder multimediaItem)
                {
                    ViewModel.FolderSelectedStatus(multimediaItem, checkBox.IsChecked ?? false);
                    ViewModel.UpdateCountSizeLabel();
                }
            }
        }

        private void VideoGridView_Loaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is GridView gridView)
            {
                ViewModel.UpdateScrollViewer(gridView);
            }
        }

        private void Page_Unloaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.OnPageUnloaded();
        }
    }
}
