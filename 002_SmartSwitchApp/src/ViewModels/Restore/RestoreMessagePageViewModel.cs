/*
 * Drives the restore page for messages, where the user picks a time period from the backup.
 * FillContent takes the period list from a BackupDataItem, fixes the end of the range 30 days
 * after the last period's time and shows the selected period's range. UpdatePeriodTimeSelected
 * reformats that range when the choice changes. ItemChanged reports the selected period's type,
 * count and size through a RestoreItemSelectionEvent. Times are milliseconds counted from
 * 1970-01-01, with no time-zone conversion.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreMessagePageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// End of the whole range, set by FillContent and read by every UpdatePeriodTimeSelected
        /// call; before FillContent runs it is the default value and shows as 0001.01.
        /// </summary>
        private DateTime PeriodEndTime { get; set; }
        private ObservableCollection<Message> _messages;
        private string _timePeriod;
        private string _categoryDescription;

        public RestoreMessagePageViewModel(INavigationService navigationService, IEventAggregator eventAggregator)
        {
            InitializeBase();
            _navigationService = navigationService;
            _eventAggregator = eventAggregator;
        }

        protected override void Initialize()
        {
            Messages = new ObservableCollection<Message>();
            CategoryDescription =
                string.Format("MSG_RestoreImagesDescription".GetLocalized(), "MNU_PeriodTime".GetLocalized());
            CategoryDescription += " " + "MSG_WarningMessageCount".GetLocalized();
        }

        public void FillContent(object data)
        {
            // Any other data type leaves the current list untouched.
            if (data is not BackupDataItem backupData) return;
            var msgCategory = backupData.BackupCategoryItems.FirstOrDefault(s => s.Category ==
                                                                                 SmartSwitchApp.Core.Models.BnRTypes.BnRCategory
                                                                                     .Messages_Category);
            // The page shows the backup's own collection instance, so selection changes here are
            // made on that same collection.
            Messages = backupData.MessagePeriods;
            var selectedPeriodSection = Messages.Where(x => x.Selected).FirstOrDefault();
            // Expects at least one period and one selected period. The last period fixes the end:
            // its CalcTime plus 720 hours, so CalcTime 0 gives 1970-01-31, shown as 1970.01.
            var endTime = TimeSpan.FromMilliseconds(Messages[Messages.Count() - 1].PeriodItem.CalcTime).Add(TimeSpan.FromHours(720));
            PeriodEndTime = new DateTime(1970, 1, 1).Add(endTime);
            UpdatePeriodTimeSelected(selectedPeriodSection.PeriodItem.CalcTime);

        }


        /// <summary>
        /// Builds the range text from a start time in milliseconds since 1970-01-01 and the stored
        /// PeriodEndTime, both as year.month; time 0 gives a start of 1970.01.
        /// </summary>
        public void UpdatePeriodTimeSelected(double time)
        {
            var ts = TimeSpan.FromMilliseconds(time);
            DateTime date = new DateTime(1970, 1, 1).Add(ts);
            TimePeriod = string.Format("MSG_SSMMessageTimePeriod".GetLocalized(), date.ToString("yyyy.MM"), PeriodEndTime.ToString("yyyy.MM"));
        }

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        public void ClearItemSelected()
        {
            foreach (var message in Messages)
            {
                message.Selected = false;
            }
        }

        /// <summary>
        /// Uses the first selected period only; with none selected it still publishes IsSelected
        /// true with zero count, size and type. The event is published on a thread-pool task, so
        /// this method can return before listeners run.
        /// </summary>
        public void ItemChanged()
        {
            int timePeriodType = 0;
            int count = 0;
            ulong size = 0;
            foreach (var message in Messages)
            {
                if (message.Selected)
                {
                    timePeriodType = (int)message.PeriodType;
                    count = message.PeriodItem.Count;
                    size = message.PeriodItem.Size;
                    break;
                }
            }
            Task.Run(() =>
                _eventAggregator.Publish(
                    new RestoreItemSelectionEvent
                    {
                        Category = (int)BnRCategory.Messages_Category,
                        IsSelected = true,
                        SizeOfCategory = size,
                        CountOfCategory = count,
                        MessPeriodType = timePeriodType
                    }));
        }

        public ObservableCollection<Message> Messages
        {
            get => _messages;
            set => SetProperty(ref _messages, value);
        }
        public string TimePeriod
        {
            get => _timePeriod;
            set => SetProperty(ref _timePeriod, value);
        }
        
        public string CategoryDescription
        {
            get => _categoryDescription;
            set
            {
                SetProperty(ref _categoryDescription, value);
            }
        }
    }
}
