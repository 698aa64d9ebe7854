/*
 * Backs a dashboard whose loyalty, tickets and settings tabs all bind to one instance, which it
 * exposes three times as LoyaltyViewModel, MyTicketsViewModel and SettingsViewModel. Each time the
 * view appears, it fetches loyalty details and then active tickets, and runs each step only when
 * the pre-assigned team's settings enable it. Both fetches go through TryDataProcessing, and their
 * results are applied on the main thread, so bound properties change there. Ticket rows open a
 * barcode popup, a refresh command reloads the tickets, and the settings commands navigate to the
 * profile, notification, language and change-password pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AiForms.Dialogs;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmHelpers;
using MvvmHelpers.Commands;
using MvvmHelpers.Interfaces;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Common.Enums;
using Ticketing.Mobile.Core.Dialogs;
using Ticketing.Mobile.Core.Models.Tickets;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.Settings;
using Ticketing.Mobile.Core.Storage;
using Ticketing.Mobile.Core.ViewModels.CommonItemViewModels;
using Ticketing.Mobile.Core.ViewModels.Settings;
using Ticketing.Mobile.Core.ViewModels.Settings.Profile;
using Xamarin.Forms;

namespace Ticketing.Mobile.Core.ViewModels
{
    public class DashboardViewModel : BaseViewModel
    {
        private IMvxAsyncCommand<CommonItemViewModel<TicketModel>> showBarcode;
        public IMvxAsyncCommand<CommonItemViewModel<TicketModel>> ShowBarcode
        {
            get => showBarcode;
            set
            {
                // Compares against the current value through the getter, so assigning the same
                // command again raises no change notification.
                if (Equals(ShowBarcode, value))
                    return;

                showBarcode = value;
                RaisePropertyChanged(() => ShowBarcode);
            }
        }
        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                // The comparison is ordinal, so titles that differ only in case still count as a
                // change and notify bindings.
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;
                title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// The dashboard's tabs bind their pages to these; each page works on the dashboard itself.
        /// </summary>
        public DashboardViewModel LoyaltyViewModel => this;
        public DashboardViewModel MyTicketsViewModel => this;
        public DashboardViewModel SettingsViewModel => this;

        public DashboardViewModel()
        {
            // The command goes through its setter, so a ShowBarcode change notification is raised
            // during construction.
            ShowBarcode = new MvxAsyncCommand<CommonItemViewModel<TicketModel>>(ShowBarcodePopupAsync);
            RefreshCommand = new MvxCommand(ExecuteRefreshCommand);
        }

        /// <summary>
        /// The two loads are awaited one after the other, so the ticket request starts only after
        /// the loyalty request has finished.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            if (AppSettings.PreAssignedTeam.EnableLoyalty)
            {
                await LoadLoyaltyData();
            }
            if (AppSettings.PreAssignedTeam.EnableTickets)
            {
                await LoadTickets();
            }
        }

        private LoayltyDetailsDto loayltyDetails;
        public LoayltyDetailsDto LoayltyDetails
        {
            get => loayltyDetails;
            set
            {
                if (Equals(loayltyDetails, value))
                    return;

                loayltyDetails = value;
                RaisePropertyChanged(() => LoayltyDetails);
            }
        }

        public async Task LoadLoyaltyData()
        {
            // Requests details for the signed-in customer's Id; a failed call or a null result
            // leaves LoayltyDetails unchanged.
            var res = await this.TryDataProcessing((x) => x.GetLoyaltyDetails(Identity.Identity.Id)
                                    , true
                                    , null);
            if (res.Succeeded && res.Result != null)
            {
                // The assignment is marshalled to the main thread, so the change notification
                // reaches bound views on that thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    LoayltyDetails = res.Result;
                });
            }
        }
        public string FanCardHolderName => Identity.Identity.FirstName;
        public string FanCardId => Identity.Identity.FanCardId.ToString() ?? "N/A";

        /// <summary>
        /// Missing first or last names become empty strings, so an identity with only a first name
        /// still yields that name followed by one space.
        /// </summary>
        public string FanCardFullName =>
            (Identity?.Identity?.FirstName ?? "") + " " + (Identity?.Identity?.LastName ?? "");

        /// <summary>
        /// The selected team is read from Preferences each time this property is read; nothing is
        /// cached.
        /// </summary>
        public long TeamPortalId => Preferences.GetSelectedTeam().PortalId;

        int points;
        public int ActivePoints
        {
            get => points;
            set
            {
                if (points == value) return;
                points = value;
                RaisePropertyChanged(() => ActivePoints);
            }
        }
        int used;
        public int UsedPoints
        {
            get => used;
            set
            {
                if (used == value) return;
                used = value;
                RaisePropertyChanged(() => UsedPoints);
            }
        }

        /// <summary>
        /// Sends the same request as LoadLoyaltyData but copies Balance and UsedPoints into the
        /// points properties; on failure or a null result, both keep their previous values, which
        /// start at 0.
        /// </summary>
        public async Task LoadFanCard()
        {
            var res = await this.TryDataProcessing((x) => x.GetLoyaltyDetails(Identity.Identity.Id)
                                    , true
                                    , null);
            if (res.Succeeded && res.Result != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ActivePoints = res.Result.Balance;
                    UsedPoints = res.Result.UsedPoints;
                });
            }
        }

        public IMvxCommand RefreshCommand { get; }

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value)
                    return;

                isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        private IEnumerable<CommonItemViewModel<TicketModel>> myTickets;
        public IEnumerable<CommonItemViewModel<TicketModel>> MyTickets
        {
            get => myTickets;
            set
            {
                if (Equals(MyTickets, value))
                    return;

                myTickets = value;
                RaisePropertyChanged(() => MyTickets);
            }
        }

        /// <summary>
        /// IsRefreshing is cleared only after LoadTickets completes, so a bound refresh indicator
        /// stays on for the whole reload.
        /// </summary>
        async void ExecuteRefreshCommand()
        {
            await LoadTickets();

            IsRefreshing = false;
        }

        async Task ShowBarcodePopupAsync(CommonItemViewModel<TicketModel> item)
        {
            // Pushes the popup only when the ticket has a non-blank barcode; otherwise running the
            // command does nothing.
            if (!string.IsNullOrWhiteSpace(item.Item.BarcodeCode))
                await PopupNavigation.Instance.PushAsync(new BarcodePopupPage(item.Item.BarcodeCode));
        }

        async Task LoadTickets()
        {
            var result = await this.TryDataProcessing((x) => x.GetActiveTickets()
                                    , true
                                    , null
                                    , true);

            Device.BeginInvokeOnMainThread(() =>
            {
                // If the call returns no result, MyTickets becomes null. OrderBy on a bool key
                // puts false first and keeps the original order within each group, so tickets that
                // are not Future come before Future ones: [Future A, Current B, Future C] becomes
                // [B, A, C]. The ordered sequence is lazy and re-sorts the list each time it is
                // enumerated.
                MyTickets = result?.Result?.Select(x => new CommonItemViewModel<TicketModel>
                {
                    Item = MappingService.Map<TicketModel>(x)
                }).ToList().OrderBy(x => x.Item.ProductType == ProductTypes.Future);
            });
        }

        /// <summary>
        /// Each read of these properties builds a new command object, so a binding that reads one
        /// twice gets two separate instances.
        /// </summary>
        public IAsyncCommand GoProfile => new AsyncCommand(HandleProfileNavigation);
        public IAsyncCommand GoNotification => new AsyncCommand(HandleNotificationNavigation);

        public IAsyncCommand GoLanguage =>
            new AsyncCommand(HandleLanguageNavigation);

        public IAsyncCommand GoChangePassword =>
            new AsyncCommand(HandleChangePasswordNavigation);


        async Task HandleProfileNavigation()
        {
            // Each handler only navigates to its page through the base class's Navigation service
            // and awaits the call.
            await Navigation.Navigate<ProfileViewModel>();
        }

        async Task HandleNotificationNavigation()
        {
            await Navigation.Navigate<NotificationViewModel>();
        }

        async Task HandleLanguageNavigation()
        {
            await Navigation.Navigate<LanguageViewModel>();
        }

        async Task HandleChangePasswordNavigation()
        {
            await Navigation.Navigate<ChangePasswordViewModel>();
        }
    }
}
