/*
 * Converts in both directions between a XAML-formatted string and a FlowDocument. Convert encodes
 * the string as UTF-8 and loads it into a range spanning a new empty document. ConvertBack saves
 * the document's whole range as XAML into a memory stream and reads it back as text. A null value
 * passes through unchanged either way.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;

namespace BL.TypeConverters
{
    /// <summary>
    /// Wrapper class to convert between our XAML string representation
    /// and a XAML object
    /// </summary>
    public class StringToXamlConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert from our XAML string representation to a XAML object
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var resultFlowDoc = new FlowDocument();
                string content = value.ToString();
                // The string must be in the XAML format that TextRange.Load accepts for
                // DataFormats.Xaml.
                using (var stream = new MemoryStream(new UTF8Encoding().GetBytes(content)))
                {
                    // On a new document ContentStart and ContentEnd enclose nothing, so the loaded
                    // content becomes the entire body.
                    var range = new TextRange(resultFlowDoc.ContentStart, resultFlowDoc.ContentEnd);
                    range.Load(stream, DataFormats.Xaml);
                }
                return resultFlowDoc;
            }
            return value;
        }
        /// <summary>
        /// Convert back from XAML to our string representation
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Any non-null value that is not a FlowDocument makes this cast throw.
                var wordFlowDocument = (FlowDocument)value;
                var wordRange = new TextRange(wordFlowDocument.ContentStart, wordFlowDocument.ContentEnd);
                string result;
                using (var stream = new MemoryStream())
                {
                    // The enum name yields the format string "Xaml", the same name used when
                    // loading.
                    wordRange.Save(stream, TextDataFormat.Xaml.ToString());
                    // Save leaves the position at the end of the stream, so without rewinding
                    // ReadToEnd would return an empty string.
                    stream.Seek(0, SeekOrigin.Begin);
                    using (var reader = new StreamReader(stream))
                    {
                        result = reader.ReadToEnd();
                    }
                }
                return result;
            }
            return value;
        }

        #endregion
    }
}
