/*
 * Three restore checks, numbered 0 to 2 in declaration order.
 */
namespace SmartSwitchApp.Core.Models;

public enum CheckRestoreWhatsAppStatus
{
    RestoreNomarlly,
    NotifyToInstallWhatsApp,
    CheckRemoveWhatsApp
}
