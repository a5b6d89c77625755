/*
 * Declares an abstract base page bound to ReinstallPageViewModel through BindedPage.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device;

public abstract class AbstractReinstallPage : BindedPage<ReinstallPageViewModel>;
