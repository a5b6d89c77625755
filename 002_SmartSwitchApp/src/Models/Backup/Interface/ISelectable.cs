/*
 * Contract for selections that can save, revert and report their state.
 */
namespace SmartSwitchApp.Models.Backup.Interface;

public interface ISelectable
{
    void SaveState();

    void RevertState();

    object GetSelectedInfo();
}
