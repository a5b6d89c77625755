using System.Collections.ObjectModel;
using System.IO.Compression;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.BnR;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.Core.Services;
using Xunit;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchAppCore.Tests;

public class BackupRestoreTests
{
    private readonly Stub _stub = new();
    private readonly BnRService _bnr = new();

    public BackupRestoreTests()
    {
        // As the window starts them: the zip handler first, then backup and restore with its selection callback.
        new EtcService().InitEtcService();
        _bnr.InitBnRService();
        _bnr.SetRestoreSelectionHandler();
        _stub.Write("phone/images/Camera/a.jpg", "picture a");
        _stub.Write("phone/images/Camera/b.jpg", "picture b");
        _stub.Write("phone/contacts/alice.vcf", "BEGIN:VCARD\nFN:Alice\nTEL;CELL:0101\nEMAIL:alice@example.com\nEND:VCARD\n");
        _stub.Write("phone/apps/com.example.notes.apk", "apk bytes");
        _stub.Write("phone/messages/old.txt", "an old message", DateTime.Now.AddYears(-3));
        _stub.Write("phone/messages/new.txt", "a new message", DateTime.Now.AddDays(-1));
    }

    private T Load<T>(BnRCategory category)
    {
        var loaded = new TaskCompletionSource<object>();
        _bnr.OnBnRCategoryLoadedEvent = (c, data) => { if (c == (int)category) loaded.TrySetResult(data); };
        _bnr.LoadBnRCategoryData((int)category);
        return (T)Stub.Wait(loaded);
    }

    private (string Folder, List<BackupItemResult> Results, BackupDataItem History) Backup(
        ItemType[] items, SFile[] files = null, MessagePeriodsItem period = default)
    {
        var done = new TaskCompletionSource<List<BackupItemResult>>();
        var history = new TaskCompletionSource<object>();
        _bnr.OnBackupCompleted = r => done.TrySetResult(r);
        _bnr.OnBackupCompletedWithBackupHistoryEvent = h => history.TrySetResult(h);
        var selected = items.Select(i => new BnRSelectedItem { ItemType = i }).ToArray();
        files ??= Array.Empty<SFile>();
        Assert.True(_bnr.BeforeStartBackup(_stub.Path("backup"), selected, selected.Length, 0, period, files, files.Length,
            Array.Empty<BnRMediaStorageType>(), 0, Array.Empty<ApkListWrapper>(), 0, Array.Empty<SecurefolderCategoryItem>(), 0,
            Array.Empty<AdaptiveItem>(), 0, ""));
        var folder = _bnr.StartBackup();
        return (folder, Stub.Wait(done), (BackupDataItem)Stub.Wait(history));
    }

    private RestoreResultData Restore(string folder, int[] categories, bool isOneFile = false, SManualRestoreInfo manual = default,
        CSVMappingSetting[] csv = null)
    {
        var done = new TaskCompletionSource<object>();
        _bnr.OnRestoreCompleted = r => done.TrySetResult(r);
        csv ??= Array.Empty<CSVMappingSetting>();
        Assert.True(_bnr.BeforeStartRestore(folder, categories, categories.Length, Array.Empty<int>(), 0, Array.Empty<SContactItem>(), 0,
            default, Array.Empty<int>(), 0, "", "", "", Array.Empty<int>(), 0, Array.Empty<SFile>(), 0, Array.Empty<int>(), 0,
            isOneFile, manual, csv, csv.Length));
        _bnr.StartRestore();
        return (RestoreResultData)Stub.Wait(done);
    }

    [Fact]
    public void BackupSavesTheChosenItemsAndRecordsTheBackup()
    {
        var listed = new TaskCompletionSource<object>();
        _bnr.OnSupportCategoryLoaded = c => listed.TrySetResult(c);
        _bnr.GetSupportCategories();
        var categories = (ObservableCollection<Category>)Stub.Wait(listed);
        Assert.Equal(new[] { ItemType.Photo }, categories.Single(c => c.CategoryNum == (int)BnRCategory.Images_Category).items);
        Assert.Empty(categories.Single(c => c.CategoryNum == (int)BnRCategory.Videos_Category).items);

        var folders = Load<ObservableCollection<MultimediaFolder>>(BnRCategory.Images_Category);
        var camera = Assert.Single(folders);
        Assert.Equal(new[] { "a.jpg", "b.jpg" }, camera.Files.Select(f => f.Name));
        var onlyA = camera.Files.Where(f => f.Name == "a.jpg")
            .Select(f => new SFile { _itemType = f.ItemType, _fileInfo = f.FileInfo, _category = (int)BnRCategory.Images_Category }).ToArray();

        var (folder, results, history) = Backup(new[] { ItemType.Photo, ItemType.Contact, ItemType.Application }, onlyA);

        Assert.Equal(1, results.Single(r => r.itemType == (int)ItemType.Photo).nItemCount);
        Assert.Equal(BnRItemStatus.STATUS_SUCCESS, (BnRItemStatus)results.Single(r => r.itemType == (int)ItemType.Contact).bnrStatus);
        Assert.Equal(folder, history.Path);
        using var images = ZipFile.OpenRead(Path.Combine(folder, "images.zip"));
        Assert.Equal("Camera/a.jpg", Assert.Single(images.Entries).FullName);
        Assert.True(File.Exists(Path.Combine(folder, "CONTACT", "Contact.spbm")));
        var apps = new TaskCompletionSource<object>();
        _bnr.OnBnRBackupResultInfoEvent = r => apps.TrySetResult(r);
        _bnr.GetBackupResultInfo(BnRResultType.AppItem);
        Assert.Equal("com.example.notes", Assert.Single((ObservableCollection<CategoryApplicationItemInfo>)Stub.Wait(apps)).ItemName);
    }

