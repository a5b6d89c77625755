/*
 * Offers two contact save formats for backup, OnlySpbm and SpbmAndCsv, as a selectable list.
 * Initialize builds the list and snapshots it, and SaveState and RevertState keep and restore that
 * snapshot, reverting on the UI thread. GetSelectedInfo reports the chosen format unless data is
 * still loading. A category-loaded event only clears the loading flag and leaves the list as
 * built.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using System.Collections.ObjectModel;
using Microsoft.Windows.ApplicationModel.Resources;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Services;

namespace SmartSwitchApp.ViewModels.Backup;

public class CallAndContactsPageViewModel : BackupViewModelBase, ISelectable
{
    /// <summary>
    /// Snapshot restored by RevertState; Initialize fills it with the defaults.
    /// </summary>
    private ObservableCollection<CallAndContact> _prevCallAndContacts;

    public CallAndContactsPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator)
        : base(bnrService, uiThreadService, eventAggregator, (int)BnRTypes.BnRCategory.CallContacts_Category)
    {
        InitializeBase();
    }

    protected override void Initialize()
    {
        // OnlySpbm starts selected; SpbmAndCsv carries the format notice and is marked last for
        // layout.
        CallAndContacts = new ObservableCollection<CallAndContact>
        {
            new() { SaveType = CallAndContactsSaveType.OnlySpbm, Description = null, Selected = true },
            new() { SaveType = CallAndContactsSaveType.SpbmAndCsv, Description = "MSG_DescrptionOfContactFormat1".GetLocalized() + " " + "MSG_DescrptionOfContactFormat2".GetLocalized(), IsLastItem = true }
        };

        // Snapshots the defaults so a revert before any load returns to OnlySpbm.
        SaveState();
    }

    private ObservableCollection<CallAndContact> _callAndContacts;
    public ObservableCollection<CallAndContact> CallAndContacts
    {
        get => _callAndContacts; 
        set => SetProperty(ref _callAndContacts, value);
    }

    #region SaveState & RevertState
    public void SaveState()
    {
        _prevCallAndContacts = CallAndContacts?.Clone();
    }

    public void RevertState()
    {
        // Reassigns a clone of the snapshot on the UI thread so the property change reaches the
        // bound list.
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            CallAndContacts = _prevCallAndContacts?.Clone();
        });
    }
    #endregion

    #region ISelectable 인터페이스
    /// <summary>
    /// Clears every option, which leaves GetSelectedInfo falling back to OnlySpbm.
    /// </summary>
    public void ClearSelected()
    {
        foreach (var callAndContact in CallAndContacts)
        {
            callAndContact.Selected = false;
        }
    }
    /// <summary>
    /// Returns the first selected save type; with none selected it falls back to OnlySpbm.
    /// </summary>
    public object GetSelectedInfo()
    {
        if (IsLoadingData) return null;
        
        foreach (var callAndContact in CallAndContacts.OrEmptyIfNull())
        {
            if (callAndContact.Selected)
            {
                return callAndContact.SaveType;
            }
        }

        return CallAndContactsSaveType.OnlySpbm;
    }

    /// <summary>
    /// The payload is ignored: both options are built in Initialize, so a load only ends the
    /// loading state that makes GetSelectedInfo return null.
    /// </summary>
    protected override void OnBnRCategoryLoadedEvent(object obj)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            IsLoadingData = false;
        });
    }
    #endregion
}
