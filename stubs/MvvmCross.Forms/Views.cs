// Stand-in for MvvmCross.Forms (no registry here serves it): pages, views, the presentation attribute and Bi.nd.
using System;
using System.Globalization;
using System.Reflection;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    public class MvxContentPage : ContentPage
    {
        IMvxViewModel _viewModel;

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                BindingContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }
    }

    public class MvxContentPage<TViewModel> : MvxContentPage where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public class MvxContentView : ContentView
    {
        public IMvxViewModel ViewModel => BindingContext as IMvxViewModel;
    }
}

namespace MvvmCross.Forms.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxContentPagePresentationAttribute : Attribute
    {
        public bool WrapInNavigationPage { get; set; } = true;
        public bool NoHistory { get; set; }
        public bool Animated { get; set; } = true;
        public string Title { get; set; }
    }
}

namespace MvvmCross.Forms.Bindings
{
    /// <summary>
    /// Bi.nd="TargetProperty SourcePath"; a "!" before the path binds the negated boolean.
    /// </summary>
    public static class Bi
    {
        public static readonly BindableProperty ndProperty =
            BindableProperty.CreateAttached("nd", typeof(string), typeof(Bi), null, propertyChanged: OnBindChanged);

        public static string Getnd(BindableObject view) => (string)view.GetValue(ndProperty);

        public static void Setnd(BindableObject view, string value) => view.SetValue(ndProperty, value);

        static void OnBindChanged(BindableObject view, object oldValue, object newValue)
        {
            // This stub reads only one "Target Source" pair, and text with fewer than two words
            // throws IndexOutOfRangeException, whereas MvvmCross' Bi.nd accepts several bindings
            // separated by semicolons, with converters and modes.
            var parts = ((string)newValue).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var path = parts[1];
            var negate = path.StartsWith("!");
            var target = (BindableProperty)view.GetType().GetField(parts[0] + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            view.SetBinding(target, new Binding(negate ? path.Substring(1) : path, converter: negate ? new NotConverter() : null));
        }

        class NotConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
        }
    }
}
