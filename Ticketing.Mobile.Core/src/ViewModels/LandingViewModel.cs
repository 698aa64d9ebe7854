/*
 * Holds the landing screen's single action: the constructor sets GoLogin to a command that
 * navigates to LoginViewModel through the base class's Navigation service.
 */
using System;
using MvvmCross.Commands;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Common.Enums;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Resources;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.Storage;

namespace Ticketing.Mobile.Core.ViewModels
{
    public class LandingViewModel : BaseViewModel
    {
        IMvxCommand goLogin;
        public IMvxCommand GoLogin
        {
            get => goLogin;
            set
            {
                if (Equals(goLogin, value))
                    return;

                goLogin = value;
                RaisePropertyChanged(() => GoLogin);
            }
        }

        public LandingViewModel()
        {
            GoLogin = new MvxCommand(GoLoginProcess);
        }

        /// <summary>
        /// The method is async void to match MvxCommand's plain Action, so the command returns
        /// before the navigation completes.
        /// </summary>
        async void GoLoginProcess()
        {
            await Navigation.Navigate<LoginViewModel>();
        }
    }
}
