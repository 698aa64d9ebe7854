using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Ticketing.Mobile.UI.Extensions
{
    /// <summary>
    /// Produces a resource address string rather than an image source, for consumers that take a
    /// URI.
    /// </summary>
    [ContentProperty(nameof(Source))]
    internal class EmbeddedExtensionFromPath : IMarkupExtension<string>
    {
        public string Source { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            // Unlike EmbeddedExtension, whitespace-only names are rejected here too.
            if (string.IsNullOrWhiteSpace(Source))
                throw new XamlParseException("ImageResourceExtension requires Source property to be set", (serviceProvider.GetService(typeof(IXmlLineInfoProvider)) as IXmlLineInfoProvider)?.XmlLineInfo ?? new XmlLineInfo());

            var path = EmbeddedHelper.GetFullResourceName(Source);
           
            return $"resource://Ticketing.Mobile.UI.{path}";
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return (this as IMarkupExtension<string>).ProvideValue(serviceProvider);
        }
    }
}
