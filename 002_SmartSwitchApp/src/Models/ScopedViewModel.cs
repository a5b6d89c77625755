/*
 * Keeps a view model's handlers registered only while its page is shown, but keeps its initialized
 * state across navigations and clears it only on Dispose. It also tracks up to two OneUI dialogs.
 * Creating a dialog while one exists keeps the older one as previous, so ReleaseDialog closes that
 * older one first.
 */
using Microsoft.UI.Xaml;
using Samsung.OneUI.WinUI.Controls;
using System;

namespace SmartSwitchApp.Models
{
    public abstract class ScopedViewModel : ViewModelBase, IDisposable
    {
        private bool disposedValue;
        protected XamlRoot? _xamlRoot;
        protected OneUIDialog? _dialog;
        private OneUIDialog? _dialogPrevious;

        public override void OnNavigatedFrom()
        {
            UnregisterHandlers();
        }

        public override void OnNavigatedTo(object parameter)
        {
            RegisterHandlers();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    UnregisterHandlers();
                    Uninitialize();
                }

                // Set even when disposing is false, so a second Dispose call does nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void CreateDialog(XamlRoot xamlRoot, DialogWidthSizeEnum widthSize = DialogWidthSizeEnum.Medium)
        {
            if (_dialog != null) _dialogPrevious = _dialog;

            _dialog = new OneUIDialog();
            _dialog.XamlRoot = xamlRoot;
            _dialog.WidthSize = widthSize;
            _dialog.SetSizes();
        }

        protected virtual void ReleaseDialog()
        {
            // With dialogs A then B created, the first call hides and clears A, the older one, and
            // a second call does the same for B.
            if (_dialogPrevious != null)
            {
                _dialogPrevious.Hide();
                _dialogPrevious.Content = null;
                _dialogPrevious = null;
            }
            else if (_dialog != null)
            {
                _dialog.Hide();
                _dialog.Content = null;
                _dialog = null;
            }
        }

        public void SetXamlRoot(XamlRoot xamlRoot)
        {
            _xamlRoot = xamlRoot;
        }
    }
}
