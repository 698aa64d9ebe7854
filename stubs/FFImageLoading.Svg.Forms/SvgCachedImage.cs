// Stand-in for FFImageLoading.Svg.Forms (no registry here serves it): SVG images read from embedded resources.
using System.Reflection;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }

    public static class SvgImageSource
    {
        public static ImageSource FromResource(string resourceName, Assembly resolvingAssembly) =>
            new EmbeddedResourceImageSource(resourceName, resolvingAssembly);
    }
}
