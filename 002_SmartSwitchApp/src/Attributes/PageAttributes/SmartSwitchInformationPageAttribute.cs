using System;

namespace SmartSwitchApp.Attributes.PageAttributes;
/// <summary>
/// SmartSwitchInformation.xaml 페이지를 나타내는 Attribute
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class SmartSwitchInformationPageAttribute : Attribute
{

}
