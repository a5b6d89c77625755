using System;

namespace SmartSwitchApp.Attributes.PageAttributes;
/// <summary>
/// Backup.xaml 페이지를 나타내는 Attribute
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class BackupPageAttribute : Attribute
{

}
