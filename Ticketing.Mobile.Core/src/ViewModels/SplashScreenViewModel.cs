/*
 * Splash screen logic: once the view appears it checks for a rooted device. On a non-rooted device
 * it waits two seconds and then runs the startup service; on a rooted device it stops after the
 * alert.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using Ticketing.Mobile.Core.Services.Interface;

namespace Ticketing.Mobile.Core.ViewModels
{
    public class SplashScreenViewModel : BaseViewModel
    {
        private readonly IStartupService _startup;
        public SplashScreenViewModel(IStartupService startup)
        {
	        _startup = startup;
        }

        /// <summary>
        /// async void override, so exceptions from the startup process are not observed by the
        /// caller.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            if (!await CheckIfRooted())
            {
                await Task.Delay(2000);
                await _startup.ProcessStartup();
            }
           
        }
    }
}
