/*
 * Converts between a LinkViewModel and a path string for bindings. Convert yields the link's
 * Uri.LocalPath, or an empty string when the value is not a LinkViewModel or has no Link or Uri.
 * ConvertBack builds a new Link from the text.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using BL.ViewModels;
using DataStore.Domain;

namespace BL.TypeConverters
{
	[ValueConversion(typeof(Object), typeof(String))]
	public class LinkVMToStringConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			var linksVM = value as LinkViewModel;

			if (linksVM != null && linksVM.Link != null && linksVM.Link.Uri != null)
			{
				return linksVM.Uri.LocalPath; 
			}
			
			return string.Empty;
		}

		public Object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value == null)
				return Binding.DoNothing;
			
			// The text must form an absolute URI, or the Uri constructor throws. For example,
			// C:\docs\a.txt becomes a file URI whose LocalPath gives back C:\docs\a.txt.
			return new Link { Location = LinkType.Phisycal, Uri = new Uri(value.ToString())};
		}

		#endregion
	}
}
