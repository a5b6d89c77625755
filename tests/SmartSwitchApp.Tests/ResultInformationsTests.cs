using Microsoft.UI.Xaml;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Services;
using Xunit;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Tests;

public class ResultInformationsTests
{
    private static BackupItemResult Result(ItemType type, BnRCategory category, BnRItemStatus status, bool partial = false) =>
        new() { itemType = (int)type, itemCategory = (int)category, bnrStatus = (int)status, bPartialSuccess = partial, fileSize = 2048 };

    [Fact]
    public void BackupResultSortsItemsByCategoryAndStatus()
    {
        var results = new BackupResultInformations();

        results.UpdateBackupResultData(new List<BackupItemResult>
        {
            Result(ItemType.Photo, BnRCategory.Images_Category, BnRItemStatus.STATUS_SUCCESS),
            Result(ItemType.Docs, BnRCategory.DocFiles_Category, BnRItemStatus.STATUS_SUCCESS, partial: true),
            Result(ItemType.Contact, BnRCategory.CallContacts_Category, BnRItemStatus.STATUS_FAIL),
        });

        Assert.Equal(BackupStatusType.NotAllGood, results.CurrentBackupStatusType);
        Assert.Equal(("2", "2"), (results.SucceededCount, results.FailedCount));
        Assert.True(results.FailedItemsBackedUp.ContainsKey(BnRCategory.DocFiles_Category));
        Assert.Equal("4 KB", results.TotalSize);

        results.UpdateBackupResultData(new List<BackupItemResult> { Result(ItemType.Contact, BnRCategory.CallContacts_Category, BnRItemStatus.STATUS_NODATA) });
        Assert.Equal(BackupStatusType.AllBad, results.CurrentBackupStatusType);
        Assert.Empty(results.SucceededItemsBackedUp);
    }

    [Fact]
    public void RestoreResultCountsCategoriesAndFindsMessengerApps()
    {
        var results = new RestoreResultInformations();

        results.UpdateRestoreResultData(new RestoreResultData
        {
            ListRestoreItem = { Result(ItemType.Photo, BnRCategory.Images_Category, BnRItemStatus.STATUS_SUCCESS), Result(ItemType.Music, BnRCategory.Audio_Category, BnRItemStatus.STATUS_SUCCESS) }
        });
        results.UpdateRestoreResultData(new List<CategoryApplicationItemInfo>
        {
            new() { ItemName = "Talk", IconPath = "/icons/com.kakao.talk.png" },
            new() { ItemName = "Notes", IconPath = "/icons/com.example.notes.png" },
        });

        Assert.Equal(BackupStatusType.AllGood, results.CurrentBackupStatusType);
        Assert.Equal(("2", "0"), (results.SucceededCount, results.FailedCount));
        Assert.Equal(new[] { "Talk" }, results.IMList);
    }

    [Fact]
    public void NoActionIsRunningUntilABackupOrRestoreStarts()
    {
        // Backup and restore start only while the current action is None, and their handlers
        // compare it with Backup and Restore: the values must be the ones ItemService uses.
        var items = new ItemService();

        Assert.Equal((int)BnRActionType.None, items.GetCurrentBnRAction());
        items.SetCurrentBnRAction((int)BnRActionType.Restore);
        Assert.NotEqual((int)BnRActionType.Backup, items.GetCurrentBnRAction());
    }

    [Theory]
    [InlineData("Warning", "Warning", true)]
    [InlineData("None", "Warning", false)]
    [InlineData("a description", null, true)]
    [InlineData("", null, false)]
    public void StringCompareShowsOnlyTheMatchingText(string value, string parameter, bool visible)
    {
        var visibility = new StringCompareToVisibilityConverter().Convert(value, typeof(Visibility), parameter, "");

        Assert.Equal(visible ? Visibility.Visible : Visibility.Collapsed, visibility);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void RowDividerShowsUnderEveryRowButTheLast(bool isLastItem, bool visible)
    {
        var visibility = new LastItemToVisibilityConverter().Convert(isLastItem, typeof(Visibility), null, "");

        Assert.Equal(visible ? Visibility.Visible : Visibility.Collapsed, visibility);
    }

    [Fact]
    public void SizesShowInTheLargestWholeUnit()
    {
        Assert.Equal(new[] { "512 B", "1.5 KB", "3 GB" },
            new[] { 512d, 1536d, 3d * 1024 * 1024 * 1024 }.Select(SizeInBytesToHumanReadableConverter.Convert));
    }
}
