/*
 * Root of the backup category view models: it holds the injected services and the category number
 * shared by every subclass, and exposes bindable subtitle, description and loading-flag
 * properties. Loading starts with LoadCategoryData, which asks the service for this category only
 * while IsLoadingData is still true. The result comes back through OnBnRCategoryLoadedEventBase,
 * which forwards it to the overridable OnBnRCategoryLoadedEvent, and CategoryLoadingCompleted is
 * the hook subclasses fill in afterwards.
 */
using Microsoft.Extensions.DependencyInjection;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;
using System.Runtime.CompilerServices;

namespace SmartSwitchApp.Models.Backup
{
    public abstract class BackupViewModelBase : ScopedViewModel
    {
        protected readonly IBnRService _bnrService;
        protected readonly IUIThreadService _uiThreadService;
        protected readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Category id passed to the service when loading, and copied by subclasses into selection
        /// events and selected-file records.
        /// </summary>
        protected readonly int _category;

        private string _subTitle;
        private string _categoryDescription;
        /// <summary>
        /// Starts true so the first LoadCategoryData call requests data; once a subclass sets it
        /// false, further calls do nothing.
        /// </summary>
        private bool _isLoadingData = true;

        public BackupViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category)
        {
            _bnrService = bnrService;
            _uiThreadService = uiThreadService;
            _eventAggregator = eventAggregator;
            _category = category;
        }

        public void LoadCategoryData()
        {
            if (IsLoadingData)
            {
                _bnrService.LoadBnRCategoryData(_category);
            }
        }

        /// <summary>
        /// Public forwarder to the protected virtual handler, letting code outside the class
        /// hierarchy deliver a load result to the subclass override.
        /// </summary>
        public void OnBnRCategoryLoadedEventBase(object obj)
        {
            OnBnRCategoryLoadedEvent(obj);
        }

        protected virtual void OnBnRCategoryLoadedEvent(object obj)
        {
        }

        protected virtual void CategoryLoadingCompleted()
        {
        }

        public string SubTitle
        {
            get => _subTitle;
            set => SetProperty(ref _subTitle, value, nameof(SubTitle));
        }

        public bool IsLoadingData
        {
            get => _isLoadingData;
            set => SetProperty(ref _isLoadingData, value, nameof(IsLoadingData));
        }

        public string CategoryDescriptionText
        {
            get => _categoryDescription;
            set => SetProperty(ref _categoryDescription, value, nameof(CategoryDescriptionText));
        }
    }
}
