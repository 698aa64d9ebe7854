/*
 * Shared base for the app's screen view models. Services are fetched from the MvvmCross IoC
 * container the first time they are used and then kept in private fields. It provides Title and
 * IsBusy with change notifications, a rooted-device check, and logout that clears the identity and
 * makes the landing screen the new navigation root. TryDataProcessing runs a data delegate,
 * toggles the busy flag and an optional loading overlay, and returns a DataProcessingResult that
 * carries an error type instead of letting most exceptions escape. An unauthorized error also
 * starts a dialog followed by logout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AiForms.Dialogs;
using AiForms.Dialogs.Abstractions;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmHelpers;
using MvvmHelpers.Commands;
using MvvmHelpers.Interfaces;
using Plugin.BreachDetector;
using Ticketing.Mobile.Core.Data.Models;
using Ticketing.Mobile.Core.Dialogs;
using Ticketing.Mobile.Core.Dialogs.Dialogs;
using Ticketing.Mobile.Core.Exceptions;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Services.Interface;
using Xamarin.Forms;

namespace Ticketing.Mobile.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        #region Fields

        private string mTitle;

        private bool mIsBusy;

        private IIdentityService _identity;

        private IDataService _dataService;

        private IPreferencesService _preferences;

        private ICultureService _cultureService;

        private IDialog _dialogService;

        private IMappingService _mappingService;

        private IPersistenceService _persistenceService;

        private List<Tuple<string, string>> _localeList;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Resolved on every access, unlike the service properties below, which cache their
        /// instance after the first resolve.
        /// </summary>
        public IMvxNavigationService Navigation => Mvx.IoCProvider.Resolve<IMvxNavigationService>();

        protected IIdentityService Identity => _identity ?? (_identity = Mvx.IoCProvider.Resolve<IIdentityService>());

        protected IMappingService MappingService => _mappingService ?? (_mappingService = Mvx.IoCProvider.Resolve<IMappingService>());

        protected IDataService DataService => _dataService ?? (_dataService = Mvx.IoCProvider.Resolve<IDataService>());

        protected IPreferencesService Preferences => _preferences ?? (_preferences = Mvx.IoCProvider.Resolve<IPreferencesService>());

        protected ICultureService CultureService => _cultureService ?? (_cultureService = Mvx.IoCProvider.Resolve<ICultureService>());

        /// <summary>
        /// Taken from the AiForms Dialog singleton rather than from the IoC container.
        /// </summary>
        protected IDialog DialogService => _dialogService ?? (_dialogService = Dialog.Instance);

        protected IPersistenceService PersistenceService => _persistenceService ?? (_persistenceService = Mvx.IoCProvider.Resolve<IPersistenceService>());

        #endregion Properties

        /// <summary>
        /// A new command object is built each time this property is read.
        /// </summary>
        public IAsyncCommand GoLogout => new AsyncCommand(Logout);

        /// <summary>
        /// Falls back to "#fff" when no team is selected or the team has no color, so FromHex
        /// always gets a value.
        /// </summary>
        public Color SelectedTeamPrimaryColor => Color.FromHex(Preferences.GetSelectedTeam()?.PrimaryColor ?? "#fff");
        public Color SelectedTeamSecondaryColor => Color.FromHex(Preferences.GetSelectedTeam()?.SecondaryColor ?? "#fff");

		public string SelectedTeamCode => Preferences.GetSelectedTeam()?.PortalCode;

        public IAsyncCommand GoMainPage => new AsyncCommand(() => Navigation.Navigate<DashboardViewModel>());

        public BaseViewModel(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Returns true only when breach detection is supported on the platform and reports a
        /// rooted device; a null IsRooted answer counts as not rooted. The alert is awaited before
        /// returning, so callers can stop their work once the user has seen it.
        /// </summary>
        public async Task<bool> CheckIfRooted()
        {
            if (CrossBreachDetector.IsSupported)
            {
                var isRooted = CrossBreachDetector.Current.IsRooted().GetValueOrDefault();
                if (isRooted)
                {
                    await DialogService.ShowAsync<AlertDialogView>(new
                    {
                        Title = "Security Error",
                        Description = "This device is Rooted. ",
                        OkButtonText = "Exit"
                    });
                }

                return isRooted;
            }
            return false;
        }

        public BaseViewModel()
        {
        }

        public string Title
        {
            get => mTitle;
            set
            {
                // An ordinal comparison skips the notification when the text is unchanged,
                // including when both values are null.
                if (string.Equals(mTitle, value, StringComparison.Ordinal))
                    return;

                mTitle = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public bool IsBusy
        {
            get => mIsBusy;
            set
            {
                if (mIsBusy == value)
                    return;

                mIsBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public async Task Logout()
        {
            Identity.Clear();
            await NavigateToRoot<LandingViewModel>();
        }

        /// <summary>
        /// Navigates to T with a bundle that carries NavigationMode=ReplaceRootOut. Logout and the
        /// language screen use it to swap the root page instead of pushing onto the stack.
        /// </summary>
        protected async Task NavigateToRoot<T>() where T : IMvxViewModel
        {
            var presentation = new MvxBundle(new Dictionary<string, string>()
            {
                ["NavigationMode"] = "ReplaceRootOut"
            });
            await Navigation.Navigate<T>(presentation);
        }

        /// <summary>
        /// Succeeded is true only when func completes and returns a non-null value. For example, a
        /// call that returns null yields Succeeded=false with no error message. A Refit
        /// ApiException shows its response content in an alert. Connection and unauthorized
        /// exceptions map to their own error types, and any other exception goes to
        /// onErrorCustomHandler when one is given.
        /// </summary>
        protected async Task<DataProcessingResult<T>> TryDataProcessing<T>(Func<Task<T>> func, bool presentBusyState = true, Func<Exception, Task<bool>> onErrorCustomHandler = null, bool showLoading = false)
            where T : class
        {
            if (showLoading)
            {
                // Not awaited, so func may start before the overlay is on screen.
                Device.InvokeOnMainThreadAsync(() =>
                {
                    Loading.Instance.Show("Loading", false);
                });
            }
            if (presentBusyState)
                IsBusy = true;
            var result = new DataProcessingResult<T>();
            try
            {


                var data = await func();
                result.Result = data;
                result.Succeeded = data != null;
            }
            catch (Refit.ApiException e)
            {

                // Awaited, so the method returns only after the user dismisses the alert; the
                // finally block still runs on this early return.
                await DialogService.ShowAsync<AlertDialogView>(new
                {
                    Title = "Error",
                    Description = e.Content,
                    OkButtonText = "Cancel"
                });
                result.ErrorMessage = e.Content;
                result.ErrorType = DataProcessingErrorTypes.ApiError;
                return result;
            }
            catch (Exception ex)
            {
                switch (ex)
                {
                    case NetworkConnectionException i:
                        result.ErrorMessage = i.Message;
                        result.ErrorType = DataProcessingErrorTypes.ConnectionError;
                        break;
                    case UnothorizedException e:
                        // Not awaited (async void), so the result is returned while the dialog and
                        // logout continue in the background.
                        HandleInvalidToken();
                        result.ErrorMessage = "Unauthorized";
                        result.ErrorType = DataProcessingErrorTypes.Unauthorized;
                        break;
                    default:
                        try
                        {
                            // Awaits the custom handler's task. An exception it throws is caught
                            // below.
                            if (onErrorCustomHandler != null && await onErrorCustomHandler(ex))
                            {
                                result.ErrorMessage = ex.Message;
                                result.ErrorType = DataProcessingErrorTypes.CustomHandled;
                            }
                            else
                            {
                                result.ErrorMessage = ex.Message;
                                result.ErrorType = DataProcessingErrorTypes.UnknownError;
                            }
                        }
                        catch (Exception e)
                        {
                            // When the custom handler itself throws, this branch returns null
                            // instead of a result. The overload below turns that null into an
                            // empty result.
                            if (ex is NetworkConnectionException ||
                                (Application.Current.MainPage as NavigationPage)?.CurrentPage != Application.Current.MainPage)
                            {
                                return null;
                            }
                        }

                        break;
                }
            }
            finally
            {
                // Runs on every exit path, including both early returns, so the busy flag and
                // overlay are reset.
                if (presentBusyState)
                    IsBusy = false;
                if (showLoading)
                {
                    Device.InvokeOnMainThreadAsync(() =>
                    {
                        Loading.Instance.Hide();
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// The dialog is awaited first, so logout happens only after the user taps the button.
        /// Because the method is async void, its exceptions do not reach TryDataProcessing.
        /// </summary>
        private async void HandleInvalidToken()
        {
            await DialogService.ShowAsync<AlertDialogView>(new
            {
                Title = "Authentication error",
                Description = "We couldn't authenticate you. Please sign in again.",
                OkButtonText = "Logout"
            });

           await Logout();

        }

        /// <summary>
        /// Passes DataService to func, which builds its own DataProcessingResult&lt;T&gt;. That
        /// call runs through the first overload with the non-generic DataProcessingResult as its
        /// type, and then the inner result is unwrapped. Here showLoading defaults to true, unlike
        /// the first overload.
        /// </summary>
        protected async Task<DataProcessingResult<T>> TryDataProcessing<T>(
            Func<IDataService, Task<DataProcessingResult<T>>> func,
            bool presentBusyState = true,
            Func<Exception, Task<bool>> onErrorCustomHandler = null, bool showLoading = true)
        {


            // The ?? covers the null that the first overload returns when a custom handler throws.
            var result = await TryDataProcessing<DataProcessingResult>(async () => await func(DataService), presentBusyState, onErrorCustomHandler, showLoading)
                ?? new DataProcessingResult<DataProcessingResult>();
            // A typed inner result is passed back as it is, with its own success and error fields.
            if (result.Result is DataProcessingResult<T> resultResult)
                return resultResult;
            if (typeof(T) == typeof(DataProcessingResult) && result.Result == null)
                return new DataProcessingResult<T>();

            // Copies fields from a non-generic inner result. When func threw, Result is null, so
            // this gives ErrorType None and Succeeded=false.
            return new DataProcessingResult<T>()
            {
                ErrorMessage = result.Result?.ErrorMessage,
                ErrorType = result.Result?.ErrorType ?? DataProcessingErrorTypes.None,
                IsDataError = result.Result?.IsDataError ?? false,
                Succeeded = result.Result?.Succeeded ?? false
            };
        }
    }
}
