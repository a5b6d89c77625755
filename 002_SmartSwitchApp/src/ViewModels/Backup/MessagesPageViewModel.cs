/*
 * When the load event carries message period entries, stores them in Messages on the UI thread and
 * takes a snapshot of them for RevertState. If no entry has a positive Total, Messages is left
 * unset and the description drops its period-selection sentence. GetSelectedInfo returns the
 * period of the first selected message, or an "ALL_DATA" period when no message is selected.
 * ClearMessagesSelected clears every message's flag.
 */
using System.Collections.ObjectModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.ViewModels.Backup;

public class MessagesPageViewModel : BackupViewModelBase, ISelectable
{
    public MessagesPageViewModel(IBnRService bnrService,
        IUIThreadService uiThreadService,
        IEventAggregator eventAggregator)
        : base(bnrService, uiThreadService, eventAggregator, (int)BnRTypes.BnRCategory.Messages_Category)
    {
        InitializeBase();
    }

    #region Properties

    private ObservableCollection<Message>? _messages;

    public ObservableCollection<Message>? Messages
    {
        get => _messages;
        set => SetProperty(ref _messages, value);
    }

    #endregion

    protected override void Initialize()
    {
        CategoryDescriptionText = $"{"MMU_SelectMsgPeriod4Backup".GetLocalized()} {"MNU_DescrptionOfMessages1".GetLocalized()} {"MNU_DescrptionOfMessages3".GetLocalized()}";
    }
    
    protected override void OnBnRCategoryLoadedEvent(object obj)
    {
        if (obj is ObservableCollection<Message> messages)
        {
            // Only a Total above zero counts. For example, three periods that all have a Total of
            // 0 take the else branch.
            if (messages.Any(m => m.Total > 0))
            {
                _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
                {
                    Messages = messages;
                    // The snapshot is taken as soon as data arrives, so RevertState goes back to
                    // the loaded list.
                    SaveState();
                    IsLoadingData = false;
                }));
            }
            else
            {
                _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
                {
                    // With no messages to show, the description leaves out the
                    // "MMU_SelectMsgPeriod4Backup" lead-in that Initialize puts first.
                    CategoryDescriptionText = "MNU_DescrptionOfMessages1".GetLocalized() + " " + "MNU_DescrptionOfMessages3".GetLocalized();
                    IsLoadingData = false;
                }));
            }
        }
    }

    #region StatefulModel

    private ObservableCollection<Message>? _prevMessages;

    public void SaveState()
    {
        _prevMessages = Messages?.Clone();
    }

    public void RevertState()
    {
        // The revert goes through the UI thread because it replaces the bound Messages property.
        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            Messages = _prevMessages?.Clone();
        }));
    }

    #endregion
    
    // for ISelectable ==========================
    
    public void ClearMessagesSelected()
    {
        foreach (Message? message in Messages.OrEmptyIfNull())
        {
            message.Selected = false;
        }
    }
    
    /// <summary>
    /// The first selected message wins. If the second and third are selected, the second one's
    /// PeriodItem is returned.
    /// </summary>
    public object GetSelectedInfo()
    {
        foreach (Message? message in Messages.OrEmptyIfNull())
        {
            if (message.Selected)
                return message.PeriodItem!;
        }

        // This fallback covers both no selection and a Messages list that was never set.
        return new MessagePeriodsItem { Period = "ALL_DATA" };
    }

}
