using System;

namespace SmartSwitchApp.Attributes.PageAttributes;
/// <summary>
/// RestoreResult.xaml 페이지를 나타내는 Attribute
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class RestoreResultPageAttribute : Attribute
{

}
