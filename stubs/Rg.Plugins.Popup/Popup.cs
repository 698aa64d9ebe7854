// Stand-in for Rg.Plugins.Popup (no registry here serves it): popup pages pushed over the app.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation
    {
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
        public Enums.MoveAnimationOptions PositionIn { get; set; }
        public Enums.MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public List<PopupPage> PopupStack { get; } = new List<PopupPage>();

        /// <summary>
        /// The page is only recorded and sent its appearing event, and the returned task is already
        /// complete. Nothing is rendered or animated, unlike the library, which puts the popup on
        /// screen.
        /// </summary>
        public Task PushAsync(PopupPage page)
        {
            PopupStack.Add(page);
            page.Parent = Application.Current;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync()
        {
            if (PopupStack.Count > 0)
            {
                var page = PopupStack[PopupStack.Count - 1];
                PopupStack.Remove(page);
                page.SendDisappearing();
            }
            return Task.CompletedTask;
        }
    }
}
