/*
 * A binding converter between numbers and text: forward conversion calls ToString, and the reverse
 * parses the text to an int, falling back to DefaultValue when the text is null or empty.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BL.TypeConverters {
  /// <summary>
  /// Converts <see cref="Int32"/> to <see cref="String"/>, also supporting mapping when value is not set.
  /// </summary>
  public class NumberToStringConverter : IValueConverter {

    public int? DefaultValue { get; set; }

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value == null) {
				// Binding.DoNothing leaves the target as it is, so a null source does not blank
				// the shown text.
				return Binding.DoNothing;
			}

			return GetString(value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			if ((value != null) && (!string.IsNullOrEmpty(value.ToString()))) {
				return GetInt(value);
			} else {
				return DefaultValue;
			}
		}

		#endregion

		private string GetString(object value) {
			return value.ToString();
		}

		private int GetInt(object value) {
			int result;
			// The TryParse result is ignored, so text that does not parse, such as "12a", yields 0
			// rather than DefaultValue.
			int.TryParse(value.ToString(), out result);
			return result;
		}


	}
}
