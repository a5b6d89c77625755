using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Services;
using Xunit;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Tests;

public class ResultInformationsTests
{
    [Fact]
    public void BackupResultSortsItemsByCategoryAndStatus()
    {
        var results = new BackupResultInformations();

        results.UpdateBackupResultData(new List<BackupItemResult>
        {
            new() { itemType = (int)ItemType.Photo, itemCategory = (int)BnRCategory.Images_Category, bnrStatus = (int)BnRItemStatus.STATUS_SUCCESS, fileSize = 2048 },
            new() { itemType = (int)ItemType.Contact, itemCategory = (int)BnRCategory.CallContacts_Category, bnrStatus = (int)BnRItemStatus.STATUS_FAIL },
        });

        Assert.Equal(BackupStatusType.NotAllGood, results.CurrentBackupStatusType);
        Assert.Equal(("1", "1"), (results.SucceededCount, results.FailedCount));
        Assert.True(results.SucceededItemsBackedUp.ContainsKey(BnRCategory.Images_Category));
    }
}
