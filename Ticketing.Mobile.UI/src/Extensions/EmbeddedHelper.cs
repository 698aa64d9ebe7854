/*
 * Maps short asset names to manifest resource names of this assembly and then opens or addresses
 * them. Every method runs names through GetFullResourceName, so the folder and extension rules
 * live in one place.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Ticketing.Mobile.UI.Extensions
{
    public class EmbeddedHelper
    {
        public static string GetFullResourceName(string resourceId)
        {
            // Names without a known image extension default to PNG; the check is case-sensitive,
            // so "x.PNG" becomes "x.PNG.png".
            if (resourceId.EndsWith(".png") == false 
                && resourceId.EndsWith(".jpg") == false 
                && resourceId.EndsWith(".svg") == false
                && resourceId.EndsWith(".gif") == false)
                resourceId += ".png";
            
            var isSvg = resourceId.EndsWith(".svg");
            var isGif = resourceId.EndsWith(".gif");

            // A single dot means a bare file name, so a folder is prefixed; names with more dots
            // are taken as already qualified and left unchanged.
            if (resourceId.Count(ch => ch == '.') == 1)
            {
                if (isSvg)
                    resourceId = $"Svgs.{resourceId}";
                else if (isGif)
                    resourceId = $"Gifs.{resourceId}";


                // This prefix is added in every single-dot case, giving for example
                // Assets.Svgs.icon.svg, Assets.Gifs.spin.gif or Assets.logo.png.
                resourceId = $"Assets.{resourceId}";
            }
            return resourceId;
        }

        public static Stream GetResource(string resourceId)
        {
            var resourceName = EmbeddedHelper.GetFullResourceName(resourceId);
            // Returns null when no manifest resource has that name.
            return typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream($"Ticketing.Mobile.UI.{resourceName}");
        }

        public static Uri LocalResourceUri(string source)
        {
            var path = EmbeddedHelper.GetFullResourceName(source);
            return new Uri($"resource://Ticketing.Mobile.UI.{path}");
        }
    }
}
