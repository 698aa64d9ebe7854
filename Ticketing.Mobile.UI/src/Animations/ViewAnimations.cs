/*
 * Awaitable fades of a view to fully clear or fully opaque over length milliseconds.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Ticketing.Mobile.UI.Animations
{
    public static class ViewAnimations
    {
        public static Task FadeOut(View view, uint length) => view.FadeTo(0, length);

        public static Task FadeIn(View view, uint length) => view.FadeTo(1, length);
    }
}
