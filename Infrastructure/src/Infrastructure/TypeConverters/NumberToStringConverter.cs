/*
 * WPF value converter that shows a bound number as text and parses edited text back into an int.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Infrastructure.TypeConverters
{
    public class NumberToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // Binding.DoNothing leaves the target value as it was when the source is null.
                return Binding.DoNothing;
            }
            else return GetString(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                return GetInt(value);
            } else
            {
                // Null or empty text converts back to DefaultValue, which is null unless a value
                // was set on the converter.
                return DefaultValue;
            }
        }

        private string GetString(object value)
        {
            return value.ToString();
        }

        private int GetInt(object value)
        {
            int number;
            // The result of TryParse is ignored, so text that is not an integer, such as "12a" or
            // "3.5", converts back to 0.
            Int32.TryParse(value.ToString(), out number);
            return number;
        }

        public int? DefaultValue { get; set; }
    }
}
