using System;

namespace SmartSwitchApp.Attributes;
/// <summary>
/// 다른 Attribute를 적는 Attribute
/// 외부에서 데이터를 제공하는 열이라는 뜻
/// (이 Attribute가 추가된 열은 sql name만 쓰고 query table에는 포함하지 않는다)
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class IncludableExternalAttribute : Attribute
{

}
