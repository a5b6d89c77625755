/*
 * Runs the Outlook sync service against the stub folder, where phone/contacts and
 * outlook/contacts/<folder> hold one .vcf file per contact. Each test instance waits for the phone
 * to be ready. It seeds two phone contacts and one Outlook contact, and adds an empty Work folder
 * so that two Outlook folders are listed. A test then selects Contacts for two-way sync the way
 * the settings page would, and runs each sync until OnSyncCompleted reports. The checks cover
 * copying in both directions, settings reloaded by a new service, conflicts settled by the popup's
 * answer, the mass-deletion prompt, phones without to-do support, and a missing Outlook.
 */
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Core.Services;
using Xunit;

namespace SmartSwitchAppCore.Tests;

public class OutlookSyncTests
{
    /// <summary>
    /// Declared first because field initializers run in order, so the folder is set before the
    /// services are constructed.
    /// </summary>
    private readonly Stub _stub = new();
    private readonly OutlookSyncService _sync = new();
    private readonly DeviceManager _device = new();

    public OutlookSyncTests()
    {
        var allReady = new TaskCompletionSource<bool>();
        // Attached before InitDeviceManager so that the ready callback cannot be missed.
        _device.OnDeviceAllReadyEvent = () => allReady.TrySetResult(true);
        _device.InitDeviceManager();
        Stub.Wait(allReady);
        _stub.Write("phone/contacts/alice.vcf", "FN:Alice");
        _stub.Write("phone/contacts/carl.vcf", "FN:Carl");
        _stub.Write("outlook/contacts/Contacts/bob.vcf", "FN:Bob");
        Directory.CreateDirectory(_stub.Path("outlook/contacts/Work"));
        _sync.InitOutlookSyncService(Array.Empty<SyncTextResource>());
    }

    /// <summary>Contacts two-way with Outlook's Contacts folder, as the sync settings page saves them.</summary>
    private void ChooseContactsFolder()
    {
        SyncServiceUIStatus status = default;
        _sync.OnSyncSettingUpdateEvent = s => status = s;
        // The folder list arrives through the settings event, not as the task's result.
        _sync.InitOutlookFolders().Wait();
        var contacts = status.contactItemInfo;
        // Contacts is expected first, so index 0 below selects it.
        Assert.Equal(new[] { "Contacts", "Work" }, contacts._arrOutlookFolders.Select(f => f.strFolderName));
        contacts._bEnabled = true;
        contacts._syncDirection = (int)SyncDirection.SYNCDIR_TWOWAY;
        contacts._targetFolder = contacts._arrOutlookFolders[0];
        contacts._arrSelectedFolders = new() { contacts._arrOutlookFolders[0] };
        // The update alone only changes the page's state. SaveUISettings persists it, which the
        // reload check in the first test relies on.
        _sync.UpdateSyncUISetting(SyncItemType.Contact, contacts);
        _sync.SaveUISettings();
    }

    private OutlookSyncResult Sync()
    {
        var done = new TaskCompletionSource<List<OutlookSyncResult>>();
        _sync.OnSyncCompleted = r => done.TrySetResult(r);
        _sync.StartOutlookSync();
        // Only contacts are enabled, so exactly one result is expected.
        return Assert.Single(Stub.Wait(done));
    }

    private string Outlook(string name) => _stub.Path("outlook/contacts/Contacts/" + name);

    [Fact]
    public void TwoWaySyncCopiesNewContactsBothWaysAndKeepsTheSettings()
    {
        // Loads the device details that GetConnectedDeviceName reads.
        _sync.UpdateSyncDeviceInfo();
        Assert.Equal("SM-T100", _sync.GetConnectedDeviceName());
        ChooseContactsFolder();

        var result = Sync();

        Assert.Equal((int)OulookDataStoreType.DS_OLCONTACT, result.storeType);
        Assert.Equal(0u, result.syncError);
        // Bob went from Outlook to the phone, and Alice went the other way.
        Assert.Equal("FN:Bob", File.ReadAllText(_stub.Path("phone/contacts/bob.vcf")));
        Assert.Equal("FN:Alice", File.ReadAllText(Outlook("alice.vcf")));
        Assert.Equal(result.completeTime, _sync.GetLastestSyncStatus().lastContactSyncTime);
        SyncServiceUIStatus reloaded = default;
        // A second service reads the saved settings back, proving they persisted.
        var again = new OutlookSyncService();
        again.InitOutlookSyncService(Array.Empty<SyncTextResource>());
        again.OnSyncSettingUpdateEvent = s => reloaded = s;
        again.InitOutlookFolders().Wait();
        Assert.True(reloaded.contactItemInfo._bEnabled);
        Assert.Equal("Contacts", Assert.Single(reloaded.contactItemInfo._arrSelectedFolders).strFolderName);
    }

