/*
 * Closes the generic page base over RestoreContentPageViewModel as one abstract type with no
 * members of its own.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore;
 
public abstract class AbstractRestoreContentPage : BindedPage<RestoreContentPageViewModel>;
