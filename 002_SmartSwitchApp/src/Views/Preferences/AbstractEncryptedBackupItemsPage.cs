/*
 * Declares an abstract page bound to EncryptedBackupItemsPageViewModel through BindedPage.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Preferences;

namespace SmartSwitchApp.Views.Preferences;

/// <summary>
/// Fixing the type argument here lets subclasses derive without repeating it.
/// </summary>
public abstract class AbstractEncryptedBackupItemsPage :
    BindedPage<EncryptedBackupItemsPageViewModel>;
