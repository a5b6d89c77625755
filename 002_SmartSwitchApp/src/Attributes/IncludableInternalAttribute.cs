using System;

namespace SmartSwitchApp.Attributes;
/// <summary>
/// 다른 Attribute를 적는 Attribute
/// 내부에서 데이터를 제공하는 열이라는 뜻
/// (이 Attribute가 추가된 열은 sql name과 query table을 함께 적는다(예 : _id AS _id))
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class IncludableInternalAttribute : Attribute
{

}
