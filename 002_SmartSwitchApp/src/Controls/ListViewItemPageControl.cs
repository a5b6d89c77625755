/*
 * A ListViewItem that carries a page Type, settable from XAML or from code.
 */
using System;

using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Controls;
public class ListViewItemPageControl : ListViewItem
{
    public Type TargetPageType { get; set; }
}
