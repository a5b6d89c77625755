/*
 * Adds selection state to the backup view model base: bindable count and size texts, an
 * all-selected flag, and a pending flag that keeps a select-all choice made before data finishes
 * loading. Subclasses override the summary, select-all and any-selected hooks. NotifyItemSelection
 * publishes the category's current selection through the event aggregator.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Models.Backup
{
    /// <summary>
    /// Selectable viewmodel
    /// </summary>
    public abstract class SelectableViewModelBase : BackupViewModelBase
    {
        private string _totalSelectedFiles;
        private bool _allFileSelected;
        /// <summary>
        /// Localized format string that subclasses fill with the selected-file count; it is read
        /// once per instance when the field is initialized.
        /// </summary>
        protected string _items = ResourceExtensions.GetLocalized("MSG_Selected");
        private string _selectedItemsCount;

        public SelectableViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category) : base(bnrService, uiThreadService, eventAggregator, category) 
        { 
        }
        /// <summary>
        /// Both flags start true, so the default is everything selected.
        /// </summary>
        protected override void Initialize()
        {
            AllFileSelected = true;
            AllFileSelectedBeforeLoaded = true;
        }

        public string TotalSelectedFiles
        {
            get => _totalSelectedFiles;
            set => SetProperty(ref _totalSelectedFiles, value, nameof(TotalSelectedFiles));
        }

        public bool AllFileSelected
        {
            get => _allFileSelected;
            set => SetProperty(ref _allFileSelected, value, nameof(AllFileSelected));
        }

        /// <summary>
        /// Plain property with no change notification; holds the choice to apply once loading ends.
        /// </summary>
        public bool AllFileSelectedBeforeLoaded { get; set; }

        public string SelectedItemsCount
        {
            get => _selectedItemsCount;
            set => SetProperty(ref _selectedItemsCount, value, nameof(SelectedItemsCount));
        }
        
        public virtual void UpdateAllSelectedFilesTextboxState()
        {
        }

        public virtual void SetAllFilesAsSelected(bool isChecked)
        {
        }

        protected virtual bool IsSomethingsSelected()
        {
            return false;
        }

        public void NotifyItemSelection()
        {
            this._eventAggregator.Publish(new ChangeItemSelectionEvent
            {
                Category = _category,
                IsSelected = IsSomethingsSelected()
            });
        }

        /// <summary>
        /// While loading, the value is only stored for later. Afterwards it is applied at once to
        /// the flag, every file and the summary texts. No selection event is published here.
        /// </summary>
        public void UpdateState(bool selected)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (IsLoadingData)
                {
                    AllFileSelectedBeforeLoaded = selected;
                }
                else
                {
                    AllFileSelected = selected;
                    this.SetAllFilesAsSelected(selected);
                    UpdateAllSelectedFilesTextboxState();
                }
            });
        }
    }
}
