/*
 * Registry that links page types to marker attribute types. Lookups follow the TryGet pattern: a
 * bool result, with the value in an out parameter.
 */
using System;

using SmartSwitchApp.Core.IServices;

namespace SmartSwitchApp.Services.Interfaces;
public interface IPageInformations : IDependencyInjection
{
    void AddPageAttribute(Type page, Type attribute);

    bool GetShellPageToNavigate(Type attribute, out Type pageToNavigate);
    bool GetPageColorStyle(Type attribute, out string pageColorStyle);
    bool GetAttributeFromPage(Type page, out Type attribute);
}
