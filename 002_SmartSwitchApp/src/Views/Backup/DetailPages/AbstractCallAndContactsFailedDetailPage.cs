/*
 * Declares an abstract page type with no members of its own, fixing BindedPage's type argument to
 * CallAndContactsFailedDetailPageViewModel.
 */
using SmartSwitchApp.ViewModels.Backup.Detail;
using SmartSwitchApp.Utils;

#pragma warning disable CS8618 // 在退出构造函数时，不可为 null 的字段必须包含非 null 值。请考虑声明为可以为 null。

namespace SmartSwitchApp.Views.Backup.DetailPages
{
    public abstract class AbstractCallAndContactsFailedDetailPage : BindedPage<CallAndContactsFailedDetailPageViewModel>
    {
    }
}