    [Fact]
    public void ContactChangedOnBothSidesIsSettledByTheUsersChoice()
    {
        ChooseContactsFolder();
        // The first sync makes both sides equal, so the edits below count as changes since that
        // sync.
        Sync();
        File.WriteAllText(_stub.Path("phone/contacts/alice.vcf"), "FN:Alice Phone");
        File.WriteAllText(Outlook("alice.vcf"), "FN:Alice Outlook");
        File.WriteAllText(_stub.Path("phone/contacts/bob.vcf"), "FN:Bob Phone");
        SyncConflictData conflict = null;
        // Alice changed on both sides, so she raises the prompt. Answering PC-to-device keeps the
        // Outlook version; Bob changed only on the phone and is expected to be copied without
        // asking.
        _sync.OnDuplicationPopup = c => { conflict = c; return (int)SyncDirection.SYNCDIR_PC_TO_DEVICE; };

        Sync();

        // The conflict data holds the file name and the phone-side text.
        Assert.Equal(new[] { "alice.vcf", "FN:Alice Phone" }, conflict.arrSourceData);
        Assert.Equal("FN:Alice Outlook", File.ReadAllText(_stub.Path("phone/contacts/alice.vcf")));
        Assert.Equal("FN:Bob Phone", File.ReadAllText(Outlook("bob.vcf")));
    }

    [Fact]
    public void MostContactsDeletedInOutlookAsksFirstAndCancelKeepsThePhonesContacts()
    {
        ChooseContactsFolder();
        // After this sync both sides hold Alice, Bob and Carl, so deleting every Outlook file
        // removes all three.
        Sync();
        foreach (var file in Directory.GetFiles(_stub.Path("outlook/contacts/Contacts")))
            File.Delete(file);
        string provider = null;
        _sync.OnMassDeletionPopup = (type, p) => { provider = p; return (int)SyncTypeDecision.SYNCTYPE_SYNCCANCEL; };

        var result = Sync();

        Assert.Equal("PC Provider", provider);
        Assert.NotEqual(0u, result.syncError);
        // Cancelling reports an error and leaves all three phone contacts in place.
        Assert.Equal(3, Directory.GetFiles(_stub.Path("phone/contacts")).Length);
    }

    [Fact]
    public void APhoneWithoutToDoSupportListsNoTaskSync()
    {
        File.AppendAllText(_stub.Path("phone/device.txt"), "ToDoSupport=0\n");
        File.AppendAllText(_stub.Path("settings.txt"), "SyncTaskEnabled=1\n");

        _sync.UpdateSyncDeviceInfo();

        Assert.False(_sync.IsSupportTask());
        Assert.False(_sync.GetLastestSyncStatus().bTaskEnabled);
    }

    [Fact]
    public void WithoutOutlookTheUserIsTold()
    {
        // With the outlook folder removed, loading folders must raise the not-installed popup
        // rather than a list.
        Directory.Delete(_stub.Path("outlook"), true);
        var popup = new TaskCompletionSource<PopupRequestInfo>();
        _sync.OnPopupRequestEvent = p => { popup.TrySetResult(p); return Task.FromResult(0); };

        _sync.InitOutlookFolders().Wait();

        Assert.Equal(OutlookSyncPopupType.OutlookNotInstalled, Stub.Wait(popup).popupType);
        Assert.False(_sync.IsOutlookLoaded());
    }
}
