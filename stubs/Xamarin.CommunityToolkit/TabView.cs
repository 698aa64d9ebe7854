// Stand-in for Xamarin.CommunityToolkit (no registry here serves it): the tab view.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        Top,
        Bottom
    }

    public class TabSelectionChangedEventArgs : EventArgs
    {
        public int NewPosition { get; set; }
        public int OldPosition { get; set; }
    }

    [ContentProperty(nameof(Content))]
    public class TabViewItem : TemplatedView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TabViewItem));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TabViewItem), Color.Default, propertyChanged: OnColorChanged);
        public static readonly BindableProperty TextColorSelectedProperty = BindableProperty.Create(nameof(TextColorSelected), typeof(Color), typeof(TabViewItem), Color.Default, propertyChanged: OnColorChanged);
        public static readonly BindableProperty CurrentTextColorProperty = BindableProperty.Create(nameof(CurrentTextColor), typeof(Color), typeof(TabViewItem), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(TabViewItem), 14d);
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabViewItem), false, propertyChanged: OnColorChanged);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color TextColorSelected { get => (Color)GetValue(TextColorSelectedProperty); set => SetValue(TextColorSelectedProperty, value); }
        public Color CurrentTextColor { get => (Color)GetValue(CurrentTextColorProperty); set => SetValue(CurrentTextColorProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }

        /// <summary>
        /// The tab's page; the tab view shows it while the tab is selected.
        /// </summary>
        public View Content { get; set; }

        static void OnColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = (TabViewItem)bindable;
            item.CurrentTextColor = item.IsSelected ? item.TextColorSelected : item.TextColor;
        }
    }

    /// <summary>
    /// The selected item's content above (or below) a strip of the items; the items inherit its binding context.
    /// </summary>
    public class TabView : Grid
    {
        readonly ContentView _contentHost = new ContentView();
        readonly StackLayout _strip = new StackLayout { Orientation = StackOrientation.Horizontal };
        int _selectedIndex = -1;

        public TabView()
        {
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Children.Add(_contentHost, 0, 0);
            Children.Add(_strip, 0, 1);
            TabItems.CollectionChanged += (s, e) =>
            {
                _strip.Children.Clear();
                foreach (var item in TabItems)
                    _strip.Children.Add(item);
                // The first tab is shown from the start; only a change of tab raises SelectionChanged.
                if (_selectedIndex < 0 && TabItems.Count > 0)
                    Select(0);
            };
        }

        public event EventHandler<TabSelectionChangedEventArgs> SelectionChanged;

        public ObservableCollection<TabViewItem> TabItems { get; } = new ObservableCollection<TabViewItem>();

        /// <summary>
        /// The value is stored but never read, so swiping never changes the tab here. In the
        /// toolkit's tab view, swiping moves between tabs when this is true.
        /// </summary>
        public bool IsSwipeEnabled { get; set; }

        public Color TabStripBackgroundColor { get => _strip.BackgroundColor; set => _strip.BackgroundColor = value; }

        public double TabStripHeight { get => _strip.HeightRequest; set => _strip.HeightRequest = value; }

        public Color TabContentBackgroundColor { get => _contentHost.BackgroundColor; set => _contentHost.BackgroundColor = value; }

        public TabStripPlacement TabStripPlacement
        {
            get => GetRow(_strip) == 0 ? TabStripPlacement.Top : TabStripPlacement.Bottom;
            set
            {
                SetRow(_strip, value == TabStripPlacement.Top ? 0 : 1);
                SetRow(_contentHost, value == TabStripPlacement.Top ? 1 : 0);
            }
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (value == _selectedIndex || value < 0 || value >= TabItems.Count)
                    return;
                var old = _selectedIndex;
                Select(value);
                SelectionChanged?.Invoke(this, new TabSelectionChangedEventArgs { NewPosition = value, OldPosition = old });
            }
        }

        void Select(int index)
        {
            _selectedIndex = index;
            for (var i = 0; i < TabItems.Count; i++)
                TabItems[i].IsSelected = i == index;
            _contentHost.Content = TabItems[index].Content;
        }
    }
}
