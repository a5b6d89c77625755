/*
 * Backs the page shown after a restore is cancelled. When the page is opened, it builds its title
 * and description from the restore selection data stored in the item service. It also offers
 * navigation and a reset of the current backup/restore action.
 */
using SmartSwitchApp.Core;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Restore.Progress;
public class RestoreProgressCancelledPageViewModel : ScopedViewModel
{
    #region Private Variables
    private readonly INavigationService _navigationService;
    private readonly IDeviceManager _deviceManager;
    private readonly IItemService _itemService;
    #endregion

    private string _cancelledTitle;
    private string _cancelledDescription;

    public RestoreProgressCancelledPageViewModel(
        IDeviceManager deviceManager,
        INavigationService navigationService,
        IItemService itemService)
    {
        _navigationService = navigationService;
        _deviceManager = deviceManager;
        _itemService = itemService;
        InitializeBase();
    }

    #region Inherited Virtual Methods
    /// <summary>
    /// Left empty, so this page subscribes to no events.
    /// </summary>
    protected override void Initialize()
    { }
    #endregion

    public override void OnNavigatedTo(object parameter)
    {
        RestoreSelectionData selectionData = _itemService.GetSelectionData4Restore();
        // A cloud restore shows a generic cancel message as the title. Any other restore shows the
        // user-entered device name, which is also formatted into the description.
        bool isCloudDevice = selectionData.ActionType == RestoreActionType.Cloud;
        CancelledTitle = isCloudDevice ? "MSG_NotifyRestoreCancel".GetLocalized() : selectionData.UserInputName;
        CancelledDescription = string.Format("MSG_RestoreCancelToDevice".GetLocalized(), selectionData.UserInputName);
    }

    public void NavigateToPage(Type page)
    {
        _navigationService.NavigateToType(page);
    }

    public void ResetVariable()
    {
        // Sets the current backup/restore action to -1 in the item service.
        _itemService.SetCurrentBnRAction(-1);
    }

    #region Public Properties
    public string CancelledTitle { get => _cancelledTitle; private set => SetProperty(ref _cancelledTitle, value); }

    public string CancelledDescription { get => _cancelledDescription; private set => SetProperty(ref _cancelledDescription, value); }
    #endregion
}
