/*
 * Holds, as bindable properties for a dialog, whether a notice file is available and its path,
 * decided once when the view model is built.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.IO;

namespace SmartSwitchApp.ViewModels.Device.Dialogs
{
    public class NoticeDialogViewModel : ObservableObject
    {
        private bool _isHaveNotice;
        private string _noticePath;
        public NoticeDialogViewModel(string noticePath)
        {
            IsHaveNotice = false;
            NoticePath = "C:\\";

            // Both checks must pass: a null, empty or nonexistent path keeps the defaults set
            // above.
            if (!String.IsNullOrEmpty(noticePath) && File.Exists(noticePath))
            {
                IsHaveNotice = true;
                NoticePath = noticePath;
            }
        }
        public bool IsHaveNotice
        {
            get => _isHaveNotice;
            set => SetProperty(ref _isHaveNotice, value);
        }
        public string NoticePath
        {
            get => _noticePath;
            set => SetProperty(ref _noticePath, value);
        }
    }
}
