#pragma warning disable 1591

namespace SmartSwitchApp.SmartSwitchApp_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private void StaticInitializer_469_RestoreHomescreenPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.RestoreHomescreenPageViewModel).TypeHandle);
        }

        private void StaticInitializer_470_RestoreHomescreenPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.RestoreHomescreenPage).TypeHandle);
        }

        private void StaticInitializer_471_AbstractRestoreImagesPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.AbstractRestoreImagesPage).TypeHandle);
        }

        private void StaticInitializer_472_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.RestoreImagesPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_473_RestoreImagesPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.RestoreImagesPageViewModel).TypeHandle);
        }

        private void StaticInitializer_474_RestoreImagesPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.RestoreImagesPage).TypeHandle);
        }

        private void StaticInitializer_475_AbstractRestoreMessagetPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.AbstractRestoreMessagetPage).TypeHandle);
        }

        private void StaticInitializer_476_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.RestoreMessagePageViewModel>).TypeHandle);
        }

        private void StaticInitializer_477_RestoreMessagePageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.RestoreMessagePageViewModel).TypeHandle);
        }

        private void StaticInitializer_478_DoubleToVisibilityConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::CommunityToolkit.WinUI.Converters.DoubleToVisibilityConverter).TypeHandle);
        }

        private void StaticInitializer_479_RestoreMessagePage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.RestoreMessagePage).TypeHandle);
        }

        private void StaticInitializer_480_AbstractRestoreSettingPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.AbstractRestoreSettingPage).TypeHandle);
        }

        private void StaticInitializer_481_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.RestoreSettingPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_482_RestoreSettingPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.RestoreSettingPageViewModel).TypeHandle);
        }

        private void StaticInitializer_483_RestoreSettingPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.RestoreSettingPage).TypeHandle);
        }

        private void StaticInitializer_484_AbstractRestoreVideosPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.AbstractRestoreVideosPage).TypeHandle);
        }

        private void StaticInitializer_485_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.RestoreVideosPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_486_RestoreVideosPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.RestoreVideosPageViewModel).TypeHandle);
        }

        private void StaticInitializer_487_RestoreVideosPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.RestoreVideosPage).TypeHandle);
        }

        private void StaticInitializer_488_AbstractRestoreWearablePage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.AbstractRestoreWearablePage).TypeHandle);
        }

        private void StaticInitializer_489_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.RestoreWearablePageViewModel>).TypeHandle);
        }

        private void StaticInitializer_490_RestoreWearablePageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.RestoreWearablePageViewModel).TypeHandle);
        }

        private void StaticInitializer_491_RestoreWearablePage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.RestoreWearablePage).TypeHandle);
        }

        private void StaticInitializer_492_AbstractCategoryResultDetailPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.Result.AbstractCategoryResultDetailPage).TypeHandle);
        }

        private void StaticInitializer_493_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.Result.CategoryResultDetailPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_494_CategoryResultDetailPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.Result.CategoryResultDetailPageViewModel).TypeHandle);
        }

        private void StaticInitializer_495_EmptyObjectToObjectConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Converters.EmptyObjectToObjectConverter).TypeHandle);
        }

        private void StaticInitializer_496_CategoryResultDetailPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.Result.CategoryResultDetailPage).TypeHandle);
        }

        private void StaticInitializer_497_AbstractRestoreFailedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.Result.AbstractRestoreFailedPage).TypeHandle);
        }

        private void StaticInitializer_498_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.Result.RestoreFailedPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_499_RestoreFailedPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.Result.RestoreFailedPageViewModel).TypeHandle);
        }

        private void StaticInitializer_500_RestoreFailedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.Result.RestoreFailedPage).TypeHandle);
        }

        private void StaticInitializer_501_AbstractRestoreSuccessPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.Result.AbstractRestoreSuccessPage).TypeHandle);
        }

        private void StaticInitializer_502_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Restore.Result.RestoreSuccessPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_503_RestoreSuccessPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Restore.Result.RestoreSuccessPageViewModel).TypeHandle);
        }

        private void StaticInitializer_504_RestoreSuccessPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Restore.Result.RestoreSuccessPage).TypeHandle);
        }

        private void StaticInitializer_505_AbstractSmartSwitchInformationShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.AbstractSmartSwitchInformationShellPage).TypeHandle);
        }

        private void StaticInitializer_506_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.SmartSwitchInformationShellPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_507_SmartSwitchInformationShellPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.SmartSwitchInformationShellPageViewModel).TypeHandle);
        }

        private void StaticInitializer_508_SmartSwitchInformationShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.SmartSwitchInformationShellPage).TypeHandle);
        }

        private void StaticInitializer_509_AbstractSyncPreferencesShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.AbstractSyncPreferencesShellPage).TypeHandle);
        }

        private void StaticInitializer_510_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.SyncPreferencesShellPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_511_SyncPreferencesShellPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.SyncPreferencesShellPageViewModel).TypeHandle);
        }

        private void StaticInitializer_512_SyncPreferencesShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.SyncPreferencesShellPage).TypeHandle);
        }

        private void StaticInitializer_513_AbstractSyncShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.AbstractSyncShellPage).TypeHandle);
        }

        private void StaticInitializer_514_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.SyncShellPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_515_SyncShellPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.SyncShellPageViewModel).TypeHandle);
        }

        private void StaticInitializer_516_SyncShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.SyncShellPage).TypeHandle);
        }

        private void StaticInitializer_517_SyncGuideDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.Dialogs.SyncGuideDialog).TypeHandle);
        }

        private void StaticInitializer_518_SyncInitLogDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.Dialogs.SyncInitLogDialog).TypeHandle);
        }

        private void StaticInitializer_519_Action()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Action<bool>).TypeHandle);
        }

        private void StaticInitializer_520_MulticastDelegate()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.MulticastDelegate).TypeHandle);
        }

        private void StaticInitializer_521_Delegate()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Delegate).TypeHandle);
        }

        private void StaticInitializer_522_SyncMassDeletionDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.Dialogs.SyncMassDeletionDialog).TypeHandle);
        }

        private void StaticInitializer_523_AbstractSyncConflictPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.AbstractSyncConflictPage).TypeHandle);
        }

        private void StaticInitializer_524_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Sync.SyncConflictViewModel>).TypeHandle);
        }

        private void StaticInitializer_525_SyncConflictViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Sync.SyncConflictViewModel).TypeHandle);
        }

        private void StaticInitializer_526_ScrollView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollView).TypeHandle);
        }

        private void StaticInitializer_527_ScrollingScrollMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingScrollMode).TypeHandle);
        }

        private void StaticInitializer_529_ScrollingContentOrientation()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingContentOrientation).TypeHandle);
        }

        private void StaticInitializer_530_CompositionPropertySet()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Composition.CompositionPropertySet).TypeHandle);
        }

        private void StaticInitializer_531_CompositionObject()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Composition.CompositionObject).TypeHandle);
        }

        private void StaticInitializer_532_ScrollingScrollBarVisibility()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingScrollBarVisibility).TypeHandle);
        }

        private void StaticInitializer_533_ScrollingChainMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingChainMode).TypeHandle);
        }

        private void StaticInitializer_534_ScrollingRailMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingRailMode).TypeHandle);
        }

        private void StaticInitializer_535_ScrollingInputKinds()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingInputKinds).TypeHandle);
        }

        private void StaticInitializer_536_ScrollPresenter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.Primitives.ScrollPresenter).TypeHandle);
        }

        private void StaticInitializer_537_ScrollingInteractionState()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingInteractionState).TypeHandle);
        }

        private void StaticInitializer_539_ScrollingZoomMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ScrollingZoomMode).TypeHandle);
        }

        private void StaticInitializer_540_SyncConflictPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.SyncConflictPage).TypeHandle);
        }

        private void StaticInitializer_541_AbstractSyncPreferencesCalendarPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.AbstractSyncPreferencesCalendarPage).TypeHandle);
        }

        private void StaticInitializer_542_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesCalendarViewModel>).TypeHandle);
        }

        private void StaticInitializer_543_SyncPreferencesCalendarViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesCalendarViewModel).TypeHandle);
        }

        private void StaticInitializer_544_SyncPreferencesCalendarPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.SyncPreferencesCalendarPage).TypeHandle);
        }

        private void StaticInitializer_545_AbstractSyncPreferencesContactsPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.AbstractSyncPreferencesContactsPage).TypeHandle);
        }

        private void StaticInitializer_546_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesContactsViewModel>).TypeHandle);
        }

        private void StaticInitializer_547_SyncPreferencesContactsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesContactsViewModel).TypeHandle);
        }

        private void StaticInitializer_548_SyncPreferencesContactsPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.SyncPreferencesContactsPage).TypeHandle);
        }

        private void StaticInitializer_549_AbstractSyncPreferencesSelectFolderPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.AbstractSyncPreferencesSelectFolderPage).TypeHandle);
        }

        private void StaticInitializer_550_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesSelectFolderViewModel>).TypeHandle);
        }

        private void StaticInitializer_551_SyncPreferencesSelectFolderViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesSelectFolderViewModel).TypeHandle);
        }

        private void StaticInitializer_552_SyncFolderItemToStringConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Converters.SyncFolderItemToStringConverter).TypeHandle);
        }

        private void StaticInitializer_553_SyncPreferencesSelectFolderPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.SyncPreferencesSelectFolderPage).TypeHandle);
        }

        private void StaticInitializer_554_AbstractSyncPreferencesSelectTargetPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.AbstractSyncPreferencesSelectTargetPage).TypeHandle);
        }

        private void StaticInitializer_555_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesSelectTargetViewModel>).TypeHandle);
        }

        private void StaticInitializer_556_SyncPreferencesSelectTargetViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesSelectTargetViewModel).TypeHandle);
        }

        private void StaticInitializer_557_SyncPreferencesSelectTargetPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.SyncPreferencesSelectTargetPage).TypeHandle);
        }

        private void StaticInitializer_558_AbstractSyncPreferencesTodoPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.AbstractSyncPreferencesTodoPage).TypeHandle);
        }

        private void StaticInitializer_559_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesTodoViewModel>).TypeHandle);
        }

        private void StaticInitializer_560_SyncPreferencesTodoViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.Sync.SyncPreferencesTodoViewModel).TypeHandle);
        }

        private void StaticInitializer_561_SyncPreferencesTodoPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.Sync.SyncPreferencesTodoPage).TypeHandle);
        }

        private void StaticInitializer_562_AbstractUSBDriverShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.AbstractUSBDriverShellPage).TypeHandle);
        }

        private void StaticInitializer_563_BindedPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Utils.BindedPage<global::SmartSwitchApp.ViewModels.USBDriverShellPageViewModel>).TypeHandle);
        }

        private void StaticInitializer_564_USBDriverShellPageViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.ViewModels.USBDriverShellPageViewModel).TypeHandle);
        }

        private void StaticInitializer_565_USBDriverShellPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SmartSwitchApp.Views.USBDriverShellPage).TypeHandle);
        }

        private void StaticInitializer_566_TreeViewNode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode).TypeHandle);
        }

        private void StaticInitializer_567_IList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode> ).TypeHandle);
        }

        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> map = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            object mapKey = key;
            object mapItem = item;
            map.Add(mapKey, mapItem);
        }

        private void MapAdd_4_OneUIResources(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> map = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            object mapKey = key;
            object mapItem = item;
            map.Add(mapKey, mapItem);
        }

        private void VectorAdd_36_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<object> collection = (global::System.Collections.Generic.ICollection<object>) instance;
            object collectionItem = item;
            collection.Add(collectionItem);
        }

        private void VectorAdd_112_ObservableCollection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>) instance;
            global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase collectionItem = (global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase)item;
            collection.Add(collectionItem);
        }

        private void VectorAdd_113_Collection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>) instance;
            global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase collectionItem = (global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase)item;
            collection.Add(collectionItem);
        }

        private void VectorAdd_157_BehaviorCollection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.DependencyObject> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.DependencyObject>) instance;
            global::Microsoft.UI.Xaml.DependencyObject collectionItem = (global::Microsoft.UI.Xaml.DependencyObject) item;
            collection.Add(collectionItem);
        }

        private void VectorAdd_162_ActionCollection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.DependencyObject> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.DependencyObject>) instance;
            global::Microsoft.UI.Xaml.DependencyObject collectionItem = (global::Microsoft.UI.Xaml.DependencyObject)item;
            collection.Add(collectionItem);
        }

        private void VectorAdd_413_ObservableCollection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<string> collection = (global::System.Collections.Generic.ICollection<string>) instance;
            string collectionItem = (string)item;
            collection.Add(collectionItem);
        }

        private void VectorAdd_414_Collection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<string> collection = (global::System.Collections.Generic.ICollection<string>) instance;
            string collectionItem = (string)item;
            collection.Add(collectionItem);
        }

        private void VectorAdd_567_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>) instance;
            global::Microsoft.UI.Xaml.Controls.TreeViewNode collectionItem = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)item;
            collection.Add(collectionItem);
        }
    }
}

#pragma warning restore 1591
