/*
 * Substitutes a configurable EmptyValue for bound values that are null or render as an empty
 * string, and passes other values through. The chosen value is converted to the binding's target
 * type. Deriving from DependencyObject lets EmptyValue itself be set or bound in XAML.
 */
using CommunityToolkit.WinUI.Converters;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using System;


namespace SmartSwitchApp.Converters
{
    public class EmptyObjectToObjectConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty EmptyValueProperty = DependencyProperty.Register(
            nameof(EmptyValue),
            typeof(object),
            typeof(EmptyObjectToObjectConverter),
            new PropertyMetadata(null));

        public object EmptyValue
        {
            get
            {
                return GetValue(EmptyValueProperty);
            }

            set
            {
                SetValue(EmptyValueProperty, value);
            }
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Emptiness is judged by ToString, so an object whose ToString returns "" counts as
            // empty, while whitespace does not.
            bool isEmpty = string.IsNullOrEmpty(value?.ToString());
            return XamlBindingHelper.ConvertValue(targetType, isEmpty ? EmptyValue : value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
