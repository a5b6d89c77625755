/*
 * Takes the loaded wearable data on the UI thread and splits it into two lists, watch backups and
 * the wearable plugin list, then reapplies the select-all choice made before loading finished.
 * Select-all, the summary text and gathering the selected items all walk the two lists in the same
 * order, watch backups first, and skip a list that is null. SaveState takes a snapshot after each
 * load, and RevertState puts that snapshot back on the UI thread and rebuilds the summary.
 * GetSelectedInfo returns null while IsLoadingData is still true.
 */
using System.Collections.ObjectModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.ViewModels.Backup;

public class GalaxyWearablePageViewModel : SelectableViewModelBase, ISelectable
{
    public GalaxyWearablePageViewModel(IBnRService bnrService, IUIThreadService uiThreadService,
        IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)BnRTypes.BnRCategory.GalaxyWearable_Category)
    {
        InitializeBase();
    }

    #region Properties

    private ObservableCollection<Wearable>? _watchBackups;

    public ObservableCollection<Wearable>? WatchBackups
    {
        get => _watchBackups;
        set => SetProperty(ref _watchBackups, value);
    }

    private ObservableCollection<Wearable>? _wearablePlugin;

    public ObservableCollection<Wearable>? WearablePlugin
    {
        get => _wearablePlugin;
        set => SetProperty(ref _wearablePlugin, value);
    }

    #endregion

    protected override void Initialize()
    {
        base.Initialize();
    }
    
    protected override void OnBnRCategoryLoadedEvent(object obj)
    {
        // The work runs through the UI thread service because it replaces bound collections and
        // changes properties the view reads.
        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            // With any other payload both lists keep their current values, but the snapshot, the
            // selection refresh and clearing the loading flag below still run.
            if (obj is Dictionary<string, ObservableCollection<Wearable>> watchData)
            {
                // watch backup
                WatchBackups = [];
                // The list was just reset to empty, so if the key is missing the view shows no
                // items instead of items from an earlier load.
                if (watchData.ContainsKey("watchBackup"))
                {
                    WatchBackups = watchData["watchBackup"];
                    // Only the final entry of the incoming list gets IsLastItem set.
                    WatchBackups[^1].IsLastItem = true;
                }

                // wearable plugin
                WearablePlugin = [];
                if (watchData.ContainsKey("wearablePlugin"))
                {
                    WearablePlugin = watchData["wearablePlugin"];
                    // The last plugin entry's name is replaced with the localized "MNU_Plugin"
                    // text before it is flagged as last.
                    WearablePlugin[^1].Name = "MNU_Plugin".GetLocalized();
                    WearablePlugin[^1].IsLastItem = true;
                }
            }

            // The snapshot is taken before the remembered select-all choice is pushed onto the
            // items below.
            SaveState();
            
            // The checkbox value chosen before the data arrived is applied to every item and the
            // summary is recomputed. IsLoadingData is cleared last, so GetSelectedInfo starts
            // returning items only after selection and summary agree.
            AllFileSelected = AllFileSelectedBeforeLoaded;
            SetAllFilesAsSelected(AllFileSelected);
            UpdateAllSelectedFilesTextboxState();
            IsLoadingData = false;
        }));
    }

    public override void SetAllFilesAsSelected(bool isChecked)
    {
        List<ObservableCollection<Wearable>?> listOfCollection =
        [
            WatchBackups,
            WearablePlugin
        ];
        foreach (ObservableCollection<Wearable>? collections in listOfCollection)
        {
            if (collections == null) continue;
            foreach (Wearable item in collections)
                item.Selected = isChecked;
        }
    }

    public override void UpdateAllSelectedFilesTextboxState()
    {
        // allSelected starts true and only an unselected item clears it. Example: watch backups of
        // 100 and 200 bytes, both selected, plus one unselected plugin give a count of 2, a size
        // of 300 bytes and AllFileSelected false. With no items at all it stays true.
        var allSelected = true;
        ulong totalSelectedSize = 0;
        long numOfSelectedfiles = 0;
        List<ObservableCollection<Wearable>?> listOfCollection =
        [
            WatchBackups,
            WearablePlugin
        ];
        foreach (ObservableCollection<Wearable>? type in listOfCollection.OrEmptyIfNull())
        {
            foreach (Wearable? item in type.OrEmptyIfNull())
            {
                if (item.Selected)
                {
                    numOfSelectedfiles++;
                    totalSelectedSize += item.Size;
                }
                else
                    allSelected = false;
            }
        }

        // The count is put into the localized "MSG_Selected" text, and the byte total goes through
        // the size converter to get the readable size string.
        SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), numOfSelectedfiles);
        TotalSelectedFiles = SizeInBytesToHumanReadableConverter.Convert(totalSelectedSize);
        AllFileSelected = allSelected;
    }

    protected override bool IsSomethingsSelected()
    {
        // True when either list has at least one selected item.
        return WatchBackups!.Any(s => s.Selected) || WearablePlugin!.Any(s => s.Selected);
    }

    #region StatefulModel

    /// <summary>
    /// Snapshot fields written by SaveState and read back by RevertState.
    /// </summary>
    private ObservableCollection<Wearable>? _prevWatchBackups;

    private ObservableCollection<Wearable>? _prevWearablePlugin;

    private bool _prevAllFileSelected;

    public void SaveState()
    {
        _prevWatchBackups = WatchBackups?.Clone();
        _prevWearablePlugin = WearablePlugin?.Clone();
        _prevAllFileSelected = AllFileSelected;
    }

    public void RevertState()
    {
        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            WatchBackups = _prevWatchBackups?.Clone();
            WearablePlugin = _prevWearablePlugin?.Clone();
            AllFileSelected = _prevAllFileSelected;
            // AllFileSelectedBeforeLoaded is reset too, so the next load event reapplies the
            // reverted checkbox value and not an older one.
            AllFileSelectedBeforeLoaded = _prevAllFileSelected;
            // The count, size and select-all text are rebuilt from the restored lists.
            UpdateAllSelectedFilesTextboxState();
        }));
    }

    #endregion

    public object? GetSelectedInfo()
    {
        // Callers get null instead of a partial selection while data is still loading.
        if (IsLoadingData)
            return null;

        List<ObservableCollection<Wearable>?> listOfCollection =
        [
            WatchBackups,
            WearablePlugin
        ];
        // Selected items from both lists are merged into one flat list, watch backups first, each
        // list keeping its own order.
        List<Wearable> selectedWatches = [];
        foreach (ObservableCollection<Wearable>? collections in listOfCollection)
        foreach (Wearable? item in collections.OrEmptyIfNull())
            if (item.Selected)
                selectedWatches.Add(item);
        return selectedWatches;
    }
}
