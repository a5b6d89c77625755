/*
 * Event payload naming an optional shell page type and an optional page type, plus a navigation
 * transition to use.
 */
using Microsoft.UI.Xaml.Media.Animation;
using System;

namespace SmartSwitchApp.Events;

public class ChangeFrameAndPageEvent
{
    public Type? TypeOfShellPage { get; set; }
    public Type? TypeOfPage { get; set; }
    public NavigationTransitionInfo InfoOverride { get; set; }
}
