using SmartSwitchApp.Models;

namespace SmartSwitchApp.Utils.Interfaces;
/// <summary>
/// A page bound to a view model.
/// </summary>
public interface IBindedPage
{
}

/// <summary>
/// A page that exposes its strongly typed view model.
/// </summary>
public interface IBindedPage<T> : IBindedPage where T : ViewModelBase
{
    T ViewModel { get; }
}