    [Fact]
    public void MessagesBackUpOnlyThoseOfTheChosenPeriod()
    {
        var periods = Load<ObservableCollection<Message>>(BnRCategory.Messages_Category);
        Assert.Equal(2, periods.Single(p => p.PeriodType == MessagePeriodType.All).Total);
        var lastMonth = periods.Single(p => p.PeriodType == MessagePeriodType.Last30Days);
        Assert.Equal(1, lastMonth.Total);

        var (_, results, _) = Backup(new[] { ItemType.Message }, period: lastMonth.PeriodItem);

        Assert.Equal(1, results.Single().nItemCount);
    }

    [Fact]
    public void RestoreBringsBackedUpItemsBackToThePhone()
    {
        _stub.Write("phone/images/.first/c.jpg", "hidden picture c");
        _stub.Write("phone/images/.second/d.jpg", "hidden picture d");
        var (folder, _, _) = Backup(new[] { ItemType.Photo, ItemType.Contact, ItemType.Application });
        Directory.Delete(_stub.Path("phone/images"), true);
        File.Delete(_stub.Path("phone/contacts/alice.vcf"));
        _bnr.LoadBackupDataList();
        Assert.Equal(folder, Assert.Single(_bnr.GetBackupDataHistory()).Path);

        var filled = new TaskCompletionSource<object>();
        _bnr.OnFillBackupCategoryDataEvent = d => filled.TrySetResult(d);
        Assert.Equal((int)FillBackupDataStatus.Successfully, _bnr.FillBackupCategoryData(folder));
        var data = (BackupDataItem)Stub.Wait(filled);
        Assert.Equal(4, data.BackupCategoryItems.Single(c => c.Category == BnRCategory.Images_Category).CountOfCategoryItems);
        Assert.Equal("com.example.notes", Assert.Single(data.Applications).Name);
        Assert.Equal(2, data.Multimedia[BnRCategory.Images_Category].Folders.Single().Files.Count);
        Assert.Equal(new[] { "c.jpg", "d.jpg" }, data.Multimedia[BnRCategory.Images_Category].HiddenFiles.Files.Select(f => f.Name));

        var result = Restore(folder, new[] { (int)BnRCategory.Images_Category, (int)BnRCategory.CallContacts_Category });

        Assert.All(result.ListRestoreItem, r => Assert.Equal(BnRItemStatus.STATUS_SUCCESS, (BnRItemStatus)r.bnrStatus));
        Assert.Equal("picture b", File.ReadAllText(_stub.Path("phone/images/Camera/b.jpg")));
        Assert.Contains("FN:Alice", File.ReadAllText(_stub.Path("phone/contacts/alice.vcf")));
    }

    [Fact]
    public void CancelledBackupFailsAndLeavesNoBackup()
    {
        var failed = new TaskCompletionSource<bool>();
        _bnr.OnFailed = () => failed.TrySetResult(true);
        var selected = new[] { new BnRSelectedItem { ItemType = ItemType.Photo } };
        _bnr.BeforeStartBackup(_stub.Path("backup"), selected, 1, 0, default, Array.Empty<SFile>(), 0, Array.Empty<BnRMediaStorageType>(), 0,
            Array.Empty<ApkListWrapper>(), 0, Array.Empty<SecurefolderCategoryItem>(), 0, Array.Empty<AdaptiveItem>(), 0, "");
        _bnr.HoldBnRService();

        var folder = _bnr.StartBackup();
        _bnr.BnRCancel(); // as the window cancels a held job: no RestartBnRService

        Stub.Wait(failed);
        Assert.False(Directory.Exists(folder));
        _bnr.LoadBackupDataList();
        Assert.Empty(_bnr.GetBackupDataHistory());
        Assert.True(Directory.Exists(Backup(new[] { ItemType.Photo }).Folder));
    }

