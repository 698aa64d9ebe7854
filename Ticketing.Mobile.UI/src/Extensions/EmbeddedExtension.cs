/*
 * XAML markup extension that turns a short Source name into an image source for an embedded
 * resource in this assembly. The name is expanded by EmbeddedHelper.GetFullResourceName. SVGs then
 * go through FFImageLoading's SvgImageSource, and every other type goes through
 * EmbeddedResourceImageSource.
 */
using System;
using System.Reflection;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImageSource = Xamarin.Forms.ImageSource;

namespace Ticketing.Mobile.UI.Extensions
{
    [ContentProperty(nameof(Source))]
    class EmbeddedExtension : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
           
            // A null or empty Source fails when the XAML loads, and the error reports the XAML
            // line when the service provider supplies one.
            if (string.IsNullOrEmpty(Source))
                throw new XamlParseException("ImageResourceExtension requires Source property to be set", (serviceProvider.GetService(typeof(IXmlLineInfoProvider)) as IXmlLineInfoProvider)?.XmlLineInfo ?? new XmlLineInfo());

            // This is checked on the raw Source, so a name without an extension is treated as a
            // bitmap, because the helper then appends .png.
            var isSvg = Source.EndsWith(".svg");
            var path = EmbeddedHelper.GetFullResourceName(Source);
            var assembly = Assembly.GetAssembly(typeof(EmbeddedExtension));

            if (!isSvg)
            {
                return new EmbeddedResourceImageSource(path,assembly);
            }

            return SvgImageSource.FromResource(path, assembly);
        }

        /// <summary>
        /// The XAML loader calls this non-generic entry point, and it delegates to the typed
        /// method.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return (this as IMarkupExtension<ImageSource>).ProvideValue(serviceProvider);
        }
    }
}
