using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;

using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Sync;


namespace SmartSwitchApp.Views.Sync
{
    /// <summary>
    /// Un controle d'affichage des paramètres de synchronisation des fichiers.
    /// </summary>
    public abstract class AbstractSyncPreferencesSelectFolderPage : BindedPage<SyncPreferencesSelectFolderViewModel>
    {
        // Constructor

        protected AbstractSyncPreferencesSelectFolderPage()
        {
        }
    }
}
