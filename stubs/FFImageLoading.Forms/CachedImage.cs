// Stand-in for FFImageLoading.Forms (no registry here serves it): images read from embedded resources.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All,
        None
    }
}

namespace FFImageLoading.Forms
{
    public class EmbeddedResourceImageSource : StreamImageSource
    {
        public EmbeddedResourceImageSource(string resourceName, Assembly assembly)
        {
            ResourceName = resourceName;
            Stream = token => Task.FromResult(CachedImage.OpenResource(resourceName, assembly));
        }

        public string ResourceName { get; }
    }

    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null, propertyChanged: (b, o, n) => ((CachedImage)b).Load());

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

        public Aspect Aspect { get; set; }

        public Cache.CacheType CacheType { get; set; }

        /// <summary>
        /// The bytes of the image that Source names, or null when it names nothing that can be read.
        /// </summary>
        public byte[] ImageData { get; private set; }

        async void Load()
        {
            Stream stream = null;
            if (Source is UriImageSource uri && uri.Uri.Scheme == "resource")
                stream = OpenResource(uri.Uri.OriginalString.Substring("resource://".Length), null);
            else if (Source is StreamImageSource streamSource)
                stream = await streamSource.Stream(default);
            using (stream)
            {
                var copy = new MemoryStream();
                stream?.CopyTo(copy);
                ImageData = stream == null ? null : copy.ToArray();
            }
        }

        /// <summary>
        /// Finds the resource by its full name, or by the end of its name, in the assembly (or in any loaded one).
        /// </summary>
        public static Stream OpenResource(string name, Assembly assembly)
        {
            foreach (var candidate in assembly != null ? new[] { assembly } : AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                var match = candidate.GetManifestResourceNames().FirstOrDefault(r => r == name || r.EndsWith("." + name));
                if (match != null)
                    return candidate.GetManifestResourceStream(match);
            }
            return null;
        }
    }
}
