using System;
using System.Windows.Data;

namespace Infrastructure.TypeConverters
{
    /// <summary>
    /// Converts a string to a number.
    /// </summary>
    public class StringToNumberConverter : IValueConverter
    {
        /// <summary>
        /// Returned for null or empty input. With no DefaultValue set, null is returned.
        /// </summary>
        public int? DefaultValue { get; set; }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type, which must be <see cref="System.Int32"/>.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">Culture info.</param>
        /// <returns>An integer based on the object.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                // Any text that does not parse gives 0, not DefaultValue. For example, "abc" gives
                // 0 and "42" gives 42.
                return GetInt(value);
            }
            else
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// Converts the specified value back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target, which must be an int.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>A string representation of the value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // DoNothing leaves the bound source unchanged when the target value is null.
                return System.Windows.Data.Binding.DoNothing;
            }

            return GetString(value);
        }

        private string GetString(object value)
        {
            return value.ToString();
        }

        private Int32 GetInt(object value)
        {
            Int32 intValue;

            // The result of TryParse is ignored. On failure intValue stays 0, and values outside
            // the Int32 range also give 0.
            Int32.TryParse(value.ToString(), out intValue);

            return intValue;
        }

    }
}
