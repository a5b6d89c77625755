/*
 * The values are distinct powers of two, so they can be OR-combined as flags.
 */
namespace SmartSwitchApp.DataTypes.Enums;
public enum EncryptedText
{
    EncryptBackup = 1 << 0,
    ExceptMulti = 1 << 1,
    EmailAccount = 1 << 2
}
