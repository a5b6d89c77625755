/*
 * Two native arrays, watch backups and wearable plugins, each given as a pointer with a count.
 */
namespace SmartSwitchApp.Core.Models
{
    public struct WearableWrapper
    {
        public nint WatchBackups;
        public int CountOfWatchBackups;
        public nint WearablePlugin;
        public int CountOfWearablePlugin;
    }
}
