// Stand-in for the phone (no device here): what the Android head does at launch, and the screen it shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AiForms.Dialogs;
using FFImageLoading.Forms;
using MvvmCross.Forms.Platforms;
using Plugin.BreachDetector;
using Plugin.SecureStorage;
using Rg.Plugins.Popup.Services;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Net.Mobile.Forms;

namespace DeviceStandIn
{
    public class Phone
    {
        static MainThread _main;
        readonly string _storagePath;
        readonly bool _rooted;
        readonly List<Target> _targets = new List<Target>();

        public Phone(string storagePath, bool rooted = false)
        {
            _storagePath = storagePath;
            _rooted = rooted;
        }

        public BrightnessService Brightness { get; } = new BrightnessService();

        public MvxFormsSetup<Ticketing.Mobile.Core.App, Ticketing.Mobile.UI.App> Setup { get; private set; }

        /// <summary>
        /// The page on screen, under any dialog or popup.
        /// </summary>
        public Page CurrentPage => Application.Current?.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.Current?.MainPage;

        /// <summary>
        /// Sets up the platform, then starts MvvmCross with the core app and the Forms application, and waits
        /// until the app has settled.
        /// </summary>
        public void Start()
        {
            if (_main == null)
            {
                _main = new MainThread();
                Xamarin.Forms.Device.PlatformServices = new PlatformServices(_main);
                // The idiom is fixed to phone here, whereas Xamarin.Forms on a real device sets it
                // from the hardware, for example tablet on a tablet.
                Xamarin.Forms.Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            }
            DependencyService.RegisterSingleton<IBrightnessService>(Brightness);
            CrossBreachDetector.Current = new BreachDetector(_rooted);
            CrossSecureStorage.Current = new SecureStorageFile(_storagePath);
            Dialog.Instance.OpenDialogs.Clear();
            PopupNavigation.Instance.PopupStack.Clear();
            Loading.Instance.Hide();
            OnMain(() =>
            {
                Setup = new MvxFormsSetup<Ticketing.Mobile.Core.App, Ticketing.Mobile.UI.App>();
                Setup.Start().ContinueWith(start => Console.Error.WriteLine($"start failed: {start.Exception}"), TaskContinuationOptions.OnlyOnFaulted);
            });
            WaitSettled();
        }

        public T OnMain<T>(Func<T> func)
        {
            T result = default;
            _main.Invoke(() => result = func()).GetAwaiter().GetResult();
            return result;
        }

        public void OnMain(Action action) => _main.Invoke(action).GetAwaiter().GetResult();

        /// <summary>
        /// Waits until the main thread has been idle for a while and no request, loading overlay or splash
        /// delay is pending (an open dialog waits for the user).
        /// </summary>
        public void WaitSettled(int timeoutMs = 20000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < until)
            {
                Thread.Sleep(50);
                if (_main.IsBusy || DateTime.UtcNow - _main.LastWork < TimeSpan.FromMilliseconds(900))
                    continue;
                if (Dialog.Instance.OpenDialogs.Count > 0)
                    return;
                var pages = (Application.Current?.MainPage as NavigationPage)?.Pages.ToList() ?? new List<Page> { CurrentPage };
                if (!Loading.Instance.IsShowing && (_rooted || !(CurrentPage is Ticketing.Mobile.UI.Pages.SplashScreenPage))
                    && !pages.Concat(PopupNavigation.Instance.PopupStack).Any(p => p?.BindingContext is BaseViewModel vm && vm.IsBusy))
                    return;
            }
        }

        /// <summary>
        /// Runs one command (type N TEXT, tap N, pull N, back, look) and returns the screen once settled.
        /// </summary>
        public string Command(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var error = OnMain(() =>
            {
                if (parts.Length == 0 || parts[0] == "look")
                    return null;
                if (parts[0] == "back")
                    return Back();
                if (parts.Length < 2 || !int.TryParse(parts[1], out var n) || n < 1 || n > _targets.Count)
                    return $"no such command or item: {line}";
                var target = _targets[n - 1];
                var act = parts[0] == "tap" ? target.Tap : parts[0] == "pull" ? target.Pull
                    : parts[0] == "type" && target.Type != null ? () => target.Type(parts.Length > 2 ? parts[2] : "") : null;
                if (act == null)
                    return $"cannot {parts[0]} item {n}";
                act();
                return null;
            });
            WaitSettled();
            return (error == null ? "" : error + "\n") + Screen();
        }

