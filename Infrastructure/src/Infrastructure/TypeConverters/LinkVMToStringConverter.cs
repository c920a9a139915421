/*
 * Converts between a link view model and the text a binding shows for it. One direction yields the
 * link's local path. The other builds a view model for a new local link from the entered text.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Data;
using System.Globalization;
using DataStore.Domain;
using Infrastructure.ViewModels;

namespace Infrastructure.TypeConverters
{
    [ValueConversion(typeof(object), typeof(string))]
    public class LinkVMToStringConverter : IValueConverter
    {
        #region IValueConverter Members
        
        public object Convert(object value, Type targetType, object parameter, 
                              CultureInfo culture)
        {
            var linkVM = value as LinkViewModel;
            // A missing step in the chain (not a link view model, no link, or no URI) gives an
            // empty string rather than null.
            if (linkVM != null && linkVM.Link != null && linkVM.Link.Uri != null)
            {
                return linkVM.Uri.LocalPath;
            }
            else
            {
                return string.Empty;
            }
            
        }


        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            // A null entry leaves the bound source unchanged instead of building a link.
            if (value == null)
            {
                return Binding.DoNothing;
            }

            // Every edited link becomes a view model of a new Local link; a string that is not a
            // valid absolute URI makes the Uri constructor throw.
            return new LinkViewModel(new Link
            {
                Location = LinkType.Local,  
                Uri = new Uri(value.ToString()),
            });

        }

        #endregion
    }
}
