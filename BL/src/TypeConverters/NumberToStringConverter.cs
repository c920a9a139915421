/*
 * WPF value converter between numbers and text for bindings: the forward direction uses ToString
 * on any value, and the backward direction parses an int.
 */
using System;
using System.Windows.Data;

namespace BL.TypeConverters
{
    public class NumberToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null source gives Binding.DoNothing, so the target keeps its current value instead
            // of showing empty text.
            if (value == null)
            {
                return Binding.DoNothing;
            }
            else
            {
                return GetString(value);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or empty text maps to DefaultValue, which may itself be null, e.g. for a
            // cleared box bound to an int? property.
            if (value != null && !String.IsNullOrEmpty(value.ToString()))
            {
                return GetInt(value);
            }
            else
            {
                return DefaultValue;
            }
        }

        #endregion

        #region Helpers

        private string GetString(object value)
        {
            return value.ToString();
        }

        private int GetInt(object value)
        {
            int result;
            // Text that does not parse, such as "abc", leaves result at 0, so 0 is returned rather
            // than DefaultValue.
            int.TryParse(value.ToString(), out result);
            return result;
        }

        #endregion

        public int? DefaultValue { get; set; }
    }
}
