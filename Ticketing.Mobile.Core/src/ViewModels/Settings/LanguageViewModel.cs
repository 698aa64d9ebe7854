/*
 * A language picker. Initialize adds three fixed entries for English, Greek and Russian, using
 * locale codes from AppSettings and embedded flag SVGs. Picking an entry applies its locale
 * through CultureService and then makes the dashboard the new navigation root.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ticketing.Mobile.Core.Data.Models;
using MvvmCross.Commands;
using Plugin.SecureStorage;
using Ticketing.Mobile.Core.ViewModels.Settings.Profile;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Dialogs;
using MvvmHelpers.Commands;
using AiForms.Dialogs;
using Ticketing.Mobile.Core.Dialogs.Dialogs;
using Ticketing.Mobile.Core.Settings;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace Ticketing.Mobile.Core.ViewModels.Settings
{
    public class LanguageViewModel : BaseViewModel
    {

        private List<LanguageItem> _languagesList;

        public List<LanguageItem> LanguagesList
        {
            get => _languagesList;
            set
            {
                if (Equals(LanguagesList, value))
                    return;

                _languagesList = value;
                RaisePropertyChanged(() => LanguagesList);
            }
        }

        private MvxAsyncCommand<LanguageItem> _languageSelecteCommand;
        public MvxAsyncCommand<LanguageItem> LanguageSelecteCommand
        {
            get => _languageSelecteCommand;
            set
            {
                if (Equals(LanguageSelecteCommand, value))
                    return;

                _languageSelecteCommand = value;
                RaisePropertyChanged(() => LanguageSelecteCommand);
            }
        }

        public LanguageViewModel()
        {
            // The list is created here so Initialize can append to it. Initialize does not clear
            // it, so running Initialize twice would duplicate the entries.
            LanguagesList = new List<LanguageItem>();
			LanguageSelecteCommand = new MvxAsyncCommand<LanguageItem>(LanguageChangeHandle);

		}
        public override Task Initialize()
        {
            LanguagesList.Add(new LanguageItem()
            {
                LanName = "English",
                LanCode = AppSettings.EnglishLocale,
                LocalImage = "resource://Ticketing.Mobile.UI.Assets.Svgs.ic_flag_uk.svg"
            });
            LanguagesList.Add(new LanguageItem()
            {
                LanName = "Ελληνικά",
                LanCode = AppSettings.GreekLocale,
                LocalImage = "resource://Ticketing.Mobile.UI.Assets.Svgs.ic_flag_gr.svg"
            });
            LanguagesList.Add(new LanguageItem()
            {
                LanName = "Русский",
                LanCode = AppSettings.RussianLocale,
                LocalImage = "resource://Ticketing.Mobile.UI.Assets.Svgs.ic_flag_ru.svg"
            });
			return base.Initialize();
        }


		private async Task LanguageChangeHandle(LanguageItem item)
        {
			// The culture is applied before navigating, so the new root page is created after the
			// locale change.
			CultureService.SetupCulture(item.LanCode);
			// Navigation is queued on the main thread and not awaited, so the command's task
			// completes before the dashboard appears.
			Device.BeginInvokeOnMainThread(async () =>
			{
				await NavigateToRoot<DashboardViewModel>();

			});
		}

		
		
    }
}