        string Back()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
            else if (Application.Current.MainPage is NavigationPage navigation && navigation.StackDepth > 1)
            {
                navigation.PopAsync().ContinueWith(_ => Setup.Presenter.UpdateVisiblePage(), TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
                return "nothing to go back to";
            return null;
        }

        /// <summary>
        /// What is on screen: the page's title and contents, or the dialog or popup on top of it; every part
        /// that can be acted on has a number.
        /// </summary>
        public string Screen() => OnMain(() =>
        {
            _targets.Clear();
            var text = new StringBuilder();
            var page = CurrentPage;
            var dialog = Dialog.Instance.OpenDialogs.LastOrDefault();
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            text.AppendLine($"== {page?.GetType().Name}{(dialog != null ? " (under a dialog)" : popup != null ? " (under a popup)" : "")}");
            if (dialog != null)
                Walk(dialog, text, false, false);
            else if (popup != null)
                Walk(popup.Content, text, false, false);
            else if (page != null)
            {
                if (NavigationPage.GetTitleView(page) is View titleView)
                    Walk(titleView, text, false, false);
                else if (!string.IsNullOrEmpty(page.Title))
                    text.AppendLine($"title: {page.Title}");
                Walk((page as ContentPage)?.Content, text, false, false);
            }
            if (Loading.Instance.IsShowing)
                text.AppendLine($"-- loading: {Loading.Instance.Message}");
            return text.ToString().TrimEnd();
        });

        void Walk(Element element, StringBuilder text, bool readOnly, bool insideTap)
        {
            if (element == null || element is VisualElement v && !v.IsVisible)
                return;
            if (element is VisualElement visual)
                readOnly |= visual.InputTransparent || !visual.IsEnabled;
            switch (element)
            {
                case ZXingBarcodeImageView barcode:
                    text.AppendLine($"barcode {barcode.BarcodeFormat}: {barcode.BarcodeValue} ({barcode.Matrix?.Width}x{barcode.Matrix?.Height} modules), rotation {barcode.Rotation}");
                    return;
                case Entry entry:
                    var value = entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text;
                    Add(text, readOnly, $"entry ({entry.Placeholder}): {value}", new Target { Type = s => entry.Text = s });
                    return;
                case Button button:
                    Add(text, readOnly, $"button: {button.Text}", new Target { Tap = button.SendClicked });
                    return;
                case Switch toggle:
                    Add(text, readOnly, $"switch: {(toggle.IsToggled ? "on" : "off")}", new Target { Tap = () => toggle.IsToggled = !toggle.IsToggled });
                    return;
                case TabViewItem tab:
                    var tabView = (TabView)tab.Parent.Parent;
                    Add(text, readOnly, $"tab: {tab.Text}{(tab.IsSelected ? " (selected)" : "")}", new Target { Tap = () => tabView.SelectedIndex = tabView.TabItems.IndexOf(tab) });
                    return;
                case ListView list:
                    foreach (var item in (list.ItemsSource as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        var cell = (ViewCell)list.ItemTemplate.CreateContent();
                        cell.Parent = list;
                        cell.BindingContext = item;
                        Add(text, readOnly, $"row: {Summary(cell.View)}", new Target { Tap = () => list.SelectedItem = item });
                    }
                    return;
                case ItemsView items:
                    foreach (var item in (items.ItemsSource as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        var view = (View)items.ItemTemplate.CreateContent();
                        view.Parent = items;
                        view.BindingContext = item;
                        Walk(view, text, readOnly, false);
                    }
                    return;
                case RefreshView refresh:
                    Add(text, readOnly, "pull to refresh", new Target { Pull = () => refresh.IsRefreshing = true });
                    break;
                case TableView table:
                    foreach (var cell in table.Root.SelectMany(section => section))
                    {
                        if (cell is SwitchCell switchCell)
                            Add(text, readOnly, $"switch {switchCell.Text}: {(switchCell.On ? "on" : "off")}", new Target { Tap = () => switchCell.On = !switchCell.On });
                        else if (cell is ViewCell viewCell)
                            Walk(viewCell.View, text, readOnly, insideTap);
                    }
                    return;
                case CachedImage image:
                    var name = ImageName(image.Source);
                    if (name != null && !insideTap)
                        text.AppendLine($"image: {name}{(image.ImageData == null ? " (missing)" : "")}");
                    return;
            }
            if (element is View tappable && tappable.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                Add(text, readOnly, $"tap: {Summary(tappable)}", new Target
                {
                    Tap = () =>
                    {
                        foreach (var recognizer in tappable.GestureRecognizers.OfType<TapGestureRecognizer>())
                            recognizer.SendTapped(tappable);
                    }
                });
                insideTap = true;
            }
            else if (element is StackLayout row && row.Orientation == StackOrientation.Horizontal && !insideTap && row.Children.All(c => c is Label))
            {
                text.AppendLine($"label: {Summary(row)}");
                return;
            }
            else if (element is Label label && !insideTap && LabelText(label) is string labelText && labelText.Length > 0)
                text.AppendLine($"label: {labelText}");
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, text, readOnly, insideTap);
        }

        void Add(StringBuilder text, bool readOnly, string line, Target target)
        {
            if (readOnly)
            {
                text.AppendLine($"{line} (read-only)");
                return;
            }
            _targets.Add(target);
            text.AppendLine($"[{_targets.Count}] {line}");
        }

        /// <summary>
        /// The texts and images of a part, leaving out those of the tappable parts inside it.
        /// </summary>
        static string Summary(Element element)
        {
            var parts = new List<string>();
            void Collect(Element e, bool top)
            {
                if (e == null || e is VisualElement v && !v.IsVisible || !top && e is View view && view.GestureRecognizers.Count > 0)
                    return;
                if (e is Label label && LabelText(label) is string labelText && labelText.Length > 0)
                    parts.Add(labelText);
                if (e is CachedImage image && ImageName(image.Source) is string name)
                    parts.Add($"({name})");
                foreach (var child in ((IElementController)e).LogicalChildren)
                    Collect(child, false);
            }
            Collect(element, true);
            return string.Join(" | ", parts);
        }

        static string LabelText(Label label)
        {
            var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
            return string.Concat((text ?? "").Select(c => c >= '\ue000' && c <= '\uf8ff' ? $"(icon {(int)c:x})" : c.ToString())).Trim();
        }

        static string ImageName(ImageSource source)
        {
            var name = source is EmbeddedResourceImageSource embedded ? embedded.ResourceName
                : source is UriImageSource uri ? uri.Uri.OriginalString : null;
            return name == null ? null : string.Join(".", name.Split('.').TakeLast(2));
        }

        class Target
        {
            public Action Tap;
            public Action<string> Type;
            public Action Pull;
        }
    }
}
