/*
 * Describes one backup-and-restore popup: its kind, which stage it is at (start, end or fail), and
 * a size shortfall in lackSize.
 */
namespace SmartSwitchApp.Core.Models.BnR
{
    public struct BnRPopupInfo
    {
        public enum PopupType : int
        {
            /// <summary>
            /// PasswordType is pinned at 0, so the four kinds cross as ints 0 through 3.
            /// </summary>
            PasswordType = 0,
            SecureFolderType,
            DeviceMemoryFullType,
            PCMemoryFullType,
        }

        public enum PopupAction
        {
            StartAction,
            EndAction,
            FailAction
        }

        public PopupType type;
        public PopupAction action;
        public ulong lackSize;
    }
}
