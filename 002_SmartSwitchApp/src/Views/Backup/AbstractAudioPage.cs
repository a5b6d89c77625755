/*
 * Abstract base for audio pages, binding them to AudioPageViewModel through BindedPage without
 * adding members.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

/// <summary>
/// 音频页面基类
/// </summary>
public abstract class AbstractAudioPage : BindedPage<AudioPageViewModel>
{
    #region 构造函数和初始化
    /// <summary>
    /// Protected and empty, so only derived pages construct it, calling the base constructor
    /// implicitly.
    /// </summary>
    protected AbstractAudioPage() { }
    #endregion
}
