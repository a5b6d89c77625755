using CommunityToolkit.WinUI.Converters;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using System;
using System.Collections;
using System.Collections.Generic;


namespace SmartSwitchApp.Converters
{
    /// <summary>
    /// Converter to return a value based on a list/collection count being within a specific range (NaN being infinite)
    /// </summary>
    public class ListCountToObjectConverter : DependencyObject, IValueConverter
	{
		/// <summary>
		/// Identifies the <see cref="TrueValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TrueValueProperty = DependencyProperty.Register(
			"TrueValue",
			typeof(object),
			typeof(ListCountToObjectConverter),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="FalseValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FalseValueProperty = DependencyProperty.Register(
			"FalseValue",
			typeof(object),
			typeof(ListCountToObjectConverter),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="NullValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty NullValueProperty = DependencyProperty.Register(
			"NullValue",
			typeof(object),
			typeof(ListCountToObjectConverter),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="GreaterThan"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GreaterThanProperty = DependencyProperty.Register(
			"GreaterThan",
			typeof(double),
			typeof(ListCountToObjectConverter),
			new PropertyMetadata(double.NaN));

		/// <summary>
		/// Identifies the <see cref="LessThan"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LessThanProperty = DependencyProperty.Register(
			"LessThan",
			typeof(double),
			typeof(ListCountToObjectConverter),
			new PropertyMetadata(double.NaN));

		/// <summary>
		/// Gets or sets the True value.
		/// </summary>
		public object TrueValue
		{
			get { return GetValue(TrueValueProperty); }
			set { SetValue(TrueValueProperty, value); }
		}

		/// <summary>
		/// Gets or sets the false value
		/// </summary>
		public object FalseValue
		{
			get { return GetValue(FalseValueProperty); }
			set { SetValue(FalseValueProperty, value); }
		}

		/// <summary>
		/// Gets or sets the null value.
		/// </summary>
		public object NullValue
		{
			get { return GetValue(NullValueProperty); }
			set { SetValue(NullValueProperty, value); }
		}

		/// <summary>
		/// Gets or sets the greater than constraint
		/// </summary>
		public double GreaterThan
		{
			get { return (double)GetValue(GreaterThanProperty); }
			set { SetValue(GreaterThanProperty, value); }
		}

		/// <summary>
		/// Gets or sets the less than constraint
		/// </summary>
		public double LessThan
		{
			get { return (double)GetValue(LessThanProperty); }
			set { SetValue(LessThanProperty, value); }
		}

		/// <inheritdoc />
		public object Convert(object value, Type targetType, object parameter, string language)
		{
			// Null input takes NullValue before any count check.
			if (value is null)
			{
				return ConverterType(NullValue, targetType);
			}

			// Only ICollection counts; a non-null value that is not an ICollection also yields
			// NullValue.
			if (value is ICollection collection)
			{
				var count = collection.Count;
				var retVal = false;

				// Both bounds are exclusive; with GreaterThan 0 and LessThan 3, counts 1 and 2 are
				// true.
				if (!double.IsNaN(GreaterThan) && !double.IsNaN(LessThan))
				{
					if (count > GreaterThan && count < LessThan)
					{
						retVal = true;
					}
				}
				else if (!double.IsNaN(GreaterThan))
				{
					if (count > GreaterThan)
					{
						retVal = true;
					}
				}
				else if (!double.IsNaN(LessThan))
				{
					if (count < LessThan)
					{
						retVal = true;
					}
				}

				// Only a boxed bool true parameter inverts; the string "True" from XAML markup is
				// not a bool and does not.
				if (parameter is bool isInvert && isInvert)
				{
					retVal = !retVal;
				}

				return ConverterType(retVal ? TrueValue : FalseValue, targetType);
			}

			return ConverterType(NullValue, targetType);
		}

		/// <inheritdoc />
		public object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns the value unchanged when it already fits targetType, otherwise lets XAML convert
		/// it, for example a string to a Visibility.
		/// </summary>
		private object ConverterType(object value, Type targetType)
		{
			if (targetType.IsInstanceOfType(value))
			{
				return value;
			}

			return XamlBindingHelper.ConvertValue(targetType, value);
		}
	}
}
