// Stand-in for MvvmCross.Forms (no registry here serves it): the page presenter and the start of the app.
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Presenters
{
    /// <summary>
    /// Shows XxxPage of the Forms application's assembly for XxxViewModel.
    /// </summary>
    public class MvxFormsPagePresenter : IMvxViewPresenter
    {
        readonly Application _application;
        Page _visiblePage;

        public MvxFormsPagePresenter(Application application)
        {
            _application = application;
        }

        public async Task Show(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var pageName = viewModel.GetType().Name.Replace("ViewModel", "Page");
            var pageType = _application.GetType().Assembly.GetTypes().First(t => t.Name == pageName && typeof(Page).IsAssignableFrom(t));
            var page = (Page)Activator.CreateInstance(pageType);
            if (page is MvxContentPage mvxPage)
                mvxPage.ViewModel = viewModel;
            else
                page.BindingContext = viewModel;
            // Only ViewAppeared reaches the view model here, but MvvmCross' own content pages also
            // call ViewAppearing when appearing, and ViewDisappearing and ViewDisappeared when
            // disappearing, which nothing in this stub raises.
            page.Appearing += (s, e) => viewModel.ViewAppeared();

            var attribute = (MvxContentPagePresentationAttribute)Attribute.GetCustomAttribute(pageType, typeof(MvxContentPagePresentationAttribute)) ?? new MvxContentPagePresentationAttribute();
            var replaceRoot = presentationBundle?.Data.TryGetValue("NavigationMode", out var mode) == true && mode == "ReplaceRootOut";
            if (_application.MainPage is NavigationPage navigation && !replaceRoot && !attribute.NoHistory && attribute.WrapInNavigationPage)
            {
                await navigation.PushAsync(page, attribute.Animated);
            }
            else
            {
                var oldRoot = _application.MainPage;
                if (attribute.WrapInNavigationPage)
                {
                    navigation = new NavigationPage(page);
                    navigation.Popped += (s, e) => ((e.Page as MvxContentPage)?.ViewModel)?.ViewDestroy(true);
                    _application.MainPage = navigation;
                }
                else
                    _application.MainPage = page;
                foreach (var old in (oldRoot as NavigationPage)?.Pages ?? new[] { oldRoot })
                    (old?.BindingContext as IMvxViewModel)?.ViewDestroy(true);
            }
            UpdateVisiblePage();
        }

        public async Task Close(IMvxViewModel viewModel)
        {
            if (_application.MainPage is NavigationPage navigation && navigation.Navigation.NavigationStack.Count > 1)
            {
                var page = navigation.Navigation.NavigationStack.LastOrDefault(p => p.BindingContext == viewModel);
                if (page == navigation.CurrentPage)
                    await navigation.PopAsync();
                else if (page != null)
                    navigation.Navigation.RemovePage(page);
            }
            UpdateVisiblePage();
        }

        /// <summary>
        /// Raises disappearing on the page that left the screen and appearing on the one now shown,
        /// as the platform does.
        /// </summary>
        public void UpdateVisiblePage()
        {
            var page = _application.MainPage is NavigationPage navigation ? navigation.CurrentPage : _application.MainPage;
            if (page == _visiblePage)
                return;
            _visiblePage?.SendDisappearing();
            _visiblePage = page;
            page?.SendAppearing();
        }
    }
}

namespace MvvmCross.Forms.Platforms
{
    /// <summary>
    /// What a phone's head does at launch: registers the navigation, initializes the MvvmCross application,
    /// sets the Forms application and shows the app-start view model.
    /// </summary>
    public class MvxFormsSetup<TApp, TFormsApp>
        where TApp : MvxApplication, new()
        where TFormsApp : Application, new()
    {
        public TFormsApp FormsApplication { get; private set; }

        public Presenters.MvxFormsPagePresenter Presenter { get; private set; }

        public Task Start()
        {
            Mvx.IoCProvider = new MvxIoCProvider();
            var app = new TApp();
            app.Initialize();
            FormsApplication = new TFormsApp();
            Application.Current = FormsApplication;
            Presenter = new Presenters.MvxFormsPagePresenter(FormsApplication);
            var navigation = new MvxNavigationService(Presenter);
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(Presenter);
            Mvx.IoCProvider.RegisterSingleton<IMvxNavigationService>(navigation);
            return navigation.Navigate(app.AppStartViewModel, null, null);
        }
    }
}