    [Fact]
    public void FolderWithoutBackupIsRefusedAndABackupIsListedOnce()
    {
        var empty = Directory.CreateDirectory(_stub.Path("empty")).FullName;
        Assert.Equal((int)FillBackupDataStatus.Error, _bnr.FillBackupCategoryData(empty));
        var (folder, _, _) = Backup(new[] { ItemType.Contact });
        var added = new List<AddBackupHistoryResult>();
        _bnr.OnAddBackupHistoryInFolderEvent = r => added.Add((AddBackupHistoryResult)r);

        _bnr.AddBackupHistoryInFolder(empty);
        _bnr.AddBackupHistoryInFolder(folder);

        Assert.Equal(new[] { AddBackupHistoryStatus.ErrorNoData, AddBackupHistoryStatus.ErrorDuplicate }, added.Select(r => (AddBackupHistoryStatus)r.Status));
        _bnr.RemoveBackupDataItem(new List<BackupInfo> { new() { BackupLocation = folder } });
        _bnr.LoadBackupDataList();
        Assert.Empty(_bnr.GetBackupDataHistory());
        _bnr.AddBackupHistoryInFolder(folder);
        Assert.Equal(AddBackupHistoryStatus.Successfully, (AddBackupHistoryStatus)added.Last().Status);
    }

    [Fact]
    public void BackupGoesToTheFolderChangedBeforeItStarts()
    {
        var selected = new[] { new BnRSelectedItem { ItemType = ItemType.Contact } };
        _bnr.BeforeStartBackup(_stub.Path("full-disk"), selected, 1, 0, default, Array.Empty<SFile>(), 0, Array.Empty<BnRMediaStorageType>(), 0,
            Array.Empty<ApkListWrapper>(), 0, Array.Empty<SecurefolderCategoryItem>(), 0, Array.Empty<AdaptiveItem>(), 0, "");
        var done = new TaskCompletionSource<List<BackupItemResult>>();
        _bnr.OnBackupCompleted = r => done.TrySetResult(r);

        _bnr.ChangeBackupFolderPath(_stub.Path("other-disk"));
        var folder = _bnr.StartBackup();

        Stub.Wait(done);
        Assert.StartsWith(_stub.Path("other-disk"), folder);
        Assert.True(File.Exists(Path.Combine(folder, "backupHistoryInfo.xml")));
    }

    [Fact]
    public void ContactsFromACsvFileAreRestoredWithTheChosenColumns()
    {
        var csv = _stub.Write("pc/people.csv", "Name,Phone\nBob,0202\n\"Carol, Jr\",0303\n");
        var info = new TaskCompletionSource<object>();
        var header = new TaskCompletionSource<BnRCSVFileInfo>();
        _bnr.OnLoadManualFileInfoEvent = i => info.TrySetResult(i);
        _bnr.OnLoadCSVFile = h => header.TrySetResult(h);

        _bnr.LoadManualFileInfo(csv);

        var file = (ManualRestoreItem)Stub.Wait(info);
        Assert.Equal(ItemType.I_CSV, file.ItemType);
        Assert.Equal(new[] { "Name", "Phone" }, Stub.Wait(header).csvHeaderFields);
        var manual = new SManualRestoreInfo { Path = file.Path, Name = file.Name, SavedTime = file.SavedTime, ItemType = (int)file.ItemType };
        var map = new[] { new CSVMappingSetting { CSVHeaderItem = "Name", CSVHeaderIndex = 0, SSPHeaderItem = "MNU_DisplayName" } };

        var result = Restore("", Array.Empty<int>(), true, manual, map);

        Assert.Equal(2, Assert.Single(result.ListRestoreItem).nItemCount);
        Assert.Contains("MNU_DisplayName:Carol, Jr", File.ReadAllText(_stub.Path("phone/contacts/people.vcf")));
    }

    [Fact]
    public void BackedUpContactsSaveAsCsvWithTheGivenHeaders()
    {
        var (folder, _, _) = Backup(new[] { ItemType.Contact });
        var saved = new TaskCompletionSource<bool>();
        _bnr.OnSaveCSVFileEvent = ok => saved.TrySetResult(ok);
        var headers = new[] { new StrResItem { ResId = "MNU_DisplayName", Text = "Name" } };

        _bnr.SaveCSVFile(Path.Combine(folder, "CONTACT", "Contact.spbm"), _stub.Path("out.csv"), headers, headers.Length);

        Assert.True(Stub.Wait(saved));
        Assert.Equal("\"Name\",\"MNU_TelephoneNumber\",\"MNU_Email\"\n\"Alice\",\"0101\",\"alice@example.com\"\n", File.ReadAllText(_stub.Path("out.csv")));
    }
}
